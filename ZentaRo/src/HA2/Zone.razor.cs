/*
 * Overrides the base class's Key with one fixed text, HA2_ZoneData.
 */
namespace ZentaRo.Pages.HA2
{
    public partial class Zone
    {
        protected override string Key => "HA2_ZoneData";
    }
}
