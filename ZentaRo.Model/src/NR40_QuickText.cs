/*
 * Holds one quick-text row: its text, a string index, an int sheet index, an error message and an
 * edit flag.
 */
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    public class NR40_QuickText
    {
        public string Index { get; set; }
        public int DataSheetIndex { get; set; }
        public string QuickText { get; set; }

        public string ErrorMsg { get; set; }

        public bool IsEdit { get; set; } = false;
    }
}
