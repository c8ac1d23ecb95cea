/*
 * Overrides the base class's Key with one fixed text, HA2_AnaAprs.
 */
namespace ZentaRo.Pages.HA2
{
    public partial class AprsSimulate
    {
        protected override string Key => "HA2_AnaAprs";
    }
}
