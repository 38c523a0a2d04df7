// Stand-in for the reader device: no reader exists here, so this program plays one on
// 127.0.0.1, where the Bluetooth stand-in (stubs/InTheHand.Net) connects.
using System;
using System.Threading;

namespace AT288Reader
{
    public static class Program
    {
        /// <summary>
        /// AT288Reader PORT [FIRMWARE_VERSION [DEVICE_VERSION [FRAME_PAUSE_MS]]]
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: AT288Reader PORT [FIRMWARE_VERSION [DEVICE_VERSION [FRAME_PAUSE_MS]]]");
                return 2;
            }
            ReaderStandIn reader = new ReaderStandIn(
                int.Parse(args[0]),
                args.Length > 1 ? args[1] : ReaderStandIn.DEFAULT_FIRMWARE,
                args.Length > 2 ? args[2] : ReaderStandIn.DEFAULT_DEVICE_VERSION,
                args.Length > 3 ? int.Parse(args[3]) : ReaderStandIn.DEFAULT_FRAME_PAUSE);
            reader.CommandReceived += command => Console.WriteLine("<< {0}", command);
            reader.Start();
            Console.WriteLine("AT288 reader stand-in listening on 127.0.0.1:{0}", reader.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
