/*
 * Builds the digital-mode menu tree out of H1_Menu objects, twice, in two static factory methods.
 * Each tree has eight top-level entries, each with level-1 children; Contact_2, Contact_4 and
 * Message_3 also carry level-2 children. Every call builds the whole tree from new objects, so
 * callers never share nodes or state and the methods can run in any order. A node reaches its
 * children through Children and its parent through ParentName, which holds the parent's Id rather
 * than its Name; top-level nodes leave ParentName null. Properties not set here keep the H1_Menu
 * defaults: Selected true, Disabled false, BitNum 0 and an empty Children list.
 */
namespace ZentaRo.Model.Spec.H1.Menu
{
    /// <summary>
    /// Has no fields, so nothing persists between calls. The two methods spell out the same tree
    /// inline. Their Ids, LeafLevel, ParentName, ByteOffsetIndex and BitNum values match entry for
    /// entry. The only difference between them is the Name text of ChannelInfo_30. Because nothing
    /// ties the two definitions together, an entry added or edited in one method stays the same in
    /// the other until it is changed there too.
    /// </summary>
    public class H1_DigitalMenu
    {
        /// <summary>
        /// Returns a new list of eight top-level nodes holding 76 nodes in all: 8 at level 0, 59 at
        /// level 1 (31+4+5+3+4+2+4+6) and 9 at level 2 (5+2+2). Passed to H1_Menu.AllNodes, the
        /// tree comes out parents-first in list order. For example, that order runs Contact,
        /// Contact_1, Contact_2, Contact_2_1 to Contact_2_5, Contact_3, Contact_4, Contact_4_1,
        /// Contact_4_2 before moving on to Message.
        /// </summary>
        public static List<H1_Menu> NewDigitalMenuData()
        {
            // Ids follow one pattern: a child's Id is its parent's Id plus an underscore and its
            // 1-based position, e.g. Contact_4 then Contact_4_2, and LeafLevel equals depth. Every
            // Id is distinct, so a lookup by Id finds at most one node. Top-level
            // (ByteOffsetIndex, BitNum) pairs are all distinct. Six of them share byte 1 with bits
            // 0, 7, 3, 6, 2 and 4, Contact uses byte 0 bit 0 and Scan uses byte 5 bit 5. Children
            // set no BitNum, so siblings all sit at bit 0 of one shared byte. For example, every
            // ChannelInfo child has byte 21, so these two fields alone cannot tell siblings apart.
            var firstList = new List<H1_Menu>
            {
                new() {Id = "ChannelInfo", Name = "信道信息", LeafLevel = 0, ByteOffsetIndex = 1,BitNum = 0, Children = new List<H1_Menu>
                {
                    new() {Id = "ChannelInfo_1", Name = "添加信道", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_2", Name = "删除信道", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_3", Name = "信道类型", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_4", Name = "信道名称", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_5", Name = "接收频率", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_6", Name = "发射频率", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_7", Name = "修正频率", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_8", Name = "超时定时器", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_9", Name = "功率级别", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_10", Name = "发射联系人", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_11", Name = "发射权限", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_12", Name = "发射禁止", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_13", Name = "对讲机信道ID", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_14", Name = "色码", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_15", Name = "时隙", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_16", Name = "加密", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_17", Name = "加密类型", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_18", Name = "接收组列表", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_19", Name = "单独工作", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_20", Name = "APRS接收", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_21", Name = "DMR 模式", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_22", Name = "脱网", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_23", Name = "报警系统列表", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_24", Name = "紧急警报指示", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_25", Name = "紧急警报回复", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_26", Name = "紧急呼叫提示", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_27", Name = "TDMA 直通双时隙", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_28", Name = "TDMA 自适应", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_29", Name = "测量距离", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_30", Name = "短信确认", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_31", Name = "个呼确认", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                }},
                new() {Id = "Contact", Name = "联系人", LeafLevel = 0,ByteOffsetIndex = 0,BitNum = 0, Children = new List<H1_Menu>
                {
                    new() {Id = "Contact_1", Name = "常用联系人", LeafLevel = 1, ParentName = "Contact",ByteOffsetIndex = 33},
                    new()
                    {
                        Id = "Contact_2", Name = "联系人列表", LeafLevel = 1, ParentName = "Contact",ByteOffsetIndex = 33,
                        Children = new List<H1_Menu>
                        {
                            new() {Id = "Contact_2_1", Name = "个呼联系人", LeafLevel = 2, ParentName = "Contact_2",ByteOffsetIndex = 31},
                            new() {Id = "Contact_2_2", Name = "组呼联系人", LeafLevel = 2, ParentName = "Contact_2",ByteOffsetIndex = 31},
                            new() {Id = "Contact_2_3", Name = "编辑联系人", LeafLevel = 2, ParentName = "Contact_2",ByteOffsetIndex = 31},
                            new() {Id = "Contact_2_4", Name = "删除联系人", LeafLevel = 2, ParentName = "Contact_2",ByteOffsetIndex = 31},
                            new() {Id = "Contact_2_5", Name = "查看联系人", LeafLevel = 2, ParentName = "Contact_2",ByteOffsetIndex = 31},
                        }
                    },
                    new() {Id = "Contact_3", Name = "新建联系人", LeafLevel = 1, ParentName = "Contact",ByteOffsetIndex = 33},
                    new()
                    {
                        Id = "Contact_4", Name = "手动拨号", LeafLevel = 1, ParentName = "Contact",ByteOffsetIndex = 33,
                        Children = new List<H1_Menu>
                        {
                            new() {Id = "Contact_4_1", Name = "个呼手动拨号", LeafLevel = 2, ParentName = "Contact_4",ByteOffsetIndex = 32},
                            new() {Id = "Contact_4_2", Name = "组呼手动拨号", LeafLevel = 2, ParentName = "Contact_4",ByteOffsetIndex = 32},
                        }
                    }
                }},
                new() {Id = "Message", Name = "短消息", LeafLevel = 0,ByteOffsetIndex = 1, BitNum = 7, Children = new List<H1_Menu>
                {
                    new() {Id = "Message_1", Name = "新建短消息", LeafLevel = 1, ParentName = "Message",ByteOffsetIndex = 35},
                    new() {Id = "Message_2", Name = "快捷文本", LeafLevel = 1, ParentName = "Message",ByteOffsetIndex = 35},
                    new()
                    {
                        Id = "Message_3", Name = "收件箱", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 35,
                        Children = new List<H1_Menu>
                        {
                            new() {Id = "Message_3_1", Name = "回复", LeafLevel = 2, ParentName = "Message_3",ByteOffsetIndex = 34},
                            new() {Id = "Message_3_2", Name = "转发", LeafLevel = 2, ParentName = "Message_3",ByteOffsetIndex = 34},
                        }
                    },
                    new() {Id = "Message_4", Name = "发件箱", LeafLevel = 1, ParentName = "Message",ByteOffsetIndex = 35},
                    new() {Id = "Message_5", Name = "草稿箱", LeafLevel = 1, ParentName = "Message",ByteOffsetIndex = 35},
                }},
                new()
                {
                    Id = "Recode", Name = "录音功能", LeafLevel = 0,ByteOffsetIndex = 1, BitNum = 3, Children = new List<H1_Menu>
                    {
                        new() {Id = "Recode_1", Name = "录音开关", LeafLevel = 1, ParentName = "Recode",ByteOffsetIndex = 36},
                        new() {Id = "Recode_2", Name = "录音列表", LeafLevel = 1, ParentName = "Recode",ByteOffsetIndex = 36},
                        new() {Id = "Recode_3", Name = "删除录音", LeafLevel = 1, ParentName = "Recode",ByteOffsetIndex = 36},
                    }
                },
                new()
                {
                    Id = "CallLog", Name = "呼叫记录", LeafLevel = 0,ByteOffsetIndex = 1, BitNum = 6, Children = new List<H1_Menu>
                    {
                        new() {Id = "CallLog_1", Name = "最后呼叫", LeafLevel = 1, ParentName = "CallLog",ByteOffsetIndex = 37},
                        new() {Id = "CallLog_2", Name = "已拨呼叫", LeafLevel = 1, ParentName = "CallLog",ByteOffsetIndex = 37},
                        new() {Id = "CallLog_3", Name = "已接呼叫", LeafLevel = 1, ParentName = "CallLog",ByteOffsetIndex = 37},
                        new() {Id = "CallLog_4", Name = "未接呼叫", LeafLevel = 1, ParentName = "CallLog",ByteOffsetIndex = 37},
                    }
                },
                new()
                {
                    Id = "Scan", Name = "扫描", LeafLevel = 0,ByteOffsetIndex = 5, BitNum = 5, Children = new List<H1_Menu>
                    {
                        new() {Id = "Scan_1", Name = "扫描开关", LeafLevel = 1, ParentName = "Scan",ByteOffsetIndex = 38},
                        new() {Id = "Scan_2", Name = "扫描列表", LeafLevel = 1, ParentName = "Scan",ByteOffsetIndex = 38},
                    }
                },
                new()
                {
                    Id = "DigitalMonitor", Name = "数字监听", LeafLevel = 0,ByteOffsetIndex = 1, BitNum = 2, Children = new List<H1_Menu>
                    {
                        new() {Id = "DigitalMonitor_1", Name = "数字监听开关", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 39},
                        new() {Id = "DigitalMonitor_2", Name = "数字监听色码", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 39},
                        new() {Id = "DigitalMonitor_3", Name = "数字监听ID", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 39},
                        new() {Id = "DigitalMonitor_4", Name = "时隙保持", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 39},
                    }
                },
                new()
                {
                    Id = "Roam", Name = "漫游", LeafLevel = 0,ByteOffsetIndex = 1, BitNum = 4, Children = new List<H1_Menu>
                    {
                        new() {Id = "Roam_1", Name = "单次漫游", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                        new() {Id = "Roam_2", Name = "漫游列表", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                        new() {Id = "Roam_3", Name = "自动漫游", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                        new() {Id = "Roam_4", Name = "定时中继检测", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                        new() {Id = "Roam_5", Name = "中继超范围提示", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                        new() {Id = "Roam_6", Name = "有效等待时间", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                    }
                },
            };
            // The caller owns the returned list and every node in it. Setting Selected or Disabled
            // on a node, or editing a Children list, changes only this copy. The next call still
            // returns nodes with Selected true and Disabled false.
            return firstList;
        }

        /// <summary>
        /// Builds the same tree as NewDigitalMenuData: the same 76 nodes with the same Ids, levels,
        /// parent links, byte offsets and bits, in the same order. Only the Name of ChannelInfo_30
        /// differs, so code that matches entries by Id treats the two results alike, while code
        /// that compares Name text sees one mismatch. As in the other method, every call returns
        /// new objects, so results from one call can be changed freely without touching another.
        /// </summary>
        public static List<H1_Menu> DigitalMenuData()
        {
            // The top-level order here (ChannelInfo, Contact, Message, Recode, CallLog, Scan,
            // DigitalMonitor, Roam) does not follow ByteOffsetIndex or BitNum. For example,
            // Contact with byte 0 comes second, after ChannelInfo with byte 1, so anything walking
            // this list by position gets the listed order, not offset order. Level-1 bytes run 21,
            // 33, 35, 36, 37, 38, 39, 40 by parent. The level-2 groups use bytes below their
            // parents': 31 under Contact_2 and 32 under Contact_4, both below 33, and 34 under
            // Message_3, below 35.
            var firstList = new List<H1_Menu>
            {
                new() {Id = "ChannelInfo", Name = "信道信息", LeafLevel = 0, ByteOffsetIndex = 1,BitNum = 0, Children = new List<H1_Menu>
                {
                    new() {Id = "ChannelInfo_1", Name = "添加信道", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_2", Name = "删除信道", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_3", Name = "信道类型", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_4", Name = "信道名称", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_5", Name = "接收频率", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_6", Name = "发射频率", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_7", Name = "修正频率", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_8", Name = "超时定时器", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_9", Name = "功率级别", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_10", Name = "发射联系人", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_11", Name = "发射权限", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_12", Name = "发射禁止", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_13", Name = "对讲机信道ID", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_14", Name = "色码", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_15", Name = "时隙", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_16", Name = "加密", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_17", Name = "加密类型", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_18", Name = "接收组列表", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_19", Name = "单独工作", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_20", Name = "APRS接收", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_21", Name = "DMR 模式", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_22", Name = "脱网", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_23", Name = "报警系统列表", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_24", Name = "紧急警报指示", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_25", Name = "紧急警报回复", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_26", Name = "紧急呼叫提示", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_27", Name = "TDMA 直通双时隙", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_28", Name = "TDMA 自适应", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_29", Name = "测量距离", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_30", Name = "短息确认", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                    new() {Id = "ChannelInfo_31", Name = "个呼确认", LeafLevel = 1, ParentName = "ChannelInfo",ByteOffsetIndex = 21},
                }},
                new() {Id = "Contact", Name = "联系人", LeafLevel = 0,ByteOffsetIndex = 0,BitNum = 0, Children = new List<H1_Menu>
                {
                    new() {Id = "Contact_1", Name = "常用联系人", LeafLevel = 1, ParentName = "Contact",ByteOffsetIndex = 33},
                    new()
                    {
                        Id = "Contact_2", Name = "联系人列表", LeafLevel = 1, ParentName = "Contact",ByteOffsetIndex = 33,
                        Children = new List<H1_Menu>
                        {
                            new() {Id = "Contact_2_1", Name = "个呼联系人", LeafLevel = 2, ParentName = "Contact_2",ByteOffsetIndex = 31},
                            new() {Id = "Contact_2_2", Name = "组呼联系人", LeafLevel = 2, ParentName = "Contact_2",ByteOffsetIndex = 31},
                            new() {Id = "Contact_2_3", Name = "编辑联系人", LeafLevel = 2, ParentName = "Contact_2",ByteOffsetIndex = 31},
                            new() {Id = "Contact_2_4", Name = "删除联系人", LeafLevel = 2, ParentName = "Contact_2",ByteOffsetIndex = 31},
                            new() {Id = "Contact_2_5", Name = "查看联系人", LeafLevel = 2, ParentName = "Contact_2",ByteOffsetIndex = 31},
                        }
                    },
                    new() {Id = "Contact_3", Name = "新建联系人", LeafLevel = 1, ParentName = "Contact",ByteOffsetIndex = 33},
                    new()
                    {
                        Id = "Contact_4", Name = "手动拨号", LeafLevel = 1, ParentName = "Contact",ByteOffsetIndex = 33,
                        Children = new List<H1_Menu>
                        {
                            new() {Id = "Contact_4_1", Name = "个呼手动拨号", LeafLevel = 2, ParentName = "Contact_4",ByteOffsetIndex = 32},
                            new() {Id = "Contact_4_2", Name = "组呼手动拨号", LeafLevel = 2, ParentName = "Contact_4",ByteOffsetIndex = 32},
                        }
                    }
                }},
                new() {Id = "Message", Name = "短消息", LeafLevel = 0,ByteOffsetIndex = 1, BitNum = 7, Children = new List<H1_Menu>
                {
                    new() {Id = "Message_1", Name = "新建短消息", LeafLevel = 1, ParentName = "Message",ByteOffsetIndex = 35},
                    new() {Id = "Message_2", Name = "快捷文本", LeafLevel = 1, ParentName = "Message",ByteOffsetIndex = 35},
                    new()
                    {
                        Id = "Message_3", Name = "收件箱", LeafLevel = 1, ParentName = "Message", ByteOffsetIndex = 35,
                        Children = new List<H1_Menu>
                        {
                            new() {Id = "Message_3_1", Name = "回复", LeafLevel = 2, ParentName = "Message_3",ByteOffsetIndex = 34},
                            new() {Id = "Message_3_2", Name = "转发", LeafLevel = 2, ParentName = "Message_3",ByteOffsetIndex = 34},
                        }
                    },
                    new() {Id = "Message_4", Name = "发件箱", LeafLevel = 1, ParentName = "Message",ByteOffsetIndex = 35},
                    new() {Id = "Message_5", Name = "草稿箱", LeafLevel = 1, ParentName = "Message",ByteOffsetIndex = 35},
                }},
                new()
                {
                    Id = "Recode", Name = "录音功能", LeafLevel = 0,ByteOffsetIndex = 1, BitNum = 3, Children = new List<H1_Menu>
                    {
                        new() {Id = "Recode_1", Name = "录音开关", LeafLevel = 1, ParentName = "Recode",ByteOffsetIndex = 36},
                        new() {Id = "Recode_2", Name = "录音列表", LeafLevel = 1, ParentName = "Recode",ByteOffsetIndex = 36},
                        new() {Id = "Recode_3", Name = "删除录音", LeafLevel = 1, ParentName = "Recode",ByteOffsetIndex = 36},
                    }
                },
                new()
                {
                    Id = "CallLog", Name = "呼叫记录", LeafLevel = 0,ByteOffsetIndex = 1, BitNum = 6, Children = new List<H1_Menu>
                    {
                        new() {Id = "CallLog_1", Name = "最后呼叫", LeafLevel = 1, ParentName = "CallLog",ByteOffsetIndex = 37},
                        new() {Id = "CallLog_2", Name = "已拨呼叫", LeafLevel = 1, ParentName = "CallLog",ByteOffsetIndex = 37},
                        new() {Id = "CallLog_3", Name = "已接呼叫", LeafLevel = 1, ParentName = "CallLog",ByteOffsetIndex = 37},
                        new() {Id = "CallLog_4", Name = "未接呼叫", LeafLevel = 1, ParentName = "CallLog",ByteOffsetIndex = 37},
                    }
                },
                new()
                {
                    Id = "Scan", Name = "扫描", LeafLevel = 0,ByteOffsetIndex = 5, BitNum = 5, Children = new List<H1_Menu>
                    {
                        new() {Id = "Scan_1", Name = "扫描开关", LeafLevel = 1, ParentName = "Scan",ByteOffsetIndex = 38},
                        new() {Id = "Scan_2", Name = "扫描列表", LeafLevel = 1, ParentName = "Scan",ByteOffsetIndex = 38},
                    }
                },
                new()
                {
                    Id = "DigitalMonitor", Name = "数字监听", LeafLevel = 0,ByteOffsetIndex = 1, BitNum = 2, Children = new List<H1_Menu>
                    {
                        new() {Id = "DigitalMonitor_1", Name = "数字监听开关", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 39},
                        new() {Id = "DigitalMonitor_2", Name = "数字监听色码", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 39},
                        new() {Id = "DigitalMonitor_3", Name = "数字监听ID", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 39},
                        new() {Id = "DigitalMonitor_4", Name = "时隙保持", LeafLevel = 1, ParentName = "DigitalMonitor", ByteOffsetIndex = 39},
                    }
                },
                new()
                {
                    Id = "Roam", Name = "漫游", LeafLevel = 0,ByteOffsetIndex = 1, BitNum = 4, Children = new List<H1_Menu>
                    {
                        new() {Id = "Roam_1", Name = "单次漫游", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                        new() {Id = "Roam_2", Name = "漫游列表", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                        new() {Id = "Roam_3", Name = "自动漫游", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                        new() {Id = "Roam_4", Name = "定时中继检测", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                        new() {Id = "Roam_5", Name = "中继超范围提示", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                        new() {Id = "Roam_6", Name = "有效等待时间", LeafLevel = 1, ParentName = "Roam", ByteOffsetIndex = 40},
                    }
                },
            };
            // Returned by a fresh list with no reference kept. Filtering AllNodes of this result
            // on ParentName equal to a parent Id gathers that parent's direct children. For
            // example, ParentName "Message_3" yields Message_3_1 and Message_3_2. A null
            // ParentName picks out the eight roots.
            return firstList;
        }
    }
}
