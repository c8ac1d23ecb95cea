/*
 * Stores key assignments and keypad timing as plain properties with no logic. Each of the five
 * named buttons has a short-press and a long-press slot; these slots are nullable with no default,
 * so unset slots read as null. The two nullable long-press times default to 20. The mode-switch
 * time is instead a non-nullable decimal that defaults to 2.0m, so it cannot be null.
 */
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    public class NR40_KeyOpt
    {
        /// <summary>
        /// 上顶按钮(按键长短按)
        /// </summary>
        public int? TOP_Short { get; set; }
        /// <summary>
        /// Short and long slots for the same button are separate values; nothing here stops both
        /// from holding the same code.
        /// </summary>
        public int? TOP_Long { get; set; }

        /// <summary>
        /// PF-1按钮(按键长短按)
        /// </summary>
        public int? PF1_Short { get; set; }
        public int? PF1_Long { get; set; }

        /// <summary>
        /// PF-2按钮(按键长短按)
        /// </summary>
        public int? PF2_Short { get; set; }
        public int? PF2_Long { get; set; }

        /// <summary>
        /// P1按钮(按键长短按)
        /// </summary>
        public int? P1_Short { get; set; }
        public int? P1_Long { get; set; }

        /// <summary>
        /// P2按钮(按键长短按)
        /// </summary>
        public int? P2_Short { get; set; }
        public int? P2_Long { get; set; }

        /// <summary>
        /// 上键
        /// </summary>
        public int? UPKey { get; set; }

        /// <summary>
        /// 下键
        /// </summary>
        public int? DownKey { get; set; }


        /// <summary>
        /// 数字快捷键拨快捷值切换方式
        /// </summary>
        public int? ChannelSwitchType { get; set; }

        /// <summary>
        /// 采用数字快捷键选值方式
        /// </summary>
        public int? DefaultNumericKeySelection { get; set; }

        /// <summary>
        /// 拨快捷值方式
        /// </summary>
        public int? ChannelSwitchDialType { get; set; }

        /// <summary>
        /// 数字键长按时间2秒(NumericLongPressTime)
        /// </summary>
        public int? NumericLongPressTime { get; set; } = 20;

        /// <summary>
        /// 数字键长按时间2秒(NumericEmergencyOffLongPressTime)
        /// </summary>
        public int? NumericEmergencyOffLongPressTime { get; set; } = 20;

        /// <summary>
        /// 数字键长按时间2秒(NumericOperationModeSwitchLongPressTime)
        /// </summary>
        public decimal NumericOperationModeSwitchLongPressTime { get; set; } = 2.0m;

        /// <summary>
        /// Manual dial and speed dial each pair an enable flag with an edit flag; all four start
        /// false, and the class keeps no link between a flag and its edit flag.
        /// </summary>
        public bool IsManualDial { get; set; } = false;

        public bool IsEditManualDial { get; set; } = false;

        public bool IsSpeedDial { get; set; } = false;

        public bool IsEditSpeedDial { get; set; } = false;
    }
}
