namespace TorteDex.SensorExplorer.Views.Data.Export
{
    partial class GoogleEarthOptionsView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonPanel2 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this._lblAltitudeOffsetInfo = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._udAbsoluteOffset = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._rbAbsolute = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this._rbClampedToGround = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonPanel3 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this._lblDropPacketSpanInfo = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this._udDropPacketSpan = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this._saveLocation = new TorteDex.Windows.Controls.FileLocation();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            this.kryptonPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).BeginInit();
            this.kryptonPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.AutoSize = true;
            this.kryptonPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.kryptonPanel1.Controls.Add(this.tableLayoutPanel1);
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(423, 168);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.kryptonLabel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._saveLocation, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.kryptonLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.kryptonPanel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.kryptonLabel3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.kryptonPanel3, 1, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(423, 168);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlternateControl;
            this.kryptonLabel2.Location = new System.Drawing.Point(3, 30);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(89, 20);
            this.kryptonLabel2.TabIndex = 2;
            this.kryptonLabel2.Values.Text = "Altitude Mode";
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlternateControl;
            this.kryptonLabel1.Location = new System.Drawing.Point(3, 3);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(86, 20);
            this.kryptonLabel1.TabIndex = 1;
            this.kryptonLabel1.Values.Text = "Save Position";
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Controls.Add(this._lblAltitudeOffsetInfo);
            this.kryptonPanel2.Controls.Add(this.kryptonLabel6);
            this.kryptonPanel2.Controls.Add(this._udAbsoluteOffset);
            this.kryptonPanel2.Controls.Add(this.kryptonLabel5);
            this.kryptonPanel2.Controls.Add(this._rbAbsolute);
            this.kryptonPanel2.Controls.Add(this._rbClampedToGround);
            this.kryptonPanel2.Location = new System.Drawing.Point(117, 30);
            this.kryptonPanel2.Name = "kryptonPanel2";
            this.kryptonPanel2.Size = new System.Drawing.Size(214, 97);
            this.kryptonPanel2.TabIndex = 8;
            // 
            // _lblAltitudeOffsetInfo
            // 
            this._lblAltitudeOffsetInfo.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlternateControl;
            this._lblAltitudeOffsetInfo.Location = new System.Drawing.Point(172, 46);
            this._lblAltitudeOffsetInfo.Name = "_lblAltitudeOffsetInfo";
            this._lblAltitudeOffsetInfo.Size = new System.Drawing.Size(39, 20);
            this._lblAltitudeOffsetInfo.TabIndex = 5;
            this._lblAltitudeOffsetInfo.Values.Text = "(info)";
            this._lblAltitudeOffsetInfo.LinkClicked += new System.EventHandler(this.LblAltitudeOffsetInfoLinkClicked);
            // 
            // kryptonLabel6
            // 
            this.kryptonLabel6.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlternateControl;
            this.kryptonLabel6.Location = new System.Drawing.Point(101, 68);
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Size = new System.Drawing.Size(48, 20);
            this.kryptonLabel6.TabIndex = 4;
            this.kryptonLabel6.Values.Text = "meters";
            // 
            // _udAbsoluteOffset
            // 
            this._udAbsoluteOffset.DecimalPlaces = 1;
            this._udAbsoluteOffset.Enabled = false;
            this._udAbsoluteOffset.Location = new System.Drawing.Point(24, 68);
            this._udAbsoluteOffset.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this._udAbsoluteOffset.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this._udAbsoluteOffset.Name = "_udAbsoluteOffset";
            this._udAbsoluteOffset.Size = new System.Drawing.Size(74, 22);
            this._udAbsoluteOffset.TabIndex = 3;
            this._udAbsoluteOffset.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlternateControl;
            this.kryptonLabel5.Location = new System.Drawing.Point(18, 46);
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Size = new System.Drawing.Size(164, 20);
            this.kryptonLabel5.TabIndex = 2;
            this.kryptonLabel5.Values.Text = "Google Earth Altitude Offset";
            // 
            // _rbAbsolute
            // 
            this._rbAbsolute.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlternateControl;
            this._rbAbsolute.Location = new System.Drawing.Point(3, 25);
            this._rbAbsolute.Name = "_rbAbsolute";
            this._rbAbsolute.Size = new System.Drawing.Size(71, 20);
            this._rbAbsolute.TabIndex = 1;
            this._rbAbsolute.Values.Text = "Absolute";
            this._rbAbsolute.CheckedChanged += new System.EventHandler(this.RbAbsoluteCheckedChanged);
            // 
            // _rbClampedToGround
            // 
            this._rbClampedToGround.Checked = true;
            this._rbClampedToGround.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlternateControl;
            this._rbClampedToGround.Location = new System.Drawing.Point(3, 3);
            this._rbClampedToGround.Name = "_rbClampedToGround";
            this._rbClampedToGround.Size = new System.Drawing.Size(131, 20);
            this._rbClampedToGround.TabIndex = 0;
            this._rbClampedToGround.Values.Text = "Clamped to Ground";
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlternateControl;
            this.kryptonLabel3.Location = new System.Drawing.Point(3, 133);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(108, 20);
            this.kryptonLabel3.TabIndex = 9;
            this.kryptonLabel3.Values.Text = "Drop Packet Span";
            // 
            // kryptonPanel3
            // 
            this.kryptonPanel3.Controls.Add(this._lblDropPacketSpanInfo);
            this.kryptonPanel3.Controls.Add(this._udDropPacketSpan);
            this.kryptonPanel3.Location = new System.Drawing.Point(117, 133);
            this.kryptonPanel3.Name = "kryptonPanel3";
            this.kryptonPanel3.Size = new System.Drawing.Size(118, 32);
            this.kryptonPanel3.TabIndex = 10;
            // 
            // _lblDropPacketSpanInfo
            // 
            this._lblDropPacketSpanInfo.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlternateControl;
            this._lblDropPacketSpanInfo.Location = new System.Drawing.Point(73, 5);
            this._lblDropPacketSpanInfo.Name = "_lblDropPacketSpanInfo";
            this._lblDropPacketSpanInfo.Size = new System.Drawing.Size(39, 20);
            this._lblDropPacketSpanInfo.TabIndex = 1;
            this._lblDropPacketSpanInfo.Values.Text = "(info)";
            this._lblDropPacketSpanInfo.LinkClicked += new System.EventHandler(this.LblDropPacketSpanInfoLinkClicked);
            // 
            // _udDropPacketSpan
            // 
            this._udDropPacketSpan.Location = new System.Drawing.Point(3, 3);
            this._udDropPacketSpan.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this._udDropPacketSpan.Name = "_udDropPacketSpan";
            this._udDropPacketSpan.Size = new System.Drawing.Size(71, 22);
            this._udDropPacketSpan.TabIndex = 0;
            // 
            // _saveLocation
            // 
            this._saveLocation.BrowseType = TorteDex.Windows.Controls.FileLocation.FileBrowse.SaveAs;
            this._saveLocation.DefaultSaveExtension = "kml";
            this._saveLocation.FileFilter = "KML File (*.kml)|*.kml";
            this._saveLocation.Location = new System.Drawing.Point(117, 3);
            this._saveLocation.Name = "_saveLocation";
            this._saveLocation.SelectedFileLocation = "";
            this._saveLocation.Size = new System.Drawing.Size(303, 21);
            this._saveLocation.TabIndex = 0;
            // 
            // GoogleEarthOptionsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "GoogleEarthOptionsView";
            this.Size = new System.Drawing.Size(423, 168);
            this.DockChanged += new System.EventHandler(this.GoogleEarthOptionsViewDockChanged);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            this.kryptonPanel2.ResumeLayout(false);
            this.kryptonPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).EndInit();
            this.kryptonPanel3.ResumeLayout(false);
            this.kryptonPanel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Windows.Controls.FileLocation _saveLocation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLinkLabel _lblAltitudeOffsetInfo;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown _udAbsoluteOffset;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton _rbAbsolute;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton _rbClampedToGround;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLinkLabel _lblDropPacketSpanInfo;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown _udDropPacketSpan;



    }
}
