/*
 * Holds one RT97P channel row: frequencies as nullable doubles and settings as nullable ints, each
 * with a companion Str string. It also has receive and transmit colors, a channel type, an FM mode
 * and a sheet index. Unlike RT97_Channel, its tone indexes are ints rather than strings.
 */
using ZentaRo.Model.Attribute;
using System;

namespace ZentaRo.Model.Spec
{
    public class RT97P_Channel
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
        public int? ReciverValueIndex { get; set; }
        public string ReciverValueIndexStr { get; set; }
        public int? LaunchValueIndex { get; set; }
        public string LaunchValueIndexStr { get; set; }
        public int? RxColor { get; set; }
        public string RxColorStr { get; set; }
        public int? TxColor { get; set; }
        public string TxColorStr { get; set; }
        /// <summary>
        /// UnknowBytes starts as a two-byte array, so it is non-null on a new instance.
        /// </summary>
        public byte[] UnknowBytes { get; set; } = new byte[2];
        public int FMMode { get; set; }
        public int? CHType { get; set; }
        public string CHTypeStr { get; set; }
        public bool IsEdit { get; set; }
    }
}
