using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using AT288Lib.Net;
using AT288Reader;
using InTheHand.Net.Sockets;
using Xunit;

namespace AT288.Tests
{
    /// <summary>
    /// A Reader joined over the Bluetooth stand-in to a reader stand-in started in this process,
    /// with every event it raises recorded.
    /// </summary>
    internal sealed class ReaderSession : IDisposable
    {
        public const string ADDRESS = "00:11:22:33:44:55";
        public const string ADMIN_PASSWORD = "#0000000000*";

        public readonly ReaderStandIn Device;
        public readonly Reader Reader = new Reader();
        public readonly List<string> Commands = new List<string>();
        /// <summary>
        /// The command of each Action event, in arrival order.
        /// </summary>
        public readonly List<CommandType> Actions = new List<CommandType>();
        public readonly List<ResponseEventArgs> Responses = new List<ResponseEventArgs>();
        public readonly List<ReadTagEventArgs> Tags = new List<ReadTagEventArgs>();
        public readonly List<PropertyEventArgs> Properties = new List<PropertyEventArgs>();
        public readonly List<PropertyExEventArgs> PropertiesEx = new List<PropertyExEventArgs>();

        public ReaderSession(string firmwareVersion = ReaderStandIn.DEFAULT_FIRMWARE,
                             string deviceVersion = ReaderStandIn.DEFAULT_DEVICE_VERSION,
                             int framePause = ReaderStandIn.DEFAULT_FRAME_PAUSE)
        {
            Device = StartDevice(firmwareVersion, deviceVersion, framePause);
            Device.CommandReceived += command => Add(Commands, command);

            Reader.Action += (sender, e) => Add(Actions, e.Command);
            Reader.Response += (sender, e) => Add(Responses, e);
            Reader.ReadTag += (sender, e) => Add(Tags, e);
            Reader.Property += (sender, e) => Add(Properties, e);
            Reader.PropertyEx += (sender, e) => Add(PropertiesEx, e);
        }

        /// <summary>
        /// Starts a reader stand-in on a free port and points the Bluetooth stand-in at it.
        /// </summary>
        public static ReaderStandIn StartDevice(string firmwareVersion = ReaderStandIn.DEFAULT_FIRMWARE,
                                                string deviceVersion = ReaderStandIn.DEFAULT_DEVICE_VERSION,
                                                int framePause = ReaderStandIn.DEFAULT_FRAME_PAUSE)
        {
            ReaderStandIn device = new ReaderStandIn(0, firmwareVersion, deviceVersion, framePause);
            device.Start();
            Environment.SetEnvironmentVariable(BluetoothClient.ENDPOINT_SETTING, IPAddress.Loopback + ":" + device.Port);
            return device;
        }

        public ReaderSession Connect()
        {
            // A true return does not mean the link is up; the Connected action confirms that.
            Assert.True(Reader.ConnectBluetooth(ADDRESS, 115200));
            WaitFor(() => Has(Actions, CommandType.Connected));
            return this;
        }

        public ReaderSession Activate()
        {
            // Activate needs an open link, so it connects first. Both methods return the session
            // so calls can be chained.
            Connect();
            Assert.True(Reader.Activate());
            WaitFor(() => Has(Actions, CommandType.Activate));
            return this;
        }

        /// <summary>
        /// Runs an operation and waits for the Response event it ends with.
        /// </summary>
        public ResultCode Respond(Func<bool> operation)
        {
            // Counting before the call makes the new Response the one at index count, even if more
            // arrive later.
            int count = Count(Responses);
            Assert.True(operation());
            WaitFor(() => Count(Responses) > count);
            lock (Responses) return (ResultCode)Responses[count].Code;
        }

        /// <summary>
        /// Runs an operation and waits for the next ReadTag event.
        /// </summary>
        public string ReadTagAfter(Func<bool> operation)
        {
            int count = Count(Tags);
            Assert.True(operation());
            WaitFor(() => Count(Tags) > count);
            lock (Tags) return Tags[count].TagValue;
        }

        /// <summary>
        /// The distinct tags reported from a multiple inventory run for a while, then stopped.
        /// </summary>
        public string[] InventoryTags(string mask)
        {
            // Clearing first keeps tags from earlier operations out of the result.
            lock (Tags) Tags.Clear();
            // The earlier StopOperation count, so the wait below ends only on the stop this call
            // causes.
            int stops = Count(Actions, CommandType.StopOperation);
            Assert.True(Reader.Inventory(mask));
            // A multiple inventory keeps reporting until stopped; this pause lets tags come in
            // before the stop.
            Thread.Sleep(700);
            Assert.True(Reader.StopOperation());
            WaitFor(() => Count(Actions, CommandType.StopOperation) > stops);
            // Repeated reports of one tag collapse to one entry, sorted so tests can compare whole
            // arrays.
            lock (Tags) return Tags.Select(tag => tag.TagValue).Distinct().OrderBy(tag => tag).ToArray();
        }

        public static void Add<T>(List<T> list, T item)
        {
            lock (list) list.Add(item);
        }

        public static int Count<T>(List<T> list)
        {
            lock (list) return list.Count;
        }

        public static int Count<T>(List<T> list, T item)
        {
            // Equals compares by value, so enum members such as CommandType match.
            lock (list) return list.Count(x => x.Equals(item));
        }

        public static bool Has<T>(List<T> list, T item)
        {
            return Count(list, item) > 0;
        }

        public static T Last<T>(List<T> list, Func<T, bool> match)
        {
            // Gives default, which is null for event args, when nothing matches. Tests wait for it
            // to become non-null.
            lock (list) return list.LastOrDefault(match);
        }

        public static void WaitFor(Func<bool> condition)
        {
            // A ten-second deadline, polling every 20 ms.
            DateTime deadline = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < deadline) Thread.Sleep(20);
            // Checks once more, so a wait that timed out fails the test instead of returning
            // quietly.
            Assert.True(condition());
        }

        public void Dispose()
        {
            Reader.Close();
            Device.Stop();
        }
    }
}
