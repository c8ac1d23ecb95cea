/*
 * Holds RM15 tuning values as plain settable properties with no byte-position attributes, across
 * three bands named V1, V2 and U1. Each band has fifteen numbered power levels, a decimal default
 * frequency, and narrow and wide MIC, tx, CTC and CDC values. Groups of four on and off values
 * cover nine V1 frequency suffixes, one V2 suffix and eight U1 suffixes. Every int starts at 0,
 * and nothing here limits any value's range or ties one value to another.
 */
namespace ZentaRo.Model.Spec.RM15
{
    /// <summary>
    /// Device-level radio configuration for RM15
    /// </summary>
    public class RM15_TunerModel
    {
        /// <summary>
        /// Power_Emission has no band in its name, unlike the forty-five numbered levels that
        /// follow it.
        /// </summary>
        public int Power_Emission { get; set; }
        /// <summary>
        /// Levels are numbered from 1 and kept as fifteen separate properties per band, with no
        /// array, so code that walks them has to name each one or build the property name from the
        /// band and number.
        /// </summary>
        public int Power_V1_Power1 { get; set; }
        public int Power_V1_Power2 { get; set; }
        public int Power_V1_Power3 { get; set; }
        public int Power_V1_Power4 { get; set; }
        public int Power_V1_Power5 { get; set; }
        public int Power_V1_Power6 { get; set; }
        public int Power_V1_Power7 { get; set; }
        public int Power_V1_Power8 { get; set; }
        public int Power_V1_Power9 { get; set; }
        public int Power_V1_Power10 { get; set; }
        public int Power_V1_Power11 { get; set; }
        public int Power_V1_Power12 { get; set; }
        public int Power_V1_Power13 { get; set; }
        public int Power_V1_Power14 { get; set; }
        public int Power_V1_Power15 { get; set; }

        public int Power_V2_Power1 { get; set; }
        public int Power_V2_Power2 { get; set; }
        public int Power_V2_Power3 { get; set; }
        public int Power_V2_Power4 { get; set; }
        public int Power_V2_Power5 { get; set; }
        public int Power_V2_Power6 { get; set; }
        public int Power_V2_Power7 { get; set; }
        public int Power_V2_Power8 { get; set; }
        public int Power_V2_Power9 { get; set; }
        public int Power_V2_Power10 { get; set; }
        public int Power_V2_Power11 { get; set; }
        public int Power_V2_Power12 { get; set; }
        public int Power_V2_Power13 { get; set; }
        public int Power_V2_Power14 { get; set; }
        public int Power_V2_Power15 { get; set; }


        /// <summary>
        /// U1 has fifteen levels here against ten in the RB58 model, so U1 power values cannot be
        /// copied between the two models one to one.
        /// </summary>
        public int Power_U1_Power1 { get; set; }
        public int Power_U1_Power2 { get; set; }
        public int Power_U1_Power3 { get; set; }
        public int Power_U1_Power4 { get; set; }
        public int Power_U1_Power5 { get; set; }
        public int Power_U1_Power6 { get; set; }
        public int Power_U1_Power7 { get; set; }
        public int Power_U1_Power8 { get; set; }
        public int Power_U1_Power9 { get; set; }
        public int Power_U1_Power10 { get; set; }
        public int Power_U1_Power11 { get; set; }
        public int Power_U1_Power12 { get; set; }
        public int Power_U1_Power13 { get; set; }
        public int Power_U1_Power14 { get; set; }
        public int Power_U1_Power15 { get; set; }
        /// <summary>
        /// Frequency_BandWidth starts at 0. The band frequencies below are decimals with M-suffix
        /// defaults, so 144.5625, 222.5625 and 440.5625 are stored exactly rather than as binary
        /// approximations.
        /// </summary>
        public int Frequency_BandWidth { get; set; }
        /// <summary>
        /// V1 frequency domain setting
        /// </summary>
        public decimal V1_Frequency { get; set; } = 144.5625M;
        /// <summary>
        /// V2 frequency domain setting
        /// </summary>
        public decimal V2_Frequency { get; set; } = 222.5625M;
        /// <summary>
        /// U1 frequency domain setting
        /// </summary>
        public decimal U1_Frequency { get; set; } = 440.5625M;
        /// <summary>
        /// Each band has eight values, narrow then wide, and each half runs MIC, tx, CTC, CDC; V2
        /// and U1 repeat this layout, for twenty-four properties in all. In RB58 the tx values have
        /// two-byte positions, but here every one is a plain int with no size attached.
        /// </summary>
        public int V1_Narrow_MIC { get; set; }
        public int V1_Narrow_tx { get; set; }
        public int V1_Narrow_CTC { get; set; }
        public int V1_Narrow_CDC { get; set; }
        public int V1_Wide_MIC { get; set; }
        public int V1_Wide_tx { get; set; }
        public int V1_Wide_CTC { get; set; }
        public int V1_Wide_CDC { get; set; }
        public int V2_Narrow_MIC { get; set; }
        public int V2_Narrow_tx { get; set; }
        public int V2_Narrow_CTC { get; set; }
        public int V2_Narrow_CDC { get; set; }
        public int V2_Wide_MIC { get; set; }
        public int V2_Wide_tx { get; set; }
        public int V2_Wide_CTC { get; set; }
        public int V2_Wide_CDC { get; set; }
        public int U1_Narrow_MIC { get; set; }
        public int U1_Narrow_tx { get; set; }
        public int U1_Narrow_CTC { get; set; }
        public int U1_Narrow_CDC { get; set; }
        public int U1_Wide_MIC { get; set; }
        public int U1_Wide_tx { get; set; }
        public int U1_Wide_CTC { get; set; }
        public int U1_Wide_CDC { get; set; }
        /// <summary>
        /// VOX_Threshold, the five Tone values, Voltage and Level carry no band in their names and
        /// occur once each.
        /// </summary>
        public int VOX_Threshold { get; set; }
        public int Tone_RxGain1 { get; set; }
        public int Tone_RxGain2 { get; set; }
        public int Tone_DACGain { get; set; }
        public int Tone_ToneGain { get; set; }
        public int Tone_Reg { get; set; }
        public int Voltage { get; set; }
        public int Level { get; set; }

