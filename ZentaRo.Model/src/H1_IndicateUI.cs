/*
 * Holds display, volume and backlight options. Only MaxVolume (8), MinVolume (0), DisplayColor,
 * DisplayMode_ChannelNum and DisplayContact (0) get defaults. The other nullable ints start null,
 * and every flag starts false.
 */
namespace ZentaRo.Model.Spec
{
    public class H1_IndicateUI
    {
        public bool ChargeIndicator { get; set; }
        public int? MaxVolume { get; set; } = 8;
        public int? MinVolume { get; set; } = 0;
        /// <summary>
        /// TipVolume has no initializer, so it reads null until set, even though the two volumes
        /// above start at 8 and 0.
        /// </summary>
        public int? TipVolume { get; set; }
        public int? DisplayColor { get; set; } = 0;
        public int? DisplayMode_ChannelNum { get; set; } = 0;
        public int? DisplayContact { get; set; } = 0;
        public int? Transmit_BacklightDelay { get; set; }
        public int? Receive_BacklightDelay { get; set; }
        public int? LastCallPerson { get; set; }
        public int? DisplayMode { get; set; }
        public bool PromptBox { get; set; }
        public bool DisplayLastCallOnLaunch { get; set; }
        public bool SplitDisplay { get; set; }
        public bool ChannelSwitch_RetainsLastCaller { get; set; }
    }
}
