/*
 * Holds a flat set of APRS options with no logic. They cover beacon timing, power, a position
 * source with fixed latitude and longitude parts, eight unit choices and three numbered smart
 * beaconing groups. Every value is stored and returned as set, with nothing checked or derived.
 */
namespace ZentaRo.Model.Spec
{
    public class H1_AprsParams
    {
        public int? AprsMode { get; set; } = 0;
        public int? BeaconTxMode { get; set; } = 0;
        public bool Ringer { get; set; }
        /// <summary>
        /// A plain default of 250 set at construction; nothing in the class limits the range a
        /// caller may assign.
        /// </summary>
        public int? TxDelay { get; set; } = 250;
        public int? ManualInterval { get; set; } = 0;
        public int? AutoInterval { get; set; } = 5;
        public int? AprsScreenHold { get; set; } = 0;
        public int? AprsPower { get; set; } = 0;
        /// <summary>
        /// This is a plain int with no initializer, so it starts at 0 and can never be null, unlike
        /// the nullable position fields around it.
        /// </summary>
        public int MyPosition_Gps { get; set; }
        /// <summary>
        /// Each coordinate is split across a nullable int and three strings. The strings start null
        /// and are not derived from the int, so code reading a fixed position has to handle null in
        /// each part.
        /// </summary>
        public int? MyPosition_FixedLat { get; set; } = 0;
        public string? MyPosition_FixedLatDD { get; set; }
        public string? MyPosition_FixedLatMM1 { get; set; }
        public string? MyPosition_FixedLatMM2 { get; set; }
        public int? MyPosition_FixedLon { get; set; } = 0;
        public string? MyPosition_FixedLonDD { get; set; }
        public string? MyPosition_FixedLonMM1 { get; set; }
        public string? MyPosition_FixedLonMM2 { get; set; }
        public int MyPosition_Manual { get; set; }
        public int? AprsUnit_Position { get; set; } = 0;
        public int? AprsUnit_Distance { get; set; } = 0;
        public int? AprsUnit_Speed { get; set; } = 0;
        public int? AprsUnit_Altitude { get; set; } = 0;
        public int? AprsUnit_Baro { get; set; } = 0;
        public int? AprsUnit_Temp { get; set; } = 0;
        public int? AprsUnit_Rain { get; set; } = 0;
        public int? AprsUnit_Wind { get; set; } = 0;
        public int? SmartBeaconing_Select { get; set; } = 0;
        /// <summary>
        /// Group 1 uses nullable ints, while groups 2 and 3 use plain ints. All three start from
        /// the same values: 5, 70, 30, 120, 28, 26 and 30. Copying from group 1 into group 2 or 3
        /// therefore needs a null case, for example GetValueOrDefault.
        /// </summary>
        public int? SmartBeaconing1_LowSpeed { get; set; } = 5;
        public int? SmartBeaconing1_HighSpeed { get; set; } = 70;
        public int? SmartBeaconing1_SlowRate { get; set; } = 30;
        public int? SmartBeaconing1_FastRate { get; set; } = 120;
        public int? SmartBeaconing1_TurnAngle { get; set; } = 28;
        public int? SmartBeaconing1_TurnSlope { get; set; } = 26;
        public int? SmartBeaconing1_TurnTime { get; set; } = 30;
        /// <summary>
        /// These plain ints cannot hold null, so a null from group 1 cannot be stored here without
        /// choosing a replacement value.
        /// </summary>
        public int SmartBeaconing2_LowSpeed { get; set; } = 5;
        public int SmartBeaconing2_HighSpeed { get; set; } = 70;
        public int SmartBeaconing2_SlowRate { get; set; } = 30;
        public int SmartBeaconing2_FastRate { get; set; } = 120;
        public int SmartBeaconing2_TurnAngle { get; set; } = 28;
        public int SmartBeaconing2_TurnSlope { get; set; } = 26;
        public int SmartBeaconing2_TurnTime { get; set; } = 30;
        public int SmartBeaconing3_LowSpeed { get; set; } = 5;
        public int SmartBeaconing3_HighSpeed { get; set; } = 70;
        public int SmartBeaconing3_SlowRate { get; set; } = 30;
        public int SmartBeaconing3_FastRate { get; set; } = 120;
        public int SmartBeaconing3_TurnAngle { get; set; } = 28;
        public int SmartBeaconing3_TurnSlope { get; set; } = 26;
        public int SmartBeaconing3_TurnTime { get; set; } = 30;
    }
}
