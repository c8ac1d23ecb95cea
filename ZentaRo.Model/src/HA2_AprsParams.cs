/*
 * Holds beacon parameters as properties, mostly nullable ints with numeric defaults set by
 * initializers. A new instance therefore has every SmartBeaconing block filled, while the position
 * text parts start null. Null can still be assigned to the nullable members, so readers must not
 * rely on the defaults holding.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_AprsParams
    {
        /// <summary>
        /// AprsMode is a nullable bool starting at false, so it can be true, false or null, unlike
        /// Ringer, which is a plain bool.
        /// </summary>
        public bool? AprsMode { get; set; } = false;
        public int? BeaconTxMode { get; set; } = 0;
        public int? TxDelay { get; set; } = 250;
        public int? ManualInterval { get; set; } = 0;
        public int? AutoInterval { get; set; } = 5;
        public int? AprsScreenHold { get; set; } = 0;
        public bool Ringer { get; set; }
        /// <summary>
        /// Latitude and longitude each have a nullable int starting at 0 and three string parts
        /// with no initializer, so the parts start null and are not derived from the int.
        /// </summary>
        public int? MyPosition_FixedLat { get; set; } = 0;
        /// <summary>
        /// MyPosition_Gps and MyPosition_Manual are non-nullable and start at 0.
        /// </summary>
        public int MyPosition_Gps { get; set; }
        public int MyPosition_Manual { get; set; }
        public string MyPosition_FixedLatDD { get; set; }
        public string MyPosition_FixedLatMM1 { get; set; }
        public string MyPosition_FixedLatMM2 { get; set; }
        public int? MyPosition_FixedLon { get; set; } = 0;
        public string MyPosition_FixedLonDD { get; set; }
        public string MyPosition_FixedLonMM1 { get; set; }
        public string MyPosition_FixedLonMM2 { get; set; }
        public int? AprsUnit_Position { get; set; } = 0;
        public int? AprsUnit_Distance { get; set; } = 0;
        public int? AprsUnit_Speed { get; set; } = 0;
        public int? AprsUnit_Altitude { get; set; } = 0;
        public int? AprsUnit_Baro { get; set; } = 0;
        public int? AprsUnit_Temp { get; set; } = 0;
        public int? AprsUnit_Rain { get; set; } = 0;
        public int? AprsUnit_Wind { get; set; } = 0;
        /// <summary>
        /// The three SmartBeaconing blocks start with identical values, 5, 70, 30, 120, 28, 26 and
        /// 30 in declaration order; each block is separate, so changing one leaves the others as
        /// they were.
        /// </summary>
        public int? SmartBeaconing_Select { get; set; } = 0;
        public int? SmartBeaconing1_LowSpeed { get; set; } = 5;
        public int? SmartBeaconing1_HighSpeed { get; set; } = 70;
        public int? SmartBeaconing1_SlowRate { get; set; } = 30;
        public int? SmartBeaconing1_FastRate { get; set; } = 120;
        public int? SmartBeaconing1_TurnAngle { get; set; } = 28;
        public int? SmartBeaconing1_TurnSlope { get; set; } = 26;
        public int? SmartBeaconing1_TurnTime { get; set; } = 30;
        public int? SmartBeaconing2_LowSpeed { get; set; } = 5;
        public int? SmartBeaconing2_HighSpeed { get; set; } = 70;
        public int? SmartBeaconing2_SlowRate { get; set; } = 30;
        public int? SmartBeaconing2_FastRate { get; set; } = 120;
        public int? SmartBeaconing2_TurnAngle { get; set; } = 28;
        public int? SmartBeaconing2_TurnSlope { get; set; } = 26;
        public int? SmartBeaconing2_TurnTime { get; set; } = 30;
        public int? SmartBeaconing3_LowSpeed { get; set; } = 5;
        public int? SmartBeaconing3_HighSpeed { get; set; } = 70;
        public int? SmartBeaconing3_SlowRate { get; set; } = 30;
        public int? SmartBeaconing3_FastRate { get; set; } = 120;
        public int? SmartBeaconing3_TurnAngle { get; set; } = 28;
        public int? SmartBeaconing3_TurnSlope { get; set; } = 26;
        public int? SmartBeaconing3_TurnTime { get; set; } = 30;
    }

}
