/*
 * Turns a byte range into text, one formatted value per byte separated by single spaces. By
 * default each byte becomes two uppercase hex digits. A null array gives an empty string.
 */
using System.Text;

namespace SelbeNia.Util
{
    public class HexUtil
    {
        private const string DEFAULT_FORMAT = "X02";

        public static string Dump(byte[] data) { return Dump(data, 0, data == null ? 0 : data.Length, DEFAULT_FORMAT); }
        public static string Dump(byte[] data, int length) { return Dump(data, 0, length, DEFAULT_FORMAT); }
        public static string Dump(byte[] data, int offset, int length) { return Dump(data, offset, length, DEFAULT_FORMAT); }
        public static string Dump(byte[] data, string format) { return Dump(data, 0, data == null ? 0 : data.Length, format); }
        public static string Dump(byte[] data, int length, string format) { return Dump(data, 0, length, format); }
        public static string Dump(byte[] data, int offset, int length, string format)
        {
            if (data == null) { return ""; }
            StringBuilder strb = new StringBuilder();
            // Covers offset up to offset + length - 1, so {1, 2, 3} with offset 1 and length 2
            // gives "02 03". That range must lie inside the array.
            for (int i = offset; i < offset + length; i++)
            {
                if (i > offset) { strb.Append(" "); }
                strb.Append(data[i].ToString(format));
            }
            return strb.ToString();
        }
    }
}
