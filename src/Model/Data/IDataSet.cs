using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorteDex.SensorExplorer.Model.Data
{
    /// <summary>
    /// A set of recorded values. Raises "Name" and "StartTime".
    /// </summary>
    public interface IDataSet : INotifyPropertyChanged
    {
        string Name { get; set; }

        DateTime StartTime { get; }

        TimeSpan Duration { get; }

        int RecordCount { get; }

        IEnumerable<DataStream> DataStreams { get; }
    }
}
