/*
 * Holds a list of channel sheets beside a separate count that starts at one.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_ChannelList
    {
        public int ChannelSheetCount = 1;
        public List<HA1UV_Channel> ChannelSheetList = new List<HA1UV_Channel>();
    }
}
