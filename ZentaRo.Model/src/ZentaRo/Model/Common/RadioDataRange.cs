using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Common
{
    /// <summary>
    /// Describes one block to read from the radio. DataLen bytes start at DataStartAddress and are
    /// fetched PacketLen bytes at a time.
    /// </summary>
    public class RadioDataRange
    {
        /// <summary>
        /// 获取数据的类型
        /// </summary>
        public int DataType { get; set; }

        /// <summary>
        /// 获取数据的起始地址
        /// </summary>
        public int DataStartAddress { get; set; }

        /// <summary>
        /// 获取数据的数据长度
        /// </summary>
        public int DataLen { get; set; }

        /// <summary>
        /// 每个数据包的大小（取的数据长度）
        /// </summary>
        public int PacketLen { get; set; }
    }
}
