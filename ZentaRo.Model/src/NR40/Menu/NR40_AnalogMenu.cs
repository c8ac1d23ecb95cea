/*
 * Supplies the NR40 analog menu as a two-level tree of NR40_Menu objects. Two static factories
 * each build an independent copy with identical content. Every call allocates three top-level
 * entries and 39 children (32 under ChannelInfo, 3 under ContactBook, 4 under Scan), so changing a
 * returned list or its entries never reaches another caller or the other method. A child is tied
 * to its parent twice, by nesting in Children and by ParentName matching the parent's Id, so an
 * edit has to keep both links in step. No state is shared, and the methods may be called in any
 * order.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.NR40.Menu
{
    /// <summary>
    /// Static data for the NR40 analog function tree whose menu entries can be enabled on the
    /// radio. There are three groups: channel information, the contact book and scanning.
    /// </summary>
    public class NR40_AnalogMenu
    {
        /// <summary>
        /// Builds a new tree on every call, so callers may edit or toggle entries without affecting
        /// any other caller. The content is entry for entry the same as AnalogMenuData.
        /// </summary>
        public static List<NR40_Menu> NewAnalogMenuData()
        {
            // The result comes from a single expression of nested collection and object
            // initializers, with no loop or lookup. The top-level list order is ChannelInfo,
            // ContactBook, Scan. Within each group, the Id suffix equals the child's list index
            // plus one: for example, ChannelInfo_16 is Children[15] and Scan_4 is Children[3]. Any
            // property an initializer leaves out keeps whatever default NR40_Menu gives it, which
            // covers BitNum on every child and Children on every leaf. Inserting a child in the
            // middle of a group shifts the index of every later sibling, so the index-to-Id
            // relation holds only if the later Ids are renumbered too.
            return new List<NR40_Menu>()
            {
                new NR40_Menu(){
                    // A top-level entry has LeafLevel 0 and names its place by ByteOffsetIndex and
                    // BitNum. Here that is byte 1, bit 1. The other top-level entries use byte 0
                    // with bits 7 and 6.
                    Id="ChannelInfo",
                    Name ="信道信息",
                    LeafLevel = 0,
                    ByteOffsetIndex =1,
                    BitNum = 1,
                    Children= new List<NR40_Menu>(){
                        new NR40_Menu(){
                            // A child entry has LeafLevel 1, and its ParentName equals the
                            // parent's Id. All channel-information children give ByteOffsetIndex
                            // 26 and set no BitNum, so they differ only in Id, Name and position
                            // in the list. Their order is kept as written.
                            Id="ChannelInfo_1",
                            Name ="添加信道",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26,
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_2",
                            Name ="删除信道",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_3",
                            Name ="信道类型",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_4",
                            Name ="信道名称",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_5",
                            Name ="接收频率",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_6",
                            Name ="发射频率",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_7",
                            Name ="修正频率",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_8",
                            Name ="功率级别",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_9",
                            Name ="宽窄带",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_10",
                            Name ="超时定时器",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_11",
                            Name ="CTCSS/DCS 解码",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_12",
                            Name ="CTCSS/DCS 编码",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_13",
                            Name ="CTCSS/DCS 编解码",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_14",
                            Name ="繁忙信道锁定",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_15",
                            Name ="可选信令",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_16",
                            Name ="PTT-ID",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_17",
                            Name ="接收信令系统",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_18",
                            Name ="DTMF ID",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_19",
                            Name ="接收静噪模式",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_20",
                            Name ="监听静噪模式",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_21",
                            Name ="切换信道静噪模式",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_22",
                            Name ="载波静噪级别",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_23",
                            Name ="脱网",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_24",
                            Name ="倒频",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_25",
                            Name ="发射禁止",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_26",
                            Name ="自动复位模式",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_27",
                            Name ="自动复位时间",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_28",
                            Name ="报警系统列表",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_29",
                            Name ="紧急警报指示",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_30",
                            Name ="紧急警报回复",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_31",
                            Name ="紧急呼叫提示",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_32",
                            Name ="亚音匹配解码",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                    }
                },
                new NR40_Menu(){
                    Id="ContactBook",
                    Name ="通讯簿",
                    LeafLevel = 0,
                    ByteOffsetIndex =0,
                    BitNum = 7,
                    Children= new List<NR40_Menu>(){
                        new NR40_Menu(){
                            // The contact-book children all give ByteOffsetIndex 42, and none sets
                            // BitNum. Their Ids are numbered in list order.
                            Id="ContactBook_1",
                            Name ="联系人列表",
                            LeafLevel = 1,
                            ParentName = "ContactBook",
                            ByteOffsetIndex =42
                        },
                        new NR40_Menu(){
                            Id="ContactBook_2",
                            Name ="新建联系人",
                            LeafLevel = 1,
                            ParentName = "ContactBook",
                            ByteOffsetIndex =42
                        },
                        new NR40_Menu(){
                            Id="ContactBook_3",
                            Name ="手动拨号",
                            LeafLevel = 1,
                            ParentName = "ContactBook",
                            ByteOffsetIndex =42
                        },
                    }
                },
                new NR40_Menu(){
                    Id="Scan",
                    Name ="扫描",
                    LeafLevel = 0,
                    ByteOffsetIndex =0,
                    BitNum = 6,
                    Children= new List<NR40_Menu>(){
                        new NR40_Menu(){
                            // The scan children all give ByteOffsetIndex 41, and none sets BitNum.
                            // Their order runs from the scan switch through tone scanning to the
                            // scan list.
                            Id="Scan_1",
                            Name ="扫描开关",
                            LeafLevel = 1,
                            ParentName = "Scan",
                            ByteOffsetIndex =41
                        },
                        new NR40_Menu(){
                            Id="Scan_2",
                            Name ="CTCSS 扫描",
                            LeafLevel = 1,
                            ParentName = "Scan",
                            ByteOffsetIndex =41
                        },
                        new NR40_Menu(){
                            Id="Scan_3",
                            Name ="DCS 扫描",
                            LeafLevel = 1,
                            ParentName = "Scan",
                            ByteOffsetIndex =41
                        },
                        new NR40_Menu(){
                            Id="Scan_4",
                            Name ="扫描列表",
                            LeafLevel = 1,
                            ParentName = "Scan",
                            ByteOffsetIndex =41
                        },
                    }
                },
            };
        }

        /// <summary>
        /// Builds a new tree on every call, with the same entries, values and order as
        /// NewAnalogMenuData. A change made to one method's data is not reflected in the other.
        /// </summary>
        public static List<NR40_Menu> AnalogMenuData()
        {
            // The tree is built the same way as in NewAnalogMenuData, as one initializer
            // expression yielding 42 fresh objects per call. Since the two methods do not share
            // code, keeping them "entry for entry the same" depends on editing both bodies
            // identically. All 42 Ids are distinct across the whole tree, so a search by Id over
            // the top-level entries and their children finds at most one match. The trailing comma
            // after ByteOffsetIndex in ChannelInfo_1 is allowed in C# object initializers and
            // changes nothing.
            return new List<NR40_Menu>()
            {
                new NR40_Menu(){
                    // Same as the first tree: this top-level entry sits at byte 1, bit 1, while
                    // the contact book and scan entries sit at byte 0, bits 7 and 6.
                    Id="ChannelInfo",
                    Name ="信道信息",
                    LeafLevel = 0,
                    ByteOffsetIndex =1,
                    BitNum = 1,
                    Children= new List<NR40_Menu>(){
                        new NR40_Menu(){
                            // Each child's ParentName must equal its parent's Id. All children
                            // here give ByteOffsetIndex 26 and set no BitNum, so their position in
                            // the list is the only thing besides Id and Name that separates them.
                            Id="ChannelInfo_1",
                            Name ="添加信道",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26,
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_2",
                            Name ="删除信道",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_3",
                            Name ="信道类型",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_4",
                            Name ="信道名称",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_5",
                            Name ="接收频率",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_6",
                            Name ="发射频率",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_7",
                            Name ="修正频率",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_8",
                            Name ="功率级别",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_9",
                            Name ="宽窄带",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_10",
                            Name ="超时定时器",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_11",
                            Name ="CTCSS/DCS 解码",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_12",
                            Name ="CTCSS/DCS 编码",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_13",
                            Name ="CTCSS/DCS 编解码",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_14",
                            Name ="繁忙信道锁定",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_15",
                            Name ="可选信令",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_16",
                            Name ="PTT-ID",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_17",
                            Name ="接收信令系统",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_18",
                            Name ="DTMF ID",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_19",
                            Name ="接收静噪模式",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_20",
                            Name ="监听静噪模式",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_21",
                            Name ="切换信道静噪模式",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_22",
                            Name ="载波静噪级别",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_23",
                            Name ="脱网",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_24",
                            Name ="倒频",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_25",
                            Name ="发射禁止",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_26",
                            Name ="自动复位模式",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_27",
                            Name ="自动复位时间",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_28",
                            Name ="报警系统列表",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_29",
                            Name ="紧急警报指示",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_30",
                            Name ="紧急警报回复",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_31",
                            Name ="紧急呼叫提示",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                        new NR40_Menu(){
                            Id="ChannelInfo_32",
                            Name ="亚音匹配解码",
                            LeafLevel = 1,
                            ParentName = "ChannelInfo",
                            ByteOffsetIndex =26
                        },
                    }
                },
                new NR40_Menu(){
                    Id="ContactBook",
                    Name ="通讯簿",
                    LeafLevel = 0,
                    ByteOffsetIndex =0,
                    BitNum = 7,
                    Children= new List<NR40_Menu>(){
                        new NR40_Menu(){
                            // As in the first tree, these three children share ByteOffsetIndex 42,
                            // and their Ids are numbered in list order.
                            Id="ContactBook_1",
                            Name ="联系人列表",
                            LeafLevel = 1,
                            ParentName = "ContactBook",
                            ByteOffsetIndex =42
                        },
                        new NR40_Menu(){
                            Id="ContactBook_2",
                            Name ="新建联系人",
                            LeafLevel = 1,
                            ParentName = "ContactBook",
                            ByteOffsetIndex =42
                        },
                        new NR40_Menu(){
                            Id="ContactBook_3",
                            Name ="手动拨号",
                            LeafLevel = 1,
                            ParentName = "ContactBook",
                            ByteOffsetIndex =42
                        },
                    }
                },
                new NR40_Menu(){
                    Id="Scan",
                    Name ="扫描",
                    LeafLevel = 0,
                    ByteOffsetIndex =0,
                    BitNum = 6,
                    Children= new List<NR40_Menu>(){
                        new NR40_Menu(){
                            // These scan children share ByteOffsetIndex 41 and set no BitNum, so
                            // their list order is kept as written.
                            Id="Scan_1",
                            Name ="扫描开关",
                            LeafLevel = 1,
                            ParentName = "Scan",
                            ByteOffsetIndex =41
                        },
                        new NR40_Menu(){
                            Id="Scan_2",
                            Name ="CTCSS 扫描",
                            LeafLevel = 1,
                            ParentName = "Scan",
                            ByteOffsetIndex =41
                        },
                        new NR40_Menu(){
                            Id="Scan_3",
                            Name ="DCS 扫描",
                            LeafLevel = 1,
                            ParentName = "Scan",
                            ByteOffsetIndex =41
                        },
                        new NR40_Menu(){
                            Id="Scan_4",
                            Name ="扫描列表",
                            LeafLevel = 1,
                            ParentName = "Scan",
                            ByteOffsetIndex =41
                        },
                    }
                },
            };
        }
    }
}
