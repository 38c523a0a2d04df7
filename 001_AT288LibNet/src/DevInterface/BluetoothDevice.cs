/*
 * Drives an RFID reader over a Bluetooth serial-profile socket. Connect parses the address, starts
 * an asynchronous dial, and waits until the client reports connected or EndConnect clears the
 * connected flag. When EndConnect succeeds, ReceiveData posts a receive, and EndReceive hands each
 * chunk to OnDataReceived and posts the next one, so reading continues until zero bytes, a receive
 * error or a failed repost ends it. Write starts an asynchronous send that EndSend completes.
 * m_Client is shared between the caller's thread and the socket callbacks, so the callbacks
 * re-check it for null.
 */
using System;
using System.Net.Sockets;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using InTheHand.Net.Bluetooth;

using SelbeNia.Diagnostics;


namespace AT288Lib.Net.DevInterface {
    class BluetoothDevice : Device
    {
        /// <summary>
        /// Text form of the remote address as given to Connect; Disconnect resets it to empty.
        /// </summary>
        private string m_strAddress;
        private BluetoothClient m_Client;
        /// <summary>
        /// Becomes 1 once Connect succeeds, and Connecting returns it.
        /// </summary>
        private int m_isConnected;

        private const string TAG = "BluetoothDeviceAT288N";

        public BluetoothDevice()
        {
            m_strAddress = string.Empty;
            m_Client = null;
            m_isConnected = 0;
            // Connect spins while this flag is true; only EndConnect clears it, on a failed
            // connect, and Connect sets it again before each dial.
            connected = true;
        }

        public override string Address
        {
            get { return m_strAddress; }
        }
        
        /// <summary>
        /// Reports the live socket state of the client; false whenever no client exists, which is
        /// the case before Connect and after Disconnect or a failed Connect.
        /// </summary>
        public override bool Connected()
        {
            if (m_Client != null)
            {
                ATrace.WriteLine("m_Client != null  {0}", m_Client.Connected);
                return m_Client.Connected;
            }
            else
            {
                ATrace.WriteLine("m_Client == null");
                return false;
            }
        }
        public override int Connecting()
        {
            return m_isConnected;
        }
        //--------------------------------------------------------------
        // 핸드폰모델에 따라서 어떤 모델은 Connected가 True가 반환된적도 있고,
        // 어떤 모델은 False가 반환된적도 있음.
        // 디버깅한 결과 Connect 메소드가 리턴이 되버림.
        //--------------------------------------------------------------
        bool connected;

        /// <summary>
        /// Returns false when the address does not parse, the dial cannot start, or EndConnect
        /// reports a failed connect.
        /// </summary>
        public override bool Connect(string address, int baudrate)
        {

            m_strAddress = address;
            connected = true;

            try {
                // A string that does not parse as a Bluetooth address makes Parse throw, and the
                // catch below returns false without any callback.
                BluetoothEndPoint epRemote = new BluetoothEndPoint(BluetoothAddress.Parse(m_strAddress), BluetoothService.SerialPort);
                m_Client = new BluetoothClient();
                m_Client.BeginConnect(epRemote, new AsyncCallback(EndConnect), null);
                // Busy-waits on the calling thread. It leaves by break when the client reports
                // connected, or when EndConnect on the callback thread sets connected to false.
                // The loop has no timeout of its own.
                while (connected)
                {
                    if(m_Client.Connected)
                    {
                        break;   
                    }
                }
                // connected is false here only when EndConnect caught an error, so the half-made
                // client is closed and discarded.
                if (!connected) { m_Client.Close(); m_Client = null; return false; }

            }
            catch (Exception ex) 
            {
                ATrace.WriteLine("ERROR. Failed to connect bluetooth ({0}) - [{1}]", m_strAddress, ex.Message);
                if (m_Client != null) m_Client.Close();
                m_Client = null;
                return false;
            }

            // On success, listeners get a Connected callback with event 'A' whose text is the
            // single character made from the Connected code byte (0x02); the command type and
            // length are whatever the last callback left.
            m_isConnected = 1;
            ATrace.WriteLine("INFO. Connect Bluetooth ({0})", m_strAddress);
            m_state = CommandType.Connected;
            char cType = Convert.ToChar((byte)CommandType.Connected);        
            string strData = cType.ToString();        
            Callback(m_state, m_commandType, 'A', strData, m_length);
            return true;

        }

        public override void Disconnect()
        {
            if (m_Client == null)
                return;

            // Read before Close, because only a client that was actually connected produces a
            // callback. It carries state Disconnected, with text made from the Disconnecting code
            // (0x01).
            bool bClosed = m_Client.Connected;

            m_Client.Close();

            m_Client = null;

            ATrace.WriteLine("INFO. Disconnect Bluetooth ({0})", m_strAddress);
            m_strAddress = string.Empty;

            if (bClosed)
            {
                m_state = CommandType.Disconnected;
                char cType = Convert.ToChar((byte)CommandType.Disconnecting);
                string strData = cType.ToString();
                Callback(m_state, '>', 'A', strData, 4);
            }
        }

