/*
 * Groups channel rows with a sheet count that starts at 1, while both lists start empty.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1_ChannelList
    {
        public int ChannelSheetCount = 1;
        public List<int> ChannelSheetIndexList = new List<int>();
        //信道数据
        public List<HA1_Channel> ChannelSheetList = new List<HA1_Channel>();
    }

    
}
