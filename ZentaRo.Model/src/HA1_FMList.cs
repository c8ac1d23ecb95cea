/*
 * Groups FM sheets and their indexes; the count starts at 1, the lists empty.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1_FMList
    {
        public int FMSheetCount = 1;
        public List<int> FMSheetIndexList = new List<int>();
        //信道数据
        public List<HA1_FM> FMSheetList = new List<HA1_FM>();
    }
}
