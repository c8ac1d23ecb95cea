using System.Collections;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.C3
{
    /// <summary>
    /// C3's scan: the RB58 scan page over the scan C3Cps keeps under C3_ScanData (it reads and
    /// writes one), with the channels read (by channel number, as the Cps writes them).
    /// </summary>
    [Route("/C3/Scan")]
    public class Scan : RB58.ListScan<C3_Scan>
    {
        protected override Hashtable Table => RDTP_RRCP_ReadAndWrite.hashTable;
        protected override string ScanKey => "C3_ScanData";
        protected override List<RB58_Channel> UsableChannels =>
            (Table["C3_ChannelData"] as List<C3_Channel>)?.FindAll(x => x.ChannelStatus).ConvertAll(x => new RB58_Channel { ChannelSheetIndex = x.ChNum, ChannelSheetName = x.ChannelSheetName }) ?? new();
    }
}
