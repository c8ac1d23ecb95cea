using Microsoft.AspNetCore.Components;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using static CpsHelper.Spec.HA1UVCps;

namespace ZentaRo.Pages.HA1UV
{
    /// <summary>
    /// HA1UV's channels: HA1G's channel sheet over the lists HA1UVCps keeps, whose channel, scan,
    /// alarm and DTMF classes have HA1G's field names. The sheet edits HA1G copies; each edit
    /// stores the channels switched on back as HA1UV_Channel, since HA1UVCps writes every channel
    /// in its list (HA1G's keeps the switched-off rows in its list).
    /// </summary>
    [Route("/HA1UV/Channel")]
    public class Channel : HA1G.Channel
    {
        protected override object StoredChannels => Copy<HA1G_Channel>(HA1UV_Table["HA1UV_ChannelData"] as List<HA1UV_Channel>);

        // HA1UVCps' scan and alarm lists hold only what the radio has (it reads no on/off flag
        // for them), so each is offered.
        protected override object StoredScans => Copy<HA1G_Scan>(HA1UV_Table["HA1UV_ScanData"] as List<HA1UV_Scan>)?.Select(s => { s.ScanStatus = true; return s; }).ToList();
        protected override object StoredEmers => Copy<HA1G_Emer>(HA1UV_Table["HA1UV_EmerData"] as List<HA1UV_Emer>)?.Select(e => { e.AlarmStatus = true; return e; }).ToList();
        protected override object StoredDTMFs => Copy<HA1G_DTMF>((HA1UV_Table["HA1UV_DTMFData"] as HA1UV_DTMFList)?.DTMFSheetList);

        protected override void StoreChannels(List<HA1G_Channel> channels) =>
            HA1UV_Table["HA1UV_ChannelData"] = Copy<HA1UV_Channel>(channels.FindAll(c => c.ChannelStatus));

        // A value left empty (null) keeps the other class's default: some fields are nullable in
        // one class only.
        private static List<TTo>? Copy<TTo>(System.Collections.IEnumerable? from) =>
            from == null ? null : JArray.FromObject(from, JsonSerializer.Create(new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore })).ToObject<List<TTo>>();
    }
}
