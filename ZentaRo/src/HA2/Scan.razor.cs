/*
 * Overrides the base class's Key with one fixed text, HA2_ScanData.
 */
namespace ZentaRo.Pages.HA2
{
    public partial class Scan
    {
        protected override string Key => "HA2_ScanData";
    }
}
