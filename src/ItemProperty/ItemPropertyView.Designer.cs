namespace TorteDex.SensorExplorer.Views.ItemProperty
{
    partial class ItemPropertyView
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
            this._tableMain = new System.Windows.Forms.TableLayoutPanel();
            this._cmbSelectedItem = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this._panelPropertyView = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this._propertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this._tableMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cmbSelectedItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._panelPropertyView)).BeginInit();
            this._panelPropertyView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._propertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this._tableMain);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(278, 435);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // _tableMain
            // 
            this._tableMain.BackColor = System.Drawing.Color.Transparent;
            this._tableMain.ColumnCount = 1;
            this._tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMain.Controls.Add(this._cmbSelectedItem, 0, 0);
            this._tableMain.Controls.Add(this._panelPropertyView, 0, 1);
            this._tableMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMain.Location = new System.Drawing.Point(0, 0);
            this._tableMain.Name = "_tableMain";
            this._tableMain.RowCount = 2;
            this._tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMain.Size = new System.Drawing.Size(278, 435);
            this._tableMain.TabIndex = 0;
            // 
            // _cmbSelectedItem
            // 
            this._cmbSelectedItem.Dock = System.Windows.Forms.DockStyle.Top;
            this._cmbSelectedItem.DisplayMember = "DisplayName";
            this._cmbSelectedItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbSelectedItem.DropDownWidth = 307;
            this._cmbSelectedItem.Location = new System.Drawing.Point(0, 3);
            this._cmbSelectedItem.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this._cmbSelectedItem.Name = "_cmbSelectedItem";
            this._cmbSelectedItem.Size = new System.Drawing.Size(278, 21);
            this._cmbSelectedItem.TabIndex = 0;
            this._cmbSelectedItem.Visible = false;
            // 
            // _panelPropertyView
            // 
            this._panelPropertyView.Controls.Add(this._propertyGrid);
            this._panelPropertyView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelPropertyView.Location = new System.Drawing.Point(0, 27);
            this._panelPropertyView.Margin = new System.Windows.Forms.Padding(0);
            this._panelPropertyView.Name = "_panelPropertyView";
            this._panelPropertyView.Size = new System.Drawing.Size(278, 408);
            this._panelPropertyView.TabIndex = 2;
            // 
            // _propertyGrid
            // 
            this._propertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._propertyGrid.CommentsHeight = 35;
            this._propertyGrid.CommentsVisibility = true;
            this._propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyGrid.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._propertyGrid.Location = new System.Drawing.Point(0, 0);
            this._propertyGrid.Margin = new System.Windows.Forms.Padding(0);
            this._propertyGrid.Name = "_propertyGrid";
            this._propertyGrid.ReadOnlyVisual = VisualHint.SmartPropertyGrid.PropertyGrid.ReadOnlyVisuals.GrayedWhenItemSelected;
            this._propertyGrid.ShowDefaultValues = true;
            this._propertyGrid.Size = new System.Drawing.Size(278, 408);
            this._propertyGrid.TabIndex = 1;
            this._propertyGrid.Text = "propertyGrid1";
            this._propertyGrid.ValueNotValidBehaviorMode = VisualHint.SmartPropertyGrid.PropertyGrid.ValueNotValidBehaviorModes.RevertToPrevious;
            // 
            // ItemPropertyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "ItemPropertyView";
            this.Size = new System.Drawing.Size(278, 435);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this._tableMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._cmbSelectedItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._panelPropertyView)).EndInit();
            this._panelPropertyView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._propertyGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private System.Windows.Forms.TableLayoutPanel _tableMain;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox _cmbSelectedItem;
        private VisualHint.SmartPropertyGrid.PropertyGrid _propertyGrid;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel _panelPropertyView;
    }
}
