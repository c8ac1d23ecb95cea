/*
 * Sets up the RB26H settings page as a ClassicPage over RB26H_Setting. It gives the base the
 * SettingData key and a fixed list of setting field names.
 */
using ZentaRo.Model.Spec;
using ZentaRo.Pages.Classic;

namespace ZentaRo.Pages.RB26H
{
    public partial class Setting : ClassicPage<RB26H_Setting>
    {
        /// <summary>
        /// The base page gets this string as its Key, which is separate from the class and model
        /// names.
        /// </summary>
        protected override string Key => "SettingData";

        /// <summary>
        /// The settings RB26HCps and RB626HCps read and write.
        /// </summary>
        private static readonly string[] Fields =
        [
            "Password_ReadAndWrite", "SquelchLevel", "BatteryMode", "TimeOut", "MICGain",
            "VoicePrompts", "WarnMode", "QTTailMode", "ChannelNum", "WxChannel", "VoxLevel",
            "VoxDelayTime", "Sk1_Long", "SK2_Long", "BatterySave", "Beep", "STE", "QtDisable",
            "TxToneEnable", "RemoveCTDCS", "Roger", "WeatherWarn"
        ];
    }
}
