/*
 * Holds the settings of one channel as plain data, with no methods. Most numeric or boolean
 * settings have a string twin ending in Str, next to the value it names. New objects start with
 * set defaults, such as squelch mode 3, bandwidth 1, power 2 and both frequencies at 462.5. The
 * class does not link any value to its Str twin.
 */
using ZentaRo.Model.VM;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class SYVENEX_Channel
    {
        /// <summary>
        /// Index is a public field, while every other member is an auto-property.
        /// </summary>
        public int Index;
        /// <summary>
        /// These nullable defaults are assigned at construction, so a new channel starts with them
        /// rather than null.
        /// </summary>
        public int? ReceiveSquelchMode { get; set; } = 3;
        public int? BandWidth { get; set; } = 1;
        /// <summary>
        /// 低功率或高功率
        /// </summary>
        public int? ChannelPower { get; set; } = 2;
        /// <summary>
        /// FixedBandWidth and FixedPower default to 0, alongside the separate bool members
        /// BandWidthFixed and PowerFixed further down.
        /// </summary>
        public int? TailElimination { get; set; } = 1;
        public int? FixedBandWidth { get; set; } = 0;
        public int? FixedPower { get; set; } = 0;
        /// <summary>
        /// 禁止/允许-发射
        /// </summary>
        public int? LaunchPermissions { get; set; } = 0;
        /// <summary>
        /// 发射时长 0关闭  30-990秒
        /// </summary>
        public int? LaunchTime { get; set; } = 36;

        /// <summary>
        /// ReciverFre and LaunchFre share the default 462.5, so a new channel receives and
        /// transmits on the same frequency.
        /// </summary>
        public decimal? ReciverFre { get; set; } = 462.5M;

        public decimal? LaunchFre { get; set; } = 462.5M;

        public bool Status { get; set; }

        /// <summary>
        /// The bools Reversal and OffLine sit beside the 0/1 OffLineOrReversal code, and the class
        /// itself does not keep them in step.
        /// </summary>
        public bool Reversal { get; set; }

        public string ReversalStr { get; set; }

        public bool OffLine { get; set; }

        public string OffLineStr { get; set; }

        /// <summary>
        /// 0反转  1频偏
        /// </summary>
        public int? OffLineOrReversal { get; set; } = 0;
        public string OffLineOrReversalStr { get; set; }

        public bool Companding { get; set; }

        public string CompandingStr { get; set; }

        public bool Scramble { get; set; }

        public string ScrambleStr { get; set; }

        /// <summary>
        /// 接收类型 QT,DTMF
        /// </summary>
        public int? ReciverTypeCode { get; set; } = 0;
        public string ReciverTypeCodeStr { get; set; }

        /// <summary>
        /// QT转换 DTMF数字
        /// </summary>
        public int? ReciverValueType { get; set; } = 0;
        public string ReciverValueTypeStr { get; set; }

        /// <summary>
        /// 对应数值
        /// </summary>
        public string ReciverValueIndex { get; set; } = "0";
        /// <summary>
        /// ReciverValueIndex is a string defaulting to "0", unlike the int type codes beside it.
        /// </summary>
        public string ReciverValueIndexStr { get; set; }

        /// <summary>
        /// ReciverHighValue and ReciverLowValue are strings with no initializer, so they start as
        /// null.
        /// </summary>
        public string ReciverHighValue { get; set; }
        public string ReciverLowValue { get; set; }

        /// <summary>
        /// 发射类型 QT,DTMF
        /// </summary>
        public int? LaunchTypeCode { get; set; } = 0;
        public string LaunchTypeStr { get; set; }
        /// <summary>
        /// QT转换 DTMF数字
        /// </summary>
        public int? LaunchValueType { get; set; } = 0;
        /// <summary>
        /// 对应数值
        /// </summary>
        public string LaunchValueIndex { get; set; } = "0";
        public string LaunchValueIndexStr { get; set; }

        /// <summary>
        /// LaunchHighValue and LaunchLowValue start as null, like their receive counterparts.
        /// </summary>
        public string LaunchHighValue { get; set; }
        public string LaunchLowValue { get; set; }
        /// <summary>
        /// 0QT 1DTMF
        /// </summary>
        public int? ValueType { get; set; } = 0;
        public string ValueTypeStr { get; set; }

        /// <summary>
        /// IsEdit starts false for every new channel.
        /// </summary>
        public bool IsEdit { get; set; } = false;

        /// <summary>
        /// TailEliminationList has no initializer and is null until it is assigned.
        /// </summary>
        public List<ComBoboxType> TailEliminationList { get; set; }

        /// <summary>
        /// ChNumStr and ChNum sit beside the Index field as separate members that the class does
        /// not link.
        /// </summary>
        public string ChNumStr { get; set; }
        public int ChNum { get; set; }
        public string ReciverFreStr { get; set; }
        public string LaunchFreStr { get; set; }
        public string ReceiveSquelchModeStr { get; set; }
        public string BandWidthStr { get; set; }
        public bool BandWidthFixed { get; set; }
        public string ChannelPowerStr { get; set; }
        public bool PowerFixed { get; set; }
        public string TailEliminationStr { get; set; }
        public string FixedBandWidthStr { get; set; }
        public string FixedPowerStr { get; set; }
        public string LaunchPermissionsStr { get; set; }
        public string LaunchTimeStr { get; set; }
        /// <summary>
        /// 启用扫描
        /// </summary>
        public bool ScanAdd { get; set; }
        public string ScanAddStr { get; set; }
        /// <summary>
        /// 忙闭锁
        /// </summary>
        public bool BusyLock { get; set; }
        public string BusyLockStr { get; set; }
        /// <summary>
        /// 信令解码
        /// </summary>
        public bool Signal { get; set; }
        public string SignalStr { get; set; }
    }
}
