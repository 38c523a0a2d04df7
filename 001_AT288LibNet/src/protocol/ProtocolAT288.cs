/*
 * Speaks a text protocol with a reader. Commands are ASCII frames that start with '>' or '~' and
 * end with CR LF, and they are written through a Device. Device_DataReceived fills a byte queue,
 * and the worker thread that Start launches cuts that queue into frames for ParsePacket. Blocking
 * senders add a Packet waiter to a shared list and sleep on its event until a reply handler
 * removes and signals it. Long memory reads and writes become a queue of chunk frames; each reply
 * posts the next chunk, and one callback delivers the final result. OnCheckTimeout runs a watchdog
 * that reports Timeout when replies stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AT288Lib.Net.DevInterface;
using SelbeNia.Diagnostics;
using System.Threading;
using SelbeNia.Util;
namespace AT288Lib.Net.protocol
{
    class ProtocolAT288
    {
        #region constants
        /// <summary>
        /// Action letters for property frames. BuildsetPacket puts such a letter right after
        /// '&gt;', and SendData treats an 'x' in that slot as a property write.
        /// </summary>
        public const char ACT_SET_PROPERTY = 'x';
        public const char ACT_GET_PROPERTY = 'y';
        public const char CMD_RESPONSE = ' ';
        /// <summary>
        /// Frame prefixes: '&gt;' starts command frames and their replies, and '~' starts extension
        /// frames. ReceiveWorker searches for these bytes to find where a frame begins, and
        /// ParsePacket drops any frame whose first character is neither.
        /// </summary>
        private const char PACKET_COMMAND_CODE = '>';
        private const char PACKET_EXTENTION_CODE = '~';
        /// <summary>
        /// Extension codes are the character after '~' in both the request (from BuildPacket) and
        /// the reply. ParsePacket's extension branch switches on this code, and SetResponseEX
        /// matches it against a waiting Packet's Command.
        /// </summary>
        public const char PROPEX_GET_ALL = '0';
        public const char PROPEX_POWER = '1';
        public const char PROPEX_POWER_GAIN = '2';
        public const char PROPEX_TAG_TYPE = '3';
        public const char PROPEX_CONNECT_TYPE = '4';
        public const char PROPEX_INVENTORY_MOD = '5';
        public const char PROPEX_STORED_MODE = '6';
        public const char PROPEX_SHOW_SERIAL_NO = '8';
        public const char PROPEX_BATTERY_STATE = '9';
        public const char PROPEX_GET_STORED_DATA = 'a';
        public const char PROPEX_DEL_STORED_DATA = 'b';
        public const char PROPEX_SERIAL_NO = 's';
        public const char PROPEX_NATIONAL_CODE = 'n';
        public const char PROPEX_VERSION = 'v';
        /// <summary>
        /// Command letter of the chunked memory-inventory frames that InventoryMemory builds, in
        /// the form "&gt;i bank offset length [mask]".
        /// </summary>
        public const char CMD_INVENTORY_MEMORY = 'i';
        /// <summary>
        /// Command letters of '&gt;' replies. 'A' carries a one-character status whose character
        /// code is a CommandType value, 'C' carries a hexadecimal result code and 'T' carries tag
        /// data. ParsePacket handles each of these separately and sends every other letter to its
        /// property branch.
        /// </summary>
        public const char Act_Action = 'A';
        public const char ACT_Response = 'C';
        public const char ACT_ReadTag = 'T';
        private const int POS_PREFIX = 0;
        private const int POS_COMMAND = 1;
        private const int POS_SUB_COMMAND = 2;
        private const int POS_DATA = 3;
        /// <summary>
        /// SendData compares the second byte of an outgoing frame with CMD_SET_PARAM to spot
        /// property writes. In those frames the fourth byte holds the property code.
        /// </summary>
        public const char CMD_SET_PARAM = 'x';
        public const char CMD_GET_PARAM = 'y';
        private const char COMMANDTYPE_NORMAL = '>';
        private const char COMMANDTYPE_EXTENSION = '~';
        private const char COMMANDTYPE_PROPERTY = 'y';
        /// <summary>
        /// Bits ORed into m_nActivateFlags as the version, tag-type, connection-type and
        /// inventory-mode replies arrive while the state is Connected. ACTIVATEFLAG_ALL is 1|2|4|8
        /// = 15, and reaching it in any order makes ParsePacket raise Activate.
        /// </summary>
        public const int ACTIVATEFLAG_VERSION = 1;
        public const int ACTIVATEFLAG_TAGTYPE = 2;
        public const int ACTIVATEFLAG_CONNECTION_TYPE = 4;
        public const int ACTIVATEFLAG_INVENTORY_TYPE = 8;
        public const int ACTIVATEFLAG_ALL = 15;
        /// <summary>
        /// Property codes. In a '&gt;' reply the command character is one of these, and SetResponse
        /// matches it against the sub-command that a SendPacket caller sent. SendData also checks
        /// PROP_SAVE_OPTION to decide whether to skip watching.
        /// </summary>
        public const char PROP_VERSION_ACK = 'v';
        public const char PROP_SAVE_OPTION = 'a';
        public const char PROP_BUZZER = 'b';
        public const char PROP_CONTINUOUS_MODE = 'c';
        public const char PROP_SET_DEFAULT = 'd';
        public const char PROP_ANTENA_STATUS = 'e';
        public const char PROP_ANTENA_SWITCHING_TIME = 'j';
        public const char PROP_POWER_GAIN = 'p';
        public const char PROP_START_Q_VALUE = 'q';
        public const char PROP_READER_IP_ADDRESS = 'r';
        public const char PROP_READER_MODE = 'x';
        public const char PROP_SERVER_IP_ADDRESS = 'z';
        public const char PROP_POWER_IDLE_TIME = '0';
        public const char PROP_BAUDRATE = '1';
        public const char PROP_NET_PORT = '2';
        public const char PROP_REPEAT_TAG_REPORT_TIME = '3';
        public const char PROP_GPIO_DELAY = '4';
        public const char PROP_GPIO_OUT_PORT_STATUS = '5';
        public const char PROP_SERVER_ACCESS_TIME = '6';
        public const char PROP_MIN_Q_VALUE = '[';
        public const char PROP_MAX_Q_VALUE = ']';
        public const char PROP_GLOBAL_BAND = 'f';
        public const char PROP_LINK_MODE = '7';
        public const char PROP_SELECT_ACTION = '8';
        public const char PROP_SELECT_BANK = '9';
        public const char PROP_SELECT_OFFSET = ';';
        public const char PROP_SELECT_SESSION = 's';
        public const char PROP_ACCESS_PASSWORD = 'w';
        public const char PROP_GPIO_IN_STATUS = '-';
        public const char PROP_PACKET_OPTION = 'i';
        public const char PROP_VERSION = 'v';
        private const string TAG = "ProtocolAT288N";
        /// <summary>
        /// Default in milliseconds for both m_nTimeout, which is how long WaitResponse blocks, and
        /// m_nMaxTimeout, which is how much silence the watchdog allows.
        /// </summary>
        private const int DEFAULT_TIMEOUT = 3000;
        private const int RESULT_CODE_LENGTH = 4;
        /// <summary>
        /// ParsePacket compares only this string's length, 8, with the length of a version reply;
        /// its characters are not compared.
        /// </summary>
        private const string USE_SERIAL_NO_VERSION = "13050700";
        /// <summary>
        /// Characters per tag word in write data. WriteMemory trims its last chunk to a multiple of
        /// four characters, so 6 characters become 4.
        /// </summary>
        private const int WORD_UNIT = 4;
        /// <summary>
        /// Chunk limits per frame. AT288N reads up to 64 words and writes 16 words (64 characters).
        /// AT288N_MA writes 7 words (28 characters). AT288N_MA, and ReadMemory on any other model,
        /// read 32 words.
        /// </summary>
        private const int MAX_WRITE_WORD = 16;
        private const int MAX_WRITE_WORD_MA = 7;
        private const int MAX_READ_WORD = 64;
        private const int MAX_READ_WORD_MA = 32;
        /// <summary>
        /// Size of m_pBuffer, which the constructor and each memory operation allocate afresh.
        /// </summary>
        private const int MAX_BUFFER = 4096;
        private const int MAX_SHIFT = 4;
        private const int SHIFT_INTERVAL = 2;
        private const byte PACKET_PREFIX = 126;
        private const int CRC_SIZE = 2;
        private const byte PACKET_SET_PREFIX = 62;
        private const int SSI_HEADER_LENGTH = 4;
        #endregion

        #region private member variables
        /// <summary>
        /// Activation bitset built from the ACTIVATEFLAG_* values. It starts at zero, and
        /// ParsePacket only ORs bits into it.
        /// </summary>
        private int m_nActivateFlags;
        /// <summary>
        /// FIFO of chunk frames for the running memory operation. The head is the frame in flight;
        /// ParsePacket pops it when its reply arrives and then posts the new head. Access is
        /// guarded by m_csCommands.
        /// </summary>
        private List<ProtocolAT288.LPCOMMAND> m_lstCommands;
        /// <summary>
        /// Lock object for every access to m_lstCommands, which both the calling thread and the
        /// receive worker touch.
        /// </summary>
        private Object m_csCommands;
        private byte[] m_pBuffer;
        private ConnectType m_ConnectType;
        /// <summary>
        /// Set by Start and used for every write and callback. Before Start a send throws inside
        /// SendData, which turns the exception into false.
        /// </summary>
        private Device m_Device;
        private Reader m_reader;
        /// <summary>
        /// Set to true by each send method before it writes.
        /// </summary>
        private bool m_isBypassMode;
        /// <summary>
        /// Delegate created once in the constructor, so Stop unsubscribes the same instance that
        /// Start subscribed.
        /// </summary>
        private DataReceivedEventHandler m_fnDataReceived;
        /// <summary>
        /// Holds bytes from the device's receive event until ReceiveWorker consumes them; the
        /// producer and the consumer run on different threads.
        /// </summary>
        private ByteQueue m_Queue;
        private Thread m_RecvThread;
        /// <summary>
        /// Run flag of the worker, despite its name: the loop continues while it is true. Start
        /// sets it true and Stop sets it false.
        /// </summary>
        private bool m_isExitRecvThread;
        /// <summary>
        /// Blocking senders that are waiting for a reply. Add, Remove and the matching scans all
        /// lock on the list itself.
        /// </summary>
        private List<Packet> m_lstPackQueue;
        /// <summary>
        /// How long WaitResponse blocks, in milliseconds; it is exposed through the Timeout
        /// property.
        /// </summary>
        private int m_nTimeout;
        private List<int> m_lockList;
        /// <summary>
        /// Every send and post method refuses with OtherError unless this field is ActionType.None.
        /// </summary>
        private ActionType m_LastCommand;
        /// <summary>
        /// Protocol state as the replies report it. It decides whether activation flags are
        /// collected and which operations send a stop after a result.
        /// </summary>
        private CommandType pro_State;
        private bool m_isUseSerialNo;
        private ModelType m_ModelType;
        private AccessModeType m_AccessMode;
        private TagType m_TagType;
        /// <summary>
        /// Data of the 'T' replies of a chunked read, concatenated in order until the last chunk's
        /// reply delivers it in one callback.
        /// </summary>
        private string m_readMemoryData;
        /// <summary>
        /// TickCount of the last watchdog tick or arming, so each OnCheckTimeout call adds only the
        /// time since then.
        /// </summary>
        private int m_dwLastTime;
        /// <summary>
        /// Watchdog accumulator: -1 means disarmed, otherwise it counts milliseconds since arming.
        /// Sends arm it at 0, and every '&gt;' or '~' frame received sets it back to -1.
        /// </summary>
        private int m_nWatchTime;
        /// <summary>
        /// How many milliseconds of silence the watchdog allows before it reports Timeout.
        /// </summary>
        private int m_nMaxTimeout;
        /// <summary>
        /// While true, ParsePacket drops 'A' status frames, so status callbacks don't interleave
        /// with a chunked read or write.
        /// </summary>
        private bool m_ReadWriteOperation;
        /// <summary>
        /// Model flags taken from the version reply's "tg" or "ma" prefix. They pick the chunk
        /// sizes of the memory operations, and m_isAT288N is tested first.
        /// </summary>
        private bool m_isAT288N;
        private bool m_isAT288N_MA;
        /// <summary>
        /// Gates the verbose trace lines. Nothing in the class assigns it, so it keeps its default
        /// of false.
        /// </summary>
        private bool DEBUG_LOG;
        /// <summary>
        /// CR LF ends every outgoing frame except the bare stop "3", and it marks the end of each
        /// incoming frame for ReceiveWorker.
        /// </summary>
        private readonly byte[] PACKET_SUFFIX = new byte[2] { 0x0d, 0x0a };
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves the object Disconnected, with the watchdog disarmed and no device; nothing is
        /// sent or received until Start.
        /// </summary>
        public ProtocolAT288()
        {
            this.m_pBuffer = new byte[MAX_BUFFER];
            // Serial numbers stay off until a version reply turns them on.
            this.m_isUseSerialNo = false;
            this.m_ModelType = ModelType.None;
            this.m_AccessMode = AccessModeType.User;
            // Gen2 is assumed until a tag-type reply says otherwise, so ReadMemory builds 'r'
            // frames by default.
            this.m_TagType = TagType.ISO18000_6C_GEN2;
            // Bluetooth is assumed until a connection-type reply records the real link during
            // activation.
            this.m_ConnectType = ConnectType.Bluetooth;
            // The collection of command packets
            this.m_lstCommands = new List<ProtocolAT288.LPCOMMAND>();
            // The object to access on the collection of command packets
            this.m_csCommands = new Object();
            // Filled by Lock. GetLockMask and GetLockAction iterate this list, so calling either
            // before Lock throws on the null list.
            this.m_lockList = null;

            this.m_Device = null;

            this.m_fnDataReceived = new DataReceivedEventHandler(Device_DataReceived);
            this.m_Queue = new ByteQueue();
            this.m_RecvThread = null;

            m_isExitRecvThread = false;
            m_isBypassMode = false;

            m_lstPackQueue = new List<Packet>();

            // Both limits start at the 3000 ms default; only m_nTimeout has a setter.
            m_nTimeout = DEFAULT_TIMEOUT;
            m_nMaxTimeout = DEFAULT_TIMEOUT;
            m_LastCommand = ActionType.None;
            m_readMemoryData = "";
            // The state stays Disconnected until Start sets it to Connected.
            pro_State = CommandType.Disconnected;
            m_nWatchTime = -1;
            m_dwLastTime = 0;


        }
        #endregion

        #region Properties
        public bool isUseSerialNo
        {
            get { return m_isUseSerialNo; }
        }

        public bool IsBypassMode
        {
            get { return m_isBypassMode; }
            set { m_isBypassMode = value; }
        }

        /// <summary>
        /// AT288 or AT288Japan once a '&gt;v' version reply has arrived, and ModelType.None before
        /// that.
        /// </summary>
        public ModelType ModelType
        {
            get { return m_ModelType; }
        }

        /// <summary>
        /// In User mode, national-code replies are reported with a length two characters shorter
        /// than in Admin mode.
        /// </summary>
        public AccessModeType AccessMode
        {
            get { return m_AccessMode; }
            set { m_AccessMode = value; }
        }

        /// <summary>
        /// Only the reply wait uses this value; the watchdog keeps its own limit in m_nMaxTimeout.
        /// </summary>
        public int Timeout
        {
            get { return m_nTimeout; }
            set { m_nTimeout = value; }
        }
        #endregion

        #region Start/Stop


        /// <summary>
        /// Starts a session. It subscribes to the device's data event, marks the state Connected
        /// and launches the receive worker, then stamps the watchdog clock while leaving the
        /// watchdog disarmed.
        /// </summary>
        public void Start(Device device, Reader reader)
        {
            this.m_Device = device;
            this.m_reader = reader;
            // Bytes that arrive before the worker runs simply wait in m_Queue.
            this.m_Device.DataReceived += this.m_fnDataReceived;

            // Connected is the state in which ParsePacket counts activation replies.
            pro_State = CommandType.Connected;

            // Set before the thread starts, so a Stop right after Start ends the worker.
            m_isExitRecvThread = true;
            this.m_RecvThread = new Thread(new ThreadStart(ReceiveWorker));
            // Frame parsing, and the device callbacks it raises, run on this new thread and not on
            // the caller's thread.
            this.m_RecvThread.Start();

            m_dwLastTime = System.Environment.TickCount;
            // Stays disarmed until the first send that arms it starts the count.
            m_nWatchTime = -1;
        }

        /// <summary>
        /// Watchdog tick for a periodic timer whose state object is a TimerState; the cast throws
        /// for any other state. Each tick adds the time since the previous tick to an armed watch.
        /// For example, with the last tick at 1000, the current tick at 1250 and the watch at 2900,
        /// the watch becomes 3150. That reaches the 3000 ms default and fires Timeout.
        /// </summary>
        public void OnCheckTimeout(Object state)
        {
            int nCurrTime = System.Environment.TickCount;
            // TickCount wraps around, but with the default unchecked arithmetic the int
            // subtraction still yields the true gap between two ticks.
            int nTimeElapsed = nCurrTime - m_dwLastTime;

            // A disarmed watch (-1) doesn't accumulate and can't reach the limit, so such ticks
            // only advance m_dwLastTime.
            if (m_nWatchTime >= 0)
            {
                m_nWatchTime += nTimeElapsed;
            }

            // Once the accumulated time reaches m_nMaxTimeout, the watch is disarmed and state
            // becomes Timeout. All queued chunk commands are dropped, the read/write flag is
            // cleared, and a StopOperation callback is raised with a one-character payload of
            // code 4.
            if (m_nWatchTime >= m_nMaxTimeout)
            {
                // Disarming first makes the timeout fire once per armed period rather than on
                // every later tick.
                m_nWatchTime = -1;
                pro_State = CommandType.Timeout;
                m_ReadWriteOperation = false;
                char ch = System.Convert.ToChar((byte)CommandType.Timeout);
                String packet = ch.ToString();
                // Queued chunks are dropped, so a late result finds no next chunk to post and goes
                // straight to the callback.
                RemoveAllCommand();
                m_Device.Callback(CommandType.StopOperation, PACKET_COMMAND_CODE, Act_Action, packet, 4);
            }

            ((TimerState)state).count += 1;

            // Stamped on every tick, armed or not, so the next tick measures only its own
            // interval.
            m_dwLastTime = nCurrTime;
        }

        /// <summary>
        /// Ends the session. It clears the worker's run flag, waits for the worker to finish,
        /// unsubscribes and hands back the device. Device callbacks run on the worker, so calling
        /// Stop from one of them would make Join wait on its own thread. Stop throws if Start never
        /// ran, because m_Device is then null.
        /// </summary>
        public Device Stop()
        {
            if (this.m_RecvThread != null)
            {
                // Clearing the flag lets the loop end at its next check, which comes after at most
                // one 10 ms idle sleep or the frame currently being parsed.
                this.m_isExitRecvThread = false;
                if (this.m_RecvThread.IsAlive)
                {
                    this.m_RecvThread.Join();
                }
                // Cleared so that a second Stop skips the join.
                this.m_RecvThread = null;
            }

            this.m_Device.DataReceived -= this.m_fnDataReceived;
            return this.m_Device;
        }
        #endregion
        #region PackBuild
        /// <summary>
        /// Builds a '&gt;' frame with spaces between the fields. For example, cmd 'y' and subCmd
        /// 'v' give "&gt;y v", and adding data "1" gives "&gt;y v 1". Because the sub-command lands
        /// at index 3, SendData can read a property code from that byte.
        /// </summary>
        private string BuildsetPacket(Char cmd, Char subCmd, string data)
        {
            string strPacket = string.Empty;

            if (string.IsNullOrEmpty(data))
            {
                strPacket =
                    string.Format("{0}{1} {2}",
                    PACKET_COMMAND_CODE, cmd, subCmd);
            }
            else
            {
                strPacket =
                    string.Format("{0}{1} {2} {3}",
                    PACKET_COMMAND_CODE, cmd, subCmd, data);
            }

            return strPacket;
        }


        /// <summary>
        /// Builds an extension frame with no separators: cmd '5', subCmd '1' and data "0" give
        /// "~510".
        /// </summary>
        private string BuildPacket(Char cmd, Char subCmd, String data)
        {
            string strPacket = string.Empty;
            if (string.IsNullOrEmpty(data))
            {
                strPacket =
                    string.Format("{0}{1}{2}",
                        PACKET_EXTENTION_CODE, cmd, subCmd);
            }
            else
            {
                strPacket =
                    string.Format("{0}{1}{2}{3}",
                        PACKET_EXTENTION_CODE, cmd, subCmd, data);
            }

            return strPacket;
        }

        /// <summary>
        /// Shortest extension frame, "~" plus the code; '9' gives "~9".
        /// </summary>
        private string BuildPacket(Char cmd)
        {
            string strPacket = string.Empty;
            strPacket =
                string.Format("{0}{1}",
                    PACKET_EXTENTION_CODE, cmd);

            return strPacket;
        }

        /// <summary>
        /// Builds an extension frame with a space before the data: '1' and "1" give "~1 1".
        /// SendPacketEX uses this form whenever its data isn't empty.
        /// </summary>
        private string BuildPacket(Char cmd, String data)
        {
            string strPacket = string.Empty;
            strPacket =
                string.Format("{0}{1} {2}",
                    PACKET_EXTENTION_CODE, cmd, data);

            return strPacket;
        }

        /// <summary>
        /// Builds inventory frames. The stop code '3' is sent bare, without '&gt;', and it clears
        /// the chunk queue so no queued chunk is posted after it. Any other code becomes "&gt;cmd"
        /// or "&gt;cmd mask".
        /// </summary>
        private string InventoryBuildPacket(Char cmd, string lpszMask)
        {
            string strPacket = string.Empty;

            if (cmd == '3')
            {
                RemoveAllCommand();
                strPacket = string.Format("{0}", cmd);
            }
            else
            {
                if (string.IsNullOrEmpty(lpszMask))
                {
                    strPacket =
                        string.Format("{0}{1}",
                        PACKET_COMMAND_CODE, cmd);
                }
                else
                {
                    strPacket =
                        string.Format("{0}{1} {2}",
                        PACKET_COMMAND_CODE, cmd, lpszMask);
                }
            }
            return strPacket;
        }
        #endregion


        #region Post/Send Packet
        /// <summary>
        /// Posts "~cmd" without waiting for a reply. It arms the watchdog at 0 and then blocks the
        /// caller for 500 ms before returning.
        /// </summary>
        public ResultCode PostAllPacketEX(Char cmd)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>>. Protocol::PostAllPacketEX ");
            string packet = BuildPacket(cmd);

            // Every post and send method makes this same check before writing.
            if (m_LastCommand != ActionType.None)
            {
                ResultCode nRet = ResultCode.OtherError;
                ATrace.WriteLine("ERROR. Protocol::Failed to pock data ({0}) - [{1}]",
                                                packet, ResultCodeHelper.GetString(nRet));
                return nRet;
            }

            if (DEBUG_LOG) ATrace.WriteLine(">>>. Protocol::PostAllPacketEX ");

            // Marks bypass mode before writing, as every send method does.
            m_isBypassMode = true;
            if (!SendData(packet))
                return ResultCode.NonSpecificError;

            // The watchdog is armed only after a successful write; a failed write leaves it as it
            // was.
            m_nWatchTime = 0;
            m_dwLastTime = System.Environment.TickCount;

            Thread.Sleep(500);
            if (DEBUG_LOG) ATrace.WriteLine("<<<. Protocol::PostAllPacketEX ");
            return ResultCode.Success;
        }

        /// <summary>
        /// Posts an inventory command without waiting for a reply. For the stop code it first
        /// clears m_ReadWriteOperation, so 'A' status frames reach the callback again.
        /// </summary>
        public ResultCode InventoryPostPacket(Char cmd, string lpszMask)
        {
            if (cmd == '3') m_ReadWriteOperation = false;

            // The frame is built before the busy check, so a stop clears the chunk queue even when
            // the send is then refused.
            string packet = InventoryBuildPacket(cmd, lpszMask);

            if (m_LastCommand != ActionType.None)
            {
                ResultCode nRet = ResultCode.OtherError;
                ATrace.WriteLine("ERROR. Protocol::Failed to pock data ({0}) - [{1}]",
                                                    packet, ResultCodeHelper.GetString(nRet));
                return nRet;
            }

            m_isBypassMode = true;
            if (!SendData(packet))
                return ResultCode.NonSpecificError;

            // Unlike most posts, this one disarms the watchdog, so a long-running inventory with
            // no replies doesn't raise Timeout.
            m_nWatchTime = -1;
            m_dwLastTime = System.Environment.TickCount;

            Thread.Sleep(150);
            return ResultCode.Success;
        }


        /// <summary>
        /// Posts "~cmd" and leaves the watchdog untouched, unlike PostAllPacketEX and the overload
        /// that takes data.
        /// </summary>
        public ResultCode PostPacketEX(Char cmd)
        {
            string packet = BuildPacket(cmd);

            if (m_LastCommand != ActionType.None)
            {
                ResultCode nRet = ResultCode.OtherError;
                ATrace.WriteLine("ERROR. Protocol::Failed to pock data ({0}) - [{1}]",
                                                packet, ResultCodeHelper.GetString(nRet));
                return nRet;
            }

            m_isBypassMode = true;
            if (!SendData(packet))
                return ResultCode.NonSpecificError;

            Thread.Sleep(150);
            return ResultCode.Success;
        }
        /// <summary>
        /// Posts "~cmd data" without waiting, arms the watchdog at 0 and pauses 150 ms.
        /// </summary>
        public ResultCode PostPacketEX(Char cmd, String data)
        {
            string packet = BuildPacket(cmd, data);

            if (m_LastCommand != ActionType.None)
            {
                ResultCode nRet = ResultCode.OtherError;
                ATrace.WriteLine("ERROR. Protocol::Failed to pock data ({0}) - [{1}]",
                                                packet, ResultCodeHelper.GetString(nRet));
                return nRet;
            }

            m_isBypassMode = true;
            if (!SendData(packet))
                return ResultCode.NonSpecificError;

            m_nWatchTime = 0;
            m_dwLastTime = System.Environment.TickCount;

            Thread.Sleep(150);
            return ResultCode.Success;
        }

        /// <summary>
        /// Blocks for the next result ('C') reply, which setWriteResponse hands to this waiter. A
        /// send failure is reported as AckHearteat, not as a send error.
        /// </summary>
        public ResultCode InventorySendPacket(String lpszCommand)
        {
            // The caller passes a complete frame, which is sent unchanged.
            string packet = null;

            packet = lpszCommand;

            String response = null;
            ResultCode nRet = ResultCode.Success;

            //If another command ismaking progress, it returns 'ERROR_OTHER_ERROR'

            m_isBypassMode = true;
            // m_isBypassMode is set before the busy check, so it becomes true even when the send
            // is refused.
            if (m_LastCommand != ActionType.None)
            {
                nRet = ResultCode.OtherError;
                ATrace.WriteLine("ERROR. Protocol::Failed to send data ({0}) - [{1}]",
                                                                    packet, ResultCodeHelper.GetString(nRet));
                return nRet;
            }

            //Send a command packet
            if (!SendData(packet))
            {
                nRet = ResultCode.AckHearteat;
                return nRet;
            }

            //If failed to receive the response from the device, it returns'ERROR_TIMEOUT'
            if ((response = WaitResponse(lpszCommand)) == null)
            {
                // When the wait times out, WaitResponse has already taken the waiter out of the
                // list.
                nRet = ResultCode.Timeout;
                ATrace.WriteLine("ERROR. Protocol::Failed to Timeout ({0}) - [{1}]",
                                                                    packet, ResultCodeHelper.GetString(nRet));
                return nRet;
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::SendPacket({0}, {1})", response, response.Length);

            // Success only means that some 'C' reply arrived. Its result code isn't checked here;
            // ParsePacket passes it on through the device callback.
            return ResultCode.Success;
        }

        /// <summary>
        /// Writes an already-built frame, arms the watchdog at 0 and pauses 150 ms. The memory,
        /// lock, kill and filter operations and ParsePacket's chunk chaining all post through this
        /// method. Unlike InventoryPostPacket, it never clears the chunk queue, not even for "3".
        /// </summary>
        public ResultCode InventoryPacket(String lpszCommand)
        {
            string packet = lpszCommand;

            if (m_LastCommand != ActionType.None)
            {
                ResultCode nRet = ResultCode.OtherError;
                ATrace.WriteLine("ERROR. Protocol::Failed to pock data ({0}) - [{1}]",
                                                    packet, ResultCodeHelper.GetString(nRet));
                return nRet;
            }

            m_isBypassMode = true;
            if (!SendData(packet))
                return ResultCode.NonSpecificError;

            m_nWatchTime = 0;
            m_dwLastTime = System.Environment.TickCount;

            Thread.Sleep(150);
            return ResultCode.Success;
        }

        public ResultCode PostPacket(Char cmd, Char subCmd, bool isTimeout)
        {
            // Overload without data, which gives a frame such as ">y v".
            return PostPacket(cmd, subCmd, null, isTimeout);
        }

        /// <summary>
        /// Posts a '&gt;' frame built by BuildsetPacket without waiting for the reply.
        /// </summary>
        public ResultCode PostPacket(Char cmd, Char subCmd,
                                                            String data, bool isTimeout)
        {
            string packet = BuildsetPacket(cmd, subCmd, data);

            if (m_LastCommand != ActionType.None)
            {
                ResultCode nRet = ResultCode.OtherError;
                ATrace.WriteLine("ERROR. Protocol::Failed to pock data ({0}) - [{1}]",
                                                packet, ResultCodeHelper.GetString(nRet));
                return nRet;
            }

            m_isBypassMode = true;
            if (!SendData(packet))
                return ResultCode.NonSpecificError;

            // isTimeout true arms the watchdog at 0, and false disarms it.
            if (isTimeout)
            {
                m_nWatchTime = 0;
            }
            else
            {
                m_nWatchTime = -1;
            }
            m_dwLastTime = System.Environment.TickCount;

            Thread.Sleep(150);
            return ResultCode.Success;
        }

        public String SendPacketEX(Char cmd, bool isTimeout)
        {
            // Overload without data, which sends just "~cmd".
            return SendPacketEX(cmd, null, isTimeout);
        }

        /// <summary>
        /// Sends an extension frame and blocks for the '~' reply with the same code, which
        /// SetResponseEX hands over. It returns null when another command is busy, the write fails,
        /// no reply arrives within m_nTimeout, or data was given and the reply differs. For
        /// example, code '1' with data "1" sends "~1 1"; a reply "~11" yields "1", which equals the
        /// data, so "1" is returned.
        /// </summary>
        public String SendPacketEX(Char cmd, String data, bool isTimeout)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::SendPacketEX({0}, {1})", cmd, data);
            string packet = null;
            if (string.IsNullOrEmpty(data))
            {
                packet = BuildPacket(cmd);
            }
            else
            {
                packet = BuildPacket(cmd, data);
            }


            m_isBypassMode = true;
            String response = null;
            ResultCode nRet = ResultCode.Success;

            //If another command ismaking progress, it returns 'ERROR_OTHER_ERROR'
            if (m_LastCommand != ActionType.None)
            {
                nRet = ResultCode.OtherError;
                ATrace.WriteLine("ERROR. Protocol::Failed to send data ({0}) - [{1}]",
                                                                    packet, ResultCodeHelper.GetString(nRet));
                // Every failure path returns null; only the trace lines tell busy, write failure
                // and timeout apart.
                return response;
            }

            //Send a command packet
            if (!SendData(packet))
            {
                return response;
            }

            //If failed to receive the response from the device, it returns'ERROR_TIMEOUT'
            if ((response = WaitResponse(cmd)) == null)
            {
                nRet = ResultCode.Timeout;
                ATrace.WriteLine("ERROR. Protocol::Failed to Timeout ({0}) - [{1}]",
                                                                    packet, ResultCodeHelper.GetString(nRet));
                return response;
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::SendPacketEX({0}, {1})", response, response.Length);


            // The watchdog is set only after a reply has arrived; on any early null return it
            // stays as it was.
            if (isTimeout)
            {
                m_nWatchTime = 0;
            }
            else
            {
                m_nWatchTime = -1;
            }
            m_dwLastTime = System.Environment.TickCount;

            // When data was given, the reply must echo it exactly. Without data, the reply is the
            // requested value.
            if (!string.IsNullOrEmpty(data))
            {
                if (data == response)
                {
                    if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::SendPacketEX({0}, {1}, {2})  -[SUCCESS]", cmd, data, response);
                    return response;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::SendPacketEX({0}, {1})  -[SUCCESS]", cmd, response);
                return response;
            }
        }

        public String SendPacket(Char cmd, Char subCmd, bool isTimeout)
        {
            // Overload without data, which sends a frame such as ">y v".
            return SendPacket(cmd, subCmd, null, isTimeout);
        }

        /// <summary>
        /// Sends a '&gt;' frame and blocks for the reply whose command letter equals subCmd. For
        /// example, "&gt;y v" is answered by a frame starting "&gt;v"; ParsePacket's property
        /// branch hands that frame to SetResponse, and its data is returned. Null means busy, write
        /// failure or timeout.
        /// </summary>
        public String SendPacket(Char cmd, Char subCmd, String data, bool isTimeout)
        {
            m_isBypassMode = true;
            string strPacket = null;
            strPacket = BuildsetPacket(cmd, subCmd, data);

            String szResponse = null;
            ResultCode nResult = ResultCode.Success;

            //If another command ismaking progress, it returns 'ERROR_OTHER_ERROR'
            if (m_LastCommand != ActionType.None)
            {
                nResult = ResultCode.OtherError;
                ATrace.WriteLine("ERROR. Protocol::Failed to send data ({0}) - [{1}]",
                                                                    strPacket, ResultCodeHelper.GetString(nResult));
                return szResponse;
            }

            //Send a command packet
            if (!SendData(strPacket))
            {
                // A failed write returns null without a trace line here; SendData has already
                // traced any exception.
                return szResponse;
            }
            //If failed to receive the response from the device, it returns'ERROR_TIMEOUT'
            if ((szResponse = WaitResponse(cmd, subCmd)) == null)
            {
                nResult = ResultCode.Timeout;
                ATrace.WriteLine("ERROR. Protocol::Failed to Timeout data ({0}) - [{1}]",
                                                                    strPacket, ResultCodeHelper.GetString(nResult));
                return szResponse;
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::SendPacket({0}, {1})", szResponse, szResponse.Length);


            // As in SendPacketEX, the watchdog changes only after a reply has arrived.
            if (isTimeout)
            {
                m_nWatchTime = 0;
            }
            else
            {
                m_nWatchTime = -1;
            }
            m_dwLastTime = System.Environment.TickCount;

            return szResponse;
        }
        #endregion
        #region DataIn/Out
        /// <summary>
        /// Writes one frame to the device. It returns false when the write fails or any exception
        /// is thrown, and it traces the exception. Before writing, it decides whether a serial
        /// device should start watching.
        /// </summary>
        bool SendData(string pack)
        {
            bool isFlushrequire = true;
            try
            {
                if (DEBUG_LOG) ATrace.WriteLine(">>>. Protocol::SendData ");

                byte[] buffer = null;

                // The stop code goes out as the single byte '3'. Everything else gets CR LF
                // appended, so ">y v" becomes the six bytes ">y v\r\n".
                if (pack == "3")
                    buffer = Encoding.ASCII.GetBytes(pack);
                else buffer = Encoding.ASCII.GetBytes(string.Format("{0}{1}", pack, '\r' + "\n"));

                if (buffer == null)
                {
                    ATrace.WriteLine("ERROR. Protocol::Failed to send data ({0})", pack);
                    return false;
                }

                if (buffer.Length > 0)
                {
                    // A first byte of '3' marks the stop frame.
                    if (buffer[0] == '3')
                    {
                        isFlushrequire = false;
                    }
                    else
                    {
                        // In a '>x' frame from BuildsetPacket, byte 2 is the space and byte 3 is
                        // the property code, so ">x b 1" is read as property 'b'.
                        if (buffer[1] == CMD_SET_PARAM)
                        {
                            // The byte is cast to PropertyType, and the properties listed here
                            // skip watching.
                            switch ((PropertyType)buffer[3])
                            {
                                case PropertyType.Buzzer:
                                case PropertyType.AntennaSwitchingTime:
                                case PropertyType.PowerIdleTime:
                                case PropertyType.AutoPowerOff:
                                    isFlushrequire = false;
                                    break;
                            }

                            // PROP_SAVE_OPTION is compared on its own, as a character code, next
                            // to the PropertyType cases.
                            if (buffer[3] == Convert.ToByte(PROP_SAVE_OPTION)) isFlushrequire = false;
                        }
                        // A 'b' in the command slot also skips watching, whichever prefix comes
                        // before it.
                        if (buffer[1] == 'b')
                        {
                            isFlushrequire = false;
                        }
                    }
                }

                // Watching is started on every send except stop, buzzer ('b'), save option and a
                // few set-property writes. Only a serial device has a watcher.
                if (isFlushrequire && m_Device is SerialPortDevice)
                {
                    ((SerialPortDevice)m_Device).StartWatching();
                }

                // Watching may already have started when a write fails; the caller only sees
                // false.
                if (m_Device.Write(buffer) == false) {
                    return false;
                }

                if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::SEND. [{0:000}] [{1}]", buffer.Length, pack);

            }
            catch (Exception e)
            {
                ATrace.WriteLine("ERROR. Protocol::Failed to send data ({0}) - [{1}]", pack, e.Message);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs on its own thread while m_isExitRecvThread is true. It sleeps 10 ms when the queue
        /// is empty. Otherwise it finds a frame start, searching for '&gt;' before '~', and then
        /// the CR LF after that start. It dequeues the bytes between them and parses them as ASCII.
        /// </summary>
        private void ReceiveWorker()
        {
            int dequeueStart = 0;
            int dequeueEnd = 0;

            byte[] dequeueData = null;

            while (m_isExitRecvThread)
            {
                // Only the empty case sleeps; an incomplete frame makes the loop spin until more
                // bytes arrive.
                if (m_Queue.Count <= 0)
                {
                    Thread.Sleep(10);
                    continue;
                }

                // If neither prefix is in the queue, the bytes up to and including the next CR LF
                // are dropped, because they can't form a frame. Without a CR LF, the loop waits
                // for more bytes.
                if ((dequeueStart = m_Queue.FindByte((Byte)PACKET_COMMAND_CODE)) < 0)
                {
                    if ((dequeueStart = m_Queue.FindByte((Byte)PACKET_EXTENTION_CODE)) < 0)
                    {
                        if ((dequeueEnd = m_Queue.FindPattern(PACKET_SUFFIX)) >= 0)
                        {
                            m_Queue.Remove(m_Queue.GetNext(dequeueEnd + PACKET_SUFFIX.Length));
                            continue;
                        }
                        else continue;
                    }

                }

                // The search for CR LF starts one byte after the prefix. If none is found yet, the
                // frame is still incomplete and the loop tries again.
                if ((dequeueEnd = m_Queue.FindPattern(m_Queue.GetNext(dequeueStart + 1),
                PACKET_SUFFIX)) >= 0)
                {
                    dequeueData = m_Queue.Dequeue(dequeueStart, dequeueEnd);
                    m_Queue.Remove(m_Queue.GetNext(dequeueEnd + PACKET_SUFFIX.Length));

                    // A null dequeue ends the worker thread itself, not just this frame; bytes
                    // that arrive later then stay in the queue.
                    if (dequeueData == null)
                    {
                        if (DEBUG_LOG) ATrace.WriteLine("RECV. data is null");
                        return;
                    }
                    // ASCII decoding turns any byte above 127 into '?'.
                    string packet = Encoding.ASCII.GetString(dequeueData);


                    if (DEBUG_LOG)
                        ATrace.WriteLine("RECV. [{0}] [{1:000}] [{2}]",
                                                m_isBypassMode, packet.Length, packet);

                    // Parsing and all device callbacks happen here on the worker. A slow callback
                    // delays every later frame, and this loop doesn't catch exceptions from
                    // ParsePacket.
                    ParsePacket(packet);

                    continue;
                }
            }
        }
        #endregion
        #region Handler
        /// <summary>
        /// Registers a waiter and blocks for up to m_nTimeout ms. On timeout it returns null and
        /// the waiter leaves m_lstPackQueue, so a later reply can't be taken by it.
        /// </summary>
        private string WaitResponse(Char cmd, Char subCmd)
        {
            Packet packet = new Packet(cmd, subCmd);
            lock (m_lstPackQueue) m_lstPackQueue.Add(packet);

            if (packet.Wait(this.m_nTimeout) == false)
            {
                lock (m_lstPackQueue) m_lstPackQueue.Remove(packet);
                ATrace.WriteLine("ERROR. WaitResponse({0:X02}, {1:X02}) - Failed to timeout",
                                                                            cmd, subCmd);
                return null;
            }

            if (DEBUG_LOG) ATrace.WriteLine("INFO. WaitResponse({0:X02}, {1:X02})", cmd, subCmd);

            // Data is whatever the reply handler stored before it signalled.
            return packet.Data;
        }
        /// <summary>
        /// Waits for an extension reply; SetResponseEX releases the first waiter whose Command
        /// equals the reply's code.
        /// </summary>
        private string WaitResponse(Char cmd)
        {
            Packet packet = new Packet(cmd);
            lock (m_lstPackQueue) m_lstPackQueue.Add(packet);

            if (packet.Wait(this.m_nTimeout) == false)
            {
                lock (m_lstPackQueue) m_lstPackQueue.Remove(packet);
                ATrace.WriteLine("ERROR. WaitResponse({0}) - Failed to timeout", cmd);
                return null;
            }

            if (DEBUG_LOG) ATrace.WriteLine("INFO. WaitResponse({0})", cmd);

            return packet.Data;
        }

        /// <summary>
        /// Waits for any 'C' result. The string is kept on the Packet, but setWriteResponse doesn't
        /// compare it, so the first listed waiter of any kind takes the result.
        /// </summary>
        private string WaitResponse(String szCommand)
        {
            Packet packet = new Packet(szCommand);
            lock (m_lstPackQueue) m_lstPackQueue.Add(packet);

            if (packet.Wait(this.m_nTimeout) == false)
            {
                lock (m_lstPackQueue) m_lstPackQueue.Remove(packet);
                ATrace.WriteLine("ERROR. WaitResponse({0}) - Failed to timeout", szCommand);
                return null;
            }
            if (DEBUG_LOG) ATrace.WriteLine("INFO. WaitResponse({0})", szCommand);

            return packet.Data;
        }


        #region Set Response

        /// <summary>
        /// Hands a result frame's data to the first waiter in the list, whatever that waiter was
        /// created for, as long as cmd is 'C'. Removing an item inside the foreach works only
        /// because the method returns right afterwards, before the enumerator moves on.
        /// </summary>
        private void setWriteResponse(Char cmd, String data)
        {

            if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::setWriteResponse({0}, {1})", cmd, data);
            lock (m_lstPackQueue)
            foreach (Packet packet in m_lstPackQueue)
            {
                if (cmd == ACT_Response)
                {
                    m_lstPackQueue.Remove(packet);
                    packet.Data = data;

                    if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::setWriteResponse({0}, {1})   -[SUCCESS]", cmd, data);

                    packet.Signal();
                    return;
                }
            }
        }
        /// <summary>
        /// Releases the first waiter whose Command equals the extension reply's code; for example,
        /// a '~1' reply releases a SendPacketEX('1', …) caller. The return after Remove ends the
        /// enumeration before the changed list is read again.
        /// </summary>
        private void SetResponseEX(Char cmd, String data)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::SetResponseEX({0}, {1})", cmd, data);

            lock (m_lstPackQueue)
            foreach (Packet packet in m_lstPackQueue)
            {
                if (packet.Command == cmd)
                {
                    if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::SetResponseEX({0}, {1})   -[SUCCESS]", cmd, data);

                    m_lstPackQueue.Remove(packet);
                    packet.Data = data;
                    packet.Signal();
                    return;
                }
            }
        }

        /// <summary>
        /// Releases the first waiter whose SubCommand equals the reply's command letter. Waiters
        /// built with Packet(char) or Packet(string) have SubCommand '\0', so they never match a
        /// letter.
        /// </summary>
        private void SetResponse(Char cmd, String data)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::SetResponse({0}, {1})", cmd, data);

            lock (m_lstPackQueue)
            foreach (Packet packet in m_lstPackQueue)
            {
                if (packet.SubCommand == cmd)
                {
                    if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::SetResponse({0}, {1})   -[SUCCESS]", cmd, data);

                    m_lstPackQueue.Remove(packet);
                    packet.Data = data;
                    packet.Signal();
                    return;
                }
            }
        }
        #endregion
        #endregion
        #region Device Handler
        /// <summary>
        /// Runs on the device's thread. It only appends to the byte queue and leaves framing and
        /// parsing to ReceiveWorker.
        /// </summary>
        private void Device_DataReceived(byte[] data)
        {
            m_Queue.Enqueue(data);

        }
        #endregion

        #region ParsePacket
        /// <summary>
        /// Dispatches one frame without its CR LF. Character 0 is the prefix, character 1 is the
        /// command letter or code, and the rest is data. The frame needs at least two characters,
        /// and many branches convert the data with Convert or Substring, which throw on data of the
        /// wrong form.
        /// </summary>
        private void ParsePacket(string packet)
        {
            int nState = 0;
            char prefix = packet[0];
            char command = packet[1];
            string strData = packet.Substring(2);
            int nLength = strData.Length;
            String strTemp1 = null;

            // The check comes after the first two characters have been read, so a frame of fewer
            // than two characters throws before reaching it.
            if (prefix != PACKET_COMMAND_CODE && prefix != PACKET_EXTENTION_CODE)
            {
                ATrace.WriteLine("<<<ERROR. Protocol::Failed to parse packet [Invalid Prefix]");
                return;
            }

            if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::ParsePacket({0}, {1}, {2}, {3})", prefix, command, strData, pro_State);

            switch (prefix)
            {

                #region '>' Command Packet
                // Any '>' frame counts as a reply and disarms the watchdog.
                case PACKET_COMMAND_CODE:
                    //reset timer of watchdog
                    m_nWatchTime = -1;

                    switch (command)
                    {
                        // Status frames are dropped while a chunked read or write is running.
                        case Act_Action:
                            {
                                if (!m_ReadWriteOperation)
                                {
                                    // Convert.ToChar needs exactly one character of data. Its
                                    // character code becomes the CommandType, which is also stored
                                    // in pro_State.
                                    char sVal = Convert.ToChar(strData);
                                    nState = Convert.ToInt32(sVal);

                                    pro_State = (CommandType)nState;
                                    m_Device.Callback((CommandType)nState, prefix, command, strData, 4);
                                    Thread.Sleep(10);
                                }
                            }
                            break;
                        case ACT_Response:
                            {
                                // Result codes are hexadecimal: "01" gives 1 and "1A" gives 26.
                                // Data that isn't hexadecimal throws.
                                nState = Convert.ToInt32(strData, 16);

                                if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::ACT_Response({0})", nState);
                                // A result releases a waiter that InventorySendPacket registered.
                                if (m_lstPackQueue.Count > 0) setWriteResponse(command, strData);

                                // After a result in a read or write state, a bare stop is sent and
                                // m_ReadWriteOperation is set, so 'A' status frames are dropped
                                // from then on. InventoryPacket doesn't clear the chunk queue, so
                                // the chaining below still sees it.
                                if ((pro_State == CommandType.WriteMemory) || (pro_State == CommandType.ReadMemory))
                                {

                                    m_ReadWriteOperation = true;
                                    InventoryPacket("3");

                                }
                                else if ((pro_State == CommandType.LockTag) ||
                                    (pro_State == CommandType.KillTag) ||
                                    (pro_State == CommandType.ReadMemory6B))
                                {
                                    // Lock, kill and 6B reads also send the stop, but they let 'A'
                                    // status frames keep flowing.
                                    InventoryPacket("3");
                                }

                                // A queued chunk means a chunked read or write is running. Only
                                // the low byte of the result is compared, so 0x101 (257) would
                                // also count as 1.
                                if ((strTemp1 = GetCommand()) != null)
                                {
                                    if ((byte)nState == 1)
                                    {
                                        // Result 1 completes the head chunk, so it is popped, and
                                        // the next chunk, if any, is posted after a 100 ms pause.
                                        // The break then leaves the switch, which ends the method,
                                        // and the final callback waits for the last chunk.
                                        RemoveCommand();

                                        //it will be issued when 'ERROR_Q_VALUE_OVERFLOW_OR_UNDERFLOW' occurs
                                        if ((strTemp1 = GetCommand()) != null)
                                        {
                                            System.Threading.Thread.Sleep(100);
                                            // If posting the next chunk fails, the method returns
                                            // with the queue intact and raises no callback.
                                            if (InventoryPacket(strTemp1) == ResultCode.Success)
                                                break;

                                            ATrace.WriteLine("<<< ERROR. Protocol::ACT_Response  Error");
                                            return;
                                        }

                                        // The last chunk is done, so the operation is cleared and
                                        // one callback reports the final result.
                                        m_ReadWriteOperation = false;

                                        RemoveAllCommand();
                                        m_Device.Callback(m_Device.DeviceState, prefix, command, strData, 4);
                                        return;
                                    }

                                    // Any result other than 1 abandons the remaining chunks and
                                    // reports that result.
                                    m_ReadWriteOperation = false;
                                    RemoveAllCommand();
                                    m_Device.Callback(m_Device.DeviceState, prefix, command, strData, 4);

                                    return;
                                }
                                else
                                {
                                    // Outside a chunked operation, every result goes straight to
                                    // the callback.
                                    m_Device.Callback(m_Device.DeviceState, prefix, command, strData, 4);

                                }

                                break;
                            }
                        // Tag data. In the two read states a stop is sent first, as for results.
                        case ACT_ReadTag:
                            {
                                if ((pro_State == CommandType.ReadMemory) ||
                                        (pro_State == CommandType.ReadMemory6B))
                                {
                                    m_ReadWriteOperation = true;
                                    InventoryPacket("3");
                                }

                                if ((strTemp1 = GetCommand()) != null)
                                {
                                    // Chunk data is appended in order. For example, replies "AAAA"
                                    // and then "BBBB" for two chunks deliver "AAAABBBB" in one
                                    // callback after the second reply.
                                    m_readMemoryData += strData;
                                    ATrace.WriteLine("m_readMemoryData ==" + m_readMemoryData);

                                    RemoveCommand();

                                    //if this Tag has next block, it will be issued.
                                    if ((strTemp1 = GetCommand()) != null)
                                    {
                                        System.Threading.Thread.Sleep(100);
                                        if (InventoryPacket(strTemp1) == ResultCode.Success)
                                            break;

                                        ATrace.WriteLine("<<< ERROR. Protocol::ACT_ReadTag  Error");
                                        return;
                                    }

                                    m_ReadWriteOperation = false;

                                    RemoveAllCommand();
                                    m_Device.Callback(m_Device.DeviceState, prefix, command, m_readMemoryData, nLength);
                                    m_readMemoryData = "";
                                    return;
                                }
                                else
                                {
                                    // With no chunk queue the frame is a single report, and the
                                    // buffer is reset so leftovers can't join a later read.
                                    m_readMemoryData = "";
                                    m_Device.Callback(m_Device.DeviceState, prefix, command, strData, nLength);
                                }
                            }

                            break;

                        default:
                            {
                                Thread.Sleep(0);

                                // Every other '>' letter is a property answer and is reported with
                                // ACT_GET_PROPERTY ('y') as the command.
                                if (command == PROP_VERSION)
                                {
                                    // The version counts toward activation only while the state is
                                    // Connected. Once all four bits are set the state moves to
                                    // StopOperation, so later replies can't raise Activate again.
                                    if (pro_State == CommandType.Connected)
                                    {
                                        m_nActivateFlags |= ACTIVATEFLAG_VERSION;

                                        if (m_nActivateFlags == ACTIVATEFLAG_ALL)
                                        {
                                            // Activate is reported as an 'A' status whose one
                                            // character has the Activate code, with StopOperation
                                            // as the callback state.
                                            nState = (byte)CommandType.Activate;
                                            char sVal = Convert.ToChar(nState);
                                            string packetTemp = sVal.ToString();
                                            pro_State = CommandType.StopOperation;
                                            m_Device.Callback(CommandType.StopOperation, PACKET_COMMAND_CODE,
                                                Act_Action, packetTemp, 4);

                                        }
                                    }

                                    // Data starting with 'J' marks the Japan model; empty data
                                    // throws here.
                                    if (strData.Substring(0, 1) == "J")
                                    {
                                        m_ModelType = ModelType.AT288Japan;
                                    }
                                    else
                                    {
                                        m_ModelType = ModelType.AT288;
                                    }
                                    if (DEBUG_LOG) ATrace.WriteLine("prop_version ::::::{0},  {1},  {2}", strData, USE_SERIAL_NO_VERSION.Length, strData.Length);
                                    // USE_SERIAL_NO_VERSION has 8 characters, so data of up to 9
                                    // characters sets the flag. A reply of 8 characters gives 8 ≥
                                    // 7, which is true, and one of 10 gives 8 ≥ 9, which is false.
                                    // This branch never clears the flag.
                                    if (USE_SERIAL_NO_VERSION.Length >= (strData.Length - 1))
                                    {
                                        m_isUseSerialNo = true;
                                    }
                                }

                                // A waiting SendPacket is released before the callback fires; the
                                // callback happens either way.
                                if (m_lstPackQueue.Count > 0)
                                {
                                    SetResponse(command, strData);

                                    m_Device.Callback(m_Device.DeviceState, ACT_GET_PROPERTY, command, strData, 4);
                                }
                                else
                                {
                                    m_Device.Callback(m_Device.DeviceState, ACT_GET_PROPERTY, command, strData, 4);
                                }

                                return;
                            }
                    }
                    break;
                #endregion
                #region '~' Extension Packet
                case PACKET_EXTENTION_CODE:
                    //reset timer of watchdog
                    m_nWatchTime = -1;

                    // The waiter is released before the switch, so SendPacketEX gets the data even
                    // for codes that have no case below.
                    if (m_lstPackQueue.Count > 0) SetResponseEX(command, strData);

                    switch (command)
                    {

                        //Power
                        case PROPEX_POWER:
                            {
                                // The data is a numeric power level: above 0 means Connected, and
                                // 0 or below means Disconnected. Non-numeric data throws.
                                int nPower = Convert.ToInt32(strData);
                                if (nPower > 0)
                                {
                                    pro_State = CommandType.Connected;
                                }
                                else
                                {
                                    pro_State = CommandType.Disconnected;
                                }

                                // The payload character is the state's numeric code, the same way
                                // 'A' status frames carry a state.
                                char val = Convert.ToChar((byte)(nPower > 0 ? CommandType.Connected : CommandType.Disconnected));

                                strTemp1 = val.ToString();
                                m_Device.Callback(pro_State, PACKET_COMMAND_CODE, Act_Action, strTemp1, 4);
                                break;
                            }
                        //Tag Type
                        case PROPEX_TAG_TYPE:
                            {
                                // 0 selects Gen2 and any other number selects 6B. ReadMemory then
                                // builds 'r' frames for Gen2, and 'c' frames, which carry no bank,
                                // for 6B.
                                m_TagType = Convert.ToInt32(strData) == 0 ? TagType.ISO18000_6C_GEN2 : TagType.ISO18000_6B;
                                ATrace.WriteLine("PROPEX_TAG_TYPE ::::::::::::::::: " + m_TagType.ToString() + ",  data :::: " + strData);
                                // The callback comes before the activation check, so listeners see
                                // the tag type even when this reply completes activation.
                                m_Device.Callback(m_Device.DeviceState, prefix, command, strData, 4);

                                if (pro_State == CommandType.Connected)
                                {
                                    m_nActivateFlags |= ACTIVATEFLAG_TAGTYPE;

                                    if (m_nActivateFlags == ACTIVATEFLAG_ALL)
                                    {
                                        byte val = (byte)CommandType.Activate;
                                        char sVal = Convert.ToChar(val);
                                        string packetTemp = sVal.ToString();
                                        pro_State = CommandType.StopOperation;
                                        m_Device.Callback(CommandType.StopOperation, PACKET_COMMAND_CODE,
                                    Act_Action, packetTemp, 4);

                                    }
                                }

                                break;
                            }
                        //Connect Type
                        case PROPEX_CONNECT_TYPE:
                            {
                                // Connection type 0 means Bluetooth, and any other number means
                                // USB.
                                m_Device.Callback(m_Device.DeviceState, prefix, command, strData, 4);
                                int connType = Convert.ToInt32(strData);

                                // During activation the reported type is recorded. Afterwards each
                                // report is compared with the recorded type. For example, after
                                // activating over Bluetooth, a later "~41" reports USB, so the
                                // state drops to Disconnected. A matching type restores Connected
                                // unless the state is already Connected or StopOperation.
                                if (pro_State == CommandType.Connected && m_nActivateFlags != ACTIVATEFLAG_ALL)
                                {
                                    m_ConnectType = (connType == 0 ? ConnectType.Bluetooth : ConnectType.USB);
                                    if (DEBUG_LOG) ATrace.WriteLine($"pro_State == CommandType.Connected && m_nActivateFlags != ACTIVATEFLAG_ALL             {m_ConnectType}");

                                    m_nActivateFlags |= ACTIVATEFLAG_CONNECTION_TYPE;

                                    if (m_nActivateFlags == ACTIVATEFLAG_ALL)
                                    {
                                        byte val = (byte)CommandType.Activate;
                                        char sVal = Convert.ToChar(val);
                                        string packetTemp = sVal.ToString();
                                        pro_State = CommandType.StopOperation;
                                        m_Device.Callback(CommandType.StopOperation, PACKET_COMMAND_CODE, Act_Action, packetTemp, 4);
                                    }
                                }
                                else if (this.m_ConnectType != (connType == 0 ? ConnectType.Bluetooth : ConnectType.USB))
                                {
                                    if (DEBUG_LOG) ATrace.WriteLine($"m_ConnectType != (connType==0?ConnectType.Bluetooth:ConnectType.USB         m_nActivateFlags  {m_ConnectType}");
                                    // A Disconnecting state is left as it is, with no callback.
                                    if (pro_State != CommandType.Disconnecting)
                                    {
                                        pro_State = CommandType.Disconnected;
                                        m_Device.Callback(pro_State, PACKET_COMMAND_CODE, Act_Action, Convert.ToChar((byte)pro_State).ToString(), 4);
                                    }
                                }
                                else if (this.m_ConnectType == (connType == 0 ? ConnectType.Bluetooth : ConnectType.USB))
                                {
                                    if (DEBUG_LOG) ATrace.WriteLine($"m_ConnectType==(connType ==0?ConnectType.Bluetooth:ConnectType.USB           {m_ConnectType}");
                                    if (pro_State != CommandType.Connected && pro_State != CommandType.StopOperation)
                                    {
                                        byte val = (byte)CommandType.Connected;
                                        char sVal = Convert.ToChar(val);
                                        string packetTemp = sVal.ToString();
                                        pro_State = CommandType.Connected;
                                        m_Device.Callback(CommandType.Connected, PACKET_COMMAND_CODE, Act_Action, packetTemp, 4);
                                    }
                                }

                                break;
                            }
                        //inventory
                        case PROPEX_INVENTORY_MOD:
                            // Activation example: version (1), tag type (2) and connection type
                            // (4) give 7. This inventory reply adds 8 to make 15, and Activate is
                            // raised. The four replies can arrive in any order, as long as the
                            // state is Connected.
                            m_Device.Callback(m_Device.DeviceState, prefix, command, strData, 4);
                            if (pro_State == CommandType.Connected)
                            {
                                m_nActivateFlags |= ACTIVATEFLAG_INVENTORY_TYPE;

                                if (m_nActivateFlags == ACTIVATEFLAG_ALL)
                                {
                                    byte val = (byte)CommandType.Activate;
                                    strTemp1 = Convert.ToChar(val).ToString();
                                    pro_State = CommandType.StopOperation;
                                    m_Device.Callback(CommandType.StopOperation, PACKET_COMMAND_CODE, Act_Action, strTemp1, 4);
                                }
                            }

                            break;
                        case PROPEX_SHOW_SERIAL_NO:
                            m_Device.Callback(m_Device.DeviceState, prefix, command, strData, 4);
                            break;


                        // These codes go straight to the callback with no change of state.
                        case PROPEX_GET_ALL:
                        case PROPEX_POWER_GAIN:
                        case PROPEX_STORED_MODE:
                        case PROPEX_BATTERY_STATE:
                        case PROPEX_GET_STORED_DATA:
                        case PROPEX_DEL_STORED_DATA:
                            m_Device.Callback(m_Device.DeviceState, prefix, command, strData, 4);
                            break;

                        case PROPEX_NATIONAL_CODE:
                            // Non-admin callers get a length two shorter than the data, so 10
                            // characters are reported as 8. The data string itself is passed
                            // whole.
                            if (m_AccessMode == AccessModeType.Admin)
                            {
                                m_Device.Callback(m_Device.DeviceState, prefix, command, strData, nLength);
                            }
                            else
                            {
                                m_Device.Callback(m_Device.DeviceState, prefix, command, strData, nLength - 2);
                            }
                            break;
                        //serial no
                        case PROPEX_SERIAL_NO:
                            // Serial-number data is reported with its full length in every access
                            // mode.
                            m_Device.Callback(m_Device.DeviceState, prefix, command, strData, nLength);
                            break;
                        //Version
                        case PROPEX_VERSION:

                            String strVersion = strData;

                            // "tg" marks AT288N and "ma" marks AT288N_MA; both turn on serial
                            // numbers. Data shorter than two characters throws, and this branch
                            // never clears either flag.
                            if (strVersion.Substring(0, 2).Equals("tg"))
                            {
                                ATrace.WriteLine("<<< version is AT288N MI");
                                m_isAT288N = true;
                                /*
                                Because the version is AT288N MI model
                                AT288N model is only support Serial No in getproperty();
                                */
                                m_isUseSerialNo = true;
                            }
                            else if (strVersion.Substring(0, 2).Equals("ma"))
                            {
                                ATrace.WriteLine("<<< version is AT288N MA");
                                m_isAT288N_MA = true;
                                m_isUseSerialNo = true;


                            }

                            // The callback comes after the model flags are set, so a listener can
                            // already rely on them.
                            m_Device.Callback(m_Device.DeviceState, prefix, command, strData, nLength);
                            break;
                    }

                    if (m_lstPackQueue.Count > 0) SetResponseEX(command, strData);
                    break;
                #endregion
            }
        }
        #endregion


        #region InventoryFiltering
        /// <summary>
        /// Posts a filter frame that holds only the non-empty masks. For example, masks "A" and "B"
        /// give "&gt;d A B", and two empty masks give "&gt;d".
        /// </summary>
        public bool InventoryFiltering(SelectionMaskOperationType operation, String mask1,
                                                        SelectionActionType action1, String mask2, SelectionActionType action2)
        {
            string packet = null;
            if (DEBUG_LOG) ATrace.WriteLine(">>> CReader::InventoryFiltering({0}, {1}, {2}, {3}, {4})",
                                                                        operation, mask1, action1, mask2, action2);

            packet = string.Format("{0}d",
                PACKET_COMMAND_CODE);

            if (!string.IsNullOrEmpty(mask1))
            {
                packet += string.Format(" {0}", mask1);
            }
            if (!string.IsNullOrEmpty(mask2))
            {
                packet += string.Format(" {0}", mask2);
            }

            // Posted like any inventory frame: there is no wait for the reply, and the watchdog is
            // armed.
            if (InventoryPacket(packet) != ResultCode.Success)
            {
                ATrace.WriteLine("<<<ERROR. Protocol::InventoryFiltering PostPacket Error");
                return false;
            }

            return true;
        }
        #endregion

        #region InventoryMemory


        public bool InventoryMemory(MemoryType m_ReadBank, int m_nReadOffset, int m_nReadLength)
        {
            // Overload without a selection mask.
            return InventoryMemory(m_ReadBank, m_nReadOffset, m_nReadLength, null);
        }
        /// <summary>
        /// Queues the inventory-memory frames for a region and posts only the first; ParsePacket
        /// posts the rest as results arrive. Lengths above the model's limit are split. For
        /// example, on AT288N, offset 0 and length 150 give chunks at offsets 0, 64 and 128 with
        /// lengths 64, 64 and 22. Each queue entry records its start offset and the length still
        /// remaining.
        /// </summary>
        public bool InventoryMemory(MemoryType m_ReadBank, int m_nReadOffset, int m_nReadLength, string m_strSelectionMask)
        {
            String strTemp = null;
            int nOffset = m_nReadOffset;
            int nLength = m_nReadLength;
            // Leftover chunks from an earlier operation are dropped first.
            RemoveAllCommand();
            bool allcommand = true;
            while (allcommand)
            {
                // With neither model flag set, the loop exits with an empty queue. The first
                // command is then null, and the method returns false with nothing sent.
                if (m_isAT288N)
                {
                    if (nLength > MAX_READ_WORD)
                    {
                        if (string.IsNullOrEmpty(m_strSelectionMask))
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                        PACKET_COMMAND_CODE, CMD_INVENTORY_MEMORY,
                                                        (int)(m_ReadBank), nOffset, MAX_READ_WORD);
                        }
                        else
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                        PACKET_COMMAND_CODE, CMD_INVENTORY_MEMORY,
                                                        (int)(m_ReadBank), nOffset, MAX_READ_WORD, m_strSelectionMask);
                        }

                        AddCommand(nOffset, nLength, strTemp);

                        nOffset += MAX_READ_WORD;
                        nLength -= MAX_READ_WORD;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(m_strSelectionMask))
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                        PACKET_COMMAND_CODE, CMD_INVENTORY_MEMORY,
                                                        (int)(m_ReadBank), nOffset, nLength);
                        }
                        else
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                        PACKET_COMMAND_CODE, CMD_INVENTORY_MEMORY,
                                                        (int)(m_ReadBank), nOffset, nLength, m_strSelectionMask);
                        }
                        AddCommand(nOffset, nLength, strTemp);
                        break;
                    }
                }
                else if (m_isAT288N_MA)
                {
                    if (nLength > MAX_READ_WORD_MA)
                    {
                        if (string.IsNullOrEmpty(m_strSelectionMask))
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                        PACKET_COMMAND_CODE, CMD_INVENTORY_MEMORY,
                                                        (int)(m_ReadBank), nOffset, MAX_READ_WORD_MA);
                        }
                        else
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                        PACKET_COMMAND_CODE, CMD_INVENTORY_MEMORY,
                                                        (int)(m_ReadBank), nOffset, MAX_READ_WORD_MA, m_strSelectionMask);
                        }
                        AddCommand(nOffset, nLength, strTemp);

                        nOffset += MAX_READ_WORD_MA;
                        nLength -= MAX_READ_WORD_MA;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(m_strSelectionMask))
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                        PACKET_COMMAND_CODE, CMD_INVENTORY_MEMORY,
                                                        (int)(m_ReadBank), nOffset, nLength);
                        }
                        else
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                        PACKET_COMMAND_CODE, CMD_INVENTORY_MEMORY,
                                                        (int)(m_ReadBank), nOffset, nLength, m_strSelectionMask);
                        }
                        AddCommand(nOffset, nLength, strTemp);
                        break;
                    }

                }
                else
                {
                    break;
                }

            }





            string first = GetCommand();
            {
                m_pBuffer = new byte[MAX_BUFFER];
                // The posted chunk stays at the head of the queue until its reply arrives.
                if (first == null || InventoryPacket(first) != ResultCode.Success)
                {
                    ATrace.WriteLine("<<<ERROR. Protocol::InventoryMemory PostPacket Error");
                    return false;
                }


            }
            return true;
        }

        public bool ReadMemory(int m_ReadBank, int m_nReadOffset, int m_nReadLength)
        {
            return ReadMemory(m_ReadBank, m_nReadOffset, m_nReadLength, null);
        }
        /// <summary>
        /// Uses the same chunking as InventoryMemory, building "&gt;r bank offset length [mask]"
        /// frames for Gen2 tags and "&gt;c offset length [mask]" frames for 6B tags. A model that
        /// is neither AT288N nor AT288N_MA uses the 32-word limit, so every path queues at least
        /// one frame. For example, AT288N_MA, Gen2, bank 1, offset 2 and length 40 give "&gt;r 1 2
        /// 32" and "&gt;r 1 34 8".
        /// </summary>
        public bool ReadMemory(int m_ReadBank, int m_nReadOffset, int m_nReadLength, string m_strSelectionMask)
        {
            String strTemp = null;
            int nOffset = m_nReadOffset;
            int nLength = m_nReadLength;
            if (DEBUG_LOG)
                ATrace.WriteLine(">>> Protocol::ReadMemory({0}, {1}, {2}, {3})",
                    m_ReadBank, m_nReadOffset, m_nReadLength, m_strSelectionMask);

            RemoveAllCommand();
            bool allcommand = true;
            while (allcommand)
            {

                if (m_isAT288N)
                {
                    if (nLength > MAX_READ_WORD)
                    {
                        if (m_TagType == TagType.ISO18000_6C_GEN2)
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, MAX_READ_WORD);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, MAX_READ_WORD, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);

                            nOffset += MAX_READ_WORD;
                            nLength -= MAX_READ_WORD;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, MAX_READ_WORD);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, MAX_READ_WORD, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);

                            nOffset += MAX_READ_WORD;
                            nLength -= MAX_READ_WORD;


                        }
                    }
                    else
                    {
                        ATrace.WriteLine("TagType ::::::::::::::::::::::::::::::::::::   " + m_TagType.ToString());
                        if (m_TagType == TagType.ISO18000_6C_GEN2)
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, nLength);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, nLength, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);
                            break;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, nLength);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, nLength, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);
                            break;


                        }
                    }
                }
                else if (m_isAT288N_MA)
                {

                    if (nLength > MAX_READ_WORD_MA)
                    {
                        if (m_TagType == TagType.ISO18000_6C_GEN2)
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, MAX_READ_WORD_MA);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, MAX_READ_WORD_MA, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);

                            nOffset += MAX_READ_WORD_MA;
                            nLength -= MAX_READ_WORD_MA;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, MAX_READ_WORD_MA);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, MAX_READ_WORD_MA, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);

                            nOffset += MAX_READ_WORD_MA;
                            nLength -= MAX_READ_WORD_MA;


                        }
                    }
                    else
                    {
                        ATrace.WriteLine("TagType ::::::::::::::::::::::::::::::::::::   " + m_TagType.ToString());
                        if (m_TagType == TagType.ISO18000_6C_GEN2)
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, nLength);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, nLength, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);
                            break;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, nLength);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, nLength, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);
                            break;


                        }
                    }


                }
                else
                {
                    if (nLength > MAX_READ_WORD_MA)
                    {
                        if (m_TagType == TagType.ISO18000_6C_GEN2)
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, MAX_READ_WORD_MA);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, MAX_READ_WORD_MA, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);

                            nOffset += MAX_READ_WORD_MA;
                            nLength -= MAX_READ_WORD_MA;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, MAX_READ_WORD_MA);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, MAX_READ_WORD_MA, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);

                            nOffset += MAX_READ_WORD_MA;
                            nLength -= MAX_READ_WORD_MA;


                        }
                    }
                    else
                    {
                        ATrace.WriteLine("TagType ::::::::::::::::::::::::::::::::::::   " + m_TagType.ToString());
                        if (m_TagType == TagType.ISO18000_6C_GEN2)
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, nLength);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                            PACKET_COMMAND_CODE, 'r',
                                                            m_ReadBank, nOffset, nLength, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);
                            break;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(m_strSelectionMask))
                            {
                                strTemp = string.Format("{0}{1} {2} {3}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, nLength);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                                PACKET_COMMAND_CODE, 'c',
                                                                nOffset, nLength, m_strSelectionMask);
                            }
                            AddCommand(nOffset, nLength, strTemp);
                            break;


                        }
                    }

                }
            }




            String first = GetCommand();
            {
                m_pBuffer = new byte[MAX_BUFFER];
                if (InventoryPacket(first) != ResultCode.Success)
                {
                    ATrace.WriteLine("<<< ERROR. Protocol::InventoryMemory PostPacket Error");
                    return false;
                }


            }
            return true;
        }

        /// <summary>
        /// Queues write frames for a value string and posts the first; ParsePacket chains the rest.
        /// Four characters make one word, so AT288N takes 64 characters (16 words) per frame and
        /// AT288N_MA takes 28 (7 words), advancing the word offset by 16 or 7. It returns false for
        /// an empty value, and also when neither model flag is set and nothing was queued.
        /// </summary>
        public bool WriteMemory(int m_WriteBank, int m_nWriteOffset, String m_strWriteValue, String m_strSelectionMask)
        {
            String strTemp = null;
            int nOffset = m_nWriteOffset;
            int nLength = 0;
            int nRemainedLength = 0;
            bool allcommand = true;

            String strWData = null;
            if (DEBUG_LOG)
                ATrace.WriteLine(">>> Protocol::WriteMemory({0}, {1}, {2}, {3})",
                    m_WriteBank, m_nWriteOffset, m_strWriteValue, m_strSelectionMask);

            // Checked before the chunk queue is cleared, so a rejected call leaves an earlier
            // operation's chunks in place.
            if (string.IsNullOrEmpty(m_strWriteValue))
            {
                ATrace.WriteLine("<<< ERROR. Protocol::WriteMemory({0}, {1}, {2}, {3})- Failed to invalidate data",
                    m_WriteBank, m_nWriteOffset, m_strWriteValue, m_strSelectionMask);
                return false;
            }

            RemoveAllCommand();


            nLength = m_strWriteValue.Length;
            while (allcommand)
            {
                if (m_isAT288N)
                {
                    if (nLength > MAX_READ_WORD)
                    {
                        strWData = m_strWriteValue.Substring(nRemainedLength, MAX_READ_WORD);
                        if (string.IsNullOrEmpty(m_strSelectionMask))
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                        PACKET_COMMAND_CODE, 'w',
                                                        m_WriteBank, nOffset, strWData);
                        }
                        else
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                        PACKET_COMMAND_CODE, 'w',
                                                        m_WriteBank, nOffset, strWData, m_strSelectionMask);
                        }
                        // The offset given to AddCommand has already been advanced to the next
                        // chunk; only the frame text is sent.
                        nOffset += MAX_WRITE_WORD;
                        nRemainedLength += MAX_READ_WORD;
                        nLength -= MAX_READ_WORD;

                        AddCommand(nOffset, MAX_WRITE_WORD, strTemp);
                    }
                    else
                    {
                        strWData = m_strWriteValue.Substring(nRemainedLength, nLength);
                        int remainder = 0;
                        // The last chunk is cut to whole words. For example, 70 characters on
                        // AT288N give a 64-character frame at offset 2, and then the remaining 6
                        // characters, trimmed to 4, at offset 18. A value shorter than four
                        // characters leaves the write data empty.
                        if ((remainder = strWData.Length % WORD_UNIT) != 0)
                        {
                            strWData = strWData.Substring(0, (nLength - remainder));
                        }

                        if (string.IsNullOrEmpty(m_strSelectionMask))
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                        PACKET_COMMAND_CODE, 'w',
                                                        m_WriteBank, nOffset, strWData);
                        }
                        else
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                        PACKET_COMMAND_CODE, 'w',
                                                        m_WriteBank, nOffset, strWData, m_strSelectionMask);
                        }
                        AddCommand(nOffset, nLength, strTemp);

                        break;
                    }
                }
                else if (m_isAT288N_MA)
                {
                    if (nLength > 28)
                    {
                        strWData = m_strWriteValue.Substring(nRemainedLength, 28);
                        if (string.IsNullOrEmpty(m_strSelectionMask))
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                        PACKET_COMMAND_CODE, 'w',
                                                        m_WriteBank, nOffset, strWData);
                        }
                        else
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                        PACKET_COMMAND_CODE, 'w',
                                                        m_WriteBank, nOffset, strWData, m_strSelectionMask);
                        }
                        nOffset += MAX_WRITE_WORD_MA;
                        nRemainedLength += 28;
                        nLength -= 28;

                        AddCommand(nOffset, MAX_WRITE_WORD_MA, strTemp);
                    }
                    else
                    {
                        strWData = m_strWriteValue.Substring(nRemainedLength, nLength);
                        int remainder = 0;
                        if ((remainder = strWData.Length % WORD_UNIT) != 0)
                        {
                            strWData = strWData.Substring(0, (nLength - remainder));
                        }

                        if (string.IsNullOrEmpty(m_strSelectionMask))
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4}",
                                                        PACKET_COMMAND_CODE, 'w',
                                                        m_WriteBank, nOffset, strWData);
                        }
                        else
                        {
                            strTemp = string.Format("{0}{1} {2} {3} {4} {5}",
                                                        PACKET_COMMAND_CODE, 'w',
                                                        m_WriteBank, nOffset, strWData, m_strSelectionMask);
                        }
                        AddCommand(nOffset, nLength, strTemp);

                        break;
                    }
                }
                else
                {
                    break;
                }


            }
            String first = GetCommand();
            if (first == null || InventoryPacket(first) != ResultCode.Success)
            {
                ATrace.WriteLine("<<<Error, Protocol::InventoryMemory PostPacket Error");
                return false;
            }

            return true;
        }
        #endregion

        #region Lock/Kill
        /// <summary>
        /// Posts one lock frame, "&gt;l MASK ACTION [mask]", covering the five memory areas given
        /// in the order kill, access, epc, tID and user, each as an AccessPermType value.
        /// </summary>
        public bool Lock(int kill, int access, int epc, int tID, int user, string lpszMask)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::Lock()");


            String strLockMask = null;
            String strLockAction = null;
            String strTemp = null;


            // The position of each area in this list fixes its bit position in both encoders.
            m_lockList = (new List<int> { kill, access, epc, tID, user });
            strLockMask = GetLockMask();
            strLockAction = GetLockAction();

            if (string.IsNullOrEmpty(lpszMask))
                strTemp = string.Format("{0}{1} {2} {3}",
                    PACKET_COMMAND_CODE, 'l', strLockMask, strLockAction);
            else
                strTemp = string.Format("{0}{1} {2} {3} {4}",
                     PACKET_COMMAND_CODE, 'l', strLockMask, strLockAction, lpszMask);

            if (InventoryPacket(strTemp) != ResultCode.Success)
            {
                ATrace.WriteLine("<<<Error, Protocol::InventoryMemory PostPacket Error");
                return false;
            }


            return true;
        }

        /// <summary>
        /// Posts "&gt;k password" and traces the whole frame.
        /// </summary>
        public bool Kill(String password)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::Kill()");

            string strData1 = null;
            strData1 = string.Format("{0}{1} {2}", PACKET_COMMAND_CODE, 'k', password);

            ATrace.WriteLine(">>> Protocol::Kill({0})", strData1);
            if (InventoryPacket(strData1) != ResultCode.Success)
            {
                ATrace.WriteLine("<<<Error, Protocol::Kill PostPacket Error");
                return false;
            }
            return true;
        }
        #endregion

        #region GetLockMask
        /// <summary>
        /// Encodes which areas are affected as a 10-bit field with two bits per area: area i is
        /// shifted by (4 − i) × 2, so kill sits at bits 8–9 and user at bits 0–1. Readable or
        /// Writable puts 2 in the area's pair, PermaLock puts 3, and any other value skips the
        /// area. For example, kill Writable alone gives 2 &lt;&lt; 8 = 512, formatted "0200".
        /// </summary>
        public String GetLockMask()
        {
            int nLockMask = 0;
            int nAction = 0;
            int i = -1;
            foreach (var num in m_lockList)
            {
                i++;
                //param - index [4-i],

                switch ((AccessPermType)num)
                {
                    case AccessPermType.Readable:
                    case AccessPermType.Writable:
                        {

                            nAction = 2;
                            nAction <<= (4 - i) * 2;
                            break;

                        }

                    case AccessPermType.PermaLock:
                        {

                            nAction = 3;
                            nAction <<= (4 - i) * 2;
                            break;
                        }

                    default:
                        // The continue applies to the foreach, so a skipped area adds nothing.
                        continue;
                }

                nLockMask += nAction;
            }
            return (nLockMask.ToString("X4"));
        }
        #endregion

        #region GetLockAction
        /// <summary>
        /// Encodes the lock actions in the same two-bit layout: Lock writes 2 and PermaLock writes
        /// 3. For example, epc Lock and user PermaLock give (2 &lt;&lt; 4) + 3 = 35, formatted
        /// "0023".
        /// </summary>
        public String GetLockAction()
        {
            int nLockvalue = 0;
            int nAction = 0;
            int index = -1;
            foreach (var num in m_lockList)
            {
                index++;
                //param - index [4-i],

                switch ((AccessPermType)num)
                {
                    case AccessPermType.Lock:
                        {
                            nAction = 2;
                            nAction <<= (4 - index) * 2;
                            break;
                        }
                    case AccessPermType.PermaLock:
                        {
                            nAction = 3;
                            nAction <<= (4 - index) * 2;
                            break;
                        }

                    default:
                        continue;

                }
                nLockvalue += nAction;
            }
            return nLockvalue.ToString("X4");
        }
        #endregion

        #region SetCommand
        /// <summary>
        /// Pops the head chunk, which is the one just answered; an empty queue is left alone.
        /// </summary>
        public void RemoveCommand()
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::RemoveCommand()");

            lock (m_csCommands)
            {
                if (m_lstCommands.Count <= 0)
                {
                    if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::RemoveCommand()  - [EMPTY]");
                    return;
                }

                // Drops exactly the first entry.
                m_lstCommands.RemoveRange(0, 1);
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::RemoveCommand()");
        }

        public void RemoveAllCommand()
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::RemoveAllCommand()");
            lock (m_csCommands)
            {
                m_lstCommands.Clear();
            }
            if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::RemoveAllCommand()");
        }

        /// <summary>
        /// Appends to the tail, so chunks are posted in the order they were added.
        /// </summary>
        public void AddCommand(int nOffset, int nLength, String lpszCommand)
        {
            LPCOMMAND command = null;
            if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::AddCommand({0}, {1}, {2})", nOffset, nLength, lpszCommand);
            lock (m_csCommands)
            {
                command = new LPCOMMAND(nOffset, nLength, lpszCommand);
                this.m_lstCommands.Add(command);
            }
        }

        /// <summary>
        /// Peeks at the head without removing it, or returns null when the queue is empty.
        /// ParsePacket relies on the head staying in place until RemoveCommand pops it.
        /// </summary>
        public String GetCommand()
        {
            LPCOMMAND command = null;
            if (DEBUG_LOG) ATrace.WriteLine(">>> Protocol::GetCommand()");
            lock (m_csCommands)
            {
                if (m_lstCommands.Count == 0)
                {
                    if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::GetCommand() - [EMPTY]");
                    return null;
                }

                command = this.m_lstCommands[0];
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< Protocol::GetCommand() - [{0}]", command.Command);
            // Read outside the lock; LPCOMMAND's fields are set only in its constructor.
            return command.Command;
        }
        #endregion


        #region Classes

        /// <summary>
        /// The state object that OnCheckTimeout expects; count rises by one on each tick.
        /// </summary>
        public class TimerState
        {
            public int count = 0;
            public long millisec;
            public long numTicks;
        }

        /// The entry for the command packet queue
        class Packet
        {
            private Char m_cCmd;
            private Char m_cSubCmd;
            private string m_strData;
            private String m_szCommand;

            /// <summary>
            /// An AutoResetEvent keeps a Set until one Wait consumes it, so a reply signalled
            /// before Wait is reached still releases the waiter.
            /// </summary>
            private AutoResetEvent m_Event;

            /// <summary>
            /// Used by SendPacket; SetResponse matches on SubCommand.
            /// </summary>
            public Packet(Char cmd, Char subCmd)
            {
                m_cCmd = cmd;
                m_cSubCmd = subCmd;
                m_strData = string.Empty;
                m_Event = new AutoResetEvent(false);
            }

            /// <summary>
            /// Used by SendPacketEX; SetResponseEX matches on Command.
            /// </summary>
            public Packet(Char cmd)
            {

                m_cCmd = cmd;
                m_strData = string.Empty;
                m_Event = new AutoResetEvent(false);
            }

            /// <summary>
            /// Used by InventorySendPacket. Data starts as null, and setWriteResponse sets it
            /// before signalling.
            /// </summary>
            public Packet(String szCommand)
            {
                m_szCommand = szCommand;
                m_Event = new AutoResetEvent(false);
            }

            #region Properties
            public Char Command
            {
                get { return m_cCmd; }
            }

            public Char SubCommand
            {
                get { return m_cSubCmd; }
            }

            public string Data
            {
                get { return m_strData; }
                set { m_strData = value; }
            }

            public string SZCommand
            {
                get { return m_szCommand; }
            }
            #endregion

            #region Public Methods
            public void Reset()
            {
                m_Event.Reset();
            }

            /// <summary>
            /// Returns false after timeout milliseconds without a signal, and traces the outcome on
            /// every call.
            /// </summary>
            public bool Wait(int timeout)
            {
                bool isResultPacket = m_Event.WaitOne(timeout);
                ATrace.WriteLine("<<< Protocol::WAIT[{0}]", isResultPacket);

                return isResultPacket;
            }

            public void Signal()
            {
                m_Event.Set();
            }
            #endregion
        }

        /// <summary>
        /// One queued chunk: the frame text plus the offset and length its builder recorded.
        /// GetCommand reads only the frame text.
        /// </summary>
        public class LPCOMMAND
        {

            private int nOffset;
            private int nLength;
            private string szCommand;

            public LPCOMMAND(int offset, int length, string command)
            {
                nOffset = offset;
                nLength = length;
                szCommand = command;
            }

            public int Offset
            {
                get
                {
                    return this.nOffset;
                }
            }
            public int Length
            {
                get
                {
                    return this.nLength;
                }
            }

            public string Command
            {
                get
                {
                    return szCommand;
                }
            }

        }

        #endregion
    }
}
