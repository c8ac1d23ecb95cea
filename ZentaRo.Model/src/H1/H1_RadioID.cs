/*
 * Holds one editable radio ID row: a nullable numeric ID beside a text form, plus alias, index,
 * error message and edit flag.
 */
using System;

namespace ZentaRo.Model.Spec.H1
{
    public class H1_RadioID
    {
        public int DataSheetIndex { get; set; }
        public int? Id { get; set; }
        public string RadioIdStr { get; set; }
        public string Index { get; set; }
        public string Alias { get; set; }
        public string ErrorMsg { get; set; }
        public bool IsEdit { get; set; }
    }
}
