/*
 * Reuses the generic classic page for RT97_Setting, overriding only its key with "SettingData",
 * and keeps a static array naming seven setting fields, from RelayTailDelay to the two embedded
 * texts.
 */
using ZentaRo.Model.Spec;
using ZentaRo.Pages.Classic;

namespace ZentaRo.Pages.RT97
{
    public partial class Setting : ClassicPage<RT97_Setting>
    {
        protected override string Key => "SettingData";

        /// <summary>
        /// The settings RT97Cps reads and writes.
        /// </summary>
        private static readonly string[] Fields =
        [
            "RelayTailDelay", "SquelchLevel", "KeyLock", "TransitFunction", "TailToneEliminate",
            "EmbeddedText_1", "EmbeddedText_2"
        ];
    }
}
