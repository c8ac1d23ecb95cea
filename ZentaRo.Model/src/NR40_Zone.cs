/*
 * Holds one zone's data mostly in public fields, with only ErrorMessage and IsEdit as properties.
 * Tooling that binds to properties alone will see just those two.
 */
using System.Collections.Generic;
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    public class NR40_Zone
    {
        public int ZoneSheetIndex;

        /// <summary>
        /// 编辑使用，保存CodePlug_ZoneData--A的序号
        /// </summary>
        public string ZoneIndex;
        public string ZoneAlias;

        /// <summary>
        /// 显示使用
        /// </summary>
        public int ZoneSN;

        public int ZoneCh_Sum;
        
        public int? ZoneBandAChannel;

        public string ZoneBandAChannelName;

        public int? ZoneBandBChannel;

        public string ZoneBandBChannelName;

        public string Reversed;

        /// <summary>
        /// ZoneChannel, ZoneChannelList and the other reference fields start null.
        /// </summary>
        public List<int> ZoneChannel;

        public string ZoneChannelMember;

        public List<ComBoboxType> ZoneChannelList;

        public string ErrorMessage { get; set; }

        public bool IsEdit { get; set; }

    }
}
