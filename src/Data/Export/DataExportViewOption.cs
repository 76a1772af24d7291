namespace TorteDex.SensorExplorer.Views.Data.Export
{
    /// <summary>
    /// A way to export a data set: its name, its options view, and a note that says why it
    /// cannot export this data set (null when it can).
    /// </summary>
    public class DataExportViewOption
    {
        public DataExportViewOption(string name, IExportOptionsView optionsView, string note = null)
        {
            Name = name;
            OptionsView = optionsView;
            Note = note;
        }

        public string Name { get; private set; }

        public IExportOptionsView OptionsView { get; private set; }

        public string Note { get; private set; }
    }
}
