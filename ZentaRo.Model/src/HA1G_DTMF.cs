/*
 * Holds one DTMF table entry: its name, status and indexes, the basic signaling options, sixteen
 * fast-call strings, and the error text and edit flag used when editing. Most numeric options are
 * nullable ints that default to 0, each with a Name string for display. The encode and decode
 * switches default to true. DTMFSheetName and every fast-call entry start as empty strings rather
 * than null.
 */
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// HA1G_DTMF
    /// 是否可用：是
    /// 数据库： GCPlus5/GC66PLUS_DTMF,REG_TD5351LS_TH158_B06B05_CODEPLUS_DTMF,REG_WD3020_TG30_GCD1000_FRS160L_CODEPLUS_DTMF
    /// </summary>
    public class HA1G_DTMF
    {
        /// <summary>
        /// DTMF 编辑表名称
        /// </summary>
        public string DTMFSheetName { get; set; } = string.Empty;
        /// <summary>
        /// DTMF 编辑表名称是否可用
        /// </summary>
        public bool DTMFSheetStatus { get; set; }//1
        /// <summary>
        /// DTMF 编辑表名称是否可用Name
        /// </summary>
        public string DTMFSheetStatusName { get; set; }
        /// <summary>
        /// This is the integer table position, held separately from the text Index below.
        /// </summary>
        public int DTMFSheetIndex { get; set; }
        public string Index { get; set; }

        #region 基本参数
        /// <summary>
        /// DTMFNum is a non-nullable int, so it defaults to 0. It cannot be unset like the nullable
        /// options that follow.
        /// </summary>
        public int DTMFNum { get; set; }
        /// <summary>
        /// DTMF 号码长度
        /// 1：Local
        /// 0：Mssage
        /// </summary>
        public int? DTMFCodeLength { get; set; } = 0;
        /// <summary>
        /// The Name companions have no initializer, so they stay null until display text is
        /// assigned.
        /// </summary>
        public string DTMFCodeLengthName { get; set; }
        /// <summary>
        /// DTMF发送频率选择
        /// 1：tone/5ms
        /// 0：tone/20ms
        /// 2：tone/40ms
        /// 4：tone/70ms
        /// 5：tone/100ms
        /// </summary>
        public int? DTMFSignaling { get; set; } = 0;
        public string DTMFSignalingName { get; set; }
        /// <summary>
        /// 组呼监听
        /// 1：Saved
        /// 0：Dropout
        /// </summary>
        public int? GroupCode { get; set; } = 0;
        public string GroupCodeName { get; set; }
        /// <summary>
        /// 中间码
        /// 1：Tone/20ms
        /// 0：Tone300ms
        /// </summary>
        public int? IntermediateCode { get; set; } = 0;
        public string IntermediateCodeName { get; set; }
        /// <summary>
        /// DTMF编码
        /// </summary>
        public bool IsEncodingEnable { get; set; } = true;
        /// <summary>
        /// IsEncodingEnableName and IsDecodingEnableName are not filled from the true defaults, so
        /// they start null even while both switches are on.
        /// </summary>
        public string IsEncodingEnableName { get; set; }
        /// <summary>
        /// DTMF解码
        /// </summary>
        public bool IsDecodingEnable { get; set; } = true;
        public string IsDecodingEnableName { get; set; }
        /// <summary>
        /// DTMF快捷拨号
        /// </summary>
        public string FastCall1 { get; set; } = string.Empty;
        /// <summary>
        /// FastCall1 through FastCall16 are separate properties rather than an array. Any code that
        /// handles all of them must name each one, and adding a slot means adding another property.
        /// </summary>
        public string FastCall2 { get; set; } = string.Empty;
        public string FastCall3 { get; set; } = string.Empty;
        public string FastCall4 { get; set; } = string.Empty;
        public string FastCall5 { get; set; } = string.Empty;
        public string FastCall6 { get; set; } = string.Empty;
        public string FastCall7 { get; set; } = string.Empty;
        public string FastCall8 { get; set; } = string.Empty;
        public string FastCall9 { get; set; } = string.Empty;
        public string FastCall10 { get; set; } = string.Empty;
        public string FastCall11 { get; set; } = string.Empty;
        public string FastCall12 { get; set; } = string.Empty;
        public string FastCall13 { get; set; } = string.Empty;
        public string FastCall14 { get; set; } = string.Empty;
        public string FastCall15 { get; set; } = string.Empty;
        public string FastCall16 { get; set; } = string.Empty;

        #endregion
        /// <summary>
        /// 越界错误提示
        /// </summary>
        public string? ErrorMessage { get; set; }
        /// <summary>
        /// 是否可编辑
        /// </summary>
        public bool IsEdit { get; set; }
      
    }
}
