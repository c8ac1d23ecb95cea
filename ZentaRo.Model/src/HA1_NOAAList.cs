/*
 * Groups NOAA sheets and their indexes; the count starts at 1, the lists empty.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1_NOAAList
    {
        public int NOAASheetCount = 1;
        public List<int> NOAASheetIndexList = new List<int>();
        //信道数据
        public List<HA1_NOAA> NOAASheetList = new List<HA1_NOAA>();
    }
}
