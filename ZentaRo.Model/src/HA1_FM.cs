/*
 * Holds one FM sheet's name and frequency, which starts at 0.
 */
namespace ZentaRo.Model.Spec
{
    public class HA1_FM
    {
        public string FMSheetName = string.Empty;
        public decimal Frequency;
    }
}
