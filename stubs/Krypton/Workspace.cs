// Stand-in for ComponentFactory.Krypton.Workspace (the splitter layout of tabbed cells): a
// KryptonWorkspace lays the cells of its Root sequence side by side or stacked, sized by their
// star weights, with draggable gaps between them; a cell without pages is not shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;

namespace ComponentFactory.Krypton.Workspace
{
    public class WorkspaceCellEventArgs : EventArgs
    {
        public WorkspaceCellEventArgs(KryptonWorkspaceCell cell)
        {
            Cell = cell;
        }

        public KryptonWorkspaceCell Cell { get; private set; }
    }

    /// <summary>A navigator that lives in a workspace; its star size "w*,h*" weighs its share of the space.</summary>
    public class KryptonWorkspaceCell : KryptonNavigator
    {
        public KryptonWorkspaceCell()
            : this("1*,1*")
        {
        }

        public KryptonWorkspaceCell(string starSize)
        {
            UniqueName = Guid.NewGuid().ToString("N");
            var parts = (starSize ?? "").Split(',');
            WidthStar = ParseStar(parts[0]);
            HeightStar = ParseStar(parts.Length > 1 ? parts[1] : parts[0]);
        }

        public string UniqueName { get; set; }

        internal double WidthStar { get; set; }

        internal double HeightStar { get; set; }

        internal KryptonWorkspace Workspace { get; set; }

        internal override void OnPagesChanged()
        {
            if (Workspace != null)
            {
                Workspace.CellContentChanged();
            }
        }

        internal static double ParseStar(string text)
        {
            double value;
            var ok = double.TryParse(text.Trim().TrimEnd('*'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return ok && value > 0 ? value : 1;
        }
    }

    /// <summary>The cells of a workspace, in layout order.</summary>
    public class KryptonWorkspaceSequence
    {
        private readonly KryptonWorkspace _owner;
        private Orientation _orientation = Orientation.Horizontal;

        internal KryptonWorkspaceSequence(KryptonWorkspace owner)
        {
            _owner = owner;
            Children = new KryptonWorkspaceCellCollection(owner);
        }

        /// <summary>Horizontal puts the cells side by side, Vertical stacks them.</summary>
        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                _owner.PerformLayout();
            }
        }

        public KryptonWorkspaceCellCollection Children { get; private set; }
    }

    public class KryptonWorkspaceCellCollection : IEnumerable<KryptonWorkspaceCell>
    {
        private readonly List<KryptonWorkspaceCell> _cells = new List<KryptonWorkspaceCell>();
        private readonly KryptonWorkspace _owner;

        internal KryptonWorkspaceCellCollection(KryptonWorkspace owner)
        {
            _owner = owner;
        }

        public void Add(KryptonWorkspaceCell cell)
        {
            if (cell.Workspace != null)
            {
                cell.Workspace.Root.Children.Remove(cell);
            }
            _cells.Add(cell);
            _owner.CellInserted(cell);
        }

        public bool Remove(KryptonWorkspaceCell cell)
        {
            if (!_cells.Remove(cell))
            {
                return false;
            }
            _owner.CellTakenOut(cell);
            return true;
        }

        public void Clear()
        {
            while (_cells.Count > 0)
            {
                Remove(_cells[_cells.Count - 1]);
            }
        }

