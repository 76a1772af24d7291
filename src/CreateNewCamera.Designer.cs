namespace TorteDex.SensorExplorer.Views
{
    partial class CreateNewCamera
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateNewCamera));
            this.kryptonManager = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this._knavCameraTypes = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
            this._pageStatic = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this._txtRoll = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this._txtPitch = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this._txtYaw = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this._lblRoll = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._lblPitch = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._lbYaw = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._txtLongitude = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this._txtLatitude = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._pageSensorBound = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._cmbCameraType = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this._btnOk = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._btnCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._txtAltitude = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._knavCameraTypes)).BeginInit();
            this._knavCameraTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pageStatic)).BeginInit();
            this._pageStatic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pageSensorBound)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbCameraType)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this._knavCameraTypes);
            this.kryptonPanel.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel.Controls.Add(this._cmbCameraType);
            this.kryptonPanel.Controls.Add(this._btnOk);
            this.kryptonPanel.Controls.Add(this._btnCancel);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(565, 319);
            this.kryptonPanel.TabIndex = 0;
            // 
            // _knavCameraTypes
            // 
            this._knavCameraTypes.Location = new System.Drawing.Point(4, 30);
            this._knavCameraTypes.Name = "_knavCameraTypes";
            this._knavCameraTypes.NavigatorMode = ComponentFactory.Krypton.Navigator.NavigatorMode.Panel;
            this._knavCameraTypes.PageBackStyle = (ComponentFactory.Krypton.Toolkit.PaletteBackStyle)57;
            this._knavCameraTypes.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
            this._pageStatic,
            this._pageSensorBound});
            this._knavCameraTypes.SelectedIndex = 0;
            this._knavCameraTypes.Size = new System.Drawing.Size(558, 255);
            this._knavCameraTypes.TabIndex = 4;
            this._knavCameraTypes.Text = "kryptonNavigator1";
            // 
            // _pageStatic
            // 
            this._pageStatic.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this._pageStatic.Controls.Add(this._txtAltitude);
            this._pageStatic.Controls.Add(this.kryptonLabel4);
            this._pageStatic.Controls.Add(this._txtRoll);
            this._pageStatic.Controls.Add(this._txtPitch);
            this._pageStatic.Controls.Add(this._txtYaw);
            this._pageStatic.Controls.Add(this._lblRoll);
            this._pageStatic.Controls.Add(this._lblPitch);
            this._pageStatic.Controls.Add(this._lbYaw);
            this._pageStatic.Controls.Add(this._txtLongitude);
            this._pageStatic.Controls.Add(this._txtLatitude);
            this._pageStatic.Controls.Add(this.kryptonLabel3);
            this._pageStatic.Controls.Add(this.kryptonLabel2);
            this._pageStatic.Flags = 65534;
            this._pageStatic.LastVisibleSet = true;
            this._pageStatic.MinimumSize = new System.Drawing.Size(50, 50);
            this._pageStatic.Name = "_pageStatic";
            this._pageStatic.Size = new System.Drawing.Size(558, 255);
            this._pageStatic.Text = "kryptonPage1";
            this._pageStatic.ToolTipTitle = "Page ToolTip";
            this._pageStatic.UniqueName = "1E05C7E9739943CCBBA118341CCB2E4E";
            // 
            // _txtRoll
            // 
            this._txtRoll.Location = new System.Drawing.Point(88, 158);
            this._txtRoll.Name = "_txtRoll";
            this._txtRoll.Size = new System.Drawing.Size(100, 20);
            this._txtRoll.TabIndex = 9;
            // 
            // _txtPitch
            // 
            this._txtPitch.Location = new System.Drawing.Point(88, 132);
            this._txtPitch.Name = "_txtPitch";
            this._txtPitch.Size = new System.Drawing.Size(100, 20);
            this._txtPitch.TabIndex = 8;
            // 
            // _txtYaw
            // 
            this._txtYaw.Location = new System.Drawing.Point(88, 106);
            this._txtYaw.Name = "_txtYaw";
            this._txtYaw.Size = new System.Drawing.Size(100, 20);
            this._txtYaw.TabIndex = 7;
            // 
            // _lblRoll
            // 
            this._lblRoll.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this._lblRoll.Location = new System.Drawing.Point(8, 158);
            this._lblRoll.Name = "_lblRoll";
            this._lblRoll.Size = new System.Drawing.Size(31, 20);
            this._lblRoll.TabIndex = 6;
            this._lblRoll.Values.Text = "Roll";
            // 
            // _lblPitch
            // 
            this._lblPitch.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this._lblPitch.Location = new System.Drawing.Point(8, 132);
            this._lblPitch.Name = "_lblPitch";
            this._lblPitch.Size = new System.Drawing.Size(37, 20);
            this._lblPitch.TabIndex = 5;
            this._lblPitch.Values.Text = "Pitch";
            // 
            // _lbYaw
            // 
            this._lbYaw.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this._lbYaw.Location = new System.Drawing.Point(8, 106);
            this._lbYaw.Name = "_lbYaw";
            this._lbYaw.Size = new System.Drawing.Size(33, 20);
            this._lbYaw.TabIndex = 4;
            this._lbYaw.Values.Text = "Yaw";
            // 
            // _txtLongitude
            // 
            this._txtLongitude.Location = new System.Drawing.Point(88, 39);
            this._txtLongitude.Name = "_txtLongitude";
            this._txtLongitude.Size = new System.Drawing.Size(100, 20);
            this._txtLongitude.TabIndex = 3;
            // 
            // _txtLatitude
            // 
            this._txtLatitude.Location = new System.Drawing.Point(88, 13);
            this._txtLatitude.Name = "_txtLatitude";
            this._txtLatitude.Size = new System.Drawing.Size(100, 20);
            this._txtLatitude.TabIndex = 2;
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this.kryptonLabel3.Location = new System.Drawing.Point(8, 39);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(66, 20);
            this.kryptonLabel3.TabIndex = 1;
            this.kryptonLabel3.Values.Text = "Longitude";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this.kryptonLabel2.Location = new System.Drawing.Point(8, 13);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(55, 20);
            this.kryptonLabel2.TabIndex = 0;
            this.kryptonLabel2.Values.Text = "Latitude";
            // 
            // _pageSensorBound
            // 
            this._pageSensorBound.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this._pageSensorBound.Flags = 65534;
            this._pageSensorBound.LastVisibleSet = true;
            this._pageSensorBound.MinimumSize = new System.Drawing.Size(50, 50);
            this._pageSensorBound.Name = "_pageSensorBound";
            this._pageSensorBound.Size = new System.Drawing.Size(558, 255);
            this._pageSensorBound.Text = "kryptonPage2";
            this._pageSensorBound.ToolTipTitle = "Page ToolTip";
            this._pageSensorBound.UniqueName = "5DB5089455EE42B2C0871B67B47C7977";
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this.kryptonLabel1.Location = new System.Drawing.Point(4, 4);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(82, 20);
            this.kryptonLabel1.TabIndex = 3;
            this.kryptonLabel1.Values.Text = "Camera Type";
            // 
            // _cmbCameraType
            // 
            this._cmbCameraType.DisplayMember = "Item1";
            this._cmbCameraType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbCameraType.DropDownWidth = 170;
            this._cmbCameraType.Location = new System.Drawing.Point(92, 3);
            this._cmbCameraType.Name = "_cmbCameraType";
            this._cmbCameraType.Size = new System.Drawing.Size(170, 21);
            this._cmbCameraType.TabIndex = 2;
            this._cmbCameraType.SelectedValueChanged += new System.EventHandler(this.CmbCameraTypeSelectedValueChanged);
            // 
            // _btnOk
            // 
            this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOk.Location = new System.Drawing.Point(376, 291);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(90, 25);
            this._btnOk.TabIndex = 1;
            this._btnOk.Values.Text = "OK";
            this._btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.Location = new System.Drawing.Point(472, 291);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(90, 25);
            this._btnCancel.TabIndex = 0;
            this._btnCancel.Values.Text = "Cancel";
            this._btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // _txtAltitude
            // 
            this._txtAltitude.Location = new System.Drawing.Point(88, 65);
            this._txtAltitude.Name = "_txtAltitude";
            this._txtAltitude.Size = new System.Drawing.Size(100, 20);
            this._txtAltitude.TabIndex = 11;
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this.kryptonLabel4.Location = new System.Drawing.Point(8, 65);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size(54, 20);
            this.kryptonLabel4.TabIndex = 10;
            this.kryptonLabel4.Values.Text = "Altitude";
            // 
            // CreateNewCamera
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(565, 319);
            this.Controls.Add(this.kryptonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateNewCamera";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create New Camera";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.kryptonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._knavCameraTypes)).EndInit();
            this._knavCameraTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pageStatic)).EndInit();
            this._pageStatic.ResumeLayout(false);
            this._pageStatic.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pageSensorBound)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbCameraType)).EndInit();
            this.ResumeLayout(false);
        }

        private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private ComponentFactory.Krypton.Navigator.KryptonNavigator _knavCameraTypes;
        private ComponentFactory.Krypton.Navigator.KryptonPage _pageStatic;
        private ComponentFactory.Krypton.Navigator.KryptonPage _pageSensorBound;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox _cmbCameraType;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnOk;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnCancel;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox _txtRoll;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox _txtPitch;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox _txtYaw;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel _lblRoll;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel _lblPitch;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel _lbYaw;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox _txtLongitude;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox _txtLatitude;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox _txtAltitude;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
    }
}
