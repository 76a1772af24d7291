using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using TorteDex.Devices;
using TorteDex.Maths.Kinematics;
using TorteDex.Maths.LinearAlgebra;
using TorteDex.Maths.Navigation;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.DeviceConnect;
using TorteDex.SensorExplorer.Model.Logging;
using TorteDex.SensorExplorer.Model.ProgramSystem;
using TorteDex.SensorExplorer.Views.ItemProperty.UiProperties;

namespace TorteDex.SensorExplorer.Model.Systems
{
    /// <summary>
    /// Connects and disconnects sensors, and feeds each sensor's data streams from its device
    /// on the UI thread. A stream is added the first time the device outputs its value.
    /// </summary>
    public class SensorSystem : ISensorSystem
    {
        private const string SystemName = "Sensors";
        private const string LinearNedAccelerationName = "AccelerationLinearNed";
        /// <summary>
        /// Standard gravity in m/s^2, added to the down axis to give the linear acceleration.
        /// </summary>
        private const double StandardGravity = 9.80665;
        private const string ConfigurationFileHeader = "Sensor Explorer sensor configuration";

        /// <summary>
        /// Each stream's unit by stream name; a stream whose name is missing here gets an empty
        /// unit.
        /// </summary>
        internal static readonly Dictionary<string, string> Units = new Dictionary<string, string>
        {
            { "YawPitchRoll", "deg" }, { "Magnetic", "gauss" }, { "Acceleration", "m/s^2" },
            { "AngularRate", "deg/s" }, { "UncompensatedAngularRate", "deg/s" }, { "Temperature", "K" },
            { "Pressure", "kPa" }, { "Position", "deg, deg, m" }, { "Velocity", "m/s" },
            { "AttitudeUncertainty", "deg" }, { "PositionUncertainty", "m" }, { "VelocityUncertainty", "m/s" },
            { "GpsCompassBaseline", "m" }, { LinearNedAccelerationName, "m/s^2" }
        };

        private readonly ElementRepository _elementRepository;
        private readonly DataSystem _dataSystem;
        private readonly LogSystem _log;
        private readonly SynchronizationContext _uiContext;

        public SensorSystem(ElementRepository elementRepository, DataSystem dataSystem, LogSystem log, SynchronizationContext uiContext)
        {
            _elementRepository = elementRepository;
            _dataSystem = dataSystem;
            _log = log;
            _uiContext = uiContext;
        }

        public IEnumerable<Sensor> Sensors
        {
            // A sensor counts as connected only while the element repository holds it under the
            // sensor type.
            get { return _elementRepository.RetrieveElementList(Common.SensorTypeId).Cast<Sensor>(); }
        }

        /// <summary>
        /// Opens the device and, when asked, queries it; the sensor is named from its model and
        /// serial number, or else from its port. Throws when the device cannot be opened or does
        /// not answer the query.
        /// </summary>
        public Sensor Connect(DeviceConnectType connectType, bool query)
        {
            // If the query fails, the device is closed before the exception is rethrown, so a
            // failed connect leaves no device open and adds no sensor.
            var device = connectType.Open();
            try
            {
                if (query)
                {
                    device.Query();
                }
            }
            catch
            {
                device.Close();
                throw;
            }
            // Model and serial numbers are known only after a query; without one, the port names
            // the sensor.
            var name = query ? device.ModelNumber + " " + device.SerialNumber : device.PortName;
            var sensor = new Sensor(name, device);
            sensor.UiProperties = new SensorProperties(device);
            // Post runs Feed on the UI context, so the streams and the collections that hold them
            // are only changed there.
            device.AsyncDataReceived += (s, e) => _uiContext.Post(_ => Feed(sensor, e), null);
            _elementRepository.AddElement(Common.SensorTypeId, sensor);
            _log.Log(LogLevel.Info, SystemName, "Connected to " + name + " on " + device.PortName + ".");
            return sensor;
        }

