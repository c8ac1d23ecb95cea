/*
 * Describes one-touch call slots in two layouts, chosen by the last argument of each ByteModel and
 * ByteField: variant 0 with six slots and variant 1 with five. Each size is derived from its
 * count: 6 × 8 + 6 × 2 + 2 = 62 bytes, and 5 × 8 + 5 × 2 + 2 = 52.
 */
using System.Collections.Generic;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, RB48DByteOverallLen, 0, 2, RB48DMaxCount * 2 + 2, 8, RB48DMaxCount, 1)]//48D
    [ByteModel(0, ByteOverallLen, 0, 2, MaxCount * 2 + 2, 8, MaxCount, 0)]//48
    public class HD2_OneTouchCall
    {
        public const int MaxCount = 6;
        public const int ByteOverallLen = MaxCount * 8 + MaxCount * 2 + 2;
        public const int RB48DMaxCount = 5;
        public const int RB48DByteOverallLen = RB48DMaxCount * 8 + RB48DMaxCount * 2 + 2;

        public string OneTouchSheetIndex { get; set; }
        /// <summary>
        /// The count attribute is declared once per variant, so its limit follows the slot count of
        /// the layout in use.
        /// </summary>
        [ByteField(true, 2, 2, MaxCount, 0)]
        [ByteField(true, 2, 2, RB48DMaxCount, 1)]
        public int OneTouchNum { get; set; }

        [ByteField(0, 1)]
        public int? SystemOneCallFlag { get; set; }
        [ByteField(1, 1)]
        public int? CallType { get; set; }
        [ByteField(2, 1)]
        public int? QuickText { get; set; }
        /// <summary>
        /// CallContact spans three bytes, 3–5, and ContactType at 6 is the last bound byte of the
        /// 8-byte slot.
        /// </summary>
        [ByteField(3, 3)]
        public int? CallContact { get; set; }
        public string CallContactName { get; set; }
        [ByteField(6, 1)]
        public int? ContactType { get; set; }
        public string ContactTypeName { get; set; }
        public List<ComBoboxType> ContactNameList { get; set; }//电话本联系人
    }
}
