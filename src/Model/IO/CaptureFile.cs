using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorteDex.Devices;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.Systems;

namespace TorteDex.SensorExplorer.Model.IO
{
    /// <summary>
    /// An asynchronous capture file: the async output lines a sensor sent. A record is the lines
    /// of one sample (it ends where a value repeats); records are timed by the output frequency
    /// from the file's time.
    /// </summary>
    public static class CaptureFile
    {
        /// <summary>
        /// Reads the lines the driver's parser takes into a data set named after the file; a
        /// file without such lines throws FormatException.
        /// </summary>
        public static DataSet Read(string path, int frequency, string sourceId)
        {
            var start = File.GetLastWriteTime(path);
            var dataSet = new DataSet(Path.GetFileNameWithoutExtension(path));
            var record = new HashSet<string>();
            var index = -1;
            foreach (var line in File.ReadLines(path))
            {
                IDictionary<string, double[]> values;
                if (!VnDevice.TryParseAsyncLine(line, out values)) continue;
                if (index < 0 || values.Keys.Any(record.Contains))
                {
                    index++;
                    record.Clear();
                }
                var time = start.AddTicks(index * TimeSpan.TicksPerSecond / frequency);
                foreach (var value in values)
                {
                    string units;
                    SensorSystem.Units.TryGetValue(value.Key, out units);
                    record.Add(value.Key);
                    DataLogFile.Append(dataSet, sourceId, value.Key, units ?? string.Empty, time, SensorSystem.Convert(value.Key, value.Value));
                }
            }
            if (index < 0)
            {
                throw new FormatException(path + " holds no asynchronous sensor output.");
            }
            return DataLogFile.Finish(dataSet, path);
        }
    }
}
