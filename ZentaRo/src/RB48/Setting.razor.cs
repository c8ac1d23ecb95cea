using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Pages.Classic;

namespace ZentaRo.Pages.RB48
{
    /// <summary>
    /// The settings of the RB48 line but the Pro (RB648 and RB648A take the routes of RB48 and
    /// RB48A): the fields the model's Cps reads and writes.
    /// </summary>
    public partial class Setting : ClassicPage<RB48Plus_Setting>
    {
        protected override string Key => "RB48Plus_SettingData";

        [Inject] private NavigationManager NavMan { get; set; }

        /// <summary>
        /// The route's first part: the model whose Cps keeps the data.
        /// </summary>
        private string Line => NavMan.ToBaseRelativePath(NavMan.Uri).Split('/')[0];

        private static readonly string[] Plus =
        [
            "Password_ReadAndWrite", "SquelchLevel", "BatteryMode", "TimeOut", "MICGain", "VoicePrompts",
            "WarnMode", "QTTailMode", "ChannelNum", "DisplaySet", "WxChannel", "CallTone", "PriorityChannel",
            "KeyLockMode", "ResetTime", "GroupChannel", "BOT", "EOT", "VoxLevel", "VoxDelayTime", "Sk1_Long",
            "SK2_Long", "ScanMode", "ScanInterval", "BatterySave", "Beep", "Vibration", "ChannelHide", "STE",
            "KeyLock", "Scan", "TalkAround", "CopyChannel", "Roger", "WeatherWarn", "QtDisable",
            "TxToneEnable", "PTTAck", "AIAudio", "ReduceNoise"
        ];

        /// <summary>
        /// The settings RB48Cps, RB48ACps and RB48PlusCps read and write.
        /// </summary>
        private static readonly Dictionary<string, string[]> Fields = new()
        {
            ["RB48"] =
            [
                "Password_ReadAndWrite", "SquelchLevel", "BatteryMode", "TimeOut", "VoicePrompts", "ChannelNum",
                "DisplaySet", "WxChannel", "CallTone", "KeyLockMode", "VoxLevel", "VoxDelayTime", "BatterySave",
                "Beep", "Vibration", "KeyLock", "Scan", "Roger", "WeatherWarn"
            ],
            ["RB48A"] =
            [
                "Password_ReadAndWrite", "SquelchLevel", "BatteryMode", "TimeOut", "MICGain", "VoicePrompts",
                "QTTailMode", "ChannelNum", "WxChannel", "AlarmMode", "KeyLockMode", "VoxSwitch", "VoxLevel",
                "VoxDelayTime", "Sk1_Long", "SK2_Long", "BatterySave", "Beep", "Vibration", "ChannelHide", "Roger",
                "QtDisable", "TxToneEnable", "WeatherWarn", "ReduceNoise"
            ],
            ["RB48Plus"] = Plus,
            ["RB648Plus"] = Plus,
        };
    }
}
