// Stand-in for ComponentFactory.Krypton.Docking (the docking manager): dockspaces are
// KryptonSpace workspaces docked to an edge of the managed control with a splitter beside them,
// floating windows are plain forms holding a KryptonSpace, the centre is a managed navigator,
// and the whole layout saves to and loads from XML.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Workspace;

namespace ComponentFactory.Krypton.Docking
{
    public enum DockingEdge
    {
        Top,
        Bottom,
        Left,
        Right
    }

    /// <summary>
    /// This stub's args carry only the page's name, unlike Krypton's, which also carry a
    /// CloseRequest action that the handler may change and that the manager then carries out.
    /// </summary>
    public class CloseRequestEventArgs : EventArgs
    {
        public CloseRequestEventArgs(string uniqueName)
        {
            UniqueName = uniqueName;
        }

        /// <summary>The UniqueName of the page the user asks to close.</summary>
        public string UniqueName { get; private set; }
    }

    public class DockspaceEventArgs : EventArgs
    {
        public DockspaceEventArgs(KryptonSpace dockspaceControl)
        {
            DockspaceControl = dockspaceControl;
        }

        public KryptonSpace DockspaceControl { get; private set; }
    }

    public class FloatspaceEventArgs : EventArgs
    {
        public FloatspaceEventArgs(KryptonSpace floatspaceControl)
        {
            FloatspaceControl = floatspaceControl;
        }

        public KryptonSpace FloatspaceControl { get; private set; }
    }

    public class DockspaceCellEventArgs : EventArgs
    {
        public DockspaceCellEventArgs(KryptonWorkspaceCell cellControl)
        {
            CellControl = cellControl;
        }

        public KryptonWorkspaceCell CellControl { get; private set; }
    }

    public class RecreateLoadingPageEventArgs : EventArgs
    {
        public RecreateLoadingPageEventArgs(string uniqueName)
        {
            UniqueName = uniqueName;
        }

        public string UniqueName { get; private set; }

        /// <summary>The page to put in the loaded layout; left null, the page is skipped.</summary>
        public KryptonPage Page { get; set; }
    }

    /// <summary>A workspace used as a dockspace or floating space; it reports which cell has the focus.</summary>
    public class KryptonSpace : KryptonWorkspace
    {
        private Size _requestedSize;

        public event EventHandler<WorkspaceCellEventArgs> CellGainsFocus;

        /// <summary>
        /// Mono's window of a hidden docked control reports back the size it had before a size
        /// was given, so the size given last is applied again when the space is shown.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if ((specified & BoundsSpecified.Size) != 0)
            {
                _requestedSize = new Size(width, height);
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>The size given last, which a hidden space keeps for when it is shown.</summary>
        internal Size RequestedSize
        {
            get { return _requestedSize; }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible || _requestedSize.IsEmpty) return;
            if (Dock == DockStyle.Left || Dock == DockStyle.Right)
            {
                Width = _requestedSize.Width;
            }
            else if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                Height = _requestedSize.Height;
            }
        }

        public event EventHandler<WorkspaceCellEventArgs> CellLosesFocus;

        protected override void OnCellAdded(KryptonWorkspaceCell cell)
        {
            cell.Enter += CellEnter;
            cell.Leave += CellLeave;
            base.OnCellAdded(cell);
        }

        protected override void OnCellRemoved(KryptonWorkspaceCell cell)
        {
            cell.Enter -= CellEnter;
            cell.Leave -= CellLeave;
            base.OnCellRemoved(cell);
        }

        private void CellEnter(object sender, EventArgs e)
        {
            if (CellGainsFocus != null)
            {
                CellGainsFocus(this, new WorkspaceCellEventArgs((KryptonWorkspaceCell)sender));
            }
        }

