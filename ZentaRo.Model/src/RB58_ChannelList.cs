using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 通道参数集合
    /// </summary>
    public class RB58_ChannelList
    {
        /// <summary>
        /// 机器byte[]
        /// max = 256 * 8 = 2048
        /// 2字节(两个8bit)
        /// </summary>
        public int ChannelSheetCount = 0x1;

        /// <summary>
        /// 多通道加载
        /// </summary>
        public List<RB58_Channel> ChannelSheetList = new List<RB58_Channel>();
    }
}
