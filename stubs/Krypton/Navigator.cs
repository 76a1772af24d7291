// Stand-in for ComponentFactory.Krypton.Navigator (the tabbed page host): a KryptonNavigator
// shows its KryptonPages as tabs on a strip it paints itself, with the selected page below,
// and an optional close button / "Close" tab menu that asks to close the selected page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Navigator
{
    /// <summary>
    /// Krypton's NavigatorMode has many more modes than these two; this stub lays out only two
    /// cases, Panel with no strip and any other value with the painted strip.
    /// </summary>
    public enum NavigatorMode
    {
        /// <summary>A tab strip above the selected page.</summary>
        Tabs,

        /// <summary>Only the selected page, no tabs.</summary>
        Panel
    }

    /// <summary>
    /// Only one flag of Krypton's larger KryptonPageFlags set is defined here, so ClearFlags can be
    /// called with just that bit.
    /// </summary>
    [Flags]
    public enum KryptonPageFlags
    {
        DockingAllowDocked = 0x200
    }

    /// <summary>
    /// Krypton's ButtonDisplay also has ShowDisabled and Logic; this stub has only two values, and
    /// CanClose treats any value but Hide as showing the close button.
    /// </summary>
    public enum ButtonDisplay
    {
        ShowEnabled,
        Hide
    }

    /// <summary>Look of the tab strip; kept only.</summary>
    public class NavigatorBar
    {
        public TabBorderStyle TabBorderStyle { get; set; }

        public TabStyle TabStyle { get; set; }
    }

    /// <summary>The buttons of the tab strip.</summary>
    public class NavigatorButtons
    {
        private readonly KryptonNavigator _owner;
        private ButtonDisplay _closeButtonDisplay;

        internal NavigatorButtons(KryptonNavigator owner)
        {
            _owner = owner;
        }

        /// <summary>Hide removes the close button and the "Close" tab menu.</summary>
        public ButtonDisplay CloseButtonDisplay
        {
            get { return _closeButtonDisplay; }
            set
            {
                _closeButtonDisplay = value;
                _owner.TabStrip.Invalidate();
            }
        }
    }

    /// <summary>A page of a navigator: a panel whose Text is the tab text.</summary>
    public class KryptonPage : Panel, ISupportInitialize
    {
        public KryptonPage()
        {
            UniqueName = Guid.NewGuid().ToString("N");
            Flags = 65534;
        }

        public KryptonPage(string text)
            : this()
        {
            Text = text;
        }

        /// <summary>The name that identifies the page in a docking layout.</summary>
        public string UniqueName { get; set; }

        public int Flags { get; set; }

        public Size AutoHiddenSlideSize { get; set; }

        public bool LastVisibleSet { get; set; }

        /// <summary>
        /// Stored only: this stub shows no tooltips, while Krypton uses the page's tooltip texts
        /// when the mouse hovers over its tab.
        /// </summary>
        public string ToolTipTitle { get; set; }

        internal KryptonNavigator Navigator { get; set; }

        public void ClearFlags(KryptonPageFlags flags)
        {
            Flags &= ~(int)flags;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (Navigator != null)
            {
                Navigator.PageTextChanged(this);
            }
        }
    }

    /// <summary>The pages of a navigator, in tab order.</summary>
    public class KryptonPageCollection : IEnumerable<KryptonPage>
    {
        private readonly List<KryptonPage> _pages = new List<KryptonPage>();
        private readonly KryptonNavigator _owner;

        internal KryptonPageCollection(KryptonNavigator owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _pages.Count; }
        }

        public KryptonPage this[int index]
        {
            get { return _pages[index]; }
        }

        /// <summary>Adds a page at the end; a page held by another navigator moves here.</summary>
        public void Add(KryptonPage page)
        {
            if (_pages.Contains(page))
            {
                return;
            }
            if (page.Navigator != null)
            {
                page.Navigator.Pages.Remove(page);
            }
            _pages.Add(page);
            _owner.PageAdded(page);
        }

        public void AddRange(KryptonPage[] pages)
        {
            foreach (var page in pages)
            {
                Add(page);
            }
        }

        public bool Remove(KryptonPage page)
        {
            var index = _pages.IndexOf(page);
            if (index < 0)
            {
                return false;
            }
            _pages.RemoveAt(index);
            _owner.PageRemoved(page, index);
            return true;
        }

        public void Clear()
        {
            while (_pages.Count > 0)
            {
                Remove(_pages[_pages.Count - 1]);
            }
        }

        public bool Contains(KryptonPage page)
        {
            return _pages.Contains(page);
        }

        public int IndexOf(KryptonPage page)
        {
            return _pages.IndexOf(page);
        }

        public IEnumerator<KryptonPage> GetEnumerator()
        {
            return _pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A tabbed page host: a tab strip on top and the selected page filling the rest.</summary>
    public class KryptonNavigator : Control, ISupportInitialize
    {
        private readonly NavigatorTabStrip _strip;
        private KryptonPage _selectedPage;
        private NavigatorMode _navigatorMode;

        public KryptonNavigator()
        {
            Pages = new KryptonPageCollection(this);
            Bar = new NavigatorBar();
            Button = new NavigatorButtons(this);
            _strip = new NavigatorTabStrip(this);
            Controls.Add(_strip);
            Size = new Size(250, 150);
        }

        public event EventHandler SelectedPageChanged;

        public KryptonPageCollection Pages { get; private set; }

        public NavigatorBar Bar { get; private set; }

        public NavigatorButtons Button { get; private set; }

        /// <summary>
        /// Stored only: nothing in this stub reads it and pages keep the default Panel background,
        /// whereas Krypton uses it to style the page background.
        /// </summary>
        public PaletteBackStyle PageBackStyle { get; set; }

        public NavigatorMode NavigatorMode
        {
            get { return _navigatorMode; }
            set
            {
                _navigatorMode = value;
                PerformLayout();
            }
        }

        public KryptonPage SelectedPage
        {
            get { return _selectedPage; }
            set
            {
                if (value == _selectedPage || (value != null && !Pages.Contains(value)))
                {
                    return;
                }
                ShowPage(value);
            }
        }

        public int SelectedIndex
        {
            get { return _selectedPage == null ? -1 : Pages.IndexOf(_selectedPage); }
            set { SelectedPage = value >= 0 && value < Pages.Count ? Pages[value] : null; }
        }

        internal NavigatorTabStrip TabStrip
        {
            get { return _strip; }
        }

        /// <summary>Set by a docking manager: receives the user's requests to close a page.</summary>
        internal Action<KryptonPage> CloseHandler { get; set; }

        internal bool CanClose
        {
            get { return Button.CloseButtonDisplay != ButtonDisplay.Hide && _selectedPage != null; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>The user asks to close a page: the docking manager decides, otherwise the page goes.</summary>
        internal void RequestClose(KryptonPage page)
        {
            if (CloseHandler != null)
            {
                CloseHandler(page);
            }
            else
            {
                Pages.Remove(page);
            }
        }

        internal void PageAdded(KryptonPage page)
        {
            page.Navigator = this;
            page.Visible = false;
            page.Dock = DockStyle.None;
            Controls.Add(page);
            if (_selectedPage == null)
            {
                ShowPage(page);
            }
            else
            {
                PerformLayout();
                _strip.Invalidate();
            }
            OnPagesChanged();
        }

        internal void PageRemoved(KryptonPage page, int index)
        {
            page.Navigator = null;
            Controls.Remove(page);
            page.Visible = true;
            if (page == _selectedPage)
            {
                _selectedPage = null;
                ShowPage(Pages.Count == 0 ? null : Pages[Math.Min(index, Pages.Count - 1)]);
            }
            else
            {
                _strip.Invalidate();
            }
            OnPagesChanged();
        }

        internal void PageTextChanged(KryptonPage page)
        {
            _strip.Invalidate();
        }

        /// <summary>Called after a page was added or removed.</summary>
        internal virtual void OnPagesChanged()
        {
        }

        protected virtual void OnSelectedPageChanged(EventArgs e)
        {
            if (SelectedPageChanged != null)
            {
                SelectedPageChanged(this, e);
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var top = _navigatorMode == NavigatorMode.Panel ? 0 : _strip.PreferredHeight;
            _strip.Visible = top > 0;
            _strip.SetBounds(0, 0, Width, top);
            foreach (var page in Pages)
            {
                page.SetBounds(0, top, Width, Math.Max(0, Height - top));
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            _strip.Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            _strip.Invalidate();
        }

        private void ShowPage(KryptonPage page)
        {
            var old = _selectedPage;
            _selectedPage = page;
            PerformLayout();
            if (page != null)
            {
                page.Visible = true;
            }
            if (old != null && old != page && old.Navigator == this)
            {
                old.Visible = false;
            }
            _strip.Invalidate();
            OnSelectedPageChanged(EventArgs.Empty);
        }
    }

    /// <summary>The painted tab strip of a navigator.</summary>
    internal class NavigatorTabStrip : Control
    {
        private readonly KryptonNavigator _owner;
        private readonly List<Rectangle> _tabs = new List<Rectangle>();
        private Rectangle _closeBox;
        private ContextMenuStrip _tabMenu;

        public NavigatorTabStrip(KryptonNavigator owner)
        {
            _owner = owner;
            TabStop = false;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public int PreferredHeight
        {
            get { return Font.Height + 9; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(SystemColors.Control);
            ArrangeTabs();
            var bottom = Height - 1;
            g.DrawLine(SystemPens.ControlDark, 0, bottom, Width, bottom);
            for (var i = 0; i < _tabs.Count; i++)
            {
                var page = _owner.Pages[i];
                var r = _tabs[i];
                var selected = page == _owner.SelectedPage;
                g.FillRectangle(selected ? SystemBrushes.Window : SystemBrushes.ControlLight, r.X, r.Y, r.Width, selected ? r.Height + 1 : r.Height);
                g.DrawLine(SystemPens.ControlDark, r.X, r.Y, r.X, r.Bottom);
                g.DrawLine(SystemPens.ControlDark, r.X, r.Y, r.Right, r.Y);
                g.DrawLine(SystemPens.ControlDark, r.Right, r.Y, r.Right, r.Bottom);
                if (selected && _owner.ContainsFocus)
                {
                    g.FillRectangle(SystemBrushes.Highlight, r.X + 1, r.Y + 1, r.Width - 1, 2);
                }
                TextRenderer.DrawText(g, page.Text, Font, r, SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine
                    | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            if (!_closeBox.IsEmpty)
            {
                var c = new Rectangle(_closeBox.X + _closeBox.Width / 2 - 4, _closeBox.Y + _closeBox.Height / 2 - 4, 8, 8);
                using (var pen = new Pen(SystemColors.ControlText, 2))
                {
                    g.DrawLine(pen, c.Left, c.Top, c.Right, c.Bottom);
                    g.DrawLine(pen, c.Left, c.Bottom, c.Right, c.Top);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            ArrangeTabs();
            if (!_owner.ContainsFocus)
            {
                Focus();
            }
            if (_closeBox.Contains(e.Location))
            {
                if (e.Button == MouseButtons.Left && _owner.CanClose)
                {
                    _owner.RequestClose(_owner.SelectedPage);
                }
                return;
            }
            var index = _tabs.FindIndex(r => r.Contains(e.Location));
            if (index < 0)
            {
                return;
            }
            var page = _owner.Pages[index];
            _owner.SelectedPage = page;
            if (e.Button == MouseButtons.Right && _owner.CanClose)
            {
                ShowTabMenu(page, e.Location);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _tabMenu != null)
            {
                _tabMenu.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ShowTabMenu(KryptonPage page, Point location)
        {
            if (_tabMenu != null)
            {
                _tabMenu.Dispose();
            }
            _tabMenu = new ContextMenuStrip();
            _tabMenu.Items.Add("Close", null, (s, e) => _owner.RequestClose(page));
            _tabMenu.Show(this, location);
        }

        /// <summary>Works out the tab rectangles: natural widths, shrunk evenly when they do not fit.</summary>
        private void ArrangeTabs()
        {
            _tabs.Clear();
            var count = _owner.Pages.Count;
            var boxSize = Height - 4;
            _closeBox = _owner.CanClose ? new Rectangle(Width - boxSize - 2, 2, boxSize, boxSize) : Rectangle.Empty;
            var available = (_closeBox.IsEmpty ? Width : _closeBox.X) - 4;
            var widths = new int[count];
            var total = 0;
            for (var i = 0; i < count; i++)
            {
                var text = _owner.Pages[i].Text;
                widths[i] = Math.Max(40, TextRenderer.MeasureText(string.IsNullOrEmpty(text) ? " " : text, Font).Width + 16);
                total += widths[i];
            }
            var x = 2;
            for (var i = 0; i < count; i++)
            {
                var width = total > available ? Math.Max(24, available / count) : widths[i];
                _tabs.Add(new Rectangle(x, 2, width, Height - 3));
                x += width;
            }
        }
    }
}