        private void CellLeave(object sender, EventArgs e)
        {
            if (CellLosesFocus != null)
            {
                CellLosesFocus(this, new WorkspaceCellEventArgs((KryptonWorkspaceCell)sender));
            }
        }
    }

    /// <summary>The navigator that holds the pages of the centre area.</summary>
    public class KryptonDockableNavigator : KryptonNavigator
    {
    }

    /// <summary>A node of the docking manager's element tree, found by index or by name.</summary>
    public class DockingElement
    {
        private readonly List<DockingElement> _children = new List<DockingElement>();

        internal DockingElement(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public DockingElement this[int index]
        {
            get { return _children[index]; }
        }

        public DockingElement this[string name]
        {
            get { return _children.FirstOrDefault(c => c.Name == name); }
        }

        internal List<DockingElement> Children
        {
            get { return _children; }
        }
    }

    /// <summary>The element of the managed navigator (the centre area).</summary>
    public class KryptonDockingNavigator : DockingElement
    {
        internal KryptonDockingNavigator(KryptonDockableNavigator navigator)
            : base("Navigator")
        {
            Navigator = navigator;
        }

        internal KryptonDockableNavigator Navigator { get; private set; }

        public void Append(KryptonPage page)
        {
            Navigator.Pages.Add(page);
        }

        public void SelectPage(string uniqueName)
        {
            var page = Navigator.Pages.FirstOrDefault(p => p.UniqueName == uniqueName);
            if (page != null)
            {
                Navigator.SelectedPage = page;
            }
        }
    }

    /// <summary>The managed control; its children are the edges "Top", "Bottom", "Left", "Right", each with a "Docked" child.</summary>
    internal class DockingControlElement : DockingElement
    {
        public DockingControlElement(string name, Control control)
            : base(name)
        {
            Control = control;
            foreach (DockingEdge edge in Enum.GetValues(typeof(DockingEdge)))
            {
                var edgeElement = new DockingElement(edge.ToString());
                edgeElement.Children.Add(new DockingElement("Docked"));
                Children.Add(edgeElement);
            }
        }

        public Control Control { get; private set; }

        public DockingElement Docked(DockingEdge edge)
        {
            return this[edge.ToString()]["Docked"];
        }
    }

    /// <summary>A dockspace: a KryptonSpace docked to an edge of the managed control.</summary>
    public class KryptonDockingDockspace : DockingElement
    {
        internal KryptonDockingDockspace(DockingControlElement owner, DockingEdge edge)
            : base(Guid.NewGuid().ToString("N"))
        {
            Owner = owner;
            Edge = edge;
            var dock = edge == DockingEdge.Top ? DockStyle.Top : edge == DockingEdge.Bottom ? DockStyle.Bottom
                : edge == DockingEdge.Left ? DockStyle.Left : DockStyle.Right;
            DockspaceControl = new KryptonSpace { Dock = dock, Size = new Size(200, 150), Visible = false };
            Splitter = new DockSplitter(DockspaceControl) { Visible = false };
        }

        public KryptonSpace DockspaceControl { get; private set; }

        internal DockingControlElement Owner { get; private set; }

        internal DockingEdge Edge { get; private set; }

        internal DockSplitter Splitter { get; private set; }

        /// <summary>The size across the edge: the width of a left or right dockspace, else the height.</summary>
        internal int Extent
        {
            get { return IsVertical ? DockspaceControl.RequestedSize.Width : DockspaceControl.RequestedSize.Height; }
            set
            {
                if (IsVertical)
                {
                    DockspaceControl.Width = value;
                }
                else
                {
                    DockspaceControl.Height = value;
                }
            }
        }

        private bool IsVertical
        {
            get { return Edge == DockingEdge.Left || Edge == DockingEdge.Right; }
        }

        /// <summary>A dockspace with no page to show is hidden, with its splitter.</summary>
        internal void UpdateShown()
        {
            var shown = DockspaceControl.HasPages;
            DockspaceControl.Visible = shown;
            Splitter.Visible = shown;
        }
    }

    /// <summary>The floating element: floating windows are owned by its form.</summary>
    internal class DockingFloatingElement : DockingElement
    {
        public DockingFloatingElement(string name, Form owner)
            : base(name)
        {
            Owner = owner;
        }

        public Form Owner { get; private set; }
    }

    /// <summary>A floating window: a plain form holding a KryptonSpace.</summary>
    public class DockingFloatingWindow : DockingElement
    {
        internal DockingFloatingWindow(Form form, KryptonSpace space)
            : base(Guid.NewGuid().ToString("N"))
        {
            FloatingWindow = form;
            Space = space;
        }

        public Form FloatingWindow { get; private set; }

        internal KryptonSpace Space { get; private set; }

        /// <summary>Set when the manager closes the window itself, so the close is not a user request.</summary>
        internal bool Closing { get; set; }
    }

    /// <summary>The bar between a dockspace and the fill area; dragging it resizes the dockspace.</summary>
    internal class DockSplitter : Control
    {
        private readonly Control _target;
        private bool _dragging;
        private Point _start;
        private Size _startSize;

        public DockSplitter(Control target)
        {
            _target = target;
            Dock = target.Dock;
            Size = new Size(5, 5);
            Cursor = Dock == DockStyle.Left || Dock == DockStyle.Right ? Cursors.VSplit : Cursors.HSplit;
            TabStop = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                _dragging = true;
                _start = MousePosition;
                _startSize = _target.Size;
                Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!_dragging || Parent == null)
            {
                return;
            }
            var dx = MousePosition.X - _start.X;
            var dy = MousePosition.Y - _start.Y;
            switch (Dock)
            {
                case DockStyle.Left:
                    _target.Width = Clamp(_startSize.Width + dx, Parent.ClientSize.Width);
                    break;
                case DockStyle.Right:
                    _target.Width = Clamp(_startSize.Width - dx, Parent.ClientSize.Width);
                    break;
                case DockStyle.Top:
                    _target.Height = Clamp(_startSize.Height + dy, Parent.ClientSize.Height);
                    break;
                default:
                    _target.Height = Clamp(_startSize.Height - dy, Parent.ClientSize.Height);
                    break;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = false;
            Capture = false;
        }

        private static int Clamp(int size, int parentSize)
        {
            return Math.Max(30, Math.Min(size, parentSize - 60));
        }
    }

    /// <summary>
    /// Keeps the docking layout: the managed navigator (index 0), the managed control with its
    /// edges and dockspaces (index 1) and the floating windows (index 2), in the order they were
    /// managed. It never closes a page on its own: a user's request to close raises
    /// PageCloseRequest, and the program answers with CloseRequest.
    /// </summary>
    public class KryptonDockingManager : Component
    {
        private readonly List<DockingElement> _elements = new List<DockingElement>();
        private readonly List<KryptonDockingDockspace> _dockspaces = new List<KryptonDockingDockspace>();
        private KryptonDockingNavigator _navigator;

        public event EventHandler<CloseRequestEventArgs> PageCloseRequest;

        public event EventHandler<DockspaceEventArgs> DockspaceAdding;

        public event EventHandler<DockspaceEventArgs> DockspaceRemoved;

        public event EventHandler<FloatspaceEventArgs> FloatspaceAdding;

        public event EventHandler<FloatspaceEventArgs> FloatspaceRemoved;

        public event EventHandler<DockspaceCellEventArgs> DockspaceCellAdding;

        public event EventHandler<DockspaceCellEventArgs> DockspaceCellRemoved;

        public event EventHandler<RecreateLoadingPageEventArgs> RecreateLoadingPage;

        public DockingElement this[int index]
        {
            get { return _elements[index]; }
        }

        /// <summary>Every cell in the dockspaces and floating windows.</summary>
        public IEnumerable<KryptonWorkspaceCell> Cells
        {
            get
            {
                var spaces = _dockspaces.Select(d => d.DockspaceControl).Concat(FloatingWindows.Select(w => w.Space));
                return spaces.SelectMany(s => s.Root.Children).ToList();
            }
        }

        private IEnumerable<DockingFloatingWindow> FloatingWindows
        {
            get { return _elements.OfType<DockingFloatingElement>().SelectMany(f => f.Children.Cast<DockingFloatingWindow>()).ToList(); }
        }

        public KryptonDockingNavigator ManageNavigator(KryptonDockableNavigator navigator)
        {
            _navigator = new KryptonDockingNavigator(navigator);
            navigator.CloseHandler = OnPageCloseRequest;
            _elements.Add(_navigator);
            return _navigator;
        }

        /// <summary>Manages a control whose edges take dockspaces; its own content stays in the fill area.</summary>
        public void ManageControl(string name, Control control, KryptonDockingNavigator navigator)
        {
            _elements.Add(new DockingControlElement(name, control));
        }

        /// <summary>Floating windows will be owned by the given form.</summary>
        public void ManageFloating(string name, Form owner)
        {
            _elements.Add(new DockingFloatingElement(name, owner));
        }

        /// <summary>Adds a dockspace at an edge of the managed control named by path, with one cell holding the pages.</summary>
        public KryptonDockingDockspace AddDockspace(string path, DockingEdge edge, KryptonPage[] pages)
        {
            var dockspace = CreateDockspace(Find<DockingControlElement>(path), edge);
            var cell = new KryptonWorkspaceCell();
            dockspace.DockspaceControl.Root.Children.Add(cell);
            cell.Pages.AddRange(pages);
            return dockspace;
        }

        public DockingFloatingWindow AddFloatingWindow(string path, KryptonPage[] pages, Point location)
        {
            var size = pages.Length == 0 ? new Size(300, 200) : pages[0].Size;
            return AddFloatingWindow(path, pages, location, new Size(size.Width + 2, size.Height + 24));
        }

        /// <summary>Opens a floating window, owned by the form of the floating element named by path, holding the pages.</summary>
        public DockingFloatingWindow AddFloatingWindow(string path, KryptonPage[] pages, Point location, Size clientSize)
        {
            var cell = new KryptonWorkspaceCell();
            cell.Pages.AddRange(pages);
            return CreateFloatingWindow(Find<DockingFloatingElement>(path), location, clientSize, new[] { cell });
        }

        /// <summary>Removes the pages with these names wherever they are; an emptied floating window closes.</summary>
        public void CloseRequest(IEnumerable<string> uniqueNames)
        {
            foreach (var name in uniqueNames.ToList())
            {
                foreach (var page in AllPages().Where(p => p.UniqueName == name).ToList())
                {
                    page.Navigator.Pages.Remove(page);
                }
            }
        }

        /// <summary>Writes the navigator's pages, the dockspaces (in the order they were added) and the floating windows.</summary>
        public void SaveConfigToXml(XmlWriter writer)
        {
            writer.WriteStartElement("DockingLayout");
            if (_navigator != null)
            {
                writer.WriteStartElement("Navigator");
                WritePages(writer, _navigator.Navigator);
                writer.WriteEndElement();
            }
            foreach (var dockspace in _dockspaces)
            {
                writer.WriteStartElement("Dockspace");
                writer.WriteAttributeString("control", dockspace.Owner.Name);
                writer.WriteAttributeString("edge", dockspace.Edge.ToString());
                writer.WriteAttributeString("size", Format(dockspace.Extent));
                writer.WriteAttributeString("orientation", dockspace.DockspaceControl.Root.Orientation.ToString());
                WriteCells(writer, dockspace.DockspaceControl);
                writer.WriteEndElement();
            }
            foreach (var floating in _elements.OfType<DockingFloatingElement>())
            {
                foreach (DockingFloatingWindow window in floating.Children)
                {
                    var form = window.FloatingWindow;
                    writer.WriteStartElement("FloatingWindow");
                    writer.WriteAttributeString("floating", floating.Name);
                    writer.WriteAttributeString("x", Format(form.Location.X));
                    writer.WriteAttributeString("y", Format(form.Location.Y));
                    writer.WriteAttributeString("width", Format(form.ClientSize.Width));
                    writer.WriteAttributeString("height", Format(form.ClientSize.Height));
                    writer.WriteAttributeString("orientation", window.Space.Root.Orientation.ToString());
                    WriteCells(writer, window.Space);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Replaces the current layout with one written by SaveConfigToXml; the reader is on its root
        /// element. Each saved page is asked for through RecreateLoadingPage; a page left null is skipped.
        /// </summary>
        public void LoadConfigFromXml(XmlReader reader)
        {
            reader.MoveToContent();
            var root = (XmlElement)new XmlDocument().ReadNode(reader);
            ClearLayout();
            foreach (var node in root.ChildNodes.OfType<XmlElement>())
            {
                if (node.Name == "Navigator" && _navigator != null)
                {
                    ReadPages(node, _navigator.Navigator);
                }
                else if (node.Name == "Dockspace")
                {
                    var owner = FindByName<DockingControlElement>(node.GetAttribute("control"));
                    var dockspace = CreateDockspace(owner, (DockingEdge)Enum.Parse(typeof(DockingEdge), node.GetAttribute("edge")));
                    dockspace.Extent = ParseInt(node.GetAttribute("size"));
                    ReadCells(node, dockspace.DockspaceControl);
                }
                else if (node.Name == "FloatingWindow")
                {
                    var cells = node.ChildNodes.OfType<XmlElement>().Select(ReadCell).Where(c => c.Pages.Count > 0).ToList();
                    if (cells.Count == 0)
                    {
                        continue;
                    }
                    var location = new Point(ParseInt(node.GetAttribute("x")), ParseInt(node.GetAttribute("y")));
                    var size = new Size(ParseInt(node.GetAttribute("width")), ParseInt(node.GetAttribute("height")));
                    var window = CreateFloatingWindow(FindByName<DockingFloatingElement>(node.GetAttribute("floating")), location, size, cells);
                    window.Space.Root.Orientation = ParseOrientation(node.GetAttribute("orientation"));
                }
            }
        }

        protected virtual void OnPageCloseRequest(KryptonPage page)
        {
            if (PageCloseRequest != null)
            {
                PageCloseRequest(this, new CloseRequestEventArgs(page.UniqueName));
            }
        }

        private IEnumerable<KryptonPage> AllPages()
        {
            IEnumerable<KryptonNavigator> navigators = Cells;
            if (_navigator != null)
            {
                navigators = new KryptonNavigator[] { _navigator.Navigator }.Concat(navigators);
            }
            return navigators.SelectMany(n => n.Pages);
        }

        private T Find<T>(string path) where T : DockingElement
        {
            DockingElement element = null;
            foreach (var name in path.Split(','))
            {
                element = element == null ? _elements.FirstOrDefault(e => e.Name == name.Trim()) : element[name.Trim()];
                if (element == null)
                {
                    break;
                }
            }
            var found = element as T;
            if (found == null)
            {
                throw new ArgumentException("No docking element of the right kind at path '" + path + "'.", "path");
            }
            return found;
        }

        private T FindByName<T>(string name) where T : DockingElement
        {
            var all = _elements.OfType<T>().ToList();
            return all.FirstOrDefault(e => e.Name == name) ?? all.First();
        }

        private KryptonDockingDockspace CreateDockspace(DockingControlElement owner, DockingEdge edge)
        {
            var dockspace = new KryptonDockingDockspace(owner, edge);
            var space = dockspace.DockspaceControl;
            space.CellAdded += DockspaceCellAdded;
            space.CellRemoved += DockspaceCellTakenOut;
            space.ContentChanged += (s, e) => dockspace.UpdateShown();
            owner.Docked(edge).Children.Add(dockspace);
            _dockspaces.Add(dockspace);
            if (DockspaceAdding != null)
            {
                DockspaceAdding(this, new DockspaceEventArgs(space));
            }
            // A later dockspace is added after the earlier ones, so it docks outside them.
            owner.Control.Controls.Add(dockspace.Splitter);
            owner.Control.Controls.Add(space);
            return dockspace;
        }

        private void RemoveDockspace(KryptonDockingDockspace dockspace)
        {
            var space = dockspace.DockspaceControl;
            var cells = space.Root.Children.ToList();
            foreach (var cell in cells)
            {
                cell.Pages.Clear();
            }
            space.Root.Children.Clear();
            dockspace.Owner.Control.Controls.Remove(space);
            dockspace.Owner.Control.Controls.Remove(dockspace.Splitter);
            dockspace.Owner.Docked(dockspace.Edge).Children.Remove(dockspace);
            _dockspaces.Remove(dockspace);
            if (DockspaceRemoved != null)
            {
                DockspaceRemoved(this, new DockspaceEventArgs(space));
            }
            foreach (var cell in cells)
            {
                cell.Dispose();
            }
            space.Dispose();
            dockspace.Splitter.Dispose();
        }

        private void DockspaceCellAdded(object sender, WorkspaceCellEventArgs e)
        {
            e.Cell.CloseHandler = OnPageCloseRequest;
            if (DockspaceCellAdding != null)
            {
                DockspaceCellAdding(this, new DockspaceCellEventArgs(e.Cell));
            }
        }

        private void DockspaceCellTakenOut(object sender, WorkspaceCellEventArgs e)
        {
            e.Cell.CloseHandler = null;
            if (DockspaceCellRemoved != null)
            {
                DockspaceCellRemoved(this, new DockspaceCellEventArgs(e.Cell));
            }
        }

        private DockingFloatingWindow CreateFloatingWindow(DockingFloatingElement owner, Point location, Size clientSize, IEnumerable<KryptonWorkspaceCell> cells)
        {
            var form = new Form
            {
                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                StartPosition = FormStartPosition.Manual,
                ShowInTaskbar = false,
                Location = location,
                ClientSize = clientSize
            };
            var space = new KryptonSpace { Dock = DockStyle.Fill };
            var window = new DockingFloatingWindow(form, space);
            space.CellAdded += (s, e) =>
            {
                e.Cell.CloseHandler = OnPageCloseRequest;
                e.Cell.SelectedPageChanged += (cs, ce) => UpdateTitle(window);
            };
            space.ContentChanged += (s, e) => FloatingContentChanged(window);
            foreach (var cell in cells)
            {
                space.Root.Children.Add(cell);
            }
            form.Controls.Add(space);
            UpdateTitle(window);
            owner.Children.Add(window);
            form.FormClosing += (s, e) =>
            {
                // The user closing the window asks to close its pages; the program decides.
                if (!window.Closing && e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    foreach (var page in space.Root.Children.SelectMany(c => c.Pages).ToList())
                    {
                        OnPageCloseRequest(page);
                    }
                }
            };
            form.FormClosed += (s, e) =>
            {
                owner.Children.Remove(window);
                if (FloatspaceRemoved != null)
                {
                    FloatspaceRemoved(this, new FloatspaceEventArgs(space));
                }
            };
            if (FloatspaceAdding != null)
            {
                FloatspaceAdding(this, new FloatspaceEventArgs(space));
            }
            form.Show(owner.Owner);
            return window;
        }

        private void FloatingContentChanged(DockingFloatingWindow window)
        {
            if (window.Closing || window.Space.HasPages)
            {
                UpdateTitle(window);
                return;
            }
            // Emptied: leave the layout now, close once the current event has finished.
            window.Closing = true;
            var form = window.FloatingWindow;
            if (form.IsHandleCreated)
            {
                form.BeginInvoke((Action)form.Close);
            }
            else
            {
                form.Close();
            }
            foreach (var floating in _elements.OfType<DockingFloatingElement>())
            {
                floating.Children.Remove(window);
            }
        }

        private static void UpdateTitle(DockingFloatingWindow window)
        {
            var page = window.Space.Root.Children.Select(c => c.SelectedPage).FirstOrDefault(p => p != null);
            window.FloatingWindow.Text = page == null ? "" : page.Text;
        }

        private void ClearLayout()
        {
            if (_navigator != null)
            {
                _navigator.Navigator.Pages.Clear();
            }
            foreach (var dockspace in _dockspaces.ToList())
            {
                RemoveDockspace(dockspace);
            }
            foreach (var window in FloatingWindows)
            {
                window.Closing = true;
                foreach (var cell in window.Space.Root.Children)
                {
                    cell.Pages.Clear();
                }
                window.FloatingWindow.Close();
            }
        }

        private KryptonPage Recreate(string uniqueName)
        {
            var e = new RecreateLoadingPageEventArgs(uniqueName);
            if (RecreateLoadingPage != null)
            {
                RecreateLoadingPage(this, e);
            }
            return e.Page;
        }

        private static void WriteCells(XmlWriter writer, KryptonWorkspace space)
        {
            foreach (var cell in space.Root.Children)
            {
                writer.WriteStartElement("Cell");
                writer.WriteAttributeString("name", cell.UniqueName);
                writer.WriteAttributeString("widthStar", cell.WidthStar.ToString("R", CultureInfo.InvariantCulture));
                writer.WriteAttributeString("heightStar", cell.HeightStar.ToString("R", CultureInfo.InvariantCulture));
                WritePages(writer, cell);
                writer.WriteEndElement();
            }
        }

        private static void WritePages(XmlWriter writer, KryptonNavigator navigator)
        {
            if (navigator.SelectedPage != null)
            {
                writer.WriteAttributeString("selected", navigator.SelectedPage.UniqueName);
            }
            foreach (var page in navigator.Pages)
            {
                writer.WriteStartElement("Page");
                writer.WriteAttributeString("name", page.UniqueName);
                writer.WriteEndElement();
            }
        }

        private void ReadCells(XmlElement node, KryptonSpace space)
        {
            space.Root.Orientation = ParseOrientation(node.GetAttribute("orientation"));
            foreach (var cellNode in node.ChildNodes.OfType<XmlElement>())
            {
                // The cell goes in first, so those watching its pages see them arrive.
                var cell = NewCell(cellNode);
                space.Root.Children.Add(cell);
                ReadPages(cellNode, cell);
            }
        }

        private KryptonWorkspaceCell ReadCell(XmlElement node)
        {
            var cell = NewCell(node);
            ReadPages(node, cell);
            return cell;
        }

        private static KryptonWorkspaceCell NewCell(XmlElement node)
        {
            return new KryptonWorkspaceCell
            {
                UniqueName = node.GetAttribute("name"),
                WidthStar = KryptonWorkspaceCell.ParseStar(node.GetAttribute("widthStar")),
                HeightStar = KryptonWorkspaceCell.ParseStar(node.GetAttribute("heightStar"))
            };
        }

        private void ReadPages(XmlElement node, KryptonNavigator navigator)
        {
            foreach (var pageNode in node.ChildNodes.OfType<XmlElement>().Where(n => n.Name == "Page"))
            {
                var page = Recreate(pageNode.GetAttribute("name"));
                if (page != null)
                {
                    navigator.Pages.Add(page);
                }
            }
            var selected = navigator.Pages.FirstOrDefault(p => p.UniqueName == node.GetAttribute("selected"));
            if (selected != null)
            {
                navigator.SelectedPage = selected;
            }
        }

        private static Orientation ParseOrientation(string text)
        {
            return text == Orientation.Vertical.ToString() ? Orientation.Vertical : Orientation.Horizontal;
        }

        private static string Format(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static int ParseInt(string text)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }
}
