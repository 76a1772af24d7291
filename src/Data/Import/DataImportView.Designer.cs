namespace TorteDex.SensorExplorer.Views.Data.Import
{
    partial class DataImportView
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
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this._tableDataInput = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._dgvColumnAssignments = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.PlaceholderColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._dgvRawDataInput = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this._lblConfiguration = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._tableConfiguration = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._dgvImportResults = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this._btnAddNewColumn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            this._tableDataInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvColumnAssignments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dgvRawDataInput)).BeginInit();
            this._tableConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvImportResults)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.kryptonSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            this.kryptonSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this._tableDataInput);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.tableLayoutPanel2);
            this.kryptonSplitContainer1.SeparatorStyle = ComponentFactory.Krypton.Toolkit.SeparatorStyle.HighProfile;
            this.kryptonSplitContainer1.Size = new System.Drawing.Size(883, 522);
            this.kryptonSplitContainer1.SplitterDistance = 303;
            this.kryptonSplitContainer1.TabIndex = 0;
            // 
            // _tableDataInput
            // 
            this._tableDataInput.BackColor = System.Drawing.Color.Transparent;
            this._tableDataInput.ColumnCount = 1;
            this._tableDataInput.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableDataInput.Controls.Add(this.kryptonLabel1, 0, 0);
            this._tableDataInput.Controls.Add(this.kryptonLabel2, 0, 2);
            this._tableDataInput.Controls.Add(this._dgvColumnAssignments, 0, 3);
            this._tableDataInput.Controls.Add(this._dgvRawDataInput, 0, 1);
            this._tableDataInput.Controls.Add(this._lblConfiguration, 0, 4);
            this._tableDataInput.Controls.Add(this._tableConfiguration, 0, 5);
            this._tableDataInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableDataInput.Location = new System.Drawing.Point(0, 0);
            this._tableDataInput.Name = "_tableDataInput";
            this._tableDataInput.RowCount = 6;
            this._tableDataInput.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableDataInput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableDataInput.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableDataInput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._tableDataInput.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableDataInput.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableDataInput.Size = new System.Drawing.Size(883, 303);
            this._tableDataInput.TabIndex = 0;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this.kryptonLabel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(94, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Raw Data Input";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this.kryptonLabel2.Location = new System.Drawing.Point(0, 180);
            this.kryptonLabel2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(126, 20);
            this.kryptonLabel2.TabIndex = 1;
            this.kryptonLabel2.Values.Text = "Column Assignments";
            // 
            // _dgvColumnAssignments
            // 
            this._dgvColumnAssignments.AllowUserToAddRows = false;
            this._dgvColumnAssignments.AllowUserToDeleteRows = false;
            this._dgvColumnAssignments.AllowUserToResizeRows = false;
            this._dgvColumnAssignments.ColumnHeadersVisible = false;
            this._dgvColumnAssignments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PlaceholderColumn});
            this._dgvColumnAssignments.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvColumnAssignments.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this._dgvColumnAssignments.Location = new System.Drawing.Point(3, 203);
            this._dgvColumnAssignments.Name = "_dgvColumnAssignments";
            this._dgvColumnAssignments.RowHeadersVisible = false;
            this._dgvColumnAssignments.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._dgvColumnAssignments.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this._dgvColumnAssignments.Size = new System.Drawing.Size(877, 44);
            this._dgvColumnAssignments.TabIndex = 2;
            this._dgvColumnAssignments.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.DgvColumnAssignmentsColumnWidthChanged);
            // 
            // PlaceholderColumn
            // 
            this.PlaceholderColumn.HeaderText = "PlaceholderColumn";
            this.PlaceholderColumn.Name = "PlaceholderColumn";
            // 
            // _dgvRawDataInput
            // 
            this._dgvRawDataInput.AllowUserToAddRows = false;
            this._dgvRawDataInput.AllowUserToDeleteRows = false;
            this._dgvRawDataInput.AllowUserToResizeRows = false;
            this._dgvRawDataInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvRawDataInput.Location = new System.Drawing.Point(3, 23);
            this._dgvRawDataInput.Name = "_dgvRawDataInput";
            this._dgvRawDataInput.ReadOnly = true;
            this._dgvRawDataInput.RowHeadersVisible = false;
            this._dgvRawDataInput.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._dgvRawDataInput.Size = new System.Drawing.Size(877, 151);
            this._dgvRawDataInput.TabIndex = 3;
            this._dgvRawDataInput.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.DgvRawDataInputColumnWidthChanged);
            this._dgvRawDataInput.Scroll += new System.Windows.Forms.ScrollEventHandler(this.DgvRawDataInputScroll);
            // 
            // _lblConfiguration
            // 
            this._lblConfiguration.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this._lblConfiguration.Location = new System.Drawing.Point(3, 253);
            this._lblConfiguration.Name = "_lblConfiguration";
            this._lblConfiguration.Size = new System.Drawing.Size(86, 20);
            this._lblConfiguration.TabIndex = 4;
            this._lblConfiguration.Values.Text = "Configuration";
            // 
            // _tableConfiguration
            // 
            this._tableConfiguration.AutoSize = true;
            this._tableConfiguration.ColumnCount = 2;
            this._tableConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableConfiguration.Controls.Add(this.kryptonLabel5, 0, 0);
            this._tableConfiguration.Controls.Add(this.kryptonComboBox1, 1, 0);
            this._tableConfiguration.Location = new System.Drawing.Point(0, 276);
            this._tableConfiguration.Margin = new System.Windows.Forms.Padding(0);
            this._tableConfiguration.Name = "_tableConfiguration";
            this._tableConfiguration.RowCount = 1;
            this._tableConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableConfiguration.Size = new System.Drawing.Size(246, 27);
            this._tableConfiguration.TabIndex = 5;
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this.kryptonLabel5.Location = new System.Drawing.Point(3, 3);
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Size = new System.Drawing.Size(163, 20);
            this.kryptonLabel5.TabIndex = 0;
            this.kryptonLabel5.Values.Text = "Data Record Frequency (Hz)";
            // 
            // kryptonComboBox1
            // 
            this.kryptonComboBox1.DropDownWidth = 71;
            this.kryptonComboBox1.Location = new System.Drawing.Point(172, 3);
            this.kryptonComboBox1.Name = "kryptonComboBox1";
            this.kryptonComboBox1.Size = new System.Drawing.Size(71, 21);
            this.kryptonComboBox1.TabIndex = 1;
            this.kryptonComboBox1.Text = "kryptonComboBox1";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.kryptonLabel3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._dgvImportResults, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this._btnAddNewColumn, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(883, 214);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
            this.kryptonLabel3.Location = new System.Drawing.Point(3, 3);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(89, 20);
            this.kryptonLabel3.TabIndex = 0;
            this.kryptonLabel3.Values.Text = "Import Results";
            // 
            // _dgvImportResults
            // 
            this._dgvImportResults.AllowUserToAddRows = false;
            this._dgvImportResults.AllowUserToDeleteRows = false;
            this._dgvImportResults.AllowUserToResizeRows = false;
            this._dgvImportResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvImportResults.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this._dgvImportResults.Location = new System.Drawing.Point(3, 59);
            this._dgvImportResults.Name = "_dgvImportResults";
            this._dgvImportResults.RowHeadersVisible = false;
            this._dgvImportResults.Size = new System.Drawing.Size(877, 132);
            this._dgvImportResults.TabIndex = 1;
            this._dgvImportResults.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvImportResultsCellValueChanged);
            // 
            // _btnAddNewColumn
            // 
            this._btnAddNewColumn.AutoSize = true;
            this._btnAddNewColumn.Location = new System.Drawing.Point(3, 29);
            this._btnAddNewColumn.Name = "_btnAddNewColumn";
            this._btnAddNewColumn.Size = new System.Drawing.Size(107, 24);
            this._btnAddNewColumn.TabIndex = 2;
            this._btnAddNewColumn.Values.Text = "Add New Column";
            this._btnAddNewColumn.Click += new System.EventHandler(this.BtnAddNewColumnClick);
            // 
            // DataImportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonSplitContainer1);
            this.Name = "DataImportView";
            this.Size = new System.Drawing.Size(883, 522);
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            this._tableDataInput.ResumeLayout(false);
            this._tableDataInput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvColumnAssignments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dgvRawDataInput)).EndInit();
            this._tableConfiguration.ResumeLayout(false);
            this._tableConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvImportResults)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        private System.Windows.Forms.TableLayoutPanel _tableDataInput;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView _dgvColumnAssignments;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView _dgvRawDataInput;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView _dgvImportResults;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel _lblConfiguration;
        private System.Windows.Forms.TableLayoutPanel _tableConfiguration;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBox1;
        private System.Windows.Forms.DataGridViewTextBoxColumn PlaceholderColumn;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnAddNewColumn;




    }
}
