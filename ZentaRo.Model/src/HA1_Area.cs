/*
 * One area held as fields: a channel count, a sheet name and an unlinked channel list.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    //领域
    public class HA1_Area
    {
        public int AreaChannelCount;
        public string AreaSheetName = string.Empty;
        public List<int> AreaChannelList = new List<int>();

    }
}
