/*
 * Holds one NOAA sheet row: the frequency as a decimal and separately as text, a monitor switch
 * with its display text, and an edit flag.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_NOAA
    {
        public string NOAASheetName { get; set; } = string.Empty;
        public int NOAASheetIndex { get; set; }
        public int NOAANum { get; set; }
        public decimal Frequency { get; set; }
        public string FrequencyStr { get; set; }
        public bool IsTurnOnNoaaMonitor { get; set; }
        public string IsTurnOnNoaaMonitorName { get; set; }
        public bool IsEdit { get; set; }
    }
}
