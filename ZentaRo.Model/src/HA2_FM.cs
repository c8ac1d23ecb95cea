/*
 * Holds one FM sheet row; Frequency is non-nullable and starts at 88, and FrequencyStr is not
 * derived from it, while BandWidth starts null.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_FM
    {
        public int FMSheetIndex { get; set; }
        public string Index {  get; set; }
        public int FMNum { get; set; }
        public bool FMSheetStatus { get; set; }
        public string FMSheetName { get; set; } = string.Empty;
        public decimal Frequency { get; set; } = 88;
        public string FrequencyStr { get; set; }
        public int? BandWidth { get; set; }
        public string BandWidthName { get; set; }
        public bool IsEdit { get; set; }
    }
}
