/*
 * Wraps a ProtocolAT288 instance and turns its packet calls into success flags or returned
 * strings. It covers property access, inventory, memory read and write, lock, kill and filtering.
 * Model, access mode, serial-number use and timeout are read through to the protocol object, so
 * this class keeps no copy of them. Start passes the device and reader to the protocol, and Stop
 * returns the device the protocol reports. Post-style calls report only whether the send
 * succeeded, while Send-style calls return the reply text or null.
 */
using AT288Lib.Net.protocol;
using SelbeNia.Diagnostics;
using System;
using System.Threading;

namespace AT288Lib.Net
{
    internal class ModuleAT288
    {
        /// <summary>
        /// EndCallback, held in m_AT288Callback, calls EndInvoke on this event's delegate.
        /// </summary>
        public event DevInterface.AT288Handler AT288Event;

        private ProtocolAT288 m_Protocol;
        /// <summary>
        /// The delegate for EndCallback is created once in the constructor and is shaped to serve
        /// as the completion callback of an asynchronous invoke.
        /// </summary>
        private AsyncCallback m_AT288Callback;
        /// <summary>
        /// Controls the trace output of most methods here; GetResMessage traces regardless of this
        /// flag.
        /// </summary>
        private bool DEBUG_LOG = false;
        private const string TAG = "ModuleAT288N";

        public bool isUseSerialNo
        {
            get { return m_Protocol.isUseSerialNo; }
        }

        public ModelType ModelType
        {
            get { return m_Protocol.ModelType; }
        }

        /// <summary>
        /// Despite its field-style name, this is a property that reads and writes the protocol's
        /// AccessMode.
        /// </summary>
        public AccessModeType m_AccessMode
        {
            get { return m_Protocol.AccessMode; }
            set { m_Protocol.AccessMode = value; }
        }

        public int ResponseTime
        {
            get { return m_Protocol.Timeout; }
            set { m_Protocol.Timeout = value; }
        }

        /// <summary>
        /// Each module creates its own ProtocolAT288, so the pass-through properties above act on
        /// that private instance.
        /// </summary>
        public ModuleAT288()
        {
            m_AT288Callback = new AsyncCallback(EndCallback);
            m_Protocol = new ProtocolAT288();
        }

        public DevInterface.Device Stop()
        {
            return m_Protocol.Stop();
        }

        public void Start(DevInterface.Device device, Reader reader)
        {
            m_Protocol.Start(device, reader);
        }

        public bool SetProperty(char btProperty)
        {
            // Sends the property code with a null value, as a set command that has no argument.
            return SetProperty(btProperty, null);
        }

        public bool SetProperty(char btProperty, string nValue)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Module::SetProperty()");

            // Any ResultCode other than Success collapses to false, so the caller cannot tell a
            // timeout from a device error here.
            if (m_Protocol.PostPacket('x', btProperty, nValue, false) != ResultCode.Success)
            {
                if (DEBUG_LOG) ATrace.WriteLine("<<< ERROR. Module::SetProperty() - [ERROR]");
                return false;
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< Module::SetProperty() - [SUCCEESS]");
            return true;
        }

