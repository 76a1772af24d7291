/*
 * A Windows Forms panel that collects the options for exporting a sensor recording: a save path,
 * four checkboxes and a choice of degrees or radians per second. It reports whether the options
 * are valid and copies the current values into a dictionary with string keys. Every checkbox and
 * the degrees radio button send their change events through OnOptionsChanged, which raises
 * OptionsChanged. A host can then call AreAllOptionsValid again and later read the values with
 * GetExportOptions. The constructor sets up the info tooltip after the controls are built, and
 * Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;
using TorteDex.Windows.Controls;

namespace TorteDex.SensorExplorer.Views.Data.Export
{
	/// <summary>
	/// This is the options view for the Individual exporter. It provides all valid
	/// options necessary to export a sensor file to a class of the Individual type.
	/// </summary>
	/// 
	/// <threadsafety static="true" instance="false" />
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Windows Forms controls inherited from its base class requires coupling to several system namespaces.")]	// CQ[W]: Accepted. Generated code.
	public class IndividualOptionsView : UserControl, IExportOptionsView
	{
		#region Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		public IndividualOptionsView()
		{
			// This call must come before the tooltip lines, because it creates the link label that
			// they attach to.
			this.InitializeComponent();
			_ttIndividualFilesInfo.ToolTipTitle = "Individual Sensor Files";
			_ttIndividualFilesInfo.SetToolTip( _lblIndividualSensorFileInfo, IndividualFilesToolTip );
			// ShowAlways lets the tip appear even when the containing form is not the active
			// window.
			_ttIndividualFilesInfo.ShowAlways = true;
		}

		#endregion

		#region Events

		/// <summary>
		/// Event raised when any option is changed by the user.
		/// </summary>
		public event EventHandler OptionsChanged;
		
		private void IndividualOptionsViewDockChanged( object sender, EventArgs e )
		{
			// The inner panel takes the same docking as this control, so it fills whatever space
			// the host gives.
			this.kryptonPanel1.Dock = this.Dock;
		}

		private void ChkFlattenDataCheckedChanged( object sender, EventArgs e )
		{
			OnOptionsChanged();
		}

		private void ChkExportAsNumericValuesCheckedChanged( object sender, EventArgs e )
		{
			OnOptionsChanged();
		}

		private void ChkExportElapsedTimeCheckedChanged( object sender, EventArgs e )
		{
			this.OnOptionsChanged();
		}

		private void ChkIndividualFileCheckedChanged( object sender, EventArgs e )
		{
			this.OnOptionsChanged();
		}

		private void RbDegsCheckedChanged( object sender, EventArgs e )
		{
			// Only _rbDegs has this handler, and the exported dictionary records the unit solely
			// through _rbDegs.Checked.
			this.OnOptionsChanged();
		}

		private void LblIndividualSensorFileInfoLinkClicked( object sender, EventArgs e )
		{
			// Clicking the link shows the same text on demand, as well as on hover.
			_ttIndividualFilesInfo.Show(IndividualFilesToolTip, _lblIndividualSensorFileInfo);
		}

		private void OnOptionsChanged()
		{
			// With no subscribers the event is null, so nothing is raised; otherwise the sender is
			// this view and the arguments are empty.
			if (OptionsChanged != null)
			{
				OptionsChanged(this,EventArgs.Empty);
			}
		}

		#endregion

		#region IExportOptionsView Members

		/// <summary>
		/// Determines whether a save location has been selected.
		/// </summary>
		/// <returns>false if no save location is selected; otherwise true.</returns>
		public bool AreAllOptionsValid()
		{
			// The designer sets the path to "", so the view reports invalid until a location is
			// picked.
			if (_saveLocation.SelectedFileLocation == "")
				return false;

			return true;
		}

		/// <summary>
		/// Retrieves a dictionary object that is populated with all the options necessary to
		/// export a file of the Individual type.
		/// </summary>
		/// <returns>A dictionary object that is populated with all the options necessary to
		/// export a file of the Individual type.</returns>
		public Dictionary<string, object> GetExportOptions()
		{
			// A new dictionary is built on each call, with six fixed keys. With the designer
			// defaults it holds FlattenValues true, NumericValues true, ExportElapsedTime false,
			// IndividualFiles false and AngularRateInDegsSec true.
			Dictionary<string, object> exportOptions = new Dictionary<string, object>();

			exportOptions["SaveLocation"] = _saveLocation.SelectedFileLocation;
			exportOptions["FlattenValues"] = _chkFlattenData.Checked;
			exportOptions["NumericValues"] = _chkExportAsNumericValues.Checked;
			exportOptions["ExportElapsedTime"] = _chkExportElapsedTime.Checked;
			exportOptions["IndividualFiles"] = _chkIndividualFile.Checked;
			// If radians are selected, this key holds false.
			exportOptions["AngularRateInDegsSec"] = _rbDegs.Checked;

			return exportOptions;
		}

		#endregion

		#region Disposal

		/// <summary>
		/// Clean up any resources being used by Visual Studio Forms
		/// </summary>
		/// <param name="disposing">true or false</param>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			if (disposing)
			{
				// The tooltip comes from a field initializer rather than the components container,
				// so it has to be disposed here separately.
				_ttIndividualFilesInfo.Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Lays out a table of two columns and six rows, with labels in column 0 and their inputs
		/// in column 1. The individual-file checkbox and its info link share a panel, and so do the
		/// two radio buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.kryptonPanel1 = new KryptonPanel();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.kryptonLabel2 = new KryptonLabel();
			this._saveLocation = new FileLocation();
			this.kryptonLabel1 = new KryptonLabel();
			this._chkFlattenData = new KryptonCheckBox();
			this._chkExportAsNumericValues = new KryptonCheckBox();
			this.kryptonLabel3 = new KryptonLabel();
			this._chkExportElapsedTime = new KryptonCheckBox();
			this.kryptonLabel4 = new KryptonLabel();
			this.kryptonLabel5 = new KryptonLabel();
			this.kryptonPanel2 = new KryptonPanel();
			this._lblIndividualSensorFileInfo = new KryptonLinkLabel();
			this._chkIndividualFile = new KryptonCheckBox();
			this.kryptonLabel6 = new KryptonLabel();
			this.kryptonPanel3 = new KryptonPanel();
			this._rbRads = new KryptonRadioButton();
			this._rbDegs = new KryptonRadioButton();
			((ISupportInitialize)(this.kryptonPanel1)).BeginInit();
			this.kryptonPanel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)(this.kryptonPanel2)).BeginInit();
			this.kryptonPanel2.SuspendLayout();
			((ISupportInitialize)(this.kryptonPanel3)).BeginInit();
			this.kryptonPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// kryptonPanel1
			// 
			this.kryptonPanel1.AutoSize = true;
			this.kryptonPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.kryptonPanel1.Controls.Add(this.tableLayoutPanel1);
			this.kryptonPanel1.Location = new Point(0, 0);
			this.kryptonPanel1.Margin = new Padding(0);
			this.kryptonPanel1.Name = "kryptonPanel1";
			this.kryptonPanel1.Size = new Size(524, 176);
			this.kryptonPanel1.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.BackColor = Color.Transparent;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel6, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._saveLocation, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._chkFlattenData, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this._chkExportAsNumericValues, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel3, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._chkExportElapsedTime, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel4, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel5, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.kryptonPanel2, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.kryptonPanel3, 1, 5);
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Margin = new Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.Size = new Size(524, 176);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// kryptonLabel2
			// 
			this.kryptonLabel2.LabelStyle = LabelStyle.NormalPanel;
			this.kryptonLabel2.Location = new Point(3, 30);
			this.kryptonLabel2.Name = "kryptonLabel2";
			this.kryptonLabel2.Size = new Size(118, 20);
			this.kryptonLabel2.TabIndex = 2;
			this.kryptonLabel2.Values.Text = "Flatten data values?";
			// 
			// _saveLocation
			// 
			this._saveLocation.BrowseType = FileLocation.FileBrowse.SaveAs;
			this._saveLocation.DefaultSaveExtension = null;
			this._saveLocation.FileFilter = null;
			this._saveLocation.Location = new Point(218, 3);
			this._saveLocation.Name = "_saveLocation";
			this._saveLocation.SelectedFileLocation = "";
			this._saveLocation.Size = new Size(303, 21);
			this._saveLocation.TabIndex = 0;
			// 
			// kryptonLabel1
			// 
			this.kryptonLabel1.LabelStyle = LabelStyle.NormalPanel;
			this.kryptonLabel1.Location = new Point(3, 3);
			this.kryptonLabel1.Name = "kryptonLabel1";
			this.kryptonLabel1.Size = new Size(83, 20);
			this.kryptonLabel1.TabIndex = 1;
			this.kryptonLabel1.Values.Text = "Save Position";
			// 
			// _chkFlattenData
			// 
			this._chkFlattenData.Checked = true;
			this._chkFlattenData.CheckState = CheckState.Checked;
			this._chkFlattenData.Location = new Point(218, 33);
			this._chkFlattenData.Margin = new Padding(3, 6, 3, 3);
			this._chkFlattenData.Name = "_chkFlattenData";
			this._chkFlattenData.Size = new Size(19, 13);
			this._chkFlattenData.TabIndex = 3;
			this._chkFlattenData.Values.Text = "";
			this._chkFlattenData.CheckedChanged += new EventHandler(this.ChkFlattenDataCheckedChanged);
			// 
			// _chkExportAsNumericValues
			// 
			this._chkExportAsNumericValues.Checked = true;
			this._chkExportAsNumericValues.CheckState = CheckState.Checked;
			this._chkExportAsNumericValues.Location = new Point(218, 59);
			this._chkExportAsNumericValues.Margin = new Padding(3, 6, 3, 3);
			this._chkExportAsNumericValues.Name = "_chkExportAsNumericValues";
			this._chkExportAsNumericValues.Size = new Size(19, 13);
			this._chkExportAsNumericValues.TabIndex = 5;
			this._chkExportAsNumericValues.Values.Text = "";
			this._chkExportAsNumericValues.CheckedChanged += new EventHandler(this.ChkExportAsNumericValuesCheckedChanged);
			// 
			// kryptonLabel3
			// 
			this.kryptonLabel3.LabelStyle = LabelStyle.NormalPanel;
			this.kryptonLabel3.Location = new Point(3, 56);
			this.kryptonLabel3.Name = "kryptonLabel3";
			this.kryptonLabel3.Size = new Size(151, 20);
			this.kryptonLabel3.TabIndex = 4;
			this.kryptonLabel3.Values.Text = "Export as numeric values?";
			// 
			// _chkExportElapsedTime
			// 
			this._chkExportElapsedTime.Location = new Point(218, 85);
			this._chkExportElapsedTime.Margin = new Padding(3, 6, 3, 3);
			this._chkExportElapsedTime.Name = "_chkExportElapsedTime";
			this._chkExportElapsedTime.Size = new Size(19, 13);
			this._chkExportElapsedTime.TabIndex = 7;
			this._chkExportElapsedTime.Values.Text = "";
			this._chkExportElapsedTime.CheckedChanged += new EventHandler(this.ChkExportElapsedTimeCheckedChanged);
			// 
			// kryptonLabel4
			// 
			this.kryptonLabel4.LabelStyle = LabelStyle.NormalPanel;
			this.kryptonLabel4.Location = new Point(3, 82);
			this.kryptonLabel4.Name = "kryptonLabel4";
			this.kryptonLabel4.Size = new Size(203, 20);
			this.kryptonLabel4.TabIndex = 6;
			this.kryptonLabel4.Values.Text = "Export Timestamp as elapsed time?";
			// 
			// kryptonLabel5
			// 
			this.kryptonLabel5.LabelStyle = LabelStyle.NormalPanel;
			this.kryptonLabel5.Location = new Point(3, 108);
			this.kryptonLabel5.Name = "kryptonLabel5";
			this.kryptonLabel5.Size = new Size(209, 20);
			this.kryptonLabel5.TabIndex = 8;
			this.kryptonLabel5.Values.Text = "Export each sensor to individual file?";
			// 
			// kryptonPanel2
			// 
			this.kryptonPanel2.Controls.Add(this._lblIndividualSensorFileInfo);
			this.kryptonPanel2.Controls.Add(this._chkIndividualFile);
			this.kryptonPanel2.Location = new Point(215, 108);
			this.kryptonPanel2.Margin = new Padding(0, 3, 0, 0);
			this.kryptonPanel2.Name = "kryptonPanel2";
			this.kryptonPanel2.Size = new Size(61, 23);
			this.kryptonPanel2.TabIndex = 9;
			// 
			// _lblIndividualSensorFileInfo
			// 
			this._lblIndividualSensorFileInfo.LabelStyle = LabelStyle.NormalPanel;
			this._lblIndividualSensorFileInfo.Location = new Point(17, 0);
			this._lblIndividualSensorFileInfo.Name = "_lblIndividualSensorFileInfo";
			this._lblIndividualSensorFileInfo.Size = new Size(39, 20);
			this._lblIndividualSensorFileInfo.TabIndex = 1;
			this._lblIndividualSensorFileInfo.Values.Text = "(info)";
			this._lblIndividualSensorFileInfo.LinkClicked += new EventHandler(this.LblIndividualSensorFileInfoLinkClicked);
			// 
			// _chkIndividualFile
			// 
			this._chkIndividualFile.Location = new Point(3, 3);
			this._chkIndividualFile.Margin = new Padding(3, 6, 3, 3);
			this._chkIndividualFile.Name = "_chkIndividualFile";
			this._chkIndividualFile.Size = new Size(19, 13);
			this._chkIndividualFile.TabIndex = 0;
			this._chkIndividualFile.Values.Text = "";
			this._chkIndividualFile.CheckedChanged += new EventHandler(this.ChkIndividualFileCheckedChanged);
			// 
			// kryptonLabel6
			// 
			this.kryptonLabel6.LabelStyle = LabelStyle.NormalPanel;
			this.kryptonLabel6.Location = new Point(3, 134);
			this.kryptonLabel6.Name = "kryptonLabel6";
			this.kryptonLabel6.Size = new Size(146, 20);
			this.kryptonLabel6.TabIndex = 10;
			this.kryptonLabel6.Values.Text = "Angular rate export units";
			// 
			// kryptonPanel3
			// 
			this.kryptonPanel3.AutoSize = true;
			this.kryptonPanel3.Controls.Add(this._rbRads);
			this.kryptonPanel3.Controls.Add(this._rbDegs);
			this.kryptonPanel3.Location = new Point(215, 131);
			this.kryptonPanel3.Margin = new Padding(0);
			this.kryptonPanel3.Name = "kryptonPanel3";
			this.kryptonPanel3.Size = new Size(84, 45);
			this.kryptonPanel3.TabIndex = 11;
			// 
			// _rbRads
			// 
			this._rbRads.LabelStyle = LabelStyle.NormalPanel;
			this._rbRads.Location = new Point(3, 22);
			this._rbRads.Name = "_rbRads";
			this._rbRads.Size = new Size(75, 20);
			this._rbRads.TabIndex = 1;
			this._rbRads.Values.Text = "rads / sec";
			// 
			// _rbDegs
			// 
			this._rbDegs.Checked = true;
			this._rbDegs.LabelStyle = LabelStyle.NormalPanel;
			this._rbDegs.Location = new Point(3, 3);
			this._rbDegs.Name = "_rbDegs";
			this._rbDegs.Size = new Size(78, 20);
			this._rbDegs.TabIndex = 0;
			this._rbDegs.Values.Text = "degs / sec";
			this._rbDegs.CheckedChanged += new EventHandler(this.RbDegsCheckedChanged);
			// 
			// IndividualOptionsView
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.kryptonPanel1);
			this.Name = "IndividualOptionsView";
			this.Size = new Size(524, 176);
			this.DockChanged += new EventHandler(this.IndividualOptionsViewDockChanged);
			((ISupportInitialize)(this.kryptonPanel1)).EndInit();
			this.kryptonPanel1.ResumeLayout(false);
			this.kryptonPanel1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((ISupportInitialize)(this.kryptonPanel2)).EndInit();
			this.kryptonPanel2.ResumeLayout(false);
			this.kryptonPanel2.PerformLayout();
			((ISupportInitialize)(this.kryptonPanel3)).EndInit();
			this.kryptonPanel3.ResumeLayout(false);
			this.kryptonPanel3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Private members

		private readonly ToolTip _ttIndividualFilesInfo = new ToolTip();

		/// <summary>
		/// The same text is used for hover and for the link click.
		/// </summary>
		private const string IndividualFilesToolTip =
			"If this option is checked, if multiple sensors were captured in this\n" +
			"recording, then each sensor's data will be placed in its own seperate\n" +
			"file. The naming convention will be filename.serial_number.txt.";

		private IContainer components;
		private KryptonPanel kryptonPanel1;
		private FileLocation _saveLocation;
		private TableLayoutPanel tableLayoutPanel1;
		private KryptonLabel kryptonLabel1;
		private KryptonLabel kryptonLabel2;
		private KryptonCheckBox _chkFlattenData;
		private KryptonCheckBox _chkExportAsNumericValues;
		private KryptonLabel kryptonLabel3;
		private KryptonCheckBox _chkExportElapsedTime;
		private KryptonLabel kryptonLabel4;
		private KryptonLabel kryptonLabel5;
		private KryptonPanel kryptonPanel2;
		private KryptonLinkLabel _lblIndividualSensorFileInfo;
		private KryptonCheckBox _chkIndividualFile;
		private KryptonLabel kryptonLabel6;
		private KryptonPanel kryptonPanel3;
		private KryptonRadioButton _rbRads;
		private KryptonRadioButton _rbDegs;

		#endregion
	}
}
