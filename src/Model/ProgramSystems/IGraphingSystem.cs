using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TorteDex.SensorExplorer.Model.Graphics;
using TorteDex.SensorExplorer.Model.Graphing;

namespace TorteDex.SensorExplorer.Model.ProgramSystems
{
    /// <summary>
    /// The graphs of the program and the options of all graphs. Raises
    /// "AssignedDynamicGraphTypes".
    /// </summary>
    public interface IGraphingSystem : INotifyPropertyChanged
    {
        ObservableCollection<Graph> Graphs { get; }

        /// <summary>
        /// The options that apply to all graphs.
        /// </summary>
        Graph GlobalGraphOptions { get; }

        object GlobalGraphProperties { get; }

        IEnumerable<DynamicGraphType> AssignedDynamicGraphTypes { get; }
    }
}
