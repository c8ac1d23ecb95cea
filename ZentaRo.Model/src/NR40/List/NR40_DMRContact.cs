/*
 * Holds one DMR contact row: its sheet position, call type and contact ID as both number and text,
 * place and call-sign text, remarks, and error, status and edit fields.
 */
namespace ZentaRo.Model.Spec.NR40.List
{
    /// <summary>
    /// DMR list passthrough all
    /// </summary>
    public class NR40_DMRContact
    {
        public string Index { get; set; }
        public int DataSheetIndex { get; set; }
        public string CallAlias { get; set; }
        public int? SerialNumber { get; set; }

        public int? CallType { get; set; }

        public string CallTypeName { get; set; }

        public int? Reversed { get; set; }

        /// <summary>
        /// ContactID and ContactIDStr are set separately, and nothing in this class keeps them in
        /// step.
        /// </summary>
        public int? ContactID { get; set; }

        public string ContactIDStr { get; set; }


        public int? Reversed1 { get; set; }

        public string CityAlias { get; set; }
        public string CallSign { get; set; }

        public string ProvStateAlias { get; set; }

        public string CountryAlias { get; set; }


        public string Remarks { get; set; }

        public string ErrorMsg { get; set; }

        public bool? Status { get; set; }
        public bool IsEdit { get; set; }
    }
}
