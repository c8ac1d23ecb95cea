/*
 * Shares mutable static lists across the program; none is initialized here, so each reads null
 * until code assigns it.
 */
using ZentaRo.Model.VM;
using System.Collections.Generic;

namespace ZentaRo.Model.Common
{
    public static partial class CommonItems
    {
        public static List<FreComBoboxType> ReciverFreList;


        public static List<FreComBoboxType> LaunchFreList;


        public static List<CTCSS_DCSComBoboxType> CTCSS_DCSList;

        /// <summary>
        /// Has the same element type as CTCSS_DCSList but is a separate list.
        /// </summary>
        public static List<CTCSS_DCSComBoboxType> CTC_DCS_159_List;

        public static List<CTCSS_DCSComBoboxType> CTC_DCS_121_List;
    }
}
