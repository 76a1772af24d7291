namespace TorteDex.SensorExplorer.Views.Workspace
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Xml;
    using ComponentFactory.Krypton.Docking;
    using ComponentFactory.Krypton.Navigator;
    using Model;
    using Model.Windowing;

    /// <summary>
    /// View containing the workspace area of the user interface where widgets may be placed.
    /// </summary>
    public interface IWorkspaceView : INotifyPropertyChanged, IKeyboardShortcuts
    {
        /// <summary>
        /// Add a strip to the main menu.
        /// </summary>
        /// <param name="menuStrip">MenuStrip to add.</param>
        void AddMainMenuStrip(MenuStrip menuStrip);

        /// <summary>
        /// Add a strip to the tool strip menu.
        /// </summary>
        /// <param name="toolStrip">ToolStrip to add.</param>
        void AddToolStrip(ToolStrip toolStrip);

        /// <summary>
        /// Disable the program windows.
        /// </summary>
        void DimWindows();

        /// <summary>
        /// Enable the program windows.
        /// </summary>
        void UnDimWindows();

        /// <summary>
        /// Request to display a new page in the graph area.  It will be displayed within its own tab if none exist, otherwise it will be displayed within the first existing tab.
        /// </summary>
        /// <param name="id">The ID of the <see cref="KryptonPage"/> to display.  It must have already been registered via <see cref="RegisterPage"/>.</param>
        void DisplayPageInGraphArea(string id);

        /// <summary>
        /// Request to display a new page in the item list area.  It will be displayed within its own tab if none exist, otherwise it will be displayed within the first existing tab.
        /// </summary>
        /// <param name="id">The ID of the <see cref="KryptonPage"/> to display.  It must have already been registered via <see cref="RegisterPage"/>.</param>
        void DisplayPageInItemListArea(string id);

        /// <summary>
        /// Request to display a new page in the property area.  It will be displayed within its own tab if none exist, otherwise it will be displayed within the first existing tab.
        /// </summary>
        /// <param name="id">The ID of the <see cref="KryptonPage"/> to display.  It must have already been registered via <see cref="RegisterPage"/>.</param>
        void DisplayPageInPropertyArea(string id);

        /// <summary>
        /// Request to display a new page in the tool area.  It will be displayed within its own tab if none exist, otherwise it will be displayed within the first existing tab.
        /// </summary>
        /// <param name="id">The ID of the <see cref="KryptonPage"/> to display.  It must have already been registered via <see cref="RegisterPage"/>.</param>
        void DisplayPageInToolArea(string id);

        /// <summary>
        /// Request to display a new page in the center area.  It will be displayed within its own dock zone in the center.
        /// </summary>
        /// <param name="id">The ID of the <see cref="KryptonPage"/> to display.  It must have already been registered via <see cref="RegisterPage"/>.</param>
        void DisplayPageInCenterArea(string id);

        /// <summary>
        /// Display a window containing the given page.
        /// </summary>
        /// <param name="page">KryptonPage containing the window to display.</param>
        void DisplayNewWindow(KryptonPage page);

        /// <summary>
        /// Registers a new page to be able to be used by the workspace.
        /// </summary>
        /// <param name="page">The page to be registered.  It must have a valid <see cref="KryptonPage.UniqueName">unique identifier name</see> and have the <see cref="KryptonPage.AllowDrag"/> property set to <c>true</c>.</param>
        /// <remarks>The page must also be a <see cref="UserControl"/> already added (or about to be added) to the main form visual hierarch of the user interface.</remarks>
        void RegisterPage(KryptonPage page);

        /// <summary>
        /// Request to close an existing graph and remove it from the workspace.
        /// </summary>
        /// <param name="id">The id of the graph to close.</param>
        /// <remarks>If the corresponding page is the last page of a tab, the tab will be removed.</remarks>
        void ClosePage(string id);

        /// <summary>
        /// Request to display a new graph in the graph area.  It will be displayed within its own tab if none exist, otherwise it will be displayed within the first existing tab.
        /// </summary>
        /// <param name="id">The ID of the <see cref="KryptonPage"/> to display.  It must have already been registered via <see cref="RegisterPage"/>.</param>
        void DisplayNewGraph(string id);

        /// <summary>
        /// Load the windowing configuration state from a file.
        /// </summary>
        /// <param name="xmlReader">XML Reader.</param>
        void LoadConfigFromXml(XmlReader xmlReader);

        /// <summary>
        /// Save the current windowing configuration state to a file.
        /// </summary>
        /// <param name="xmlWriter">XML Writer.</param>
        void SaveConfigToXml(XmlWriter xmlWriter);

        /// <summary>
        /// Load the memory default arrangement for the program.  Used if the user performs a factory reset of their placements.
        /// </summary>
        void LoadDefaultOrganization();

        /// <summary>
        /// Sets the progress bar value for the left hand side of the status bar.
        /// </summary>
        /// <param name="value">specified value from 0-1.</param>
        void SetProgressBarValue(double value);

        /// <summary>
        /// Gets or sets whether this view indicates unsaved changes.
        /// </summary>
        /// <remarks>In the case of a Windows environment, this modifies the titlebar text to add an asterisk.</remarks>
        bool IndicateUnsaved { get; set; }

        /// <summary>
        /// Gets or sets the main title of the application.
        /// </summary>
        string MainTitle { get; set; }

        /// <summary>
        /// Gets or sets the current loaded project file.
        /// </summary>
        string LoadedProjectFile { get; set; }

        /// <summary>
        /// Gets or sets the string in the center of the status bar if visible.
        /// </summary>
        string StatusLine { get; set; }

        /// <summary>
        /// Gets or sets whether the status bar is shown or not.
        /// </summary>
        bool DisplayStatusBar { get; set; }

        /// <summary>
        /// Gets the item list control selected.
        /// </summary>
        Control SelectedItemListView { get; }

        /// <summary>
        /// Fires when the application is in the process of closing.
        /// </summary>
        event FormClosingEventHandler FormClosing;

        /// <summary>
        /// Fires when the arrangement or position of widgets in the window has changed.
        /// </summary>
        event EventHandler WindowConfigurationChanged;

        /// <summary>
        /// Fires when a page is requesting to be closed.
        /// </summary>
        event EventHandler<CloseRequestEventArgs> RequestClosePage;

        /// <summary>
        /// When the UI view is loaded (i.e. prior to showing the view).
        /// </summary>
        event EventHandler Load;

        /// <summary>
        /// Fires when the page selection has changed.
        /// </summary>
        event EventHandler<SingleValueEventArgs<KryptonPage>> SelectedPageChanged;
    }
}
