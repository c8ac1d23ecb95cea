using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;
using static CpsHelper.Comm.RDTP_RRCP_ReadAndWrite;

namespace ZentaRo.Pages.RB58F;

/// <summary>
/// RB58F's scan: the RB58 page over the one scan RB58FCps keeps (a list of one RB58_Scan) in the
/// RDTP table, with its channels (a list, each channel in use).
/// </summary>
[Route("/RB58F/Scan")]
public class Scan : RB58.Scan
{
    protected override List<RB58_Channel> UsableChannels => hashTable["RB58_ChannelData"] as List<RB58_Channel> ?? new();
    protected override RB58_Scan StoredScan => (hashTable["RB58_ScanData"] as List<RB58_Scan>)?.FirstOrDefault();
    protected override void StoreScan(RB58_Scan model) => hashTable["RB58_ScanData"] = new List<RB58_Scan> { model };
}