        public void Disconnect(Sensor sensor)
        {
            ((VnDevice)sensor.LowLevelAccess).Close();
            // The streams leave the data system but stay in the sensor's own list.
            foreach (var dataStream in sensor.DataStreams)
            {
                _dataSystem.DataStreams.Remove(dataStream);
            }
            // Once the sensor leaves the repository, Feed drops any data still posted for it.
            _elementRepository.RemoveElement(Common.SensorTypeId, sensor);
            _log.Log(LogLevel.Info, SystemName, "Disconnected from " + sensor.Name + ".");
        }

        /// <summary>
        /// The commands every sensor model accepts; a refused command goes to the log.
        /// </summary>
        public IDictionary<string, EventHandler> GetCommonCommandsForDevice(Sensor sensor)
        {
            var device = (VnDevice)sensor.LowLevelAccess;
            // Each handler holds the sensor and its device; a timeout, device or IO failure is
            // logged, not thrown.
            return new Dictionary<string, EventHandler>
            {
                { "Tare", (s, e) => RunCommand(sensor, "Tare", device.Tare) },
                { "Reset", (s, e) => RunCommand(sensor, "Reset", device.Reset) },
                { "Restore Factory Settings", (s, e) => RunCommand(sensor, "Restore Factory Settings", device.RestoreFactorySettings) },
                { "Write Settings", (s, e) => RunCommand(sensor, "Write Settings", device.WriteSettings) },
                { "Pause Async Output", (s, e) => RunCommand(sensor, "Pause Async Output", device.PauseAsyncOutput) },
                { "Resume Async Output", (s, e) => RunCommand(sensor, "Resume Async Output", device.ResumeAsyncOutput) }
            };
        }

        public void Tare(Sensor sensor)
        {
            RunCommand(sensor, "Tare", ((VnDevice)sensor.LowLevelAccess).Tare);
        }

        /// <summary>
        /// Saves the sensor's configuration registers to a file, one register a line.
        /// </summary>
        public void SaveConfiguration(Sensor sensor, string path)
        {
            var device = (VnDevice)sensor.LowLevelAccess;
            var lines = new List<string> { ConfigurationFileHeader };
            // Each line is the register id followed by its values, comma separated: register 5
            // with values 1 and 2 gives "5,1,2".
            lines.AddRange(VnDevice.ConfigurationRegisters.Select(id => id + "," + string.Join(",", device.ReadRegister(id))));
            File.WriteAllLines(path, lines);
            _log.Log(LogLevel.Info, SystemName, "Saved the configuration of " + sensor.Name + " to " + path + ".");
        }

        /// <summary>
        /// Writes the registers of a configuration file to the sensor. A file that is not a
        /// configuration file throws FormatException and writes nothing.
        /// </summary>
        public void LoadConfiguration(Sensor sensor, string path)
        {
            // Empty lines are dropped first, so blank lines anywhere, even before the header, are
            // allowed.
            var lines = File.ReadAllLines(path).Where(l => l.Length > 0).ToList();
            if (lines.Count == 0 || lines[0] != ConfigurationFileHeader)
            {
                throw new FormatException(path + " is not a sensor configuration file.");
            }
            var registers = lines.Skip(1).Select(l => l.Split(',')).ToList();
            int id;
            // Every line is checked before any write, so a bad line leaves the sensor untouched.
            // Each line needs an id from ConfigurationRegisters and at least one field after it.
            if (registers.Any(r => r.Length < 2 || !int.TryParse(r[0], out id) || !VnDevice.ConfigurationRegisters.Contains(id)))
            {
                throw new FormatException(path + " holds a line that is not a configuration register.");
            }
            var device = (VnDevice)sensor.LowLevelAccess;
            foreach (var register in registers)
            {
                // Registers are written in file order; a write that throws stops the loop, and the
                // earlier writes stay.
                device.WriteRegister(int.Parse(register[0]), register.Skip(1).ToArray());
            }
            _log.Log(LogLevel.Info, SystemName, "Wrote the configuration in " + path + " to " + sensor.Name + ".");
        }

