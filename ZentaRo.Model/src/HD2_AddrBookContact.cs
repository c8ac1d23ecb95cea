using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Attribute and constants share 34000004 as the total size and 68 as the record size; 500000
    /// records of 68 bytes take 34000000 bytes, which leaves 4 more bytes.
    /// </summary>
    [ByteModel(0, ByteOverallLen, 0, 4, 4, ByteItemLen, MaxCount)]
    public class HD2_AddrBookContact
    {
        /// <summary>
        /// The ByteModel above takes its total and record sizes from these constants.
        /// </summary>
        public const int ByteOverallLen = 34000004;
        public const int ByteItemLen = 68;
        /// <summary>The most contacts HD2Cps reads, and the rows the page offers.</summary>
        public const int MaxCount = 500000;

        /// <summary>
        /// 通讯录sheet编号
        /// “-1” 表示无效，该条目不显示可编辑
        /// </summary>
        public int? ConcactSheetIndex { get; set; } = 0;
        /// <summary>
        /// 列表序号
        /// 显示的是内存的顺序序号
        /// </summary>
        public string Index { get; set; }

        #region 通讯录值

        /// <summary>
        /// 数据块 0 长度16。UTF8编码
        /// 呼号
        /// </summary>
        [ByteField(0, 16, EncodingType.UTF8)]
        public string CallAlias { get; set; } = string.Empty;
        /// <summary>
        /// 0 10个群组 1 单个呼叫 2一个所有呼叫
        /// </summary>
        [ByteField(16, 1)]
        public int? CallType { get; set; }
        /// <summary>
        /// 实际不发射
        /// </summary>
        public string CallTypeName { get; set; }
        /// <summary>
        /// 7位数字,最高有效位为0，1-16777215
        /// </summary>
        [ByteField(17, 3)]
        public int? ContactID { get; set; }
        /// <summary>
        /// 7位数字,最高有效位为0，1-16777215
        /// </summary>
        public string ContactIDStr { get; set; }
        /// <summary>
        /// 数据块 20 长度16。UTF8编码。
        /// 城市
        /// </summary>
        [ByteField(20, 16, EncodingType.UTF8)]
        public string CityAlias { get; set; }
        /// <summary>
        /// 数据块 36 长度16。UTF8编码。
        /// 省/州
        /// </summary>
        [ByteField(36, 16, EncodingType.UTF8)]
        public string ProvStateAlias { get; set; }
        /// <summary>
        /// 数据块 52 长度16。UTF8编码。
        /// 国家
        /// </summary>
        [ByteField(52, 16, EncodingType.UTF8)]
        public string CountryAlias { get; set; }
        #endregion

        #region Excel操作字段
        public string ErrorMsg { get; set; }

        #endregion
    }
}
