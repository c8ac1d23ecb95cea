/*
 * Overrides the base class's Key with one fixed text, HA2_FMData.
 */
namespace ZentaRo.Pages.HA2
{
    public partial class FM
    {
        protected override string Key => "HA2_FMData";
    }
}
