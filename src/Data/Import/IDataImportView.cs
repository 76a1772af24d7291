namespace TorteDex.SensorExplorer.Views.Data.Import
{
    /// <summary>
    /// Represents the view that facilitates the importing of raw data.
    /// </summary>
    public interface IDataImportView
    {
        /// <summary>
        /// Loads the raw data to display to the user.
        /// </summary>
        /// <param name="rawData">The raw data to display.  This is organized by rows, where each row is an array of the columns.</param>
        /// <remarks>The number of columns need not be the same for all rows.</remarks>
        void LoadRawDataToDisplay(string[][] rawData);

        /// <summary>
        /// Loads the available data streams that the user can select in order to assign the raw data.
        /// </summary>
        /// <param name="types">The available data streams.</param>
        void LoadAvailableDataStreams(DataImportDataType[] types);
    }
}
