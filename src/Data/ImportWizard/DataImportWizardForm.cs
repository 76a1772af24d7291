namespace TorteDex.SensorExplorer.Views.Data.ImportWizard
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using TorteDex.SensorExplorer.Model.IO;

    /// <summary>
    /// Class DataImportWizardForm.
    /// </summary>
    public class DataImportWizardForm : ComponentFactory.Krypton.Toolkit.KryptonForm, IDataImportWizardView
    {
        private bool _displayInternalOptions;
        private bool _hasSensorAssignments;
        private readonly SelectImportFileTypeView _selectImportFileView;
        private readonly SelectAsyncOutputFreqView _selectAsyncOutputFreqView =
            new SelectAsyncOutputFreqView();
        private readonly ImportFinishedView _importFinishedView =
            new ImportFinishedView();
        private readonly SelectedSensorAssignmentView _selectedSensorAssignmentView =
            new SelectedSensorAssignmentView();

        private IContainer components;
        private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private TableLayoutPanel _tableMain;
        private TableLayoutPanel tableLayoutPanel2;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnCancel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnNext;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel _panelMain;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnBack;

        /// <summary>
        /// Occurs when [request assign sensors].
        /// </summary>
        public event EventHandler RequestAssignSensors;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataImportWizardForm" /> class.
        /// </summary>
        /// <param name="importFileTypesAndDescriptions">The import file types and descriptions.</param>
        public DataImportWizardForm(Dictionary<object, string> importFileTypesAndDescriptions)
        {
            this.InitializeComponent();

            // Created here rather than in a field initializer because it needs the file type
            // table, and after InitializeComponent because _panelMain must already exist.
            _selectImportFileView = new SelectImportFileTypeView(importFileTypesAndDescriptions);
            // The first page is added before UpdateButtons runs. The wizard relies on _panelMain
            // holding exactly one page at a time, so Controls[0] always names the current page.
            _panelMain.Controls.Add(_selectImportFileView);

            this.UpdateButtons();
        }

        /// <summary>
        /// Gets or sets a value indicating whether [display internal options].
        /// </summary>
        /// <value><c>true</c> if [display internal options]; otherwise, <c>false</c>.</value>
        public bool DisplayInternalOptions
        {
            get { return _displayInternalOptions; }
            set
            {
                _displayInternalOptions = value;
                // This is forwarded so the file type page can show or hide its internal options.
                // The flag is kept here as well so the getter does not depend on the child.
                _selectImportFileView.DisplayInternalOptions = value;
            }
        }

        /// <summary>
        /// Gets or sets the import file path.
        /// </summary>
        /// <value>The import file path.</value>
        public string ImportFilePath
        {
            get { return _selectImportFileView.ImportFilePath; }
            set
            {
                // The path is pushed to every page that shows it, so the capture rate and finished
                // pages name the same file the user picked.
                _selectImportFileView.ImportFilePath = value;
                _selectAsyncOutputFreqView.ImportFilePath = value;
                _importFinishedView.ImportFilePath = value;
            }
        }

        /// <summary>
        /// Gets the selected async input sensor type.
        /// </summary>
        /// <value>The type of the selected async input sensor.</value>
        public AsyncInputSensorType SelectedAsyncInputSensorType
        {
            get { return _selectImportFileView.SelectedAsyncInputSensorType; }
        }

        /// <summary>
        /// Gets the selected import file type.
        /// </summary>
        /// <value>The type of the selected import file.</value>
        public ImportFileType SelectedImportFileType
        {
            get { return _selectImportFileView.SelectedImportFileType; }
        }

        /// <summary>
        /// Gets the selected tortedex internal file type.
        /// </summary>
        /// <value>The type of the selected tortedex internal file.</value>
        public object SelectedTorteDexInternalFileType
        {
            get { return _selectImportFileView.SelectedTorteDexInternalFileType; }
        }

        /// <summary>
        /// Gets the selected asynchronous capture frequency.
        /// </summary>
        /// <value>The selected asynchronous capture frequency.</value>
        public int SelectedAsyncCaptureFrequency
        {
            // The host reads this during RequestStartDataImport. It reflects the capture rate page
            // even when that page was never shown, as happens for data logs.
            get { return _selectAsyncOutputFreqView.SelectedAsyncCaptureFrequency; }
        }

        /// <summary>
        /// Gets or sets the function called when the user requests to start the data import.
        /// </summary>
        /// <value>The start data import function.</value>
        public Func<IDataImportWizardView, bool> RequestStartDataImport { get; set; }

        /// <summary>
        /// Loads available sensors using sensor names.
        /// </summary>
        /// <param name="sensorAssignments">The sensor assignments indicating which sensors are mapped to which streams.</param>
        /// <param name="availableSensors">A collection of available sensor names for the user to select from.</param>
        public void LoadSensorAssignments(Tuple<string, string>[] sensorAssignments, string[] availableSensors)
        {
            // This only loads the assignment page's data. BtnNextClick shows that page after the
            // import, in place of the finished page.
            _selectedSensorAssignmentView.LoadSensorAssignments(sensorAssignments, availableSensors);
            _hasSensorAssignments = true;
        }

        /// <summary>
        /// Gets the sensor assignment selections.
        /// </summary>
        /// <returns>IEnumerable&lt;Tuple&lt;System.String, System.String&gt;&gt;.</returns>
        public Tuple<string, string>[] GetSensorAssignments()
        {
            return _selectedSensorAssignmentView.GetSensorAssignments();
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void BtnNextClick(object sender, EventArgs e)
        {
            // Read the current page before clearing the panel. Clearing first would leave
            // Controls[0] empty and make it throw.
            var currentView = (_panelMain.Controls[0]);
            _panelMain.Controls.Clear();

            if (currentView == _selectImportFileView)
            {
                // Asynchronous capture and internal files go to the capture rate page first. Data log
                // files start the import straight from the first page.
                if (_selectImportFileView.SelectedImportFileType == ImportFileType.AsynchronousCapture)
                {
                    _panelMain.Controls.Add(_selectAsyncOutputFreqView);
                }
                else if (_selectImportFileView.SelectedImportFileType == ImportFileType.SensorExplorerDataLog)
                {
                    // The import runs synchronously inside this click. If it returns false, or if
                    // no handler is set, the dialog closes with Cancel.
                    if (!this.OnRequestStartDataImport())
                    {
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                    }

                    _panelMain.Controls.Add(_hasSensorAssignments ? (Control)_selectedSensorAssignmentView : _importFinishedView);
                }
                else if (_selectImportFileView.SelectedImportFileType == ImportFileType.TorteDexInternal)
                {
                    _panelMain.Controls.Add(_selectAsyncOutputFreqView);
                }
                else
                {
                    // Any file type other than the three handled above throws here.
                    throw new NotSupportedException();
                }
            }
            else if (currentView == _selectAsyncOutputFreqView)
            {
                if (!this.OnRequestStartDataImport())
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                }

                _panelMain.Controls.Add(_hasSensorAssignments ? (Control)_selectedSensorAssignmentView : _importFinishedView);
            }
            else if (currentView == _selectedSensorAssignmentView)
            {
                // notify the observer
                this.OnRequestAssignSensors();

                _panelMain.Controls.Add(_importFinishedView);
            }
            else if (currentView == _importFinishedView)
            {
                // Next reads "Finish" on this page. The dialog closes with OK, and the return
                // skips UpdateButtons because the form is closing.
                this.DialogResult = DialogResult.OK;
                this.Close();

                return;
            }

            this.UpdateButtons();
        }

        private void OnRequestAssignSensors()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave it null.
            EventHandler handler = this.RequestAssignSensors;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private bool OnRequestStartDataImport()
        {
            // When no handler is attached this returns false, so the import counts as failed
            // rather than skipped.
            return this.RequestStartDataImport != null && this.RequestStartDataImport(this);
        }

        private void BtnBackClick(object sender, EventArgs e)
        {
            var currentView = (_panelMain.Controls[0]);
            _panelMain.Controls.Clear();

            // Only the capture rate page has a page to return to. Back is disabled on the first
            // page and on the pages after the import, so other pages do not reach this branch.
            if (currentView == _selectAsyncOutputFreqView)
            {
                _panelMain.Controls.Add(_selectImportFileView);
            }

            this.UpdateButtons();
        }

        private void UpdateButtons()
        {
            // Every button is reset to its default state first, so only the exceptions for the
            // current page need setting below.
            _btnBack.Enabled = true;
            _btnNext.Text = "Next >>";
            _btnCancel.Enabled = true;

            if (_panelMain.Controls[0] == _selectImportFileView || _panelMain.Controls[0] == _selectedSensorAssignmentView)
            {
                _btnBack.Enabled = false;
            }
            else if (_panelMain.Controls[0] == _importFinishedView)
            {
                // Once the import has run, going back or cancelling is blocked, and the dialog can
                // only close through Finish.
                _btnBack.Enabled = false;
                _btnCancel.Enabled = false;
                _btnNext.Text = "Finish";
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the KryptonManager. The pages are disposed here, since only the
            // current one is inside its parent control.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (disposing)
            {
                _selectImportFileView.Dispose();
                _selectAsyncOutputFreqView.Dispose();
                _importFinishedView.Dispose();
                _selectedSensorAssignmentView.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataImportWizardForm));
            this.kryptonManager = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this._tableMain = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this._btnCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._btnNext = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._btnBack = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._panelMain = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            ((ISupportInitialize)this.kryptonPanel).BeginInit();
            this.kryptonPanel.SuspendLayout();
            this._tableMain.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)this._panelMain).BeginInit();
            this.SuspendLayout();

            // kryptonPanel
            this.kryptonPanel.Controls.Add(this._tableMain);
            this.kryptonPanel.Dock = DockStyle.Fill;
            this.kryptonPanel.Location = new Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new Size(750, 500);
            this.kryptonPanel.TabIndex = 0;

            // _tableMain
            this._tableMain.BackColor = Color.Transparent;
            this._tableMain.ColumnCount = 1;
            this._tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._tableMain.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this._tableMain.Controls.Add(this._panelMain, 0, 0);
            this._tableMain.Dock = DockStyle.Fill;
            this._tableMain.Location = new Point(0, 0);
            this._tableMain.Name = "_tableMain";
            this._tableMain.RowCount = 2;
            this._tableMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._tableMain.RowStyles.Add(new RowStyle());
            this._tableMain.Size = new Size(750, 500);
            this._tableMain.TabIndex = 0;

            // tableLayoutPanel2
            this.tableLayoutPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this._btnCancel, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this._btnNext, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._btnBack, 0, 0);
            this.tableLayoutPanel2.Location = new Point(462, 469);
            this.tableLayoutPanel2.Margin = new Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.Size = new Size(288, 31);
            this.tableLayoutPanel2.TabIndex = 0;

            // _btnCancel
            this._btnCancel.Location = new Point(195, 3);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(90, 25);
            this._btnCancel.TabIndex = 0;
            this._btnCancel.Values.Text = "Cancel";
            this._btnCancel.Click += new EventHandler(this.BtnCancelClick);

            // _btnNext
            this._btnNext.Location = new Point(99, 3);
            this._btnNext.Name = "_btnNext";
            this._btnNext.Size = new Size(90, 25);
            this._btnNext.TabIndex = 1;
            this._btnNext.Values.Text = "Next >>";
            this._btnNext.Click += new EventHandler(this.BtnNextClick);

            // _btnBack
            this._btnBack.Enabled = false;
            this._btnBack.Location = new Point(3, 3);
            this._btnBack.Name = "_btnBack";
            this._btnBack.Size = new Size(90, 25);
            this._btnBack.TabIndex = 2;
            this._btnBack.Values.Text = "<< Back";
            this._btnBack.Click += new EventHandler(this.BtnBackClick);

            // _panelMain
            this._panelMain.Dock = DockStyle.Fill;
            this._panelMain.Location = new Point(0, 0);
            this._panelMain.Margin = new Padding(0);
            this._panelMain.Name = "_panelMain";
            this._panelMain.Size = new Size(750, 469);
            this._panelMain.TabIndex = 1;

            // DataImportWizardForm
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(750, 500);
            this.Controls.Add(this.kryptonPanel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "DataImportWizardForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Data Import Wizard";
            ((ISupportInitialize)this.kryptonPanel).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this._tableMain.ResumeLayout(false);
            this._tableMain.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((ISupportInitialize)this._panelMain).EndInit();
            this.ResumeLayout(false);
        }
    }
}
