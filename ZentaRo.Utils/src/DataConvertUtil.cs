/*
 * Static helpers for building and parsing byte buffers: bytes to and from hex text, integers to
 * and from bytes and binary text, bit-field reads and writes, and strings to and from fixed-width
 * encoded fields. The hex text formats differ. ByteToHexStr writes uppercase pairs each followed
 * by a space, BytesToHexStr writes compact uppercase pairs, and HexByteToHexStr writes unpadded
 * lowercase digits. The bit helpers number bit 0 as the least significant bit, with startBit as
 * the high end and endBit as the low end of a field. Many methods are extension methods on byte[]
 * or string.
 */
using System.Globalization;
using System.Text;

namespace ZentaRo.Utils
{
    public static class DataConvertUtil
    {
        /// <summary>
        /// 字节数组转换为16进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ByteToHexStr(this byte[] bytes)
        {
            string returnStr = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    returnStr += bytes[i].ToString("X2") + " ";
                }
            }
            return returnStr;
        }
        /// <summary>
        /// Writes two lowercase hex digits per character, so "AB" gives "4142". Encoding.ASCII
        /// encodes a non-ASCII character as '?' (3f).
        /// </summary>
        public static string ASCIItoHEX(string data)
        {
            string hex = "";
            foreach (var s in data)
            {
                var bt = System.Text.Encoding.ASCII.GetBytes(s.ToString());
                var c = bt[0].ToString("x2");
                hex += c;
            }
            return hex;
        }
        /// <summary>
        /// Returns the ASCII code of each character, so "AB" gives {0x41, 0x42}.
        /// </summary>
        public static byte[] ASCIItoHEXByte(string data)
        {
            byte[] b = new byte[data.Length];
            int n = 0;
            foreach (var s in data)
            {
                b[n] = System.Text.Encoding.ASCII.GetBytes(s.ToString())[0];
                n++;
            }
            return b;
        }
        /// <summary>
        /// 16进制字符串转换为字节数组
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] HexStrTobyte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            if (hexString.Length % 2 != 0)
            {
                hexString += " ";
            }
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2).Trim(), 16);
            }
            return returnBytes;
        }
        /// <summary>
        /// 16进制转字节数组（支持小写，支持动态长度）
        /// </summary>
        /// <param name="hexString"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static byte[] HexStrTobyte(this string hexString, int len)
        {
            if (hexString == null)
            {
                return new byte[len];
            }
            string cleanHex = hexString.Replace(" ", "", StringComparison.Ordinal);
            byte[] bytes = new byte[len];
            int maxLength = Math.Min(len, cleanHex.Length / 2);
            for (int i = 0; i < maxLength; i++)
            {
                int charIndex = i * 2;
                if (charIndex + 1 < cleanHex.Length &&
                    byte.TryParse(cleanHex.Substring(charIndex, 2),
                              NumberStyles.HexNumber,
                              CultureInfo.InvariantCulture,
                              out byte bufferVal))
                {
                    bytes[i] = bufferVal;
                }
            }
            return bytes;
        }
        /// <summary>
        /// 转换为16进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToHexStr(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return string.Empty;
            }
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (var buffer in bytes)
            {
                sb.Append(buffer.ToString("X2"));
            }
            return sb.ToString();
        }
        /// <summary>
        /// Each character is one hex digit and becomes one byte of value 0 to 15. Only the first
        /// len characters are read. For example, "1A9" with len 5 clamps len to 3 and gives {1, 10,
        /// 9}. Any invalid character makes the whole result empty.
        /// </summary>
        public static byte[] StrCharTobyte(string str, int len)
        {
            if (string.IsNullOrEmpty(str))
            {
                return [];
            }
            if (len > str.Length)
            {
                len = str.Length;
            }
            byte[] returnBytes = new byte[len];
            for (int i = 0; i < len; i++)
            {
                var hex = str[i];
                if (!IsValidHexChar(hex))
                {
                    return [];
                }
                returnBytes[i] = Convert.ToByte(hex.ToString(), 16);
            }
            return returnBytes;
        }
        /// <summary>
        /// 16进制字节数组转换为字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string HexByteToHexStr(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return "";
            }
            // No zero padding is added, so 0x0A becomes "a": one digit per byte, the inverse of
            // StrCharTobyte, for DTMF digit bytes (RB48PlusCps BOT/EOT). Bytes of 0x10 and up
            // give two digits.
            return string.Join("", bytes.Select(l => Convert.ToString(l, 16)));
        }
        /// <summary>
        /// 16进制字符串转字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string HEXtoString(string str)
        {
            string returnStr = string.Empty;
            str = str.Replace(" ", "");

            char[] ch = str.ToCharArray();
            for (int i = 0; i < ch.Length / 2; i++)
            {
                char cTemp = (char)uint.Parse("" + ch[2 * i] + ch[2 * i + 1], System.Globalization.NumberStyles.AllowHexSpecifier);
                returnStr += cTemp;

            }
            return returnStr;
        }
        /// <summary>
        /// 16进制字符串转10进制字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Str16toStr10(string str)
        {
            return int.Parse(str, System.Globalization.NumberStyles.AllowHexSpecifier).ToString();
        }
        /// <summary>
        /// 10进制数据转16进制数据
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static int Str10toStr16(int num)
        {
            return int.Parse(num.ToString(), System.Globalization.NumberStyles.AllowParentheses);
        }
        /// <summary>
        /// 16进制转byte转UTF16字节数组
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] ToUTF16(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            if (hexString.Length % 2 != 0)
            {
                hexString += " ";
            }
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2).Replace(" ", ""), 16);
            }
            return returnBytes;
        }
        /// <summary>
        /// 将字符串往字节数组转换为UTF8
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] StringToUTF8(string str)
        {
            return System.Text.Encoding.GetEncoding("UTF-8").GetBytes(str);
        }
        /// <summary>
        /// 转换UTF-8字节数组
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static string UTF8ToString(byte[] buffer)
        {
            return System.Text.Encoding.GetEncoding("UTF-8").GetString(buffer);
        }
        /// <summary>
        /// 校验码转换(将byte数组字符串转为10进制累加和*256取余，再转为16进制再转为字符串）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string CheckDigit(string str)
        {
            int num = 0;
            byte[] bytes = new byte[str.Length / 2];
            for (int i = 0; i < str.Length / 2; i++)
            {
                // Sums the bytes and takes the remainder mod 256, then writes it as two hex
                // digits. For example, "FF02" gives 257 mod 256 = 1, shown as "01". An odd last
                // character is ignored.
                bytes[i] = Convert.ToByte(str.Substring(i * 2, 2), 16);
                num = num + bytes[i];
            }
            num = num % 256;
            return num.ToString("X2");
        }
        /// <summary>
        /// LimitLength only pads and never cuts, so 0x1234 with length 2 gives "1234". A negative
        /// value gives eight digits of two's complement, so -1 gives "FFFFFFFF".
        /// </summary>
        public static string Int32ToDoubleStr(int data, int length = 2)
        {
            // The text is padded with zeros up to length digits.
            return LimitLength(data.ToString("x").ToUpper(), length);
        }
        /// <summary>
        /// Convert.ToInt32 rounds half to even, so 2.5 becomes 2. With IsExchange, a text of
        /// exactly length digits has its halves swapped, so 0x1234 with length 4 gives "3412".
        /// </summary>
        public static string DecimalToDoubleStr(decimal data, int length = 2, bool IsExchange = false)
        {
            var str = Convert.ToInt32(data).ToString("X").ToUpper();
            str = LimitLength(str, length);
            if (IsExchange)
            {
                str = str.Substring(length / 2, str.Length / 2) + str.Substring(0, str.Length / 2);
            }
            return str;
        }

        /// <summary>
        /// 限定HEX数据长度（高位补0）
        /// </summary>
        /// <param name="str"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string LimitLength(string str, int len = 2)
        {
            for (; len > str.Length;)
            {
                str = "0" + str;
            }
            return str;
        }
        /// <summary>
        /// 10进制数据转两位16进制
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static byte[] NumToDoubleBytes(int num, bool IsFirstLow = true)
        {
            // IsFirstLow true puts the low byte first, so 0x1234 gives {0x34, 0x12}.
            int highByte = num / 256;
            int lowByte = num % 256;
            return IsFirstLow ? [(byte)lowByte, (byte)highByte] : [(byte)highByte, (byte)lowByte];
        }
        /// <summary>
        /// 字节数据转10进制
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static int NumToBytes(byte[] bytes)
        {
            int returnNum = 0;
            for (int i = 0, j = bytes.Length; i < j; i++)
            {
                returnNum = returnNum * 256;
                returnNum = returnNum + bytes[i];
            }
            return returnNum;
        }
        /// <summary>
        /// 字节数据16进制转10进制
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static int BytesToInt(byte bytesArray)
        {
            string str = bytesArray.ToString("X2").TrimStart('0');
            if (str.Length == 0)
            {
                return 0;
            }
            return int.Parse(str, System.Globalization.NumberStyles.AllowHexSpecifier);
        }
        /// <summary>
        /// 读取8bit中对应的bit位数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="startBit"></param>
        /// <param name="endBit"></param>
        /// <returns></returns>
        public static byte GetBits(byte data, int startBit, int endBit)
        {
            if (startBit > 7 || endBit > 7 || startBit < endBit)
            {
                return 0;
            }
            // Shift binds tighter than &, so the mask is 0xff >> (7 - startBit), which keeps bits
            // startBit down to 0.
            data = (byte)((data & 0xff >> (7 - startBit)));//判断起始位
            data >>= (endBit); //判断结束位
            return data;
        }
        /// <summary>
        /// 设置8bit中指定的bit位数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="startBit"></param>
        /// <param name="endBit"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte SetBits(byte data, int startBit, int endBit, byte value)
        {
            if (startBit > 7 || endBit > 7 || startBit < endBit)
            {
                return 0;
            }
            byte cStart = (byte)(((0xff >> (7 - startBit)) & (0xff << endBit)));
            cStart = (byte)~cStart;
            data &= cStart;

            value = (byte)((value & 0xff >> (7 - startBit + endBit)));
            value <<= (endBit);
            data |= value;
            return data;
        }
        /// <summary>
        /// 根据起始和终止结束bit位（支持跨字节）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="startBit"></param>
        /// <param name="endBit"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] SetBits(byte[] data, int startBit, int endBit, int value)
        {
            // 检查参数合法性
            if (data == null || data.Length == 0 ||
                startBit < 0 || startBit >= 8 * data.Length ||
                endBit < 0 || endBit > startBit)
            {
                return null!;
            }
            // 计算起始和结束字节索引
            int startByteIndex = startBit / 8;
            int endByteIndex = endBit / 8;
            // 从最低有效位（LSB）开始写入
            // 计算起始和结束位在各自字节中的位置
            int startBitInByte = startBit % 8;
            int endBitInByte = endBit % 8;
            // 从起始字节到终止字节逐个处理
            for (int byteIndex = startByteIndex; byteIndex >= endByteIndex; byteIndex--)
            {
                // 确定当前字节的位范围
                int bitRangeStart = 7; // 默认最高位
                int bitRangeEnd = 0; // 默认最低位
                // 如果是起始字节，只处理从 startBitInByte 到 LSB
                if (byteIndex == startByteIndex)
                {
                    bitRangeStart = startBitInByte;
                }
                // 如果是结束字节，只处理从 MSB 到 endBitInByte
                if (byteIndex == endByteIndex)
                {
                    bitRangeEnd = endBitInByte;
                }
                // 写入当前字节的位范围
                for (int bit = bitRangeStart; bit >= bitRangeEnd; bit--)
                {
                    int globalBit = byteIndex * 8 + bit;
                    data[byteIndex] = (byte)((data[byteIndex] & ~(1 << bit)) | (((value >> (globalBit - endBit)) & 1) << bit));
                }
            }
            return data;
        }
        /// <summary>
        /// Skip and Take clamp to the array, and control characters such as NUL padding, CR and LF
        /// are dropped from the decoded text.
        /// </summary>
        public static string BytesToStr(byte[] data, int startIndex, int length)
        {
            byte[] bytes = data.Skip(startIndex).Take(length).ToArray();
            return new string(Encoding.UTF8.GetString(bytes).Where(c => !char.IsControl(c)).ToArray());
        }
        public static string BytesToStr(byte[] bytes)
        {
            return new string(Encoding.UTF8.GetString(bytes).Where(c => !char.IsControl(c)).ToArray());
        }
        /// <summary>
        /// GetBits(item, 7, 0) returns the whole byte, so each byte's decimal value is placed in
        /// front of the text built so far. For example, {1, 20} gives "201", with no separators.
        /// </summary>
        public static string GetAllBits(byte[] data, int startIndex, int length)
        {
            byte[] bytes = data.Skip(startIndex).Take(length).ToArray();
            var str = string.Empty;
            foreach (var item in bytes)
            {
                str = $"{GetBits(item, 7, 0)}{str}";
            }
            return str;
        }
        /// <summary>
        /// BitConverter reads in machine byte order, which is little-endian on common platforms. A
        /// slice of exactly two bytes is read as a signed Int16, so {0xFF, 0xFF} gives -1. Other
        /// slices are read as Int32, which throws when fewer than four bytes remain and ignores
        /// bytes after the fourth.
        /// </summary>
        public static int BytesToInt(byte[] data, int startIndex, int length)
        {
            byte[] returnBytes = data.Skip(startIndex).Take(length).ToArray();
            if (returnBytes.Length == 2)
            {
                return BitConverter.ToInt16(returnBytes);
            }
            return BitConverter.ToInt32(returnBytes);
        }
        /// <summary>
        /// Parses the hex text and copies it into bytes1 in place from startIndex. It throws if the
        /// bytes do not fit.
        /// </summary>
        public static byte[] StrToBytes(byte[] bytes1, string data, int startIndex)
        {
            byte[] bytes = HexStrTobyte(data);
            bytes.CopyTo(bytes1, startIndex);
            return bytes1;
        }
        /// <summary>
        /// Decimal text to binary text padded to len, so "5" with len 4 gives "0101". Unparseable
        /// text gives len zeros.
        /// </summary>
        public static string StrToInt2(string str, int len)
        {
            var outStr = string.Empty;
            if (int.TryParse(str, out int number))
            {
                outStr = Convert.ToString(number, 2);
            }
            while (outStr.Length < len)
            {
                outStr = "0" + outStr;
            }
            return outStr;
        }
        /// <summary>
        /// Each byte becomes the character with the same code, and NUL characters are removed, so
        /// {0x31, 0x32, 0x00} gives "12".
        /// </summary>
        public static string BytesToPassword(byte[] data, int startIndex, int len, int pwdLen)
        {
            var d = BitConverter.ToString(data.Skip(startIndex).Take(len).ToArray()).Replace("-", "");
            return DataConvertUtil.HEXtoString(d).Replace("\0", "");
        }
        /// <summary>
        /// For example, 5 with len 8 gives "00000101". A negative value gives 32 digits.
        /// </summary>
        public static string Int10ToInt2(int value, int len)
        {
            var str = Convert.ToString(value, 2).Replace(" ", "");
            while (str.Length < len)
            {
                str = "0" + str;
            }
            return str;
        }
        /// <summary>
        /// The text is read as octal, so "17" with len 6 is 15 and gives "001111".
        /// </summary>
        public static string Int8ToInt2(string str, int len)
        {
            var str2 = Convert.ToString(Convert.ToInt32(str, 8), 2);
            while (str2.Length < len)
            {
                str2 = "0" + str2;
            }
            return str2;
        }
        public static byte[] CopyModifyToTotal(byte[] totalBytes, byte[] modifyBytes, int len, int startIndex)
        {
            // Resize cuts modifyBytes to len bytes or pads it with zeros, so exactly len bytes are
            // written into totalBytes at startIndex. The caller's own array is not resized.
            Array.Resize(ref modifyBytes, len);
            for (int i = modifyBytes.Length - 1; i >= modifyBytes.Length - (len - modifyBytes.Length); i--)
            {
                modifyBytes[i] = 0;
            }
            modifyBytes.CopyTo(totalBytes, startIndex);
            return totalBytes;
        }
        /// <summary>
        /// Bytes are in machine order, so on little-endian platforms 1.0 gives "000000000000F03F".
        /// </summary>
        public static string DoubleToHexString(double value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            return BitConverter.ToString(bytes).Replace("-", "");
        }
        // 解析十六进制字符串为double
        public static double HexStringToDouble(string hexString)
        {
            byte[] bytes = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                string hexPair = hexString.Substring(i * 2, 2);
                bytes[i] = Convert.ToByte(hexPair, 16);
            }
            return BitConverter.ToDouble(bytes, 0);
        }
        /// <summary>
        /// Accepts only the ASCII digits and the letters A to F in either case.
        /// </summary>
        public static bool IsValidHexChar(char c)
        {
            return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F') || (c >= 'a' && c <= 'f');
        }

        /// <summary>
        /// ASCII decoding turns each byte above 0x7F into '?'.
        /// </summary>
        public static string GetAsciiStrByBytes(this byte[] bytes) => Encoding.ASCII.GetString(bytes);

        public static string GetStringByUTF8En(this byte[] bytes) => Encoding.UTF8.GetString(bytes);

        public static string GetStringByUTF32En(this byte[] bytes) => Encoding.UTF32.GetString(bytes);

        public static string GetStringByGB2312En(this byte[] bytes) => GB2312().GetString(bytes);

        /// <summary>
        /// The text as a field of exactly len bytes: cut at len, or padded with 0x00.
        /// </summary>
        public static byte[] GetAsciiBytesByStr(this string str, int len) => ToFieldBytes(Encoding.ASCII.GetBytes(str), len);

        /// <summary>
        /// Cutting at len can split a multibyte UTF-8 character and leave its partial bytes at the
        /// end of the field.
        /// </summary>
        public static byte[] GetBytesByUTF8En(this string str, int len) => ToFieldBytes(Encoding.UTF8.GetBytes(str), len);

        /// <summary>
        /// UTF-32 uses four bytes per character, so len should be a multiple of 4 to keep whole
        /// characters.
        /// </summary>
        public static byte[] GetBytesByUTF32En(this string str, int len) => ToFieldBytes(Encoding.UTF32.GetBytes(str), len);

        public static byte[] GetBytesByGB2312En(this string str, int len) => ToFieldBytes(GB2312().GetBytes(str), len);

        private static byte[] ToFieldBytes(byte[] bytes, int len)
        {
            var field = new byte[len];
            Array.Copy(bytes, field, Math.Min(bytes.Length, len));
            return field;
        }

        /// <summary>
        /// The code-page provider must be registered before GB2312 can be found on .NET Core; here
        /// it is registered on every call.
        /// </summary>
        private static Encoding GB2312()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("GB2312");
        }
    }
}
