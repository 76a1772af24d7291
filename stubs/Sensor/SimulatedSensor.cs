// Stand-in for the sensor hardware: a VN-100, VN-200 or VN-300 on a serial line, seen as the byte stream a
// serial port's BaseStream would be. Own design, written from the product's callers; MotionModel.cs holds the
// physics.
//
// Protocol: ASCII lines "$<body>*<hh>\r\n", hh = XOR of the bytes of <body> as two hex digits. A command whose
// checksum is "XX" is accepted unchecked. Answers repeat the command's header:
//   $VNRRG,<id>*hh            -> $VNRRG,<id>,<values>*hh       read register
//   $VNWRG,<id>,<values>*hh   -> $VNWRG,<id>,<values>*hh       write register
//   $VNTAR*hh  tare (the current attitude reads zero from now on)     $VNWNV*hh  keep a copy of the registers
//   $VNRFS*hh  registers (and the kept copy) back to the defaults      $VNRST*hh  reset: kept registers back,
//   $VNASY,0|1*hh  pause / resume async output                                     tare cleared, output resumed
//   $VNKMD,0|1  $VNKAD,0|1  $VNSGB  acknowledged (echoed), no effect
// Errors: $VNERR,<code>*hh with 4 invalid checksum, 5 invalid command, 6 wrong number of parameters,
//   7 invalid parameter value, 8 invalid register (unknown, or read-only for a write).
//
// Registers (values comma-separated):
//   0 user tag (1, rw)  1 model number  2 hardware revision  3 serial number  4 firmware version
//   5 serial baud rate (1, rw)  6 async data output type (1, rw)  7 async data output frequency in Hz (1, rw;
//     1 2 4 5 10 20 25 40 50 100 200)  - writes to 5, 6 and 7 may add a serial port field (1 or 2), ignored.
//   8 yaw, pitch, roll (deg)  17 magnetic (gauss)  18 acceleration (m/s^2)  19 angular rate (rad/s)
//   20 magnetic, acceleration, angular rate  27 yaw, pitch, roll, magnetic, acceleration, angular rate
//   21 magnetic and gravity reference vectors (6, rw): earth field NED gauss, accelerometer reading at rest NED
//   23 magnetic hard/soft iron compensation (12, rw): C00 C01 C02 C10 C11 C12 C20 C21 C22 B0 B1 B2,
//      magnetic = C * (raw - B); default identity / zero
//   54 IMU measurements: raw (uncompensated) magnetic, acceleration, uncompensated angular rate, temperature C,
//      pressure kPa (11)
//   VN-200 / VN-300: 58 GPS solution: time of week s, week, fix, satellites, lat, lon, alt, velocity N E D,
//      north / east / vertical accuracy m, speed accuracy m/s, time accuracy s (15)
//      63 INS solution: time of week s, week, INS status (2 = tracking), yaw, pitch, roll, lat, lon, alt,
//      velocity N E D, attitude / position / velocity uncertainty (deg, m, m/s) (15)
//   VN-300: 93 GPS compass estimated baseline: x, y, z m, uncertainty x, y, z m (6)
//
// Async output: register 6 is a bit mask of the message types sent at every sample (register 7 rate); each
// message carries the values of the register named:
//   1 VNYPR (reg 8)  2 VNYMR (reg 27)  4 VNMAR (reg 20)  8 VNIMU (reg 54)
//   16 VNGPS (reg 58, VN-200/300)  32 VNINS (reg 63, VN-200/300)  64 VNGCB (reg 93, VN-300)
// Defaults, 20 Hz: VN-100 10 (VNYMR + VNIMU); VN-200 60 (VNMAR + VNIMU + VNGPS + VNINS); VN-300 124 (the
// VN-200 set + VNGCB). So every quantity the product shows arrives once per sample, with no setup.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace SensorSimulation
{
    /// <summary>
    /// A simulated sensor behind a Stream: write commands to it, read its answers and async output from it.
    /// </summary>
    public class SimulatedSensor : Stream
    {
        private const int MaxQueuedOutput = 65536;

        private static readonly int[] MessageBits = { 1, 2, 4, 8, 16, 32, 64 };
        private static readonly string[] MessageNames = { "VNYPR", "VNYMR", "VNMAR", "VNIMU", "VNGPS", "VNINS", "VNGCB" };
        private static readonly int[] MessageRegisters = { 8, 27, 20, 54, 58, 63, 93 };
        private static readonly int[] Rates = { 1, 2, 4, 5, 10, 20, 25, 40, 50, 100, 200 };
        private static readonly int[] BaudRates = { 9600, 19200, 38400, 57600, 115200, 128000, 230400, 460800, 921600 };
        private static readonly int[] WritableRegisters = { 0, 5, 6, 7, 21, 23 };

        private readonly object _sync = new object();
        private readonly string _model;
        private readonly int _supportedMessages;
        private readonly Dictionary<int, string[]> _defaults;
        private readonly MotionModel _motion;
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private readonly Queue<byte> _output = new Queue<byte>();
        private readonly StringBuilder _input = new StringBuilder();
        private readonly Thread _thread;

        private Dictionary<int, string[]> _registers;
        private Dictionary<int, string[]> _saved;
        private double[] _magneticReference;
        private double[] _gravityReference;
        private double[] _compensation;
        private int _asyncType;
        private int _asyncRate;
        private double[] _tare = MotionModel.Identity;
        private bool _asyncOn = true;
        private double _nextSample = -1;
        private bool _closed;

        /// <summary>
        /// Creates and starts a sensor.
        /// </summary>
        /// <param name="model">"VN-100", "VN-200" or "VN-300".</param>
        /// <param name="serialNumber">The serial number register's value.</param>
        public SimulatedSensor(string model, string serialNumber)
        {
            _model = model;
            _supportedMessages = model == "VN-100" ? 15 : model == "VN-200" ? 63 : 127;
            _motion = new MotionModel(model != "VN-100", (serialNumber ?? "").GetHashCode());

            _defaults = new Dictionary<int, string[]>();
            _defaults[0] = new[] { "" };
            _defaults[1] = new[] { model };
            _defaults[2] = new[] { "1" };
            _defaults[3] = new[] { serialNumber };
            _defaults[4] = new[] { "1.2.0.0" };
            _defaults[5] = new[] { "115200" };
            _defaults[6] = new[] { model == "VN-100" ? "10" : model == "VN-200" ? "60" : "124" };
            _defaults[7] = new[] { "20" };
            _defaults[21] = new[] { "+0.2200", "+0.0200", "+0.4300", "+0.000", "+0.000", "-9.810" };
            _defaults[23] = new[] { "1", "0", "0", "0", "1", "0", "0", "0", "1", "0", "0", "0" };
            _registers = Copy(_defaults);
            _saved = Copy(_defaults);
            ApplyRegisters();

            _thread = new Thread(Run) { IsBackground = true, Name = "SimulatedSensor " + model + " " + serialNumber };
            _thread.Start();
        }

        public override bool CanRead { get { return true; } }
        public override bool CanWrite { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override long Length { get { throw new NotSupportedException(); } }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Waits until output is available and returns it; returns 0 once the sensor is closed.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (_sync)
            {
                while (_output.Count == 0)
                {
                    if (_closed)
                    {
                        return 0;
                    }

                    Monitor.Wait(_sync);
                }

                int n = Math.Min(count, _output.Count);
                for (int i = 0; i < n; i++)
                {
                    buffer[offset + i] = _output.Dequeue();
                }
                return n;
            }
        }

        /// <summary>
        /// Receives bytes from the host; every complete line is executed as a command.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            lock (_sync)
            {
                if (_closed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                for (int i = offset; i < offset + count; i++)
                {
                    char c = (char)buffer[i];
                    if (c == '\r' || c == '\n')
                    {
                        string line = _input.ToString().Trim();
                        _input.Length = 0;
                        if (line.Length > 0)
                        {
                            Execute(line);
                        }
                    }
                    else
                    {
                        _input.Append(c);
                    }
                }
            }
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            lock (_sync)
            {
                _closed = true;
                Monitor.PulseAll(_sync);
            }

            if (disposing && _thread != Thread.CurrentThread)
            {
                _thread.Join(1000);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The async output thread: one sample every 1 / rate seconds.
        /// </summary>
        private void Run()
        {
            lock (_sync)
            {
                while (!_closed)
                {
                    double now = Now;
                    if (_nextSample < 0 || now - _nextSample > 1.0)
                    {
                        _nextSample = now;
                    }

                    if (now < _nextSample)
                    {
                        Monitor.Wait(_sync, Math.Max(1, (int)((_nextSample - now) * 1000)));
                        continue;
                    }

                    if (_asyncOn && _asyncType != 0)
                    {
                        Measurement m = Measure(_nextSample);
                        for (int i = 0; i < MessageBits.Length; i++)
                        {
                            if ((_asyncType & MessageBits[i]) != 0)
                            {
                                Send(MessageNames[i] + "," + string.Join(",", Values(MessageRegisters[i], m)), true);
                            }
                        }
                    }
                    _nextSample += 1.0 / _asyncRate;
                }
            }
        }

        private double Now
        {
            get { return _clock.Elapsed.TotalSeconds; }
        }

        private Measurement Measure(double t)
        {
            return _motion.Measure(t, _magneticReference, _gravityReference, _compensation, _tare);
        }

        /// <summary>
        /// Executes one command line (without its line ending).
        /// </summary>
        private void Execute(string line)
        {
            int star = line.LastIndexOf('*');
            if (!line.StartsWith("$", StringComparison.Ordinal) || star < 0)
            {
                Error(line.StartsWith("$", StringComparison.Ordinal) ? 4 : 5);
                return;
            }

            string body = line.Substring(1, star - 1);
            string checksum = line.Substring(star + 1);
            int given;
            if (!string.Equals(checksum, "XX", StringComparison.OrdinalIgnoreCase)
                && !(checksum.Length == 2 && int.TryParse(checksum, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out given) && given == Checksum(body)))
            {
                Error(4);
                return;
            }

            string[] fields = body.Split(',');
            string command = fields[0].Trim().ToUpperInvariant();
            string[] args = new string[fields.Length - 1];
            Array.Copy(fields, 1, args, 0, args.Length);

            switch (command)
            {
                case "VNRRG":
                    ReadRegister(args);
                    break;
                case "VNWRG":
                    WriteRegister(args);
                    break;
                case "VNTAR":
                case "VNWNV":
                case "VNRFS":
                case "VNRST":
                case "VNSGB":
                    if (args.Length != 0)
                    {
                        Error(6);
                        return;
                    }
                    if (command == "VNTAR")
                    {
                        _tare = _motion.Attitude(Now);
                    }
                    else if (command == "VNWNV")
                    {
                        _saved = Copy(_registers);
                    }
                    else if (command == "VNRFS")
                    {
                        _registers = Copy(_defaults);
                        _saved = Copy(_defaults);
                        ApplyRegisters();
                    }
                    else if (command == "VNRST")
                    {
                        _registers = Copy(_saved);
                        ApplyRegisters();
                        _tare = MotionModel.Identity;
                        _asyncOn = true;
                    }
                    Send(command, false);
                    break;
                case "VNASY":
                case "VNKMD":
                case "VNKAD":
                    if (args.Length != 1)
                    {
                        Error(6);
                        return;
                    }
                    if (args[0] != "0" && args[0] != "1")
                    {
                        Error(7);
                        return;
                    }
                    if (command == "VNASY")
                    {
                        _asyncOn = args[0] == "1";
                        _nextSample = -1;
                    }
                    Send(command + "," + args[0], false);
                    break;
                default:
                    Error(5);
                    break;
            }
        }

        private void ReadRegister(string[] args)
        {
            int id;
            if (args.Length != 1)
            {
                Error(6);
                return;
            }
            if (!int.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                Error(7);
                return;
            }

            string[] values = Values(id, null);
            if (values == null)
            {
                Error(8);
                return;
            }
            Send("VNRRG," + id + "," + string.Join(",", values), false);
        }

        private void WriteRegister(string[] args)
        {
            int id;
            if (args.Length < 1)
            {
                Error(6);
                return;
            }
            if (!int.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                Error(7);
                return;
            }
            if (Array.IndexOf(WritableRegisters, id) < 0)
            {
                Error(8);
                return;
            }

            string[] values = new string[args.Length - 1];
            Array.Copy(args, 1, values, 0, values.Length);
            int expected = _registers[id].Length;
            bool portField = id == 5 || id == 6 || id == 7;
            if (values.Length != expected && !(portField && values.Length == expected + 1))
            {
                Error(6);
                return;
            }
            if (values.Length > expected)
            {
                if (values[expected] != "1" && values[expected] != "2")
                {
                    Error(7);
                    return;
                }
                Array.Resize(ref values, expected);
            }

            bool valid = true;
            int number;
            switch (id)
            {
                case 5:
                    valid = int.TryParse(values[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && Array.IndexOf(BaudRates, number) >= 0;
                    break;
                case 6:
                    valid = int.TryParse(values[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number >= 0 && (number & ~_supportedMessages) == 0;
                    break;
                case 7:
                    valid = int.TryParse(values[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && Array.IndexOf(Rates, number) >= 0;
                    break;
                case 21:
                case 23:
                    double d;
                    foreach (string v in values)
                    {
                        valid &= double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
                    }
                    break;
            }
            if (!valid)
            {
                Error(7);
                return;
            }

            for (int i = 0; i < values.Length; i++)
            {
                values[i] = values[i].Trim();
            }
            _registers[id] = values;
            ApplyRegisters();
            Send("VNWRG," + id + "," + string.Join(",", values), false);
        }

        /// <summary>
        /// A register's values, or null if this model has no such register. Measurement registers are taken from
        /// m, or measured now when m is null.
        /// </summary>
        private string[] Values(int id, Measurement m)
        {
            string[] stored;
            if (_registers.TryGetValue(id, out stored))
            {
                return (string[])stored.Clone();
            }

            bool gps = _model != "VN-100";
            switch (id)
            {
                case 8:
                case 17:
                case 18:
                case 19:
                case 20:
                case 27:
                case 54:
                    break;
                case 58:
                case 63:
                    if (!gps)
                    {
                        return null;
                    }
                    break;
                case 93:
                    if (_model != "VN-300")
                    {
                        return null;
                    }
                    break;
                default:
                    return null;
            }

            if (m == null)
            {
                m = Measure(Now);
            }

            var f = new List<string>();
            switch (id)
            {
                case 8:
                    Add(f, m.YawPitchRoll, "+000.000;-000.000");
                    break;
                case 17:
                    Add(f, m.Magnetic, "+0.0000;-0.0000");
                    break;
                case 18:
                    Add(f, m.Acceleration, "+00.000;-00.000");
                    break;
                case 19:
                    Add(f, m.AngularRate, "+0.000000;-0.000000");
                    break;
                case 20:
                    Add(f, m.Magnetic, "+0.0000;-0.0000");
                    Add(f, m.Acceleration, "+00.000;-00.000");
                    Add(f, m.AngularRate, "+0.000000;-0.000000");
                    break;
                case 27:
                    Add(f, m.YawPitchRoll, "+000.000;-000.000");
                    Add(f, m.Magnetic, "+0.0000;-0.0000");
                    Add(f, m.Acceleration, "+00.000;-00.000");
                    Add(f, m.AngularRate, "+0.000000;-0.000000");
                    break;
                case 54:
                    Add(f, m.RawMagnetic, "+0.0000;-0.0000");
                    Add(f, m.Acceleration, "+00.000;-00.000");
                    Add(f, m.UncompensatedAngularRate, "+0.000000;-0.000000");
                    Add(f, m.Temperature, "+00.00;-00.00");
                    Add(f, m.Pressure, "+000.000;-000.000");
                    break;
                case 58:
                    Add(f, m.GpsTime, "000000.000");
                    Add(f, m.GpsWeek, "0");
                    Add(f, 3, "0");
                    Add(f, m.Satellites, "00");
                    AddLocation(f, m.GpsPosition);
                    Add(f, m.GpsVelocity, "+000.000;-000.000");
                    Add(f, new[] { 1.8, 1.6, 2.9, 0.15 }, "+00.000;-00.000");
                    Add(f, 2.0e-8, "0.000E+00");
                    break;
                case 63:
                    Add(f, m.GpsTime, "000000.000");
                    Add(f, m.GpsWeek, "0");
                    Add(f, 2, "0");
                    Add(f, m.YawPitchRoll, "+000.000;-000.000");
                    AddLocation(f, m.Position);
                    Add(f, m.Velocity, "+000.000;-000.000");
                    Add(f, new[] { 0.35, 0.80, 0.05 }, "+00.000;-00.000");
                    break;
                case 93:
                    Add(f, m.Baseline, "+0.000;-0.000");
                    Add(f, new[] { 0.005, 0.005, 0.008 }, "+0.000;-0.000");
                    break;
            }
            return f.ToArray();
        }

        private static void Add(List<string> fields, double value, string format)
        {
            fields.Add(value.ToString(format, CultureInfo.InvariantCulture));
        }

        private static void Add(List<string> fields, double[] values, string format)
        {
            foreach (double v in values)
            {
                Add(fields, v, format);
            }
        }

        private static void AddLocation(List<string> fields, double[] lla)
        {
            Add(fields, lla[0], "+00.00000000;-00.00000000");
            Add(fields, lla[1], "+000.00000000;-000.00000000");
            Add(fields, lla[2], "+0000.000;-0000.000");
        }

        /// <summary>
        /// Takes the register values that drive the simulation into fields.
        /// </summary>
        private void ApplyRegisters()
        {
            _asyncType = int.Parse(_registers[6][0], CultureInfo.InvariantCulture);
            int rate = int.Parse(_registers[7][0], CultureInfo.InvariantCulture);
            if (rate != _asyncRate)
            {
                _asyncRate = rate;
                _nextSample = -1;
            }
            _magneticReference = ParseAll(_registers[21], 0, 3);
            _gravityReference = ParseAll(_registers[21], 3, 3);
            _compensation = ParseAll(_registers[23], 0, 12);
        }

        private static double[] ParseAll(string[] values, int start, int count)
        {
            var r = new double[count];
            for (int i = 0; i < count; i++)
            {
                r[i] = double.Parse(values[start + i], NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            return r;
        }

        private void Error(int code)
        {
            Send("VNERR," + code, false);
        }

        /// <summary>
        /// Queues one line of output. Async output is dropped while the host does not read (like an overrun).
        /// </summary>
        private void Send(string body, bool async)
        {
            if (async && _output.Count > MaxQueuedOutput)
            {
                return;
            }

            string line = "$" + body + "*" + Checksum(body).ToString("X2", CultureInfo.InvariantCulture) + "\r\n";
            foreach (char c in line)
            {
                _output.Enqueue((byte)c);
            }
            Monitor.PulseAll(_sync);
        }

        private static int Checksum(string body)
        {
            int x = 0;
            foreach (char c in body)
            {
                x ^= (byte)c;
            }
            return x;
        }

        private static Dictionary<int, string[]> Copy(Dictionary<int, string[]> registers)
        {
            var copy = new Dictionary<int, string[]>();
            foreach (KeyValuePair<int, string[]> pair in registers)
            {
                copy[pair.Key] = (string[])pair.Value.Clone();
            }
            return copy;
        }
    }
}
