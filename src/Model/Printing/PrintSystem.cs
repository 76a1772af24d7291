namespace TorteDex.SensorExplorer.Model.Printing
{
    public class PrintSystem : NotifyingObject, IPrintSystem
    {
        public object SelectedPrintableObject { get; private set; }

        public void PrintPreview(object printableObject)
        {
        }
    }
}
