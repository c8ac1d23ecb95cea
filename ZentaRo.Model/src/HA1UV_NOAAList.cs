/*
 * Lists NOAA sheets beside a separate count that starts at one.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_NOAAList
    {
        public int NOAASheetCount = 1;
        public List<HA1UV_NOAA> NOAASheetList = new List<HA1UV_NOAA>();
    }
}
