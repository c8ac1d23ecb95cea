using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.VM;

namespace ZentaRo.Utils
{
    /// <summary>
    /// Shared helpers of the Cps classes and pages: RDTP frame fields, struct/byte conversion,
    /// saved-file sections, text encodings and input filters.
    /// </summary>
    public static class CommUtil
    {
        /// <summary>
        /// Writes index as resultLength bytes of hex, low byte first: 258 with 2 gives "0201".
        /// </summary>
        public static string GetPackageNum(int index, int resultLength)
        {
            var hex = index.ToString("X").PadLeft(resultLength * 2, '0');
            hex = hex.Substring(hex.Length - resultLength * 2);
            var result = "";
            for (int i = hex.Length - 2; i >= 0; i -= 2)
            {
                result += hex.Substring(i, 2);
            }
            return result;
        }

        /// <summary>
        /// True when data holds one whole RDTP frame: 12-byte head, 2-byte length (low first),
        /// that many bytes, the CRC16 over everything before it and the end byte.
        /// </summary>
        public static bool RDTP_PageDataCrc16Ver(byte[] data, byte endByte)
        {
            if (data == null || data.Length < 14)
            {
                return false;
            }
            int total = 14 + data[12] + data[13] * 256 + 3;
            if (data.Length < total || data[total - 1] != endByte)
            {
                return false;
            }
            var crc = CRCUtil.CalculateCRC16(data, (short)(total - 3), 2);
            return DataConvertUtil.ByteToHexStr(data.Skip(total - 3).Take(2).ToArray()).Replace(" ", "") == crc;
        }

