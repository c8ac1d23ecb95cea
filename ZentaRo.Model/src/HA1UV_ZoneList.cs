/*
 * Lists zone sheets beside a separate count that starts at one.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_ZoneList
    {
        public int ZoneSheetCount = 1;
        public List<HA1UV_Zone> ZoneSheetList = new List<HA1UV_Zone>();
    }
}
