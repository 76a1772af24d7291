/*
 * Collects the settings for a KML export meant for Google Earth and returns them to callers as a
 * dictionary keyed by option name. The designer wiring sends the radio button, link label clicks
 * and dock changes to the handlers below. The constructor attaches tooltips, which it can do only
 * after the designer code has created the labels.
 */
using System;
using System.Windows.Forms;

namespace TorteDex.SensorExplorer.Views.Data.Export
{
    public partial class GoogleEarthOptionsView : UserControl, IExportOptionsView
    {
        private const string AltitudeOffsetToolTip =
            "When viewing the data in Google Earth, various inaccuracies" +
            "\nin the displayed ground layer tends to cover up the reported" +
            "\npath of the sensor, especially when viewing data that is very" +
            "\nclose to ground level. Use this value to offset your data an" +
            "\nappropriate amount when viewing in Google Earth.";

        private const string DropPacketSpanToolTip =
            "When viewing large data sets, Google Earth sometimes has trouble" +
            "\ndisplaying the data, especially if your data set is a long recording" +
            "\nand/or has a high data rate. You can adjust this value to drop some" +
            "\ndata records when the data is exported for viewing in Google Earth.";

        public event EventHandler OptionsChanged;
        private readonly ToolTip _ttAltitudeOffsetInfo = new ToolTip();
        private readonly ToolTip _ttDropPacketSpanInfo = new ToolTip();

        public GoogleEarthOptionsView()
        {
            // Must run first: the info labels passed to SetToolTip below are created here.
            InitializeComponent();

            _ttAltitudeOffsetInfo.ToolTipTitle = "Google Earth Altitude Offset";
            _ttAltitudeOffsetInfo.SetToolTip(_lblAltitudeOffsetInfo, AltitudeOffsetToolTip);
            // Lets the tooltip appear even when the containing form is not active.
            _ttAltitudeOffsetInfo.ShowAlways = true;

            _ttDropPacketSpanInfo.ToolTipTitle = "Google Earth Drop Packet Span";
            _ttDropPacketSpanInfo.SetToolTip(_lblDropPacketSpanInfo, DropPacketSpanToolTip);
            _ttDropPacketSpanInfo.ShowAlways = true;
        }

        public bool AreAllOptionsValid()
        {
            // Only the save path is checked, because the up-down controls already bound the offset
            // to -1,000,000 to 1,000,000 and the span to 0 to 10,000.
            if (_saveLocation.SelectedFileLocation == "")
            {
                return false;
            }

            return true;
        }

        public System.Collections.Generic.Dictionary<string, object> GetExportOptions()
        {
            var options = new System.Collections.Generic.Dictionary<string, object>();

            options["SaveLocation"] = _saveLocation.SelectedFileLocation;
            // These strings are KML altitudeMode values. The offset below is still included when
            // the mode is clampToGround.
            options["AltitudeMode"] = _rbClampedToGround.Checked ? "clampToGround" : "absolute";
            options["GoogleEarthAltitudeOffset"] = Convert.ToDouble(_udAbsoluteOffset.Value);
            // The span control has no decimal places, so the conversion yields a whole number, for
            // example 5 for 5.
            options["DropPacketSpan"] = Convert.ToInt32(_udDropPacketSpan.Value);

            return options;
        }

        private void GoogleEarthOptionsViewDockChanged(object sender, EventArgs e)
        {
            // Passes the dock style on to the inner auto-sized panel, so it fills the control when
            // docked.
            kryptonPanel1.Dock = Dock;
        }

        private void OnOptionsChanged()
        {
            var optionsChanged = OptionsChanged;
            if (optionsChanged != null)
            {
                optionsChanged(this, EventArgs.Empty);
            }
        }

        private void LblAltitudeOffsetInfoLinkClicked(object sender, EventArgs e)
        {
            // Shows the tip on click as well as on hover.
            _ttAltitudeOffsetInfo.Show(AltitudeOffsetToolTip, _lblAltitudeOffsetInfo);
        }

        private void LblDropPacketSpanInfoLinkClicked(object sender, EventArgs e)
        {
            _ttDropPacketSpanInfo.Show(DropPacketSpanToolTip, _lblDropPacketSpanInfo);
        }

        private void RbAbsoluteCheckedChanged(object sender, EventArgs e)
        {
            // The offset is editable only in absolute mode; at startup it is disabled because
            // Clamped to Ground is checked.
            _udAbsoluteOffset.Enabled = _rbAbsolute.Checked;
        }
    }
}
