/*
 * Holds one NOAA sheet's name and frequency, which starts at 0.
 */
namespace ZentaRo.Model.Spec
{
    public class HA1_NOAA
    {
        public string NOAASheetName = string.Empty;
        public decimal Frequency;
    }
}
