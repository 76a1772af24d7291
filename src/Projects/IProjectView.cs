namespace TorteDex.SensorExplorer.Views.Projects
{
    using System;
    using Model;
    using Model.Data;
    using Model.Graphing;

    /// <summary>
    /// Represents an abstract view of a Project.
    /// </summary>
    public interface IProjectView
    {
        /// <summary>
        /// Fired when the user request a particular action of a sensor or data stream.
        /// </summary>
        /// <remarks>
        /// The particular request is requested by the <see cref="RequestActionEventArgs.Action"/> property.
        /// </remarks>
        event EventHandler<RequestActionEventArgs> RequestAction;

        /// <summary>
        /// Fired when the user has requested to change the selected domain object (not locally within the UI but within the domain model).
        /// </summary>
        event EventHandler<UserChangedSelectedDomainObjectEventArgs> UserChangedSelectedDomainObject;

        /// <summary>
        /// Fired when the user click the "Add Sensor" button.
        /// </summary>
        event EventHandler RequestAddSensor;

        /// <summary>
        /// Fired when the user wishes to disconnect from a sensor.
        /// </summary>
        event EventHandler<SingleValueEventArgs<Sensor>> RequestDisconnectSensor;

        /// <summary>
        /// Fired when the user click the "Add Graph" button.
        /// </summary>
        event EventHandler RequestAddGraph;

        /// <summary>
        /// Fired when the user click the "Remove Graph" button and a valid graph is selected.
        /// </summary>
        event EventHandler<SingleValueEventArgs<Graph>> RequestRemoveGraph;

        /// <summary>
        /// Fired when the user selects a data set to delete.
        /// </summary>
        event EventHandler<SingleValueEventArgs<IDataSet>> RequestDeleteDataSet;

        /// <summary>
        /// Fired when the user selects a data set to playback.
        /// </summary>
        event EventHandler<SingleValueEventArgs<IDataSet>> RequestPlaybackDataSet;

        /// <summary>
        /// Fired when the user selects a data set to export.
        /// </summary>
        event EventHandler<SingleValueEventArgs<IDataSet>> RequestExportDataSet;

        /// <summary>
        /// Fired when the use requests performance of a command on a sensor.
        /// </summary>
        event EventHandler<DoubleValueEventArgs<Sensor, EventHandler>> RequestPerformSensorCommand;

        /// <summary>
        /// Fired when the user request the creation of a new polling agent..
        /// </summary>
        event EventHandler<DoubleValueEventArgs<Sensor, int>> RequestNewPollingAgent;

        /// <summary>
        /// Fired when the user requests a new derived data stream be added.
        /// </summary>
        event EventHandler RequestNewDerivedDataStream;

        /// <summary>
        /// Fired when the user requests a new map.
        /// </summary>
        event EventHandler RequestNewMap;

        /// <summary>
        /// Fired when the user request to place a sensor as an object in a map.
        /// </summary>
        event EventHandler<SingleValueEventArgs<Sensor>> RequestPlaceAsCameraInNewMap;

        /// <summary>
        /// Fired when the user requests to import an external data log in the current project.
        /// </summary>
        event EventHandler RequestImportDataLog;
    }

    /// <summary>
    /// Represents a requested action to be performed in the Project view.
    /// </summary>
    public enum RequestAction
    {
        /// <summary>
        /// A simple trace or history of the sensor as recorded.
        /// </summary>
        ViewPathOnEarth = 0,

        /// <summary>
        /// Play back the path on earth.
        /// </summary>
        PlaybackPathOnEarth = 1,

        /// <summary>
        /// Play back the path on Earth suitable for Quavilor software.
        /// </summary>
        PlaybackPathForQuavilor = 2,

        /// <summary>
        /// Display INS devel vectors used for development/debug.
        /// </summary>
        DisplayInsDevelopmentGraphs = 3,

        /// <summary>
        /// Place the sensor as an object in a map.
        /// </summary>
        PlaceSensorAsObjectInNewMap = 4,

        /// <summary>
        /// Place the sensor as a camera in a panoramic view.
        /// </summary>
        PlaceSensorAsCameraInNewPanoramicView = 5,

        /// <summary>
        /// Perform a 3D HSI calibration on the data of a sensor.
        /// </summary>
        Perform3dHsi = 6,

        /// <summary>
        /// Perform a 2D HSI calibration on the data of a sensor.
        /// </summary>
        Perform2dHsi = 7,

        /// <summary>
        /// Perform a 3D HSI calibration using new data capture setup.
        /// </summary>
        Perform3dHsiNew = 8,

        /// <summary>
        /// Perform a 2D/3D HSI calibration using new data capture setup.
        /// </summary>
        PerformHsi = 9,

        /// <summary>
        /// Format and print HSI results to the log.
        /// </summary>
        WriteLastComputedHsiParameters = 10
    }
}
