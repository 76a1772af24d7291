/*
 * Tests the VnDevice driver from outside. They check that the parser maps a known asynchronous
 * line to named triples of values, and that the driver drops a line whose checksum does not match
 * when bytes come through an anonymous pipe. They also check that commands time out against a
 * stream that never answers.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using TorteDex.Devices;
using Xunit;

namespace TorteDex.SensorExplorer.Tests
{
    public class VnDeviceTests
    {
        /// <summary>
        /// The checksum after the asterisk belongs to this exact text, so changing any value leaves
        /// a stale checksum; the second test relies on that.
        /// </summary>
        private const string YmrLine = "$VNYMR,+010.123,-002.345,+001.234,+0.4512,-0.1234,+0.8710,-00.123,+00.456,-09.801,+0.001234,-0.002345,+0.000123*66";

        [Fact]
        public void TheParserTurnsAKnownAsyncLineIntoItsValues()
        {
            System.Collections.Generic.IDictionary<string, double[]> values;
            Assert.True(VnDevice.TryParseAsyncLine(YmrLine, out values));

            Assert.Equal(new[] { 10.123, -2.345, 1.234 }, values["YawPitchRoll"]);
            Assert.Equal(new[] { 0.4512, -0.1234, 0.8710 }, values["Magnetic"]);
            Assert.Equal(new[] { -0.123, 0.456, -9.801 }, values["Acceleration"]);
            Assert.Equal(new[] { 0.001234, -0.002345, 0.000123 }, values["AngularRate"]);
            // A register-read reply is not an asynchronous data line, so the parser rejects it.
            Assert.False(VnDevice.TryParseAsyncLine("$VNRRG,1,VN-100*6A", out values));
        }

        [Fact]
        public void TheDriverDropsAReceivedLineWithABadChecksum()
        {
            // Changing one digit without updating the checksum makes this middle line fail its
            // check.
            var corrupted = YmrLine.Replace("+010.123", "+011.123");
            var bytes = Encoding.ASCII.GetBytes(YmrLine + "\r\n" + corrupted + "\r\n" + YmrLine + "\r\n");
            using (var sender = new AnonymousPipeServerStream(PipeDirection.Out))
            using (var device = new VnDevice(new AnonymousPipeClientStream(PipeDirection.In, sender.ClientSafePipeHandle), "test"))
            {
                var yaws = new System.Collections.Concurrent.ConcurrentQueue<double>();
                device.AsyncDataReceived += (s, e) => yaws.Enqueue(e.Values["YawPitchRoll"][0]);
                sender.Write(bytes, 0, bytes.Length);
                sender.Flush();
                // Waits for at most five seconds, stopping as soon as two lines have been raised
                // as events.
                var until = DateTime.Now.AddSeconds(5);
                while (yaws.Count < 2 && DateTime.Now < until) Thread.Sleep(10);

                // Only the first and third lines arrive; a yaw of 11.123 here would mean the
                // corrupted line had been accepted.
                Assert.Equal(new[] { 10.123, 10.123 }, yaws);
                sender.Dispose();
            }
        }

        [Fact]
        public void ACommandToASilentStreamTimesOut()
        {
            using (var device = new VnDevice(new SilentStream(), "silent"))
            {
                // No reply can come, because writes are discarded and reads block, so both calls
                // must run out of time.
                Assert.Throws<TimeoutException>(() => device.SendCommand("VNRRG,1", 200));
                Assert.Throws<TimeoutException>(() => device.Query());
            }
        }

        /// <summary>
        /// A connection where nothing answers: reads block until it is closed.
        /// </summary>
        private class SilentStream : Stream
        {
            private readonly ManualResetEvent _closed = new ManualResetEvent(false);

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

            public override int Read(byte[] buffer, int offset, int count)
            {
                // Blocks until Dispose sets the event, then returns 0, the Stream convention for
                // end of input.
                _closed.WaitOne();
                return 0;
            }

            /// <summary>
            /// Writes are discarded, so no command ever gets an answer.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count)
            {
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
                // The event is set before the base dispose runs, so a Read that is waiting wakes
                // and returns.
                _closed.Set();
                base.Dispose(disposing);
            }
        }
    }
}
