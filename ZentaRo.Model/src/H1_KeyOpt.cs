/*
 * Holds key assignments and dial options. These are a short and a long value per named key, up and
 * down key values, channel switch and dial choices, and per-key flags, with no logic.
 */
namespace ZentaRo.Model.Spec
{
    public class H1_KeyOpt
    {
        /// <summary>
        /// Every key assignment is a nullable int with no initializer, so an unassigned key reads
        /// null, not 0, and readers have to handle null.
        /// </summary>
        public int? TOP_Short { get; set; }
        public int? TOP_Long { get; set; }
        public int? PF1_Short { get; set; }
        public int? PF1_Long { get; set; }
        public int? PF2_Short { get; set; }
        public int? PF2_Long { get; set; }
        public int? P1_Short { get; set; }
        public int? P1_Long { get; set; }
        public int? P2_Short { get; set; }
        public int? P2_Long { get; set; }
        public int? UPKey { get; set; }
        public int? DownKey { get; set; }
        public int? ChannelSwitchType { get; set; }
        public int? DefaultNumericKeySelection { get; set; }
        public int? ChannelSwitchDialType { get; set; }
        public bool IsManualDial { get; set; }
        public bool IsEditManualDial { get; set; }
        public bool IsSpeedDial { get; set; }
        public bool IsEditSpeedDial { get; set; }
        public bool PF1Key { get; set; }
        public bool PF2Key { get; set; }
        public bool PTTKey { get; set; }
        public bool Dial { get; set; }
        /// <summary>
        /// The three long press times start at 2. Every other nullable int in this class starts
        /// null, and every flag starts false.
        /// </summary>
        public int? NumericLongPressTime { get; set; } = 2;
        public int? NumericEmergencyOffLongPressTime { get; set; } = 2;
        public int? NumericOperationModeSwitchLongPressTime { get; set; } = 2;
        public bool TopKey { get; set; }
        public bool P1key { get; set; }
        public bool P2key { get; set; }
        public bool KeypadLock { get; set; }
        public int? KeyLockMode { get; set; }
    }
}
