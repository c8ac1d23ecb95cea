using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Digital position-report settings; report delay defaults to 0.
    /// </summary>
    public class NR40_AprsDigit
    {
        public int? DigRptDelay { get; set; } = 0;

        /// <summary>
        ///  便提按键发射位置数据上报   0 单次上报    1 每次按键延时  
        /// </summary>
        public bool DigPttReportType { get; set; }

        /// <summary>
        /// 8    优先级按键
        /// </summary>
        public List<NR40_AprsDigitObj> AprsDigitObjList { get; set; }
    }
    
    /// <summary>
    /// One report target; contact ID defaults to 1, channel and slot to 0.
    /// </summary>
    public class NR40_AprsDigitObj
    {
        /// <summary>
        /// 为了显示
        /// </summary>
        public int? ReportChannel { get; set; } = 0;

        /// <summary>
        /// 为了显示
        /// </summary>
        public int? ReportSlot { get; set; } = 0;

        /// <summary>
        /// 上报ID
        /// </summary>
        public int APRSContactID { get; set; } = 1;

        public int? CallType { get; set; } = 0;
       
    }
}