        /// <summary>
        /// Each frequency suffix has four values in the order NarrowOn, WideOn, NarrowOff, WideOff.
        /// The V1 suffixes rise from 136000000 in steps of 5000000 to 171000000, then step 3000000
        /// to 174000000, giving nine groups. None of these suffixes match the RB58 ones, such as
        /// 136812500, so names cannot be shared across the two models.
        /// </summary>
        public int NarrowOn_V1_136000000 { get; set; }
        public int WideOn_V1_136000000 { get; set; }
        public int NarrowOff_V1_136000000 { get; set; }
        public int WideOff_V1_136000000 { get; set; }
        public int NarrowOn_V1_141000000 { get; set; }
        public int WideOn_V1_141000000 { get; set; }
        public int NarrowOff_V1_141000000 { get; set; }
        public int WideOff_V1_141000000 { get; set; }
        public int NarrowOn_V1_146000000 { get; set; }
        public int WideOn_V1_146000000 { get; set; }
        public int NarrowOff_V1_146000000 { get; set; }
        public int WideOff_V1_146000000 { get; set; }
        public int NarrowOn_V1_151000000 { get; set; }
        public int WideOn_V1_151000000 { get; set; }
        public int NarrowOff_V1_151000000 { get; set; }
        public int WideOff_V1_151000000 { get; set; }
        public int NarrowOn_V1_156000000 { get; set; }
        public int WideOn_V1_156000000 { get; set; }
        public int NarrowOff_V1_156000000 { get; set; }
        public int WideOff_V1_156000000 { get; set; }
        public int NarrowOn_V1_161000000 { get; set; }
        public int WideOn_V1_161000000 { get; set; }
        public int NarrowOff_V1_161000000 { get; set; }
        public int WideOff_V1_161000000 { get; set; }
        public int NarrowOn_V1_166000000 { get; set; }
        public int WideOn_V1_166000000 { get; set; }
        public int NarrowOff_V1_166000000 { get; set; }
        public int WideOff_V1_166000000 { get; set; }
        public int NarrowOn_V1_171000000 { get; set; }
        public int WideOn_V1_171000000 { get; set; }
        public int NarrowOff_V1_171000000 { get; set; }
        public int WideOff_V1_171000000 { get; set; }
        public int NarrowOn_V1_174000000 { get; set; }
        public int WideOn_V1_174000000 { get; set; }
        public int NarrowOff_V1_174000000 { get; set; }
        public int WideOff_V1_174000000 { get; set; }
        /// <summary>
        /// V2 has a single four-value group, against nine for V1 and eight for U1.
        /// </summary>
        public int NarrowOn_V2_223500000 { get; set; }
        public int WideOn_V2_223500000 { get; set; }
        public int NarrowOff_V2_223500000 { get; set; }
        public int WideOff_V2_223500000 { get; set; }
        /// <summary>
        /// U1 suffixes climb from 400000000 to 470000000 in steps of 10000000, giving eight groups,
        /// or thirty-two properties.
        /// </summary>
        public int NarrowOn_U1_400000000 { get; set; }
        public int WideOn_U1_400000000 { get; set; }
        public int NarrowOff_U1_400000000 { get; set; }
        public int WideOff_U1_400000000 { get; set; }
        public int NarrowOn_U1_410000000 { get; set; }
        public int WideOn_U1_410000000 { get; set; }
        public int NarrowOff_U1_410000000 { get; set; }
        public int WideOff_U1_410000000 { get; set; }
        public int NarrowOn_U1_420000000 { get; set; }
        public int WideOn_U1_420000000 { get; set; }
        public int NarrowOff_U1_420000000 { get; set; }
        public int WideOff_U1_420000000 { get; set; }
        public int NarrowOn_U1_430000000 { get; set; }
        public int WideOn_U1_430000000 { get; set; }
        public int NarrowOff_U1_430000000 { get; set; }
        public int WideOff_U1_430000000 { get; set; }
        public int NarrowOn_U1_440000000 { get; set; }
        public int WideOn_U1_440000000 { get; set; }
        public int NarrowOff_U1_440000000 { get; set; }
        public int WideOff_U1_440000000 { get; set; }
        public int NarrowOn_U1_450000000 { get; set; }
        public int WideOn_U1_450000000 { get; set; }
        public int NarrowOff_U1_450000000 { get; set; }
        public int WideOff_U1_450000000 { get; set; }
        public int NarrowOn_U1_460000000 { get; set; }
        public int WideOn_U1_460000000 { get; set; }
        public int NarrowOff_U1_460000000 { get; set; }
        public int WideOff_U1_460000000 { get; set; }
        public int NarrowOn_U1_470000000 { get; set; }
        public int WideOn_U1_470000000 { get; set; }
        public int NarrowOff_U1_470000000 { get; set; }
        public int WideOff_U1_470000000 { get; set; }
        /// <summary>
        /// coefficients of Am Tx. 1300HZ
        /// </summary>
        public int ATIS_Am_1300 { get; set; }
        /// <summary>
        /// coefficients of Am Tx. 2100HZ
        /// </summary>
        public int ATIS_Am_2100 { get; set; }

    }





}