        private void RunCommand(Sensor sensor, string name, Action command)
        {
            try
            {
                command();
                _log.Log(LogLevel.Info, SystemName, name + " sent to " + sensor.Name + ".");
            }
            catch (Exception ex) when (ex is TimeoutException || ex is VnDeviceException || ex is IOException)
            {
                _log.Log(LogLevel.Error, SystemName, name + " failed on " + sensor.Name + ": " + ex.Message);
            }
        }

        public Sensor GetAssociatedSensorSource(DataStream dataStream)
        {
            // Null when no connected sensor holds the stream.
            return Sensors.FirstOrDefault(s => s.DataStreams.Contains(dataStream));
        }

        private void Feed(Sensor sensor, VnAsyncDataEventArgs e)
        {
            // Data that arrives while live data is paused, during playback, or after the sensor
            // was disconnected is dropped, not kept.
            if (_dataSystem.IsLiveDataPaused || _dataSystem.DataMode != DataMode.Live || !Sensors.Contains(sensor)) return;
            foreach (var value in e.Values)
            {
                // Append creates the key's stream the first time the key appears.
                Append(sensor, value.Key, e.Time, Convert(value.Key, value.Value));
            }
            double[] acceleration;
            // The attitude is looked up after the loop, so a YawPitchRoll in the same message is
            // already its last value.
            var attitude = sensor.DataStreams.FirstOrDefault(ds => ds.Name == "YawPitchRoll");
            if (e.Values.TryGetValue("Acceleration", out acceleration) && attitude != null)
            {
                // Gravity removed in the north-east-down frame.
                var ned = ((YawPitchRoll)attitude.LastValue).RotateBodyToNed(new Vector3(acceleration[0], acceleration[1], acceleration[2]));
                // A down reading of -9.80665 at rest gives 0 linear acceleration.
                Append(sensor, LinearNedAccelerationName, e.Time, new Vector3(ned.X, ned.Y, ned.Z + StandardGravity));
            }
        }

        private void Append(Sensor sensor, string name, DateTime time, object value)
        {
            // A stream's value type is fixed by the first value it receives.
            var dataStream = sensor.DataStreams.FirstOrDefault(ds => ds.Name == name);
            if (dataStream == null)
            {
                string units;
                Units.TryGetValue(name, out units);
                // The sensor's name becomes the stream's source id, which CurrentAttitude matches
                // on during playback.
                dataStream = new DataStream(name, value.GetType(), units ?? string.Empty, sensor.Name);
                sensor.DataStreams.Add(dataStream);
                // The stream joins both the sensor's list and the data system's; Disconnect
                // removes it from the data system again.
                _dataSystem.DataStreams.Add(dataStream);
            }
            dataStream.Append(time, value);
        }

        /// <summary>
        /// Turns the device's numbers into the value type of their stream: temperatures in kelvin
        /// and angular rates in degrees per second, as the graphs take them.
        /// </summary>
        internal static object Convert(string name, double[] values)
        {
            // The named cases come before the count-based ones, so three-value attitudes and
            // positions never become plain Vector3 values.
            if (name == "YawPitchRoll") return YawPitchRoll.CreateFromDegs(values[0], values[1], values[2]);
            // 25 degrees Celsius becomes 298.15 K.
            if (name == "Temperature") return values[0] + 273.15;
            // This matches both AngularRate and UncompensatedAngularRate; radians become degrees,
            // so pi gives 180.
            if (name.EndsWith("AngularRate")) return new Vector3(values[0] * 180 / Math.PI, values[1] * 180 / Math.PI, values[2] * 180 / Math.PI);
            if (name == "Position") return Location.CreateFromLla(values[0], values[1], values[2]);
            // One value stays a double, three make a Vector3, any other count makes a Vector.
            if (values.Length == 1) return values[0];
            if (values.Length == 3) return new Vector3(values[0], values[1], values[2]);
            return new Vector(values);
        }
    }
}
