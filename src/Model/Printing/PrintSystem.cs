/*
 * Tracks the object chosen for printing, raising a change only when a different object is set, and
 * previews a graph view drawn into the page margins.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using TorteDex.SensorExplorer.Views.Graphing;

namespace TorteDex.SensorExplorer.Model.Printing
{
    /// <summary>
    /// Prints the graph of the selected graph page.
    /// </summary>
    public class PrintSystem : NotifyingObject, IPrintSystem
    {
        private object _selectedPrintableObject;

        public object SelectedPrintableObject
        {
            get { return _selectedPrintableObject; }
            set
            {
                if (_selectedPrintableObject == value) return;
                _selectedPrintableObject = value;
                OnPropertyChanged("SelectedPrintableObject");
            }
        }

        /// <summary>
        /// A print preview of the graph.
        /// </summary>
        public void PrintPreview(object printableObject)
        {
            // The object must be a NiSimpleGraphView; anything else throws InvalidCastException.
            var graphView = (NiSimpleGraphView)printableObject;
            using (var document = new PrintDocument { DocumentName = graphView.TheGraph.Name })
            using (var dialog = new PrintPreviewDialog { Document = document, ClientSize = new Size(800, 600) })
            {
                // The handler never sets HasMorePages, so the preview has a single page.
                document.PrintPage += (s, e) => graphView.Draw(e.Graphics, e.MarginBounds);
                // ShowDialog blocks until the preview closes, so the document and dialog are
                // disposed only after use.
                dialog.ShowDialog();
            }
        }
    }
}
