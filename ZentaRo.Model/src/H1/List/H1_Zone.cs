using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.CSVMap.Zone;
using ZentaRo.Model.VM;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.H1.List
{
    /// <summary>
    /// 区域模式
    /// </summary>
    public class H1_Zone
    {/// <summary>
     /// 列表中是第几行
     /// </summary>
        public int? ZoneSheetIndex;
        /// <summary>
        /// 列表中的索引列 与 0基对应
        /// </summary>
        public string ZoneIndex;
        /// <summary>
        /// 区域的名称
        /// </summary>
        public string ZoneAlias;
        /// <summary>
        /// 区域的序数：0~16 同一设备中是唯一的
        /// </summary>
        public int? ZoneSN;
        /// <summary>
        /// 区域内的信道数量：1~250 ，最大值=最后一个信道的 ChannelIndex+1
        /// </summary>
        public int? ZoneCh_Sum;
        /// <summary>
        /// 频段A当前信道：如果ZoneChSum<=250，ZoneChNo就表示信道的序数；如果ZoneChSum>250，则需要使用BandA_ChoiceCh返回当前信道。
        /// 如果ZoneChSum<=250，则可以直接将全部信道的ChannelIndex连续写入。
        /// 如果ZoneChSum>250，则需要添加00作为填充直至达到250，即最大支持250个信道切换。
        /// 62 2E 31 30 31 20 32 30 30 20 4<填充00>20
        /// </summary>
        public int? ZoneBandAChannel;
        /// <summary>
        /// Spreadsheet text for the band A channel; ZoneMap maps this name, not the numeric
        /// ZoneBandAChannel.
        /// </summary>
        public string? ZoneBandAChannelName;
        /// <summary>
        /// 频段B当前信道
        /// </summary>
        public int? ZoneBandBChannel;
        public string? ZoneBandBChannelName;
        /// <summary>
        /// 逆序存储：Zone信道列表成员的索引。每个字节是一个信道列表成员的索引 1 ~ 250 与 Alias 对应
        /// </summary>
        public string Reversed;
        /// <summary>
        /// 列表成员
        /// </summary>
        public List<int> ZoneChannel;
        /// <summary>
        /// 导入的时候表示ZoneChannel的字符串数据
        /// </summary>
        public string ZoneChannelMember;
        /// <summary>
        /// Unlike the other models, these are public fields rather than properties; only
        /// ErrorMessage and IsEdit below are properties.
        /// </summary>
        public List<ComBoboxType> ZoneChannelList;
        




        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 是否是编辑已有数据
        /// </summary>
        public bool IsEdit { get; set; } = false;




   
    }
}
