/*
 * Tests check three things: enabling file tracing through Reader.InitTrace sends ATrace output
 * into a log file named for the current day, hex dumps honour their offset and count, and a
 * reader's timeout limits how long it waits for a reply.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AT288Lib.Net;
using SelbeNia.Diagnostics;
using SelbeNia.Util;
using Xunit;

namespace AT288.Tests
{
    public class TraceTests
    {
        [Fact]
        public void InitTraceWithFileDaysWritesATraceLinesToTheDaysFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            // Recording the listeners present beforehand lets the finally block remove and close
            // only those InitTrace added, leaving the rest for other tests.
            TraceListener[] before = Trace.Listeners.Cast<TraceListener>().ToArray();
            try
            {
                Reader.InitTrace("AT288Test", 0, path, TraceFlags.FileDays);
                ATrace.WriteLine("trace marker {0}", 42);
            }
            finally
            {
                foreach (TraceListener listener in Trace.Listeners.Cast<TraceListener>().Except(before).ToArray())
                {
                    Trace.Listeners.Remove(listener);
                    listener.Close();
                }
            }

            // The expected name is the trace name, an underscore, and today's local date as
            // yyyyMMdd.
            string file = Path.Combine(path, "AT288Test_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            Assert.Contains("trace marker 42", File.ReadAllText(file));
            Directory.Delete(path, true);
        }

        [Fact]
        public void HexDumpsHonourTheOffset()
        {
            byte[] data = { 0x01, 0x02, 0x03, 0xAB };
            // Offset 1 with count 2 selects bytes 0x02 and 0x03, written as upper-case hex pairs
            // separated by single spaces.
            Assert.Equal("02 03", HexUtil.Dump(data, 1, 2));
            Assert.Equal("01 02 03 AB", HexUtil.Dump(data));
            Assert.Equal(HexUtil.Dump(data), ATrace.HexDump(data));
        }

        [Fact]
        public void SetTimeoutBoundsTheWaitForAReply()
        {
            // Every reply of this reader comes 600 ms late.
            using (ReaderSession session = new ReaderSession("T1.0.0", framePause: 600).Connect())
            {
                // 400 ms is shorter than the 600 ms reply delay, so the first request is expected
                // to return null.
                session.Reader.SetTimeout(400);
                Assert.Null(session.Reader.GetFirmwareVersion());
                // The same request sent again takes the late reply: the one that timed out no
                // longer waits for it.
                Assert.Equal("T1.0.0", session.Reader.GetFirmwareVersion());

                // 3000 ms exceeds the 600 ms delay, so this reply arrives in time.
                session.Reader.SetTimeout(3000);
                Assert.Equal("T1.0.0", session.Reader.GetFirmwareVersion());
            }
        }
    }
}
