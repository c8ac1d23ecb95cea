/*
 * Describes one zone entry in three device layouts, chosen by the last ByteModel argument: 0x00
 * for the default, 0x01 for rb48dplus and 0x02 for rt81s. That value matches the last argument on
 * AreaChannelList and ChNum. Each layout's total length is record size times count plus 2.
 */
using System.Collections.Generic;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// The sixth argument plus 2 gives the record size used in the totals: 0x30 (48) + 2 = 50, 0x52
    /// (82) + 2 = 84 and 0x32 (50) + 2 = 52.
    /// </summary>
    [ByteModel(0x00, ByteOverallLen, 0x00, 0x02, 0x82, 0x30, MaxCount, 0x00)]
    [ByteModel(0x00, RB48DByteOverallLen, 0x00, 0x02, 0x22, 0x52, RB48DMaxCount, 0x01)]
    [ByteModel(0x00, RT81SByteOverallLen, 0x00, 0x02, 0x22, 0x32, 0x10, 0x02)]
    public class HD2_Zone
    {
        /// <summary>
        ///默认设置值
        /// </summary>
        public const int MaxCount = 64;

        public const int ByteOverallLen = 50 * 64 + 2;
        public const int ChCount = 16;

        /// <summary>
        ///rb48dplus设置值
        /// </summary>
        public const int RB48DMaxCount = 16;

        public const int RB48DByteOverallLen = 84 * 16 + 2;
        public const int RB48DChCount = 32;

        /// <summary>
        ///rt81s设置值
        /// </summary>
        public const int RT81SByteOverallLen = 52 * 16 + 2;
        public const int RT81SChCount = 16;

        public bool AreaSheeStatus = false;
        public string? AreaIndex { get; set; }

        [ByteField(true, 0x02, 0x02, MaxCount)] //是否启用区域表
        public int? AreaNum { get; set; }

        [ByteField(0x00, 0x0E, EncodingType.ASCII)]
        public string? AreaSheetName { get; set; }

        public string? AreaSheetNameInput { get; set; }

        [ByteField(0x0E, 0x02)] public int? AreaChannelCount { get; set; }

        /// <summary>
        /// The channel list starts at 0x10. With 0x20 channel bytes it ends at 0x30, and with 0x40
        /// at 0x50, where this rb48dplus field adds two bytes to reach 0x52. Dividing 0x20 and 0x40
        /// by the 0x02 they pass gives 16 and 32, which are ChCount and RB48DChCount.
        /// </summary>
        [ByteField(0x50, 0x02, 0x01)] public int? ChNum { get; set; }

        /// <summary>
        /// 存储这个区域表中的频道
        /// </summary>
        [ByteField(0x10, 0x20, true, 0x02, 0x00)] //默认设置32
        [ByteField(0x10, 0x40, true, 0x02, 0x01)] //rb48dplus设置64
        [ByteField(0x10, 0x20, true, 0x02, 0x02)] //rt81s设置32
        public List<int> AreaChannelList { get; set; } = new List<int>();

        public int? AreaSheetIndex { get; set; } = 0;
        public string? AreaChannels { get; set; }

        /// <summary>
        /// 当前区域是否被编辑过
        /// </summary>
        public bool IsEdit { get; set; }= false;
        /// <summary>
        /// 当前数据错误时的返回
        /// </summary>
        public string? ErrorMessage { get; set; }
    }
}
