/*
 * Holds one editable quick-text row with its index, text, error message and edit flag.
 */
namespace ZentaRo.Model.Spec.H1
{
    public class H1_QuickText
    {
        public string Index { get; set; }
        public int DataSheetIndex { get; set; }
        public string QuickText { get; set; }
        public string ErrorMsg { get; set; }
        public bool IsEdit { get; set; }
    }
}
