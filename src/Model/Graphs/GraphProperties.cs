/*
 * Adapts a Graph for the property grid. Each getter reads the primary graph only. Each setter runs
 * Apply, which makes the same assignment on the primary graph and then on every follower, and each
 * of those graphs raises its own PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorteDex.SensorExplorer.Model.Graphing;
using TorteDex.SensorExplorer.Model.Ui.Properties;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace TorteDex.SensorExplorer.Model.Graphs
{
    /// <summary>
    /// The options of a graph as the Properties page shows them. For "(all graphs)" a change
    /// applies to the global options and to every graph.
    /// </summary>
    public class GraphProperties : IUiProperties
    {
        private readonly Graph _graph;
        /// <summary>
        /// GraphingSystem passes its live graph collection, so graphs added later also follow;
        /// ElementRepository passes an empty array.
        /// </summary>
        private readonly IEnumerable<Graph> _followingGraphs;

        public GraphProperties(Graph graph, IEnumerable<Graph> followingGraphs)
        {
            _graph = graph;
            _followingGraphs = followingGraphs;
        }

        /// <summary>
        /// Category and Description set the grid group and the help text of this row.
        /// </summary>
        [Category("Appearance"), Description("The background colour of the graphs.")]
        public Color BackgroundColor
        {
            get { return _graph.BackgroundColor; }
            // Example: on "(all graphs)" with three graphs, one set makes four assignments, while
            // the getter still shows only the primary graph's value.
            set { Apply(g => g.BackgroundColor = value); }
        }

        [Category("Appearance"), Description("The border colour of the graphs.")]
        public Color BorderColor
        {
            get { return _graph.BorderColor; }
            set { Apply(g => g.BorderColor = value); }
        }

        [Category("Appearance"), Description("The text colour of the graphs.")]
        public Color TextColor
        {
            get { return _graph.TextColor; }
            set { Apply(g => g.TextColor = value); }
        }

        [Category("Layout"), Description("How the plots of a graph are laid out.")]
        public Graph.GraphLayoutMode LayoutMode
        {
            get { return _graph.LayoutMode; }
            set { Apply(g => g.LayoutMode = value); }
        }

        /// <summary>
        /// Browsable(false) keeps Mode and CustomView out of the grid's rows.
        /// </summary>
        [Browsable(false)]
        public UiPropertyMode Mode
        {
            get { return UiPropertyMode.SelectedObject; }
        }

        [Browsable(false)]
        public Control CustomView
        {
            get { return null; }
        }

        public event EventHandler RepopulatePropertyGridRequired;

        public void PopulatePropertyGrid(PropertyGrid propertyGrid)
        {
        }

        public void UnloadPropertyGrid(PropertyGrid propertyGrid)
        {
        }

        public void ResyncProperties()
        {
        }

        /// <summary>
        /// Changes the primary graph first, then the followers in enumeration order; a null
        /// follower set throws NullReferenceException after the primary graph has already changed.
        /// </summary>
        private void Apply(Action<Graph> change)
        {
            change(_graph);
            foreach (var graph in _followingGraphs)
            {
                change(graph);
            }
        }
    }
}
