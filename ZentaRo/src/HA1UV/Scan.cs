using System.Collections;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA1UV
{
    /// <summary>
    /// HA1UV's scan: the RB58 scan page over the first scan of the list HA1UVCps keeps under
    /// HA1UV_ScanData, with the channels in use past the first three (by channel number, as the
    /// Cps writes them).
    /// </summary>
    [Route("/HA1UV/Scan")]
    public class Scan : RB58.ListScan<HA1UV_Scan>
    {
        protected override Hashtable Table => CpsHelper.Spec.HA1UVCps.HA1UV_Table;
        protected override string ScanKey => "HA1UV_ScanData";
        protected override List<RB58_Channel> UsableChannels =>
            (Table["HA1UV_ChannelData"] as List<HA1UV_Channel>)?.FindAll(x => x.ChannelStatus && x.ChannelSheetIndex >= 3).ConvertAll(x => new RB58_Channel { ChannelSheetIndex = x.ChNum ?? 0, ChannelSheetName = x.ChannelSheetName }) ?? new();
    }
}
