// Stand-in for ComponentFactory.Krypton.Ribbon (the ribbon bar): the program only creates one in
// its designer code and never shows it, so this is a plain control that keeps its settings.
using System.ComponentModel;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Ribbon
{
    public class KryptonRibbon : Control, ISupportInitialize
    {
        public bool InDesignHelperMode { get; set; }

        /// <summary>The name of the selected context.</summary>
        public string SelectedContext { get; set; }

        public object SelectedTab { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
