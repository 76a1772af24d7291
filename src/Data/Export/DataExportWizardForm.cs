/*
 * Shows a dialog that lists the export options a caller puts into ExportOptions before the form
 * loads, and shows the selected option's own view on the right. OnLoad copies each option into a
 * list item and selects the first one, which runs the selection handler. That handler shows the
 * option's view or its note, turns Export on only for an option with no note, and raises
 * PropertyChanged. Export and Cancel only raise RequestExport and RequestCancel, so the handlers
 * must do the export or close the form.
 */
namespace TorteDex.SensorExplorer.Views.Data.Export
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;

    /// <summary>
    /// The export dialog: the export options on the left, the selected one's options on the
    /// right, Export and Cancel below.
    /// </summary>
    public class DataExportWizardForm : KryptonForm, IDataExportWizardView
    {
        /// <summary>
        /// OnLoad reads this list only once, so options added after the form loads never appear in
        /// the list box.
        /// </summary>
        private readonly List<DataExportViewOption> _exportOptions = new List<DataExportViewOption>();
        private KryptonPanel _panel;
        private KryptonLabel _lblOptions;
        private KryptonListBox _lbOptions;
        private KryptonPanel _panelOptions;
        private KryptonLabel _lblNote;
        private KryptonButton _btnExport;
        private KryptonButton _btnCancel;

        public DataExportWizardForm()
        {
            InitializeComponent();
        }

        public event EventHandler RequestCancel;

        public event EventHandler RequestExport;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns the live list, so a caller adds options to it directly.
        /// </summary>
        public ICollection<DataExportViewOption> ExportOptions
        {
            get { return _exportOptions; }
        }

        public DataExportViewOption SelectedExportOption
        {
            get
            {
                // The Tag holds the option that OnLoad stored; the result is null while no item is
                // selected.
                var item = _lbOptions.SelectedItem as KryptonListItem;
                return item == null ? null : (DataExportViewOption)item.Tag;
            }
        }

        public void Disable()
        {
            _panel.Enabled = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (var option in _exportOptions)
            {
                _lbOptions.Items.Add(new KryptonListItem { ShortText = option.Name, Tag = option });
            }
            // Selecting index 0 fires SelectedIndexChanged, so the first option's view shows at
            // once; with no options nothing is selected and the right panel stays empty.
            if (_exportOptions.Count > 0)
            {
                _lbOptions.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Shows the selected option's view, or its note when it cannot export.
        /// </summary>
        private void LbOptionsSelectedIndexChanged(object sender, EventArgs e)
        {
            var option = SelectedExportOption;
            // Clearing leaves only one control on the panel; Clear removes the controls without
            // disposing them, so an option's view can be shown again later.
            _panelOptions.Controls.Clear();
            _lblNote.Values.Text = option.Note ?? string.Empty;
            // For example, an option with the note "Needs GPS data" shows the note label and turns
            // Export off, while an option with a null note shows its view.
            _panelOptions.Controls.Add(option.Note == null ? (Control)option.OptionsView : _lblNote);
            _btnExport.Enabled = option.Note == null;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("SelectedExportOption"));
            }
        }

        private void BtnExportClick(object sender, EventArgs e)
        {
            if (RequestExport != null)
            {
                RequestExport(this, EventArgs.Empty);
            }
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            if (RequestCancel != null)
            {
                RequestCancel(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            _panel = new KryptonPanel();
            _lblOptions = new KryptonLabel();
            _lbOptions = new KryptonListBox();
            _panelOptions = new KryptonPanel();
            _lblNote = new KryptonLabel();
            _btnExport = new KryptonButton();
            _btnCancel = new KryptonButton();
            ((ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            ((ISupportInitialize)_panelOptions).BeginInit();
            SuspendLayout();

            _panel.Size = new Size(720, 273);
            _panel.Controls.Add(_lblOptions);
            _panel.Controls.Add(_lbOptions);
            _panel.Controls.Add(_panelOptions);
            _panel.Controls.Add(_btnExport);
            _panel.Controls.Add(_btnCancel);
            _panel.Dock = DockStyle.Fill;
            _panel.Name = "_panel";

            _lblOptions.Location = new Point(12, 12);
            _lblOptions.Name = "_lblOptions";
            _lblOptions.Values.Text = "Export as:";

            _lbOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            _lbOptions.Location = new Point(12, 36);
            _lbOptions.Name = "_lbOptions";
            _lbOptions.Size = new Size(150, 190);
            _lbOptions.TabIndex = 0;
            _lbOptions.SelectedIndexChanged += LbOptionsSelectedIndexChanged;

            _panelOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _panelOptions.Location = new Point(174, 36);
            _panelOptions.Name = "_panelOptions";
            _panelOptions.Size = new Size(534, 190);
            _panelOptions.TabIndex = 1;

            _lblNote.Location = new Point(3, 3);
            _lblNote.Name = "_lblNote";
            _lblNote.LabelStyle = LabelStyle.BoldControl;

            _btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnExport.Location = new Point(522, 236);
            _btnExport.Name = "_btnExport";
            _btnExport.Size = new Size(90, 25);
            _btnExport.TabIndex = 2;
            _btnExport.Values.Text = "Export";
            _btnExport.Click += BtnExportClick;

            _btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnCancel.Location = new Point(618, 236);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(90, 25);
            _btnCancel.TabIndex = 3;
            _btnCancel.Values.Text = "Cancel";
            _btnCancel.Click += BtnCancelClick;

            CancelButton = _btnCancel;
            ClientSize = new Size(720, 273);
            Controls.Add(_panel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DataExportWizardForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Export Data";
            ((ISupportInitialize)_panelOptions).EndInit();
            ((ISupportInitialize)_panel).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
