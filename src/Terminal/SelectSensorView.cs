/*
 * A modal picker that lists the given sensors by name. Each list item carries its Sensor in Tag.
 * The first item is preselected, and a double-click acts as the OK button.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model;

namespace TorteDex.SensorExplorer.Views.Terminal
{
    /// <summary>
    /// The dialog that picks one of the connected sensors.
    /// </summary>
    public class SelectSensorView : KryptonForm
    {
        private KryptonPanel _panel;
        private KryptonLabel _lblSensors;
        private KryptonListBox _lbSensors;
        private KryptonButton _btnOk;
        private KryptonButton _btnCancel;

        public SelectSensorView(IEnumerable<Sensor> sensors)
        {
            InitializeComponent();
            foreach (var sensor in sensors)
            {
                // The Sensor object itself rides in Tag, so SelectedSensor hands back the same
                // instance rather than looking it up by name.
                _lbSensors.Items.Add(new KryptonListItem { ShortText = sensor.Name, Tag = sensor });
            }
            // This preselects the first sensor so the OK button has a selection to return. The
            // sequence passed in therefore needs at least one sensor.
            _lbSensors.SelectedIndex = 0;
        }

        public Sensor SelectedSensor
        {
            // The casts hold because the constructor adds only KryptonListItem entries, each
            // tagged with a Sensor.
            get { return (Sensor)((KryptonListItem)_lbSensors.SelectedItem).Tag; }
        }

        private void InitializeComponent()
        {
            _panel = new KryptonPanel();
            _lblSensors = new KryptonLabel();
            _lbSensors = new KryptonListBox();
            _btnOk = new KryptonButton();
            _btnCancel = new KryptonButton();
            ((ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            SuspendLayout();

            _panel.Controls.Add(_lblSensors);
            _panel.Controls.Add(_lbSensors);
            _panel.Controls.Add(_btnOk);
            _panel.Controls.Add(_btnCancel);
            _panel.Dock = DockStyle.Fill;
            _panel.Name = "_panel";

            _lblSensors.Location = new Point(12, 12);
            _lblSensors.Name = "_lblSensors";
            _lblSensors.Values.Text = "Sensor:";

            _lbSensors.Location = new Point(12, 36);
            _lbSensors.Name = "_lbSensors";
            _lbSensors.Size = new Size(276, 120);
            _lbSensors.TabIndex = 0;
            _lbSensors.ListBox.MouseDoubleClick += (s, e) => _btnOk.PerformClick();

            _btnOk.DialogResult = DialogResult.OK;
            _btnOk.Location = new Point(102, 166);
            _btnOk.Name = "_btnOk";
            _btnOk.Size = new Size(90, 25);
            _btnOk.TabIndex = 1;
            _btnOk.Values.Text = "OK";

            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new Point(198, 166);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(90, 25);
            _btnCancel.TabIndex = 2;
            _btnCancel.Values.Text = "Cancel";

            AcceptButton = _btnOk;
            CancelButton = _btnCancel;
            ClientSize = new Size(300, 203);
            Controls.Add(_panel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectSensorView";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select Sensor";
            ((ISupportInitialize)_panel).EndInit();
            _panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
