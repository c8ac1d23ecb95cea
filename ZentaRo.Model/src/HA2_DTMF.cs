/*
 * Holds one DTMF sheet row as properties: status and index members, code settings stored as
 * nullable ints with a matching Name string each, sixteen fast-call strings, and encoding and
 * decoding switches that start enabled. The fast-call strings all start empty rather than null, so
 * a new row can be read without null checks. IsEdit and ErrorMessage have no initializer.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_DTMF
    {
        /// <summary>
        /// DTMFSheetStatus has a Name companion, while DTMFSheetIndex and DTMFNum are non-nullable
        /// ints starting at 0.
        /// </summary>
        public bool DTMFSheetStatus { get; set; } 
        public string DTMFSheetStatusName { get; set; }
        public int DTMFSheetIndex {  get; set; }     
        public string Index { get; set; }
        public int DTMFNum {  get; set; }
        public string DTMFSheetName { get; set; } = string.Empty;
        public int? DTMFCodeLength { get; set; } = 0;
        public string DTMFCodeLengthName { get; set; }
        public int? DTMFSignaling { get; set; } = 0;
        public string DTMFSignalingName {  get; set; }
        public int? GroupCode { get; set; } = 0;
        public string GroupCodeName { get; set; }
        public int? IntermediateCode { get; set; } = 0;
        public string IntermediateCodeName { get; set; }
        public string FastCall1 { get; set; } = string.Empty;
        public string FastCall2 { get; set; } = string.Empty;
        public string FastCall3 { get; set; } = string.Empty;
        public string FastCall4 { get; set; } = string.Empty;
        public string FastCall5 { get; set; } = string.Empty;
        public string FastCall6 { get; set; } = string.Empty;
        public string FastCall7 { get; set; } = string.Empty;
        public string FastCall8 { get; set; } = string.Empty;
        public string FastCall9 { get; set; } = string.Empty;
        public string FastCall10 { get; set; } = string.Empty;
        public bool IsEncodingEnable { get; set; } = true;
        public string IsEncodingEnableName { get; set; }
        public bool IsDecodingEnable { get; set; } = true;
        public string IsDecodingEnableName { get; set; }
        public bool IsEdit { get; set; }
        public string ErrorMessage { get; set; }

        //HA2新增
        public string FastCall12 { get; set; } = string.Empty;
        public string FastCall13 { get; set; } = string.Empty;
        public string FastCall14 { get; set; } = string.Empty;
        public string FastCall15 { get; set; } = string.Empty;
        public string FastCall16 { get; set; } = string.Empty;
        public string FastCall11 { get; set; } = string.Empty;
    }

    //DTMF比较特殊，只有一个DTMF的sheet用于存储快速呼叫的十个号码
    //但是map页面需要使用本设置页面所附带的DTMF选项
}
