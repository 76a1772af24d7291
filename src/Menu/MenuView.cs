/*
 * Builds a Windows Forms MenuStrip with File, View, Tools and Help menus, and turns clicks into
 * public events for an outside listener or into direct calls on the print, import, program and
 * graphing services passed to the constructor. Check marks and enabled states are set from
 * outside. The SelectedDisplayObject and SelectedProjection setters re-check the matching items,
 * boolean properties write straight to item Enabled flags, and PropertyChanged notifications from
 * the print and graphing systems refresh the Print item and the dynamic graph items. Click
 * handlers for these items never set a check mark themselves: they send a request and rely on the
 * listener to report the new state back. The constructor must run the Initialize methods before
 * adding the top-level items and syncing the Print item, because those steps read the fields the
 * Initialize methods create.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Graphics;
using TorteDex.SensorExplorer.Model.Printing;
using TorteDex.SensorExplorer.Model.ProgramSystem;
using TorteDex.SensorExplorer.Model.ProgramSystems;

namespace TorteDex.SensorExplorer.Views.Menu
{
    public class MenuView : IMenu
    {
        public event EventHandler ConnectToSensor;
        public event EventHandler DisconnectFromSensor;
        public event EventHandler NewProject;
        public event EventHandler OpenProject;
        public event EventHandler SaveProject;
        public event EventHandler SaveProjectAs;
        public event EventHandler ImportLoggedData;
        public event EventHandler SaveLoggedData;
        public event EventHandler HelpContents;
        public event EventHandler Website;
        public event EventHandler About;
        public event EventHandler Exit;
        public event EventHandler Options;
        /// <summary>
        /// Carries the requested object. It is raised only when that object differs from the
        /// current SelectedDisplayObject.
        /// </summary>
        public event EventHandler<RequestChangeDisplayedObjectEventArgs> ChangeDisplayedObject;
        /// <summary>
        /// Carries the requested projection, under the same rule: it is raised only when the
        /// clicked projection differs from SelectedProjection.
        /// </summary>
        public event EventHandler<RequestChangeProjectionEventArgs> ChangeProjection;
        public event EventHandler RequestPrint;
        
        private ToolStripMenuItem _tsmiFile;
        private ToolStripMenuItem _tsmiSaveProject;
        private ToolStripMenuItem _tsmiConnectToSensor;
        private ToolStripMenuItem _tsmiDisconnectFromSensor;
        private ToolStripMenuItem _tsmiExit;
        private ToolStripMenuItem _tsmiSaveLoggedData;

        private ToolStripMenuItem _tsmiHelpContents;
        private ToolStripMenuItem _tsmiWebsite;
        private ToolStripMenuItem _tsmiAbout;
        private ToolStripMenuItem _tsmiHelp;

        private ToolStripMenuItem _tsmiView;
        private ToolStripMenuItem _tsmiSaveProjectAs;
        private ToolStripMenuItem _tsmiOpenProject;
        private ToolStripMenuItem _tsmiNewProject;
        private ToolStripMenuItem _tsmiTools;
        private ToolStripMenuItem _tsmiOptions;

        private ToolStripMenuItem _tsmi3dObjectDisplayed;
        private ToolStripMenuItem _tsmiVn100Rugged;
        private ToolStripMenuItem _tsmiVn100DevelopmentBoard;
        private ToolStripMenuItem _tsmiTorteDexCube;
        private ToolStripMenuItem _tsmi3dProjectionType;
        private ToolStripMenuItem _tsmiDynamicGraphs;
        private ToolStripMenuItem _tsmiPerspective;
        private ToolStripMenuItem _tsmiOrthographic;
        /// <summary>
        /// Hold the radio-style items whose Tag stores the value each one stands for. The Update
        /// methods search only these lists, so an item left out of them can never be checked.
        /// </summary>
        private readonly List<ToolStripMenuItem> _displayedObjectMenus = new List<ToolStripMenuItem>();
        private readonly List<ToolStripMenuItem> _projectionTypeMenus = new List<ToolStripMenuItem>();

        private DisplayedObject _selectedDisplayObject;
        public DisplayedObject SelectedDisplayObject
        {
            get { return _selectedDisplayObject; }
            // Assigning refreshes the check marks at once. The value must match the Tag of exactly
            // one item in _displayedObjectMenus, or UpdateDisplayedObjectMenus throws.
            set { _selectedDisplayObject = value; UpdateDisplayedObjectMenus(); }
        }

        private ProjectionType _selectedProjection;
        public ProjectionType SelectedProjection
        {
            get { return _selectedProjection; }
            // Works like SelectedDisplayObject: the value must equal the Tag of exactly one item
            // in _projectionTypeMenus.
            set { _selectedProjection = value; UpdateProjectionType(); }
        }

        /// <summary>
        /// Reads and writes the Enabled flag of the Save Project item directly, so no separate
        /// field holds this state.
        /// </summary>
        public bool IsSaveProjectEnabled
        {
            get
            {
                return _tsmiSaveProject.Enabled;
            }
            set
            {
                _tsmiSaveProject.Enabled = value;
            }
        }

        public bool IsExtraFeaturesShown { get; set; }

        /// <summary>
        /// Forwards to the Enabled flag of the Save Logged Data item. A disabled item raises no
        /// Click, so SaveLoggedData cannot fire from the menu while this is false.
        /// </summary>
        public bool CanSaveLoggedData
        {
            get { return _tsmiSaveLoggedData.Enabled; }
            set { _tsmiSaveLoggedData.Enabled = value; }
        }

        /// <summary>
        /// Forwards to the Enabled flag of the Disconnect item, which gates DisconnectFromSensor in
        /// the same way.
        /// </summary>
        public bool CanDisconnectFromSelectedSensor
        {
            get { return _tsmiDisconnectFromSensor.Enabled; }
            set { _tsmiDisconnectFromSensor.Enabled = value; }
        }

        /// <summary>
        /// Created once in the constructor and holding the four top-level menus; the host adds this
        /// control to its form.
        /// </summary>
        public MenuStrip MenuStipControl { get; private set; }
        private ToolStripMenuItem _tsmiPrint;
        private readonly IPrintSystem _printSystem;
        private ToolStripMenuItem _tsmiImportData;
        private readonly IDataImportSystem _dataImportSystem;
        private readonly IProgram _program;
        private ToolStripMenuItem _tsmiCrcCalculator;
        private ToolStripMenuItem _tsmiDualSensorAlignmentTool;
        private ToolStripMenuItem _tsmiBrowseHelpSupplementFiles;
        private ToolStripMenuItem _tsmiTerminal;

        private readonly IGraphingSystem _graphingSystem;
        private ToolStripMenuItem _tsmiAttitudeDynamicGraph;
        private ToolStripMenuItem _tsmiLocationDynamicGraph;
        private ToolStripMenuItem _tsmiAccelerationDynamicGraph;
        private ToolStripMenuItem _tsmiAngularRateDynamicGraph;
        private ToolStripMenuItem _tsmiMagneticDynamicGraph;

        public MenuView(IPrintSystem printSystem, IDataImportSystem dataImportSystem, IProgram program, IGraphingSystem graphingSystem)
        {
            _printSystem = printSystem;
            _dataImportSystem = dataImportSystem;
            _program = program;
            _graphingSystem = graphingSystem;

            // Keeps the Print item's Enabled flag in step with the print system's selection for
            // the life of this view.
            _printSystem.PropertyChanged += PrintSystemPropertyChanged;
            // Filters by property name string, so only a notification named exactly
            // "AssignedDynamicGraphTypes" refreshes the graph items. Notifications with any other
            // name are ignored.
            _graphingSystem.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "AssignedDynamicGraphTypes")
                {
                    SyncAssignedDynamicGraphMenuItems();
                }
            };

            // The strip must exist before the Initialize methods run, and each Initialize method
            // assigns the fields that the AddRange below reads.
            MenuStipControl = new MenuStrip();
            InitializeFileMenu();
            InitializeViewMenu();
            InitializeToolMenu();
            InitializeHelpMenu();
            // This array sets the left-to-right order of the top-level menus.
            MenuStipControl.Items.AddRange(new ToolStripMenuItem[] { _tsmiFile, _tsmiView, _tsmiTools, _tsmiHelp });
            // No print notification has fired yet, so the Print item starts from the current
            // selection. It is disabled when nothing printable is selected.
            SyncPrintMenu();
        }

        private void PrintSystemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SelectedPrintableObject matters here; other property names fall through without
            // effect.
            switch (e.PropertyName)
            {
                case "SelectedPrintableObject":
                    SyncPrintMenu();
                    break;
            }
        }

        private void SyncPrintMenu()
        {
            // Enabled only while an object is selected. A click, which a disabled item cannot
            // produce, therefore reaches TsmiPrintClick only while the selection is non-null.
            _tsmiPrint.Enabled = _printSystem.SelectedPrintableObject != null;
        }

        /// <summary>
        /// Builds the Tools menu. The CRC, alignment and terminal items call straight into the
        /// program object instead of raising events.
        /// </summary>
        private void InitializeToolMenu()
        {
            _tsmiTools = new ToolStripMenuItem("Tools");

            _tsmiCrcCalculator = new ToolStripMenuItem("CRC Calculator");
            _tsmiCrcCalculator.Click += TsmiCrcCalculatorClick;

            _tsmiDualSensorAlignmentTool = new ToolStripMenuItem("Sensor Alignment");
            _tsmiDualSensorAlignmentTool.Click += (s, e) => _program.DisplayDualSensorAlignmentTool();

            _tsmiTerminal = new ToolStripMenuItem("Terminal");
            _tsmiTerminal.Click += (s, e) => _program.DisplayTerminalTool();

            _tsmiOptions = new ToolStripMenuItem("Options");
            _tsmiOptions.Click += TsmiOptionsClick;

            _tsmiTools.DropDownItems.AddRange(new ToolStripItem[]
            {
                _tsmiCrcCalculator,
                _tsmiDualSensorAlignmentTool,
                _tsmiTerminal
            });
        }

        private void TsmiCrcCalculatorClick(object sender, EventArgs e)
        {
            _program.DisplayCrcCalculator();
        }

        private void TsmiOptionsClick(object sender, EventArgs e)
        {
            // The null check skips the call when nothing has subscribed, because invoking an event
            // with no handlers would throw NullReferenceException; the event forwarders below use
            // the same pattern.
            if (Options != null)
            {
                Options(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds the Help menu. Supplement Files calls the program directly, while Contents,
        /// Website and About raise events for the listener.
        /// </summary>
        private void InitializeHelpMenu()
        {
            _tsmiHelp = new ToolStripMenuItem("Help");

            _tsmiHelpContents = new ToolStripMenuItem("Contents...");
            _tsmiHelpContents.Click += TsmiHelpContentsClick;

            _tsmiBrowseHelpSupplementFiles = new ToolStripMenuItem("Supplement Files...");
            _tsmiBrowseHelpSupplementFiles.Click += (s, e) => _program.BrowseHelpSupplementFiles();

            _tsmiWebsite = new ToolStripMenuItem("Website...");
            _tsmiWebsite.Click += TsmiWebsiteClick;

            _tsmiAbout = new ToolStripMenuItem("About");
            _tsmiAbout.Click += TsmiAboutClick;

            // The separator sets About apart from the three browsing items.
            _tsmiHelp.DropDownItems.AddRange(new ToolStripItem[] 
            { 
                _tsmiHelpContents, 
                _tsmiBrowseHelpSupplementFiles,
                _tsmiWebsite,
                new ToolStripSeparator(),
                _tsmiAbout
            });
        }

        private void TsmiWebsiteClick(object sender, EventArgs e)
        {
            if (Website != null)
            {
                Website(this, EventArgs.Empty);
            }
        }

        private void TsmiHelpContentsClick(object sender, EventArgs e)
        {
            if (HelpContents != null)
            {
                HelpContents(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds the File menu. Each item is bound to a forwarding handler, and the print and
        /// import items call their services directly.
        /// </summary>
        private void InitializeFileMenu()
        {
            _tsmiFile = new ToolStripMenuItem("File");

            _tsmiConnectToSensor = new ToolStripMenuItem("Connect to Sensor...");
            _tsmiConnectToSensor.Click += TsmiConnectToSensorClick;

            _tsmiDisconnectFromSensor = new ToolStripMenuItem("Disconnect from Sensor");
            _tsmiDisconnectFromSensor.Click += TsmiDisconnectFromSensorClick;

            _tsmiNewProject = new ToolStripMenuItem("New Project...");
            _tsmiNewProject.Click += TsmiNewProjectClick;

            _tsmiOpenProject = new ToolStripMenuItem("Open Project...");
            _tsmiOpenProject.Click += TsmiOpenProjectClick;

            _tsmiSaveProject = new ToolStripMenuItem("Save Project");
            _tsmiSaveProject.Click += TsmiSaveProjectClick;

            _tsmiSaveProjectAs = new ToolStripMenuItem("Save Project As...");
            _tsmiSaveProjectAs.Click += TsmiSaveProjectAsClick;

            _tsmiSaveLoggedData = new ToolStripMenuItem("Save Logged Data...");
            _tsmiSaveLoggedData.Click += TsmiSaveLoggedDataClick;

            _tsmiImportData = new ToolStripMenuItem("Import Data...");
            _tsmiImportData.Click += TsmiImportDataClick;

            _tsmiPrint = new ToolStripMenuItem("Print...");
            _tsmiPrint.Click += TsmiPrintClick;

            _tsmiExit = new ToolStripMenuItem("Exit");
            _tsmiExit.Click += TsmiExitClick;

            // This list sets both the order and the grouping of the dropdown. The project and
            // logged data items are constructed above but do not appear in it.
            _tsmiFile.DropDownItems.AddRange(new ToolStripItem[]
            {
                _tsmiConnectToSensor,
                _tsmiDisconnectFromSensor,
                new ToolStripSeparator(),
                _tsmiImportData,
                new ToolStripSeparator(),
                _tsmiPrint,
                new ToolStripSeparator(),
                _tsmiExit
            });     
        }

        private void TsmiImportDataClick(object sender, EventArgs e)
        {
            // Goes straight to the import service, so no listener on this view is notified of the
            // import.
            _dataImportSystem.PerformDataImport();
        }

        private void TsmiPrintClick(object sender, EventArgs e)
        {
            // Reads the selection at click time, so the preview covers whichever object the print
            // system holds at that moment.
            _printSystem.PrintPreview(_printSystem.SelectedPrintableObject);
        }

        private void TsmiNewProjectClick(object sender, EventArgs e)
        {
            if (NewProject != null)
            {
                NewProject(this, EventArgs.Empty);
            }
        }

        private void TsmiOpenProjectClick(object sender, EventArgs e)
        {
            if (OpenProject != null)
            {
                OpenProject(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears every item, then checks the one whose Tag equals the selection. Single throws
        /// InvalidOperationException when no item matches or more than one does.
        /// </summary>
        private void UpdateDisplayedObjectMenus()
        {
            _displayedObjectMenus.ForEach(x => x.Checked = false);
            // For example, with the selection set to the value stored on _tsmiTorteDexCube, only
            // that item is checked and the two VN-100 items are left cleared.
            _displayedObjectMenus.Where(x => SelectedDisplayObject == (DisplayedObject) x.Tag).Single().Checked = true;
        }

        private void UpdateProjectionType()
        {
            _projectionTypeMenus.ForEach(x => x.Checked = false);
            // For example, with Orthographic selected, both items are cleared, then
            // _tsmiOrthographic, whose Tag is Orthographic, is the single match and becomes
            // checked.
            _projectionTypeMenus.Where(x => SelectedProjection == (ProjectionType) x.Tag).Single().Checked = true;
        }

        /// <summary>
        /// Builds the View menu: two radio-style submenus driven by Tags, and a Dynamic Graphs
        /// submenu whose check marks mirror the graphing system.
        /// </summary>
        private void InitializeViewMenu()
        {
            _tsmiView = new ToolStripMenuItem("View");

            _tsmi3dObjectDisplayed = new ToolStripMenuItem("3D Object Displayed");

            _tsmiVn100Rugged = new ToolStripMenuItem("VN-100 Rugged");
            _tsmiVn100Rugged.Click += RequestChangeDisplayedObjectClick;
            // The Tag is what RequestChangeDisplayedObjectClick reads and what
            // UpdateDisplayedObjectMenus compares against the selection.
            _tsmiVn100Rugged.Tag = DisplayedObject.Vn100Rugged;

            _tsmiVn100DevelopmentBoard = new ToolStripMenuItem("VN-100 Development Board");
            _tsmiVn100DevelopmentBoard.Click += RequestChangeDisplayedObjectClick;
            _tsmiVn100DevelopmentBoard.Tag = DisplayedObject.Vn100DevelopmentBoard;

            _tsmiTorteDexCube = new ToolStripMenuItem("TorteDex Cube");
            _tsmiTorteDexCube.Click += RequestChangeDisplayedObjectClick;
            _tsmiTorteDexCube.Tag = DisplayedObject.TorteDexCube;

            // Registering the items here is what lets UpdateDisplayedObjectMenus find them; adding
            // them to the dropdown alone would not.
            _displayedObjectMenus.AddRange(new ToolStripMenuItem[] { _tsmiVn100Rugged, _tsmiVn100DevelopmentBoard, _tsmiTorteDexCube });

            _tsmi3dObjectDisplayed.DropDownItems.AddRange(new ToolStripItem[]
            { 
                _tsmiVn100Rugged,
                _tsmiVn100DevelopmentBoard,
                _tsmiTorteDexCube
            });

            _tsmi3dProjectionType = new ToolStripMenuItem("3D Projection Type");

            _tsmiPerspective = new ToolStripMenuItem("Perspective");
            _tsmiPerspective.Click += RequestChangeProjectionClick;
            _tsmiPerspective.Tag = ProjectionType.Perspective;

            _tsmiOrthographic = new ToolStripMenuItem("Orthographic");
            _tsmiOrthographic.Click += RequestChangeProjectionClick;
            _tsmiOrthographic.Tag = ProjectionType.Orthographic;

            // As with the displayed object items, only items in this list take part in
            // UpdateProjectionType.
            _projectionTypeMenus.AddRange(new ToolStripMenuItem[] { _tsmiPerspective, _tsmiOrthographic });

            _tsmi3dProjectionType.DropDownItems.AddRange(new ToolStripItem[]
            {
                _tsmiPerspective,
                _tsmiOrthographic
            });

            _tsmiDynamicGraphs = new ToolStripMenuItem("Dynamic Graphs");

            // Kept in a local with no Tag, so SyncAssignedDynamicGraphMenuItems never sets its
            // check mark and each click simply asks the program for a new graph.
            var newUnassignedDynamicGraph = new ToolStripMenuItem("New Unassigned Dynamic Graph");
            newUnassignedDynamicGraph.Click += (s, e) =>
            {
                _program.DisplayNewUnassignedDynamicGraph();
            };

            _tsmiAttitudeDynamicGraph = new ToolStripMenuItem("Attitude");
            _tsmiAttitudeDynamicGraph.Tag = DynamicGraphType.Attitude;
            _tsmiAttitudeDynamicGraph.Click += AssignedDynamicGraphClick;

            _tsmiLocationDynamicGraph = new ToolStripMenuItem("Position");
            // This item carries DynamicGraphType.Position, which is the value both the click
            // handler and the sync method use for it.
            _tsmiLocationDynamicGraph.Tag = DynamicGraphType.Position;
            _tsmiLocationDynamicGraph.Click += AssignedDynamicGraphClick;

            _tsmiAccelerationDynamicGraph = new ToolStripMenuItem("Acceleration");
            _tsmiAccelerationDynamicGraph.Tag = DynamicGraphType.Acceleration;
            _tsmiAccelerationDynamicGraph.Click += AssignedDynamicGraphClick;

            _tsmiAngularRateDynamicGraph = new ToolStripMenuItem("Angular Rate");
            _tsmiAngularRateDynamicGraph.Tag = DynamicGraphType.AngularRate;
            _tsmiAngularRateDynamicGraph.Click += AssignedDynamicGraphClick;
            
            _tsmiMagneticDynamicGraph = new ToolStripMenuItem("Magnetic");
            _tsmiMagneticDynamicGraph.Tag = DynamicGraphType.Magnetic;
            _tsmiMagneticDynamicGraph.Click += AssignedDynamicGraphClick;

            // The separator sets the new-graph command apart from the five type-bound items whose
            // check marks track assignment.
            _tsmiDynamicGraphs.DropDownItems.AddRange(new ToolStripItem[]
            {
                newUnassignedDynamicGraph,
                new ToolStripSeparator(), 
                _tsmiAttitudeDynamicGraph, 
                _tsmiLocationDynamicGraph, 
                _tsmiAccelerationDynamicGraph, 
                _tsmiAngularRateDynamicGraph, 
                _tsmiMagneticDynamicGraph
            });

            _tsmiView.DropDownItems.AddRange(new ToolStripItem[] 
            { 
                _tsmi3dObjectDisplayed, 
                _tsmi3dProjectionType,
                new ToolStripSeparator(),
                _tsmiDynamicGraphs
            });
        }

        private void AssignedDynamicGraphClick(object sender, EventArgs e)
        {
            // Every item wired to this handler is a ToolStripMenuItem whose Tag holds a
            // DynamicGraphType, which the cast on the next line relies on.
            var clickedToolstripMenu = sender as ToolStripMenuItem;
            var assignedGraphType = (DynamicGraphType) clickedToolstripMenu.Tag;

            // Checked reflects the graphing system's last report, not the click, since these items
            // do not toggle themselves. For example, if Attitude is assigned, its item is checked,
            // a click asks the program to close it, and the mark clears only when the graphing
            // system reports the change.
            if (clickedToolstripMenu.Checked)
            {
                _program.RequestCloseAssignedDynamicGraph(assignedGraphType);
            }
            else
            {
                _program.RequestDisplayAssignedDynamicGraph(assignedGraphType);
            }
        }

        private void RequestChangeProjectionClick(object sender, EventArgs e)
        {
            var clickedToolstripMenu = (ToolStripMenuItem) sender;
            var projection = (ProjectionType) clickedToolstripMenu.Tag;

            // For example, clicking Orthographic while Orthographic is selected does nothing,
            // while clicking Perspective raises ChangeProjection with Perspective. The check mark
            // moves only once the listener assigns SelectedProjection.
            if (projection != SelectedProjection)
            {
                if (ChangeProjection != null)
                {
                    ChangeProjection(this, new RequestChangeProjectionEventArgs(projection));
                }
            }
        }

        private void RequestChangeDisplayedObjectClick(object sender, EventArgs e)
        {
            var clickedToolstripMenu = (ToolStripMenuItem) sender;
            var object_ = (DisplayedObject) clickedToolstripMenu.Tag;

            // Same rule as for projections: re-clicking the current object sends nothing, and the
            // new check mark waits for the listener to set SelectedDisplayObject.
            if (object_ != SelectedDisplayObject)
            {
                if (ChangeDisplayedObject != null)
                {
                    ChangeDisplayedObject(this, new RequestChangeDisplayedObjectEventArgs(object_));
                }
            }
        }

        /// <summary>
        /// Raises SaveProjectAs when a listener exists, with EventArgs.Empty as its arguments.
        /// </summary>
        private void TsmiSaveProjectAsClick(object sender, EventArgs e)
        {
            if (SaveProjectAs != null)
            {
                SaveProjectAs(null, EventArgs.Empty);
            }
        }

        private void TsmiAboutClick(object sender, EventArgs e)
        {
            if (About != null)
            {
                About(this, EventArgs.Empty);
            }
        }

        private void TsmiSaveLoggedDataClick(object sender, EventArgs e)
        {
            if (SaveLoggedData != null)
            {
                SaveLoggedData(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only raises Exit; closing the application is left to the listener.
        /// </summary>
        private void TsmiExitClick(object sender, EventArgs e)
        {
            if (Exit != null)
            {
                Exit(this, EventArgs.Empty);
            }
        }

        private void TsmiSaveProjectClick(object sender, EventArgs e)
        {
            if (SaveProject != null)
            {
                SaveProject(this, EventArgs.Empty);
            }
        }

        private void TsmiDisconnectFromSensorClick(object sender, EventArgs e)
        {
            if (DisconnectFromSensor != null)
            {
                DisconnectFromSensor(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only raises ConnectToSensor. Enabling Disconnect afterwards is up to the listener,
        /// through CanDisconnectFromSelectedSensor.
        /// </summary>
        private void TsmiConnectToSensorClick(object sender, EventArgs e)
        {
            if (ConnectToSensor != null)
            {
                ConnectToSensor(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Recomputes all five check marks from the full set instead of applying a change, so any
        /// type missing from the set ends up unchecked. For example, a set holding Attitude and
        /// Magnetic leaves exactly those two items checked.
        /// </summary>
        private void SyncAssignedDynamicGraphMenuItems()
        {
            // Read once so all five tests see the same collection.
            var graphTypes = _graphingSystem.AssignedDynamicGraphTypes;
            _tsmiAttitudeDynamicGraph.Checked = graphTypes.Contains(DynamicGraphType.Attitude);
            _tsmiLocationDynamicGraph.Checked = graphTypes.Contains(DynamicGraphType.Position);
            _tsmiAccelerationDynamicGraph.Checked = graphTypes.Contains(DynamicGraphType.Acceleration);
            _tsmiAngularRateDynamicGraph.Checked = graphTypes.Contains(DynamicGraphType.AngularRate);
            _tsmiMagneticDynamicGraph.Checked = graphTypes.Contains(DynamicGraphType.Magnetic);
        }
    }
}
