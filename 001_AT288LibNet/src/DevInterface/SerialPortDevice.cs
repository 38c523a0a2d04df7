/*
 * Drives the reader over a serial port with 8 data bits, no parity and one stop bit. Connect opens
 * the port, wires its data, error and pin-change events, and reports Connecting and then Connected
 * through the base Callback. It also creates a Watcher, whose background thread raises a Timeout
 * callback when no data arrives within about a second of StartWatching. SerialPort_DataReceived
 * reads what is buffered, disarms the watcher and passes the bytes on through OnDataReceived.
 * Disconnect closes the port, unhooks the events and stops the watcher thread.
 */
using System;
using System.IO.Ports;
using SelbeNia.Diagnostics;
using System.Threading;

namespace AT288Lib.Net.DevInterface
{
    class SerialPortDevice : Device
    {
        private const int BAUDRATE = 115200;

        private const string TAG = "SerialDeviceAT288N";

        private string m_strPortName;
        private SerialPort m_Port;
        private bool m_isOpened;
        private int m_isConnected;
        /// <summary>
        /// Gates the informational trace lines; error traces are written regardless.
        /// </summary>
        private bool DEBUG_LOG = false;

        /// <summary>
        /// The handlers are kept in fields so that Disconnect can remove the same delegate
        /// instances it added.
        /// </summary>
        private SerialDataReceivedEventHandler m_fnDataReceived;
        private SerialErrorReceivedEventHandler m_fnErrorReceived;
        private SerialPinChangedEventHandler m_fnPinChanged;

        /// <summary>
        /// The SerialPort Device Class Constructor.
        /// </summary>
        public SerialPortDevice()
        {
            m_strPortName = string.Empty;
            m_Port = null;
            
            m_fnDataReceived = new SerialDataReceivedEventHandler(SerialPort_DataReceived);
            m_fnErrorReceived = new SerialErrorReceivedEventHandler(SerialPort_ErrorReceived);
            m_fnPinChanged = new SerialPinChangedEventHandler(SerialPort_PinChanged);
            m_isConnected = 0;

        }


        // 스마트폰 == USB인 경우 항상 True 반환.
        public override bool Connected()
        {
            return true;
        }
        /// <summary>
        /// Constant 1 regardless of port state, in line with Connected.
        /// </summary>
        public override int Connecting()
        {
            return 1;
        }

        public override string Address
        {
            get { return m_strPortName; }
        }

        /// <summary>
        /// 지정된 포트를 통하여 연결시도
        /// </summary>
        /// <param name="address">address</param>
        /// <param name="baudrate">baudrate</param>
        /// <returns></returns>
        public override bool Connect(string address, int baudrate)
        {
            // Listeners see Connecting first. It carries the command, event, text and length of
            // the previous callback unchanged, and it sets m_state to Connecting.
            Callback(CommandType.Connecting, m_commandType, m_eventType, m_buf, m_length);

            m_strPortName = address;

            try
            {
                // Errors from the constructor, the settings or Open all land in the catch, which
                // turns them into a false return.
                m_Port = new SerialPort(m_strPortName, baudrate, Parity.None, 8, StopBits.One);

                m_Port.DataReceived += m_fnDataReceived;
                m_Port.ErrorReceived += m_fnErrorReceived;
                m_Port.PinChanged += m_fnPinChanged;
                // A write that cannot finish within 1000 ms throws, and Write turns that into a
                // false return.
                m_Port.WriteTimeout = 1000;

                if(DEBUG_LOG)
                    ATrace.WriteLine("INFO, SerialPort Open:({0}, {1}, {2}, {3}, {4})", m_strPortName, baudrate, Parity.None, 8, StopBits.One);

                m_Port.Open();
            }
            catch (Exception ex)
            {
                ATrace.WriteLine("ERROR. Failed to open serial port({0}) - [{1}]", m_strPortName, ex.Message);
                // Because the Connecting callback above has just set the state to Connecting, this
                // check passes, so a failed open always reports Disconnected.
                if (m_state != CommandType.Disconnected) Callback(CommandType.Disconnected, m_commandType, m_eventType, m_buf, m_length);
                return false;
            }
            if (DEBUG_LOG) ATrace.WriteLine("INFO. Open Serial Port ({0})", m_strPortName);
            m_isConnected = 1;
            m_state = CommandType.Connected;

            char cType = Convert.ToChar((byte)CommandType.Connected);
            string strData = cType.ToString();
            Callback(m_state, m_commandType, 'A', strData, m_length);



            // Write checks this snapshot, not the live port; Disconnect clears it.
            m_isOpened = m_Port.IsOpen;

            // The watcher thread starts here but stays idle until StartWatching stores a nonzero
            // tick.
            mWatcher = new Watcher(this);

            return true;
        }

