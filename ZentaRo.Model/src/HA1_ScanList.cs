/*
 * Groups scan sheets and their indexes; the count starts at 1, the lists empty.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1_ScanList
    {
        public int ScanSheetCount = 1;
        public List<int> ScanSheetIndexList = new List<int>();
        //信道数据
        public List<HA1_Scan> ScanSheetList = new List<HA1_Scan>();
    }
}
