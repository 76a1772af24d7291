namespace TorteDex.SensorExplorer.Views.Projects
{
    partial class ProjectView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectView));
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this._treeProject = new TreeViewEnhanced();
            this._treeImages = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this._treeProject);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(280, 511);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // _treeProject
            // 
            this._treeProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeProject.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._treeProject.HideSelection = false;
            this._treeProject.ImageIndex = 0;
            this._treeProject.ImageList = this._treeImages;
            this._treeProject.LabelEdit = true;
            this._treeProject.Location = new System.Drawing.Point(0, 0);
            this._treeProject.Name = "_treeProject";
            this._treeProject.SelectedImageIndex = 0;
            this._treeProject.ShowRootLines = false;
            this._treeProject.Size = new System.Drawing.Size(280, 511);
            this._treeProject.TabIndex = 0;
            this._treeProject.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.TreeProjectBeforeLabelEdit);
            this._treeProject.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.TreeProjectAfterLabelEdit);
            this._treeProject.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeProjectBeforeCollapse);
            this._treeProject.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeProjectAfterSelect);
            this._treeProject.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeProjectNodeMouseClick);
            this._treeProject.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeProjectDragOver);
            this._treeProject.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.TreeProjectGiveFeedback);
            this._treeProject.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TreeProjectMouseClick);
            this._treeProject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeProjectMouseDown);
            // 
            // _treeImages
            // 
            this._treeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_treeImages.ImageStream")));
            this._treeImages.TransparentColor = System.Drawing.Color.Transparent;
            this._treeImages.Images.SetKeyName(0, "Project");
            this._treeImages.Images.SetKeyName(1, "Folder");
            this._treeImages.Images.SetKeyName(2, "Graph");
            this._treeImages.Images.SetKeyName(3, "AsteriskOrange");
            this._treeImages.Images.SetKeyName(4, "DataStream");
            this._treeImages.Images.SetKeyName(5, "Table");
            this._treeImages.Images.SetKeyName(6, "TableEdit");
            this._treeImages.Images.SetKeyName(7, "RecordingPlaying");
            this._treeImages.Images.SetKeyName(8, "CogStop");
            this._treeImages.Images.SetKeyName(9, "CogStart");
            this._treeImages.Images.SetKeyName(10, "AxisIcon");
            this._treeImages.Images.SetKeyName(11, "BulletBlack");
            this._treeImages.Images.SetKeyName(12, "Earth");
            this._treeImages.Images.SetKeyName(13, "ThreeD");
            this._treeImages.Images.SetKeyName(14, "Webcam");
            this._treeImages.Images.SetKeyName(15, "NoObject");
            // 
            // ProjectView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "ProjectView";
            this.Size = new System.Drawing.Size(280, 511);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private TreeViewEnhanced _treeProject;
        private System.Windows.Forms.ImageList _treeImages;
    }
}
