/*
 * Holds one user-defined tone row: its sheet index, its alias, and fourteen tone slots, each
 * pairing a frequency with a duration. All tone values are nullable ints, so any slot can be left
 * empty.
 */
namespace ZentaRo.Model.Spec.NR40.List
{

    public class NR40_UserDefinedTone
    {
        /// <summary>
        /// This is excel sheet index number
        /// </summary>
        public int DataSheetIndex { get; set; }
        /// <summary>
        /// 别名
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// Slots run from Tone1 to Tone14, each a frequency and duration pair. A null in either
        /// value leaves that half unset, and nothing in this class ties a slot's two values
        /// together or checks their range.
        /// </summary>
        public int? Tone1Frequency { get; set; }
        public int? Tone1Duration { get; set; }
        public int? Tone2Frequency { get; set; }
        public int? Tone2Duration { get; set; }
        public int? Tone3Frequency { get; set; }
        public int? Tone3Duration { get; set; }
        public int? Tone4Frequency { get; set; }
        public int? Tone4Duration { get; set; }
        public int? Tone5Frequency { get; set; }
        public int? Tone5Duration { get; set; }
        public int? Tone6Frequency { get; set; }
        public int? Tone6Duration { get; set; }
        public int? Tone7Frequency { get; set; }
        public int? Tone7Duration { get; set; }
        public int? Tone8Frequency { get; set; }
        public int? Tone8Duration { get; set; }
        public int? Tone9Frequency { get; set; }
        public int? Tone9Duration { get; set; }
        public int? Tone10Frequency { get; set; }
        public int? Tone10Duration { get; set; }
        public int? Tone11Frequency { get; set; }
        public int? Tone11Duration { get; set; }
        public int? Tone12Frequency { get; set; }
        public int? Tone12Duration { get; set; }
        public int? Tone13Frequency { get; set; }
        public int? Tone13Duration { get; set; }
        public int? Tone14Frequency { get; set; }
        public int? Tone14Duration { get; set; }
        
 
    }
}
