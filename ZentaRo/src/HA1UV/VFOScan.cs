using System.Collections;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA1UV
{
    /// <summary>
    /// HA1UV's VFO scan: the RB58 VFO scan page over the first of the list HA1UVCps keeps under
    /// HA1UV_VFOScanData.
    /// </summary>
    [Route("/HA1UV/VFOScan")]
    public class VFOScan : RB58.ListVFOScan<HA1UV_VFOScan>
    {
        protected override Hashtable Table => CpsHelper.Spec.HA1UVCps.HA1UV_Table;
        protected override string ScanKey => "HA1UV_VFOScanData";
    }
}
