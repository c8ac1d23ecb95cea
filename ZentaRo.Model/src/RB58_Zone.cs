using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 区域参数集合
    /// </summary>
    public class RB58_Zone
    {
        /// <summary>
        /// A plain field with no ByteField, so the attribute mapping does not place it. The bytes
        /// for a zone are built from these values elsewhere.
        /// </summary>
        public int ZoneSheetIndex = 0x0;

        /// <summary>
        /// Not byte-mapped, and false by default. A new zone counts as unset until this is
        /// assigned.
        /// </summary>
        public bool ZoneSheeStatus = false;

        /// <summary>
        /// 16个ZoneName 数量
        /// </summary>
        public string ZoneSheetName = string.Empty;

        /// <summary>
        /// 批量写入的通道列表数量
        /// </summary>
        public int ZoneChannelCount = 0x0; //数量10.11    SimplexZoneNum

        /// <summary>
        /// 机器byte[]
        /// 00-01
        /// 通道数量*2 映射ChannelNum
        /// 02-03
        /// 译码截取 00 0E [bit 11,12,13,14] zone
        /// 01 00 [bit 1,2,3,4] channel
        /// 扩展列表
        /// </summary>
        public List<int> ZoneChannelList = new List<int>();
    }
}
