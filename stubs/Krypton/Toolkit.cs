// Stand-in for ComponentFactory.Krypton.Toolkit (the themed control set): each control is the
// standard control that does the work, plus the few members the program sets on it
// (Values.Text, LabelStyle, StateCommon chains), and a context menu built on ContextMenuStrip.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>Style of a label's text; the styles that name a weight or slant change the font.</summary>
    public enum LabelStyle
    {
        NormalPanel,
        BoldControl,
        ItalicControl,
        AlternateControl
    }

    public enum TabBorderStyle
    {
        SquareEqualSmall
    }

    public enum TabStyle
    {
        Dock
    }

    /// <summary>Background style of a palette; the program only passes numeric values, which are kept.</summary>
    public enum PaletteBackStyle
    {
    }

    public enum SeparatorStyle
    {
        HighProfile
    }

    /// <summary>
    /// This behaves as a plain Form, while Krypton's own form paints a themed caption and border
    /// from its palette.
    /// </summary>
    public class KryptonForm : Form
    {
    }

    public class KryptonManager : Component
    {
        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>The content values of a control: the text forwards to the control's Text.</summary>
    public class ContentValues
    {
        private readonly Control _owner;

        internal ContentValues(Control owner)
        {
            _owner = owner;
        }

        public string Text
        {
            get { return _owner.Text; }
            set { _owner.Text = value; }
        }
    }

    internal static class LabelStyles
    {
        /// <summary>
        /// Only the font changes here, while Krypton labels take colours and font from the palette
        /// entry the style names. The new style is built from the extra flags, not from the current
        /// font, so NormalPanel on a link label yields Underline alone, and NormalPanel on any
        /// other label drops bold or italic back to Regular.
        /// </summary>
        public static void Apply(Control control, LabelStyle style, FontStyle extra)
        {
            var fontStyle = extra;
            if (style == LabelStyle.BoldControl || style == LabelStyle.AlternateControl)
            {
                fontStyle |= FontStyle.Bold;
            }
            else if (style == LabelStyle.ItalicControl)
            {
                fontStyle |= FontStyle.Italic;
            }
            control.Font = new Font(control.Font, fontStyle);
        }
    }

    public class KryptonLabel : Label
    {
        private LabelStyle _labelStyle;

        public KryptonLabel()
        {
            AutoSize = true;
            Values = new ContentValues(this);
        }

        public ContentValues Values { get; private set; }

        public LabelStyle LabelStyle
        {
            get { return _labelStyle; }
            set
            {
                _labelStyle = value;
                LabelStyles.Apply(this, value, this is KryptonLinkLabel ? FontStyle.Underline : FontStyle.Regular);
            }
        }
    }

    /// <summary>A label drawn as a link; a click raises LinkClicked.</summary>
    public class KryptonLinkLabel : KryptonLabel
    {
        public KryptonLinkLabel()
        {
            ForeColor = Color.Blue;
            Cursor = Cursors.Hand;
            Font = new Font(Font, FontStyle.Underline);
        }

        public event EventHandler LinkClicked;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (LinkClicked != null)
            {
                LinkClicked(this, EventArgs.Empty);
            }
        }
    }

    public class KryptonWrapLabel : Label
    {
        private LabelStyle _labelStyle;

        public LabelStyle LabelStyle
        {
            get { return _labelStyle; }
            set
            {
                _labelStyle = value;
                LabelStyles.Apply(this, value, FontStyle.Regular);
            }
        }
    }

    /// <summary>Common state of a button: its content padding.</summary>
    public class ButtonStateCommon
    {
        internal ButtonStateCommon(Control owner)
        {
            Content = new ContentState(owner);
        }

        public ContentState Content { get; private set; }
    }

    /// <summary>Padding and font of some content; set on the owning control when there is one.</summary>
    public class ContentState
    {
        private readonly Control _owner;
        private Padding _padding;
        private Font _font;

        internal ContentState(Control owner)
        {
            _owner = owner;
        }

        internal event EventHandler Changed;

        /// <summary>Negative sides mean "the default" and are taken as zero.</summary>
        public Padding Padding
        {
            get { return _padding; }
            set
            {
                _padding = new Padding(Math.Max(0, value.Left), Math.Max(0, value.Top), Math.Max(0, value.Right), Math.Max(0, value.Bottom));
                if (_owner != null)
                {
                    _owner.Padding = _padding;
                }
            }
        }

        public Font Font
        {
            get { return _font; }
            set
            {
                _font = value;
                if (Changed != null)
                {
                    Changed(this, EventArgs.Empty);
                }
            }
        }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ContentValues(this);
            StateCommon = new ButtonStateCommon(this);
        }

        public ContentValues Values { get; private set; }

        public ButtonStateCommon StateCommon { get; private set; }
    }

    public class KryptonTextBox : TextBox
    {
    }

    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class KryptonCheckBox : CheckBox
    {
        public KryptonCheckBox()
        {
            AutoSize = true;
            Values = new ContentValues(this);
        }

        public ContentValues Values { get; private set; }
    }

    public class KryptonRadioButton : RadioButton
    {
        private LabelStyle _labelStyle;

        public KryptonRadioButton()
        {
            AutoSize = true;
            Values = new ContentValues(this);
        }

        public ContentValues Values { get; private set; }

        public LabelStyle LabelStyle
        {
            get { return _labelStyle; }
            set
            {
                _labelStyle = value;
                LabelStyles.Apply(this, value, FontStyle.Regular);
            }
        }
    }

    public class KryptonNumericUpDown : NumericUpDown
    {
        /// <summary>
        /// The value, taking the text the user typed: Mono's NumericUpDown takes it only on Enter.
        /// </summary>
        public new decimal Value
        {
            get
            {
                ValidateEditText();
                return base.Value;
            }
            set { base.Value = value; }
        }
    }

    public class KryptonRichTextBox : RichTextBox
    {
        /// <summary>The inner rich text box, which is this control itself.</summary>
        public RichTextBox RichTextBox
        {
            get { return this; }
        }
    }

    public class KryptonSplitContainer : SplitContainer
    {
        /// <summary>
        /// The value is only stored and nothing draws the splitter by it, unlike Krypton, which
        /// paints the separator in the chosen style.
        /// </summary>
        public SeparatorStyle SeparatorStyle { get; set; }
    }

    /// <summary>Common state of a grid: the back style (kept) and the data cell font.</summary>
    public class GridStateCommon
    {
        internal GridStateCommon(DataGridView owner)
        {
            DataCell = new GridCellState(owner);
        }

        public PaletteBackStyle BackStyle { get; set; }

        public GridCellState DataCell { get; private set; }
    }

    public class GridCellState
    {
        internal GridCellState(DataGridView owner)
        {
            Content = new ContentState(null);
            Content.Changed += (s, e) => owner.DefaultCellStyle.Font = Content.Font;
        }

        public ContentState Content { get; private set; }
    }

    public class KryptonDataGridView : DataGridView
    {
        public KryptonDataGridView()
        {
            StateCommon = new GridStateCommon(this);
            BackgroundColor = SystemColors.Window;
        }

        public GridStateCommon StateCommon { get; private set; }

        /// <summary>Whether the current row shows its glyph; kept only.</summary>
        public bool DisplayCurrentRowGlyph { get; set; }
    }

    /// <summary>An entry of a KryptonListBox: an image, a short text and a long text.</summary>
    public class KryptonListItem
    {
        private string _shortText = "";
        private string _longText = "";
        private Image _image;

        internal event EventHandler Changed;

        public string ShortText
        {
            get { return _shortText; }
            set { _shortText = value ?? ""; OnChanged(); }
        }

        public string LongText
        {
            get { return _longText; }
            set { _longText = value ?? ""; OnChanged(); }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; OnChanged(); }
        }

        public object Tag { get; set; }

        public override string ToString()
        {
            return _longText.Length == 0 ? _shortText : _shortText + " " + _longText;
        }

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>Common state of a list box, reaching the font of the items' long text.</summary>
    public class ListBoxStateCommon
    {
        internal ListBoxStateCommon(Control owner)
        {
            Item = new ListItemState(owner);
        }

        public ListItemState Item { get; private set; }
    }

    public class ListItemState
    {
        internal ListItemState(Control owner)
        {
            Content = new ListItemContent(owner);
        }

        public ListItemContent Content { get; private set; }
    }

    public class ListItemContent
    {
        internal ListItemContent(Control owner)
        {
            LongText = new ContentState(null);
            LongText.Changed += (s, e) => owner.Invalidate(true);
        }

        public ContentState LongText { get; private set; }
    }

    /// <summary>A list box that draws KryptonListItem entries (image, short text, long text).</summary>
    public class KryptonListBox : Control
    {
        private readonly ListBox _listBox = new ListBox();

        public KryptonListBox()
        {
            Items = new ListItemCollection(this);
            StateCommon = new ListBoxStateCommon(this);
            _listBox.Dock = DockStyle.Fill;
            _listBox.IntegralHeight = false;
            _listBox.DrawMode = DrawMode.OwnerDrawFixed;
            _listBox.ItemHeight = ItemHeightFor(Font);
            _listBox.DrawItem += ListBoxDrawItem;
            _listBox.SelectedIndexChanged += (s, e) => OnSelectedIndexChanged(e);
            _listBox.SelectedValueChanged += (s, e) => OnSelectedValueChanged(e);
            Controls.Add(_listBox);
            Size = new Size(120, 96);
        }

        public event EventHandler SelectedIndexChanged;

        public event EventHandler SelectedValueChanged;

        /// <summary>The hosted list box.</summary>
        public ListBox ListBox
        {
            get { return _listBox; }
        }

        public ListItemCollection Items { get; private set; }

        public ListBox.SelectedObjectCollection SelectedItems
        {
            get { return _listBox.SelectedItems; }
        }

        public int SelectedIndex
        {
            get { return _listBox.SelectedIndex; }
            set { _listBox.SelectedIndex = value; }
        }

        public object SelectedItem
        {
            get { return _listBox.SelectedItem; }
            set { _listBox.SelectedItem = value; }
        }

        public ListBoxStateCommon StateCommon { get; private set; }

        /// <summary>The index of the item at a point of the hosted list box, or -1.</summary>
        public int IndexFromPoint(int x, int y)
        {
            return _listBox.IndexFromPoint(x, y);
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
        }

        protected virtual void OnSelectedValueChanged(EventArgs e)
        {
            if (SelectedValueChanged != null)
            {
                SelectedValueChanged(this, e);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _listBox.Focus();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            _listBox.ItemHeight = ItemHeightFor(Font);
        }

        private static int ItemHeightFor(Font font)
        {
            return Math.Max(font.Height, 16) + 4;
        }

        /// <summary>
        /// Items are drawn by hand here rather than from a palette. An image is scaled to 16 by 16
        /// and the text is shifted 20 pixels after it. The long text starts 6 pixels after the
        /// measured short text and is drawn in GrayText unless the row is selected.
        /// </summary>
        private void ListBoxDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= _listBox.Items.Count)
            {
                return;
            }
            var entry = _listBox.Items[e.Index];
            var item = entry as KryptonListItem;
            var selected = (e.State & DrawItemState.Selected) != 0;
            var x = e.Bounds.X + 2;
            if (item != null && item.Image != null)
            {
                e.Graphics.DrawImage(item.Image, x, e.Bounds.Y + (e.Bounds.Height - 16) / 2, 16, 16);
                x += 20;
            }
            var text = item != null ? item.ShortText : Convert.ToString(entry);
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;
            var rect = new Rectangle(x, e.Bounds.Y, Math.Max(0, e.Bounds.Right - x), e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, text, e.Font, rect, e.ForeColor, flags);
            if (item != null && item.LongText.Length > 0)
            {
                x += TextRenderer.MeasureText(e.Graphics, text, e.Font, Size.Empty, flags).Width + 6;
                var font = StateCommon.Item.Content.LongText.Font ?? e.Font;
                rect = new Rectangle(x, e.Bounds.Y, Math.Max(0, e.Bounds.Right - x), e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, item.LongText, font, rect, selected ? e.ForeColor : SystemColors.GrayText, flags);
            }
            e.DrawFocusRectangle();
        }

        private void ItemChanged(object sender, EventArgs e)
        {
            _listBox.Invalidate();
        }

        /// <summary>The entries of the list; a changed KryptonListItem repaints the list.</summary>
        public class ListItemCollection : IEnumerable
        {
            private readonly KryptonListBox _owner;

            internal ListItemCollection(KryptonListBox owner)
            {
                _owner = owner;
            }

            public int Count
            {
                get { return _owner._listBox.Items.Count; }
            }

            public object this[int index]
            {
                get { return _owner._listBox.Items[index]; }
            }

            public int Add(object item)
            {
                var listItem = item as KryptonListItem;
                if (listItem != null)
                {
                    listItem.Changed += _owner.ItemChanged;
                }
                return _owner._listBox.Items.Add(item);
            }

            public void Remove(object item)
            {
                var listItem = item as KryptonListItem;
                if (listItem != null)
                {
                    listItem.Changed -= _owner.ItemChanged;
                }
                _owner._listBox.Items.Remove(item);
            }

            public void Clear()
            {
                foreach (var item in _owner._listBox.Items)
                {
                    var listItem = item as KryptonListItem;
                    if (listItem != null)
                    {
                        listItem.Changed -= _owner.ItemChanged;
                    }
                }
                _owner._listBox.Items.Clear();
            }

            public IEnumerator GetEnumerator()
            {
                return _owner._listBox.Items.GetEnumerator();
            }
        }
    }

    /// <summary>A list of context menu entries.</summary>
    public class KryptonContextMenuCollection : Collection<KryptonContextMenuItemBase>
    {
        public void AddRange(KryptonContextMenuItemBase[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        internal void AddTo(ToolStripItemCollection target)
        {
            foreach (var item in this)
            {
                item.AddTo(target);
            }
        }
    }

    /// <summary>An entry of a context menu; it turns itself into tool strip items when shown.</summary>
    public abstract class KryptonContextMenuItemBase
    {
        internal abstract void AddTo(ToolStripItemCollection target);
    }

    /// <summary>A group of entries, shown as a run of items.</summary>
    public class KryptonContextMenuItems : KryptonContextMenuItemBase
    {
        public KryptonContextMenuItems()
        {
            Items = new KryptonContextMenuCollection();
        }

        public KryptonContextMenuItems(KryptonContextMenuItemBase[] children)
            : this()
        {
            Items.AddRange(children);
        }

        public KryptonContextMenuCollection Items { get; private set; }

        internal override void AddTo(ToolStripItemCollection target)
        {
            Items.AddTo(target);
        }
    }

    public class KryptonContextMenuSeparator : KryptonContextMenuItemBase
    {
        internal override void AddTo(ToolStripItemCollection target)
        {
            target.Add(new ToolStripSeparator());
        }
    }

    /// <summary>A menu entry; entries added to its Items make a submenu.</summary>
    public class KryptonContextMenuItem : KryptonContextMenuItemBase
    {
        public KryptonContextMenuItem(string text)
        {
            Text = text;
            Visible = true;
            Enabled = true;
            Items = new KryptonContextMenuCollection();
        }

        public event EventHandler Click;

        public string Text { get; set; }

        public object Tag { get; set; }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        public bool Checked { get; set; }

        public string ShortcutKeyDisplayString { get; set; }

        public KryptonContextMenuCollection Items { get; private set; }

        internal override void AddTo(ToolStripItemCollection target)
        {
            if (!Visible)
            {
                return;
            }
            var menuItem = new ToolStripMenuItem(Text)
            {
                Enabled = Enabled,
                Checked = Checked,
                ShortcutKeyDisplayString = ShortcutKeyDisplayString,
                Tag = Tag
            };
            Items.AddTo(menuItem.DropDownItems);
            menuItem.Click += (s, e) =>
            {
                if (Click != null)
                {
                    Click(this, EventArgs.Empty);
                }
            };
            target.Add(menuItem);
        }
    }

    /// <summary>A context menu: Show builds a ContextMenuStrip from Items and opens it at the mouse.</summary>
    public class KryptonContextMenu : Component
    {
        private ContextMenuStrip _strip;

        public KryptonContextMenu()
        {
            Items = new KryptonContextMenuCollection();
        }

        public KryptonContextMenuCollection Items { get; private set; }

        /// <summary>Shows the menu at the mouse position; the caller is not used for placement.</summary>
        public bool Show(object caller)
        {
            if (_strip != null)
            {
                _strip.Dispose();
            }
            _strip = new ContextMenuStrip();
            Items.AddTo(_strip.Items);
            if (_strip.Items.Count == 0)
            {
                return false;
            }
            _strip.Show(Control.MousePosition);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _strip != null)
            {
                _strip.Dispose();
                _strip = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Both overloads forward to the standard MessageBox, so the dialog is unthemed, unlike
    /// Krypton's, which shows its own themed window.
    /// </summary>
    public static class KryptonMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
