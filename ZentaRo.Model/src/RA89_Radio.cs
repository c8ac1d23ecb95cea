using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// RA89 FM radio data ("RA89_RadioData" in the MV table): the VFO frequency and the FM
    /// channels, frequencies as raw values (the Radio page converts them to and from MHz).
    /// </summary>
    public class RA89_Radio
    {
        public long VfoFrequency { get; set; }
        public List<long> ChannelFrequencies { get; set; } = new();
        public List<bool> ChannelEnable { get; set; } = new();
    }
}
