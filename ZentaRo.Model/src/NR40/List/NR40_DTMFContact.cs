/*
 * Holds one DTMF contact row: sheet index, alias, DTMF system as both number and name, the code
 * text, a length, and error text with an edit flag.
 */
namespace ZentaRo.Model.Spec.NR40.List
{
    /// <summary>
    /// This is a simple class for dtmf contact item
    /// </summary>
    public class NR40_DTMFContact
    {
        public string Index { get; set; }
        public int? DTMFContactDataSheetIndex { get; set; }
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
