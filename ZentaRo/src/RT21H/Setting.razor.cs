/*
 * Defines the RT21H settings page as a ClassicPage over RB48Plus_Setting, supplying its key and a
 * fixed list of setting names.
 */
using ZentaRo.Model.Spec;
using ZentaRo.Pages.Classic;

namespace ZentaRo.Pages.RT21H
{
    public partial class Setting : ClassicPage<RB48Plus_Setting>
    {
        /// <summary>
        /// The key is a constant, so every instance of this page uses "SettingData".
        /// </summary>
        protected override string Key => "SettingData";

        /// <summary>
        /// The settings RT21HCps reads and writes (it keeps them as RB48Plus_Setting).
        /// </summary>
        private static readonly string[] Fields =
        [
            "Password_ReadAndWrite", "SquelchLevel", "TimeOut", "MICGain", "VoicePrompts",
            "ScanMode", "PriorityChannel", "VoxLevel", "VoxDelayTime", "Sk1_Long", "SK2_Long",
            "SpecCode", "VoxSwitch", "BatterySave", "LowBatteryWarning", "Roger", "SweepFreq",
            "Beep", "QtDisable"
        ];
    }
}
