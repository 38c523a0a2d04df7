/*
 * Defines the payload classes carried by the library's events: a command for an action or state
 * change, a result code with its message, a tag read with serial number and value, and two kinds
 * of property notification. Each property payload keeps one int, one string and one bool slot.
 * Each of its constructors fills the slot matching its argument type and resets the others. Typed
 * getters reinterpret the int slot as various enums.
 */
using System;
using System.IO.Ports;

namespace AT288Lib.Net
{
    /// <summary>
    /// Carries only the command that triggered an action event.
    /// </summary>
    public class ActionEventArgs : EventArgs
    {
        CommandType m_Command;

        public ActionEventArgs(CommandType command)
        {
            m_Command = command;
        }

        public CommandType Command
        {
            get { return m_Command; }
        }
    }

    public class StateChangedEventArgs : EventArgs
    {
        private CommandType m_State;

        public StateChangedEventArgs(CommandType state)
        {
            m_State = state;
        }

        public CommandType State
        {
            get { return m_State; }
        }

        /// <summary>
        /// The {0} format renders the enum member's name, or its number when the value has no named
        /// member.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", m_State);
        }
    }

    /// <summary>
    /// Pairs a numeric result code with a text message; neither is checked or converted here.
    /// </summary>
    public class ResponseEventArgs : EventArgs
    {
        private int m_nCode;
        private string m_strMsg;

        public ResponseEventArgs(int code, string msg)
        {
            m_nCode = code;
            m_strMsg = msg;
        }

        public int Code
        {
            get { return m_nCode; }
        }

        public string Message
        {
            get { return m_strMsg; }
        }
    }

    /// <summary>
    /// Bundles the command state with a serial number and tag text, stored exactly as given.
    /// </summary>
    public class ReadTagEventArgs : EventArgs
    {
        CommandType m_State;
        string m_strSerialNo;
        string m_strTag;

        public ReadTagEventArgs(CommandType state, string serialNo, string tag)
        {
            m_State = state;
            m_strSerialNo = serialNo;
            m_strTag = tag;
        }

        public CommandType State
        {
            get { return m_State; }
        }
        public string SerialNo
        {
            get { return m_strSerialNo; }
        }
        public string TagValue
        {
            get { return m_strTag; }
        }
    }

    public class PropertyEventArgs : EventArgs
    {
        private PropertyType m_Property;
        private int m_nValue;
        private string m_strValue;
        private bool m_isValue;

        /// <summary>
        /// Int form: String becomes empty and Enabled false, so only Value and the enum getters
        /// carry data.
        /// </summary>
        public PropertyEventArgs(PropertyType property, int value)
        {
            m_Property = property;
            m_nValue = value;
            m_strValue = "";
            m_isValue = false;
        }

        /// <summary>
        /// String form: Value and every enum getter read 0, and Enabled reads false.
        /// </summary>
        public PropertyEventArgs(PropertyType property, string value)
        {
            m_Property = property;
            m_nValue = 0;
            m_strValue = value;
            m_isValue = false;
        }

        /// <summary>
        /// Bool form: Value reads 0 and String is empty, so only Enabled carries data.
        /// </summary>
        public PropertyEventArgs(PropertyType property, bool value)
        {
            m_Property = property;
            m_nValue = 0;
            m_strValue = "";
            m_isValue = value;
        }

        public PropertyType Property
        {
            get { return m_Property; }
        }

        public int Value
        {
            get { return m_nValue; }
        }

        public string String
        {
            get { return m_strValue; }
        }

        public bool Enabled
        {
            get { return m_isValue; }
        }

        /// <summary>
        /// This and the following getters cast the int slot without range checks. For example, a
        /// stored 3 yields (GlobalBandType)3 even if no member has that value. The caller picks the
        /// getter that fits Property; none of them checks it.
        /// </summary>
        public GlobalBandType GlobalBand
        {
            get { return (GlobalBandType)m_nValue; }
        }

        public MemoryType MemoryType
        {
            get { return (MemoryType)m_nValue; }
        }

        public SelectionActionType SelectionAction
        {
            get { return (SelectionActionType)m_nValue; }
        }

        public InventorySessionFlag SelectionSession
        {
            get { return (InventorySessionFlag)m_nValue; }
        }
        public BaudRateType BaudRate
        {
            get { return (BaudRateType)m_nValue; }
        }
    }

    public class PropertyExEventArgs : EventArgs
    {
        private PropertyExType m_Property;
        private int m_nValue;
        private bool m_isValue;
        private string m_strValue;

        /// <summary>
        /// Property-only form: all slots keep their defaults, for notifications where the property
        /// kind alone is the message.
        /// </summary>
        public PropertyExEventArgs(PropertyExType property)
        {
            m_Property = property;
            m_nValue = 0;
            m_isValue = false;
            m_strValue = "";
        }

        public PropertyExEventArgs(PropertyExType property, int value)
        {
            m_Property = property;
            m_nValue = value;
            m_isValue = false;
            m_strValue = "";
        }

        public PropertyExEventArgs(PropertyExType property, bool value)
        {
            m_Property = property;
            m_nValue = 0;
            m_isValue = value;
            m_strValue = "";
        }

        public PropertyExEventArgs(PropertyExType property, string value)
        {
            m_Property = property;
            m_nValue = 0;
            m_isValue = false;
            m_strValue = value;
        }

        public PropertyExType Property
        {
            get { return m_Property; }
        }

        public int Value
        {
            get { return m_nValue; }
        }
        /// <summary>
        /// TagType, Connection and Inventory all reinterpret the same int slot, so reading more
        /// than one of them gives the same number under different enum types.
        /// </summary>
        public TagType TagType
        {
            get { return (TagType)m_nValue; }
        }
        public ConnectType Connection
        {
            get { return (ConnectType)m_nValue; }
        }
        public InventoryType Inventory
        {
            get { return (InventoryType)m_nValue; }
        }

        /// <summary>
        /// Enabled is the only member of these payload classes with a setter, so a handler can
        /// change it after construction.
        /// </summary>
        public bool Enabled
        {
            get { return m_isValue; }
            set { m_isValue = value; }
        }

        public string String
        {
            get { return m_strValue; }
        }
    }
}
