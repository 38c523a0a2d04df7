// Stand-in for the 32feet.NET 3.x Bluetooth stack (InTheHand.Net): the service class ids used here.
using System;

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothService
    {
        /// <summary>
        /// Serial Port Profile, the Bluetooth base UUID with the short id 0x1101.
        /// </summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }
}
