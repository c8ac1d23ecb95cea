/*
 * An NR30S settings page built on ClassicPage over NR30S_Setting; it overrides Key and lists in
 * Fields the setting property names, in a fixed order.
 */
using ZentaRo.Model.Spec;
using ZentaRo.Pages.Classic;

namespace ZentaRo.Pages.NR30S
{
    public partial class Setting : ClassicPage<NR30S_Setting>
    {
        /// <summary>
        /// Each NR30S page supplies its own key: this one "SettingData", while Info uses
        /// "ParaInfo".
        /// </summary>
        protected override string Key => "SettingData";

        /// <summary>
        /// The settings NR30SCps reads and writes.
        /// </summary>
        private static readonly string[] Fields =
        [
            "Password_ReadAndWrite", "SquelchLevel", "BatteryMode", "TimeOut", "MICGain",
            "VoicePrompts", "WarnMode", "QTTailMode", "ChannelNum", "DisplaySet", "WxChannel",
            "MenuExit", "ResetTime", "GroupChannel", "VoxLevel", "VoxDelayTime", "PF1_Short",
            "PF1_Long", "PF2_Short", "PF2_Long", "BatterySave", "Beep", "QtDisable",
            "TxToneEnable", "KeyLock", "ChannelLock", "NoiseReduce", "CTDCSEnable", "WeatherWarn",
            "Offline", "PTTAck", "VOXEnable"
        ];
    }
}
