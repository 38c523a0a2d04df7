/*
 * Writes timestamped messages to the trace listeners and formats bytes as hex text. Every
 * WriteLine overload runs its arguments through string.Format and passes the result to the
 * single-string overload, which adds the local time as hours, minutes, seconds and milliseconds,
 * then four spaces.
 */
using System;
using System.Text;

namespace SelbeNia.Diagnostics
{
    public static class ATrace
    {
        public static void WriteLine(string msg) { System.Diagnostics.Trace.WriteLine(string.Format("{0}    {1}", DateTime.Now.ToString("HH:mm:ss.fff"), msg)); }
        public static void WriteLine(string format, object arg1) { WriteLine(string.Format(format, arg1)); }
        public static void WriteLine(string format, object arg1, object arg2) { WriteLine(string.Format(format, arg1, arg2)); }
        public static void WriteLine(string format, object arg1, object arg2, object arg3) { WriteLine(string.Format(format, arg1, arg2, arg3)); }
        public static void WriteLine(string format, params object[] args) { WriteLine(string.Format(format, args)); }

        public static string HexDump(byte[] data) { return HexDump(data, data.Length); }
        /// <summary>
        /// Writes the first length bytes as two-digit uppercase hex separated by single spaces, so
        /// {0x0A, 0xFF} gives "0A FF". The length must not exceed data.Length.
        /// </summary>
        public static string HexDump(byte[] data, int length)
        {
            StringBuilder strb = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                if (i > 0) { strb.Append(" "); }
                strb.Append(data[i].ToString("X02"));
            }
            return strb.ToString();
        }
    }
}
