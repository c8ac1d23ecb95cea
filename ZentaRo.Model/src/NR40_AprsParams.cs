using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Position beacon settings: modes, intervals, fixed position, units and three smart beaconing
    /// profiles.
    /// </summary>
    public class NR40_AprsParams
    {
        public int? AprsMode { get; set; } = 0;

        public int? BeaconTxMode { get; set; } = 0;

        /// <summary>
        /// No initializer, so it starts off.
        /// </summary>
        public bool Ringer { get; set; }

        /// <summary>
        /// API 代码 AprsPara.TxDelay  发射延时 API 注释 发射延时
        /// </summary>
        public int? TxDelay { get; set; } = 250;

        /// <summary>
        /// Manual interval defaults to 0 and auto interval defaults to 5.
        /// </summary>
        public int? ManualInterval { get; set; } = 0;

        public int? AutoInterval { get; set; } = 5;

        public int? AprsScreenHold { get; set; } = 0;

        /// <summary>
        /// MyPosition_Gps and MyPosition_Manual are plain ints, so they start at 0.
        /// </summary>
        public int MyPosition_Gps { get; set; }

        public int MyPosition_Manual { get; set; }

        /// <summary>
        /// The fixed latitude is split into a whole value here and text parts for degrees and
        /// minutes below.
        /// </summary>
        public int? MyPosition_FixedLat { get; set; } = 0;

        /// <summary>
        /// 度分 度
        /// </summary>
        public string MyPosition_FixedLatDD { get; set; }

        /// <summary>
        /// 度分 分
        /// </summary>
        public string MyPosition_FixedLatMM1 { get; set; }


        /// <summary>
        ///  度分  秒
        /// </summary>
        public string MyPosition_FixedLatMM2 { get; set; }

        /// <summary>
        /// The fixed longitude is split the same way as the fixed latitude.
        /// </summary>
        public int? MyPosition_FixedLon { get; set; } = 0;

        /// <summary>
        ///  度分  度
        /// </summary>
        public string MyPosition_FixedLonDD { get; set; }


        /// <summary>
        ///  度分  分
        /// </summary>
        public string MyPosition_FixedLonMM1 { get; set; }

        /// <summary>
        /// 度分  秒
        /// </summary>
        public string MyPosition_FixedLonMM2 { get; set; }

        /// <summary>
        /// All unit selections default to 0.
        /// </summary>
        public int? AprsUnit_Position { get; set; } = 0;

        public int? AprsUnit_Distance { get; set; } = 0;

        public int? AprsUnit_Speed { get; set; } = 0;

        public int? AprsUnit_Altitude { get; set; } = 0;

        public int? AprsUnit_Baro { get; set; } = 0;

        public int? AprsUnit_Temp { get; set; } = 0;

        public int? AprsUnit_Rain { get; set; } = 0;

        public int? AprsUnit_Wind { get; set; } = 0;

        /// <summary>
        /// API 代码 AprsPara.MaritimeMode  智能信标设置 智能安置
        /// </summary>
        public int? SmartBeaconing_Select { get; set; } = 0;

        /// <summary>
        /// API 代码 AprsPara1.Slow  智能信标设置 设置智能 - 静止及慢速
        /// </summary>
        public int SmartBeaconing1_LowSpeed { get; set; } = 5;

        /// <summary>
        /// Profile 1 has speed limits of 5 and 70, rates of 30 and 120, and turn values of 28, 26
        /// and 30.
        /// </summary>
        public int SmartBeaconing1_HighSpeed { get; set; } = 70;

        /// <summary>
        /// API 代码 AprsPara1.TimeSlow  智能信标设置 设置智能 - 静止及慢速 慢速间隔
        /// </summary>
        public int SmartBeaconing1_SlowRate { get; set; } = 30;

        /// <summary>
        /// The fast rate default of 120 is above the slow rate default of 30.
        /// </summary>
        public int SmartBeaconing1_FastRate { get; set; } = 120;

        /// <summary>
        /// API 代码 AprsPara1.RevolveFactor  智能信标设置 设置智能 - 静止及慢速 反向偏常角度
        /// </summary>
        public int SmartBeaconing1_TurnAngle { get; set; } = 28;

        /// <summary>
        /// Defaults to 26.
        /// </summary>
        public int SmartBeaconing1_TurnSlope { get; set; } = 26;

        /// <summary>
        /// API 代码  智能信标设置 设置智能 - 静止及慢速 反向偏常制时间
        /// </summary>
        public int SmartBeaconing1_TurnTime { get; set; } = 30;



        /// <summary>
        /// Profile 2 uses the same defaults as profile 1.
        /// </summary>
        public int SmartBeaconing2_LowSpeed { get; set; } = 5;

        public int SmartBeaconing2_HighSpeed { get; set; } = 70;

        public int SmartBeaconing2_SlowRate { get; set; } = 30;

        public int SmartBeaconing2_FastRate { get; set; } = 120;

        public int SmartBeaconing2_TurnAngle { get; set; } = 28;

        public int SmartBeaconing2_TurnSlope { get; set; } = 26;

        public int SmartBeaconing2_TurnTime { get; set; } = 30;



        /// <summary>
        /// Profile 3 uses the same defaults as profile 1.
        /// </summary>
        public int SmartBeaconing3_LowSpeed { get; set; } = 5;

        public int SmartBeaconing3_HighSpeed { get; set; } = 70;

        public int SmartBeaconing3_SlowRate { get; set; } = 30;

        public int SmartBeaconing3_FastRate { get; set; } = 120;

        public int SmartBeaconing3_TurnAngle { get; set; } = 28;

        public int SmartBeaconing3_TurnSlope { get; set; } = 26;

        public int SmartBeaconing3_TurnTime { get; set; } = 30;
    }
}
