/*
 * Builds the analog menu tree as plain H1_Menu objects: three top-level entries (ChannelInfo,
 * ContactBook, Scan), each with a Children list of level-1 entries. Both static methods hold the
 * same literal data and return a fresh list with fresh objects on every call, so one caller's
 * edits never reach another's result. A top-level entry sets ByteOffsetIndex and BitNum, while a
 * child sets only ByteOffsetIndex and a ParentName equal to its parent's Id. The two methods share
 * no code, so a change made in one does not reach the other.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.H1.Menu;

/// <summary>
/// Has no fields or instance state; all data lives inside the two static factory methods.
/// </summary>
public class H1_AnalogMenu
{
    /// <summary>
    /// Returns three top-level entries in a fixed order: ChannelInfo, ContactBook, Scan. Callers
    /// that index by position depend on this order.
    /// </summary>
    public static List<H1_Menu> NewAnalogMenuData()
    {
        // A new list on each call, so adding or removing entries in the result leaves later calls
        // unaffected.
        var menu = new List<H1_Menu>();


        // LeafLevel 0 marks a top-level entry; this one is the only top-level entry with
        // ByteOffsetIndex 1, using BitNum 1 there.
        var item1 = new H1_Menu { Id = "ChannelInfo", Name = "信道信息", LeafLevel = 0, ByteOffsetIndex = 1, BitNum = 1 };
        // 32 children, Ids ChannelInfo_1 to ChannelInfo_32, numbered by position from 1. All share
        // ByteOffsetIndex 26 and leave BitNum unset, so whatever default H1_Menu gives applies to
        // each. A new child should follow the same Id pattern, LeafLevel 1 and a ParentName
        // matching the parent's Id.
        item1.Children = new List<H1_Menu> {
            new() { Id = "ChannelInfo_1", Name = "添加信道", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_2", Name = "删除信道", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_3", Name = "信道类型", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_4", Name = "信道名称", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_5", Name = "接收频率", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_6", Name = "发射频率", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_7", Name = "修正频率", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_8", Name = "功率级别", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_9", Name = "宽窄带", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_10", Name = "超时定时器", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_11", Name = "CTCSS/DCS 解码", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_12", Name = "CTCSS/DCS 编码", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_13", Name = "CTCSS/DCS 编解码", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_14", Name = "繁忙信道锁定", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_15", Name = "可选信令", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_16", Name = "PTT-ID", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_17", Name = "接收信令系统", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_18", Name = "DTMF ID", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_19", Name = "接收静噪模式", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_20", Name = "监听静噪模式", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_21", Name = "切换信道静噪模式", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_22", Name = "载波静噪级别", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_23", Name = "脱网", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_24", Name = "倒频", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_25", Name = "发射禁止", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},

            new() { Id = "ChannelInfo_26", Name = "自动复位模式", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_27", Name = "自动复位时间", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_28", Name = "报警系统列表", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_29", Name = "紧急警报指示", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_30", Name = "紧急警报回复", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_31", Name = "紧急呼叫提示", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_32", Name = "亚音匹配解码", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},

        };
        // Added first, so it sits at index 0 of the returned list.
        menu.Add(item1);



        // Shares ByteOffsetIndex 0 with Scan; the two are told apart only by BitNum, 7 here
        // against 6 for Scan.
        var item2 = new H1_Menu { Id = "ContactBook", Name = "通讯簿", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 7 };
        // All three ContactBook children point at byte 42, and each carries its own Id string.
        item2.Children = new List<H1_Menu> {
            new() { Id ="ContactBook_1", Name = "联系人列表", LeafLevel = 1 ,ParentName = "ContactBook", ByteOffsetIndex = 42},
            new() { Id ="ContactBook_2", Name = "新建联系人", LeafLevel = 1, ParentName = "ContactBook", ByteOffsetIndex = 42 },
            new() { Id ="ContactBook_3", Name = "手动拨号", LeafLevel = 1, ParentName = "ContactBook", ByteOffsetIndex = 42 },
        };
        // Index 1 of the returned list.
        menu.Add(item2);




        // Same ByteOffsetIndex 0 as ContactBook, with BitNum 6, so the pair (0, 6) stays distinct
        // from ContactBook's (0, 7).
        var item3 = new H1_Menu { Id = "Scan", Name = "扫描", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 6 };
        // Four children, Scan_1 to Scan_4, all at ByteOffsetIndex 41 with ParentName "Scan".
        item3.Children = new List<H1_Menu> {
            new() { Id = "Scan_1", Name = "扫描开关", LeafLevel = 1 ,ParentName = "Scan", ByteOffsetIndex = 41},
            new() { Id = "Scan_2", Name = "CTCSS 扫描", LeafLevel = 1 ,ParentName = "Scan", ByteOffsetIndex = 41},
            new() { Id = "Scan_3", Name = "DCS 扫描", LeafLevel = 1 ,ParentName = "Scan", ByteOffsetIndex = 41},
            new() { Id = "Scan_4", Name = "扫描列表", LeafLevel = 1 ,ParentName = "Scan", ByteOffsetIndex = 41},
        };
        // Index 2, the last top-level entry.
        menu.Add(item3);

        // The list always holds exactly these three entries with their children filled in; nothing
        // here returns null or an empty list.
        return menu;
    }

    /// <summary>
    /// Produces the same tree as NewAnalogMenuData: same Ids, names, levels, offsets and bit
    /// numbers, in the same order. It builds its own objects, so results from the two methods are
    /// never the same instances.
    /// </summary>
    public static List<H1_Menu> AnalogMenuData()
    {
        // Fresh list per call, as in NewAnalogMenuData.
        var menu = new List<H1_Menu>();


        // ChannelInfo again at ByteOffsetIndex 1, BitNum 1, matching the entry built by
        // NewAnalogMenuData.
        var item1 = new H1_Menu { Id = "ChannelInfo", Name = "信道信息", LeafLevel = 0, ByteOffsetIndex = 1, BitNum = 1 };
        // Same 32 children as in NewAnalogMenuData, Ids ChannelInfo_1 to ChannelInfo_32 at
        // ByteOffsetIndex 26. An edit made to only one of the two lists makes the methods return
        // different trees.
        item1.Children = new List<H1_Menu> {
            new() { Id = "ChannelInfo_1", Name = "添加信道", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_2", Name = "删除信道", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_3", Name = "信道类型", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_4", Name = "信道名称", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_5", Name = "接收频率", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_6", Name = "发射频率", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_7", Name = "修正频率", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_8", Name = "功率级别", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_9", Name = "宽窄带", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_10", Name = "超时定时器", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_11", Name = "CTCSS/DCS 解码", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_12", Name = "CTCSS/DCS 编码", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_13", Name = "CTCSS/DCS 编解码", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_14", Name = "繁忙信道锁定", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_15", Name = "可选信令", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_16", Name = "PTT-ID", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_17", Name = "接收信令系统", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_18", Name = "DTMF ID", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_19", Name = "接收静噪模式", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_20", Name = "监听静噪模式", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_21", Name = "切换信道静噪模式", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_22", Name = "载波静噪级别", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_23", Name = "脱网", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_24", Name = "倒频", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_25", Name = "发射禁止", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},

            new() { Id = "ChannelInfo_26", Name = "自动复位模式", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_27", Name = "自动复位时间", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_28", Name = "报警系统列表", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_29", Name = "紧急警报指示", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_30", Name = "紧急警报回复", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_31", Name = "紧急呼叫提示", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},
            new() { Id = "ChannelInfo_32", Name = "亚音匹配解码", LeafLevel = 1 ,ParentName = "ChannelInfo", ByteOffsetIndex = 26},

        };
        // Index 0 of this method's result.
        menu.Add(item1);



        // ByteOffsetIndex 0 with BitNum 7, matching NewAnalogMenuData's ContactBook entry.
        var item2 = new H1_Menu { Id = "ContactBook", Name = "通讯簿", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 7 };
        // Three children at ByteOffsetIndex 42, each naming "ContactBook" as ParentName.
        item2.Children = new List<H1_Menu> {
            new() { Id ="ContactBook_1", Name = "联系人列表", LeafLevel = 1 ,ParentName = "ContactBook", ByteOffsetIndex = 42},
            new() { Id ="ContactBook_2", Name = "新建联系人", LeafLevel = 1, ParentName = "ContactBook", ByteOffsetIndex = 42 },
            new() { Id ="ContactBook_3", Name = "手动拨号", LeafLevel = 1, ParentName = "ContactBook", ByteOffsetIndex = 42 },
        };
        // Index 1 of this method's result.
        menu.Add(item2);




        // ByteOffsetIndex 0 with BitNum 6, the same pair used by NewAnalogMenuData's Scan entry.
        var item3 = new H1_Menu { Id = "Scan", Name = "扫描", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 6 };
        // Four children at ByteOffsetIndex 41, Scan_1 to Scan_4.
        item3.Children = new List<H1_Menu> {
            new() { Id = "Scan_1", Name = "扫描开关", LeafLevel = 1 ,ParentName = "Scan", ByteOffsetIndex = 41},
            new() { Id = "Scan_2", Name = "CTCSS 扫描", LeafLevel = 1 ,ParentName = "Scan", ByteOffsetIndex = 41},
            new() { Id = "Scan_3", Name = "DCS 扫描", LeafLevel = 1 ,ParentName = "Scan", ByteOffsetIndex = 41},
            new() { Id = "Scan_4", Name = "扫描列表", LeafLevel = 1 ,ParentName = "Scan", ByteOffsetIndex = 41},
        };
        // Index 2, closing the three-entry list.
        menu.Add(item3);

        // Returns the finished tree; as with the other method, the caller owns the list and every
        // object in it.
        return menu;
    }
}
