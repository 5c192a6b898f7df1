/*
 * Exercises ModuleSerialPort's NMEA parsing and its command-and-reply exchanges by giving it a
 * FakeModuleStream in place of a port. The test thread feeds text into the stream, and the class
 * reads it while the test waits. Each line the class writes can be answered through Responder, so
 * a command and its reply arrive in the order a module would send them. Sentences are built with
 * the same XOR checksum NMEA uses. WaitUntil polls for results because parsing does not happen on
 * the test thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace ObnoNor.Tests
{
    /// <summary>
    /// Drives ModuleSerialPort over an in-memory stream standing in for the module's port.
    /// </summary>
    public class ModuleSerialPortTests
    {
        [Fact]
        public void GsvCycleIsPublishedWhenItsLastMessageArrives()
        {
            // This is the first of three GSV messages, with four satellites that all have a CNo.
            string message1 = Sentence("GPGSV,3,1,10,01,40,083,46,02,17,308,41,03,07,344,39,04,22,228,45");
            // A corrupted copy of message 2 (wrong checksum) comes first and must be ignored.
            string corrupted = BadSentence("GPGSV,3,2,10,51,45,010,30,52,20,020,31,53,10,030,32,54,05,040,33");
            // Satellite 07 has an empty CNo field.
            string message2 = Sentence("GPGSV,3,2,10,05,61,132,44,06,12,287,40,07,05,150,,08,33,090,42");
            // Satellite 10 has an empty CNo field at the end of the sentence.
            string message3 = Sentence("GPGSV,3,3,10,09,70,300,38,10,03,120,");
            // Only the first 20 characters of message 3 are taken, with no line end, so this line
            // stays incomplete.
            string tail = message3.Substring(0, 20);

            using (FakeModuleStream stream = new FakeModuleStream())
            using (ModuleSerialPort msp = new ModuleSerialPort(stream))
            {
                // The corrupted copy lies between good messages 1 and 2, and satellites 51 to 54
                // must not appear in the result.
                stream.Feed(message1 + corrupted + message2 + tail);
                // Once only the unfinished line is left, the complete ones have been parsed, and
                // the unfinished cycle must not be published yet.
                Assert.True(WaitUntil(() => msp.AnalysisData == tail), "complete lines not parsed");
                Assert.Empty(msp.NMEAInfo.SatelliteIDs);

                stream.Feed(message3.Substring(tail.Length));
                Assert.True(WaitUntil(() => msp.NMEAInfo.SatelliteIDs.Count > 0), "cycle not published");

                ModuleSerialPort.GPS_NMEA_INFO info = msp.NMEAInfo;
                // Satellites 7 and 10, whose CNo fields are empty, are left out. The others keep
                // their order, and each CNo sits at the same index as its ID: ID 1 with 46, ID 9
                // with 38.
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 8, 9 }, info.SatelliteIDs);
                Assert.Equal(new[] { 46, 41, 39, 45, 44, 40, 42, 38 }, info.CNos);
                // Once the cycle is complete, no unparsed text is left.
                Assert.Equal(string.Empty, msp.AnalysisData);

                // Closed here and again by Dispose.
                msp.Close();
            }
        }

        [Fact]
        public void SendCNoCmdWritesPmtk314WithGsvAndReturnsTrueOnAck()
        {
            using (FakeModuleStream stream = new FakeModuleStream())
            using (ModuleSerialPort msp = new ModuleSerialPort(stream))
            {
                // Only the PMTK314 line is acknowledged, with a PMTK001 reply naming 314.
                stream.Responder = sent => sent.StartsWith("$PMTK314,") ? Sentence("PMTK001,314,3") : null;

                Assert.True(msp.SendCNoCmd());

                string written = stream.Written;
                Assert.EndsWith("\r\n", written);
                // The command must be exactly one line, ending in a single CRLF.
                string line = written.TrimEnd('\r', '\n');
                Assert.DoesNotContain("\n", line);
                int star = line.IndexOf('*');
                Assert.True(star > 0, "no checksum");
                // The body lies between the leading '$' and the '*', which is the part the
                // checksum covers.
                string body = line.Substring(1, star - 1);
                Assert.Equal(Checksum(body), line.Substring(star + 1));
                string[] fields = body.Split(',');
                Assert.Equal("PMTK314", fields[0]);
                // Fields after the address: GLL, RMC, VTG, GGA, GSA, GSV...
                Assert.NotEqual("0", fields[6]);
            }
        }

        [Fact]
        public void SendCNoCmdReturnsFalseWithoutAck()
        {
            using (FakeModuleStream stream = new FakeModuleStream())
            using (ModuleSerialPort msp = new ModuleSerialPort(stream))
            {
                // The module only keeps sending its NMEA output.
                stream.Responder = sent => Sentence("GPGSV,1,1,01,01,40,083,46");

                Stopwatch watch = Stopwatch.StartNew();
                Assert.False(msp.SendCNoCmd());
                // The call must give up on its own within 6 seconds when the ack never comes.
                Assert.True(watch.ElapsedMilliseconds < 6000);
            }
        }

        [Fact]
        public void ReadGPSKernelVersionReturnsReleaseOfPmtk705()
        {
            using (FakeModuleStream stream = new FakeModuleStream())
            using (ModuleSerialPort msp = new ModuleSerialPort(stream))
            {
                // Only the exact PMTK605 query is answered. An unrelated RMC sentence comes before
                // the PMTK705 reply, so the class must skip lines until the 705 one arrives.
                stream.Responder = sent => sent == "$PMTK605*31"
                    ? Sentence("GPRMC,,V,,,,,,,,,,N") + Sentence("PMTK705,AXN_5.1.6_3333_19011500,0000,ABC123,1.0")
                    : null;

                // The result is the field after PMTK705, not the whole sentence.
                Assert.Equal("AXN_5.1.6_3333_19011500", msp.ReadGPSKernelVersion(MyEnum.GPSPlatform.MTK));
                // Exactly one query line is sent, with its CRLF.
                Assert.Equal("$PMTK605*31\r\n", stream.Written);
            }
        }

        [Fact]
        public void ReadGPSKernelVersionReturnsEmptyWithoutReply()
        {
            using (FakeModuleStream stream = new FakeModuleStream())
            using (ModuleSerialPort msp = new ModuleSerialPort(stream))
            {
                // No Responder is set, so nothing comes back and the method returns an empty
                // string.
                Assert.Equal(string.Empty, msp.ReadGPSKernelVersion(MyEnum.GPSPlatform.MTK));
            }
        }

        #region Helpers
        /// <summary>
        /// XORs every character of the body and prints the result as two uppercase hex digits. For
        /// the body "AB", 0x41 ^ 0x42 = 0x03, which gives "03".
        /// </summary>
        private static string Checksum(string body)
        {
            int sum = 0;
            foreach (char c in body)
            {
                sum ^= c;
            }
            return sum.ToString("X2");
        }

        private static string Sentence(string body)
        {
            return "$" + body + "*" + Checksum(body) + "\r\n";
        }

        /// <summary>
        /// XOR with 0x55 always changes the checksum and keeps it within one byte. It still prints
        /// as two hex digits but never matches the correct value.
        /// </summary>
        private static string BadSentence(string body)
        {
            int wrong = Convert.ToInt32(Checksum(body), 16) ^ 0x55;
            return "$" + body + "*" + wrong.ToString("X2") + "\r\n";
        }

        /// <summary>
        /// Polls every 10 ms. It returns true as soon as the condition holds, and false once more
        /// than timeout milliseconds pass without it.
        /// </summary>
        private static bool WaitUntil(Func<bool> condition, int timeout = 2000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeout)
                {
                    return false;
                }
                Thread.Sleep(10);
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// The module's end of a serial line: Read blocks until the test feeds text or the stream is
    /// closed; what the class writes is recorded, and each complete written line can be answered
    /// by Responder like the module would.
    /// </summary>
    internal sealed class FakeModuleStream : Stream
    {
        /// <summary>
        /// Guards the queue, the written text, the partial line and the closed flag. Read also
        /// waits on this monitor.
        /// </summary>
        private readonly object sync = new object();
        /// <summary>
        /// Holds bytes that have been fed but not yet read by the class.
        /// </summary>
        private readonly Queue<byte> incoming = new Queue<byte>();
        private readonly StringBuilder written = new StringBuilder();
        /// <summary>
        /// Holds the written text after the last CRLF until a later Write completes the line.
        /// </summary>
        private string writtenLine = string.Empty;
        private bool closed = false;

        /// <summary>
        /// Called with each line written (without "\r\n"); a non-null result is fed back.
        /// </summary>
        public Func<string, string> Responder { get; set; }

        public string Written
        {
            get
            {
                lock (sync)
                {
                    return written.ToString();
                }
            }
        }

        /// <summary>
        /// Appends the text as ASCII bytes and wakes any Read blocked on an empty queue.
        /// </summary>
        public void Feed(string text)
        {
            lock (sync)
            {
                foreach (byte b in Encoding.ASCII.GetBytes(text))
                {
                    incoming.Enqueue(b);
                }
                Monitor.PulseAll(sync);
            }
        }

        /// <summary>
        /// Blocks while nothing is queued and the stream is open; Monitor.Wait releases the lock
        /// meanwhile so Feed can add bytes. Returns up to count bytes, fewer if fewer are queued,
        /// and 0 once the stream is closed and empty, which Stream readers take as end of stream.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (sync)
            {
                while (incoming.Count == 0 && !closed)
                {
                    Monitor.Wait(sync);
                }
                int n = 0;
                while (n < count && incoming.Count > 0)
                {
                    buffer[offset + n++] = incoming.Dequeue();
                }
                return n;
            }
        }

        /// <summary>
        /// Records the bytes and splits completed lines out of writtenLine. For example, writing
        /// "$PMTK3" and then "14,1\r\n" gives the single line "$PMTK314,1".
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            List<string> lines = new List<string>();
            lock (sync)
            {
                string text = Encoding.ASCII.GetString(buffer, offset, count);
                written.Append(text);
                writtenLine += text;
                int end;
                while ((end = writtenLine.IndexOf("\r\n", StringComparison.Ordinal)) >= 0)
                {
                    lines.Add(writtenLine.Substring(0, end));
                    writtenLine = writtenLine.Substring(end + 2);
                }
            }
            // The responder runs after the lock is released, and its replies go through Feed,
            // which takes the lock itself. Reading the property once keeps one responder for all
            // lines of this write.
            Func<string, string> responder = Responder;
            foreach (string line in lines)
            {
                string reply = responder == null ? null : responder(line);
                if (reply != null)
                {
                    Feed(reply);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            lock (sync)
            {
                // Wakes a Read that is waiting for data, so it returns 0 after disposal instead of
                // blocking.
                closed = true;
                Monitor.PulseAll(sync);
            }
            base.Dispose(disposing);
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
