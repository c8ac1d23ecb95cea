/*
 * Holds area sheets alongside a separate index list, and no code here keeps their lengths matched.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1_AreaList
    {
        public int AreaSheetCount = 1;
        public List<int> AreaSheetIndexList = new List<int>();
        public List<HA1_Area> AreaSheetList = new List<HA1_Area>();
    }
}
