using System;
using System.Linq;

using AT288Lib.Net.DevInterface;
using SelbeNia.Diagnostics;
using AT288Lib.Net.Exceptions;

using System.IO.Ports;
using InTheHand.Net.Bluetooth;
using System.Net.Security;
using System.Threading;

namespace AT288Lib.Net
{
    public class Reader
    {
        ///////////////////////////////////////////////////////////////////
        // PROPERTY / PROPERTY EX
        private const char ACT_SET_PROPERTY = 'x';
        private const char ACT_GET_PROPERTY = 'y';
        private const string TAG = "ReaderAT288N";
        private const char CMD_RESPONSE = ' ';


        private const char PACKET_COMMAND_CODE = '>';          // 0x3E
        private const char PACKET_EXTENTION_CODE = (char)126;  // 0x7E

        private const char PROPEX_GET_ALL = '0';              //
        private const char PROPEX_POWER = '1';				//
        private const char PROPEX_POWER_GAIN = '2';			//     RFID ????? 33 dBm
        private const char PROPEX_TAG_TYPE = '3';				// 
        private const char PROPEX_CONNECT_TYPE = '4';			// 
        private const char PROPEX_INVENTORY_MOD = '5';		// 
        private const char PROPEX_STORED_MODE = '6';          //
        private const char PROPEX_SHOW_SERIAL_NO = '8';       //
        private const char PROPEX_BATTERY_STATE = '9';        //
        private const char PROPEX_GET_STORED_DATA = 'a';      //
        private const char PROPEX_DEL_STORED_DATA = 'b';      //

        private const char PROPEX_SERIAL_NO = 's';            //
        private const char PROPEX_NATIONAL_CODE = 'n';        //
        private const char PROPEX_VERSION = 'v';              //


        private const char COMMANDTYPE_NORMAL = '>';     // 0x3E
        private const char COMMANDTYPE_EXTENSION = '~';   // 0x7E
        private const char COMMANDTYPE_PROPERTY = 'y';	    // 0x79

        private const char PROP_VERSION_ACK = (char)(0x76); // !!! 템플릿엔 없음.


        private const char PROP_SAVE_OPTION = (char)(0x61);					// Setting data save

        private const char PROP_BUZZER = (char)(0x62);						// Buzzer On/Off-> 0/1
        private const char PROP_CONTINUOUS_MODE = (char)(0x63);			        // 연속 인벤토리 On/Off -> 0/1
        private const char PROP_SET_DEFAULT = (char)(0x64);					// Default Set AT288

        private const char PROP_ANTENA_STATUS = (char)(0x65);					// 지원안함.		Antenna Monitoring Status data -> 0~0xF
        private const char PROP_ANTENA_SWITCHING_TIME = (char)(0x6A);			// Antenna Switching Time->40 ~ 5,000(msec)
        private const char PROP_POWER_GAIN = (char)(0x70);						// RF Read Power Fine Tune -> -30 ~ 10dB
        private const char PROP_START_Q_VALUE = (char)(0x71);					// 알고리즘 Q값 -> 0 ~ 15
        private const char PROP_READER_IP_ADDRESS = (char)(0x72);				//	    Server IP No. -> 000.000.000.000	~	255.255.255.255
        private const char PROP_READER_MODE = (char)(0x78);					// ---- 리더 동작 모드  0x30:IDLE 0x33=>Inventory Test 0x34=>Inventory Stop 0x38=>Read 0x39=>Write 0x51~0x5c=>Lock 0x61=>Kill
        private const char PROP_SERVER_IP_ADDRESS = (char)(0x7a);					//	Communication Server IP

        private const char PROP_POWER_IDLE_TIME = (char)(0x30);				//         Power Idle Time After Inventory -> 0 ~ 10s
        private const char PROP_BAUDRATE = (char)(0x31);						// USB 통신 Baudrate -> 0:19,200 bps/1:38,400/2:57,600/3:115,200/4:128,000/5:196,800/6:230,400
        private const char PROP_NET_PORT = (char)(0x32);						//	Communication Port No
        private const char PROP_REPEAT_TAG_REPORT_TIME = (char)(0x33);			// 0(중복의 경우. 한 번만 리턴.) / 100~4294967295(중복일 경우, 몇 초 후에 리턴할 것인가)
        private const char PROP_GPIO_DELAY = (char)(0x34);						// 0 or 50(default) or 100 ~ 4294967295 (usec)
        private const char PROP_GPIO_OUT_PORT_STATUS = (char)(0x35);			// 데이터 값(4byte) gpio-1 ~ 4에 대한 LOW(0x00)/HIGH(0x01) 상태 값 전송(최하위 1 byte) -> 0x00 ~ 0x0F

        private const char PROP_SERVER_ACCESS_TIME = (char)(0x36);				// 0 ~ 4294967295
        private const char PROP_MIN_Q_VALUE = (char)(0x5B);					// 알고리즘 최소 Q값 -> 0 ~ 15
        private const char PROP_MAX_Q_VALUE = (char)(0x5D);					// 알고리즘 최대 Q값 -> 0 ~ 15

        private const char PROP_GLOBAL_BAND = (char)(0x66);				    // Global Band 설정값	0x30 => KR(default)
        public const char PROP_LBT_CHANNEL = (char)(0x42);					//    LBT Channel	일본제품에서만 적용됨.

        //원본AT288 - READER CONFIG
        private const char PROP_LINK_MODE = (char)(0x37);						// TID, EPC(Default), EPC+TID
        private const char PROP_SELECT_ACTION = (char)(0x38);					// Selection Action
        private const char PROP_SELECT_BANK = (char)(0x39);					// EPC, User
        private const char PROP_SELECT_OFFSET = (char)(0x3B);					// 0~67,108,863
        private const char PROP_SELECT_SESSION = (char)(0x73);					// 인벤토리 세션 S0, S1, S2, S3
        private const char PROP_ACCESS_PASSWORD = (char)(0x77);

        private const char PROP_GPIO_IN_STATUS = (char)(0x2D);					// 지원하지 않음.

        private const char PROP_PACKET_OPTION = (char)(0x69);					// PACKET_OPTION_EPC(0=>EPC),PACKET_OPTION_TID(1=>TID),PACKET_OPTION_USER(2=>User),PACKET_OPTION_RESERVED(3=>Reserved  Bank),

        private const char PROP_VERSION = (char)0x76;                          // 0x76 버전정보.
        private const char PROP_AUTO_POWEROFF = (char)0x50;					// AUTO POWER OFF

        //===================================================================


        private bool DEBUG_LOG = false;
        private const String USE_ADMIN_PASSWORD = "#0000000000*";

        private bool m_isAT288N = false;
        private bool m_isAT288N_MA = false;
        private ConnectType m_ConnectType;
        private InventoryType m_InventoryType;
        private TagType m_TagType = TagType.ISO18000_6C_GEN2;

        private Device m_Device;
        private ModuleAT288 m_Module;

        private String m_strVersion;
        private AT288Handler m_fnCallback = null;
        private ResultCode m_LastResultCode;
        private string m_strAddress;

        public CommandType m_State;
        public bool m_isShowSerialNo = false;
        private Boolean dataFormat;

        private PropertyExType PropertyExType;
        private string mFirmwareVersion = null;

        public event EventHandler<ActionEventArgs> Action;
        public event EventHandler<ResponseEventArgs> Response;
        public event EventHandler<ReadTagEventArgs> ReadTag;
        public event EventHandler<PropertyEventArgs> Property;
        public event EventHandler<PropertyExEventArgs> PropertyEx;

        public Reader()
        {
            m_ConnectType = ConnectType.Bluetooth;

            m_State = CommandType.Disconnected;

            m_Module = new ModuleAT288();
            m_fnCallback = EventCallback;
            m_LastResultCode = ResultCode.Success;
            PropertyExType = 0;
            m_strVersion = String.Empty;
            m_InventoryType = InventoryType.Multiple;
            dataFormat = false;
        }

        /* Connection states
         *
         * Connection			get connection type
         * State				get connection state
         * IsOpened		current connection what?
		 *
         * Version				device firmware version, after connection
         * Address				get connected device address
         * IsAT288N				current device is AT288N series
         *
		 * TagType				RO AT288N series device only
		 */

        public ConnectType Connection { get { return m_ConnectType; } }

        public CommandType State { get { return m_State; } }  // nType.Disconnected, nType.Connected, nType.Busy
        public Boolean IsOpened { get { return m_Device != null; } }

        public String Version { get { return mFirmwareVersion; } }
        public String Address { get { return m_strAddress; } }

        public Boolean IsAT288N { get { return m_isAT288N; } }
        public Boolean IsAT288N_MA { get { return m_isAT288N_MA; } } // MAintenance Serial AT288N
        public TagType TagType { get { return m_TagType; } }

        /// <summary>
        /// AT288 API version
        /// </summary>
        /// <returns></returns>
        public static String GetSDKVersion()
        {
            return ATLibraryInfo.Version;
        }

