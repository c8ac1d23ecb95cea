/*
 * Holds one RT97 channel row: receive and transmit frequencies as nullable doubles, bandwidth and
 * power as nullable ints, and tone indexes as strings. Each value has a companion Str string,
 * alongside a sheet index, status, channel number and IsEdit flag. No property has an initializer.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Common;
using System;

namespace ZentaRo.Model.Spec
{
    public class RT97_Channel
    {
        public int? ChannelSheetIndex { get; set; }
        public string Index { get; set; }
        public bool Status { get; set; }
        public int? ChNum { get; set; }
        public double? ReciverFre { get; set; }
        public string ReciverFreStr { get; set; }
        public double? LaunchFre { get; set; }
        public string LaunchFreStr { get; set; }
        public int? BandWidth { get; set; }
        public string BandWidthStr { get; set; }
        public int? ChannelPower { get; set; }
        public string ChannelPowerStr { get; set; }
        public string ReciverValueIndex { get; set; }
        public string ReciverValueIndexStr { get; set; }
        public string LaunchValueIndex { get; set; }
        public string LaunchValueIndexStr { get; set; }
        public bool IsEdit { get; set; }
    }
}
