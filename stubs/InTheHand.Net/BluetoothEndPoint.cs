// Stand-in for the 32feet.NET 3.x Bluetooth stack (InTheHand.Net): the remote device and service
// that BluetoothClient dials.
using System;

namespace InTheHand.Net
{
    public class BluetoothEndPoint
    {
        private readonly BluetoothAddress m_Address;
        private readonly Guid m_Service;

        public BluetoothEndPoint(BluetoothAddress address, Guid service)
        {
            m_Address = address;
            m_Service = service;
        }
    }
}
