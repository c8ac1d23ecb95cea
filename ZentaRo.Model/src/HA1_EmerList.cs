/*
 * Groups alarm sheets with their indexes and a count that starts at 1.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1_EmerList
    {
        public int AlarmSheetCount = 1;
        public List<int> AlarmSheetIndexList = new List<int>();
        //信道数据
        public List<HA1_Emer> EmerSheetList = new List<HA1_Emer>();
    }
}
