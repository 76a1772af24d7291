using TorteDex.SensorExplorer.Model.Printing;

namespace TorteDex.SensorExplorer.Model.IO
{
    public class DataImportSystem : IDataImportSystem
    {
        public void PerformDataImport()
        {
        }
    }
}
