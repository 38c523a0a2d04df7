// Stand-in for the 32feet.NET 3.x Bluetooth stack (InTheHand.Net), which no registry serves here.
// Only the members that BluetoothDevice calls exist: a real parser of a 12-hex-digit address.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace InTheHand.Net
{
    public sealed class BluetoothAddress
    {
        private readonly long m_Address;

        private BluetoothAddress(long address)
        {
            m_Address = address;
        }

        /// <summary>
        /// Parses twelve hex digits, bare or with ':' between the six bytes; anything else throws
        /// FormatException.
        /// </summary>
        public static BluetoothAddress Parse(string address)
        {
            if (address == null || !Regex.IsMatch(address, "^([0-9A-Fa-f]{2}:){5}[0-9A-Fa-f]{2}$|^[0-9A-Fa-f]{12}$"))
            {
                throw new FormatException(string.Format("Invalid Bluetooth address: {0}", address));
            }
            long value = long.Parse(address.Replace(":", ""), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            return new BluetoothAddress(value);
        }
    }
}
