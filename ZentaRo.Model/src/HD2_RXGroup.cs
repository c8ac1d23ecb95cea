/*
 * Models a receive group as a 276-byte record in one of two layouts: 250 records for variant 0 and
 * 64 for variant 1. Each total is derived from its count: 250 × 276 + 250 × 2 + 2 = 69502, and 64
 * × 276 + 64 × 2 + 2 = 17794.
 */
using System.Collections.Generic;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, RB48DByteOverallLen, 0, 2, RB48DMaxCount * 2 + 2, 276, RB48DMaxCount, 1)]//48D
    [ByteModel(0, ByteOverallLen, 0, 2, MaxCount * 2 + 2, 276, MaxCount, 0)]//48
    public class HD2_RXGroup
    {
        public const int MaxCount = 250;
        public const int ByteOverallLen = MaxCount * 276 + MaxCount * 2 + 2;
        public const int RB48DMaxCount = 64;
        public const int RB48DByteOverallLen = RB48DMaxCount * 276 + RB48DMaxCount * 2 + 2;
        public int? RXGroupSheetIndex { get; set; } = 0;
        public string Index { get; set; }
        /// <summary>
        /// The count attribute names MaxCount, 250, and carries no variant argument.
        /// </summary>
        [ByteField(true, 2, 2, MaxCount)]
        public int? RXGroupNum { get; set; }
        [ByteField(0, 16, EncodingType.ASCII)]
        public string Alias { get; set; } = string.Empty;
        [ByteField(16, 2)]
        public int? RxGroupCallNum { get; set; }
        public string RxGroupCallNumStr { get; set; }
        /// <summary>
        /// The member list occupies bytes 20–275 and ends exactly at the record size; bytes 18–19,
        /// between it and RxGroupCallNum, are unbound.
        /// </summary>
        [ByteField(20,256,true, 4)]
        public List<int> RXGroupCallList { get; set; } = new List<int>();
        public string RXPeopleCallMember { get; set; }
        public string ErrorMsg { get; set; }
        public bool IsEdit { get; set; }//非设置项
    }
}
