/*
 * Carries a digital report setting and a list of per-channel report entries. Each AprsDigitObj
 * holds the channel, channel name, slot, contact and call type of one entry.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class H1_AprsDigit
    {
        public bool DigPttReportType { get; set; }
        public int? DigRptDelay { get; set; } = 0;
        /// <summary>
        /// Has no initializer, so it is null on a new object until a caller assigns a list.
        /// </summary>
        public List<AprsDigitObj> AprsDigitObjList { get; set; }
    }

    public class AprsDigitObj
    {
        public int? ReportChannel { get; set; } = 0;
        public string? ReportChannelName { get; set; }
        public int? ReportSlot { get; set; } = 0;
        public int APRSContactID { get; set; } = 1;
        public int? CallType { get; set; } = 0;        
    }
}
