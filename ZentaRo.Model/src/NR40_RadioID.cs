/*
 * Holds one radio ID row. The ID is kept both as a nullable int and as a string, next to an alias,
 * error text and an edit flag.
 */
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    public class NR40_RadioID
    {
        public int DataSheetIndex { get; set; }
        public int? Id { get; set; }

        public string RadioIdStr { get; set; }

        public string Index { get; set; }

        public string Alias { get; set; }

        public string ErrorMsg { get; set; }

        public bool IsEdit { get; set; } = false;
    }
}