        /// <summary>
        /// Trace initialize
        /// </summary>
        /// <param name="moduleName">module name</param>
        /// <param name="level">trace level(error, warning, info, debug level, trace, verbose)</param>
        /// <param name="path">trace file path</param>
        public static void InitTrace(String moduleName, Int32 level, String path, TraceFlags flags)
        {
            // ATrace writes through System.Diagnostics.Trace; each flag adds one listener.
            if ((flags & TraceFlags.Console) != 0)
            {
                System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.ConsoleTraceListener());
            }
            if ((flags & (TraceFlags.FileDays | TraceFlags.FileHours)) != 0)
            {
                String stamp = DateTime.Now.ToString((flags & TraceFlags.FileHours) != 0 ? "yyyyMMddHH" : "yyyyMMdd");
                String file = System.IO.Path.Combine(path, String.Format("{0}_{1}.log", moduleName, stamp));
                System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(file));
                System.Diagnostics.Trace.AutoFlush = true;
            }
        }

        /// <summary>
        /// Open SIS Device (Hardware JLK-5024 or Serial Port pass)
        /// </summary>
        public Boolean Open(String portName, int baudRate)
        {
            // Only a Disconnected reader may open, so a second Open without Close is refused.
            if (m_State != CommandType.Disconnected) return false;

            return ConnectSerialPort(portName, baudRate);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Serial Port Connection
        /// </summary>
        /// <returns>true : ??, false : ????</returns>
        /// <param name="portName">-</param>
        /// <param name="baudRate">-</param>
        public Boolean ConnectSerialPort(String portName, int baudRate)
        {
            m_LastResultCode = ResultCode.Success;
            m_ConnectType = ConnectType.USB;
            m_strAddress = portName;

            m_Device = new SerialPortDevice();
            m_Device.AT288Handler += m_fnCallback;

            // The state becomes Connected and the module is started before Connect is attempted. A
            // failed Connect closes them again, so the reader is Disconnected and may open anew.
            m_State = CommandType.Connected;
            m_Module.Start(m_Device, this);

            if (m_Device.Connect(portName, baudRate) == false)
            {
                ATrace.WriteLine("ERROR.  Failed to ConnectSerialPort({0}, {1})", portName, baudRate);
                Close();
                return false;
            }

            if (DEBUG_LOG) ATrace.WriteLine("INFO. ConnectSerialPort({0},{1})", portName, baudRate);

            return true;
        }

        /// <summary>
        /// Bluetooth Connection
        /// </summary>
        /// <param name="bdAddress">-</param>
        /// <param name="baudRate">-</param>
        public Boolean ConnectBluetooth(String address, int baudRate)
        {
            m_LastResultCode = ResultCode.Success;
            m_ConnectType = ConnectType.Bluetooth;
            m_strAddress = address;

            m_Device = new BluetoothDevice();
            m_Device.AT288Handler += m_fnCallback;

            m_State = CommandType.Connected;
            m_Module.Start(m_Device, this);

            if (m_Device.Connect(address, baudRate) == false)
            {
                ATrace.WriteLine("ERROR.  Failed to ConnectBluetooth({0}, {1})", address, baudRate);
                Close();
                return false;
            }

            ATrace.WriteLine("INFO. ConnectBluetooth({0},{1})", address, baudRate);

            return true;
        }

        /// <summary>
        /// Close SIS Device
        /// </summary>
        public void Close()
        {
            // Close is a no-op when nothing is open, so calling it twice is harmless.
            if (m_Device == null) return;

            m_Module.Stop();

            m_Device.AT288Handler -= m_fnCallback;
            m_Device.Disconnect();
            m_Device = null;
            m_strAddress = String.Empty;

            m_isAT288N = false;
            m_isAT288N_MA = false;

            m_State = CommandType.Disconnected;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Set Admin Password
        /// </summary>
        /// <param name="password">Admin Password</param>
        public void SetAdminPassword(String password)
        {
            // An exact match of the fixed admin string grants Admin. The operator password is
            // "*yyMMddhh#" built from the local clock, so it changes every hour; for example, 2 PM
            // on 5 Mar 2024 gives "*24030514#". Any other input drops the access mode to User.
            if (password.Equals(USE_ADMIN_PASSWORD))
            {
                m_Module.m_AccessMode = AccessModeType.Admin;
                return;
            }

            String s = String.Format("{0:yyMMddhh}", DateTime.Now);
            String operatorPassword = String.Format("*{0}#", s);

            if (password.Equals(operatorPassword))
            {
                m_Module.m_AccessMode = AccessModeType.Operater;
                return;
            }

            m_Module.m_AccessMode = AccessModeType.User;
        }

        // 권한. Operater 는 widows 식 dll 에 있는 것과 다름.
        public AccessModeType GetAccessMode()
        {
            return m_Module.m_AccessMode;
        }

        public Boolean IsUsedSerialNo()
        {
            if (m_Module == null) return false;

            return m_Module.isUseSerialNo;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Inventory single mode once
        /// </summary>
        /// <returns>true : ??, false : ????</returns>
        public Boolean Inventory()
        {
            return Inventory(null);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Inventory single mode to which " Selection " applied once
        /// </summary>
        /// <param name="lpszMask"></param>
        /// <returns>true : ??, false : ????</returns>
        public Boolean Inventory(string lpszMask)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> CReader::Inventory({0})", lpszMask);

            if (m_InventoryType == InventoryType.Multiple)
            {
                if (!InventoryMultiple(lpszMask)) return false;
            }
            else if (m_InventoryType == InventoryType.Single)
            {
                if (!InventorySingle(lpszMask)) return false;
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< CReader::Inventory({0})", lpszMask);

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Inventory multi mode to which " Selection " applied once.
        /// </summary>
        /// <param name="lpszMask"></param>
        /// <returns>true : ??, false : ????</returns>
        public Boolean InventoryMultiple(string lpszMask)
        {
            ATrace.WriteLine(">>> CReader::InventoryMultiple");

            char commandType = 'f';

            if (m_TagType == TagType.ISO18000_6B)
            {
                commandType = 'b';
            }
            else
            {
                commandType = 'f';
            }

            // The Busy check and the set are not atomic. The device callback also writes m_State,
            // so the state is a best-effort guard rather than a lock.
            if (m_State == CommandType.Busy) return false;
            m_State = CommandType.Busy;

            if (m_Module.InventoryPacket(commandType, lpszMask) == false)
            {
                // A failed send leaves StopOperation rather than Connected, so the next command is
                // not blocked by Busy.
                m_State = CommandType.StopOperation;
                ATrace.WriteLine("<<<ERROR. CReader::InventoryPacket({0},{1})", commandType, lpszMask);
                return false;
            }

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Inventory single mode to which " Selection " applied once.
        /// </summary>
        /// <returns>true : ??, false : ????</returns>
        public Boolean InventorySingle(string lpszMask)
        {
            ATrace.WriteLine(">>> CReader::InventorySingle");

            char commandType = 'e';

            if (m_TagType == TagType.ISO18000_6B)
            {
                commandType = 'a';
            }
            else
            {
                commandType = 'e';
            }

            if (m_State == CommandType.Busy) return false;
            m_State = CommandType.Busy;

            if (m_Module.InventoryPacket(commandType, lpszMask) == false)
            {
                m_State = CommandType.StopOperation;
                ATrace.WriteLine("<<<ERROR. CReader::InventoryPacket({0},{1})", commandType, lpszMask);
                return false;
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Setup Inventory of ISO 18000-6C Gen2 / EPC C1G2 Tag value of EPC
        /// When setting multiple masks are available. GenÄ®ïO¥½Â0b function only support
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="mask1"></param>
        /// <param name="action1"></param>
        /// <param name="mask2"></param>
        /// <param name="action2"></param>
        /// <returns>true : Part, false : Gen0</returns>
        public Boolean InventorySelection(SelectionMaskOperationType operation, string mask1,
            SelectionActionType action1, string mask2, SelectionActionType action2)
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("<<< ERROR. CReader::InventorySelection({0}, {1}, {2}, {3}, {4}) - Failed to not supported command",
                    operation, mask1, action1, mask2, action2);
                return false;
            }

            if (m_Module.InventoryFiltering(operation, mask1, action1, mask2, action2) == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::InventoryFiltering()");
                return false;
            }

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Inventory anyone the ISO 18000-6B
        /// </summary>
        /// <returns>true : Part, false : Gen0</returns>
        public Boolean Inventory6c6bAnyone()
        {
            ATrace.WriteLine("ERROR. CReader::Inventory6c6bAnyone() - Not supported!");
            return false;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Stop the origin of the operation.
        /// 
        /// Auto-meunsu ULF program "CLOSE 'command see
        /// </summary>
        /// <returns>true : ??, false : ????</returns>
        public Boolean StopOperation()
        {
            // 타입 체크 안함.
            char commandType = '3';
            // The state is reset before the stop is sent, so a stop clears Busy even when sending
            // fails.
            m_State = CommandType.Connected;
            if (m_Module.InventoryPacket(commandType, null) == false)
            {
                if (DEBUG_LOG) ATrace.WriteLine("<<<ERROR. CReader::StopOperation()");
                return false;
            }

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Tag data read (no selection )
        /// </summary>
        /// <param name="m_ReadBank">LINK_MODE_EPC : EPC, LINK_MODE_TID : TID, LINK_MODE_USER : User , LINK_MODE_RESERVED : Reservedo </param>
        /// <param name="m_nReadOffset">EPC(0/1/48), TID(0), USER(0) </param>
        /// <param name="m_nReadLength">EPC(0/2/3/4/5/6/7/8/9/10/11/12/13/14/15/16/17/18/19), TID(2/3/4/5/6/7/8/9/10/11/12/13/14/15/16/17/18/19/20/21/22/23/24), USER(0/1/...)</param>
        /// <returns>true : Part, false : Gen0</returns>
        public Boolean ReadMemory(MemoryType m_ReadBank, int m_nReadOffset, int m_nReadLength)
        {
            return ReadMemory(m_ReadBank, m_nReadOffset, m_nReadLength, null);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Tag data read (selection)
        /// </summary>
        public Boolean ReadMemory(MemoryType m_ReadBank, int m_nReadOffset, int m_nReadLength, string m_strSelectionMask)
        {
            if (this.TagType == TagType.ISO18000_6B)
            {
                return false;
            }

            if (m_State == CommandType.Busy) return false;

            m_State = CommandType.Busy;
            if (m_Module.ReadMemory((int)m_ReadBank, m_nReadOffset, m_nReadLength, m_strSelectionMask) == false)
            {
                m_State = CommandType.StopOperation;
                return false;
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< CReader::ReadMemory()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Tag Data (no selection)
        /// </summary>
        /// <param name="m_WriteBank">LINK_MODE_EPC : EPC , LINK_MODE_TID : TID , LINK_MODE_USER : User , LINK_MODE_RESERVED : Reservedo(0x3 Not support)</param>
        /// <param name="m_nWriteOffset">EPC(1/2/3/4/5/6/7/8/9/10/11/12/13/14/15/16/17/18/19) USER()</param>
        /// <param name="m_nWriteLength">EPC (Upper 2 -, 3-4, 5-7, 8-11, 12-23, 24-47, 48-79, 80-95, 96-127, 128-143, 144-159, 160-191, _192-239, _240-255, _256-287, _288- 319, _320-383, _384-479, _480-511) USER (1 character = 1 ro), </param>
        /// <returns>true : Part, false : Gen0</returns>
        public Boolean WriteMemory(MemoryType m_WriteBank, int m_nWriteOffset, String m_strWriteValue)
        {
            return WriteMemory(m_WriteBank, m_nWriteOffset, m_strWriteValue, null);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Tag Data (selection)
        /// </summary>
        /// <param name="m_WriteBank">LINK_MODE_EPC : EPC , LINK_MODE_TID : TID , LINK_MODE_USER : User , LINK_MODE_RESERVED : Reservedo(0x3 Not support)</param>
        /// <param name="m_nWriteOffset">EPC(1/2/3/4/5/6/7/8/9/10/11/12/13/14/15/16/17/18/19) USER()</param>
        public Boolean WriteMemory(MemoryType m_WriteBank, int m_nWriteOffset, String m_strWriteValue, string m_strSelectionMask)
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::WriteMemory() - not supported TagType B");
                return false;
            }

            if (m_State == CommandType.Busy) return false;

            if (string.IsNullOrEmpty(m_strWriteValue))
            {
                ATrace.WriteLine("ERROR. CReader::WriteMemory() - m_strWriteValue is null or empty");
                return false;
            }

            // The value is right-padded with '0' to a multiple of four hex characters, so it fills
            // whole 16-bit words. For example, "ABCDE" becomes "ABCDE000". Lengths already
            // divisible by four are sent unchanged.
            String val = "";
            switch (m_strWriteValue.Length % 4)
            {
                case 1: val = string.Format("{0}000", m_strWriteValue); break;
                case 2: val = string.Format("{0}00", m_strWriteValue); break;
                case 3: val = string.Format("{0}0", m_strWriteValue); break;
            }

            if (!string.IsNullOrEmpty(val))
            {
                m_strWriteValue = val;
            }

            m_State = CommandType.Busy;
            if (m_Module.WriteMemory((int)m_WriteBank, m_nWriteOffset, m_strWriteValue, m_strSelectionMask) == false)
            {
                m_State = CommandType.StopOperation;
                ATrace.WriteLine("<<< CReader::WriteMemory false()");
                return false;
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< CReader::WriteMemory()");

            return true;
        }


        /// <summary>
        /// AT288 Serial Series
        /// Tag LOCK (no selection)
        /// </summary>
        /// <param name="kill">kill : kill the password, 0: READ_WRITE, 1: READ_ONLY, 2 : SECURED, 3 : NERVER</param>
        /// <param name="access">Access Permissions</param>
        /// <param name="epc">EPC Memory Permissions</param>
        /// <param name="tID">TID Memory Permissions</param>
        /// <param name="user">User Permissions</param>
        /// <returns>true : Part, false : Gen0</returns>
        public Boolean Lock(AccessPermType kill, AccessPermType access, AccessPermType epc, AccessPermType tID, AccessPermType user)
        {
            return Lock(kill, access, epc, tID, user, null);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Tag LOCK (selection)
        /// </summary>
        /// <param name="kill">kill : kill the password, 0: READ_WRITE, 1: READ_ONLY, 2 : SECURED, 3 : NERVER</param>
        /// <param name="access">Access Permissions</param>
        /// <param name="epc">EPC Memory Permissions</param>
        /// <param name="tID">TID Memory Permissions</param>
        /// <param name="user">User Permissions</param>
        /// <returns>true : Part, false : Gen0</returns>
        public Boolean Lock(AccessPermType kill, AccessPermType access, AccessPermType epc, AccessPermType tID, AccessPermType user, string lpszMask)
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::Lock() - not supported TagType B");
                return false;
            }

            if (m_State == CommandType.Busy) return false;

            m_State = CommandType.Busy;
            if (DEBUG_LOG) ATrace.WriteLine(">>> CReader::Lock()");

            if (m_Module.Lock((int)kill, (int)access, (int)epc, (int)tID, (int)user, lpszMask) == false)
            {
                m_State = CommandType.StopOperation;
                ATrace.WriteLine("<<< CReader::Lock false()");
                return false;
            }
            if (DEBUG_LOG) ATrace.WriteLine("<<< CReader::Lock() - [SUCCEESS]");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Tag KILL(no selection)
        /// </summary>
        /// <returns>true : ??, false : ????</returns>
        public Boolean Kill(string killPassword)
        {
            return Kill(killPassword, null);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Tag KILL(selection)
        /// </summary>
        /// <returns>true : ??, false : ????</returns>
        public Boolean Kill(string killPassword, string lpszMask)
        {
            if (IsAT288N_MA == true)
            {
                ATrace.WriteLine("ERROR. CReader::Kill() - not supported TagType B");
                return false;
            }

            if (DEBUG_LOG) ATrace.WriteLine(">>> CReader::Kill");
            if (m_State == CommandType.Busy) return false;

            m_State = CommandType.Busy;
            // With a mask, the password and mask travel in one string separated by a space.
            if (String.IsNullOrEmpty(lpszMask))
            {
                if (m_Module.Kill(killPassword) == false)
                {
                    m_State = CommandType.StopOperation;
                    ATrace.WriteLine(">>> CReader::Kill false()");
                    return false;
                }
            }
            else
            {
                string killCommand = string.Format("{0} {1}", killPassword, lpszMask);
                if (m_Module.Kill(killCommand) == false)
                {
                    m_State = CommandType.StopOperation;
                    ATrace.WriteLine(">>> CReader::Kill false()");
                    return false;
                }
            }
            if (DEBUG_LOG) ATrace.WriteLine("<<< CReader::Kill() - [SUCCEESS]");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Response data of connection type (all at once get)
        /// 
        /// Information Request using the PropertyEx Handler and GetAllPropertyEx gt;&lt; information requested by the start of the same printed on it. 
        /// It is recommended to use properties for this information across all the beginning.
        /// 
        /// See the recommended program flow PropertyEx item.
        /// </summary>
        public Boolean Activate()
        {
            // The inner blocks run in order: first the bulk property request, then the firmware
            // version, then an empty access password. A failed bulk request returns false; the
            // later steps only log their failures, and the method then returns true.
            try
            {
                try
                {
                    if (DEBUG_LOG) ATrace.WriteLine(">>> CReader::Activate()");

                    if (RequestAllPropertyEx())
                    {
                        if (DEBUG_LOG) ATrace.WriteLine("<<< CReader::RequestAllPropertyEx()");
                    }
                    else
                    {
                        ATrace.WriteLine("<<<ERROR. CReader::RequestAllPropertyEx()");
                        return false;
                    }
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::Device_StateChanged() - Failed to get All Data - [{0}]", ex.Message);
                }

                try
                {
                    if (DEBUG_LOG) ATrace.WriteLine(">>> CReader::GetFirmwareVersion()");
                    // The version must be stored before any GlobalBand reply is decoded, because
                    // that decoding depends on its prefix.
                    if ((mFirmwareVersion = GetFirmwareVersion()) != null)
                    {
                        if (DEBUG_LOG) ATrace.WriteLine("<<< CReader::GetFirmwareVersion()");
                    }
                    else
                    {
                        ATrace.WriteLine("ERROR. CReader::GetFirmwareVersion() - Failed to get firmware version - []");
                    }

                    // The short pause gives the device time between the version query and the
                    // password write.
                    Thread.Sleep(100);

                    if (SetAccessPassword(""))
                    {
                        if (DEBUG_LOG) ATrace.WriteLine("<<< CReader::GetFirmwareVersion()");
                    }
                    else
                    {
                        ATrace.WriteLine("ERROR. CReader::SetAccessPassword() - Failed to get SetAccessPassword - []");
                    }
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::Device_StateChanged({0}) - Failed to get firmware version - [{0}]", ex.Message);
                    m_LastResultCode = ex.ResultCode;
                }

                if (DEBUG_LOG) ATrace.WriteLine("<<< CReader::Activate()");
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::Device_StateChanged({0}) - Failed to get firmware version - [{0}]", ex.Message);
            }
            return true;
        }


        /// <summary>
        /// AT288 Serial Series
        /// Device model after receiving
        /// Device model returns the current set value
        /// </summary>
        /// <returns>nType AT288, nType.AT288Japan</returns>
        public ModelType GetModelType()
        {
            if (m_Module == null) return ModelType.None;

            return m_Module.ModelType;
        }

        /// <summary>
        /// connection state
        /// </summary>
        /// <returns>nType.Disconnected, nType.Connected, nType.Busy</returns>
        public int GetState()
        {
            return (int)m_State;
        }

        public bool IsAction()
        {
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Timeout value setting last executed command operation
        /// </summary>
        /// <param name="timeout">value (3 seconds)</param>
        public void SetTimeout(int timeout)
        {
            m_Module.ResponseTime = timeout;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Response data of connection type (carried in response with all at once) retrieved
        /// </summary>
        /// <returns></returns>
        public String GetFirmwareVersion()
        {
            String firmwareVersion = null;

            try
            {
                if ((firmwareVersion = m_Module.GetProperty(PROP_VERSION)) == null)
                {
                    ATrace.WriteLine("<<<  CReader::GetFirmwareVersion() - get GetFirmwareVersion - [EMPTY]");
                    return firmwareVersion;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetFirmwareVersion() - Failed to get GetFirmwareVersion - [{0}]", ex.Message);
            }
            return firmwareVersion;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Retrieve all parameters  PropertyEx available
        /// </summary>
        public Boolean RequestVersion()
        {
            try
            {
                if (m_Module.RequestProperty(PROP_VERSION) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestDeviceVersion({0}) - Failed to get RequestDeviceVersion - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestDeviceVersion({0}) - Failed to get RequestDeviceVersion - [{0}]", ex.Message);
            }

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Connection Type Returns the response data all at once
        /// </summary>
        public String firmwareVersion
        {
            get
            {
                try
                {
                    return m_Module.SendRequestProperty(PROP_VERSION);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::firmwareVersion - Failed to get firmwareVersion - [{0}]", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
		/// RF Read Power = -30 ~ 10 [dB] power setting range
        /// </summary>
        /// <returns>Power data</returns>
        public int GetPower()
        {
            int nReadPower = 0;
            string devicePower = null;

            if (DEBUG_LOG) ATrace.WriteLine(">>> CReader::GetPower()");

            try
            {
                if ((devicePower = m_Module.GetProperty(PROP_POWER_GAIN)) == null)
                {
                    ATrace.WriteLine("<<<  CReader::GetPower() - get GetPower - [EMPTY]");
                    return nReadPower;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetPower() - Failed to get GetPower - [{0}]", ex.Message);
            }

            // If GetProperty threw, devicePower is still null, and Convert.ToInt32(null) returns
            // 0.
            nReadPower = Convert.ToInt32(devicePower);

            if (DEBUG_LOG) ATrace.WriteLine("<<< CReader::GetPower()");

            return nReadPower;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Retrieve all parameters  PropertyEx available
        /// </summary>
        public Boolean RequestPower()
        {
            try
            {
                if (m_Module.RequestProperty(PROP_POWER_GAIN) == false)
                {
                    if (DEBUG_LOG) ATrace.WriteLine("ERROR. CReader::RequestProperty() - Failed to get RequestProperty - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestProperty() - Failed to get RequestProperty - [{0}]", ex.Message);
            }
            return true;
        }

        private Int32 Power
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_POWER_GAIN));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::Power - Failed to get Power - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_POWER_GAIN, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::Power - Failed to set Power - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// RF Read Power = -30 ~ 10 [dB] power setting range
        /// </summary>
        /// <param name="nValue"></param>
        /// <returns>success true, failure false</returns>
        public Boolean SetPower(int nValue)
        {
            try
            {
                if (m_Module.SetProperty(PROP_POWER_GAIN, nValue.ToString()) == false)
                {
                    ATrace.WriteLine("<<<  CReader::SetPower() - set SetPower - [ERROR]");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetPower() - Failed to set SetPower - [{0}]", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Access Password
        /// </summary>
        /// <param name="nValue">set access password data</param>
        public String GetAccessPassword()
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::GetAccessPassword() - not supported TagType B");
                return "";
            }

            String password = null;
            try
            {
                if ((password = m_Module.GetProperty(PROP_ACCESS_PASSWORD)) == null)
                {
                    ATrace.WriteLine("<<<  CReader::GetAccessPassword() - get GetAccessPassword - [EMPTY]");
                    // When the device gives no password, eight zeros are returned as the default.
                    return "00000000";
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetAccessPassword() - Failed to get GetAccessPassword - [{0}]", ex.Message);
            }
            return password;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Retrieve all parameters  Access Password available
        /// </summary>
        public Boolean RequestAccessPassword()
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::RequestAccessPassword() - not supported TagType B");
                return false;
            }

            try
            {
                if (m_Module.RequestProperty(PROP_ACCESS_PASSWORD) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::GetAccessPassword() - Failed to get GetAccessPassword - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetAccessPassword() - Failed to get GetAccessPassword - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Response data of connection type (carried in response with all at once) retrieved
        /// </summary>
        private String AccessPassword
        {
            get
            {
                try
                {
                    return m_Module.SendRequestProperty(PROP_ACCESS_PASSWORD);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::AccessPassword - Failed to get AccessPassword - [{0}]", ex.Message);
                    return null;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_ACCESS_PASSWORD, value);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::AccessPassword - Failed to set AccessPassword - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Connection Type / RO with AT288N series only.
        /// </summary>
        /// <param name="nType"> EPC C1G2 = 0x30, ISO18000-6B = 0x31</param>
        public Boolean SetAccessPassword(string password)
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::SetAccessPassword() - not supported TagType B");
                return false;
            }

            try
            {
                if (m_Module.SetProperty(PROP_ACCESS_PASSWORD, password) == false)
                {
                    ATrace.WriteLine("<<<  CReader::SetAccessPassword() - set SetAccessPassword - [ERROR]");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetAccessPassword() - Failed to set SetAccessPassword - [{0}]", ex.Message);
                return false;
            }
            return true;
        }


        /// <summary>
        /// AT288 Serial Series
        /// Return data PropertyEx available everything at once
        /// </summary>
        public Boolean RequestGlobalBand()
        {
            try
            {
                if (m_Module.RequestProperty(PROP_GLOBAL_BAND) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::GetGlobalBand({0}) - Failed to get GetGlobalBand - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetGlobalBand({0}) - Failed to get GetGlobalBand - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Connection type (with all at once) Response data retrieved
        /// </summary>
        private Int32 GlobalBand
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_GLOBAL_BAND));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::GlobalBand - Failed to get GlobalBand - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_GLOBAL_BAND, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::GlobalBand - Failed to set GlobalBand - [{0}]", ex.Message);
                }
            }
        }


        /// <summary>
        /// AT288 Serial Series
        /// Global Band
        /// </summary>
        /// <returns>0 (default) -> KR, 1-> US, 2 -> EU, 3-> EU3, 4->KR2, 5 -> CN, 6-> CN2, RFU</returns>
        public GlobalBandType GetGlobalBand()
        {
            String searchGlobalFrequency = null;

            try
            {
                if ((searchGlobalFrequency = m_Module.GetProperty(PROP_GLOBAL_BAND)) == null)
                {
                    ATrace.WriteLine("<<<  CReader::GetGlobalBand() - get GetGlobalBand - [EMPTY]");
                    return GlobalBandType.Error;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetGlobalBand() - Failed to get GetGlobalBand - [{0}]", ex.Message);
                return GlobalBandType.Error;
            }

            return (GlobalBandType)Convert.ToInt32(searchGlobalFrequency);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Global Band change
        /// </summary>
        /// <param name="type">0x30 (default) -> KR, 0x31-> US, 0x32 -> EU, 0x33-> EU3, 0x34 -> KR2, 0x35 -> CN, 0x36-> CN2, RFU</param> 
        /// <returns>success true, failure false</returns>
        public Boolean SetGlobalBand(GlobalBandType type)
        {
            try
            {
                ATrace.WriteLine(">>> CReader::SetGlobalBand({0})", type);

                // Japan models and User access may not change the band.
                if (GetModelType() == ModelType.AT288Japan || GetAccessMode() == AccessModeType.User)
                {
                    ATrace.WriteLine("<<< ERROR. CReader::SetGlobalBand({0}) - Failed to not supported", type);
                    return false;
                }

                var numBuf = ((int)type).ToString();
                if (m_Module.SetProperty(PROP_GLOBAL_BAND, numBuf) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetGlobalBand() - Failed to get SetGlobalBand - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetGlobalBand({0}) - Failed to get SetGlobalBand - [{0}]", ex.Message);
                return false;
            }

            ATrace.WriteLine("<<< CReader::SetGlobalBand({0})", type);
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Get information from receiving the return data available all properties use PropertyEx
        /// </summary>
        public Boolean RequestLBTChannel()
        {
            try
            {
                ATrace.WriteLine(">>> CReader::RequestLBTChannel()");
                if (GetModelType() != ModelType.AT288Japan)
                {
                    ATrace.WriteLine("<<< ERROR. CReader::RequestLBTChannel() - Failed to not supported");
                    return false;
                }

                if (!m_Module.RequestProperty(PROP_LBT_CHANNEL))
                {
                    ATrace.WriteLine("<<< ERROR. CReader::RequestLBTChannel() - Failed to get property [{0}]", PROP_LBT_CHANNEL);
                    return false;
                }
            }
            catch (AT288Exception e)
            {
                ATrace.WriteLine("ERROR. CReader::RequestLBTChannel({0}) - Failed to get RequestLBTChannel - [{0}]", e.Message);
            }
            ATrace.WriteLine(">>> CReader::RequestLBTChannel()");
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Connection type (with all at once) Response data retrieved
        /// </summary>
        private Int32 LBTChannel
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_LBT_CHANNEL));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::LBTChannel - Failed to get LBTChannel - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_LBT_CHANNEL, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::LBTChannel - Failed to set LBTChannel - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// LBT Channel getter
        /// </summary>
        public Int32 GetLBTChannel()
        {
            String channelValue = null;

            try
            {
                ATrace.WriteLine(">>> CReader::GetLBTChannel()");
                if (GetModelType() != ModelType.AT288Japan)
                {
                    ATrace.WriteLine("<<< ERROR. CReader::GetLBTChannel() - Failed to not supported");
                    return 0;
                }

                if ((channelValue = m_Module.GetProperty(PROP_LBT_CHANNEL)) == null)
                {
                    ATrace.WriteLine("<<< ERROR. CReader::GetLBTChannel() - Failed to get property {0}", PROP_LBT_CHANNEL);
                    return 0;
                }

            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetLBTChannel({0}) - Failed to get GetLBTChannel - [{0}]", ex.Message);
                return 0;
            }
            return Convert.ToInt32(channelValue);
        }

        /// <summary>
        /// AT288 Serial Series
        /// LBT Channel 
        /// </summary>
        /// <param name="nType">0 -> ALL CH 사용, 1-> CH1 사용....47 -> CH48 사용, 50 -> n/a(default), 51-> CH 48~24 사용, 52 -> CH 48~1 사용</param>
        /// <returns>success true, failure false</returns>
        public Boolean SetLBTChannel(int nValue)
        {
            try
            {
                ATrace.WriteLine(">>> CReader::SetLBTChannel({0})", nValue);
                if (GetModelType() != ModelType.AT288Japan)
                {
                    ATrace.WriteLine("<<< ERROR. CReader::SetLBTChannel() - Failed to not supported");
                    return false;
                }

                if (m_Module.SetProperty(PROP_LBT_CHANNEL, nValue.ToString()) == false)
                {
                    ATrace.WriteLine("<<< ERROR. CReader::SetLBTChannel() - Failed to get property {0}", PROP_LBT_CHANNEL);
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("<<< ERROR. CReader::SetLBTChannel({0}) - Failed to get SetLBTChannel - [{0}]", ex.Message);
                return false;
            }

            ATrace.WriteLine("<<< CReader::SetLBTChannel({0})", nValue);
            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Buzzer status
        /// </summary>
        /// <returns>on 1, off 0</returns>
        public Boolean GetBuzzer()
        {
            try
            {
                // Only the exact reply "1" counts as on; null or any other text gives false.
                if (m_Module.GetProperty(PROP_BUZZER) != "1")
                {
                    ATrace.WriteLine("<<<  CReader::GetBuzzer() - get GetBuzzer - [EMPTY]");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetBuzzer() - Failed to get GetBuzzer - [{0}]", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Get information from receiving the return data available all properties use PropertyEx
        /// </summary>
        public Boolean RequestBuzzer()
        {
            try
            {
                if (m_Module.RequestProperty(PROP_BUZZER) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestProperty() - Failed to get RequestProperty - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestProperty() - Failed to get RequestProperty -[{0}]", ex.Message);
            }
            return true;
        }

        private Int32 Buzzer
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_BUZZER));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::Buzzer - Failed to get Buzzer - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_BUZZER, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::Buzzer - Failed to set Buzzer - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Buzzer  On/Off
        /// </summary>
        /// <param name="nType">on 1, off 0</param>
        /// <returns>success true, failure false</returns>
        public Boolean SetBuzzer(Boolean enabled)
        {
            try
            {
                // true is sent as "1" and false as "0".
                if (m_Module.SetProperty(PROP_BUZZER, (Boolean.FalseString.Equals(enabled.ToString())) ? "0" : "1") == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetBuzzer() - Failed to get SetBuzzer - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetBuzzer() - Failed to get SetBuzzer - [{0}]", ex.Message);
                return false;
            }
            return true;
        }


        public Boolean SetAutoPowerOff(int value)
        {
            try
            {
                if (m_Module.SetProperty(PROP_AUTO_POWEROFF, value.ToString()) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetAutoPowerOff() - Failed to  SetAutoPowerOff - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetAutoPowerOff() - Failed to  SetAutoPowerOff - [{0}]", ex.Message);
                return false;
            }

            return true;
        }

        public Boolean GetAutoPowerOff()
        {
            try
            {
                if (m_Module.GetProperty(PROP_AUTO_POWEROFF) == null)
                {
                    ATrace.WriteLine("<<<  CReader::GetAutoPowerOff() - get GetAutoPowerOff - [EMPTY]");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetAutoPowerOff() - Failed to get GetAutoPowerOff - [{0}]", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Get information from receiving the return data available all properties use PropertyEx
        /// </summary>
        public Boolean RequestAutoPowerOff()
        {
            try
            {
                if (m_Module.RequestProperty(PROP_AUTO_POWEROFF) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestAutoPowerOff() - Failed to RequestAutoPowerOff - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestAutoPowerOff() - Failed to RequestAutoPowerOff -[{0}]", ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Response data of connection type (carried in response with all at once) retrieved
        /// </summary>
        public Boolean GetContinueMode()
        {
            if (this.IsAT288N || this.IsAT288N_MA)
            {
                ATrace.WriteLine("ERROR. CReader::GetContinueMode() - not supported AT288N");
                return false;
            }
            try
            {
                if (m_Module.GetProperty(PROP_CONTINUOUS_MODE) != "1")
                {
                    ATrace.WriteLine("<<<  CReader::GetContinueMode() - get GetContinueMode - [EMPTY]");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetContinueMode() - Failed to get GetContinueMode - [{0}]", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Start / stop continuous mode
        /// </summary>
        /// <param name="isContinue">true -> on (not supported AT288N), false-> off (not supported AT288N)</param>
        /// <returns>success true, failure false</returns>
        public Boolean SetContinueMode(Boolean isEnable)
        {
            if (this.IsAT288N || this.IsAT288N_MA)
            {
                ATrace.WriteLine("ERROR. CReader::SetContinueMode() - not supported AT288N");
                return false;
            }

            try
            {
                if (m_Module.SetProperty(PROP_CONTINUOUS_MODE, Boolean.FalseString.Equals(isEnable.ToString()) ? "0" : "1") == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetContinueMode() - Failed to get SetContinueMode - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetContinueMode() - Failed to get SetContinueMode - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Get information from receiving the return data available all properties use PropertyEx
        /// </summary>
        public Boolean RequestContinueMode()
        {
            if (this.IsAT288N || this.IsAT288N_MA)
            {
                ATrace.WriteLine("ERROR. CReader::RequestContinueMode() - not supported AT288N");
                return false;
            }

            try
            {
                if (m_Module.RequestProperty(PROP_CONTINUOUS_MODE) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::GetContinueMode() - Failed to get GetContinueMode - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetContinueMode() - Failed to get GetContinueMode -[{0}]", ex.Message);
            }

            return true;
        }

        private Int32 CountinueMode
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_CONTINUOUS_MODE));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::CountinueMode - Failed to get CountinueMode - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_CONTINUOUS_MODE, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::CountinueMode - Failed to set CountinueMode - [{0}]", ex.Message);
                }
            }
        }


        /// <summary>
        /// Get Data Format
        /// </summary>
        /// <param name="type">0-> only tag data, 1 -> tag data + device battery state</param>
        /// <param name="timeout">timeout</param>
        /// <returns>success true, failure false</returns>
        public Int32 GetReportingType()
        {
            String data = null;
            try
            {
                ATrace.WriteLine(">>> CReader::GetReportingType()");
                if ((data = m_Module.GetProperty(PROP_PACKET_OPTION)) == null)
                {
                    ATrace.WriteLine("<<< ERROR. CReader::GetReportingType() - Failed to get GetReportingType ");
                    return -1;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetReportingType({0}) - Failed to get GetReportingType - [{0}]", ex.Message);
                return -1;
            }

            var type = Convert.ToInt32(data);
            ATrace.WriteLine("<<< CReader::GetReportingType()");

            return type;
        }


        /// <summary>
        /// AT288 Serial Series
        /// Get information from receiving the return data available all properties use PropertyEx
        /// </summary>
        public Boolean ReqeustReportingType()
        {
            try
            {
                if (m_Module.RequestProperty(PROP_PACKET_OPTION) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::ReqeustReportingType() - Failed to get ReqeustReportingType - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::ReqeustReportingType() - Failed to get ReqeustReportingType - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Response data of connection type (carried in response with all at once) retrieved
        /// </summary>
        private Int32 ReportingType
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_PACKET_OPTION));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::ReportingType - Failed to get ReportingType - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_PACKET_OPTION, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::ReportingType - Failed to set ReportingType - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// Data Format
        /// </summary>
        /// <param name="type">0-> only tag data, 1 -> tag data + device battery state</param>
        /// <param name="timeout">timeout</param>
        /// <returns>success true, failure false</returns>
        public Boolean SetReportingType(int mode)
        {
            try
            {
                if (m_Module.SetProperty(PROP_PACKET_OPTION, mode.ToString()) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetReportingType() - Failed to get SetReportingType - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetReportingType() - Failed to get SetReportingType - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
		/// AT288 Serial Series
		/// Define Repeat readed tag report time check interval.
		/// (This is applied when the packet option is set to all tag setting)
		/// </summary>
		/// <param name="range">check time range
		/// set value = 0 ( all tag setting use)
		/// = 100-4,294,967,295 (ms), repeat tag repote only flash per all data)</param>
		/// <returns>success true, failure false</returns>
        public Int32 GetReportingTime()
        {
            String data = null;
            try
            {
                ATrace.WriteLine(">>> CReader::GetReportingTime()");
                if ((data = m_Module.GetProperty(PROP_REPEAT_TAG_REPORT_TIME)) == null)
                {
                    ATrace.WriteLine("<<< ERROR. CReader::GetReportingTime() - Failed to get GetReportingTime ");
                    return -1;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetReportingTime({0}) - Failed to get GetReportingTime - [{0}]", ex.Message);
                return -1;
            }

            return Convert.ToInt32(data);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Get information from receiving the return data available all properties use PropertyEx
        /// </summary>
        public Boolean ReqeustReportingTime()
        {
            try
            {
                if (m_Module.RequestProperty(PROP_REPEAT_TAG_REPORT_TIME) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::ReqeustReportingTime() - Failed to get ReqeustReportingTime - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::ReqeustReportingTime() - Failed to get ReqeustReportingTime - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Response data of connection type (carried in response with all at once) retrieved
        /// </summary>
        private Int32 ReportingTime
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_REPEAT_TAG_REPORT_TIME));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::ReportingTime - Failed to get ReportingTime - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_REPEAT_TAG_REPORT_TIME, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::ReportingTime - Failed to set ReportingTime - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// Data Format
        /// </summary>
        /// <param name="type">0-> only tag data, 1 -> tag data + device battery state</param>
        /// <param name="timeout">timeout</param>
        /// <returns>success true, failure false</returns>
        public Boolean SetReportingTime(int time)
        {
            try
            {
                if (m_Module.SetProperty(PROP_REPEAT_TAG_REPORT_TIME, time.ToString()) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetReportingTime() - Failed to get SetReportingTime - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetReportingTime() - Failed to get SetReportingTime - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Select the value of the time to turn Antenna
        /// </summary>
        /// <param name="range">40-5000 (msec)</param>
        /// <returns>success true, failure false</returns>
        public Int32 GetAntennaSwitchingTime()
        {
            String data = null;
            try
            {
                ATrace.WriteLine(">>> CReader::GetAntennaSwitchingTime()");
                if ((data = m_Module.GetProperty(PROP_ANTENA_SWITCHING_TIME)) == null)
                {
                    ATrace.WriteLine("<<< ERROR. CReader::GetAntennaSwitchingTime() - Failed to get GetAntennaSwitchingTime ");
                    return -1;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetAntennaSwitchingTime({0}) - Failed to get GetAntennaSwitchingTime - [{0}]", ex.Message);
                return -1;
            }

            return Convert.ToInt32(data);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Get information from receiving the return data available all properties use PropertyEx
        /// </summary>
        public Boolean RequestAntennaSwitchingTime()
        {
            try
            {
                if (m_Module.RequestProperty(PROP_ANTENA_SWITCHING_TIME) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestAntennaSwitchingTime() - Failed to get RequestAntennaSwitchingTime - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestAntennaSwitchingTime() - Failed to get RequestAntennaSwitchingTime - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Antenna Setting Switching Time
        /// </summary>
        /// <param name="value">40-5000 (msec)</param>
        /// <returns>success true, failure false</returns>
        public Boolean SetAntennaSwitchingTime(int value)
        {
            try
            {
                if (this.IsAT288N_MA == true)
                {
                    // Maintenance-model devices get the value clamped to 0–400 ms. Other models
                    // receive it unchecked.
                    if (value < 0) value = 0;
                    if (value > 400) value = 400;
                }

                if (m_Module.SetProperty(PROP_ANTENA_SWITCHING_TIME, value.ToString()) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetAntennaSwitchingTime() - Failed to get SetAntennaSwitchingTime - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetAntennaSwitchingTime() - Failed to get SetAntennaSwitchingTime - [{0}]", ex.Message);
            }
            return true;
        }

        private Int32 AntennaSwitchingTime
        {
            get
            {
                try
                {
                    // This reads and writes the idle-time property, not the switching-time
                    // property used by Get/SetAntennaSwitchingTime.
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_POWER_IDLE_TIME));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::AntennaSwitchingTime - Failed to get AntennaSwitchingTime - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_POWER_IDLE_TIME, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::AntennaSwitchingTime - Failed to set AntennaSwitchingTime - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
		/// AT288 Serial Series
		/// Select the value of the time to turn off Antenna
		/// </summary>
		/// <param name="range">0-1000  (ms)</param>
		/// <returns>success true, failure false</returns>
        public Int32 GetAntennaIdleTime()
        {
            String data = null;
            try
            {
                ATrace.WriteLine(">>> CReader::GetAntennaIdleTime()");
                if ((data = m_Module.GetProperty(PROP_POWER_IDLE_TIME)) == null)
                {
                    ATrace.WriteLine("<<< ERROR. CReader::GetAntennaIdleTime() - Failed to get GetAntennaIdleTime ");
                    return -1;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetAntennaIdleTime({0}) - Failed to get GetAntennaIdleTime - [{0}]", ex.Message);
                return -1;
            }

            return Convert.ToInt32(data);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Get information from receiving the return data available all properties use PropertyEx
        /// </summary>
        public Boolean RequestAntennaIdleTime()
        {
            try
            {
                if (m_Module.RequestProperty(PROP_POWER_IDLE_TIME) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::GetAntennaIdleTime() - Failed to get GetAntennaIdleTime - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetAntennaIdleTime() - Failed to get GetAntennaIdleTime - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Response data of connection type (carried in response with all at once) retrieved
        /// </summary>
        public Int32 AntennaIdleTime
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_POWER_IDLE_TIME));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::AntennaIdleTime - Failed to get AntennaIdleTime - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_POWER_IDLE_TIME, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::AntennaIdleTime - Failed to set AntennaIdleTime - [{0}]", ex.Message);
                }
            }
        }


        /// <summary>
        /// AT288 Serial Series
        /// Antenna Setting Idle Time
        /// </summary>
        /// <param name="value">0-1000  (ms)</param>
        /// <returns>success true, failure false</returns>
        public Boolean SetAntennaIdleTime(int value)
        {
            try
            {
                // Only maintenance-model devices get the 0–1000 ms clamp.
                if (this.IsAT288N_MA == true)
                {
                    if (value < 0) value = 0;
                    if (value > 1000) value = 1000;
                }

                if (m_Module.SetProperty(PROP_POWER_IDLE_TIME, value.ToString()) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetAntennaSwitchingTime() - Failed to get SetAntennaSwitchingTime - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetAntennaSwitchingTime() - Failed to get SetAntennaSwitchingTime -[{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
		/// AT288 Serial Series
		/// Retrieve all parameters  PropertyEx available
		///  -- RO with AT288N series only.
		/// </summary>
		/// <param name="nType">
		/// EPC_SELECT_BANK, 
		/// USER_SELECT_BANK, 
		/// TID_SELECT_BANK, 
		/// RESERVED_SELECT_BANK
		/// </param>
        public Boolean RequestSelectionBank()
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::RequestSelectionBank() - not supported TagType B");
                return false;
            }

            try
            {
                if (m_Module.RequestProperty(PROP_SELECT_BANK) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::GetSelectionBank() - Failed to get GetSelectionBank - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetSelectionBank() - Failed to get GetSelectionBank - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
		/// AT288 Serial Series
		/// Connection type (carried in response with all at once) retrieved
		///  -- RO with AT288N series only.
		/// </summary>
		///<returns>
        ///	EPC_SELECT_BANK,
        /// USER_SELECT_BANK,
        /// TID_SELECT_BANK, 
		///	RESERVED_SELECT_BANK
		///	</returns>
        private Int32 SelectionBank
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_SELECT_BANK));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::SelectionBank - Failed to get SelectionBank - [{0}]", ex.Message);
                    return -1;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_SELECT_BANK, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::SelectionBank - Failed to set SelectionBank - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
		/// AT288 Serial Series
		/// Connection type (carried in response with all at once) retrieved
		///  -- RO with AT288N series only.
		/// </summary>
		///<returns>
        ///	EPC_SELECT_BANK,
        /// USER_SELECT_BANK,
        /// TID_SELECT_BANK, 
		///	RESERVED_SELECT_BANK
		///	</returns>
        public MemoryType GetSelectionBank()
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::GetSelectionBank() - not supported TagType B");
                return MemoryType.Error;
            }

            String bank = null;
            try
            {
                if ((bank = m_Module.GetProperty(PROP_SELECT_BANK)) == null)
                {
                    ATrace.WriteLine("<<<  CReader::GetSelectionBank() - get GetSelectionBank - [EMPTY]");
                    return MemoryType.Reserved;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetSelectionBank() - Failed to get GetSelectionBank - [{0}]", ex.Message);
                return MemoryType.Error;
            }
            return (MemoryType)Convert.ToInt32(bank);
        }

        /// <summary>
		/// AT288 Serial Series
		/// Connection type (carried in response with all at once) retrieved
		///  -- RO with AT288N series only.
		/// </summary>
		/// <param name="nType">
		/// EPC_SELECT_BANK, 
		/// USER_SELECT_BANK, 
		/// TID_SELECT_BANK, 
		/// RESERVED_SELECT_BANK
		/// </param>
		/// <returns>success true, failure false</returns>
        public Boolean SetSelectionBank(MemoryType type)
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::SetSelectionBank() - not supported TagType B");
                return false;
            }

            try
            {
                if (m_Module.SetProperty(PROP_SELECT_BANK, ((int)type).ToString()) == false)
                {
                    ATrace.WriteLine("<<<  CReader::SetSelectionBank() - set SetSelectionBank - [ERROR]");
                    return false;
                }

                return true;
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetSelectionBank() - Failed to set SetSelectionBank - [{0}]", ex.Message);
                return false;
            }
        }

        /// <summary>
		/// AT288 Serial Series
		/// Retrieve all parameters  PropertyEx available
		///  -- RO with AT288N series only.
		/// </summary>
        public Boolean RequestSelectionOffset()
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::RequestSelectionOffset() - not supported TagType B");
                return false;
            }

            try
            {
                if (m_Module.RequestProperty(PROP_SELECT_OFFSET) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestSelectionOffset() - Failed to get RequestSelectionOffset - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestSelectionOffset() - Failed to get RequestSelectionOffset - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
		/// AT288 Serial Series
		/// Connection type (carried in response with all at once) retrieved
		///  -- RO with AT288N series only.
		/// </summary>
        private Int32 SelectionOffset
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_SELECT_OFFSET));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::SelectionOffset - Failed to get SelectionOffset - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_SELECT_OFFSET, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::SelectionOffset - Failed to set SelectionOffset - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
		/// AT288 Serial Series
		/// Select Offset
		///  -- RO with AT288N series only.
		/// </summary>
		/// <returns>data of Offset</returns>
        public Int32 GetSelectionOffset()
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::GetSelectionOffset() - not supported TagType B");
                return 0;
            }

            Int32 data = 0;
            try
            {
                // A null reply converts to 0 and is returned as offset 0, not as an error.
                if ((data = Convert.ToInt32(m_Module.GetProperty(PROP_SELECT_OFFSET))) < 0)
                {
                    ATrace.WriteLine("<<<  CReader::GetSelectionOffset() - get GetSelectionOffset - [EMPTY]");
                    return data;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetSelectionOffset() - Failed to get GetSelectionOffset - [{0}]", ex.Message);
            }
            return data;
        }

        /// <summary>
		/// AT288 Serial Series
		/// Configure Select Offset
		///  -- RO with AT288N series only.
		/// </summary>
		/// <param name="data">setting data Offset</param>
		/// <returns>success true, failure false</returns>
        public Boolean SetSelectionOffset(int data)
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::SetSelectionOffset() - not supported TagType B");
                return false;
            }

            try
            {
                if (m_Module.SetProperty(PROP_SELECT_OFFSET, data.ToString()) == false)
                {
                    ATrace.WriteLine("<<<  CReader::SetSelectionOffset() - set SetSelectionOffset - [ERROR]");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetSelectionOffset() - Failed to set SetSelectionOffset - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
		/// AT288 Serial Series
		/// Retrieve all parameters  PropertyEx available
		///  -- RO with AT288N series only.
		/// RO with AT288N series only.
		/// </summary>
        public Boolean RequestSelectionAction()
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::RequestSelectionAction() - not supported TagType B");
                return false;
            }

            try
            {
                if (m_Module.RequestProperty(PROP_SELECT_ACTION) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestSelectionAction() - Failed to get RequestSelectionAction - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestSelectionAction() - Failedo get RequestSelectionAction - [{0}]", ex.Message);
            }
            return true;
        }


        /// <summary>
        /// AT288 Serial Series
        /// Connection type (carried in response with all at once) retrieved
        /// RO with AT288N series only.
        /// </summary>
        /// <returns></returns>
        private Int32 SelectionAction
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_SELECT_ACTION));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::SelectionAction - Failed to get SelectionAction - [{0}]", ex.Message);
                    return -1;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_SELECT_ACTION, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::SelectionAction - Failed to set SelectionAction - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
		/// AT288 Serial Series
		/// Connection type (carried in response with all at once) retrieved
		///  -- RO with AT288N series only.
		/// </summary>
		/// <returns>
		/// SELECT_NONE, 
		/// SELECT_MATCHING, 
		/// SELECT_NOT_MATCHING,
		/// 
        /// </returns>
        public SelectionActionType GetSelectionAction()
        {
            SelectionActionType nType = SelectionActionType.Matching;
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::GetSelectionAction() - not supported TagType B");
                return nType;
            }

            try
            {
                var action = Convert.ToInt32(m_Module.GetProperty(PROP_SELECT_ACTION));
                // The cast happens before the range check, so a negative value is returned as an
                // undefined enum member.
                nType = (SelectionActionType)action;
                if (action < 0)
                {
                    ATrace.WriteLine("<<<  CReader::GetSelectionAction() - get GetSelectionAction - [EMPTY]");
                    return nType;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetSelectionAction() - Failed to get GetSelectionAction - [{0}]", ex.Message);
            }
            return nType;
        }

        /// <summary>
		/// AT288 Serial Series
		/// Connection type (carried in response with all at once) retrieved
		///  -- RO with AT288N series only.
		/// </summary>
		/// <param name="type">
		/// SELECT_NONE, 
		/// SELECT_MATCHING, 
		/// SELECT_NOT_MATCHING
		/// </param>
		/// <returns>success true, failure false</returns>
        public Boolean SetSelectionAction(SelectionActionType type)
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::SetSelectionAction() - not supported TagType B");
                return false;
            }

            try
            {
                if (m_Module.SetProperty(PROP_SELECT_ACTION, ((int)type).ToString()) == false)
                {
                    ATrace.WriteLine("<<<  CReader::SetSelectionAction() - set SetSelectionAction - [ERROR]");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetSelectionAction() - Failed to set SetSelectionAction - [{0}]", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
		/// AT288 Serial Series
		/// Connection type (carried in response with all at once) retrieved
		///  -- RO with AT288N series only.
		/// </summary>
		/// <returns> 
		///	INVENTORY_SESSION_FLAG_S0, 
		/// INVENTORY_SESSION_FLAG_S1,
		/// INVENTORY_SESSION_FLAG_S2,
		/// INVENTORY_SESSION_FLAG_S3,
		/// RO with AT288N series only.
		/// </returns>
        public InventorySessionFlag GetSelectionSession()
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::GetSelectionSession() - not supported TagType B");
                return InventorySessionFlag.Error;
            }

            String session = null;
            try
            {
                if ((session = m_Module.GetProperty(PROP_SELECT_SESSION)) == null)
                {
                    ATrace.WriteLine("<<<  CReader::GetSelectionSession() - get GetSelectionSession - [EMPTY]");
                    return InventorySessionFlag.Error;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetSelectionSession() - Failed to get GetSelectionSession - [{0}]", ex.Message);
            }
            return (InventorySessionFlag)Convert.ToInt32(session);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Retrieve all parameters  PropertyEx available
        ///  -- RO with AT288N series only.
        /// </summary>
        public Boolean RequestSelectionSession()
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::RequestSelectionSession() - not supported TagType B");
                return false;
            }

            try
            {
                if (m_Module.RequestProperty(PROP_SELECT_SESSION) == false)
                    return false;
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestSelectionSession() - Failedo get RequestSelectionSession - [{0}]", ex.Message);
            }
            return true;
        }
        /// <summary>
        /// AT288 Serial Series
        /// Connection type (carried in response with all at once) retrieved
        /// RO with AT288N series only. 
        /// </summary>
        /// <returns>
        /// INVENTORY_SESSION_FLAG_S0,
        /// INVENTORY_SESSION_FLAG_S1, 
        /// INVENTORY_SESSION_FLAG_S2, 
        /// INVENTORY_SESSION_FLAG_S3</returns>
        private Int32 SelectionSession
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_SELECT_SESSION));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::SelectionSession - Failed to get SelectionSession - [{0}]", ex.Message);
                    return -1;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_SELECT_SESSION, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::SelectionSession - Failed to set SelectionSession - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
		/// AT288 Serial Series
		/// connection type (carried in response with all at once) retrieved
		///  -- RO with AT288N series only.
		/// </summary>
		/// <param name="type"> 
		/// INVENTORY_SESSION_FLAG_S0, 
		/// INVENTORY_SESSION_FLAG_S1,
		/// INVENTORY_SESSION_FLAG_S2,
		/// INVENTORY_SESSION_FLAG_S3 
		/// RO with AT288N series only.
		/// </param>
		/// <returns></returns>
        public Boolean SetSelectionSession(InventorySessionFlag session)
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::SetSelectionSession() - not supported TagType B");
                return false;
            }

            try
            {
                if (m_Module.SetProperty(PROP_SELECT_SESSION, ((int)session).ToString()) == false)
                {
                    ATrace.WriteLine("<<<  CReader::SetSelectionSession() - set SetSelectionSession - [ERROR]");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetSelectionSession() - Failed to set SetSelectionSession - [{0}]", ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Parameter value setting algorithm
        /// </summary>
        public Int32 GetAlgorithmParameter(AlgorithmMethod method, AlgorithmType type)
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::GetAlgorithmParameter() - not supported TagType B");
                return -1;
            }

            ATrace.WriteLine(">>> CReader::GetAlgorithmParameter({0}, {1})", method, type);

            char propertyId;
            if (method == AlgorithmMethod.DynamicQThresh)
            {
                switch (type)
                {
                    case AlgorithmType.Start:
                        propertyId = PROP_START_Q_VALUE; break;
                    case AlgorithmType.Min:
                        propertyId = PROP_MIN_Q_VALUE; break;
                    case AlgorithmType.Max:
                        propertyId = PROP_MAX_Q_VALUE; break;
                    default:
                        ATrace.WriteLine("<<< ERROR. CReader::GetAlgorithmParameter(%d, %d) - Failed to not supported algorithm type");
                        return -1;
                }
            }
            else
            {
                ATrace.WriteLine("<<< ERROR. CReader::GetAlgorithmParameter(%d, %d) - Failed to not supported algorithm method");
                return -1;
            }

            Int32 value = 0;

            try
            {
                if ((value = Convert.ToInt32(m_Module.GetProperty(propertyId))) < 0)
                {
                    ATrace.WriteLine("<<<  CReader::GetProperty() - get GetProperty - [EMPTY]");
                    return value;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetProperty() - Failed to get GetProperty - [{0}]", ex.Message);
            }
            return value;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Parameter request value of the algorithm
        /// </summary>
        /// <param name="method">DYNAMIC_Q_THRESH</param>
        /// <param name="type">ALGORITHM_START, ALGORITHM_MIN, ALGORITHM_MAX</param>
        /// <returns></returns>
        public Boolean RequestAlgorithmParameter(AlgorithmMethod method, AlgorithmType type)
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::RequestAlgorithmParameter() - not supported TagType B");
                return false;
            }

            ATrace.WriteLine(">>> CReader::RequestAlgorithmParameter()");

            char propertyID;
            if (method == AlgorithmMethod.DynamicQThresh)
            {
                switch (type)
                {
                    case AlgorithmType.Start:
                        propertyID = PROP_START_Q_VALUE; break;
                    case AlgorithmType.Min:
                        propertyID = PROP_MIN_Q_VALUE; break;
                    case AlgorithmType.Max:
                        propertyID = PROP_MAX_Q_VALUE; break;
                    default:
                        ATrace.WriteLine("<<< ERROR. CReader::RequestAlgorithmParameter() - Failed to not supported algorithm type");
                        return false;
                }
            }
            else
            {
                ATrace.WriteLine("<<< ERROR. CReader::RequestAlgorithmParameter() - Failed to not supported algorithm method");
                return false;
            }

            try
            {

                if (m_Module.RequestProperty(propertyID) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::GetAlgorithmParameter() - Failed to get GetAlgorithmParameter - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetAlgorithmParameter() - Failedo get GetAlgorithmParameter - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Algorithm setting parameter values
        /// </summary>
        /// <param name="method">DYNAMIC_Q_THRESH</param>
        /// <param name="type">ALGORITHM_START, ALGORITHM_MIN, ALGORITHM_MAX</param>
        /// <returns></returns>
        public Boolean SetAlgorithmParameter(AlgorithmMethod method, AlgorithmType type, int value)
        {
            if (m_TagType == TagType.ISO18000_6B)
            {
                ATrace.WriteLine("ERROR. CReader::SetAlgorithmParameter() - not supported TagType B");
                return false;
            }

            // User access may not change Q parameters; reads stay allowed.
            if (m_Module.m_AccessMode == AccessModeType.User)
            {
                ATrace.WriteLine("<<< ERROR. CReader::SetAlgorithmParameter() - Failed to not supported algorithm type");
                return false;
            }

            char propertyID;
            if (method == AlgorithmMethod.DynamicQThresh)
            {
                switch (type)
                {
                    case AlgorithmType.Start:
                        propertyID = PROP_START_Q_VALUE; break;
                    case AlgorithmType.Min:
                        propertyID = PROP_MIN_Q_VALUE; break;
                    case AlgorithmType.Max:
                        propertyID = PROP_MAX_Q_VALUE; break;
                    default:
                        ATrace.WriteLine("<<< ERROR. CReader::SetAlgorithmParameter() - Failed to not supported algorithm type");
                        return false;
                }
            }
            else
            {
                ATrace.WriteLine("<<< ERROR. CReader::SetAlgorithmParameter() - Failed to not supported algorithm method");
                return false;
            }

            try
            {
                if (m_Module.SetProperty(propertyID, value.ToString()) == false)
                {
                    ATrace.WriteLine("<<<  CReader::SetAlgorithmParameter() - set SetAlgorithmParameter - [ERROR]");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetAlgorithmParameter() - Failed to set SetAlgorithmParameter - [{0}]", ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// baudrate 
        /// </summary>
        /// <returns>BAUDRATE_19200, BAUDRATE_38400, BAUDRATE_57600, BAUDRATE_115200, BAUDRATE_128000, BAUDRATE_196800, BAUDRATE_230400</returns>
        public BaudRateType GetBaudRate()
        {
            String getBaudRate = null;
            try
            {
                if ((getBaudRate = m_Module.GetProperty(PROP_BAUDRATE)) == null)
                {
                    ATrace.WriteLine("<<<  CReader::GetBaudRate() - get GetBaudRate - [EMPTY]");
                    return BaudRateType.Error;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::GetBaudRate() - Failed to get GetBaudRate - [{0}]", ex.Message);
            }
            return (BaudRateType)Convert.ToInt32(getBaudRate);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Retrieve all parameters  PropertyEx available.
        /// </summary>
        public Boolean RequestBaudRate()
        {
            try
            {
                if (m_Module.RequestProperty(PROP_BAUDRATE) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestBaudRate() - Failed to get RequestBaudRate - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestBaudRate() - Failedo get RequestBaudRate - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Connection type (carried in response with all at once) retrieved.
        /// </summary>
        /// <returns>BAUDRATE_19200, BAUDRATE_38400, BAUDRATE_57600, BAUDRATE_115200, BAUDRATE_128000, BAUDRATE_196800, BAUDRATE_230400</returns>
        private Int32 BaudRate
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestProperty(PROP_BAUDRATE));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::BaudRate - Failed to get BaudRate - [{0}]", ex.Message);
                    return -1;
                }
            }
            set
            {
                try
                {
                    m_Module.SetProperty(PROP_BAUDRATE, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::BaudRate - Failed to set BaudRate - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// baudrate
        /// </summary>
        /// <param name="baudRate">BAUDRATE_19200, BAUDRATE_38400, BAUDRATE_57600, BAUDRATE_115200, BAUDRATE_128000, BAUDRATE_196800, BAUDRATE_230400</param>
        /// <returns></returns>
        public Boolean SetBaudRate(BaudRateType baudRate)
        {
            try
            {
                if (m_Module.SetProperty(PROP_BAUDRATE, ((int)baudRate).ToString()) == false)
                {
                    ATrace.WriteLine("<<<  CReader::SetBaudRate() - set SetBaudRate - [ERROR]");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetBaudRate() - Failed to set SetBaudRate - [{0}]", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Will return to the factory default settings are saved
        /// 
        /// Unit to use PropertyEx request ( SetPropertyEx ) the return value
        /// </summary>
        /// <returns>result success true, failure false</returns>
        public Boolean SetDefault()
        {
            try
            {
                // This sends the property ID with no value; the device treats the command itself
                // as the action.
                if (m_Module.SetProperty(PROP_SET_DEFAULT) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetPowerEx() - Failed to get SetPowerEx - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetPowerEx() - Failedo get SetPowerEx - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        ///  Save all changes till now
        /// </summary>
        /// <returns>result success true, failure false</returns>
        public Boolean SaveOption()
        {
            try
            {
                if (m_Module.SetProperty(PROP_SAVE_OPTION) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetPowerEx() - Failed to get SetPowerEx - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetPowerEx() - Failedo get SetPowerEx - [{0}]", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Retrieve all properties Export PropertyExs
        /// Settings and PropertyEx of the Connect PropertyEx handler request handler to respond this function request is defined before information has been used in writing the program
        /// It is recommended to request all at once in the beginning.
        /// (nType).
        /// </summary>.
        public Boolean RequestAllPropertyEx()
        {
            try
            {
                ATrace.WriteLine(">>> CReader::RequestAllPropertyEx()");
                if (m_Module.RequestAllPacketEX(PROPEX_GET_ALL) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestAllPropertyEx({0}) - Failed to get RequestAllPropertyEx - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestAllPropertyEx({0}) - Failed to get RequestAllPropertyEx - [{0}]", ex.Message);
                return false;
            }
            ATrace.WriteLine("<<< CReader::RequestAllPropertyEx()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Results After request the return form of data to an extent at a connection type was to remain connected throughout.
        /// </summary>
        /// <returns></returns>
        private String AllPropertyEX
        {
            get
            {
                try
                {
                    return m_Module.SendRequestPropertyEx(PROPEX_GET_ALL);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::DevicePowerEX - Failed to get DevicePowerEX - [{0}]", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Get response especially battery state from receiving the data
        /// </summary>
        /// <returns>no value (printed into the Tag PropertyEx changes to handle )</returns>
        public Boolean RequestDevicePower()
        {
            try
            {
                ATrace.WriteLine(">>> CReader::RequestDevicePower()");
                if (m_Module.RequestPropertyEx(PROPEX_POWER) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestDevicePower() - Failed to get RequestDevicePower - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestDevicePower() - Failedo get RequestDevicePower - [{0}]", ex.Message);
            }
            ATrace.WriteLine("<<< CReader::RequestDevicePower()");
            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// ON/Off
        /// </summary>
        /// <returns>on 1, off 0</returns>
        private Int32 DevicePowerEX
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestPropertyEx(PROPEX_POWER));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::DevicePowerEX - Failed to get DevicePowerEX - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetPropertyEx(PROPEX_POWER, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::DevicePowerEX - Failed to set DevicePowerEX - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// Device Power value setting Packet
        ///  - When the setting ON Device Power, the device is automatically powered down and will warm up. 
        /// </summary>
        /// <param name="value">The received value from the packet 0x30: Device Power OFF, 0x31: Device Power ON</param>
        /// <returns>result success true, failure false</returns>
        public Boolean SetDevicePower(Boolean enabled)
        {
            try
            {
                ATrace.WriteLine(">>> CReader::SetDevicePower()");
                if (m_Module.SetPropertyEx(PROPEX_POWER, (Boolean.FalseString.Equals(enabled.ToString())) ? 0 : 1) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetDevicePower() - Failed to get SetDevicePower - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetDevicePower() - Failedo get SetDevicePower - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Get response RF Read Power of data from receiving
        /// </summary>
        /// <returns>PropertyEx changes to handle (in Politik handler method is available)</returns>
        public Boolean RequestPowerEx()
        {
            try
            {
                ATrace.WriteLine(">>> CReader::RequestPowerEx()");
                if (m_Module.RequestPropertyEx(PROPEX_POWER_GAIN) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestPropertyEx() - Failed to get RequestPropertyEx - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestPropertyEx() - Failedo get RequestPropertyEx - [{0}]", ex.Message);
            }
            ATrace.WriteLine("<<< CReader::RequestPropertyEx()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// RF Read Power
        /// </summary>
        /// <returns>success true, failure false</returns>
        private Int32 PowerEX
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestPropertyEx(PROPEX_POWER_GAIN));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::PowerEX - Failed to get PowerEX - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetPropertyEx(PROPEX_POWER_GAIN, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::PowerEX - Failed to set PowerEX - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// Set the RF read power value. (commands 0xA1) Repeated inventory for the device in operation by receiving a Tag Reporting Time is set to 0, the value of Powwer is to not apply immediately . Device restart after executing the command is applied RF Read Power value.
        /// </summary>
        /// <param name="nPower">power value to set (0-10)</param>
        /// <returns>result success true, failure false</returns>
        public Boolean SetPowerEx(int nPower)
        {
            try
            {
                if (m_Module.SetPropertyEx(PROPEX_POWER_GAIN, nPower) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetPowerEx() - Failed to get SetPowerEx - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetPowerEx() - Failedo get SetPowerEx - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        ///  How to change the PropertyEx Tag Tag data structure in advance so as to require such information beginning can be determined in accordance with the type of Tag.
        /// </summary>
        /// <returns>result success true, failure false</returns>
        public Boolean RequestTagType()
        {
            try
            {
                ATrace.WriteLine(">>> CReader::RequestTagType()");
                if (m_Module.RequestPropertyEx(PROPEX_TAG_TYPE) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestTagType() - Failed to get RequestTagType - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestTagType() - Failedo get RequestTagType - [{0}]", ex.Message);
            }
            ATrace.WriteLine("<<< CReader::RequestTagType()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Tag type.
        /// </summary>
        /// <returns></returns>
        private int TagTypeEX
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestPropertyEx(PROPEX_TAG_TYPE));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::TagTypeEX - Failed to get TagTypeEX - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetPropertyEx(PROPEX_TAG_TYPE, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::TagTypeEX - Failed to set TagTypeEX - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// Connection Type PropertyEx the response each time it will receive notification Packet the format of the information is to read the following Tag.
        /// </summary>
        /// <param name="type">Tag Type</param>
        /// <returns>result success true, failure false</returns>
        public Boolean SetTagType(TagType type)
        {
            try
            {
                ATrace.WriteLine(">>> CReader::SetTagType()");
                // The device encodes 6B as 1 and Gen2 as 0, the same encoding the TagType reply
                // decodes.
                if (m_Module.SetPropertyEx(PROPEX_TAG_TYPE, type == TagType.ISO18000_6B ? 1 : 0) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetTagType() - Failed to get SetTagType - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetTagType() - Failedo get SetTagType - [{0}]", ex.Message);
            }
            ATrace.WriteLine("<<< CReader::SetTagType()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Get response Tag Type of data from receiving
        /// </summary>
        /// <returns>result success true, failure false</returns>
        public Boolean RequestConnectionType()
        {
            try
            {
                ATrace.WriteLine(">>> CReader::RequestConnectionType()");
                if (m_Module.RequestPropertyEx(PROPEX_CONNECT_TYPE) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestConnectionType() - Failed to get RequestConnectionType - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestConnectionType() - Failedo get RequestConnectionType - [{0}]", ex.Message);
            }
            ATrace.WriteLine("<<< CReader::RequestConnectionType()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Connection type.
        /// 
        /// </summary>
        /// <returns></returns>
        private int ConnectionTypeEX
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestPropertyEx(PROPEX_CONNECT_TYPE));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::ConnectionTypeEX - Failed to get ConnectionTypeEX - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetPropertyEx(PROPEX_CONNECT_TYPE, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::ConnectionTypeEX - Failed to set ConnectionTypeEX - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// Connection Type
        /// </summary>x
        /// <param name="type">CONNECT_TYPE_USB => USB, CONNECT_TYPE_BLUETOOTH => BLUETOOH</param>
        /// <returns>result success true, failure false</returns>
        public Boolean SetConnectionType(ConnectType type)
        {
            try
            {
                ATrace.WriteLine(">>> CReader::SetConnectionType()");
                // USB is sent as 1 and Bluetooth as 0.
                if (m_Module.SetPropertyEx(PROPEX_CONNECT_TYPE, type == ConnectType.USB ? 1 : 0) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetPropertyEx() - Failed to get SetPropertyEx - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetConnectionType() - Failedo get SetConnectionType - [{0}]", ex.Message);
            }
            ATrace.WriteLine("<<< CReader::SetConnectionType()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Get response Connection Type of data from receiving.
        /// </summary>
        /// <returns>result success true, failure false</returns>
        public Boolean RequestInventoryType()
        {
            try
            {
                ATrace.WriteLine(">>> CReader::RequestInventoryType()");
                if (m_Module.RequestPropertyEx(PROPEX_INVENTORY_MOD) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestInventoryType() - Failed to get RequestInventoryType - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestInventoryType() - Failedo get RequestInventoryType - [{0}]", ex.Message);
            }
            ATrace.WriteLine("<<< CReader::RequestInventoryType()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        ///  inventory type.
        /// 
        /// </summary>
        /// <returns></returns>
        private Int32 InventoryTypeEX
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestPropertyEx(PROPEX_INVENTORY_MOD));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::InventoryTypeEX - Failed to get InventoryTypeEX - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetPropertyEx(PROPEX_INVENTORY_MOD, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::InventoryTypeEX - Failed to set InventoryTypeEX - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// Connection Type
        /// </summary>
        /// <param name="type">INVENTORY_MULTIPLE => Multiple, != INVENTORY_MULTIPLE => Single</param>
        /// <returns>result success true, failure false</returns>
        public Boolean SetInventoryType(InventoryType type)
        {
            try
            {
                if (m_Module.SetPropertyEx(PROPEX_INVENTORY_MOD, (int)type) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetInventoryType() - Failed to get SetInventoryType - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetInventoryType() - Failedo get SetInventoryType - [{0}]", ex.Message);
            }
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Get response Stored Mode of data from receiving
        /// RO with AT288N series only.
        /// </summary>
        /// <param name="isEnable">Using stored inventory Y / N</param>
        /// <returns>result success true, failure false</returns>
        public Boolean RequestStoredMode()
        {
            try
            {
                ATrace.WriteLine(">>> CReader::RequestStoredMode()");
                if (m_Module.RequestPropertyEx(PROPEX_STORED_MODE) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestStoredMode() - Failed to get RequestStoredMode - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestStoredMode() - Failedo get RequestStoredMode - [{0}]", ex.Message);
            }
            ATrace.WriteLine("<<< CReader::RequestStoredMode()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        ///  use stored inventory
        /// RO with AT288N series only.
        /// </summary>
        /// <returns></returns>
        private Int32 StoredModeEX
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestPropertyEx(PROPEX_STORED_MODE));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::StoredModeEX - Failed to get StoredModeEX - [{0}]", ex.Message);
                    return 0;
                }
            }
            set
            {
                try
                {
                    m_Module.SetPropertyEx(PROPEX_STORED_MODE, value.ToString());
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::StoredModeEX - Failed to set StoredModeEX - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// Connection Type
        /// RO with AT288N series only.
        /// </summary>
        /// <param name="isEnable">true => storing inventory, false => not storing inventory</param>
        /// <returns>result success true, failure false</returns>
        public Boolean SetStoredMode(Boolean isEnable)
        {
            try
            {
                ATrace.WriteLine(">>> CReader::SetStoredMode()");
                // Stored mode sends 2 when serial numbers are both supported and requested, 1 when
                // stored mode is on without serials, and 0 when it is off.
                if (m_Module.SetPropertyEx(PROPEX_STORED_MODE, isEnable ? IsUsedSerialNo() && this.m_isShowSerialNo ? 2 : 1 : 0) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::SetStoredMode() - Failed to get SetStoredMode - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::SetStoredMode() - Failedo get SetStoredMode - [{0}]", ex.Message);
            }

            ATrace.WriteLine("<<< CReader::SetStoredMode()");
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Connection type (carried in response with all at once) retrieved
        ///  -- RO with AT288N series only.
        /// </summary>
        /// <param name="tagCount">The number of saved tag all data</param>
        /// <returns>PropertyEx changes to handle ( Stored Inventory )</returns>
        public Boolean RequestStoredInventoryList()
        {
            try
            {
                if (m_State == CommandType.Busy) return false;

                m_State = CommandType.Busy;
                // The state stays Busy until the GetStoredData reply in EventCallback resets it.
                if (m_Module.RequestPropertyEx(PROPEX_GET_STORED_DATA) == false)
                {
                    m_State = CommandType.StopOperation;
                    ATrace.WriteLine("ERROR. CReader::RequestStoredInventoryList() - Failed to get RequestStoredInventoryList - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestStoredInventoryList() - Failedo get RequestStoredInventoryList - [{0}]", ex.Message);
                m_State = CommandType.StopOperation;
                return false;
            }
            ATrace.WriteLine("<<< CReader::RequestStoredInventoryList()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series Singles / <AT288 Bluetooth Series
        /// 
        ///  Inquire a list of tag data is stored.
        /// RO with AT288N series only.
        /// </summary>
        private Int32 StoredInventoryListEX
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestPropertyEx(PROPEX_GET_STORED_DATA));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::StoredInventoryListEX - Failed to get StoredInventoryListEX - [{0}]", ex.Message);
                    return 0;
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// Connection type (carried in response with all at once) retrieved
        ///  -- RO with AT288N series only.
        /// </summary>
        /// <param name="isEnable">true => storing inventory, false => not storing inventory</param>
        /// <returns>result success true, failure false</returns>
        public Boolean RemoveStoredInventoryList()
        {
            try
            {
                if (m_State == CommandType.Busy) return false;

                m_State = CommandType.Busy;
                if (m_Module.RequestPropertyEx(PROPEX_DEL_STORED_DATA) == false)
                {
                    m_State = CommandType.StopOperation;
                    ATrace.WriteLine("ERROR. CReader::RemoveStoredInventoryList() - Failed to get RemoveStoredInventoryList - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RemoveStoredInventoryList() - Failedo get RemoveStoredInventoryList - [{0}]", ex.Message);
            }
            ATrace.WriteLine("<<< CReader::RemoveStoredInventoryList()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Connection type (carried in response with all at once) retrieved
        ///  -- RO with AT288N series only.
        /// </summary>
        /// <returns>PropertyEx changes to handle</returns>
        private Int32 RemoveStoredInventoryListEX
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestPropertyEx(PROPEX_DEL_STORED_DATA));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::RemoveStoredInventoryListEX - Failed to get RemoveStoredInventoryListEX - [{0}]", ex.Message);
                    return 0;
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// " Tag data read를 completed" check whether the information on the Tag data change to incorporate show Seirial No. request Advanced
        /// </summary>
        /// <returns>result success true, failure false</returns>
        public Boolean RequestShowSerialNo()
        {
            ATrace.WriteLine(">>> CReader::RequestShowSerialNo()");
            // This flag records which request is outstanding, because RequestShowSerialNo and
            // RequestDataFormat both ask for the same extension property.
            dataFormat = false;
            if (m_Module.RequestPropertyEx(PROPEX_SHOW_SERIAL_NO) == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::RequestShowSerialNo() - Failed to get property extension {0}", PROPEX_SHOW_SERIAL_NO);
                return false;
            }

            ATrace.WriteLine("<<< CReader::RequestShowSerialNo()");
            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// " Tag data read를 completed" check whether the information on the Tag data change to incorporate show Seirial No..
        /// RO with AT288N series only.
        /// </summary>
        private String ShowSerialNoEX
        {
            get
            {
                try
                {
                    return m_Module.SendRequestPropertyEx(PROPEX_SHOW_SERIAL_NO);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::ShowSerialNoEX - Failed to get ShowSerialNoEX - [{0}]", ex.Message);
                    return null;
                }
            }
            set
            {
                try
                {
                    m_Module.SetPropertyEx(PROPEX_SHOW_SERIAL_NO, value);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::ShowSerialNoEX - Failed to set ShowSerialNoEX - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// " Tag data read를 completed" if you received the information of the Tag data is incorporated command. Show Seirial No..
        /// RO with AT288N series only.
        /// </summary>
        /// <param name="isShow">incorporate Seirial No. Y / N</param>
        /// <returns>result success true, failure false</returns>
        public Boolean SetShowSerialNo(Boolean isShow)
        {
            ATrace.WriteLine(">>> CReader::SetShowSerialNo({0})", isShow);
            if (m_Module.SetPropertyEx(PROPEX_SHOW_SERIAL_NO, isShow ? 1 : 0) == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::SetShowSerialNo() - Failed to get property extension {0}", PROPEX_SHOW_SERIAL_NO);
                return false;
            }

            ATrace.WriteLine("<<< CReader::SetShowSerialNo({0})", isShow);
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Device's Serial Number value request in
        /// RO with AT288N series only.
        /// </summary>
        /// <returns>result success true, failure false</returns>
        public Boolean RequestSerialNo()
        {
            ATrace.WriteLine(">>> CReader::RequestSerialNo()");
            // Serial-number commands are refused unless the module reports serial support.
            if (IsUsedSerialNo() == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::RequestSerialNo() - Failed to not supported command {0}", PROPEX_SHOW_SERIAL_NO);
                return false;
            }

            if (m_Module.RequestPropertyEx(PROPEX_SERIAL_NO) == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::RequestSerialNo() - Failed to get property extension {0}", PROPEX_SHOW_SERIAL_NO);
                return false;
            }
            ATrace.WriteLine("<<< CReader::RequestSerialNo()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// Device's Serial Number value request in nType.
        /// 
        /// </summary>
        private String SerialNoEX
        {
            get
            {
                try
                {
                    return m_Module.SendRequestPropertyEx(PROPEX_SERIAL_NO);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::SerialNoEX - Failed to get SerialNoEX - [{0}]", ex.Message);
                    return null;
                }
            }
            set
            {
                try
                {
                    m_Module.SetPropertyEx(PROPEX_SERIAL_NO, value);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::SerialNoEX - Failed to set SerialNoEX - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
		/// AT288 Serial Series
		/// 장치의 Serial Number의 값을 설정한다.
		/// RO with AT288N series only.
		/// </summary>
		/// <param name="lpszSerialNo">Serial Number</param>
		/// <returns>success true, failure false</returns>
        public Boolean SetSerialNo(String lpszSerialNo)
        {
            ATrace.WriteLine(">>> CReader::SetSerialNo()");
            if (IsUsedSerialNo() == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::SetSerialNo() - Failed to not supported command {0}", PROPEX_SHOW_SERIAL_NO);
                return false;
            }

            // An empty serial number is sent as eight zeros.
            if (m_Module.SetPropertyEx(PROPEX_SERIAL_NO, String.IsNullOrEmpty(lpszSerialNo) ? "00000000" : lpszSerialNo) == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::SetSerialNo() - Failed to set property extension {0}", PROPEX_SHOW_SERIAL_NO);
                return false;
            }

            ATrace.WriteLine("<<< CReader::SetSerialNo({0})", lpszSerialNo);
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Define the format for checking the completion of the output data Tag read.
        /// </summary>
        /// <param name="value">0x30: TAG Read result only 0x31: TAG Read result + battery status</param>
        /// <returns></returns>
        public Boolean setInventoryFormat(int value)
        {
            ATrace.WriteLine(">>> CReader::SetDataFormat({0})", value);
            // This writes the same extension property as SetShowSerialNo, so the format value and
            // the serial-number display share one device setting.
            if (m_Module.SetPropertyEx(PROPEX_SHOW_SERIAL_NO, value) == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::SetDataFormat() - Failed to set property extension {0}", PROPEX_SHOW_SERIAL_NO);
                return false;
            }

            ATrace.WriteLine("<<< CReader::SetDataFormat({0})", value);
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// Output Format 값을 요청 한다.
        /// </summary>
        /// <returns></returns>
        public Boolean RequestDataFormat()
        {
            ATrace.WriteLine(">>> CReader::RequestDataFormat()");
            dataFormat = true;
            if (m_Module.RequestPropertyEx(PROPEX_SHOW_SERIAL_NO) == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::RequestDataFormat() - Failed to get property extension {0}", PROPEX_SHOW_SERIAL_NO);
                return false;
            }

            ATrace.WriteLine("<<< CReader::RequestDataFormat()");
            return true;
        }


        /// <summary>
        /// AT288 Serial Series
        /// 장치의 National Code의 값을 요청한다.
        /// </summary>
        /// <returns>성공 true, 실패 false</returns>
        public Boolean RequestNationalCode()
        {
            ATrace.WriteLine(">>> CReader::RequestNationalCode()");
            if (IsUsedSerialNo() == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::RequestNationalCode() - Failed to not supported command {0}", PROPEX_STORED_MODE);
                return false;
            }

            if (m_Module.RequestPropertyEx(PROPEX_NATIONAL_CODE) == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::RequestNationalCode() - Failed to get property extension {0}", PROPEX_NATIONAL_CODE);
                return false;
            }
            ATrace.WriteLine("<<< CReader::RequestNationalCode()");

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// 수신받은 데이타 중에서 장치의 National Code의 값을 요청한다.
        /// </summary>
        private String NationalCodeEX
        {
            get
            {
                try
                {
                    return m_Module.SendRequestPropertyEx(PROPEX_NATIONAL_CODE);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::NationalCodeEX - Failed to get NationalCodeEX - [{0}]", ex.Message);
                    return null;
                }
            }
            set
            {
                try
                {
                    m_Module.SetPropertyEx(PROPEX_NATIONAL_CODE, value);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::NationalCodeEX - Failed to set NationalCodeEX - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// 장치의 National Code의 값을 설정한다.
        /// RO with AT288N series only.
        /// </summary>
        /// <param name="lpszNationalCode">National Code</param>
        /// <returns>success true, failure false</returns>
        public Boolean SetNationalCode(String lpszNationalCode)
        {
            ATrace.WriteLine(">>> CReader::SetNationalCode()");
            if (IsUsedSerialNo() == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::SetNationalCode() - Failed to not supported command {0}", PROPEX_STORED_MODE);
                return false;
            }

            if (m_Module.SetPropertyEx(PROPEX_NATIONAL_CODE, String.IsNullOrEmpty(lpszNationalCode) ? "00000000" : lpszNationalCode) == false)
            {
                ATrace.WriteLine("<<< ERROR. CReader::SetNationalCode() - Failed to get property extension {0}", PROPEX_STORED_MODE);
                return false;
            }

            ATrace.WriteLine("<<< CReader::SetNationalCode({0})", lpszNationalCode);
            return true;
        }

        /// <summary>
        /// Convert event occur code to message
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static String GetResponseMessage(int code)
        {
            String response = null;
            // An unknown code maps to an empty string rather than null.
            if ((response = ModuleAT288.GetResMessage(code, response)) == null)
            {
                return "";
            }
            return response;
        }

        /// <summary>
        /// AT288 Serial Series
        /// 수신받은 데이타 중에서 장치의 도착 버젼 정보를 요청한다.
        /// </summary>
        /// <returns>성공 true, 실패 false</returns>
        public Boolean RequestDeviceVersion()
        {
            try
            {
                if (m_Module.RequestPropertyEx(PROPEX_VERSION) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestDeviceVersion({0}) - Failed to get RequestDeviceVersion - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestDeviceVersion({0}) - Failed to get RequestDeviceVersion - [{0}]", ex.Message);
            }

            return true;
        }

        /// <summary>
        /// AT288 Serial Series> / <AT288 Bluetooth Series
        /// 수신받은 데이타 중에서 장치의 도착 버젼 정보를 요청한다.
        /// </summary>
        /// <returns>값</returns>
        private String DeviceVersionEX
        {
            get
            {
                try
                {
                    return m_Module.SendRequestPropertyEx(PROPEX_VERSION);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::DeviceVersionEX - Failed to get DeviceVersionEX - [{0}]", ex.Message);
                    return null;
                }
            }
            set
            {
                try
                {
                    m_Module.SetPropertyEx(PROPEX_VERSION, value);
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::DeviceVersionEX - Failed to set DeviceVersionEX - [{0}]", ex.Message);
                }
            }
        }

        /// <summary>
        /// AT288 Serial Series
        /// Tag의 데이타를 읽는다. (Seletion없음)
        /// m_ReadBank를 EPC로 설정 한 경우, m_nReadOffset을 0으로, m_nReadLength는 2~16으로 설정할 것.
        /// </summary>
        /// <param name="m_ReadBank">LINK_MODE_EPC : EPC, LINK_MODE_TID : TID, LINK_MODE_USER : User, LINK_MODE_RESERVED : Reservedo </param>
        /// <param name="m_nReadOffset">EPC(0/1/48), TID(0), USER(0) </param>
        /// <param name="m_nReadLength">EPC(0/2/3/4/5/6/7/8/9/10/11/12/13/14/15/16/17/18/19), TID(2/3/4/5/6/7/8/9/10/11/12/13/14/15/16/17/18/19/20/21/22/23/24), USER(0/1/...)</param>
        /// <returns>성공 true, 실패 false</returns>
        public Boolean InventoryMemory(MemoryType m_ReadBank, int m_nReadOffset, int m_nReadLength)
        {
            return InventoryMemory(m_ReadBank, m_nReadOffset, m_nReadLength, null);
        }

        /// <summary>
        /// AT288 Serial Series
        /// Tag의 데이타를 읽는다. (Selection선택)
        /// m_ReadBank를 EPC로 설정 한 경우, m_nReadOffset을 0으로, m_nReadLength는 2~16으로 설정할 것.
        /// </summary>
        /// <param name="m_ReadBank">LINK_MODE_EPC : EPC, LINK_MODE_TID : TID, LINK_MODE_USER : User, LINK_MODE_RESERVED : Reservedo </param>
        /// <param name="m_nReadOffset">EPC(0/1/48), TID(0), USER(0) </param>
        /// <param name="m_nReadLength">EPC(0/2/3/4/5/6/7/8/9/10/11/12/13/14/15/16/17/18/19), TID(2/3/4/5/6/7/8/9/10/11/12/13/14/15/16/17/18/19/20/21/22/23/24), USER(0/1/...)</param>
        /// <returns>성공 true, 실패 false</returns>
        public Boolean InventoryMemory(MemoryType m_ReadBank, int m_nReadOffset, int m_nReadLength, String m_strSelectionMask)
        {
            if (IsAT288N_MA == true)
            {
                ATrace.WriteLine("ERROR. CReader::InventoryMemory() - not supported TagType B");
                return false;
            }

            if (m_Module.InventoryMemory(m_ReadBank, m_nReadOffset, m_nReadLength, m_strSelectionMask) == false)
            {
                ATrace.WriteLine("<<< CReader::InventoryMemory false()");
                return false;
            }

            ATrace.WriteLine("<<< CReader::InventoryMemory()");
            return true;
        }

        /// <summary>
        /// AT288 Serial Series
        /// 장치에서 배터리 잔량 상태를 가져오는 명령을 실행한다.
        /// </summary>
        /// <returns></returns>
        public Boolean RequestBatteryState()
        {
            try
            {
                if (m_Module.RequestPropertyEx(PROPEX_BATTERY_STATE) == false)
                {
                    ATrace.WriteLine("ERROR. CReader::RequestDeviceVersion({0}) - Failed to get RequestDeviceVersion - []");
                    return false;
                }
            }
            catch (AT288Exception ex)
            {
                ATrace.WriteLine("ERROR. CReader::RequestDeviceVersion({0}) - Failed to get RequestDeviceVersion - [{0}]", ex.Message);
            }

            return true;
        }

        private Int32 BatteryStateEX
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_Module.SendRequestPropertyEx(PROPEX_BATTERY_STATE));
                }
                catch (AT288Exception ex)
                {
                    ATrace.WriteLine("ERROR. CReader::BatteryStateEX - Failed to get BatteryStateEX - [{0}]", ex.Message);
                    return 0;
                }
            }
        }

        private int GetVersion(String version)
        {
            // All characters except digits and dots are removed, then up to four dotted parts are
            // packed one byte each, high byte first. For example, "v1.2.3" gives 0x01020300. A
            // part over 255 spills into the next byte, and an empty part, as in "1..2", throws in
            // Convert.
            String[] versionParts = System.Text.RegularExpressions.Regex.Replace(version, @"[^0-9.]", "").Split('.');
            if (versionParts.Length < 1) return 0;

            int resultVersion = 0;
            int maxCount = versionParts.Length > 4 ? 4 : versionParts.Length;
            for (int count = 0; count < maxCount; count++)
            {
                resultVersion |= (Convert.ToInt32(versionParts[count]) << ((3 - count) * 8));
            }

            return resultVersion;
        }




        ////////////////////////////////////////////////////////////////////////////////////////////////////
        // From DEVICE HANDLER CALLBACK
        //
        public void EventCallback(CommandType state, Char commandType, Char eventType, String buf, Int32 length)
        {
            // The Action branch keeps only the last character of buf: each iteration overwrites
            // nResID, so a two-character payload reports just its final code. An empty buf leaves
            // nResID at 0.
            int nResID = 0;
            if (DEBUG_LOG) ATrace.WriteLine(">>> CReader::EventCallback({0}, {1}, {2}, {3}, {4})", state, commandType, eventType, buf, length);

            switch (commandType)
            {
                case COMMANDTYPE_NORMAL:
                {
                    ActionType type = (ActionType)eventType;
                    switch (type)
                    {
                        // 액션에 대한 응답 방법임.
                        case ActionType.Action:
                        {
                            foreach (char ch in buf.ToCharArray())
                            {
                                nResID = Convert.ToInt32(ch);
                            }

                            // The reported code is cast straight to CommandType. For example, the
                            // character '3' gives 0x33, and that value becomes the new state.
                            m_State = (CommandType)nResID;

                            // The device reports a multiple 6C inventory even when single mode or
                            // 6B tags are in use. The code rewrites the state from the cached tag
                            // type and inventory type, so those caches must already have been
                            // filled by the TagType and InventoryMode PropertyEx replies.
                            if (m_State == CommandType.Inventory6CMultiple && m_TagType == TagType.ISO18000_6C_GEN2 && m_InventoryType == InventoryType.Single)
                            {
                                m_State = CommandType.Inventory6CSingle;
                            }
                            else if (m_State == CommandType.Inventory6CMultiple && m_TagType == TagType.ISO18000_6B && m_InventoryType == InventoryType.Single)
                            {
                                m_State = CommandType.Inventory6BSingle;
                            }
                            else if (m_State == CommandType.Inventory6CMultiple && m_TagType == TagType.ISO18000_6B && m_InventoryType == InventoryType.Multiple)
                            {
                                m_State = CommandType.Inventory6BMultiple;
                            }

                            // Handler exceptions are swallowed so that a faulty subscriber cannot
                            // stop the state handling below, including the Close on disconnect or
                            // timeout.
                            if (Action != null)
                            {
                                try
                                {
                                    this.Action.Invoke(this, new ActionEventArgs(m_State));
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // Close runs after the Action handlers have been notified. It unhooks
                            // this callback and drops the device, so no later event from this
                            // connection reaches the reader.
                            if (m_State == CommandType.Disconnected || m_State == CommandType.Timeout)
                            {
                                // 장치가 연결이 끊어진것, 장비가 타임아웃 일 경우.
                                this.Close();
                            }
                            break;
                        }
                        // 응답에 대한 응답 방법임.
                        case ActionType.Response:
                        {
                            // With no Response subscriber, the state is left unchanged. A pending
                            // Busy state then persists until another event or StopOperation resets
                            // it.
                            if (Response == null) break;
                            m_State = CommandType.StopOperation;
                            // Convert.ToInt32 on the response payload throws FormatException on
                            // non-numeric text. That is not an AT288Exception, so it propagates
                            // out of the device callback.
                            nResID = Convert.ToInt32(buf);
                            // 에러코드를 메시지로 변경.
                            String response = GetResponseMessage(nResID);

                            try
                            {
                                this.Response.Invoke(this, new ResponseEventArgs(nResID, response));
                            }
                            catch (Exception ex)
                            {
                                ATrace.WriteLine("ResponseEventArgs " + ex);
                            }
                            break;
                        }

                        case ActionType.ReadTag:
                        {
                            if (ReadTag == null) break;

                            // The state is captured before the reset so the ReadTag event reports
                            // which operation produced the tag. Only a memory read ends on its
                            // tag; an inventory keeps running.
                            CommandType sendState = m_State;
                            if (m_State == CommandType.ReadMemory)
                                m_State = CommandType.StopOperation;
                            string data = buf.ToString();
                            string epcValue = "";
                            string serialNo = "";

                            // The payload is "serial,epc" when the device includes the serial
                            // number, otherwise just the EPC. The split is on the first comma, so
                            // "12,AB,CD" gives serial "12" and EPC "AB,CD".
                            int idx = data.IndexOf(',');
                            if (idx >= 0)
                            {
                                serialNo = data.Substring(0, idx);
                                epcValue = data.Substring(idx + 1);
                            }
                            else
                            {
                                serialNo = "";
                                epcValue = data;
                            }

                            try
                            {
                                ReadTag.Invoke(this, new ReadTagEventArgs(sendState, serialNo, epcValue));
                            }
                            catch (Exception) { }
                            break;
                        }
                    }
                }
                break;

                case COMMANDTYPE_PROPERTY:
                {
                    // All property replies are dropped when no Property subscriber exists. Any
                    // side effects below then do not happen either.
                    if (this.Property == null) break;

                    PropertyType type = (PropertyType)eventType;
                    PropertyEventArgs e = null;

                    switch (type)
                    {
                        // 정수 결과 값.
                        case PropertyType.PowerIdleTime:        // 아이들 타임값.
                        case PropertyType.PowerGain:
                        case PropertyType.Baudrate:
                        case PropertyType.RepeatTagReportTime:
                        case PropertyType.SelectAction:
                        case PropertyType.SelectBank:
                        case PropertyType.SelectOffset:
                        case PropertyType.AutoPowerOff:
                        case PropertyType.MinQValue:
                        case PropertyType.MaxQValue:
                        case PropertyType.Buzzer:
                        case PropertyType.PacketOption:
                        case PropertyType.AntennaSwitchingTime:
                        case PropertyType.StartQValue:
                        case PropertyType.SelectSession:
                        {
                            nResID = Convert.ToInt32(buf);
                            e = new PropertyEventArgs(type, nResID);
                            break;
                        }

                        /////////////////////////////////////////////////////////////////////////////////////
                        // 문자열 결과 값.
                        case PropertyType.Version:
                        case PropertyType.AccessPassword:
                        {
                            e = new PropertyEventArgs(type, buf);
                            break;
                        }
                        /////////////////////////////////////////////////////////////////////////

                        case PropertyType.GlobalBand:
                        {
                            // Firmware whose version does not start with "T", "R" or "ma" reports
                            // band codes shifted by one. The table maps them back to the library's
                            // numbering; for example, a reported 1 becomes 2.
                            nResID = Convert.ToInt32(buf);
                            // mFirmwareVersion is filled in Activate. A GlobalBand reply arriving
                            // before that, or after a failed version read, finds it null and is
                            // reported as it came.
                            if (mFirmwareVersion != null &&
                                !mFirmwareVersion.StartsWith("T") &&
                                !mFirmwareVersion.StartsWith("R") &&
                                !mFirmwareVersion.StartsWith("ma"))
                            {
                                switch (nResID)
                                {
                                    case 0x01: nResID = 0x02; break;    //0x31(US)       --> 0x32(EU)
                                    case 0x02: nResID = 0x03; break;    //0x32(EU)       --> 0x33(IN)
                                    case 0x03: nResID = 0x04; break;    //0x33(IN)       --> 0x34(KR2)
                                    case 0x04: nResID = 0x05; break;    //0x34(KR2)      --> 0x35(CN)
                                    case 0x05: nResID = 0x06; break;    //0x35(CN)       --> 0x36(CN2)
                                    case 0x06: nResID = 0x07; break;    //0x36(CN2)      --> 0x37(EU2)
                                    case 0x07: nResID = 0x08; break;    //0x37(EU2)      --> 0x38(US3)
                                    case 0x08: nResID = 0x01; break;    //0x38(US3)      --> 0x31(US)
                                    case 0x09: nResID = 0x01; break;    //0x39(TW)       --> 0x31(US)
                                    case 0x0A: nResID = 0x09; break;    //0x3A(\x[0x3[0x2)      --> 0x39(TW)
                                    case 0x0B: nResID = 0x0A; break;    //0x3B(\x[0x3[0x3)      --> 0x3A(\x[0x3[0x2)
                                    case 0x0C: nResID = 0x01; break;    //0x3C(Reader)   --> 0x31(US)
                                    case 0x0D: nResID = 0x0B; break;    //0x3D(\x[0x3[0x4)      --> 0x3B(\x[0x3[0x3)
                                    case 0x0E: nResID = 0x0C; break;    //0x3E(\x[0x3[0x5)      --> 0x3C(Reader)
                                    case 0x0F: nResID = 0x0D; break;    //0x3F(\x[0x3[0x6)      --> 0x3D(\x[0x3[0x4)
                                    case 0x10: nResID = 0x0E; break;    //0x40(\x[0x3[0x7)      --> 0x3E(\x[0x3[0x5)
                                    case 0x11: nResID = 0x0F; break;    //0x41(\x[0x3[0x8)      --> 0x3F(\x[0x3[0x6)
                                    case 0x12: nResID = 0x10; break;    //0x42(KR1)      --> 0x40(\x[0x3[0x7)
                                    case 0x13: nResID = 0x11; break;    //0x43(TW2)      --> 0x41(\x[0x3[0x8)
                                    case 0x14: nResID = 0x12; break;    //0x44(\x[0x4[0x0)      --> 0x42(KR1)
                                    case 0x15: nResID = 0x13; break;    //0x45(\x[0x4[0x1)      --> 0x43(TW2)
                                    case 0x16: nResID = 0x14; break;    //0x46(VN)       --> 0x44(\x[0x4[0x0)
                                }
                            } 
                            e = new PropertyEventArgs(type, nResID);
                            break;
                        }

                        case PropertyType.ContinuousMode:
                        {
                            nResID = Convert.ToInt32(buf);
                            // Any positive value counts as on, so 1 and 2 both give true.
                            e = new PropertyEventArgs(type, (nResID > 0) ? true : false);
                            break;
                        }

                        // 아직 구현 안됨.
                        case PropertyType.SetDefault:
                        case PropertyType.AntennaStatus:
                        case PropertyType.ReaderIpAddress:
                            return;

                        default:
                            return;
                    }
                    try
                    {
                        if (this.Property != null)
                            this.Property.Invoke(this, e);
                    }
                    catch (Exception)
                    {
                    }
                }
                break;

                case COMMANDTYPE_EXTENSION:
                {
                    // The cached m_TagType and m_InventoryType and the Busy release are updated
                    // here whether or not a PropertyEx subscriber exists.
                    PropertyExType type = (PropertyExType)eventType;
                    PropertyExEventArgs e = null;

                    switch (type)
                    {
                        // Boolean 값.
                        case PropertyExType.Power:
                        case PropertyExType.StoredMode:
                            nResID = Convert.ToInt32(buf);
                            e = new PropertyExEventArgs(type, (nResID > 0) ? true : false);
                            break;

                        // 0x30 HF, 0x31 UHF
                        case PropertyExType.TagType:
                            // 리더제품이 ISO18000-6B와 호환안됨을 미리 체크함.
                            nResID = Convert.ToInt32(buf);
                            // Only 0 means Gen2; every other value is treated as 6B. The 6C/6B
                            // guards in the public methods read this cached value.
                            m_TagType = nResID == 0 ? TagType.ISO18000_6C_GEN2 : TagType.ISO18000_6B;
                            e = new PropertyExEventArgs(type, nResID == 0 ? (int)TagType.ISO18000_6C_GEN2 : (int)TagType.ISO18000_6B);
                            break;

                        // 0x30 USB, 0x31 Bluetooth
                        case PropertyExType.ConnectType:
                            nResID = Convert.ToInt32(buf);
                            e = new PropertyExEventArgs(type, nResID > 0 ? 1 : 0);
                            break;

                        // 0x30 Multiple, 0x31 Single
                        case PropertyExType.InventoryMode:
                            nResID = Convert.ToInt32(buf);
                            // This cache decides whether Inventory() sends a multiple or a single
                            // inventory command.
                            m_InventoryType = nResID == 0 ? InventoryType.Multiple : InventoryType.Single;
                            e = new PropertyExEventArgs(type, nResID);
                            break;

                        // 정수 결과 값.
                        case PropertyExType.PowerGain:
                        case PropertyExType.BatteryState:
                        case PropertyExType.GetStoredData:
                        case PropertyExType.DelStoredData:
                            // These replies finish a Busy operation such as a stored-data fetch or
                            // delete, so the state is released here.
                            m_State = CommandType.StopOperation;
                            nResID = Convert.ToInt32(buf);
                            e = new PropertyExEventArgs(type, nResID);
                            break;


                        case PropertyExType.ShowSeiralNo:       //Show Serial No
                        {
                            nResID = Convert.ToInt32(buf);      // 1 or 3
                            e = new PropertyExEventArgs(type, nResID);

                            // The device answers 1 or 3 when serial numbers are shown; any other
                            // value counts as disabled.
                            if (e.Value == 1 || e.Value == 3)
                                e.Enabled = true;
                            else
                                e.Enabled = false;

                            // *로그 파일에서 응답시 값이 1 or 3로 찍힘.
                        }
                            break;

                        case PropertyExType.SerialNo:
                        {
                                // 문자열 4 길이의 Serial No.
                                string strRet = buf.ToString();
                                e = new PropertyExEventArgs(type, strRet);
                        }
                        break;

                        case PropertyExType.NationalCode:
                        {
                                // 256 바이트로 들어온 값을 length 길이껏 가져옴.
                                string strRet = buf.Substring(0, length);
                                e = new PropertyExEventArgs(type, strRet);
                        }
                        break;

                        case PropertyExType.DeviceVersion:
                        {
                            String deviceVersion = buf.ToString();
                            // The first two characters identify the model family. The m_isAT288N
                            // and m_isAT288N_MA flags gate Kill, InventoryMemory, continuous mode
                            // and the antenna time clamps. A version shorter than two characters
                            // throws.
                            if (deviceVersion.Substring(0, 2).Equals("tg"))            // 버젼이 tg이면 AT288N 일반 모델.
                            {
                                m_isAT288N = true;
                                m_isAT288N_MA = false;
                            }
                            else if (deviceVersion.Substring(0, 2).Equals("ma"))       // 버젼이 ma이면 AT288N 유지보수 모델.
                            {
                                m_isAT288N = true;
                                m_isAT288N_MA = true;
                            }
                            else
                            {
                                m_isAT288N = false;
                                m_isAT288N_MA = false;
                            }
                            ATrace.WriteLine("<<< CReader::PropertyExType.DeviceVersion -[{0}]", deviceVersion.Substring(0, 2));
                            e = new PropertyExEventArgs(type, deviceVersion);
                        }
                        break;

                        default:
                            return;
                    }

                    try
                    {
                        if (this.PropertyEx != null)
                            this.PropertyEx.Invoke(this, e);
                    }
                    catch (Exception ex)
                    {
                        ATrace.WriteLine("<<<ERROR. CReader::PropertyEx -[{0}]", ex.Message);
                    }
                }
                break;
            }
        }
    }
}