        public static T ByteArrayToStruct<T>(byte[] bytes, int startIndex = 0)
        {
            int size = Marshal.SizeOf(typeof(T));
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                // Bytes missing at the end of a short array read as zero.
                byte[] buffer = new byte[size];
                Array.Copy(bytes, startIndex, buffer, 0, Math.Min(size, bytes.Length - startIndex));
                Marshal.Copy(buffer, 0, ptr, size);
                return Marshal.PtrToStructure<T>(ptr);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public static byte[] StructureToByteArray(object obj)
        {
            int size = Marshal.SizeOf(obj);
            byte[] bytes = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(obj, ptr, false);
                Marshal.Copy(ptr, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return bytes;
        }

        /// <summary>
        /// Puts the section key of a saved file into table as T. A key the file lacks is left out;
        /// a section that does not convert throws.
        /// </summary>
        public static Hashtable GetItem<T>(Hashtable table, string key, JObject jObject)
        {
            if (jObject != null && jObject.TryGetValue(key, out JToken token) && token.Type != JTokenType.Null)
            {
                table[key] = token.ToObject<T>();
            }
            return table;
        }

        /// <summary>
        /// Reads one top-level key as an int; a missing or non-integer value gives 0.
        /// </summary>
        public static int ReadFromJson(IConfigurationRoot configuration, string name)
        {
            IConfigurationSection section = configuration.GetSection(name);
            if (section != null && section.Value != null && int.TryParse(section.Value, out int result))
            {
                return result;
            }
            return 0;
        }

        public static object GetFieldValueByName<T>(T model, FieldInfo[] fields, string name)
        {
            return fields?.FirstOrDefault(l => l.Name == name)?.GetValue(model);
        }

        public static object GetPropertyValueByName<T>(T model, PropertyInfo[] properties, string name)
        {
            return properties?.FirstOrDefault(l => l.Name == name)?.GetValue(model);
        }

        public static void SetPropertyValue<TModel, TValue>(TModel model, PropertyInfo property, TValue value)
        {
            property.SetValue(model, value);
        }

        public static void SetFieldValue<TModel, TValue>(TModel model, FieldInfo field, TValue value)
        {
            field.SetValue(model, value);
        }

        /// <summary>
        /// ASCII text of a fixed field; 0x00 and 0xFF padding is dropped.
        /// </summary>
        public static string GetAsciiStrByBytes(byte[] bytes)
        {
            return Encoding.ASCII.GetString(bytes.Where(b => b != 0x00 && b != 0xFF).ToArray());
        }

        /// <summary>
        /// The ASCII bytes of str in a field of len bytes, cut or padded with 0x00.
        /// </summary>
        public static byte[] GetAsciiBytesByStr(string str, int len)
        {
            return (str ?? "").GetAsciiBytesByStr(len);
        }

        /// <summary>
        /// A password as 8 bytes of its characters, padded with 0x00.
        /// </summary>
        public static byte[] GetPwdByteByStr(string pwd)
        {
            return GetPwdByteByUTF8Str(pwd, 8);
        }

        public static byte[] GetPwdByteByUTF8Str(string pwd, int len)
        {
            return (pwd ?? "").GetBytesByUTF8En(len);
        }

        public static byte[] UInt16ToBytesBigEndian(ushort value)
        {
            return new byte[] { (byte)(value >> 8), (byte)value };
        }

        public static Encoding GetGB2312Encoding()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("GB2312");
        }

        public static byte[] GetBytesByGB2312En(string str)
        {
            return GetGB2312Encoding().GetBytes(str ?? "");
        }

        /// <summary>
        /// The GB2312 bytes of str in a field of len bytes, cut or padded with 0x00.
        /// </summary>
        public static byte[] GetBytesByGB2312En(string str, int len)
        {
            byte[] result = new byte[len];
            byte[] bytes = GetBytesByGB2312En(str);
            Array.Copy(bytes, result, Math.Min(len, bytes.Length));
            return result;
        }

        public static string GetStringByGB2312En(byte[] bytes)
        {
            return bytes.GetStringByGB2312En();
        }

        /// <summary>
        /// Cuts value to at most byteLength GB2312 bytes without splitting a character.
        /// </summary>
        public static string SubstringByBytes(string value, int byteLength)
        {
            if (string.IsNullOrEmpty(value) || byteLength <= 0)
            {
                return string.Empty;
            }
            Encoding gb2312 = GetGB2312Encoding();
            if (gb2312.GetByteCount(value) <= byteLength)
            {
                return value;
            }
            int count = 0;
            var sb = new StringBuilder();
            foreach (var c in value)
            {
                count += gb2312.GetByteCount(c.ToString());
                if (count > byteLength)
                {
                    break;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// inputArray in a field of formatLen bytes, cut or padded with 0xFF.
        /// </summary>
        public static byte[] ConvertBytesArray(byte[] inputArray, int formatLen)
        {
            byte[] array = Enumerable.Repeat(byte.MaxValue, formatLen).ToArray();
            Array.Copy(inputArray, 0, array, 0, Math.Min(formatLen, inputArray.Length));
            return array;
        }

        /// <summary>
        /// Keeps digits and dots and cuts the fraction to decimals places: "43a8.1234567" with 5
        /// gives "438.12345".
        /// </summary>
        public static string GetNumStr(string str, int decimals = 5)
        {
            var retStr = Regex.Replace(str ?? "", "[^0-9.]", "");
            var arr = retStr.Split('.');
            if (arr.Length > 1 && arr[1].Length > decimals)
            {
                retStr = retStr.Substring(0, arr[0].Length + 1 + decimals);
            }
            return retStr;
        }

        /// <summary>
        /// Keeps the digits only, at most len of them.
        /// </summary>
        public static string GetIntNumStr(string str, int len)
        {
            var retStr = Regex.Replace(str ?? "", "[^0-9]", "");
            return retStr.Length > len ? retStr.Substring(0, len) : retStr;
        }

        /// <summary>
        /// Keeps the printable ASCII characters only, at most len of them.
        /// </summary>
        public static string GetAsciiStr(string str, int len)
        {
            var retStr = new string((str ?? "").Where(c => c >= 0x20 && c < 0x7F).ToArray());
            return retStr.Length > len ? retStr.Substring(0, len) : retStr;
        }

        /// <summary>
        /// The number in str held inside min..max; null when str holds no number.
        /// </summary>
        public static decimal? GetNumByStrAndMaxAndMin(string str, decimal min, decimal max)
        {
            if (!decimal.TryParse(str, out decimal num))
            {
                return null;
            }
            return Math.Min(Math.Max(num, min), max);
        }

        /// <summary>
        /// Adds the items start..end, each named by its number.
        /// </summary>
        public static void AddComboBoxItems(List<ComBoboxType> list, int start, int end)
        {
            for (int i = start; i <= end; i++)
            {
                list.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }
        }
    }
}
