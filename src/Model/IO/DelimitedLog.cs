using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TorteDex.Maths.Kinematics;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.Systems;

namespace TorteDex.SensorExplorer.Model.IO
{
    /// <summary>
    /// A delimited text log imported through the data import view: its rows, and a data set of
    /// the columns assigned to the import results.
    /// </summary>
    public static class DelimitedLog
    {
        private const string Timestamp = "Timestamp";
        private const string Attitude = "Attitude";
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// The result types and the parts of each that a column can be assigned to, as the data
        /// import view names them.
        /// </summary>
        private static readonly Dictionary<string, string[]> Parts = new Dictionary<string, string[]>
        {
            { Attitude, new[] { "YawPitchRoll.Yaw", "YawPitchRoll.Pitch", "YawPitchRoll.Roll", "Quaternion.X", "Quaternion.Y", "Quaternion.Z", "Quaternion.W" } },
            { "YawPitchRoll", new[] { "Yaw", "Pitch", "Roll" } },
            { "Acceleration", new[] { "X", "Y", "Z" } },
            { "Magnetic", new[] { "X", "Y", "Z" } },
            { "AngularRate", new[] { "X", "Y", "Z" } }
        };

        public static string[] ResultTypes
        {
            get { return new[] { Timestamp }.Concat(Parts.Keys).ToArray(); }
        }

        /// <summary>
        /// The rows of the file, split at a tab, a comma or a semicolon: whichever the first line
        /// holds most of.
        /// </summary>
        public static string[][] ReadRows(string path)
        {
            var lines = File.ReadLines(path).Where(l => l.Trim().Length > 0).ToList();
            var first = lines.FirstOrDefault() ?? string.Empty;
            var delimiter = new[] { '\t', ',', ';' }.OrderByDescending(d => first.Count(c => c == d)).First();
            return lines.Select(l => DataLogFile.Split(l, delimiter)).ToArray();
        }

        /// <summary>
        /// A data set named after the file with a stream per import result (type, name) that has
        /// assigned columns. A row is a record when its timestamp is a time, or seconds from the
        /// file's time, and its assigned cells are numbers (so a header row is not). Throws
        /// FormatException without a Timestamp column or without records.
        /// </summary>
        public static DataSet Read(string path, string[][] rows, Tuple<string, string>[] results, string[] assignments)
        {
            var columns = new Dictionary<string, int>();
            for (var i = 0; i < assignments.Length; i++)
            {
                if (assignments[i] != null) columns[assignments[i]] = i;
            }
            var timestamp = results.FirstOrDefault(r => r.Item1 == Timestamp && columns.ContainsKey(r.Item2));
            if (timestamp == null)
            {
                throw new FormatException("Assign a column to a Timestamp result.");
            }
            var start = File.GetLastWriteTime(path);
            var dataSet = new DataSet(Path.GetFileNameWithoutExtension(path));
            foreach (var row in rows)
            {
                DateTime time;
                double seconds;
                var timeCell = Cell(row, columns[timestamp.Item2]);
                if (double.TryParse(timeCell, NumberStyles.Float, Invariant, out seconds))
                {
                    time = start.AddTicks((long)Math.Round(seconds * TimeSpan.TicksPerSecond));
                }
                else if (!DateTime.TryParse(timeCell, Invariant, DateTimeStyles.None, out time))
                {
                    continue;
                }
                var numbers = new Dictionary<string, double>();
                var isRecord = true;
                foreach (var column in columns.Where(c => c.Key != timestamp.Item2))
                {
                    double number;
                    isRecord &= double.TryParse(Cell(row, column.Value), NumberStyles.Float, Invariant, out number);
                    numbers[column.Key] = number;
                }
                if (!isRecord) continue;
                foreach (var result in results.Where(r => Parts.ContainsKey(r.Item1)))
                {
                    var parts = Parts[result.Item1].Select(p => result.Item2 + "." + p).ToList();
                    if (!parts.Any(numbers.ContainsKey)) continue;
                    var c = parts.Select(p => numbers.ContainsKey(p) ? numbers[p] : 0).ToArray();
                    var name = result.Item1 == Attitude ? "YawPitchRoll" : result.Item1;
                    var value = result.Item1 == Attitude && !parts.Take(3).Any(numbers.ContainsKey)
                        ? FromQuaternion(c[3], c[4], c[5], c[6])
                        : DataLogFile.ToValue(name, c.Take(3).ToArray());
                    string units;
                    SensorSystem.Units.TryGetValue(name, out units);
                    DataLogFile.Append(dataSet, dataSet.Name, name, units, time, value);
                }
            }
            return DataLogFile.Finish(dataSet, path);
        }

        private static string Cell(string[] row, int column)
        {
            return column < row.Length ? row[column] : string.Empty;
        }

        /// <summary>
        /// The yaw, pitch and roll of an attitude quaternion (vector X, Y, Z and scalar W).
        /// </summary>
        private static YawPitchRoll FromQuaternion(double x, double y, double z, double w)
        {
            var yaw = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (y * y + z * z));
            var pitch = Math.Asin(Math.Max(-1, Math.Min(1, 2 * (w * y - z * x))));
            var roll = Math.Atan2(2 * (w * x + y * z), 1 - 2 * (x * x + y * y));
            return YawPitchRoll.CreateFromDegs(yaw * 180 / Math.PI, pitch * 180 / Math.PI, roll * 180 / Math.PI);
        }
    }
}
