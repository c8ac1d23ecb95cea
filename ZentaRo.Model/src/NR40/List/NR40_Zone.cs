/*
 * Holds a zone record mostly as public fields, so reflection over properties finds only
 * ErrorMessage and IsEdit, and nothing here keeps ZoneCh_Sum equal to the count of ZoneChannel.
 */
using System.Collections.Generic;
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec.NR40.List
{
    public class NR40_Zone
    {
        public int ZoneSheetIndex;     //zone对应的设备索引编号
        public string ZoneIndex;      //zone区域编号
        public string ZoneAlias;    //zone别名
        public int ZoneSN;/*zone相对序号*/
        public int ZoneCh_Sum;/*zone道数*/

        public int? ZoneBandAChannel;/*A段道数*/
        public string ZoneBandAChannelName;/*A段道数*/
        public int? ZoneBandBChannel;/*B段道数*/
        public string ZoneBandBChannelName;/*B段道数*/
        public string Reversed;//增强字段
        /// <summary>
        /// ZoneChannel has no initializer and starts as null, so it must be created before members
        /// are added.
        /// </summary>
        public List<int> ZoneChannel;        //zone成员通道
        public string ZoneChannelMember;
        public List<ComBoboxType> ZoneChannelList;
        public string ErrorMessage { get; set; }
        public bool IsEdit { get; set; }

    }
}
