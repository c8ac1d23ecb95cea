/*
 * Overrides the base class's Key with one fixed text, HA2_AprsParams.
 */
namespace ZentaRo.Pages.HA2
{
    public partial class AprsParams
    {
        protected override string Key => "HA2_AprsParams";
    }
}
