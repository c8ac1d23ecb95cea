using System.Text;

namespace ZentaRo.Utils
{
    /// <summary>
    /// APRS text fields (call signs, paths, beacon texts) between strings and fixed byte fields.
    /// </summary>
    public static class AprsUtil
    {
        /// <summary>
        /// A call sign or path code in its field (8 bytes), padded with 0x00.
        /// </summary>
        public static byte[] CallSignStrToData(string str, int len = 8)
        {
            return StringToData(str, len);
        }

        public static string AprsPathCodeToString(byte[] data)
        {
            return DataToString(data);
        }

        /// <summary>
        /// str as ASCII in a field of len bytes, cut or padded with 0x00.
        /// </summary>
        public static byte[] StringToData(string str, int len)
        {
            return (str ?? "").GetAsciiBytesByStr(len);
        }

        /// <summary>
        /// The text of a field up to its first 0x00 or 0xFF.
        /// </summary>
        public static string DataToString(byte[] data)
        {
            if (data == null)
            {
                return "";
            }
            return Encoding.ASCII.GetString(data.TakeWhile(b => b != 0x00 && b != 0xFF).ToArray());
        }
    }
}
