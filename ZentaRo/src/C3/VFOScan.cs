using System.Collections;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.C3
{
    /// <summary>
    /// C3's VFO scan: the RB58 VFO scan page over the first of the C3_Scan list C3Cps keeps under
    /// C3_VFOScanData (its start condition and frequencies under C3_Scan's names).
    /// </summary>
    [Route("/C3/VFOScan")]
    public class VFOScan : RB58.ListVFOScan<C3_Scan>
    {
        protected override Hashtable Table => RDTP_RRCP_ReadAndWrite.hashTable;
        protected override string ScanKey => "C3_VFOScanData";
        protected override Dictionary<string, string> Names { get; } = new()
        {
            ["DesignatedTransmissionChannel"] = "SpecifyTransmitChannel",
            ["ScanConditions"] = "ScanStayConditions",
            ["FrequencyStart"] = "StartFre",
            ["FrequencyEnd"] = "EndFre",
        };
    }
}
