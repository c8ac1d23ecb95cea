namespace ZentaRo.Utils
{
    /// <summary>
    /// 循环冗余校验初始值
    /// </summary>
    public enum InitialCrcValue
    {
        /// <summary>
        /// 未知
        /// </summary>
        Zeros = 0x00,
        /// <summary>
        /// RA+CMD+msg
        /// </summary>
        NonZero1 = 0xffff,
        /// <summary>
        /// RA+ACK
        /// </summary>
        NonZero2 = 0x1d0f
    }

    /// <summary>
    /// CRC16-CCITT 校验算法实现
    /// 该类实现了标准的 CRC16-CCITT 算法，广泛用于串口通信数据校验。
    /// 算法参数: 多项式 0x1021，初始值可配置，支持大端和小端格式输出。
    /// </summary>
    public class Crc16Ccitt
    {
        /// <summary>
        /// CRC-CCITT 多项式 (0x1021)
        /// </summary>
        const ushort poly = 4129;

        /// <summary>
        /// 查找表，用于快速计算CRC
        /// </summary>
        private ushort[] table = new ushort[256];

        /// <summary>
        /// 初始化值
        /// </summary>
        private ushort initialValue;

        /// <summary>
        /// 构造函数，初始化CRC计算所需的查找表
        /// </summary>
        /// <param name="initialValue">CRC计算的初始值</param>
        public Crc16Ccitt(InitialCrcValue initialValue)
        {
            this.initialValue = (ushort)initialValue;
            ushort temp, a;
            for (int i = 0; i < table.Length; ++i)
            {
                temp = 0;
                a = (ushort)(i << 8);
                for (int j = 0; j < 8; ++j)
                {
                    // No reflection: bits go most significant first, and table[i] is the register
                    // after shifting byte i through polynomial 0x1021 (4129) from zero.
                    if (((temp ^ a) & 0x8000) != 0)
                    {
                        temp = (ushort)((temp << 1) ^ poly);
                    }
                    else
                    {
                        temp <<= 1;
                    }
                    a <<= 1;
                }
                table[i] = temp;
            }
        }

        /// <summary>
        /// 计算字节数组的CRC校验和
        /// </summary>
        /// <param name="bytes">要计算CRC的字节数组</param>
        /// <returns>计算得到的CRC校验和</returns>
        public ushort ComputeChecksum(byte[] bytes)
        {
            // An empty array returns the initial value unchanged. With NonZero1 (0xFFFF) the ASCII
            // bytes "123456789" give 0x29B1.
            ushort crc = initialValue;
            for (int i = 0; i < bytes.Length; ++i)
            {
                // (crc >> 8) is at most 255, so the index stays in range; the cast drops bits
                // shifted past 16.
                crc = (ushort)((crc << 8) ^ table[((crc >> 8) ^ (0xff & bytes[i]))]);
            }
            return crc;
        }

        /// <summary>
        /// 计算字节数组的CRC校验和并返回字节数组表示
        /// </summary>
        /// <param name="bytes">要计算CRC的字节数组</param>
        /// <param name="isLittleEndian">是否返回小端模式的字节序</param>
        /// <returns>CRC校验和的字节数组表示</returns>
        public byte[] ComputeChecksumBytes(byte[] bytes, bool isLittleEndian)
        {
            ushort crc = ComputeChecksum(bytes);
            if (!isLittleEndian)
            {
                // Big-endian puts the high byte first: 0x29B1 becomes 29 B1, little-endian B1 29.
                return new byte[] { (byte)(crc >> 8), (byte)(crc >> 0) };
            }

            return new byte[] { (byte)(crc >> 0), (byte)(crc >> 8) };
        }
    }
}
