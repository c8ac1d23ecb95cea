/*
 * Holds tuner calibration values as plain integer properties with no logic, in three regions:
 * common settings, a 136+ group and a 400+ group. The common region covers output power, fifteen
 * numbered power entries, narrow and wide values for MIC, tx, CTC and CDC, VOX, tone gains,
 * voltage and level. Each entry in the other two regions comes as a set of four, NarrowOn, WideOn,
 * NarrowOff and WideOff, sharing the number in the property name.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    //Tuner Frame
    public class RA88_TunerModel
    {
        // 公共
        #region
        public int Power_Emission { get; set; }
        //Output Power Adjust
        public int Power_Frequency { get; set; }
        /// <summary>
        /// Every property here is a non-nullable int, so a value that was never set reads as 0
        /// rather than as missing.
        /// </summary>
        public int Power_Power { get; set; }
        public int Power_PWM { get; set; }
        /// <summary>
        /// Power_Power1 through Power_Power15 are fifteen separate properties, not an array, so
        /// code that walks them must name each one or reach them by name through reflection.
        /// </summary>
        public int Power_Power1 { get; set; }
        public int Power_Power2 { get; set; }
        public int Power_Power3 { get; set; }
        public int Power_Power4 { get; set; }
        public int Power_Power5 { get; set; }
        public int Power_Power6 { get; set; }
        public int Power_Power7 { get; set; }
        public int Power_Power8 { get; set; }
        public int Power_Power9 { get; set; }
        public int Power_Power10 { get; set; }
        public int Power_Power11 { get; set; }
        public int Power_Power12 { get; set; }
        public int Power_Power13 { get; set; }
        public int Power_Power14 { get; set; }
        public int Power_Power15 { get; set; }
        /// <summary>
        /// Frequency_BandWidth is a single integer; the narrow and wide sets below each keep their
        /// own MIC, tx, CTC and CDC values.
        /// </summary>
        public int Frequency_BandWidth { get; set; }
        public int Frequency_Narrow_MIC { get; set; }
        public int Frequency_Narrow_tx { get; set; }
        public int Frequency_Narrow_CTC { get; set; }
        public int Frequency_Narrow_CDC { get; set; }
        public int Frequency_Wide_MIC { get; set; }
        public int Frequency_Wide_tx { get; set; }
        public int Frequency_Wide_CTC { get; set; }
        public int Frequency_Wide_CDC { get; set; }
        public int VOX_Threshold { get; set; }
        public int Tone_RxGain1 { get; set; }
        public int Tone_RxGain2 { get; set; }
        public int Tone_DACGain { get; set; }
        public int Tone_ToneGain { get; set; }
        public int Tone_Reg { get; set; }
        public int Voltage { get; set; }
        public int Level { get; set; }
        #endregion

        // 136+
        #region
        public int NarrowOn_V1_161650000 { get; set; }
        /// <summary>
        /// The 136+ region holds three numbers, each with the same four properties, twelve in all.
        /// </summary>
        public int WideOn_V1_161650000 { get; set; }
        public int NarrowOff_V1_161650000 { get; set; }
        public int WideOff_V1_161650000 { get; set; }
        /// <summary>
        /// Adding a number to either region means adding all four of its NarrowOn, WideOn,
        /// NarrowOff and WideOff properties.
        /// </summary>
        public int NarrowOn_V1_162450000 { get; set; }
        public int WideOn_V1_162450000 { get; set; }
        public int NarrowOff_V1_162450000 { get; set; }
        public int WideOff_V1_162450000 { get; set; }
        public int NarrowOn_V1_162550000 { get; set; }
        public int WideOn_V1_162550000 { get; set; }
        public int NarrowOff_V1_162550000 { get; set; }
        public int WideOff_V1_162550000 { get; set; }
        #endregion

        // 400+
        #region

        public int NarrowOn_U1_462562500 { get; set; }
        /// <summary>
        /// The 400+ region holds six numbers with four properties each, twenty-four in all.
        /// </summary>
        public int WideOn_U1_462562500 { get; set; }
        public int NarrowOff_U1_462562500 { get; set; }
        public int WideOff_U1_462562500 { get; set; }
        public int NarrowOn_U1_462650000 { get; set; }
        public int WideOn_U1_462650000 { get; set; }
        public int NarrowOff_U1_462650000 { get; set; }
        public int WideOff_U1_462650000 { get; set; }
        public int NarrowOn_U1_467562500 { get; set; }
        public int WideOn_U1_467562500 { get; set; }
        public int NarrowOff_U1_467562500 { get; set; }
        public int WideOff_U1_467562500 { get; set; }
        public int NarrowOn_U1_467712500 { get; set; }
        public int WideOn_U1_467712500 { get; set; }
        public int NarrowOff_U1_467712500 { get; set; }
        public int WideOff_U1_467712500 { get; set; }
        /// <summary>
        /// These last two numbers come after the 467 entries, so the names are not in ascending
        /// order.
        /// </summary>
        public int NarrowOn_U1_462700000 { get; set; }
        public int WideOn_U1_462700000 { get; set; }
        public int NarrowOff_U1_462700000 { get; set; }
        public int WideOff_U1_462700000 { get; set; }
        public int NarrowOn_U1_462725000 { get; set; }
        public int WideOn_U1_462725000 { get; set; }
        public int NarrowOff_U1_462725000 { get; set; }
        public int WideOff_U1_462725000 { get; set; }
        #endregion
    }
}
