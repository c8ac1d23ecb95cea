/*
 * Lists FM sheets beside an unlinked count that starts at one.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_FMList
    {
        public int FMSheetCount = 1;
        public List<HA1UV_FM> FMSheetList = new List<HA1UV_FM>();
    }
}
