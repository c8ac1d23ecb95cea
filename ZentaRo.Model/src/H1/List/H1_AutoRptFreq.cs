/*
 * Holds one entry: an integer DataSheetIndex and a string Alias.
 */
namespace ZentaRo.Model.Spec.H1.List
{
    public class H1_AutoRptFreq
    {
        public int DataSheetIndex { get; set; }
        public string Alias { get; set; }
    }
}