        public bool SetPropertyEx(char btProperty, string nValue)
        {
            if (m_Protocol.PostPacketEX(btProperty, nValue) != ResultCode.Success)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts the int with ToString, so 25 is sent as "25", and otherwise behaves like the
        /// string overload.
        /// </summary>
        public bool SetPropertyEx(char btProperty, int nValue)
        {
            if (m_Protocol.PostPacketEX(btProperty, nValue.ToString()) != ResultCode.Success)
            {
                return false;
            }
            return true;
        }

        public bool RequestPropertyEx(char btProperty)
        {
            // Posts only the property code; any reply is not returned by this method.
            if (m_Protocol.PostPacketEX(btProperty) != ResultCode.Success)
            {
                return false;
            }
            return true;
        }

        public bool RequestProperty(char btProperty)
        {
            // 'y' is the command letter shared by every read path in this class, while writes use
            // 'x'.
            if (m_Protocol.PostPacket('y', btProperty, true) != ResultCode.Success)
                return false;

            return true;
        }

        public bool RequestAllPacketEX(char btProperty)
        {
            if (m_Protocol.PostAllPacketEX(btProperty) != ResultCode.Success)
                return false;

            return true;
        }

        public string GetProperty(char btProperty)
        {
            // A null reply is logged as empty when tracing is on and returned to the caller as is.
            string nValue = m_Protocol.SendPacket('y', btProperty, true);

            if (nValue == null && DEBUG_LOG) ATrace.WriteLine("<<< Module::GetProperty() - [EMPTY]");

            return nValue;
        }
        public bool InventoryPacket(char szCommand, string lpszMask)
        {
            // The result is traced before the check so failures can be diagnosed when logging is
            // on; only Success maps to true.
            ResultCode result = m_Protocol.InventoryPostPacket(szCommand, lpszMask);

            if (DEBUG_LOG) ATrace.WriteLine("result::::::::{0}", result);

            if (result != ResultCode.Success)
                return false;

            return true;
        }
        public bool InventoryMemory(MemoryType m_ReadBank, int m_nReadOffset, int m_nReadLength, string m_strSelectionMask)
        {
            // The protocol already answers with a bool, so this and the memory, lock, kill and
            // filtering wrappers below pass it through unchanged.
            if (!m_Protocol.InventoryMemory(m_ReadBank, m_nReadOffset, m_nReadLength, m_strSelectionMask))
                return false;

            return true;
        }
        /// <summary>
        /// The bank is a plain int here, while InventoryMemory takes a MemoryType.
        /// </summary>
        public bool ReadMemory(int m_ReadBank, int m_nReadOffset, int m_nReadLength, string m_strSelectionMask)
        {
            if (!m_Protocol.ReadMemory(m_ReadBank, m_nReadOffset, m_nReadLength, m_strSelectionMask))
                return false;

            return true;
        }

        public bool WriteMemory(int m_WriteBank, int m_nWriteOffset, string m_strWriteValue, string m_strSelectionMask)
        {
            if (!m_Protocol.WriteMemory(m_WriteBank, m_nWriteOffset, m_strWriteValue, m_strSelectionMask))
                return false;
            return true;
        }
        /// <summary>
        /// Forwards one value each for kill, access, EPC, TID and user, plus the selection mask.
        /// </summary>
        public bool Lock(int kill, int access, int epc, int tID, int user, string lpszMask)
        {
            if (!m_Protocol.Lock(kill, access, epc, tID, user, lpszMask))
                return false;

            return true;
        }
        public bool Kill(string password)
        {
            if (!m_Protocol.Kill(password))
                return false;
            return true;
        }
        public bool InventoryFiltering(
                            SelectionMaskOperationType operation,
                              string mask1,
                              SelectionActionType action1,
                              string mask2,
                              SelectionActionType action2)
        {
            if (!m_Protocol.InventoryFiltering(operation, mask1, action1, mask2, action2))
                return false;

            return true;
        }

        /// <summary>
        /// A static lookup that ignores the incoming msg and replaces it according to the code. For
        /// example, the Timeout code yields "Timeout", and any code without a case yields
        /// "Unknown". If anything throws, the method returns null.
        /// </summary>
        public static string GetResMessage(int code, string msg)
        {
            ATrace.WriteLine(">>> CReader::GetResponseMessage({0})", code);

            try
            {
                // Casting an int to the enum does not throw, so unlisted numbers reach the default
                // branch.
                switch ((ResultCode)code)
                {
                    case ResultCode.OtherError:
                        msg = "Other Error";
                        break;

                    case ResultCode.Success:
                        msg = "Success";
                        break;

                    case ResultCode.Undefined:
                        msg = "Undefined";
                        break;

                    case ResultCode.MemoryOverrun:
                        msg = "Memory Overrun";
                        break;

                    case ResultCode.MemoryLocked:
                        msg = "Memory Locked";
                        break;

                    case ResultCode.Timeout:
                        msg = "Timeout";
                        break;

                    case ResultCode.InsufficientPower:
                        msg = "Insufficient Power";
                        break;

                    case ResultCode.NonSpecificError:
                        msg = "Non-Specific Error";
                        break;

                    case ResultCode.AckHearteat:
                        msg = "Ack Hearteat";
                        break;
                    case ResultCode.NotSupported:
                        msg = "Not-Supported-AT288N-MA";
                        break;
                    default:
                        msg = "Unknown";
                        break;
                }
            }
            catch
            {
                ATrace.WriteLine("<<< ERROR. CReader::GetResponseMessage error");
                return null;
            }

            return msg;
        }

        /// <summary>
        /// Completes an asynchronous invocation of AT288Event. A null event or an exception from a
        /// handler surfaces inside the try, and it is swallowed and logged only when DEBUG_LOG is
        /// set.
        /// </summary>
        private void EndCallback(IAsyncResult ar)
        {
            try
            {
                AT288Event.EndInvoke(ar);
            }
            catch (Exception e)
            {
                if (DEBUG_LOG) ATrace.WriteLine("ERROR. Failed to end AT288Event event [{0}]", e.Message);
            }
        }

        /// <summary>
        /// Writes, then verifies: it posts the 'x' set, reads the same property back with 'y', and
        /// returns the value only if the reply equals it exactly as a string. For example, setting
        /// "30" succeeds only when the read-back is "30"; a reply of "030" counts as failure and
        /// returns null.
        /// </summary>
        public string SendSetProperty(char btProperty, string nValue)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Module::SetProperty({0}, {1})", btProperty, nValue);

            if (m_Protocol.PostPacket('x', btProperty, nValue, false) != ResultCode.Success)
            {
                if (DEBUG_LOG) ATrace.WriteLine("<<< ERROR. Module::SetProperty() - [ERROR]");
                return null;
            }

            // A 10 ms pause sits between the write and the read-back, so the query is not sent
            // right after the write.
            Thread.Sleep(10);
            if (GetProperty(btProperty) != nValue)
            {
                if (DEBUG_LOG) ATrace.WriteLine("<<< Module::SetProperty() - [Fail]");
                return null;
            }
            if (DEBUG_LOG) ATrace.WriteLine("<<< Module::SetProperty({0},{1}) - [SUCCEESS]", btProperty, nValue);
            return nValue;
        }

