using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace TorteDex.Devices
{
    /// <summary>
    /// Driver for a VN-100, VN-200 or VN-300 sensor on a byte stream (a serial port's BaseStream, or a simulator).
    /// </summary>
    /// <remarks>
    /// Lines are "$&lt;body&gt;*&lt;hh&gt;\r\n", hh = XOR of the body's bytes (<see cref="ComputeChecksum"/>). A reader
    /// thread checks every line (bad ones are dropped), hands answers
    /// to the waiting <see cref="SendCommand"/> and raises <see cref="AsyncDataReceived"/> for async output.
    ///
    /// Async output: the sensor's register 6 (async data output type) is a bit mask of the messages sent at
    /// every sample, register 7 the rate in Hz. The factory defaults send everything the program shows, so
    /// nothing needs configuring:
    ///   VN-100: VNYMR + VNIMU; VN-200: VNMAR + VNIMU + VNGPS + VNINS; VN-300: the VN-200 set + VNGCB.
    /// Messages and the <see cref="VnAsyncDataEventArgs.Values"/> keys they give (a key appears once per sample):
    ///   1 VNYPR  yaw, pitch, roll                                        -> YawPitchRoll (deg)
    ///   2 VNYMR  yaw, pitch, roll, mag xyz, acc xyz, rate xyz            -> YawPitchRoll, Magnetic (gauss),
    ///                                                                       Acceleration (m/s^2), AngularRate (rad/s)
    ///   4 VNMAR  mag xyz, acc xyz, rate xyz                              -> Magnetic, Acceleration, AngularRate
    ///   8 VNIMU  raw mag xyz, raw acc xyz, raw rate xyz, temp, pressure  -> UncompensatedAngularRate (rad/s),
    ///                                                                       Temperature (C), Pressure (kPa)
    ///  16 VNGPS  time of week, week, fix, satellites, lat, lon, alt, vel NED, 5 accuracies
    ///                                                                    -> GpsStatus (fix, satellites, time of week s, week)
    ///  32 VNINS  time of week, week, INS status, yaw, pitch, roll, lat, lon, alt, vel NED, attitude / position /
    ///            velocity uncertainty                                   -> YawPitchRoll, Position (lat deg, lon deg,
    ///            alt m), Velocity (NED m/s), InsStatus, AttitudeUncertainty (deg), PositionUncertainty (m),
    ///            VelocityUncertainty (m/s) (one value each)
    ///  64 VNGCB  baseline xyz, uncertainty xyz                           -> GpsCompassBaseline (x, y, z, ux, uy, uz m)
    ///
    /// Registers: 1 model number, 3 serial number, 4 firmware version, 6 async type, 7 async rate,
    /// 21 magnetic and gravity reference vectors, 23 hard/soft iron compensation: 12 values C00 C01 C02 C10 C11 C12
    /// C20 C21 C22 (soft iron matrix, row-major) then B0 B1 B2 (hard iron offset, gauss), the sensor outputs
    /// magnetic = C * (raw - B); identity / zero undoes nothing. Write numbers with the invariant culture.
    /// </remarks>
    public class VnDevice : IDisposable
    {
        /// <summary>
        /// The writable registers worth saving and writing back: user tag, async type, async rate, magnetic and
        /// gravity reference vectors, hard/soft iron compensation.
        /// </summary>
        public static readonly int[] ConfigurationRegisters = { 0, 6, 7, 21, 23 };

        private const int MaxLineLength = 1024;

        private static readonly Dictionary<string, int> AsyncFieldCounts = new Dictionary<string, int>
        {
            { "VNYPR", 3 }, { "VNYMR", 12 }, { "VNMAR", 9 }, { "VNIMU", 11 }, { "VNGPS", 15 }, { "VNINS", 15 }, { "VNGCB", 6 }
        };

        private readonly Stream _stream;
        private readonly Thread _reader;
        private readonly object _sync = new object();
        private readonly object _commandLock = new object();
        private readonly object _writeLock = new object();
        private SerialPort _port;
        private PendingCommand _pending;
        private bool _readerEnded;
        private volatile bool _closed;

        /// <summary>
        /// Starts reading from the stream at once.
        /// </summary>
        public VnDevice(Stream stream, string portName)
        {
            _stream = stream;
            PortName = portName;
            DeviceType = VnDeviceType.Unknown;
            _reader = new Thread(ReadLoop) { IsBackground = true, Name = "VnDevice " + portName };
            _reader.Start();
        }

        /// <summary>
        /// Every line received, good or bad (raised on the reader thread).
        /// </summary>
        public event EventHandler<VnLineEventArgs> LineReceived;

        /// <summary>
        /// The values of each good async output line (raised on the reader thread; do not call SendCommand from it).
        /// </summary>
        public event EventHandler<VnAsyncDataEventArgs> AsyncDataReceived;

        public string PortName { get; private set; }

        public string ModelNumber { get; private set; }

        public string SerialNumber { get; private set; }

        public string FirmwareVersion { get; private set; }

        public VnDeviceType DeviceType { get; private set; }

        public bool IsVn100
        {
            get { return DeviceType == VnDeviceType.Vn100; }
        }

        public bool IsVn200
        {
            get { return DeviceType == VnDeviceType.Vn200; }
        }

        public bool IsVn300
        {
            get { return DeviceType == VnDeviceType.Vn300; }
        }

        /// <summary>
        /// Opens a serial port (8N1) and returns a device reading from it; closing the device closes the port.
        /// </summary>
        public static VnDevice OpenSerialPort(string portName, int baudRate)
        {
            var port = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One);
            // A finite timeout lets the reader thread notice Close().
            port.ReadTimeout = 500;
            port.Open();
            var device = new VnDevice(port.BaseStream, portName);
            device._port = port;
            return device;
        }

        /// <summary>
        /// The checksum of the text between '$' and '*', as two upper-case hex digits.
        /// </summary>
        public static string ComputeChecksum(string textBetweenDollarAndStar)
        {
            int x = 0;
            foreach (char c in textBetweenDollarAndStar)
            {
                x ^= (byte)c;
            }
            return x.ToString("X2", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses an async output line ("$VNYMR,...*hh"); false for a bad checksum, a non-async line or bad fields.
        /// </summary>
        public static bool TryParseAsyncLine(string line, out IDictionary<string, double[]> values)
        {
            values = null;
            string body = CheckedBody(line);
            return body != null && TryParseAsyncFields(body.Split(','), out values);
        }

        /// <summary>
        /// Sends a command ("VNRRG,1": without '$' and checksum) and waits for the answer with the same header.
        /// </summary>
        /// <returns>The answer between '$' and '*', e.g. "VNRRG,1,VN-100".</returns>
        /// <exception cref="TimeoutException">Nothing answered in time.</exception>
        /// <exception cref="VnDeviceException">The sensor answered $VNERR.</exception>
        public string SendCommand(string command, int timeoutMs = 1000)
        {
            var pending = new PendingCommand(command);
            lock (_commandLock)
            {
                lock (_sync)
                {
                    _pending = pending;
                }

                try
                {
                    WriteLine("$" + command + "*" + ComputeChecksum(command));
                    Stopwatch waited = Stopwatch.StartNew();
                    lock (_sync)
                    {
                        while (pending.Answer == null)
                        {
                            if (_closed || _readerEnded)
                            {
                                throw new IOException("The connection to the sensor on " + PortName + " is closed.");
                            }

                            int left = timeoutMs - (int)waited.ElapsedMilliseconds;
                            if (left <= 0)
                            {
                                throw new TimeoutException("The sensor on " + PortName + " did not answer \"" + command + "\".");
                            }
                            Monitor.Wait(_sync, left);
                        }
                    }
                }
                finally
                {
                    lock (_sync)
                    {
                        _pending = null;
                    }
                }
            }

            if (pending.ErrorCode >= 0)
            {
                throw new VnDeviceException(pending.ErrorCode, command);
            }
            return pending.Answer;
        }

        /// <summary>
        /// Reads a register's values.
        /// </summary>
        public string[] ReadRegister(int id)
        {
            string[] fields = SendCommand("VNRRG," + id.ToString(CultureInfo.InvariantCulture)).Split(',');
            var values = new string[fields.Length - 2];
            Array.Copy(fields, 2, values, 0, values.Length);
            return values;
        }

        /// <summary>
        /// Writes a register's values (numbers in the invariant culture).
        /// </summary>
        public void WriteRegister(int id, params string[] values)
        {
            SendCommand("VNWRG," + id.ToString(CultureInfo.InvariantCulture) + "," + string.Join(",", values));
        }

        /// <summary>
        /// Reads model number, serial number and firmware version and sets DeviceType from the model number.
        /// </summary>
        /// <exception cref="TimeoutException">Nothing answers.</exception>
        public void Query()
        {
            ModelNumber = ReadRegister(1)[0];
            SerialNumber = ReadRegister(3)[0];
            FirmwareVersion = ReadRegister(4)[0];

            if (ModelNumber.StartsWith("VN-100", StringComparison.OrdinalIgnoreCase))
            {
                DeviceType = VnDeviceType.Vn100;
            }
            else if (ModelNumber.StartsWith("VN-200", StringComparison.OrdinalIgnoreCase))
            {
                DeviceType = VnDeviceType.Vn200;
            }
            else if (ModelNumber.StartsWith("VN-300", StringComparison.OrdinalIgnoreCase))
            {
                DeviceType = VnDeviceType.Vn300;
            }
            else
            {
                DeviceType = VnDeviceType.Unknown;
            }
        }

        /// <summary>
        /// Makes the current attitude the zero attitude.
        /// </summary>
        public void Tare()
        {
            SendCommand("VNTAR");
        }

        public void Reset()
        {
            SendCommand("VNRST");
        }

        public void RestoreFactorySettings()
        {
            SendCommand("VNRFS");
        }

        /// <summary>
        /// Writes the current registers to the sensor's non-volatile memory.
        /// </summary>
        public void WriteSettings()
        {
            SendCommand("VNWNV");
        }

        public void PauseAsyncOutput()
        {
            SendCommand("VNASY,0");
        }

        public void ResumeAsyncOutput()
        {
            SendCommand("VNASY,1");
        }

        /// <summary>
        /// Sends terminal text as one line, adding '$', "*checksum" and "\r\n" where missing; the answer comes
        /// through LineReceived.
        /// </summary>
        public void SendRaw(string text)
        {
            string line = (text ?? "").Trim();
            if (line.Length == 0)
            {
                return;
            }
            if (!line.StartsWith("$", StringComparison.Ordinal))
            {
                line = "$" + line;
            }

            int star = line.IndexOf('*');
            if (star < 0)
            {
                line = line + "*" + ComputeChecksum(line.Substring(1));
            }
            else if (star == line.Length - 1)
            {
                line = line + ComputeChecksum(line.Substring(1, star - 1));
            }
            WriteLine(line);
        }

        /// <summary>
        /// Stops the reader thread and closes the stream (and the serial port).
        /// </summary>
        public void Close()
        {
            if (_closed)
            {
                return;
            }

            _closed = true;
            lock (_sync)
            {
                Monitor.PulseAll(_sync);
            }

            try
            {
                _stream.Close();
                if (_port != null)
                {
                    _port.Close();
                }
            }
            catch (IOException)
            {
                // The device is gone already.
            }

            if (Thread.CurrentThread != _reader)
            {
                _reader.Join(2000);
            }
        }

        public void Dispose()
        {
            Close();
        }

        private void WriteLine(string line)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(line + "\r\n");
            lock (_writeLock)
            {
                _stream.Write(bytes, 0, bytes.Length);
                _stream.Flush();
            }
        }

        private void ReadLoop()
        {
            var buffer = new byte[1024];
            var line = new StringBuilder();
            try
            {
                while (!_closed)
                {
                    int n;
                    try
                    {
                        n = _stream.Read(buffer, 0, buffer.Length);
                    }
                    catch (TimeoutException)
                    {
                        continue;
                    }

                    if (n <= 0)
                    {
                        break;
                    }

                    for (int i = 0; i < n; i++)
                    {
                        char c = (char)buffer[i];
                        if (c == '\n')
                        {
                            string text = line.ToString().TrimEnd('\r');
                            line.Length = 0;
                            if (text.Length > 0)
                            {
                                HandleLine(text);
                            }
                        }
                        else if (line.Length < MaxLineLength)
                        {
                            line.Append(c);
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
                // A closed serial port.
            }
            finally
            {
                lock (_sync)
                {
                    _readerEnded = true;
                    Monitor.PulseAll(_sync);
                }
            }
        }

        private void HandleLine(string line)
        {
            EventHandler<VnLineEventArgs> lineReceived = LineReceived;
            if (lineReceived != null)
            {
                lineReceived(this, new VnLineEventArgs(line));
            }

            string body = CheckedBody(line);
            if (body == null)
            {
                return;
            }

            string[] fields = body.Split(',');
            lock (_sync)
            {
                if (_pending != null && _pending.Answer == null)
                {
                    int code;
                    if (fields[0] == "VNERR" && fields.Length > 1 && int.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
                    {
                        _pending.ErrorCode = code;
                        _pending.Answer = body;
                        Monitor.PulseAll(_sync);
                        return;
                    }
                    if (_pending.Matches(fields))
                    {
                        _pending.Answer = body;
                        Monitor.PulseAll(_sync);
                        return;
                    }
                }
            }

            IDictionary<string, double[]> values;
            EventHandler<VnAsyncDataEventArgs> asyncDataReceived = AsyncDataReceived;
            if (asyncDataReceived != null && TryParseAsyncFields(fields, out values))
            {
                asyncDataReceived(this, new VnAsyncDataEventArgs(DateTime.Now, values));
            }
        }

        /// <summary>
        /// The text between '$' and '*' of a line whose checksum is right, else null.
        /// </summary>
        private static string CheckedBody(string line)
        {
            if (line == null)
            {
                return null;
            }

            line = line.Trim();
            int star = line.LastIndexOf('*');
            if (!line.StartsWith("$", StringComparison.Ordinal) || star < 1 || star != line.Length - 3)
            {
                return null;
            }

            string body = line.Substring(1, star - 1);
            return string.Equals(line.Substring(star + 1), ComputeChecksum(body), StringComparison.OrdinalIgnoreCase) ? body : null;
        }

        private static bool TryParseAsyncFields(string[] fields, out IDictionary<string, double[]> values)
        {
            values = null;
            int count;
            if (!AsyncFieldCounts.TryGetValue(fields[0], out count) || fields.Length != count + 1)
            {
                return false;
            }

            var v = new double[count];
            for (int i = 0; i < count; i++)
            {
                if (!double.TryParse(fields[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]))
                {
                    return false;
                }
            }

            var d = new Dictionary<string, double[]>();
            switch (fields[0])
            {
                case "VNYPR":
                    Put(d, "YawPitchRoll", v, 0, 3);
                    break;
                case "VNYMR":
                    Put(d, "YawPitchRoll", v, 0, 3);
                    Put(d, "Magnetic", v, 3, 3);
                    Put(d, "Acceleration", v, 6, 3);
                    Put(d, "AngularRate", v, 9, 3);
                    break;
                case "VNMAR":
                    Put(d, "Magnetic", v, 0, 3);
                    Put(d, "Acceleration", v, 3, 3);
                    Put(d, "AngularRate", v, 6, 3);
                    break;
                case "VNIMU":
                    Put(d, "UncompensatedAngularRate", v, 6, 3);
                    Put(d, "Temperature", v, 9, 1);
                    Put(d, "Pressure", v, 10, 1);
                    break;
                case "VNGPS":
                    d["GpsStatus"] = new[] { v[2], v[3], v[0], v[1] };
                    break;
                case "VNINS":
                    Put(d, "InsStatus", v, 2, 1);
                    Put(d, "YawPitchRoll", v, 3, 3);
                    Put(d, "Position", v, 6, 3);
                    Put(d, "Velocity", v, 9, 3);
                    Put(d, "AttitudeUncertainty", v, 12, 1);
                    Put(d, "PositionUncertainty", v, 13, 1);
                    Put(d, "VelocityUncertainty", v, 14, 1);
                    break;
                case "VNGCB":
                    Put(d, "GpsCompassBaseline", v, 0, 6);
                    break;
            }
            values = d;
            return true;
        }

        private static void Put(IDictionary<string, double[]> values, string key, double[] source, int start, int count)
        {
            var part = new double[count];
            Array.Copy(source, start, part, 0, count);
            values[key] = part;
        }

        /// <summary>
        /// A command waiting for its answer: the same header, and for VNRRG / VNWRG the same register id.
        /// </summary>
        private class PendingCommand
        {
            private readonly string _header;
            private readonly int _registerId = -1;

            public PendingCommand(string command)
            {
                string[] parts = command.Split(',');
                _header = parts[0].Trim().ToUpperInvariant();
                int id;
                if ((_header == "VNRRG" || _header == "VNWRG") && parts.Length > 1
                    && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    _registerId = id;
                }
                ErrorCode = -1;
            }

            public string Answer { get; set; }

            public int ErrorCode { get; set; }

            public bool Matches(string[] fields)
            {
                if (fields[0] != _header)
                {
                    return false;
                }
                if (_header != "VNRRG" && _header != "VNWRG")
                {
                    return true;
                }

                int id;
                return fields.Length > 1 && int.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out id) && id == _registerId;
            }
        }
    }
}
