/*
 * Describes one address-book contact as a fixed 68-byte record with display-only text around it.
 * Only properties that carry ByteField have a byte position; the other strings have none.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;
using System;

namespace ZentaRo.Model.Spec.HD2
{
    [ByteModel(0, HD2_AddrBookContact.ByteOverallLen, 0, 4, 4, HD2_AddrBookContact.ByteItemLen, 500000)]
    public class HD2_AddrBookContact
    {
        #region 数量长度相关
        /// <summary>
        /// 34000004 is 500000 items times 68 bytes, plus 4 bytes. 500000 and 68 are also passed to
        /// ByteModel.
        /// </summary>
        public const int ByteOverallLen = 34000004;     // 自定义总占用字节大小
        public const int ByteItemLen = 68;              // 字节大小 68
        #endregion

        /// <summary>
        /// 联系人 Excel 导入时使用，禁止导出操作
        /// </summary>
        public int? ConcactSheetIndex { get; set; } = 0;
        #region 展示 属性
        public string Index { get; set; }

        [ByteField(16, 1)]
        public int? CallType { get; set; }

        public string CallTypeName { get; set; }

        /// <summary>
        /// These are three bytes at offsets 17 to 19, filling the gap between the one-byte CallType
        /// at 16 and CityAlias at 20.
        /// </summary>
        [ByteField(17, 3)]
        public int? ContactID { get; set; }

        public string ContactIDStr { get; set; }

        /// <summary>
        /// The four 16-byte UTF8 aliases and the two numeric fields together cover offsets 0 to 67,
        /// which is exactly ByteItemLen.
        /// </summary>
        [ByteField(0, 16, EncodingType.UTF8)]
        public string CallAlias { get; set; } = string.Empty;

        [ByteField(20, 16, EncodingType.UTF8)]
        public string CityAlias { get; set; }

        [ByteField(36, 16, EncodingType.UTF8)]
        public string ProvStateAlias { get; set; }

        [ByteField(52, 16, EncodingType.UTF8)]
        public string CountryAlias { get; set; }

        public string ErrorMsg { get; set; }
        #endregion
    }
}
