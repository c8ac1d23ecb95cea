/*
 * Holds digital report settings plus a list of per-report entries; the list has no initializer, so
 * it is null until a caller assigns one.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA2_AprsDigit
    {

        public int? DigRptDelay { get; set; } = 0;
        public bool DigPttReportType { get; set; }
        public List<HA2_AprsDigitObj> AprsDigitObjList { get; set; }

    }

    public class HA2_AprsDigitObj
    {
        public int? ReportChannel { get; set; } = 0;
        public int? ReportSlot { get; set; } = 0;
        public int APRSContactID { get; set; } = 1;
        public int? CallType { get; set; } = 0;
        public string ReportChannelName { get; set; }
    }

}
