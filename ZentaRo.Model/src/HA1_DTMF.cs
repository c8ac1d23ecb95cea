/*
 * Holds one DTMF sheet as public fields: code settings starting at 0, ten fast-call numbers stored
 * as ints, and encoding and decoding switches that start enabled.
 */
using CsvHelper.Configuration.Attributes;

namespace ZentaRo.Model.Spec
{
    public class HA1_DTMF
    {
        public string FMSheetName = string.Empty;
        public int DTMFCodeLength = 0;
        public int DTMFSignaling = 0;
        public int GroupCode = 0;
        public int IntermediateCode = 0;
        /// <summary>
        /// Fast-call entries have no initializer, so they start at 0.
        /// </summary>
        public int FastCall1;
        public int FastCall2;
        public int FastCall3;
        public int FastCall4;
        public int FastCall5;
        public int FastCall6;
        public int FastCall7;
        public int FastCall8;
        public int FastCall9;
        public int FastCall10;

        public bool IsEncodingEnable = true;
        public bool IsDecodingEnable = true;
    }

    //DTMF比较特殊，只有一个DTMF的sheet用于存储快速呼叫的十个号码
    //但是map页面需要使用本设置页面所附带的DTMF选项
}
