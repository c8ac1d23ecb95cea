using System.Collections;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA1G
{
    /// <summary>
    /// HA1G's VFO scan: the RB58 VFO scan page over the first of the list HA1GCps keeps under
    /// HA1G_VFOScanData.
    /// </summary>
    [Route("/HA1G/VFOScan")]
    public class VFOScan : RB58.ListVFOScan<HA1G_VFOScan>
    {
        protected override Hashtable Table => CpsHelper.Spec.HA1GCps.HA1G_Table;
        protected override string ScanKey => "HA1G_VFOScanData";
    }
}
