using System.Collections;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA1G
{
    /// <summary>
    /// HA1G's scan: the RB58 scan page over the first scan of the list HA1GCps keeps under
    /// HA1G_ScanData, with the channels in use past the first three (by channel number, as the
    /// Cps writes them).
    /// </summary>
    [Route("/HA1G/Scan")]
    public class Scan : RB58.ListScan<HA1G_Scan>
    {
        protected override Hashtable Table => CpsHelper.Spec.HA1GCps.HA1G_Table;
        protected override string ScanKey => "HA1G_ScanData";
        protected override List<RB58_Channel> UsableChannels =>
            (Table["HA1G_ChannelData"] as List<HA1G_Channel>)?.FindAll(x => x.ChannelStatus && x.ChannelSheetIndex >= 3).ConvertAll(x => new RB58_Channel { ChannelSheetIndex = x.ChNum ?? 0, ChannelSheetName = x.ChannelSheetName }) ?? new();
    }
}