        /// <summary>
        /// 포트를 해제
        /// </summary>
        public override void Disconnect()
        {
            // With no port there is nothing to close, so a second Disconnect returns here.
            if (m_Port == null)
                return;

            try
            {
                // If Close throws, the catch returns before the events are unhooked and before the
                // name and watcher are cleared, so m_Port stays set.
                m_Port.Close();

                m_Port.DataReceived -= m_fnDataReceived;
                m_Port.ErrorReceived -= m_fnErrorReceived;
                m_Port.PinChanged -= m_fnPinChanged;

                m_Port = null;
                m_isOpened = false;
                m_state = CommandType.Disconnected;
                if (DEBUG_LOG) ATrace.WriteLine("INFO. Close Serial Port ({0})", m_strPortName);
            }
            catch (Exception ex) 
            {
                ATrace.WriteLine("ERROR. Failed to close serial port({0}) - [{1}]", m_strPortName, ex.Message);
                return;
            }

            m_strPortName = string.Empty;

            // Dispose ends the watcher loop and joins its thread, so Disconnect can wait up to one
            // sleep interval (250 ms).
            if(mWatcher != null)
                mWatcher.Dispose();
        }

        /// <summary>
        /// 데이타를 write
        /// </summary>
        /// <param name="data">write data</param>
        /// <returns></returns>
        public override bool Write(byte[] data)
        {
            if(DEBUG_LOG) ATrace.WriteLine(">>> INFO. Write ");

            // When the flag is false, listeners get Disconnecting with command '>' and length 4,
            // the same form the Bluetooth device uses for a refused write.
            if (!m_isOpened)
            {
                if(DEBUG_LOG) ATrace.WriteLine(">>> ERROR. m_port.not open ");
                char cType = Convert.ToChar((byte)CommandType.Disconnecting);
                string strData = cType.ToString();
                Callback(CommandType.Disconnecting, '>', 'A', strData, 4);
                return false;
            }

            try
            {
                m_Port.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                ATrace.WriteLine("ERROR. Failed to write serial port ({0}) - [{1}]", data.Length, ex.Message);
                return false;
            }

            // A completed write marks the state Connected again, replacing an earlier Timeout
            // state.
            m_state = CommandType.Connected;
            return true;
        }

        /// <summary>
        /// 응답 감시 시작
        /// </summary>
        public void StartWatching()
        {
            // Arms the timeout for one reply: the watcher counts from now until data arrives or
            // the timeout fires. Without a watcher, as before any Connect, nothing happens.
            if (mWatcher != null)
                mWatcher.start();
        }

