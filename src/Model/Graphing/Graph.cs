/*
 * Holds one graph's state: three observable collections and five notifying properties. The
 * collections are created once and never replaced, so handlers of their CollectionChanged events
 * stay attached. Each property setter raises PropertyChanged on every assignment, even one that
 * leaves the value unchanged.
 */
using System.Collections.ObjectModel;
using System.Drawing;

namespace TorteDex.SensorExplorer.Model.Graphing
{
    /// <summary>
    /// A graph: its plots and axes, its name, layout and colours. Raises "Name",
    /// "BackgroundColor", "TextColor", "BorderColor" and "LayoutMode".
    /// </summary>
    public class Graph : NotifyingObject
    {
        public enum GraphLayoutMode
        {
            /// <summary>
            /// This is the first value, so a new Graph starts as Combined, because the constructor
            /// never sets _layoutMode.
            /// </summary>
            Combined,
            IndependentlyScaled,
            Individual
        }

        /// <summary>
        /// Only getters expose these collections, so callers change their items but never the
        /// collections themselves.
        /// </summary>
        private readonly ObservableCollection<Plot> _plots = new ObservableCollection<Plot>();
        private readonly ObservableCollection<Axis> _xAxes = new ObservableCollection<Axis>();
        private readonly ObservableCollection<Axis> _yAxes = new ObservableCollection<Axis>();
        private string _name;
        /// <summary>
        /// GraphingSystem.AddGraph copies colours and layout from its "(all graphs)" Graph, so
        /// these defaults reach a new graph through that object unless they were changed there.
        /// </summary>
        private Color _backgroundColor = Color.White;
        private Color _borderColor = Color.Gray;
        private Color _textColor = Color.Black;
        private GraphLayoutMode _layoutMode;

        public Graph(string name)
        {
            _name = name;
        }

        public ObservableCollection<Plot> Plots
        {
            get { return _plots; }
        }

        public ObservableCollection<Axis> XAxes
        {
            get { return _xAxes; }
        }

        public ObservableCollection<Axis> YAxes
        {
            get { return _yAxes; }
        }

        public string Name
        {
            get { return _name; }
            // There is no equality check, so setting the same name still notifies bindings.
            set { _name = value; OnPropertyChanged("Name"); }
        }

        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; OnPropertyChanged("BackgroundColor"); }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; OnPropertyChanged("BorderColor"); }
        }

        public Color TextColor
        {
            get { return _textColor; }
            set { _textColor = value; OnPropertyChanged("TextColor"); }
        }

        public GraphLayoutMode LayoutMode
        {
            get { return _layoutMode; }
            set { _layoutMode = value; OnPropertyChanged("LayoutMode"); }
        }
    }
}
