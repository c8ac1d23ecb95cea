using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;
using static CpsHelper.Comm.RDTP_RRCP_ReadAndWrite;

namespace ZentaRo.Pages.RB58F;

/// <summary>
/// RB58F's alarm: the RB58 page over the one alarm RB58FCps keeps (a list of one RB58_Emer) in
/// the RDTP table, with its channels (a list, each channel in use).
/// </summary>
[Route("/RB58F/Alarm")]
public class Alarm : RB58.Emer
{
    protected override List<RB58_Channel> UsableChannels => hashTable["RB58_ChannelData"] as List<RB58_Channel> ?? new();
    protected override RB58_Emer? StoredEmer => (hashTable["RB58_EmerData"] as List<RB58_Emer>)?.FirstOrDefault();
    protected override void StoreEmer(RB58_Emer model) => hashTable["RB58_EmerData"] = new List<RB58_Emer> { model };
}
