/*
 * One NOAA sheet held as fields; Frequency starts at 0.
 */
namespace ZentaRo.Model.Spec
{
    public class HA1UV_NOAA
    {
        public int NOAASheetIndex;
        public string NOAASheetName = string.Empty;
        public decimal Frequency;
    }
}
