/*
 * Carries one DTMF sheet's settings as mutable properties, plus edit and error state. Each
 * nullable numeric code sits beside a string companion, and nothing in the class derives one from
 * the other, so both must be set.
 */
using System;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_DTMF
    {
        public string Index { get; set; }
        /// <summary>
        /// 表的状态
        /// </summary>
        public bool DTMFSheetStatus { get; set; }
        public string DTMFSheetName { get; set; } = string.Empty;
        /// <summary>
        /// 表的索引
        /// </summary>
        public int DTMFSheetIndex { get; set; }
        /// <summary>
        /// DTMFNum has no initializer, so it starts null; the other nullable codes start at 0.
        /// </summary>
        public int? DTMFNum { get; set; }
        public int? DTMFCodeLength { get; set; } = 0;
        public string DTMFCodeLengthName { get; set; }
        public int? DTMFSignaling { get; set; } = 0;
        public string DTMFSignalingName { get; set; }
        public int? GroupCode { get; set; } = 0;
        public string GroupCodeName { get; set; }
        public int? IntermediateCode { get; set; } = 0;
        public string IntermediateCodeName { get; set; }
        /// <summary>
        /// The ten speed-dial slots are separate properties rather than a collection, and each
        /// starts as an empty string. Handling them by slot number needs explicit per-slot code.
        /// </summary>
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
        /// <summary>
        /// 是否编码
        /// </summary>
        public bool IsEncodingEnable { get; set; } = true;
        /// <summary>
        /// Encoding and decoding both start enabled; these are the only boolean properties here
        /// that default to true.
        /// </summary>
        public string IsEncodingEnableName { get; set; }
        /// <summary>
        /// 是否解码
        /// </summary>
        public bool IsDecodingEnable { get; set; } = true;
        public string IsDecodingEnableName { get; set; }
        /// <summary>
        /// IsEdit starts false and ErrorMessage starts null; the class never sets either itself.
        /// </summary>
        public bool IsEdit { get; set; }
        public string ErrorMessage { get; set; }
    }
}