        public string SendSetPropertyEx(char btProperty, string nValue)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Module::SetPropertyEx({0}, {1})", btProperty, nValue);

            // Unlike SendSetProperty, no read-back is done; the reply text from SendPacketEX is
            // returned, or null.
            string retVal = m_Protocol.SendPacketEX(btProperty, nValue, true);
            if (retVal == null)
            {
                if (DEBUG_LOG) ATrace.WriteLine("<<<ERROR. Module::SetPropertyEx() - [EMPTY]");
                return retVal;
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< Module::SetPropertyEx({0}) - [SUCCESS]", btProperty, nValue);
            return retVal;
        }

        public string SendSetPropertyEx(char btProperty, int nValue)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Module::SetPropertyEx({0}, {1})", btProperty, nValue);

            // The int is sent as its decimal text, so 7 goes out as "7".
            string retVal = m_Protocol.SendPacketEX(btProperty, nValue.ToString(), true);
            if (retVal == null)
            {
                if (DEBUG_LOG) ATrace.WriteLine("<<<ERROR. Module::SetPropertyEx() - [EMPTY]");
                return retVal;
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< Module::SetPropertyEx({0}) - [SUCCESS]", btProperty, nValue);
            return retVal;
        }

        public string SendRequestPropertyEx(char btProperty)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Module::RequestPropertyEx({0})", btProperty);

            // Sends only the property code and returns the reply string as the result.
            string retVal = m_Protocol.SendPacketEX(btProperty, true);
            if (retVal == null)
            {
                if (DEBUG_LOG) ATrace.WriteLine("<<<ERROR. Module::RequestPropertyEx() - [EMPTY]");
                return retVal;
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< Module::RequestPropertyEx({0}) - [SUCCESS]", btProperty);
            return retVal;
        }

        public string SendRequestProperty(char btProperty)
        {
            if (DEBUG_LOG) ATrace.WriteLine(">>> Module::RequestProperty({0})", btProperty);

            // Sends the same 'y' request as GetProperty, with entry and exit tracing added.
            string nValue = m_Protocol.SendPacket('y', btProperty, true);
            if (nValue == null)
            {
                if (DEBUG_LOG) ATrace.WriteLine("<<<ERROR. Module::RequestProperty() - [EMPTY]");
                return nValue;
            }

            if (DEBUG_LOG) ATrace.WriteLine("<<< Module::RequestProperty({0}) - [SUCCESS]", btProperty);
            return nValue;
        }
    }
}
