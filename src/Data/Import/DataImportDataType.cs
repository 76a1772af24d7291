namespace TorteDex.SensorExplorer.Views.Data.Import
{
    /// <summary>
    /// A data type that we can import through the import process.
    /// </summary>
    public class DataImportDataType
    {
        /// <summary>
        /// The name of this data type.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Extra data about this data type to be used by the presenter.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Constructor for this type.
        /// </summary>
        /// <param name="displayName">Display name.</param>
        /// <param name="tag">Tag object.</param>
        public DataImportDataType(string displayName, object tag)
        {
            // DisplayName is the text shown in the result-type dropdowns, because those cells use
            // "DisplayName" as their DisplayMember.
            this.DisplayName = displayName;
            // Tag is only stored here and passed back to the presenter.
            this.Tag = tag;
        }
    }
}
