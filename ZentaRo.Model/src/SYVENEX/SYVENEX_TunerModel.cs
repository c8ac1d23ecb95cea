/*
 * Holds a flat set of integer tuning values for one device, grouped by name into power levels per
 * band prefix (V1, V2, U1), narrow and wide settings per band, tone and level values, and on/off
 * pairs per frequency point, plus three decimal working frequencies. The class has no methods and
 * no ByteModel or ByteField attributes, unlike the SYVENEX5 models in this document. Every int
 * property starts at 0.
 */
namespace ZentaRo.Model.Spec.SYVENEX
{
    public class SYVENEX_TunerModel
    {
        /// <summary>
        /// Power_Emission is a single value outside the per-band groups; the groups that follow
        /// hold 15 entries for V1, 15 for V2 and 18 for U1, each numbered from 1 with no zero
        /// entry.
        /// </summary>
        public int Power_Emission { get; set; }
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
        /// <summary>
        /// V2 mirrors V1, with fifteen entries numbered 1 to 15.
        /// </summary>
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
        /// U1 runs to Power_U1_Power18, three more entries than V1 or V2, so code that loops over
        /// the power groups cannot assume one shared count.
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
        public int Power_U1_Power16 { get; set; }
        public int Power_U1_Power17 { get; set; }
        public int Power_U1_Power18 { get; set; }
        /// <summary>
        /// Frequency_BandWidth stands alone; after it, each of V1, V2 and U1 gets eight values, one
        /// for each mix of Narrow or Wide with MIC, tx, CTC and CDC.
        /// </summary>
        public int Frequency_BandWidth { get; set; }
        /// <summary>
        /// Within each band the four Narrow values come before the four Wide ones, in the same MIC,
        /// tx, CTC, CDC order, so V1_Narrow_MIC through V1_Wide_CDC is the pattern repeated for V2
        /// and U1.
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
        /// A single VOX threshold, five Tone values, Voltage and Level follow; none of them belongs
        /// to a band prefix.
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
        /// From here, each point has four entries in the order NarrowOn, WideOn, NarrowOff,
        /// WideOff, and the number in the name marks the point. V1 has nine points, from 136000000
        /// to 171000000 in steps of 5000000, then 174000000, so the last gap is 3000000.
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
        /// V2 has only one point, 223500000, unlike the nine of V1 and eight of U1.
        /// </summary>
        public int NarrowOn_V2_223500000 { get; set; }
        public int WideOn_V2_223500000 { get; set; }
        public int NarrowOff_V2_223500000 { get; set; }
        public int WideOff_V2_223500000 { get; set; }
        /// <summary>
        /// U1 has eight points from 400000000 to 470000000 in steps of 10000000, giving 32
        /// properties in all, against 36 for V1 and 4 for V2.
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
        /// Unlike the int fields, these three have explicit decimal defaults with six decimal
        /// places, one per band prefix; no code ties them to the point names above.
        /// </summary>
        public decimal V1_Frequency { get; set; } = 144.562500M;
        public decimal V2_Frequency { get; set; } = 222.562500M;
        public decimal U1_Frequency { get; set; } = 440.562500M;
    }
}
