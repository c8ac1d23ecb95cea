using System;

namespace ZentaRo.Model.Spec.RB48Plus
{
    /// <summary>
    /// User-defined channel
    /// </summary>
    public class RB648Plus_Channel
    {
        /// <summary>
        /// Table array serial number (after loading database update)
        /// </summary>
        public int? ChannelSheetIndex {  get; set; }

        /// <summary>
        /// Channel number, kept as a string. Each *Str property is a display form of a typed value
        /// further down, such as BandWidth, ChannelPower or Audio, so the two must be updated
        /// together. A new channel defaults to 462.5 for both receive and transmit, Narrow
        /// bandwidth (1), High power (2), and tone index "0" in both directions. The nullable
        /// values allow a field to be absent, which is different from zero.
        /// </summary>
        public string Index { get; set; }
        /// <summary>
        /// Display string of receiving frequency model: 462.5
        /// </summary>
        public string ReciverFreStr { get; set; }
        /// <summary>
        /// Display string of transmitting frequency model: 462.5
        /// </summary>
        public string LaunchFreStr { get; set; }
        /// <summary>
        /// Display string of bandwidth model: 1
        /// </summary>
        public string BandWidthStr { get; set; }


        /// <summary>
        /// Is bandwidth locked
        /// </summary>
        public bool BandWidthFixed { get; set; }
        /// <summary>
        /// Display string of transmit power model: 2
        /// </summary>
        public string ChannelPowerStr { get; set; }
        /// <summary>
        /// Is the transmitting power locked
        /// </summary>
        public bool PowerFixed { get; set; }


        /// <summary>
        /// Receive CTC/QT/DCS Display
        /// Refer to CTC Description in Parameter Definition
        /// </summary>
        public string ReciverValueIndexStr { get; set; }
        /// <summary>
        /// Send CTC/QT/DCS Display
        /// Refer to CTC Description in Parameter Definition
        /// </summary>
        public string LaunchValueIndexStr { get; set; }
        /// <summary>
        /// Volume value 0-30
        /// </summary>
        public int? Audio { get; set; }
        /// <summary>
        /// Volume string display
        /// </summary>
        public string AudioStr { get; set; }
        /// <summary>
        /// Busy channel lock
        /// </summary>
        public bool BusyLock { get; set; }
        /// <summary>
        /// Busy channel lock display
        /// </summary>
        public string BusyLockStr { get; set; }
        /// <summary>
        /// Can Edit
        /// </summary>
        public bool IsEdit {  get; set; }
        /// <summary>
        /// Receive frequency
        /// </summary>
        public double? ReciverFre { get; set; } = 462.5;
        /// <summary>
        /// Transmit Frequency
        /// </summary>
        public double? LaunchFre { get; set; } = 462.5;
        /// <summary>
        /// Bandwidth {TYPE=ChannelBand}: Wide = 0/Narrow = 1
        /// </summary>
        public int? BandWidth { get; set; } = 1;
        /// <summary>
        /// 0: Low power / 1: Mid power / 2: High power
        /// </summary>
        public int? ChannelPower { get; set; } = 2;
        /// <summary>
        ///  Receive CTC/QT/DCS
        /// </summary>
        public string ReciverValueIndex { get; set; } = "0";
        /// <summary>
        /// Send CTC/QT/DCS
        /// </summary>
        public string LaunchValueIndex { get; set; } = "0";



    }
}
