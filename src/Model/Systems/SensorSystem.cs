using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TorteDex.Devices;
using TorteDex.Maths.Kinematics;
using TorteDex.Maths.LinearAlgebra;
using TorteDex.Maths.Navigation;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.DeviceConnect;
using TorteDex.SensorExplorer.Model.Logging;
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

        private static readonly Dictionary<string, string> Units = new Dictionary<string, string>
        {
            { "YawPitchRoll", "deg" }, { "Magnetic", "gauss" }, { "Acceleration", "m/s^2" },
            { "AngularRate", "rad/s" }, { "UncompensatedAngularRate", "rad/s" }, { "Temperature", "C" },
            { "Pressure", "kPa" }, { "Position", "deg, deg, m" }, { "Velocity", "m/s" },
            { "AttitudeUncertainty", "deg" }, { "PositionUncertainty", "m" }, { "VelocityUncertainty", "m/s" },
            { "GpsCompassBaseline", "m" }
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
            get { return _elementRepository.RetrieveElementList(Common.SensorTypeId).Cast<Sensor>(); }
        }

        /// <summary>
        /// Opens the device and, when asked, queries it; the sensor is named from its model and
        /// serial number, or else from its port. Throws when the device cannot be opened or does
        /// not answer the query.
        /// </summary>
        public Sensor Connect(DeviceConnectType connectType, bool query)
        {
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
            var name = query ? device.ModelNumber + " " + device.SerialNumber : device.PortName;
            var sensor = new Sensor(name, device);
            sensor.UiProperties = new SensorProperties(device);
            device.AsyncDataReceived += (s, e) => _uiContext.Post(_ => Feed(sensor, e), null);
            _elementRepository.AddElement(Common.SensorTypeId, sensor);
            _log.Log(LogLevel.Info, SystemName, "Connected to " + name + " on " + device.PortName + ".");
            return sensor;
        }

        public void Disconnect(Sensor sensor)
        {
            var device = (VnDevice)sensor.LowLevelAccess;
            device.Close();
            foreach (var dataStream in sensor.DataStreams)
            {
                _dataSystem.DataStreams.Remove(dataStream);
            }
            _elementRepository.RemoveElement(Common.SensorTypeId, sensor);
            _log.Log(LogLevel.Info, SystemName, "Disconnected from " + sensor.Name + ".");
        }

        public IDictionary<string, EventHandler> GetCommonCommandsForDevice(Sensor sensor)
        {
            return new Dictionary<string, EventHandler>();
        }

        public Sensor GetAssociatedSensorSource(DataStream dataStream)
        {
            return Sensors.FirstOrDefault(s => s.DataStreams.Contains(dataStream));
        }

        private void Feed(Sensor sensor, VnAsyncDataEventArgs e)
        {
            if (!Sensors.Contains(sensor)) return;
            foreach (var value in e.Values)
            {
                var dataStream = sensor.DataStreams.FirstOrDefault(ds => ds.Name == value.Key);
                var converted = Convert(value.Key, value.Value);
                if (dataStream == null)
                {
                    string units;
                    Units.TryGetValue(value.Key, out units);
                    dataStream = new DataStream(value.Key, converted.GetType(), units ?? string.Empty, sensor.Name);
                    sensor.DataStreams.Add(dataStream);
                    _dataSystem.DataStreams.Add(dataStream);
                }
                dataStream.Append(e.Time, converted);
            }
        }

        /// <summary>
        /// Turns the device's numbers into the value type of their stream.
        /// </summary>
        private static object Convert(string name, double[] values)
        {
            if (name == "YawPitchRoll") return YawPitchRoll.CreateFromDegs(values[0], values[1], values[2]);
            if (name == "Position") return Location.CreateFromLla(values[0], values[1], values[2]);
            if (values.Length == 1) return values[0];
            if (values.Length == 3) return new Vector3(values[0], values[1], values[2]);
            return new Vector(values);
        }
    }
}
