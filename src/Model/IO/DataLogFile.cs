/*
 * Writes a data set's non-empty streams to comma-separated text and reads such text back into a
 * data set. Write either sends all streams to WriteFile or groups them by source id and writes a
 * file per group. WriteFile builds a header with one column per stream, or one per component when
 * flattening, then emits a row for each distinct (time, source) pair. Read checks the header,
 * groups columns into streams by the label before the first dot, parses each row, builds values
 * with ToValue and adds them with Append; Finish then sets the start time. DelimitedLog reuses
 * Split, ToValue, Append and Finish.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TorteDex.Maths;
using TorteDex.Maths.Kinematics;
using TorteDex.Maths.LinearAlgebra;
using TorteDex.Maths.Navigation;
using TorteDex.SensorExplorer.Model.Data;

namespace TorteDex.SensorExplorer.Model.IO
{
    /// <summary>
    /// The Sensor Explorer data log that the Individual export writes and the import wizard
    /// reads: comma-separated text, a header row naming each column ("Time", "Sensor", then
    /// "YawPitchRoll.Yaw (deg)", ...) and a row per record of a sensor.
    /// </summary>
    public static class DataLogFile
    {
        private const char Delimiter = ',';
        private const string TimeHeader = "Time";
        /// <summary>
        /// In elapsed-time mode the first header cell is this prefix followed by the data set's
        /// start in round-trip format; each row then holds seconds from that start.
        /// </summary>
        private const string ElapsedTimeHeader = "Elapsed Time (s) from ";
        private const string SensorHeader = "Sensor";
        /// <summary>
        /// Angular rates exported in radians carry these units, and Read turns columns with these
        /// units back into deg/s.
        /// </summary>
        private const string RadsPerSec = "rad/s";
        private const string DegsPerSec = "deg/s";
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// Writes the data set as the Individual options say: one file, or a file per sensor
        /// named file.serial_number.ext. Returns the files written.
        /// </summary>
        public static string[] Write(IDataSet dataSet, IDictionary<string, object> options)
        {
            var path = (string)options["SaveLocation"];
            // Streams without values are dropped because WriteFile reads each stream's first value
            // to name its columns.
            var streams = dataSet.DataStreams.Where(ds => ds.Values.Count > 0).ToList();
            if (!(bool)options["IndividualFiles"])
            {
                WriteFile(path, dataSet.StartTime, streams, options);
                return new[] { path };
            }
            var files = new List<string>();
            foreach (var sensor in streams.GroupBy(ds => ds.SourceId))
            {
                // The serial number is the last space-separated word of the source id, with any
                // characters invalid in a file name removed; e.g. "Sensor A/B" gives "AB".
                var serialNumber = string.Concat(sensor.Key.Split(' ').Last().Split(Path.GetInvalidFileNameChars()));
                // For path logs/run.csv and serial AB the file is logs/run.AB.csv.
                var file = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "." + serialNumber + Path.GetExtension(path));
                WriteFile(file, dataSet.StartTime, sensor.ToList(), options);
                files.Add(file);
            }
            return files.ToArray();
        }

        /// <summary>
        /// Reads a data log into a data set named after the file. A file that is not a data log
        /// throws FormatException.
        /// </summary>
        public static DataSet Read(string path)
        {
            // Blank lines are skipped, and every other line is split at commas that are not inside
            // quotes.
            var rows = File.ReadLines(path).Where(l => l.Length > 0).Select(l => Split(l, Delimiter)).ToList();
            var header = rows.FirstOrDefault();
            if (header == null || header.Length < 2 || header[1] != SensorHeader
                || (header[0] != TimeHeader && !header[0].StartsWith(ElapsedTimeHeader, StringComparison.Ordinal)))
            {
                throw new FormatException(path + " is not a Sensor Explorer data log.");
            }
            var dataSet = new DataSet(Path.GetFileNameWithoutExtension(path));
            // Columns from index 2 are grouped by their label without units, cut at the first dot,
            // so "YawPitchRoll.Yaw (deg)", ".Pitch" and ".Roll" form one stream, and an
            // unflattened "YawPitchRoll (deg)" column forms it alone.
            var streams = Enumerable.Range(2, header.Length - 2).GroupBy(i => Label(header[i]).Split('.')[0]).ToList();
            try
            {
                // With absolute times the start goes unused; with elapsed times each row's seconds
                // are added to it, e.g. 1.5 adds 15,000,000 ticks.
                var start = header[0] == TimeHeader ? DateTime.MinValue : ParseTime(header[0].Substring(ElapsedTimeHeader.Length));
                foreach (var row in rows.Skip(1))
                {
                    var time = header[0] == TimeHeader ? ParseTime(row[0]) : start.AddTicks((long)Math.Round(double.Parse(row[0], Invariant) * TimeSpan.TicksPerSecond));
                    foreach (var stream in streams)
                    {
                        // Missing or empty cells belong to another sensor's row, so a stream with
                        // none of its cells filled gets no value here.
                        var cells = stream.Where(i => i < row.Length && row[i].Length > 0).Select(i => row[i]).ToList();
                        if (cells.Count == 0) continue;
                        // Units come only from the stream's first column.
                        var units = Units(header[stream.First()]);
                        // An unflattened cell holds every component joined by ", ", so each cell
                        // is split at commas again; e.g. "1, 2, 3" gives 1, 2 and 3.
                        var components = cells.SelectMany(c => c.Split(',')).Select(c => double.Parse(c, Invariant)).ToArray();
                        // Values in rad/s are converted to deg/s, e.g. 3.14159 rad/s becomes about
                        // 180 deg/s, and the stream is given deg/s units.
                        if (units == RadsPerSec)
                        {
                            components = components.Select(c => c * 180 / Math.PI).ToArray();
                            units = DegsPerSec;
                        }
                        Append(dataSet, row[1], stream.Key, units, time, ToValue(stream.Key, components));
                    }
                }
            }
            catch (Exception ex) when (ex is IndexOutOfRangeException || ex is FormatException)
            {
                throw new FormatException(path + " holds a row that is not a data log record.", ex);
            }
            return Finish(dataSet, path);
        }

        /// <summary>
        /// Appends a value to the data set's recorded stream of that sensor and name, made with
        /// the first value.
        /// </summary>
        internal static void Append(DataSet dataSet, string sourceId, string name, string units, DateTime time, object value)
        {
            // Streams are matched on source id and name; the first value of a new pair sets the
            // stream's value type and units.
            var dataStream = dataSet.DataStreams.FirstOrDefault(ds => ds.SourceId == sourceId && ds.Name == name);
            if (dataStream == null)
            {
                dataStream = new DataStream(name, value.GetType(), units, sourceId, true);
                dataSet.AddDataStream(dataStream);
            }
            dataStream.Append(time, value);
        }

        /// <summary>
        /// The data set starts at its first record; one without records throws FormatException.
        /// </summary>
        internal static DataSet Finish(DataSet dataSet, string path)
        {
            if (!dataSet.DataStreams.Any())
            {
                throw new FormatException(path + " holds no records.");
            }
            // The start is the earliest time across all streams, because the first row need not
            // hold the earliest record.
            dataSet.StartTime = dataSet.DataStreams.SelectMany(ds => ds.Times).Min();
            return dataSet;
        }

        /// <summary>
        /// The value of a stream from its numbers, of the type the program gives that stream.
        /// </summary>
        internal static object ToValue(string name, double[] c)
        {
            // Streams named YawPitchRoll and Position are built from their first three numbers, as
            // degrees and as latitude, longitude and altitude; fewer than three numbers throws
            // IndexOutOfRangeException, which Read reports as FormatException. Any other stream
            // becomes a double for one number, a Vector3 for three, and a Vector for any other
            // count.
            if (name == "YawPitchRoll") return YawPitchRoll.CreateFromDegs(c[0], c[1], c[2]);
            if (name == "Position") return Location.CreateFromLla(c[0], c[1], c[2]);
            if (c.Length == 1) return c[0];
            if (c.Length == 3) return new Vector3(c[0], c[1], c[2]);
            return new Vector(c);
        }

        /// <summary>
        /// The cells of a delimited line; a quoted cell may hold the delimiter.
        /// </summary>
        internal static string[] Split(string line, char delimiter)
        {
            // Each quote toggles quoted mode and is dropped, so "\"1, 2\",3" gives the cells "1,
            // 2" and "3".
            var cells = new List<string>();
            var cell = new StringBuilder();
            var quoted = false;
            foreach (var c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == delimiter && !quoted)
                {
                    cells.Add(cell.ToString().Trim());
                    cell.Clear();
                }
                else
                {
                    cell.Append(c);
                }
            }
            // The last cell is added after the loop, so a trailing delimiter gives a final empty
            // cell and an empty line gives one empty cell.
            cells.Add(cell.ToString().Trim());
            return cells.ToArray();
        }

        private static void WriteFile(string path, DateTime start, List<DataStream> streams, IDictionary<string, object> options)
        {
            // The options must hold all four keys as bools; they set the column layout, the
            // quoting, the time format and the angular-rate units.
            var flatten = (bool)options["FlattenValues"];
            var numeric = (bool)options["NumericValues"];
            var elapsed = (bool)options["ExportElapsedTime"];
            var inRads = !(bool)options["AngularRateInDegsSec"];
            var header = new List<string> { elapsed ? ElapsedTimeHeader + start.ToString("o", Invariant) : TimeHeader, SensorHeader };
            foreach (var ds in streams)
            {
                // Streams whose names end in AngularRate are labeled rad/s unless degrees are
                // asked for; their values are converted below to match.
                var units = inRads && IsAngularRate(ds) ? RadsPerSec : ds.Units;
                var suffix = string.IsNullOrEmpty(units) ? string.Empty : " (" + units + ")";
                // The first value alone decides a stream's columns.
                var parts = Parts(ds.Values[0]);
                // Flattened, a Vector3 stream Accel in m/s^2 gives "Accel.X (m/s^2)", "Accel.Y
                // (m/s^2)" and "Accel.Z (m/s^2)"; a single number, or any stream when not
                // flattening, gives one column.
                header.AddRange(flatten && parts.Length > 0 ? parts.Select(p => ds.Name + "." + p + suffix) : new[] { ds.Name + suffix });
            }
            // Each stream maps its times to value indexes, so a row finds its value without a
            // search.
            var indexes = streams.ToDictionary(ds => ds, TimeIndexes);
            // There is one row per distinct (time, source) pair, in time order; streams of one
            // sensor that share a time fill the same row.
            var records = streams.SelectMany(ds => ds.Times.Select(t => Tuple.Create(t, ds.SourceId))).Distinct().OrderBy(r => r.Item1);
            using (var writer = new StreamWriter(path))
            {
                writer.WriteLine(string.Join(Delimiter.ToString(), header.Select(Quote)));
                foreach (var record in records)
                {
                    // Elapsed mode writes seconds from the start in round-trip form, e.g. 2.5 s
                    // later gives "2.5"; otherwise the absolute time is written in "o" format.
                    var time = elapsed ? ((record.Item1 - start).Ticks / (double)TimeSpan.TicksPerSecond).ToString("R", Invariant) : record.Item1.ToString("o", Invariant);
                    var cells = new List<string> { time, Quote(record.Item2) };
                    foreach (var ds in streams)
                    {
                        int index;
                        // A stream from another sensor, or one with no value at this time, gets
                        // empty cells as wide as its columns, which keeps later columns aligned
                        // with the header.
                        if (ds.SourceId != record.Item2 || !indexes[ds].TryGetValue(record.Item1, out index))
                        {
                            cells.AddRange(Enumerable.Repeat(string.Empty, flatten ? Math.Max(1, Parts(ds.Values[0]).Length) : 1));
                            continue;
                        }
                        var components = Components(ds.Values[index]);
                        // Values are converted from degrees to radians only when the header for
                        // this stream says rad/s.
                        var texts = components.Select(c => (inRads && IsAngularRate(ds) ? MConv.DegsToRads(c) : c).ToString("R", Invariant)).ToList();
                        var values = flatten ? texts : new List<string> { string.Join(", ", texts) };
                        // With NumericValues a cell is quoted only when it holds a comma, as an
                        // unflattened value does; otherwise every value is quoted.
                        cells.AddRange(values.Select(v => numeric ? Quote(v) : "\"" + v + "\""));
                    }
                    writer.WriteLine(string.Join(Delimiter.ToString(), cells));
                }
            }
        }

        /// <summary>
        /// The map is filled from the end, so for a repeated time it keeps the earliest index.
        /// </summary>
        private static Dictionary<DateTime, int> TimeIndexes(DataStream dataStream)
        {
            var indexes = new Dictionary<DateTime, int>();
            for (var i = dataStream.Times.Count - 1; i >= 0; i--)
            {
                indexes[dataStream.Times[i]] = i;
            }
            return indexes;
        }

        private static bool IsAngularRate(DataStream dataStream)
        {
            return dataStream.Name.EndsWith("AngularRate", StringComparison.Ordinal);
        }

        /// <summary>
        /// A location gives the components of its Lla vector; any value that is not a vector is
        /// converted to a double, which throws for a type with no conversion.
        /// </summary>
        private static double[] Components(object value)
        {
            var ypr = value as YawPitchRoll;
            if (ypr != null) return new[] { ypr.Yaw, ypr.Pitch, ypr.Roll };
            var location = value as Location;
            var vector = location != null ? location.Lla : value as Vector;
            if (vector != null) return Enumerable.Range(0, vector.Dimensions).Select(i => vector[i]).ToArray();
            return new[] { Convert.ToDouble(value, Invariant) };
        }

        /// <summary>
        /// The names of a value's flattened columns; none for a single number.
        /// </summary>
        private static string[] Parts(object value)
        {
            if (value is YawPitchRoll) return new[] { "Yaw", "Pitch", "Roll" };
            if (value is Location) return new[] { "Latitude", "Longitude", "Altitude" };
            if (value is Vector3) return new[] { "X", "Y", "Z" };
            var vector = value as Vector;
            // A general vector names its columns by index, e.g. "0", "1", "2" for three
            // dimensions.
            return vector == null ? new string[0] : Enumerable.Range(0, vector.Dimensions).Select(i => i.ToString(Invariant)).ToArray();
        }

        private static string Quote(string cell)
        {
            // A cell is wrapped in quotes only when it holds a comma.
            return cell.IndexOf(Delimiter) >= 0 ? "\"" + cell + "\"" : cell;
        }

        private static string Label(string header)
        {
            // Returns the text before " (", e.g. "Accel.X (m/s^2)" gives "Accel.X".
            var open = header.IndexOf(" (", StringComparison.Ordinal);
            return open < 0 ? header : header.Substring(0, open);
        }

        private static string Units(string header)
        {
            var open = header.IndexOf(" (", StringComparison.Ordinal);
            // Returns the text inside the parentheses, e.g. "m/s^2"; a header with no " (" gives
            // an empty string.
            return open < 0 ? string.Empty : header.Substring(open + 2).TrimEnd(')');
        }

        private static DateTime ParseTime(string text)
        {
            // RoundtripKind keeps the Kind that the "o" format wrote, so UTC and local times read
            // back as written.
            return DateTime.Parse(text, Invariant, DateTimeStyles.RoundtripKind);
        }
    }
}
