/*
 * Holds one DTMF contact entry: alias, code, DtmfSystem with its name, len, RevertChanel, a
 * nullable storage-order index, an error message and an edit flag.
 */
namespace ZentaRo.Model.Spec.H1.List
{
    public class H1_DTMFContact
    {
        public string Index { get; set; }
        public int? DTMFContactDataSheetIndex { get; set; } // 表格索引，存储顺序

        public string DTMFContactAlias { get; set; }
        public int? DtmfSystem { get; set; }
        public string DtmfSystemName { get; set; }
        public string DTMFContactCode { get; set; }
        public int? len { get; set; }
        public int? RevertChanel { get; set; }
        public string ErrorMsg { get; set; }
        public bool IsEdit { get; set; }
    }
}