        /// <summary>
        /// A refusal reports Disconnecting with command '&gt;' and length 4. A send that starts
        /// counts as success, although its completion is checked later in EndSend.
        /// </summary>
        public override bool Write(byte[] data)
        {
            // After a failed Connect or a Disconnect m_Client is null, and the write is refused.
            if (m_Client == null || !m_Client.Connected)
            {
                ATrace.WriteLine("Write m_Client.Connected == false");
                char cType = Convert.ToChar((byte)CommandType.Disconnecting);
                string strData = cType.ToString();
                Callback(CommandType.Disconnecting, '>', 'A', strData, 4);
                return false;
            }

            try
            {
                m_Client.Client.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(EndSend), null);
            }
            catch (Exception ex)
            {
                ATrace.WriteLine("ERROR. Failed to write data ({0}) - [{1}]", data.Length, ex.Message);
                return false;
            }

            m_state = CommandType.Connected;
            ATrace.WriteLine("INFO. Write Data ({0})", data.Length);
            return true;

        }

        /// <summary>
        /// Posts one asynchronous receive into the base buffer and expects m_Client to be non-null.
        /// The chain starts in EndConnect and each completed receive reposts, so one receive is
        /// outstanding at a time.
        /// </summary>
        private bool ReceiveData()
        {
            if (!m_Client.Connected)
                return false;

            try
            {
                ATrace.WriteLine(">>>>>ReceiveData()");
                m_Client.Client.BeginReceive(m_RecvBuffer, 0, m_RecvBuffer.Length, SocketFlags.None, new AsyncCallback(EndReceive), null);
            }
            catch (Exception ex) 
            {
                ATrace.WriteLine("ERROR. Failed to receiving data () - [{0}]", ex.Message);
                return false;
            }
            ATrace.WriteLine("<<<<<ReceiveData()");
            return true;
        }

        /// <summary>
        /// Runs on a callback thread. A failed EndConnect clears connected, which releases the loop
        /// in Connect; success starts the receive chain.
        /// </summary>
        private void EndConnect(IAsyncResult ar)
        {
            try
            {
                m_Client.EndConnect(ar);
            }
            catch (Exception ex)
            {
                ATrace.WriteLine("ERROR. Failed to connected ({0}) - [{1}]", m_strAddress, ex.Message);
                if (m_state != CommandType.Disconnected) m_state = CommandType.Disconnected;
                connected = false;
                return;
            }

            if (!ReceiveData())
            {
                if (m_state != CommandType.Disconnected) m_state = CommandType.Disconnected;
                return;
            }
            
            m_state = CommandType.Connected;
        }

        private void EndSend(IAsyncResult ar)
        {
            // A Disconnect while the send was pending leaves m_Client null.
            BluetoothClient client = m_Client;
            if (client == null || !client.Connected)
                return;

            try {
                client.Client.EndSend(ar);
            }
            catch (Exception ex){
                // A failed send only marks the state Disconnected; no callback is raised.
                ATrace.WriteLine("ERROR. Failed to write data () - [{0}]", ex.Message);
                if(m_state != CommandType.Disconnected) m_state = CommandType.Disconnected;
            }
        }
        
        private void EndReceive(IAsyncResult ar)
        {
            ATrace.WriteLine("xxxxx  1");
            if (m_Client == null) return;

            // If EndReceive throws while the state is already Disconnected, bytesRead stays 0, so
            // that path also ends in Disconnect below.
            int bytesRead = 0;
            try
            {
                bytesRead = m_Client.Client.EndReceive(ar);
            }
            catch (Exception ex)
            {
                ATrace.WriteLine("ERROR. Failed to received data () - [{0}]", ex.Message);

                if (m_state != CommandType.Disconnected)
                {
                    Disconnect();
                    return;
                }
            }
            
            ATrace.WriteLine("INFO. Read Data ({0})", bytesRead);
            ATrace.WriteLine("xxxxx  2");
            
            // Zero bytes from a socket receive means the remote side closed the stream, so the
            // device disconnects and the receive chain stops.
            if (bytesRead == 0) 
            {
                Disconnect();
                return;
            }

            // OnDataReceived copies the first bytesRead bytes before raising DataReceived, so the
            // next receive posted just after can reuse the buffer.
            OnDataReceived(m_RecvBuffer, bytesRead);

            if (!ReceiveData())
            {
                ATrace.WriteLine("xxxxx  3");
                if (m_state != CommandType.Disconnected) m_state = CommandType.Disconnected;
                return;
            }
            ATrace.WriteLine("xxxxx  4");
        }
    }
}
