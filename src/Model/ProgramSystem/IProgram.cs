/*
 * Declares the requests the menus make of the program: saving or writing a sensor's configuration,
 * opening the views, graphs and status displays of a sensor, graphing the streams of a data set,
 * opening tools and help files, and showing or closing dynamic graphs by their type.
 */
using TorteDex.SensorExplorer.Model.Graphics;

namespace TorteDex.SensorExplorer.Model.ProgramSystem
{
    /// <summary>
    /// The program: it shows the tools, graphs and dialogs that the menus ask for.
    /// </summary>
    public interface IProgram
    {
        void RequestSaveSensorConfiguration(Sensor sensor);

        void RequestWriteSensorConfiguration(Sensor sensor);

        void Show3DView(Sensor sensor);

        void ShowAttitudeGraph(Sensor sensor);

        void ShowAccelerationGraph(Sensor sensor);

        void ShowAccelerationLinearNedGraph(Sensor sensor);

        void ShowMagneticGraph(Sensor sensor);

        void ShowAngularRateGraph(Sensor sensor);

        void ShowUncompensatedAngularRateGraph(Sensor sensor);

        void ShowTemperatureGraph(Sensor sensor);

        void ShowPressureGraph(Sensor sensor);

        void ShowLocationGraph(Sensor sensor);

        void ShowAttitudeUncertaintyGraph(Sensor sensor);

        void ShowVelocityGraph(Sensor sensor);

        void ShowGpsStatus(Sensor sensor);

        void ShowGpsStatusRaw(Sensor sensor);

        void ShowInsStatus(Sensor sensor);

        void ShowGpsCompassEstimatedBaseline(Sensor sensor);

        /// <summary>
        /// The accuracy graph takes several streams of one data set, while ShowDataSetGraph takes
        /// one stream.
        /// </summary>
        void ShowAccuracyGraph(string dataSetName, DataStream[] streams);

        void ShowDataSetGraph(DataStream dataStream, string dataSetName);

        void DisplayTerminalTool(Sensor sensor);

        /// <summary>
        /// Opens the terminal without a sensor; the overload above opens it for a given sensor.
        /// </summary>
        void DisplayTerminalTool();

        void DisplayDualSensorAlignmentTool();

        void DisplayCrcCalculator();

        void BrowseHelpSupplementFiles();

        void DisplayNewUnassignedDynamicGraph();

        void RequestCloseAssignedDynamicGraph(DynamicGraphType graphType);

        void RequestDisplayAssignedDynamicGraph(DynamicGraphType graphType);
    }
}
