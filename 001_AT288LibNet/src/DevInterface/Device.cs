using System;
using SelbeNia.Diagnostics;

namespace AT288Lib.Net.DevInterface
{
    /// <summary>
    /// 연결에 대한 핸들러
    /// </summary>
    public delegate void AT288Handler(CommandType state, char commandType, char eventType, string buf, int length);
    /// <summary>
    /// Receives a fresh copy of just the bytes read, never the shared receive buffer.
    /// </summary>
    public delegate void DataReceivedEventHandler(byte[] data);

    /// <summary>
    /// The Device Class Implementation
    /// </summary>.
    public abstract class Device
    {

        /// <summary>
        /// Size of the shared receive buffer; one read never delivers more than 4096 bytes.
        /// </summary>
        public const int MAX_BUFFER_SIZE = 4096;

        private const string TAG = "DeviceAT288N";
        protected const bool DUMP = false;

        protected byte[] m_RecvBuffer;
        protected CommandType m_state;
        protected char m_commandType;
        protected char m_eventType;
        protected string m_buf;
        protected int m_length;

        public abstract string Address { get; }

        /// <summary>
        /// Device Class Constructor
        /// </summary>
        public Device() {
            m_state = CommandType.Disconnected;
            m_RecvBuffer = new byte[MAX_BUFFER_SIZE];
            m_state = CommandType.Disconnected;
            m_commandType = '>';    // AT288Command
            m_eventType = '0';      // AT288Event
            m_buf = null;
            m_length = 0;
            // One AsyncCallback reused for every handler BeginInvoke so EndInvoke is always called
            // and its exceptions are logged.
            m_fnEndCallback = new AsyncCallback(EndCallBack);
        }
        
        /// <summary>
        /// 통신없결을 위한 추상메소드
        /// </summary>
        /// <param name="address">address</param>
        /// <param name="baudrate">baudrate</param>
        /// <returns></returns>
        public abstract bool Connect(string address, int baudrate);
        
        /// <summary>
        /// 연결을 해제
        /// </summary>
        public abstract void Disconnect();
        
        /// <summary>
        /// 데이타를 write
        /// </summary>
        /// <param name="data">data</param>
        /// <returns></returns>
        public abstract bool Write(byte[] data);

        /// <summary>
        /// 스마트폰과 핸드리더가 연결되었는지 확인.
        /// </summary>
        /// <returns></returns>
        public abstract bool Connected();
        /// <summary>
        /// 연결중.
        /// </summary>
        /// <returns></returns>
        public abstract int Connecting();
      
        /// <summary>
        /// 현재 장치의 상태를 반환한다.
        /// </summary>
        public CommandType DeviceState
        {
            get { return m_state; }
        }
        
        /// <summary>
        /// Callback 명령어
        /// 
        /// '>':WRITE
        /// '<':READ
        /// </summary>
        public char DeviceCommandType
        {
            get { return m_commandType; }
        }

        /// <summary>
        /// Callback 이벤트
        /// </summary>
        public char DeviceEventType
        {
            get { return m_eventType; }
        }

        /// <summary>
        /// Callback 버퍼
        /// </summary>
        public string DeviceBuf
        {
            get { return m_buf; }
        }

        /// <summary>
        /// Callback 길이
        /// </summary>
        public int DeviceLength
        {
            get { return m_length; }
        }

        /// <summary>
        /// Received Data 이벤트
        /// </summary>
        public event DataReceivedEventHandler DataReceived;

        /// <summary>
        /// 이벤트
        /// </summary>
        public event AT288Handler AT288Handler;

        /// <summary>
        /// 사용주의, 팀장에게 반드시 질문바람. AT288LibNet::AT288Api::Callback(...)
        /// </summary>
        /// <param name="state">state</param>
        /// <param name="commandType">commandType</param>
        /// <param name="eventType">eventType</param>
        /// <param name="buf">buf</param>
        /// <param name="length">length</param>
        public void Callback(CommandType state, char commandType, char eventType, string buf, int length)
        {
            // Fields are stored before the handler runs so the Device* properties already hold
            // these values when it reads them.
            m_state = state;
            m_commandType = commandType;
            m_eventType = eventType;
            m_buf = buf;
            m_length = length;

            if (AT288Handler != null)
            {
                try
                {
                    // Delegate BeginInvoke runs each handler on a pool thread; the caller does not
                    // wait, and order between two callbacks is not guaranteed. Each handler goes
                    // with its call, so EndCallBack ends it on the same delegate.
                    foreach (AT288Handler handler in AT288Handler.GetInvocationList())
                        handler.BeginInvoke(state, commandType, eventType, buf, length, m_fnEndCallback, handler);
                }
                catch (Exception ex)
                {
                    ATrace.WriteLine("ERROR. Failed to begin callback event ({0}) - [{1}]", state, ex.Message);
                }
            }
        }

        /// <summary>
        /// onDataReceived
        /// </summary>
        /// <param name="data">data</param>
        /// <param name="length">length</param>
        protected void OnDataReceived(byte[] data, int length) 
        {
            if (DataReceived != null)
            {
                try
                {
                    // Copies first because the device reuses its receive buffer for the next read.
                    byte[] recvData = new byte[length];
                    Array.Copy(data, recvData, length);

                    // Runs synchronously on the receiving thread; a slow handler delays the next
                    // read.
                    DataReceived(recvData);
                }
                catch (Exception ex)
                {
                    ATrace.WriteLine("ERROR. Faield to DataReceived event ([{0}])", ex.Message);
                }
            }
        }

        private AsyncCallback m_fnEndCallback;
        private void EndCallBack(IAsyncResult ar)
        {
            try
            {
                // Needed to release the async call; exceptions thrown by the handler surface here
                // and are only logged.
                ((AT288Handler)ar.AsyncState).EndInvoke(ar);
            }
            catch (Exception ex)
            {
                ATrace.WriteLine("ERROR. Faield to end callback event - [{0}]", ex.Message);
            }
        }
    }
}
