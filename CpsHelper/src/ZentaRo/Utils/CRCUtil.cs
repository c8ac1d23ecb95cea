namespace ZentaRo.Utils
{
    /// <summary>
    /// Checksums of the radio frames. The RDTP CRC16 is the repo's CRC16-CCITT (poly 0x1021,
    /// initial value 0xFFFF, <see cref="InitialCrcValue.NonZero1"/>: command + message), sent low
    /// byte first, the order SpecModel.IsCRC16LittleEndian calls the traditional one.
    /// </summary>
    public static class CRCUtil
    {
        /// <summary>
        /// CRC16 over the first len bytes of a hex string, as crcLen bytes of uppercase hex.
        /// </summary>
        public static string CalculateCRC16(string hexStr, short len, int crcLen)
        {
            return CalculateCRC16(DataConvertUtil.HexStrTobyte(hexStr), len, crcLen);
        }

        public static string CalculateCRC16(byte[] bytes, short len, int crcLen)
        {
            var crc = new Crc16Ccitt(InitialCrcValue.NonZero1).ComputeChecksumBytes(bytes.Take(len).ToArray(), true);
            return DataConvertUtil.ByteToHexStr(crc.Take(crcLen).ToArray()).Replace(" ", "");
        }

        /// <summary>
        /// Sum of the bytes mod 256, as two hex digits.
        /// </summary>
        public static string CalculateSumChecksum(byte[] bytes)
        {
            return bytes.CalculateSumChecksumByte().ToString("X2");
        }

        public static byte CalculateSumChecksumByte(this byte[] bytes)
        {
            int sum = 0;
            foreach (var b in bytes)
            {
                sum += b;
            }
            return (byte)sum;
        }
    }
}
