/*
 * Shows a dialog that lists the connection types passed to LoadAvailableDeviceTypes, each tagged
 * on its list item, and selects the first one. The caller reads SelectedDeviceConnectType and
 * ShouldQuerySensorAfterConnecting when the form raises RequestToConnect. Connect (also on Enter)
 * and Cancel (also on Escape) only raise their events, so the handlers must connect or close the
 * form.
 */
namespace TorteDex.SensorExplorer.Views.Device
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using Model.DeviceConnect;

    /// <summary>
    /// The dialog that lists the ways to connect to a sensor.
    /// </summary>
    public class DeviceConnectView : KryptonForm, IDeviceConnectView
    {
        private KryptonPanel _panel;
        private KryptonLabel _lblDevices;
        private KryptonListBox _lbDevices;
        private KryptonCheckBox _chkQuery;
        private KryptonButton _btnConnect;
        private KryptonButton _btnCancel;

        public DeviceConnectView()
        {
            InitializeComponent();
        }

        public event EventHandler RequestToConnect;

        public event EventHandler RequestToCancel;

        /// <summary>
        /// Returns null while nothing is selected, which is the case when the loaded array was
        /// empty.
        /// </summary>
        public DeviceConnectType SelectedDeviceConnectType
        {
            get
            {
                var item = _lbDevices.SelectedItem as KryptonListItem;
                return item == null ? null : (DeviceConnectType)item.Tag;
            }
        }

        /// <summary>
        /// The check box starts checked, so this is true unless the user unchecks it.
        /// </summary>
        public bool ShouldQuerySensorAfterConnecting
        {
            get { return _chkQuery.Checked; }
        }

        public void LoadAvailableDeviceTypes(DeviceConnectType[] deviceConnectTypes)
        {
            // Clearing first lets a second call replace the list instead of adding to it.
            _lbDevices.Items.Clear();
            foreach (var type in deviceConnectTypes)
            {
                // ShortText shows the type's name and LongText its description.
                _lbDevices.Items.Add(new KryptonListItem { ShortText = type.Name, LongText = type.Description, Tag = type });
            }
            if (deviceConnectTypes.Length > 0)
            {
                _lbDevices.SelectedIndex = 0;
            }
        }

        private void BtnConnectClick(object sender, EventArgs e)
        {
            if (RequestToConnect != null)
            {
                RequestToConnect(this, EventArgs.Empty);
            }
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            if (RequestToCancel != null)
            {
                RequestToCancel(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            _panel = new KryptonPanel();
            _lblDevices = new KryptonLabel();
            _lbDevices = new KryptonListBox();
            _chkQuery = new KryptonCheckBox();
            _btnConnect = new KryptonButton();
            _btnCancel = new KryptonButton();
            ((ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            SuspendLayout();

            _panel.Size = new Size(360, 273);
            _panel.Controls.Add(_lblDevices);
            _panel.Controls.Add(_lbDevices);
            _panel.Controls.Add(_chkQuery);
            _panel.Controls.Add(_btnConnect);
            _panel.Controls.Add(_btnCancel);
            _panel.Dock = DockStyle.Fill;
            _panel.Name = "_panel";

            _lblDevices.Location = new Point(12, 12);
            _lblDevices.Name = "_lblDevices";
            _lblDevices.Values.Text = "Connect to:";

            _lbDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _lbDevices.Location = new Point(12, 36);
            _lbDevices.Name = "_lbDevices";
            _lbDevices.Size = new Size(336, 160);
            _lbDevices.TabIndex = 0;

            _chkQuery.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _chkQuery.AutoSize = true;
            _chkQuery.Checked = true;
            _chkQuery.Location = new Point(12, 206);
            _chkQuery.Name = "_chkQuery";
            _chkQuery.TabIndex = 1;
            _chkQuery.Values.Text = "Query the sensor after connecting";

            _btnConnect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnConnect.Location = new Point(162, 236);
            _btnConnect.Name = "_btnConnect";
            _btnConnect.Size = new Size(90, 25);
            _btnConnect.TabIndex = 2;
            _btnConnect.Values.Text = "Connect";
            _btnConnect.Click += BtnConnectClick;

            _btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnCancel.Location = new Point(258, 236);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(90, 25);
            _btnCancel.TabIndex = 3;
            _btnCancel.Values.Text = "Cancel";
            _btnCancel.Click += BtnCancelClick;

            AcceptButton = _btnConnect;
            CancelButton = _btnCancel;
            ClientSize = new Size(360, 273);
            Controls.Add(_panel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DeviceConnectView";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Connect to Sensor";
            ((ISupportInitialize)_panel).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
