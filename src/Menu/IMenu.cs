namespace TorteDex.SensorExplorer.Views.Menu
{
    using System;
    using System.Windows.Forms;
    using Model.Graphics;

    /// <summary>
    /// Represents the main menu of the application.
    /// </summary>
    public interface IMenu
    {
        /// <summary>
        /// Fired when the user clicks the menu item to connect to a sensor.
        /// </summary>
        event EventHandler ConnectToSensor;

        /// <summary>
        /// Fired when the user clicks the menu item to disconnect from a sensor.
        /// </summary>
        event EventHandler DisconnectFromSensor;

        /// <summary>
        /// Fired when the user clicks the menu item to create a new project.
        /// </summary>
        event EventHandler NewProject;

        /// <summary>
        /// Fired when the user clicks the menu item to open an existing project.
        /// </summary>
        event EventHandler OpenProject;

        /// <summary>
        /// Fired when the user clicks the menu item to save the current project.
        /// </summary>
        event EventHandler SaveProject;

        /// <summary>
        /// Fired when the user clicks the menu item to save the current data.
        /// </summary>
        event EventHandler SaveLoggedData;

        /// <summary>
        /// Fired when the user clicks the menu item to save the current project to a new filename.
        /// </summary>
        event EventHandler SaveProjectAs;

        /// <summary>
        /// Fired when the user clicks the menu item to import data from a third-party file (e.g. a data log).
        /// </summary>
        event EventHandler ImportLoggedData;

        /// <summary>
        /// Fired when the user clicks the menu item to bring up the help contents.
        /// </summary>
        event EventHandler HelpContents;

        /// <summary>
        /// Fired when the user clicks the menu item to bring up the website.
        /// </summary>
        event EventHandler Website;

        /// <summary>
        /// Fired when the user clicks the menu item to display the about dialog.
        /// </summary>
        event EventHandler About;

        /// <summary>
        /// Fired when the user clicks the menu item to exit the program.
        /// </summary>
        event EventHandler Exit;

        /// <summary>
        /// Fired when the user clicks the menu item to bring up the options dialog.
        /// </summary>
        event EventHandler Options;

        /// <summary>
        /// Fired when the user wishes to change the displayed object from one to another.
        /// </summary>
        event EventHandler<RequestChangeDisplayedObjectEventArgs> ChangeDisplayedObject;

        /// <summary>
        /// Fired when the user requests changing the projection used to display vectors.
        /// </summary>
        event EventHandler<RequestChangeProjectionEventArgs> ChangeProjection;

        /// <summary>
        /// Fired when the user requests printing of the current project.
        /// </summary>
        event EventHandler RequestPrint;

        /// <summary>
        /// Gets or sets the selected displayed object.
        /// </summary>
        DisplayedObject SelectedDisplayObject { get; set; }

        /// <summary>
        /// Gets or sets the selected projection (<see cref="ProjectionType" />).
        /// </summary>
        ProjectionType SelectedProjection { get; set; }
        
        /// <summary>
        /// Gets or sets whether the save project (not save project as) should be enabled (or disabled).
        /// </summary>
        bool IsSaveProjectEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether the extra features should be shown or hidden.
        /// </summary>
        bool IsExtraFeaturesShown { get; set; }

        /// <summary>
        /// Gets or sets whether the option to save the logged data should be enabled.
        /// </summary>
        bool CanSaveLoggedData { get; set; }

        /// <summary>
        /// Gets or sets whether the option to disconnect from the selected sensor can be performed.
        /// </summary>
        bool CanDisconnectFromSelectedSensor { get; set; }

        /// <summary>
        /// Gets the <see cref="MenuStrip"/> control which the menu displays itself within.
        /// </summary>
        MenuStrip MenuStipControl { get; }
    }
}
