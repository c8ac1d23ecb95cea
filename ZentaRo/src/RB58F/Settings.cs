using System.Collections;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.RB58F;

/// <summary>
/// RB58F's settings: the RB58 page over the same settings class, which RB58FCps keeps in the RDTP
/// table under RB58_SettingData, with its channels (a list, each channel in use).
/// </summary>
[Route("/RB58F/Settings")]
public class Settings : RB58.Settings
{
    protected override Hashtable Table => CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable;
    protected override string SettingsKey => "RB58_SettingData";
    protected override List<RB58_Channel> UsableChannels => Table["RB58_ChannelData"] as List<RB58_Channel> ?? new();
}
