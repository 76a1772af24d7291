/*
 * Main application window that hosts a Krypton docking workspace and places registered pages into
 * named areas of it. Pages are first stored by unique name through RegisterPage, and the Display
 * methods then look them up by that name. The left, right and bottom dockspaces and their named
 * cells come from LoadDefaultOrganization, and the area methods find those cells again by name.
 * Center pages requested before the form's Load event are queued and shown once docking is set up.
 * Focus and selection changes in any dockspace or floatspace cell are forwarded as
 * SelectedPageChanged. The docking layout is saved and loaded as CDATA nested inside this view's
 * own XML element.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Workspace;
using System.Drawing;
using NationalInstruments.UI.WindowsForms;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Graphs;
using TorteDex.SensorExplorer.Model.Windowing;
using TorteDex.SensorExplorer.Views.Main;
using ComponentFactory.Krypton.Navigator;
using System.Xml;
using System.Text;

namespace TorteDex.SensorExplorer.Views.Workspace
{
    public class WorkspaceView : KryptonForm, IWorkspaceView, INotifyPropertyChanged, IKeyboardShortcuts
    {
        /// <summary>
        /// Unique names of the workspace cells. The area methods look cells up in
        /// _kDockManager.Cells by these names, so they must match the names assigned in
        /// LoadDefaultOrganization.
        /// </summary>
        private const string ItemListingCellName = "ItemListingCell";
        /// <summary>
        /// Element names for the outer and inner XML elements written by SaveConfigToXml.
        /// LoadConfigFromXml expects the same nesting.
        /// </summary>
        private const string MainConfigSectionName = "WorkspaceView";
        private const string KryptonConfigurationSectionName = "KryptonDocking";
        // Master Docking Control:
        private const string MainDockingControlName = "Control";
        private const string DefaultToolCellName = "DefaultToolCell";
        private const string ItemPropertyCellName = "ItemPropertyCell";

        // Krypton Stuff:
        private KryptonDockingNavigator _kDockingNavigator;
        /// <summary>
        /// Created in the constructor around the dock manager and this form. It performs dimming
        /// and reports window configuration changes, which this view re-raises.
        /// </summary>
        private readonly WindowHelper _windowHelper;

        // Krypton Page Helper:
        private readonly Dictionary<string, KryptonPage> _registeredPages = new Dictionary<string, KryptonPage>();
        // Indicators:
        private bool _isKryptonInitialized;

        #region IWorkspaceView Implementation
        
        /// <summary>
        /// This event is raised when a property of the view changes, including the 
        /// selected item view in the item listing area.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        // Private Members:
        private string _mainTitle;
        private bool _indicateUnsaved;
        private string _loadedProjectFile;
        /// <summary>
        /// Holds ids passed to DisplayPageInCenterArea before SetupDockingFunctionality has run.
        /// WorkspaceLoad replays them in arrival order.
        /// </summary>
        private readonly Queue<string> _centerPagesQueuedForDisplay = new Queue<string>();

        /// <summary>
        /// Gets or sets the title shown at the top of the window.
        /// </summary>
        public string MainTitle
        {
            get { return _mainTitle; }
            set
            {
                // The title is refreshed before listeners are notified, so a handler that reads
                // Text sees the new title.
                _mainTitle = value;
                RefreshDisplayedTitle();
                OnPropertyChanged("MainTitle");
            }
        }

        /// <summary>
        /// Gets or sets the text that appears in the status bar.
        /// </summary>
        public string StatusLine
        {
            // Reads and writes the status label directly and keeps no separate field.
            get { return _statusLabel.Text; }
            set { _statusLabel.Text = value; }
        }

        /// <summary>
        /// Gets or sets whether the progress bar in the status bar is visible.
        /// </summary>
        public bool DisplayStatusBar
        {
            // Only the progress bar's visibility changes here; the label and the strip itself stay
            // shown.
            get { return _tsProgressBar.Visible; }
            set { _tsProgressBar.Visible = value; }
        }

        public void SetProgressBarValue(double value)
        {
            // Values above 100 become 100, and other values are truncated by the cast, so 42.9
            // shows as 42.
            _tsProgressBar.Value = value > 100 ? 100 : (int)value;
        }


        /// <summary>
        /// Gets or sets whether the application should indicate unsaved configuration or data 
        /// in the title or by other means.
        /// </summary>
        public bool IndicateUnsaved
        {
            get { return _indicateUnsaved; }
            // Follows the same pattern as MainTitle: store, rebuild the title, then notify.
            set { _indicateUnsaved = value;
                    RefreshDisplayedTitle();
                    OnPropertyChanged("IndicateUnsaved"); }
        }

        /// <summary>
        /// Gets or sets the name (without extension) of the loaded project.  This name includes 
        /// any suffixes (like a timestamp) that are not part of the project name typed in by the 
        /// user.
        /// </summary>
        public string LoadedProjectFile
        {
            get { return _loadedProjectFile; }
            // Follows the same pattern as MainTitle: store, rebuild the title, then notify.
            set { _loadedProjectFile = value;
                    RefreshDisplayedTitle();
                    OnPropertyChanged("LoadedProjectFile"); }
        }

        public Control SelectedItemListView
        {
            get
            {
                // Returns null if the item listing cell does not exist yet or has no selected
                // page. Otherwise it returns the first control on the selected page, so each
                // listing page is expected to hold its view as child zero.
                var wsCells = _kDockManager.Cells.Where(x => x.UniqueName == ItemListingCellName);
                if (wsCells.Count() == 0)
                {
                    return null;
                }
                var wsCell = wsCells.First();
                KryptonPage selectedPage = wsCell.SelectedPage;
                return selectedPage == null ? null : selectedPage.Controls[0];
            }
        }

        /// <summary>
        /// Raised when the WindowHelper reports a configuration change.
        /// </summary>
        public event EventHandler WindowConfigurationChanged;

        /// <summary>
        /// Raised with the dock manager's close request arguments passed through unchanged.
        /// </summary>
        public event EventHandler<CloseRequestEventArgs> RequestClosePage;
        
        /// <summary>
        /// Raised when a cell gains focus and when the focused cell's selected page changes.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<KryptonPage>> SelectedPageChanged;
        #endregion
        
        #region Constructor

        public WorkspaceView()
        {
            // This must run first, because _kDockManager is created inside InitializeComponent.
            InitializeComponent();
            
            _kDockManager.PageCloseRequest += KDockManagerPageCloseRequest;

            // These space handlers attach focus tracking to every dockspace and floatspace as it
            // is added, and detach it when the space is removed.
            _kDockManager.DockspaceAdding += KDockManagerDockspaceAdding;
            _kDockManager.DockspaceRemoved += KDockManagerDockspaceRemoved;
            _kDockManager.FloatspaceAdding += KDockManagerFloatspaceAdding;
            _kDockManager.FloatspaceRemoved += KDockManagerFloatspaceRemoved;

            _windowHelper = new WindowHelper(_kDockManager, this);
            _windowHelper.WindowConfigurationChanged += WindowHelperWindowConfigurationChanged;
        }

        #endregion

        #region EventHandlers

        private void KDockManagerFloatspaceAdding(object sender, FloatspaceEventArgs e)
        {
            // Attaches the focus handlers to the new floating space.
            e.FloatspaceControl.CellGainsFocus += CellGainsFocus;
            e.FloatspaceControl.CellLosesFocus += CellLosesFocus;
        }

        private void KDockManagerFloatspaceRemoved(object sender, FloatspaceEventArgs e)
        {
            // Detaches the focus handlers from the floating space being removed.
            e.FloatspaceControl.CellGainsFocus -= CellGainsFocus;
            e.FloatspaceControl.CellLosesFocus -= CellLosesFocus;
        }

        private void KDockManagerDockspaceAdding(object sender, DockspaceEventArgs e)
        {
            // Attaches the focus handlers to the new dockspace.
            e.DockspaceControl.CellGainsFocus += CellGainsFocus;
            e.DockspaceControl.CellLosesFocus += CellLosesFocus;
        }
        
        private void KDockManagerDockspaceRemoved(object sender, DockspaceEventArgs e)
        {
            // Detaches the focus handlers from the dockspace being removed.
            e.DockspaceControl.CellGainsFocus -= CellGainsFocus;
            e.DockspaceControl.CellLosesFocus -= CellLosesFocus;
        }

        private void CellLosesFocus(object sender, WorkspaceCellEventArgs e)
        {
            // Only the focused cell keeps a SelectedPageChanged subscription, so selection changes
            // in an unfocused cell raise nothing here.
            e.Cell.SelectedPageChanged -= CellSelectedPageChanged;
        }

        private void CellGainsFocus(object sender, WorkspaceCellEventArgs e)
        {
            // On focus, the cell's current page is reported even when it is null. Later changes go
            // through CellSelectedPageChanged, which skips null.
            e.Cell.SelectedPageChanged += CellSelectedPageChanged;
            if (SelectedPageChanged != null)
            {
                SelectedPageChanged(this, new SingleValueEventArgs<KryptonPage>(e.Cell.SelectedPage));
            }
        }

        private void CellSelectedPageChanged(object sender, EventArgs e)
        {
            var wsCell = (KryptonWorkspaceCell) sender;
            var selectedPageView = wsCell.SelectedPage;
            // A cell whose last page was removed has no selection, and that case is not reported.
            if (selectedPageView == null) return;
            if (SelectedPageChanged != null)
            {
                SelectedPageChanged(this, new SingleValueEventArgs<KryptonPage>(selectedPageView));
            }
        }

        // A page has attempted to close. Raise an event to tell the main controller.
        private void KDockManagerPageCloseRequest(object sender, CloseRequestEventArgs e)
        {
            if (RequestClosePage != null)
            {
                RequestClosePage(this, e);
            }
        }

        private void RefreshDisplayedTitle()
        {
            // Example: MainTitle "Explorer", LoadedProjectFile "run1" and IndicateUnsaved true
            // give "Explorer - run1 *". A null or empty project file drops the " - " part.
            Text = MainTitle + (string.IsNullOrEmpty(LoadedProjectFile) ? "" : " - " + LoadedProjectFile) + (IndicateUnsaved ? " *" : "");
        }

        private void WindowHelperWindowConfigurationChanged(object sender, EventArgs e)
        {
            OnWindowConfigurationChanged();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The lookup matches the exact key combination including modifiers. After the handler
            // runs, base processing still takes place and its result is returned.
            if (_keyboardShortcuts.ContainsKey(keyData))
            {
                _keyboardShortcuts[keyData](this, EventArgs.Empty);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void WorkspaceLoad(object sender, EventArgs e)
        {
            // Docking is wired at Load rather than in the constructor, and only afterwards can
            // queued center pages be appended to the navigator.
            SetupDockingFunctionality();

            foreach (var page in _centerPagesQueuedForDisplay)
            {
                DisplayPageInCenterArea(page);
            }
        }

        private void SetupDockingFunctionality()
        {
            // To actually end up display content in WindowController, you have to 'Manage' the control with
            // something. In this cause, it is a kryptonDockable Navigator, which will automatically append pages
            // to it, and display them in the designated control.
            _kDockingNavigator = _kDockManager.ManageNavigator(_kNav);
            // Binds the docking control name to _panelMain and the navigator. AddDockspace in
            // LoadDefaultOrganization refers to this same name.
            _kDockManager.ManageControl(MainDockingControlName, _panelMain, _kDockingNavigator);
            // The name "Floating" must match the one passed to AddFloatingWindow in
            // DisplayNewGraph and DisplayNewWindow.
            _kDockManager.ManageFloating("Floating", this);
            _kDockManager.RecreateLoadingPage += KDockManagerRecreateLoadingPage;
            _kNav.Button.CloseButtonDisplay = ButtonDisplay.Hide;
            // Removes the two placeholder pages the designer put into the navigator.
            _kNav.Pages.Clear();
            // From here on, DisplayPageInCenterArea appends pages directly instead of queuing
            // them.
            _isKryptonInitialized = true;
        }

        
        /// <summary>
        /// Called when a user loads a new window configuration file.
        /// </summary>
        private void KDockManagerRecreateLoadingPage(object sender, RecreateLoadingPageEventArgs e)
        {
            // While a saved layout loads, the manager asks for pages by unique name. Registered
            // pages are handed back, so they must be registered before LoadConfigFromXml is
            // called. For unknown names, e.Page is left as the manager set it.
            if (_registeredPages.ContainsKey(e.UniqueName))
            {
                e.Page = _registeredPages[e.UniqueName];
            }
        }

        #endregion



        public void AddMainMenuStrip(MenuStrip menuStrip)
        {
            Controls.Add(menuStrip);
            // Assigning MainMenuStrip makes the form treat this strip as its main menu, not just a
            // child control.
            MainMenuStrip = menuStrip;
        }

        public void AddToolStrip(ToolStrip toolStrip)
        {
            // Swaps out the designer's placeholder toolbar in row 0 of the layout table.
            _tableLayoutPanel.Controls.Remove(_tsPlaceholder);
            _tableLayoutPanel.Controls.Add(toolStrip, 0, 0);
        }

        /// <summary>
        /// In a modal situation, this method 'Dims' the window into a lighter background color situation.
        /// Usually this is done to draw attention to a popup dialog.
        /// </summary>
        public void DimWindows()
        {
            // Delegates to the WindowHelper.
            _windowHelper.DimWindows();
        }

        /// <summary>
        /// Undoes what the 'DimWindows' method does. Brings back background colors to normal.
        /// </summary>
        public void UnDimWindows()
        {
            // Delegates to the WindowHelper.
            _windowHelper.UnDimWindows();
        }

        public void DisplayPageInGraphArea(string id)
        {
            // Walks the docking element tree to the first docked dockspace on the right edge,
            // which is the graph dockspace built by LoadDefaultOrganization. An unregistered id
            // throws KeyNotFoundException.
            var mainDockspace = ((KryptonDockingDockspace)_kDockManager[1]["Right"]["Docked"][0]).DockspaceControl.Root;
            var page = _registeredPages[id];

            // Clears the DockingAllowDocked flag on the page before it is placed in the dockspace.
            page.ClearFlags(KryptonPageFlags.DockingAllowDocked);

            // Each call adds a new cell, so graphs stack inside the vertically oriented right
            // root.
            var workSpaceListing = new KryptonWorkspaceCell();
            workSpaceListing.Pages.Add(page);

            mainDockspace.Children.Add(workSpaceListing);
        }

        public void DisplayPageInItemListArea(string id)
        {
            var resultCells = _kDockManager.Cells.Where(x => x.UniqueName == ItemListingCellName);
            // There should only ever be one of 'em.
            var wsCell = resultCells.First();
            wsCell.Pages.Add(_registeredPages[id]);
        }

        public void DisplayPageInPropertyArea(string id)
        {
            var resultCells = _kDockManager.Cells.Where(x => x.UniqueName == ItemPropertyCellName);
            // There should only ever be one of 'em.
            var wsCell = resultCells.First();
            // Adds the registered page to the property cell.
            wsCell.Pages.Add(_registeredPages[id]);
        }

        public void DisplayPageInToolArea(string id)
        {
            var resultCells = _kDockManager.Cells.Where(x => x.UniqueName == DefaultToolCellName);
            var wsCell = resultCells.First();
            wsCell.Pages.Add(_registeredPages[id]);
            // Unlike the list and property areas, the tool area also brings the added page to the
            // front.
            wsCell.SelectedPage = _registeredPages[id];
        }

        public void DisplayPageInCenterArea(string id)
        {
            if (!_isKryptonInitialized)
            {
                // The navigator does not exist until the Load event, so the id is saved for
                // WorkspaceLoad.
                _centerPagesQueuedForDisplay.Enqueue(id);
                return;
            }

            var page = _registeredPages[id];
            _kDockingNavigator.Append(page);
            // Selecting by unique name shows the page just appended.
            _kDockingNavigator.SelectPage(page.UniqueName);
        }

        public void RegisterPage(KryptonPage page)
        {
            // Dictionary.Add throws ArgumentException if a page with the same UniqueName is
            // already registered.
            _registeredPages.Add(page.UniqueName, page);
        }

        public void ClosePage(string id)
        {
            // The manager is asked to close the page first, and then the page is forgotten.
            // Removing an id that was never registered does nothing.
            _kDockManager.CloseRequest(new[] { id });
            _registeredPages.Remove(id);
        }

        /// <summary>
        /// Called when the user selects "New Graph" from the File menu. Creates a floating window,
        /// adds it to the floating space, and brings the window to focus.
        /// </summary>
        public void DisplayNewGraph(string id)
        {
            var windowSize = new Size(650, 350);   // Fairly arbitrary, but accommodates an HVPlot.
            // Centers the window on the form. For example, a form at (100,50) sized 1133x656 gives
            // x = 100+566-325 = 341 and y = 50+328-175 = 203.
            var point = new Point(Location.X + Size.Width/2 - windowSize.Width/2, Location.Y + Size.Height/2 - windowSize.Height/2);
            // An unregistered id throws KeyNotFoundException here.
            _kDockManager.AddFloatingWindow("Floating", new[]{ _registeredPages[id]}, point, windowSize);
        }


        public void LoadConfigFromXml(XmlReader xmlReader)
        {
            // We know we always use CDATA here, so get the text from our compound structure.

            xmlReader.Read();    // Get to the <KryptonDocking> element (we're at <WorkspaceView>)
            // Skips whitespace so that ReadElementContentAsString starts on the KryptonDocking
            // element itself.
            xmlReader.MoveToContent();
            // The CDATA text is the complete docking XML written by SaveConfigToXml, so it is
            // parsed again with its own reader.
            var stringReader = new StringReader(xmlReader.ReadElementContentAsString());
            var cDataReader = XmlReader.Create(stringReader);
            // Moves the new reader onto its first node before the manager reads it.
            cDataReader.Read();
            _kDockManager.LoadConfigFromXml(cDataReader);
        }

        public void SaveConfigToXml(XmlWriter xmlWriter)
        {
            // The declaration is omitted because the output is embedded as text inside another
            // document.
            var writerSettings = new XmlWriterSettings { OmitXmlDeclaration = true };

            xmlWriter.WriteStartElement(MainConfigSectionName);

            xmlWriter.WriteStartElement(KryptonConfigurationSectionName);

            var gobbler = new StringBuilder();
            var cDataWriter = XmlWriter.Create(gobbler, writerSettings);
            // The manager writes into a separate buffer, so its XML can be stored as one CDATA
            // block rather than as nested elements.
            _kDockManager.SaveConfigToXml(cDataWriter);
            // Closing flushes the writer, and without it the buffer could be incomplete when it is
            // read.
            cDataWriter.Close();

            xmlWriter.WriteCData(gobbler.ToString());

            xmlWriter.WriteEndElement();    // </KryptonDocking>

            xmlWriter.WriteEndElement();    // </WorkspaceView>
        }

        /// <summary>
        /// Adds the preconfigured layout of windows in the UI. Most applications won't need to call this
        /// method, as its already called internally as part of initialization.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506",
            Justification = "This is the one-time setup routine that needs to set up the default organization."
                            + "  It's going to be long, of necessity.")]
        public void LoadDefaultOrganization()
        {
            // Even though we're defining how this stuff looks, at the time it gets laoded we can't 
            // add any pages.  There are no pages to add!

            // Bottom Dockspace.
            KryptonDockingDockspace bottomDockspace = _kDockManager.AddDockspace(MainDockingControlName, DockingEdge.Bottom,
                                                                                 new[] {
                                                                                     new KryptonPage("TEMP")
                                                                                 });
            // Each dockspace is created with a throwaway TEMP page, and clearing the root's
            // children removes it, leaving an empty root for the named cells.
            bottomDockspace.DockspaceControl.Root.Children.Clear();
            bottomDockspace.DockspaceControl.Root.Orientation = Orientation.Horizontal;
            // The bottom area takes 30 percent of the client height, for example 196 pixels of
            // 656.
            int height = (int) (ClientSize.Height * 0.30);
            bottomDockspace.DockspaceControl.Size = new Size(0, height);

            // Right Dockspace (graph area)
            KryptonDockingDockspace rightDockspace = _kDockManager.AddDockspace(MainDockingControlName, DockingEdge.Right,
                                                                               new[] {
                                                                                   new KryptonPage("TEMP")
                                                                               });
            rightDockspace.DockspaceControl.Root.Children.Clear();
            rightDockspace.DockspaceControl.Root.Orientation = Orientation.Vertical;
            // The right graph area takes 40 percent of the client width, for example 453 pixels of
            // 1133.
            int width = (int)(ClientSize.Width * 0.40);
            rightDockspace.DockspaceControl.Size = new Size(width, 0);


            // Left Dockspace (item listing and properties)
            KryptonDockingDockspace leftDockspace = _kDockManager.AddDockspace(MainDockingControlName, DockingEdge.Left,
                                                                                new[] {
                                                                                    new KryptonPage("TEMP")
                                                                                });
            leftDockspace.DockspaceControl.Root.Children.Clear();
            leftDockspace.DockspaceControl.Root.Orientation = Orientation.Vertical;
            // The left area has a fixed width of 300 pixels regardless of window size.
            leftDockspace.DockspaceControl.Size = new Size(300, 0);

            // Subscribed before the named cells are added below, so cell additions from this point
            // on reach KDockManagerDockspaceCellAdding.
            _kDockManager.DockspaceCellAdding += KDockManagerDockspaceCellAdding;
            _kDockManager.DockspaceCellRemoved += KDockManagerDockspaceCellRemoved;


            // Bottom tool strip.
            var wsCell = new KryptonWorkspaceCell { UniqueName = DefaultToolCellName };
            // Bottom tool cell, which DisplayPageInToolArea finds by name.
            bottomDockspace.DockspaceControl.Root.Children.Add(wsCell);


            // Orientation vertical, one to one ratio. Box one is explorer (top part) box two is item properties.
            var workSpaceLeftTop = new KryptonWorkspaceCell("1*,1*");
            var workSpaceLeftBottom = new KryptonWorkspaceCell("1*,1*");

            workSpaceLeftTop.UniqueName = ItemListingCellName;
            workSpaceLeftBottom.UniqueName = ItemPropertyCellName;

            // Add order sets the layout: the listing cell goes on top and the properties cell
            // below.
            leftDockspace.DockspaceControl.Root.Children.Add(workSpaceLeftTop);
            leftDockspace.DockspaceControl.Root.Children.Add(workSpaceLeftBottom);
        }

        public void DisplayNewWindow(KryptonPage page)
        {
            var pageSize = page.Size;
            // The window opens at a fixed point of (300,300) regardless of where the form is.
            var floatingWindow = _kDockManager.AddFloatingWindow("Floating", new[] {page}, new Point(300, 300));
            // The client size is the page size plus 2 pixels of width and 24 of height, so a
            // 400x300 page gives 402x324.
            floatingWindow.FloatingWindow.ClientSize = new Size(pageSize.Width + 2, pageSize.Height + 24);
        }

        /// <summary>
        /// Replaced as a whole by RegisterKeyboardShortcuts, which keeps the caller's dictionary by
        /// reference, so later changes to it take effect.
        /// </summary>
        private IDictionary<Keys, EventHandler> _keyboardShortcuts = new Dictionary<Keys, EventHandler>();
        public void RegisterKeyboardShortcuts(IDictionary<Keys, EventHandler> keyboardShortcuts)
        {
            _keyboardShortcuts = keyboardShortcuts;
        }


        private void KDockManagerDockspaceCellRemoved(object sender, DockspaceCellEventArgs e)
        {
            // Unsubscribe from the item listing cell.
            if (e.CellControl.UniqueName == ItemListingCellName)
            {
                // Unsubscribes the item listing cell's selection handler when that cell is
                // removed.
                e.CellControl.SelectedPageChanged -= WsCellItemListingSelectedPageChanged;
            }
        }

        private void KDockManagerDockspaceCellAdding(object sender, DockspaceCellEventArgs e)
        {
            // Hook up the item listing cell's selected page changes.
            if (e.CellControl.UniqueName == ItemListingCellName)
            {
                // Only the item listing cell feeds SelectedItemListView notifications.
                e.CellControl.SelectedPageChanged += WsCellItemListingSelectedPageChanged;
            }
        }

        private void WsCellItemListingSelectedPageChanged(object sender, EventArgs e)
        {
            // SelectedItemListView has no setter, so this notification is what makes bound
            // listeners read it again.
            OnPropertyChanged("SelectedItemListView");
        }

        /// <summary>
        /// Notify any listeners that a property has been changed.
        /// </summary>
        /// <param name="propertyName">
        /// The property that has been changed. The binder typically uses the name of the
        /// property to update the value of UI controls that are bound to the property.
        /// </param>
        private void OnPropertyChanged(string propertyName)
        {
            // Raises nothing when no listener is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void OnWindowConfigurationChanged()
        {
            // Raises nothing when no listener is attached.
            if (WindowConfigurationChanged != null)
            {
                WindowConfigurationChanged(this, EventArgs.Empty);
            }
        }

        #region Dispose and Windows Form Designer Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer-created components container; base.Dispose handles the
            // form's controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbon kryptonRibbon1;
        private System.Windows.Forms.ToolStrip _tsPlaceholder;
        private System.Windows.Forms.ToolStripButton _tsSaveButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton _tsStopRecordingButton;
        private System.Windows.Forms.ToolStripButton _tsStartRecordingButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSplitButton _tsTare;
        private System.Windows.Forms.ToolStripMenuItem _menuTareCurrentSensor;
        private System.Windows.Forms.ToolStripMenuItem _menuTareAllSensors;
        private KryptonManager kryptonManager1;
        private KryptonDockableNavigator _kNav;
        private KryptonPage kryptonPage1;
        private KryptonPage kryptonPage2;
        public KryptonDockingManager _kDockManager;
        private KryptonPanel kryptonPanel1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private KryptonPanel _panelMain;
        private System.Windows.Forms.ToolStripStatusLabel _statusLabel;
        private System.Windows.Forms.ToolStripProgressBar _tsProgressBar;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceView));
            _tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _tsPlaceholder = new System.Windows.Forms.ToolStrip();
            _tsSaveButton = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            _tsStopRecordingButton = new System.Windows.Forms.ToolStripButton();
            _tsStartRecordingButton = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            _tsTare = new System.Windows.Forms.ToolStripSplitButton();
            _menuTareCurrentSensor = new System.Windows.Forms.ToolStripMenuItem();
            _menuTareAllSensors = new System.Windows.Forms.ToolStripMenuItem();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            _statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            _panelMain = new KryptonPanel();
            _kNav = new KryptonDockableNavigator();
            kryptonPage1 = new KryptonPage();
            kryptonPage2 = new KryptonPage();
            kryptonRibbon1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbon();
            _kDockManager = new KryptonDockingManager();
            kryptonManager1 = new KryptonManager(components);
            kryptonPanel1 = new KryptonPanel();
            _tsProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            _tableLayoutPanel.SuspendLayout();
            _tsPlaceholder.SuspendLayout();
            statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_panelMain)).BeginInit();
            _panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_kNav)).BeginInit();
            _kNav.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonRibbon1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel1)).BeginInit();
            kryptonPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            _tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            _tableLayoutPanel.ColumnCount = 1;
            _tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _tableLayoutPanel.Controls.Add(_tsPlaceholder, 0, 0);
            _tableLayoutPanel.Controls.Add(statusStrip1, 0, 2);
            _tableLayoutPanel.Controls.Add(_panelMain, 0, 1);
            _tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            _tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            _tableLayoutPanel.Name = "_tableLayoutPanel";
            _tableLayoutPanel.RowCount = 3;
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _tableLayoutPanel.Size = new System.Drawing.Size(1133, 656);
            _tableLayoutPanel.TabIndex = 0;
            // 
            // _tsPlaceholder
            // 
            _tsPlaceholder.Font = new System.Drawing.Font("Segoe UI", 9F);
            _tsPlaceholder.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            _tsPlaceholder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _tsSaveButton, toolStripSeparator3, _tsStopRecordingButton, _tsStartRecordingButton, toolStripSeparator5, _tsTare });
            _tsPlaceholder.Location = new System.Drawing.Point(0, 0);
            _tsPlaceholder.Name = "_tsPlaceholder";
            _tsPlaceholder.Size = new System.Drawing.Size(1133, 25);
            _tsPlaceholder.TabIndex = 2;
            _tsPlaceholder.Text = "toolStrip1";
            // 
            // _tsSaveButton
            // 
            _tsSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _tsSaveButton.Enabled = false;
            _tsSaveButton.Image = (System.Drawing.Image)resources.GetObject("_tsSaveButton.Image");
            _tsSaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _tsSaveButton.Name = "_tsSaveButton";
            _tsSaveButton.Size = new System.Drawing.Size(23, 22);
            _tsSaveButton.Tag = "Save";
            _tsSaveButton.Text = "toolStripButton1";
            _tsSaveButton.ToolTipText = "Save Log Data...";
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // _tsStopRecordingButton
            // 
            _tsStopRecordingButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _tsStopRecordingButton.Enabled = false;
            _tsStopRecordingButton.Image = (System.Drawing.Image)resources.GetObject("_tsStopRecordingButton.Image");
            _tsStopRecordingButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _tsStopRecordingButton.Name = "_tsStopRecordingButton";
            _tsStopRecordingButton.Size = new System.Drawing.Size(23, 22);
            _tsStopRecordingButton.Tag = "StopDataLogging";
            _tsStopRecordingButton.Text = "toolStripButton1";
            _tsStopRecordingButton.ToolTipText = "Stop Data Logging";
            // 
            // _tsStartRecordingButton
            // 
            _tsStartRecordingButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _tsStartRecordingButton.Enabled = false;
            _tsStartRecordingButton.Image = (System.Drawing.Image)resources.GetObject("_tsStartRecordingButton.Image");
            _tsStartRecordingButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _tsStartRecordingButton.Name = "_tsStartRecordingButton";
            _tsStartRecordingButton.Size = new System.Drawing.Size(23, 22);
            _tsStartRecordingButton.Tag = "StartDataLogging";
            _tsStartRecordingButton.Text = "toolStripButton2";
            _tsStartRecordingButton.ToolTipText = "Start Data Logging";
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // _tsTare
            // 
            _tsTare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _tsTare.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _menuTareCurrentSensor, _menuTareAllSensors });
            _tsTare.Image = (System.Drawing.Image)resources.GetObject("_tsTare.Image");
            _tsTare.ImageTransparentColor = System.Drawing.Color.Magenta;
            _tsTare.Name = "_tsTare";
            _tsTare.Size = new System.Drawing.Size(32, 22);
            _tsTare.Tag = "Tare";
            _tsTare.Text = "toolStripSplitButton1";
            _tsTare.ToolTipText = "Tare Current Sensor";
            // 
            // _menuTareCurrentSensor
            // 
            _menuTareCurrentSensor.Name = "_menuTareCurrentSensor";
            _menuTareCurrentSensor.Size = new System.Drawing.Size(178, 22);
            _menuTareCurrentSensor.Tag = "Tare";
            _menuTareCurrentSensor.Text = "Tare Current Sensor";
            // 
            // _menuTareAllSensors
            // 
            _menuTareAllSensors.Name = "_menuTareAllSensors";
            _menuTareAllSensors.Size = new System.Drawing.Size(178, 22);
            _menuTareAllSensors.Tag = "TareAll";
            _menuTareAllSensors.Text = "Tare All Sensors";
            // 
            // statusStrip1
            // 
            statusStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _statusLabel, _tsProgressBar });
            statusStrip1.Location = new System.Drawing.Point(0, 636);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            statusStrip1.Size = new System.Drawing.Size(1133, 20);
            statusStrip1.TabIndex = 3;
            statusStrip1.Text = "statusStrip1";
            // 
            // _statusLabel
            // 
            _statusLabel.Name = "_statusLabel";
            _statusLabel.Size = new System.Drawing.Size(39, 15);
            _statusLabel.Text = "Ready";
            // 
            // _panelMain
            // 
            _panelMain.Controls.Add(_kNav);
            _panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            _panelMain.Location = new System.Drawing.Point(0, 25);
            _panelMain.Margin = new System.Windows.Forms.Padding(0);
            _panelMain.Name = "_panelMain";
            _panelMain.Size = new System.Drawing.Size(1133, 611);
            _panelMain.TabIndex = 4;
            // 
            // _kNav
            // 
            _kNav.Bar.TabBorderStyle = ComponentFactory.Krypton.Toolkit.TabBorderStyle.SquareEqualSmall;
            _kNav.Bar.TabStyle = ComponentFactory.Krypton.Toolkit.TabStyle.Dock;
            _kNav.Dock = System.Windows.Forms.DockStyle.Fill;
            _kNav.Location = new System.Drawing.Point(0, 0);
            _kNav.Margin = new System.Windows.Forms.Padding(0);
            _kNav.Name = "_kNav";
            _kNav.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] { kryptonPage1, kryptonPage2 });
            _kNav.SelectedIndex = 0;
            _kNav.Size = new System.Drawing.Size(1133, 611);
            _kNav.TabIndex = 0;
            _kNav.Text = "kryptonDockableNavigator1";
            // 
            // kryptonPage1
            // 
            kryptonPage1.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            kryptonPage1.Flags = 65534;
            kryptonPage1.LastVisibleSet = true;
            kryptonPage1.MinimumSize = new System.Drawing.Size(50, 50);
            kryptonPage1.Name = "kryptonPage1";
            kryptonPage1.Size = new System.Drawing.Size(1131, 588);
            kryptonPage1.Text = "kryptonPage1";
            kryptonPage1.ToolTipTitle = "Page ToolTip";
            kryptonPage1.UniqueName = "6E3719E62C5945B0DAB8D759B6CD3009";
            // 
            // kryptonPage2
            // 
            kryptonPage2.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            kryptonPage2.Flags = 65534;
            kryptonPage2.LastVisibleSet = true;
            kryptonPage2.MinimumSize = new System.Drawing.Size(50, 50);
            kryptonPage2.Name = "kryptonPage2";
            kryptonPage2.Size = new System.Drawing.Size(100, 100);
            kryptonPage2.Text = "kryptonPage2";
            kryptonPage2.ToolTipTitle = "Page ToolTip";
            kryptonPage2.UniqueName = "32DAED8A981B4F3E9080C015AAD8942B";
            // 
            // kryptonRibbon1
            // 
            kryptonRibbon1.InDesignHelperMode = true;
            kryptonRibbon1.Name = "kryptonRibbon1";
            kryptonRibbon1.SelectedContext = null;
            kryptonRibbon1.SelectedTab = null;
            kryptonRibbon1.Size = new System.Drawing.Size(1133, 142);
            kryptonRibbon1.TabIndex = 3;
            // 
            // kryptonPanel1
            // 
            kryptonPanel1.Controls.Add(_tableLayoutPanel);
            kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            kryptonPanel1.Name = "kryptonPanel1";
            kryptonPanel1.Size = new System.Drawing.Size(1133, 656);
            kryptonPanel1.TabIndex = 1;
            // 
            // _tsProgressBar
            // 
            _tsProgressBar.Name = "_tsProgressBar";
            _tsProgressBar.Size = new System.Drawing.Size(200, 14);
            _tsProgressBar.Visible = false;
            // 
            // WorkspaceView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1133, 656);
            Controls.Add(kryptonPanel1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "WorkspaceView";
            Text = "Workspace";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            Load += WorkspaceLoad;
            _tableLayoutPanel.ResumeLayout(false);
            _tableLayoutPanel.PerformLayout();
            _tsPlaceholder.ResumeLayout(false);
            _tsPlaceholder.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_panelMain)).EndInit();
            _panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(_kNav)).EndInit();
            _kNav.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonRibbon1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel1)).EndInit();
            kryptonPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #region Explicit interface implementation/custom event wireing for exposed Windows forms events

        event FormClosingEventHandler IWorkspaceView.FormClosing
        {
            // Routes IWorkspaceView subscribers straight to the form's own FormClosing event.
            add { FormClosing += value; }
            remove { FormClosing -= value; }
        }

        event System.EventHandler IWorkspaceView.Load
        {
            // Routes IWorkspaceView subscribers straight to the form's own Load event, which also
            // drives WorkspaceLoad.
            add { Load += value; }
            remove { Load -= value; }
        }

        #endregion
    }
}
