using Microsoft.AspNetCore.Components;

namespace ZentaRo.Pages.C3
{
    /// <summary>
    /// C3's VFO channels: the channel page over the list of C3_Channel that C3Cps keeps under
    /// C3_VFOChannelData (read, written and saved as the channels are).
    /// </summary>
    [Route("/C3/VFOChannel")]
    public class VFOChannel : Channel
    {
        protected override string ChannelKey => "C3_VFOChannelData";
    }
}
