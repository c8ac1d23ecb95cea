/*
 * Overrides the base class's Key with one fixed text, HA2_ParaData.
 */
namespace ZentaRo.Pages.HA2
{
    public partial class Info
    {
        protected override string Key => "HA2_ParaData";
    }
}
