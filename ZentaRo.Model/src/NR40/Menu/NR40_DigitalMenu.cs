/*
 * Builds the fixed menu tree for the digital side of the NR40 menu model as lists of NR40_Menu
 * nodes that callers can walk, select or disable. Each of the two static methods builds the whole
 * tree from object initializers on every call and returns a new list, so no node objects are
 * shared between calls or between the two methods. Nodes link downward through Children, and
 * upward only through the ParentName string, which holds the parent's Id rather than its Name. The
 * two trees carry the same Ids, levels and offsets, and differ only in the Name text of
 * ChannelInfo_30.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.NR40.Menu;
/// <summary>
/// Has no fields or instance members and only groups the two static builders. Because each builder
/// makes its tree from scratch, a caller that changes Selected or Disabled on returned nodes
/// changes only its own copy. The next call again yields every node with Selected true and Disabled
/// false, the defaults set on NR40_Menu. A node added to one builder does not appear in the other,
/// so both lists must be edited together to keep them alike.
/// </summary>
public class NR40_DigitalMenu
    {
        /// <summary>
        /// 数字菜单
        /// </summary>
        public static List<NR40_Menu> NewDigitalMenuData()
        {
            // Eight top-level nodes in fixed order: ChannelInfo, Contact, Message, Recode,
            // CallLog, Scan, DigitalMonitor and Roam. They have 59 children and 9 grandchildren,
            // so 76 nodes in all, and AllNodes on the result yields exactly that many. LeafLevel
            // here is the node's depth (0, 1 or 2), and nodes that have children keep it too.
            // Contact_2, for example, has LeafLevel 1 and five children. Every node's ParentName
            // equals its parent's Id, while top-level nodes leave ParentName unset.
            List<NR40_Menu> digitalMenuData = new()
            {
                new()
                {
                    // The top-level (ByteOffsetIndex, BitNum) pairs are ChannelInfo (0x01, 0),
                    // Contact (0x0, 0), Message (0x01, 7), Recode (0x01, 3), CallLog (0x01, 6),
                    // Scan (0x05, 5), DigitalMonitor (0x01, 2) and Roam (0x01, 4). No two of them
                    // share a pair. Children never set BitNum, so theirs stays 0. ChannelInfo's 31
                    // children all use 0x015, the same value as 0x15 (21), because a leading zero
                    // in a hex literal changes nothing.
                    Id = "ChannelInfo", Name = "信道信息", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 0,
                    Children = new()
                    {
                        new NR40_Menu { Id = "ChannelInfo_1", Name = "添加信道", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015 },
                        new NR40_Menu { Id = "ChannelInfo_2", Name = "删除信道", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_3", Name = "信道类型", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_4", Name = "信道名称", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_5", Name = "接收频率", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_6", Name = "发射频率", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_7", Name = "修正频率", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_8", Name = "超时定时器", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_9", Name = "功率级别", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_10", Name = "发射联系人", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_11", Name = "发射权限", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_12", Name = "发射禁止", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_13", Name = "对讲机信道ID", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_14", Name = "色码", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_15", Name = "时隙", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_16", Name = "加密", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_17", Name = "加密类型", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_18", Name = "接收组列表", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_19", Name = "单独工作", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_20", Name = "APRS接收", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_21", Name = "DMR 模式", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_22", Name = "脱网", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_23", Name = "报警系统列表", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_24", Name = "紧急警报指示", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_25", Name = "紧急警报回复", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_26", Name = "紧急呼叫提示", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_27", Name = "TDMA 直通双时隙", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_28", Name = "TDMA 自适应", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_29", Name = "测量距离", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_30", Name = "短信确认", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_31", Name = "个呼确认", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, }
                    }
                },
                new NR40_Menu
                {
                    Id = "Contact", Name = "联系人", LeafLevel = 0, ByteOffsetIndex = 0x0, BitNum = 0,
                    Children = new()
                    {
                        new NR40_Menu { Id = "Contact_1", Name = "常用联系人", LeafLevel = 1, ParentName = "Contact", ByteOffsetIndex = 0x21 },
                        new NR40_Menu
                        {
                            Id = "Contact_2", Name = "联系人列表", LeafLevel = 1, ParentName = "Contact", ByteOffsetIndex = 0x21,
                            Children = new()
                            {
                                new NR40_Menu { Id = "Contact_2_1", Name = "个呼联系人", LeafLevel = 2, ParentName = "Contact_2", ByteOffsetIndex = 0x1F },
                                new NR40_Menu { Id = "Contact_2_2", Name = "组呼联系人", LeafLevel = 2, ParentName = "Contact_2", ByteOffsetIndex = 0x1F },
                                new NR40_Menu { Id = "Contact_2_3", Name = "编辑联系人", LeafLevel = 2, ParentName = "Contact_2", ByteOffsetIndex = 0x1F },
                                new NR40_Menu { Id = "Contact_2_4", Name = "删除联系人", LeafLevel = 2, ParentName = "Contact_2", ByteOffsetIndex = 0x1F },
                                new NR40_Menu { Id = "Contact_2_5", Name = "查看联系人", LeafLevel = 2, ParentName = "Contact_2", ByteOffsetIndex = 0x1F }
                            }
                        },
                        new NR40_Menu { Id = "Contact_3", Name = "新建联系人", LeafLevel = 1, ParentName = "Contact", ByteOffsetIndex = 0x21 },
                        new NR40_Menu
                        {
                            Id = "Contact_4", Name = "手动拨号", LeafLevel = 1, ParentName = "Contact", ByteOffsetIndex = 0x21,
                            Children = new()
                            {
                                new NR40_Menu { Id = "Contact_4_1", Name = "个呼手动拨号", LeafLevel = 2, ParentName = "Contact_4", ByteOffsetIndex = 0x20 },
                                new NR40_Menu { Id = "Contact_4_2", Name = "组呼手动拨号", LeafLevel = 2, ParentName = "Contact_4", ByteOffsetIndex = 0x20 }
                            }
                        }
                    }
                },
                new NR40_Menu
                {
                    Id = "Message", Name = "短消息", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 7,
                    Children = new()
                    {
                        new NR40_Menu { Id = "Message_1", Name = "新建短消息", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 0x023 },
                        new NR40_Menu { Id = "Message_2", Name = "快捷文本", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 0x023 },
                        new NR40_Menu
                        {
                            Id = "Message_3", Name = "收件箱", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 0x023,
                            Children = new()
                            {
                                new NR40_Menu { Id = "Message_3_1", Name = "回复", LeafLevel = 2, ParentName = "Message_3", ByteOffsetIndex = 0x022 },
                                new NR40_Menu { Id = "Message_3_2", Name = "转发", LeafLevel = 2, ParentName = "Message_3", ByteOffsetIndex = 0x022 }
                            }
                        },
                        new NR40_Menu { Id = "Message_4", Name = "发件箱", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 0x023 },
                        new NR40_Menu { Id = "Message_5", Name = "草稿箱", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 0x023 }
                    }
                },
                new NR40_Menu
                {
                    Id = "Recode", Name = "录音功能", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 3,
                    Children = new()
                    {
                        new NR40_Menu { Id = "Recode_1", Name = "录音开关", LeafLevel = 1, ParentName = "Recode", ByteOffsetIndex = 0x024 },
                        new NR40_Menu { Id = "Recode_2", Name = "录音列表", LeafLevel = 1, ParentName = "Recode", ByteOffsetIndex = 0x024 },
                        new NR40_Menu { Id = "Recode_3", Name = "删除录音", LeafLevel = 1, ParentName = "Recode", ByteOffsetIndex = 0x024 }
                    }
                },
                new NR40_Menu
                {
                    Id = "CallLog", Name = "呼叫记录", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 6,
                    Children = new()
                    {
                        new NR40_Menu { Id = "CallLog_1", Name = "最后呼叫", LeafLevel = 1, ParentName = "CallLog", ByteOffsetIndex = 0x025 },
                        new NR40_Menu { Id = "CallLog_2", Name = "已拨呼叫", LeafLevel = 1, ParentName = "CallLog", ByteOffsetIndex = 0x025 },
                        new NR40_Menu { Id = "CallLog_3", Name = "已接呼叫", LeafLevel = 1, ParentName = "CallLog", ByteOffsetIndex = 0x025 },
                        new NR40_Menu { Id = "CallLog_4", Name = "未接呼叫", LeafLevel = 1, ParentName = "CallLog", ByteOffsetIndex = 0x025 }
                    }
                },
                new NR40_Menu
                {
                    Id = "Scan", Name = "扫描", LeafLevel = 0, ByteOffsetIndex = 0x05, BitNum = 5,
                    Children = new()
                    {
                        new NR40_Menu { Id = "Scan_1", Name = "扫描开关", LeafLevel = 1, ParentName = "Scan", ByteOffsetIndex = 0x026 },
                        new NR40_Menu { Id = "Scan_2", Name = "扫描列表", LeafLevel = 1, ParentName = "Scan", ByteOffsetIndex = 0x026 }
                    }
                },
                new NR40_Menu
                {
                    Id = "DigitalMonitor", Name = "数字监听", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 2,
                    Children = new()
                    {
                        new NR40_Menu { Id = "DigitalMonitor_1", Name = "数字监听开关", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 0x027 },
                        new NR40_Menu { Id = "DigitalMonitor_2", Name = "数字监听色码", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 0x027 },
                        new NR40_Menu { Id = "DigitalMonitor_3", Name = "数字监听ID", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 0x027 },
                        new NR40_Menu { Id = "DigitalMonitor_4", Name = "时隙保持", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 0x027 }
                    }
                },
                new NR40_Menu
                {
                    Id = "Roam", Name = "漫游", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 4,
                    Children = new()
                    {
                        new NR40_Menu { Id = "Roam_1", Name = "单次漫游", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 },
                        new NR40_Menu { Id = "Roam_2", Name = "漫游列表", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 },
                        new NR40_Menu { Id = "Roam_3", Name = "自动漫游", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 },
                        new NR40_Menu { Id = "Roam_4", Name = "定时中继检测", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 },
                        new NR40_Menu { Id = "Roam_5", Name = "中继超范围提示", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 },
                        new NR40_Menu { Id = "Roam_6", Name = "有效等待时间", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 }
                    }
                }
            };
            // Nodes without a Children initializer keep the empty list from NR40_Menu's default,
            // not null, so recursive walks stop on their own. AllNodes visits parents before their
            // children in list order: ChannelInfo, ChannelInfo_1 to ChannelInfo_31, then Contact,
            // Contact_1, Contact_2, Contact_2_1 to Contact_2_5, Contact_3, Contact_4, Contact_4_1,
            // Contact_4_2, then Message and so on through Roam_6. Code that relies on position,
            // such as the 34th node being Contact, depends on this order and on each group's
            // length.
            return digitalMenuData;
        }


        /// <summary>
        /// 数字菜单
        /// </summary>
        public static List<NR40_Menu> DigitalMenuData()
        {
            // Second builder with the same eight branches, the same 76 nodes and the same Ids,
            // LeafLevels, ParentNames, offsets and bits as NewDigitalMenuData. Only
            // ChannelInfo_30's Name text differs from the first builder's. Code that matches nodes
            // across the two trees by Id finds every node in both. Code that matches by Name finds
            // all nodes but ChannelInfo_30.
            List<NR40_Menu> digitalMenuData = new()
            {
                new NR40_Menu
                {
                    // Child groups use one ByteOffsetIndex per parent, in parent order: 0x15,
                    // 0x21, 0x23, 0x24, 0x25, 0x26, 0x27 and 0x28. The three level-2 groups use
                    // 0x1F under Contact_2, 0x20 under Contact_4 and 0x22 under Message_3.
                    // Siblings in a group share the offset and BitNum 0, so only Id and list
                    // position tell them apart. For example, Message_3_1 has LeafLevel 2,
                    // ParentName "Message_3" and offset 0x022, which is 34.
                    Id = "ChannelInfo", Name = "信道信息", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 0,
                    Children = new()
                    {
                        new NR40_Menu { Id = "ChannelInfo_1", Name = "添加信道", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015 },
                        new NR40_Menu { Id = "ChannelInfo_2", Name = "删除信道", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_3", Name = "信道类型", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_4", Name = "信道名称", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_5", Name = "接收频率", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_6", Name = "发射频率", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_7", Name = "修正频率", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_8", Name = "超时定时器", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_9", Name = "功率级别", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_10", Name = "发射联系人", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_11", Name = "发射权限", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_12", Name = "发射禁止", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_13", Name = "对讲机信道ID", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_14", Name = "色码", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_15", Name = "时隙", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_16", Name = "加密", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_17", Name = "加密类型", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_18", Name = "接收组列表", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_19", Name = "单独工作", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_20", Name = "APRS接收", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_21", Name = "DMR 模式", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_22", Name = "脱网", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_23", Name = "报警系统列表", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_24", Name = "紧急警报指示", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_25", Name = "紧急警报回复", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_26", Name = "紧急呼叫提示", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_27", Name = "TDMA 直通双时隙", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_28", Name = "TDMA 自适应", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_29", Name = "测量距离", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_30", Name = "短息确认", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, },
                        new NR40_Menu { Id = "ChannelInfo_31", Name = "个呼确认", LeafLevel = 1, ParentName = "ChannelInfo", ByteOffsetIndex = 0x015, }
                    }
                },
                new NR40_Menu
                {
                    Id = "Contact", Name = "联系人", LeafLevel = 0, ByteOffsetIndex = 0x0, BitNum = 0,
                    Children = new()
                    {
                        new NR40_Menu { Id = "Contact_1", Name = "常用联系人", LeafLevel = 1, ParentName = "Contact", ByteOffsetIndex = 0x21 },
                        new NR40_Menu
                        {
                            Id = "Contact_2", Name = "联系人列表", LeafLevel = 1, ParentName = "Contact", ByteOffsetIndex = 0x21,
                            Children = new()
                            {
                                new NR40_Menu { Id = "Contact_2_1", Name = "个呼联系人", LeafLevel = 2, ParentName = "Contact_2", ByteOffsetIndex = 0x1F },
                                new NR40_Menu { Id = "Contact_2_2", Name = "组呼联系人", LeafLevel = 2, ParentName = "Contact_2", ByteOffsetIndex = 0x1F },
                                new NR40_Menu { Id = "Contact_2_3", Name = "编辑联系人", LeafLevel = 2, ParentName = "Contact_2", ByteOffsetIndex = 0x1F },
                                new NR40_Menu { Id = "Contact_2_4", Name = "删除联系人", LeafLevel = 2, ParentName = "Contact_2", ByteOffsetIndex = 0x1F },
                                new NR40_Menu { Id = "Contact_2_5", Name = "查看联系人", LeafLevel = 2, ParentName = "Contact_2", ByteOffsetIndex = 0x1F }
                            }
                        },
                        new NR40_Menu { Id = "Contact_3", Name = "新建联系人", LeafLevel = 1, ParentName = "Contact", ByteOffsetIndex = 0x21 },
                        new NR40_Menu
                        {
                            Id = "Contact_4", Name = "手动拨号", LeafLevel = 1, ParentName = "Contact", ByteOffsetIndex = 0x21,
                            Children = new()
                            {
                                new NR40_Menu { Id = "Contact_4_1", Name = "个呼手动拨号", LeafLevel = 2, ParentName = "Contact_4", ByteOffsetIndex = 0x20 },
                                new NR40_Menu { Id = "Contact_4_2", Name = "组呼手动拨号", LeafLevel = 2, ParentName = "Contact_4", ByteOffsetIndex = 0x20 }
                            }
                        }
                    }
                },
                new NR40_Menu
                {
                    Id = "Message", Name = "短消息", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 7,
                    Children = new()
                    {
                        new NR40_Menu { Id = "Message_1", Name = "新建短消息", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 0x023 },
                        new NR40_Menu { Id = "Message_2", Name = "快捷文本", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 0x023 },
                        new NR40_Menu
                        {
                            Id = "Message_3", Name = "收件箱", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 0x023,
                            Children = new()
                            {
                                new NR40_Menu { Id = "Message_3_1", Name = "回复", LeafLevel = 2, ParentName = "Message_3", ByteOffsetIndex = 0x022 },
                                new NR40_Menu { Id = "Message_3_2", Name = "转发", LeafLevel = 2, ParentName = "Message_3", ByteOffsetIndex = 0x022 }
                            }
                        },
                        new NR40_Menu { Id = "Message_4", Name = "发件箱", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 0x023 },
                        new NR40_Menu { Id = "Message_5", Name = "草稿箱", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 0x023 }
                    }
                },
                new NR40_Menu
                {
                    Id = "Recode", Name = "录音功能", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 3,
                    Children = new()
                    {
                        new NR40_Menu { Id = "Recode_1", Name = "录音开关", LeafLevel = 1, ParentName = "Recode", ByteOffsetIndex = 0x024 },
                        new NR40_Menu { Id = "Recode_2", Name = "录音列表", LeafLevel = 1, ParentName = "Recode", ByteOffsetIndex = 0x024 },
                        new NR40_Menu { Id = "Recode_3", Name = "删除录音", LeafLevel = 1, ParentName = "Recode", ByteOffsetIndex = 0x024 }
                    }
                },
                new NR40_Menu
                {
                    Id = "CallLog", Name = "呼叫记录", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 6,
                    Children = new()
                    {
                        new NR40_Menu { Id = "CallLog_1", Name = "最后呼叫", LeafLevel = 1, ParentName = "CallLog", ByteOffsetIndex = 0x025 },
                        new NR40_Menu { Id = "CallLog_2", Name = "已拨呼叫", LeafLevel = 1, ParentName = "CallLog", ByteOffsetIndex = 0x025 },
                        new NR40_Menu { Id = "CallLog_3", Name = "已接呼叫", LeafLevel = 1, ParentName = "CallLog", ByteOffsetIndex = 0x025 },
                        new NR40_Menu { Id = "CallLog_4", Name = "未接呼叫", LeafLevel = 1, ParentName = "CallLog", ByteOffsetIndex = 0x025 }
                    }
                },
                new NR40_Menu
                {
                    Id = "Scan", Name = "扫描", LeafLevel = 0, ByteOffsetIndex = 0x05, BitNum = 5,
                    Children = new()
                    {
                        new NR40_Menu { Id = "Scan_1", Name = "扫描开关", LeafLevel = 1, ParentName = "Scan", ByteOffsetIndex = 0x026 },
                        new NR40_Menu { Id = "Scan_2", Name = "扫描列表", LeafLevel = 1, ParentName = "Scan", ByteOffsetIndex = 0x026 }
                    }
                },
                new NR40_Menu
                {
                    Id = "DigitalMonitor", Name = "数字监听", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 2,
                    Children = new()
                    {
                        new NR40_Menu { Id = "DigitalMonitor_1", Name = "数字监听开关", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 0x027 },
                        new NR40_Menu { Id = "DigitalMonitor_2", Name = "数字监听色码", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 0x027 },
                        new NR40_Menu { Id = "DigitalMonitor_3", Name = "数字监听ID", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 0x027 },
                        new NR40_Menu { Id = "DigitalMonitor_4", Name = "时隙保持", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 0x027 }
                    }
                },
                new NR40_Menu
                {
                    Id = "Roam", Name = "漫游", LeafLevel = 0, ByteOffsetIndex = 0x01, BitNum = 4,
                    Children = new()
                    {
                        new NR40_Menu { Id = "Roam_1", Name = "单次漫游", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 },
                        new NR40_Menu { Id = "Roam_2", Name = "漫游列表", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 },
                        new NR40_Menu { Id = "Roam_3", Name = "自动漫游", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 },
                        new NR40_Menu { Id = "Roam_4", Name = "定时中继检测", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 },
                        new NR40_Menu { Id = "Roam_5", Name = "中继超范围提示", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 },
                        new NR40_Menu { Id = "Roam_6", Name = "有效等待时间", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 0x028 }
                    }
                }
            };
            // Returns the new list, which the caller owns outright. To step up from a node, search
            // AllNodes for the node whose Id equals its ParentName. For Contact_2_3 that finds
            // Contact_2, whose own ParentName "Contact" leads to the top-level node, whose
            // ParentName is unset. Searching by Name instead would find nothing, since no Name
            // equals an Id such as "Contact_2".
            return digitalMenuData;
        }
    }
