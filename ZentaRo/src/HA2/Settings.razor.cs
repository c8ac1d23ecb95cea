/*
 * Overrides the base class's Key with one fixed text, HA2_SettingsData.
 */
namespace ZentaRo.Pages.HA2
{
    public partial class Settings
    {
        protected override string Key => "HA2_SettingsData";
    }
}
