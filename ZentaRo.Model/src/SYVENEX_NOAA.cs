/*
 * Holds one NOAA record: index, nullable status, decimal frequency and display text.
 */
namespace ZentaRo.Model.Spec
{
    public class SYVENEX_NOAA
    {
        public int Index;
        public bool? Status { get; set; }
        public decimal Fre;
        public string FreStr { get; set; }
    }
}
