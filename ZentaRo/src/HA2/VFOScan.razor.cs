/*
 * Overrides the base class's Key with one fixed text, HA2_VFOScanData.
 */
namespace ZentaRo.Pages.HA2
{
    public partial class VFOScan
    {
        protected override string Key => "HA2_VFOScanData";
    }
}