        /// <summary>
        /// SerialPort_ErrorReceived
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            SerialError serialError = e.EventType;
            ATrace.WriteLine("===>>> " + serialError.ToString());
        }
        /// <summary>
        /// SerialPort_PinChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">If e == CDChanged, check Serial Port.</param>
        void SerialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            SerialPinChange serialPinChange = e.EventType;
            // The link counts as lost only when carrier detect, clear to send and data set ready
            // are all low together; a change on just one line is ignored. The state check keeps
            // this to one Disconnected callback per loss.
            if (!m_Port.CDHolding && !m_Port.CtsHolding && !m_Port.DsrHolding)
            {
                if(m_state!=CommandType.Disconnected)
                {
                    ATrace.WriteLine(string.Format("ERROR. CarrierDetect:{0}, ClearToSend:{1}, DataSetReady:{2}", m_Port.CDHolding, m_Port.CtsHolding, m_Port.DsrHolding));
                    m_state = CommandType.Disconnected;
                    char cType = Convert.ToChar((byte)CommandType.Disconnected);
                    string strData = cType.ToString();
                    Callback(CommandType.Disconnected, '>', 'A', strData, 0);
                }
            }
        }

        void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int length = 0;
            
            try
            {
                // Read takes whatever is buffered, up to 4096 bytes, so one event may carry part
                // of a reply or several replies; no framing is applied here.
                length = m_Port.Read(m_RecvBuffer, 0, m_RecvBuffer.Length);
                // Any received data clears the pending timeout, so one timeout covers one request
                // awaiting a reply.
                // Data can arrive before Connect has made the watcher.
                if (mWatcher != null) mWatcher.reset();
            }
            catch (Exception ex)
            {
                ATrace.WriteLine("ERROR. Failed to receive data - [{0}]", ex.Message);
                // A failed read reports Disconnected once, reusing the last command, event, text
                // and length, but leaves the port open.
                if(m_state != CommandType.Disconnected) Callback(CommandType.Disconnected, m_commandType, m_eventType, m_buf, m_length);
                return;
            }

            // This handler runs on the serial port's event thread, so DataReceived handlers also
            // run there.
            OnDataReceived(m_RecvBuffer, length);
        }
        
        private Watcher mWatcher;

        /// <summary>
        /// Background poller that wakes every 250 ms. When armed, it raises a Timeout callback once
        /// more than 1000 ms have passed, then disarms itself. A tick of zero means disarmed: reset
        /// stores 0, and start stores the current TickCount.
        /// </summary>
        internal class Watcher : IDisposable
        {
            private Thread mThreadWatch;
            private bool mIsRunning;
            private int mTimeout = 1000;
            private int mSleepTime = 250;
            private int mTick;
            private SerialPortDevice mSPDevice;

            public Watcher(Object obj)
            {
                // The cast requires a SerialPortDevice; the watcher sets that device's state and
                // raises its callbacks directly.
                mSPDevice = (SerialPortDevice)obj;
                mTick = 0;
                mIsRunning = true;
                mThreadWatch = new Thread(new ThreadStart(this.WatchProc));
                mThreadWatch.IsBackground = true;
                mThreadWatch.Start();
            }

            /// <summary>
            /// Disarms, ends the loop and waits for the thread to finish, which takes up to one
            /// sleep period.
            /// </summary>
            public void Dispose()
            {
                reset();
                mIsRunning = false;
                mThreadWatch.Join();
                mThreadWatch = null;
            }

            public void reset()
            {
                mTick = 0;
            }

            public void start()
            {
                // TickCount turns negative after about 24.9 days of uptime, which still watches;
                // only a start exactly at zero is missed.
                mTick = System.Environment.TickCount;
            }

            private Boolean isWatching()
            {
                return mTick != 0;
            }

            private int getElapsedTime()
            {
                // Plain int subtraction wraps across TickCount rollover. For example, a start at
                // int.MaxValue - 100 and a current value of int.MinValue + 200 give 301.
                return System.Environment.TickCount - mTick;
            }

            private void WatchProc()
            {
                while (mIsRunning)
                {
                    System.Threading.Thread.Sleep(mSleepTime);
                    if (isWatching())
                    {
                        int elapsedTime = getElapsedTime();
                        // Example: armed at tick 5000, a check at 6000 sees 1000 and waits; the
                        // next check near 6250 sees 1250 and fires. So a timeout lands between
                        // just over 1000 ms and about 1250 ms after start.
                        if (elapsedTime > mTimeout)
                        {
                            mSPDevice.m_state = CommandType.Timeout;
                            char cType = Convert.ToChar((byte)CommandType.Timeout);
                            string strData = cType.ToString();
                            mSPDevice.Callback(CommandType.Timeout, '>', 'A', strData, 0);
                            // Disarming after firing gives one Timeout callback per StartWatching,
                            // not one every 250 ms.
                            reset();
                        }

                    }
                }
            }
        }

    }
}
