using System.ComponentModel;

namespace TorteDex.SensorExplorer.Model.Printing
{
    /// <summary>
    /// Prints the selected printable object. Raises "SelectedPrintableObject".
    /// </summary>
    public interface IPrintSystem : INotifyPropertyChanged
    {
        object SelectedPrintableObject { get; }

        void PrintPreview(object printableObject);
    }

    public interface IDataImportSystem
    {
        void PerformDataImport();
    }
}
