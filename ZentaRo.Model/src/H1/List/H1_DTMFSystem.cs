using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.H1.List
{
    /// <summary>
    /// One DTMF system row; each numeric setting has a paired string property holding the text
    /// shown in or read from a spreadsheet, so import and export carry both forms.
    /// </summary>
    public class H1_DTMFSystem
    {
        /// <summary>
        /// 列表中索引
        /// </summary>
        public string Index { get; set; }
        /// <summary>
        /// DTMF系统 的索引 1~64
        /// </summary>
        public int? DataSheetIndex { get; set; }
        /// <summary>
        /// 编码名称
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// 编码速度:0~6
        /// </summary>
        public int? DigitSpeed { get; set; } = 0;


        /// <summary>
        /// Display text for DigitSpeed; keep it in step with the number when either changes.
        /// </summary>
        public string DigitSpeedName { get; set; }
        /// <summary>
        /// 首编码延时:0~6
        /// </summary>
        public int? FirstDigitDelayTime { get; set; } = 0;



        public string FirstDigitDelayTimeName { get; set; }
        /// <summary>
        /// 首编码停留时间:0~6
        /// </summary>
        public int? FirstDigitTime { get; set; } = 0;



        public string FirstDigitTimeName { get; set; }
        /// <summary>
        /// 持续时间  E、F码停留时间:0~10
        /// </summary>
        public int? ToneE_F_Time { get; set; } = 10;
        public string ToneE_F_TimeName { get; set; }


        /// <summary>
        /// D码分配
        /// </summary>
        public int? DCodeAssignment { get; set; } = 0;
        public string DCodeAssignmentName { get; set; }

        /// <summary>
        /// 系统标志  0：0不复位字，不发送ID 1：0不复位字，发送ID 2：发送复位字，不发送ID 3：发送复位字，发送ID
        /// </summary>
        public int? SystemFlag { get; set; } = 0;
        public string SystemFlagName { get; set; }

        /// <summary>
        /// 允许DTMF按键：开
        /// </summary>
        public bool IsDTMFKeyLock { get; set; }
        public string IsDTMFKeyLockName { get; set; }
        /// <summary>
        /// DTMF系统 Side Tone使能
        /// </summary>
        public bool IsSidetone { get; set; }
        public string IsSidetoneName { get; set; }
        /// <summary>
        /// 按键后自动编码
        /// </summary>
        public bool IsAutomaticCoding { get; set; }
        public string IsAutomaticCodingName { get; set; }
        /// <summary>
        /// DTMF信令：关 DTMF信令_（预留）
        /// </summary>
        public Nullable<int> DTMFsignalling { get; set; }
        public string DTMFsignallingName { get; set; }
        /// <summary>
        /// 集群TOT ID 。最大长度15位，可用数字0-9,* #
        /// </summary>
        public H1_DTMFDialCode PttIdBOT { get; set; }
        public string PttIdBOTStr { get; set; }
        /// <summary>
        /// 集群EOT ID。最大长度15位，可用数字0-9,* # 
        /// </summary>
        public H1_DTMFDialCode PttIdEOT { get; set; }
        public string PttIdEOTStr { get; set; }

        /// <summary>
        /// 分组呼叫编码
        /// </summary>
        public int? GroupCode { get; set; } = 0;
        public string GroupCodeName { get; set; }
        /// <summary>
        /// 转发使能
        /// </summary>
        public int? Transpond { get; set; } = 0;
       
        /// <summary>
        /// 间隔编码 3-15位数字，可使用数字0-9，*#
        /// </summary>
        public int? MiddleCode { get; set; } = 0;
        public string MiddleCodeName { get; set; }
        /// <summary>
        /// 转发延时:0~30s
        /// </summary>
        public int? TranspondTime { get; set; } = 0;
        public string TranspondTimeName { get; set; }
        /// <summary>
        /// DTMF系统 1~4
        /// </summary>
        public H1_DTMFDialCode StunCode { get; set; }
        public string StunCodeStr { get; set; }
        /// <summary>
        /// DTMF系统 1~4
        /// </summary>
        public H1_DTMFDialCode DeadCode { get; set; }
        public string DeadCodeStr { get; set; }


        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 是否是编辑已有数据
        /// </summary>
        public bool IsEdit { get; set; } = false;

    }

    /// <summary>
    /// Dial code stored as bytes with an explicit Length, so Code may hold more bytes than are in
    /// use; Reversed holds the same content in reverse order.
    /// </summary>
    public class H1_DTMFDialCode
    {
        /// <summary>
        /// DTMF系统的编码内容
        /// </summary>
        public byte[] Code { get; set; }
        /// <summary>
        /// DTMF系统的编码内容长度
        /// </summary>
        public byte Length { get; set; }
        /// <summary>
        /// 逆序存储
        /// </summary>
        public byte[] Reversed { get; set; }
    }

}
