/*
 * Maps one contact record of a binary image. The record holds a 16-byte ASCII alias, a byte whose
 * bits 0-3 give the call type, a 3-byte contact ID and three 16-byte ASCII aliases, ending at byte
 * 68. The two ByteModel layouts differ only in count: 10002 + 5000 × 68 = 350002 and 258 + 128 ×
 * 68 = 8962, with each lead equal to 2 + 2 × count.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;


namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen, 0, 2, 10002, 68, MaxCount, 0)]
    [ByteModel(0, RB48DByteOverallLen, 0, 2, 258, 68, RB48DMaxCount, 1)]
    public class HD2_Conact
    {

        public  const int ByteOverallLen = 350002;
        public const int MaxCount = 5000;


        public const int RB48DMaxCount = 128;
        public const int RB48DByteOverallLen = 8962;




       public string Index { get; set; }

        /// <summary>
        /// ConcactNum's two ByteFields use index 0 and 1 to pair with the two ByteModel layouts and
        /// their counts.
        /// </summary>
        [ByteField(isSheetNum: true, offSet: 2, length: 2, sheetAmount: MaxCount,index:0)]
        [ByteField(isSheetNum: true, offSet: 2, length: 2, sheetAmount: RB48DMaxCount,index:1)]
        public int? ConcactNum { get; set; }

        [ByteField(0, 16, EncodingType.ASCII)]
        public string CallAlias { get; set; } = string.Empty;



        [ByteField(offSet: 16, length: 1, trimStart: 4, trimLength: 1, encoding: EncodingType.UTF8)]
        public int? UnUsed { get; set; } = 0;



        //【CALL TYPE】Group/Private/All 最后一位，1是GPS
        [ByteField(offSet: 16, length: 1, trimStart: 0, trimLength: 4, encoding: EncodingType.UTF8)]
        public int? CallType { get; set; }
        public string CallTypeName { get; set; }



        //C_ID
        [ByteField(offSet: 17, length: 3)]
        public int? ContactID { get; set; }
        /// <summary>
        /// The 3-byte ContactID holds at most 16777215.
        /// </summary>
        public string ContactIDStr { get; set; }

        //【CITY ALIAS】
        [ByteField(offSet: 20, length: 16, encoding: EncodingType.ASCII)]
        public string CityAlias { get; set; }



        //【PROVINCE/STATE ALIAS】
        [ByteField(offSet: 36, length: 16, encoding: EncodingType.ASCII)]
        public string ProvStateAlias { get; set; }



        //【COUNTRY ALIAS】
        [ByteField(offSet: 52, length: 16, encoding: EncodingType.ASCII)]
        public string CountryAlias { get; set; }


        public int? ConcactSheetIndex { get; set; } = 0;




        #region 
        public string ErrorMsg { get; set; }
        public bool IsEdit { get; set; } = false;




        #endregion



    }
}
