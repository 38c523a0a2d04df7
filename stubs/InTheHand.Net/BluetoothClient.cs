// Stand-in for the 32feet.NET 3.x Bluetooth stack (InTheHand.Net). No radio exists here, so every
// connection, whatever address is dialled, is a real TCP socket to the loopback endpoint named by
// the environment setting BLUETOOTH_STANDIN_ENDPOINT (host:port), where the reader stand-in listens.
using System;
using System.Net;
using System.Net.Sockets;

namespace InTheHand.Net.Sockets
{
    public class BluetoothClient
    {
        public const string ENDPOINT_SETTING = "BLUETOOTH_STANDIN_ENDPOINT";

        private readonly Socket m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        public Socket Client
        {
            get { return m_Socket; }
        }

        public bool Connected
        {
            get { return m_Socket.Connected; }
        }

        /// <summary>
        /// Throws when the setting is missing or malformed, as a failed dial would.
        /// </summary>
        public IAsyncResult BeginConnect(BluetoothEndPoint remoteEP, AsyncCallback requestCallback, object state)
        {
            string setting = Environment.GetEnvironmentVariable(ENDPOINT_SETTING);
            if (string.IsNullOrEmpty(setting) || setting.LastIndexOf(':') < 0)
            {
                throw new SocketException((int)SocketError.AddressNotAvailable);
            }
            int colon = setting.LastIndexOf(':');
            IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(setting.Substring(0, colon)), int.Parse(setting.Substring(colon + 1)));
            return m_Socket.BeginConnect(endPoint, requestCallback, state);
        }

        public void EndConnect(IAsyncResult asyncResult)
        {
            m_Socket.EndConnect(asyncResult);
        }

        public void Close()
        {
            m_Socket.Close();
        }
    }
}
