using System.Collections;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA2
{
    public partial class Emer
    {
        protected override string Key => "HA2_EmerData";

        /// <summary>
        /// The option lists of the HA1G sheet of the same fields.
        /// </summary>
        protected override Dictionary<string, IList> Options { get; } = new()
        {
            ["AlarmType"] = HA1G_Array.AlarmTypeArray,
            ["AlarmMode"] = HA1G_Array.AlarmModeArray,
            ["AlarmToneMode"] = HA1G_Array.AlarmToneModeArray,
            ["AlarmCycle"] = HA1G_Array.AlarmCycleArray,
        };
    }
}
