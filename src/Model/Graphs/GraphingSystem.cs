using System.Collections.Generic;
using System.Collections.ObjectModel;
using TorteDex.SensorExplorer.Model.Graphics;
using TorteDex.SensorExplorer.Model.Graphing;
using TorteDex.SensorExplorer.Model.ProgramSystems;

namespace TorteDex.SensorExplorer.Model.Graphs
{
    public class GraphingSystem : NotifyingObject, IGraphingSystem
    {
        private readonly ObservableCollection<Graph> _graphs = new ObservableCollection<Graph>();
        private readonly List<DynamicGraphType> _assignedDynamicGraphTypes = new List<DynamicGraphType>();

        public GraphingSystem()
        {
            GlobalGraphOptions = new Graph("(all graphs)");
            GlobalGraphProperties = new GlobalGraphProperties(this);
        }

        public ObservableCollection<Graph> Graphs
        {
            get { return _graphs; }
        }

        public Graph GlobalGraphOptions { get; private set; }

        public object GlobalGraphProperties { get; private set; }

        public IEnumerable<DynamicGraphType> AssignedDynamicGraphTypes
        {
            get { return _assignedDynamicGraphTypes; }
        }
    }
}
