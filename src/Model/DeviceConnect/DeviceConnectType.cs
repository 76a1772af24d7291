/*
 * Lists the ways to reach a sensor and opens a chosen one. The list holds each serial port name of
 * this machine, followed by each simulated sensor named in the SimulatedSensors app setting. Open
 * makes a serial connection at a fixed baud rate, or wraps a simulated sensor built from the
 * chosen model and serial number.
 */
using System.Configuration;
using System.IO.Ports;
using System.Linq;
using SensorSimulation;
using TorteDex.Devices;

namespace TorteDex.SensorExplorer.Model.DeviceConnect
{
    /// <summary>
    /// A way to connect to a sensor: a serial port of this machine, or a simulated sensor that the
    /// "SimulatedSensors" setting names ("model:serial number;...").
    /// </summary>
    public class DeviceConnectType
    {
        private const int BaudRate = 115200;
        private readonly string _simulatedModel;
        private readonly string _simulatedSerialNumber;

        private DeviceConnectType(string name, string description, string simulatedModel, string simulatedSerialNumber)
        {
            Name = name;
            Description = description;
            _simulatedModel = simulatedModel;
            _simulatedSerialNumber = simulatedSerialNumber;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public static DeviceConnectType[] GetAvailable()
        {
            var types = SerialPort.GetPortNames().Select(p => new DeviceConnectType(p, "Serial port", null, null)).ToList();
            var simulated = ConfigurationManager.AppSettings["SimulatedSensors"] ?? string.Empty;
            // Empty entries are skipped, so a missing setting or a trailing ';' adds nothing. An
            // entry "M1:100" yields the name "Simulated M1" and the description "Simulated sensor
            // 100".
            foreach (var entry in simulated.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = entry.Split(':');
                types.Add(new DeviceConnectType("Simulated " + parts[0], "Simulated sensor " + parts[1], parts[0], parts[1]));
            }
            return types.ToArray();
        }

        public VnDevice Open()
        {
            if (_simulatedModel == null)
            {
                return VnDevice.OpenSerialPort(Name, BaudRate);
            }
            return new VnDevice(new SimulatedSensor(_simulatedModel, _simulatedSerialNumber), Name);
        }

        public override string ToString()
        {
            // Any control that shows items by their ToString displays the name.
            return Name;
        }
    }
}