        public IEnumerator<KryptonWorkspaceCell> GetEnumerator()
        {
            return _cells.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Lays out the cells of Root with a splitter gap between neighbours.</summary>
    public class KryptonWorkspace : Control
    {
        private const int SplitterSize = 5;
        private const int MinimumCellSize = 24;
        private readonly List<KryptonWorkspaceCell> _shown = new List<KryptonWorkspaceCell>();
        private readonly List<Rectangle> _splitters = new List<Rectangle>();
        private int _dragIndex = -1;
        private int _dragStart;
        private int _dragSizeA;
        private int _dragSizeB;

        public KryptonWorkspace()
        {
            Root = new KryptonWorkspaceSequence(this);
            Size = new Size(200, 200);
        }

        public KryptonWorkspaceSequence Root { get; private set; }

        internal event EventHandler<WorkspaceCellEventArgs> CellAdded;

        internal event EventHandler<WorkspaceCellEventArgs> CellRemoved;

        /// <summary>Raised when a cell comes or goes or a cell's pages change.</summary>
        internal event EventHandler ContentChanged;

        internal bool HasPages
        {
            get { return Root.Children.Any(c => c.Pages.Count > 0); }
        }

        internal void CellInserted(KryptonWorkspaceCell cell)
        {
            cell.Workspace = this;
            Controls.Add(cell);
            OnCellAdded(cell);
            CellContentChanged();
        }

        internal void CellTakenOut(KryptonWorkspaceCell cell)
        {
            cell.Workspace = null;
            Controls.Remove(cell);
            cell.Visible = true;
            OnCellRemoved(cell);
            CellContentChanged();
        }

        internal void CellContentChanged()
        {
            foreach (var cell in Root.Children)
            {
                cell.Visible = cell.Pages.Count > 0;
            }
            PerformLayout();
            if (ContentChanged != null)
            {
                ContentChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnCellAdded(KryptonWorkspaceCell cell)
        {
            if (CellAdded != null)
            {
                CellAdded(this, new WorkspaceCellEventArgs(cell));
            }
        }

        protected virtual void OnCellRemoved(KryptonWorkspaceCell cell)
        {
            if (CellRemoved != null)
            {
                CellRemoved(this, new WorkspaceCellEventArgs(cell));
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            _shown.Clear();
            _shown.AddRange(Root.Children.Where(c => c.Pages.Count > 0));
            _splitters.Clear();
            var horizontal = Root.Orientation == Orientation.Horizontal;
            var total = horizontal ? ClientSize.Width : ClientSize.Height;
            var free = Math.Max(0, total - SplitterSize * (_shown.Count - 1));
            var stars = _shown.Sum(c => Star(c));
            var position = 0;
            for (var i = 0; i < _shown.Count; i++)
            {
                var cell = _shown[i];
                var size = i == _shown.Count - 1 ? total - position : (int)Math.Round(free * Star(cell) / stars);
                size = Math.Max(0, size);
                if (horizontal)
                {
                    cell.SetBounds(position, 0, size, ClientSize.Height);
                }
                else
                {
                    cell.SetBounds(0, position, ClientSize.Width, size);
                }
                position += size;
                if (i < _shown.Count - 1)
                {
                    _splitters.Add(horizontal
                        ? new Rectangle(position, 0, SplitterSize, ClientSize.Height)
                        : new Rectangle(0, position, ClientSize.Width, SplitterSize));
                    position += SplitterSize;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var index = _splitters.FindIndex(r => r.Contains(e.Location));
            if (index < 0 || e.Button != MouseButtons.Left)
            {
                return;
            }
            var horizontal = Root.Orientation == Orientation.Horizontal;
            _dragIndex = index;
            _dragStart = horizontal ? e.X : e.Y;
            _dragSizeA = horizontal ? _shown[index].Width : _shown[index].Height;
            _dragSizeB = horizontal ? _shown[index + 1].Width : _shown[index + 1].Height;
            Capture = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var horizontal = Root.Orientation == Orientation.Horizontal;
            if (_dragIndex < 0)
            {
                var over = _splitters.Any(r => r.Contains(e.Location));
                Cursor = over ? (horizontal ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
                return;
            }
            if (_dragIndex + 1 >= _shown.Count)
            {
                return;
            }
            var both = _dragSizeA + _dragSizeB;
            var sizeA = (horizontal ? e.X : e.Y) - _dragStart + _dragSizeA;
            sizeA = Math.Max(Math.Min(MinimumCellSize, both / 2), Math.Min(both - Math.Min(MinimumCellSize, both / 2), sizeA));
            var a = _shown[_dragIndex];
            var b = _shown[_dragIndex + 1];
            var stars = Star(a) + Star(b);
            SetStar(a, stars * sizeA / Math.Max(1, both), horizontal);
            SetStar(b, stars - Star(a), horizontal);
            PerformLayout();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragIndex = -1;
            Capture = false;
        }

        private double Star(KryptonWorkspaceCell cell)
        {
            return Math.Max(0.0001, Root.Orientation == Orientation.Horizontal ? cell.WidthStar : cell.HeightStar);
        }

        private static void SetStar(KryptonWorkspaceCell cell, double value, bool horizontal)
        {
            if (horizontal)
            {
                cell.WidthStar = value;
            }
            else
            {
                cell.HeightStar = value;
            }
        }
    }
}
