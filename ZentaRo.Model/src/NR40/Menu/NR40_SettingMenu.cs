/*
 * Builds the NR40 settings menu as a two-level tree of NR40_Menu objects, returned by two static
 * factories that currently produce the same contents. Each tree has two roots: RadioSettings,
 * which holds forty-eight leaf entries, and DeviceInformation, which sets no children. Roots carry
 * LeafLevel 0, a ByteOffsetIndex and a BitNum; leaves carry LeafLevel 1, ByteOffsetIndex 14, and a
 * ParentName that repeats the root's Id. The class keeps no state and every value is a hard-coded
 * literal, so the menu changes only by editing the lists here.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.NR40.Menu
{
    /// <summary>
    /// Holds only static factory methods and no fields, so creating an instance offers nothing the
    /// static calls do not. Both factories spell out the whole tree inline, so an added, removed or
    /// renamed entry has to be written into each method separately if their results are to stay the
    /// same.
    /// </summary>
    public class NR40_SettingMenu
    {
        /// <summary>
        /// Builds the tree with nested collection and object initializers and returns it directly,
        /// with no caching, lookup or input. The result's order follows the source order: index 0
        /// is RadioSettings and index 1 is DeviceInformation, and RadioSettings.Children runs from
        /// RadioSettings_1 at index 0 to RadioSettings_48 at index 47. Any code that picks entries
        /// by position depends on that order, so reordering the initializers changes what such code
        /// finds.
        /// </summary>
        public static List<NR40_Menu> NewSettingMenuData()
        {
            // A new List is created on every call, so the caller owns the result and may add,
            // remove or edit entries without affecting any list returned by an earlier or later
            // call.
            return new List<NR40_Menu>
            {
                new NR40_Menu()
                {
                    // The RadioSettings root. Its Id is the exact string each of its forty-eight
                    // children stores in ParentName, so renaming it here without updating all of
                    // those leaves breaks the name link between child and parent. It shares
                    // ByteOffsetIndex 2 with DeviceInformation and is told apart from it by
                    // BitNum, which is 6 here and 7 there. Its Children list is built inline with
                    // one NR40_Menu per leaf, and LeafLevel 0 marks it as a top-level entry, one
                    // level above its children.
                    Id = "RadioSettings",
                    Name = "对讲机设置",
                    LeafLevel = 0,
                    ByteOffsetIndex = 2,
                    BitNum = 6,
                    Children = new List<NR40_Menu>()
                    {
                        new NR40_Menu()
                        {
                            // First of forty-eight leaves that all follow one pattern: Id is
                            // RadioSettings_ plus a number from 1 to 48 equal to list position
                            // plus one, Name is a Chinese label, LeafLevel is 1, ParentName is
                            // RadioSettings and ByteOffsetIndex is 14. No leaf sets BitNum or
                            // Children, so those keep whatever defaults NR40_Menu gives them, and
                            // since every leaf shares offset 14, the shown values tell leaves
                            // apart only by Id, Name and position. Inserting a leaf mid-list
                            // without renumbering the later Ids ends the suffix pattern; for
                            // example, a new leaf at index 5 would leave RadioSettings_6 at index
                            // 6.
                            Id = "RadioSettings_1",
                            Name = "按键提示音",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_2",
                            Name = "背光灯",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_3",
                            Name = "日间/夜间",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_4",
                            Name = "亮度",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_5",
                            Name = "键盘锁",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_6",
                            Name = "指示灯",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_7",
                            Name = "密码",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_8",
                            Name = "可选键锁",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_9",
                            Name = "声控",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_10",
                            Name = "跨段中转",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_11",
                            Name = "信道显示方式",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_12",
                            Name = "隐蔽模式",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_13",
                            Name = "自动关机",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_14",
                            Name = "语言选择",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_15",
                            Name = "菜单保持时间",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_16",
                            Name = "开机显示",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_17",
                            Name = "背景显示",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_18",
                            Name = "信道字体颜色",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_19",
                            Name = "信道名颜色 A",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_20",
                            Name = "信道名颜色 B",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_21",
                            Name = "区域名颜色 A",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_22",
                            Name = "区域名颜色 B",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_23",
                            Name = "主信道选择",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_24",
                            Name = "副信道隐藏",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_25",
                            Name = "短信提示",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_26",
                            Name = "呼叫铃声",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_27",
                            Name = "频率步进",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_28",
                            Name = "静噪常开级别",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_29",
                            Name = "静噪加强级别",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_30",
                            Name = "省电功能",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_31",
                            Name = "单脉冲频率",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_32",
                            Name = "扫描模式",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_33",
                            Name = "Mic增益级别",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_34",
                            Name = "固定时间静音",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_35",
                            Name = "收音机功能",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_36",
                            Name = "收音机监听",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_37",
                            Name = "倒地报警",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_38",
                            Name = "自动中继差频 A",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_39",
                            Name = "自动中继差频 B",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_40",
                            Name = "短信格式",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_41",
                            Name = "键设定",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_42",
                            Name = "CTCSS尾音消除",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_43",
                            Name = "无信令尾音消除",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_44",
                            Name = "信道切换类型",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_45",
                            Name = "信道切换拨号类型",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_46",
                            Name = "时区选择",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_47",
                            Name = "时间显示",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_48",
                            Name = "时间日期设置",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                    }
                },

                new NR40_Menu()
                {
                    Id = "DeviceInformation",
                    Name = "设备信息",
                    LeafLevel = 0,
                    ByteOffsetIndex = 2,
                    BitNum = 7,
                },


            };
        }

        /// <summary>
        /// Each call allocates fifty NR40_Menu objects anew, the two roots plus forty-eight leaves,
        /// along with the outer list and the Children list. Results from the two methods, or from
        /// two calls to one method, therefore share no nodes, and editing a node in one result
        /// leaves every other result as it was.
        /// </summary>
        public static List<NR40_Menu> SettingMenuData()
        {
            // The second root below, DeviceInformation, sets ByteOffsetIndex 2, BitNum 7 and
            // LeafLevel 0 but neither Children nor ParentName. Whether its Children ends up null
            // or empty depends on NR40_Menu's default, not on anything set here.
            return new List<NR40_Menu>
            {
                new NR40_Menu()
                {
                    // This root and its leaves mirror the RadioSettings root of NewSettingMenuData
                    // field for field: Id RadioSettings, LeafLevel 0, ByteOffsetIndex 2, BitNum 6,
                    // and the same forty-eight children in the same order. For the two factories
                    // to keep returning equal trees, an edit to any of these values has to be
                    // repeated in the other method.
                    Id = "RadioSettings",
                    Name = "对讲机设置",
                    LeafLevel = 0,
                    ByteOffsetIndex = 2,
                    BitNum = 6,
                    Children = new List<NR40_Menu>()
                    {
                        new NR40_Menu()
                        {
                            // Leaf entries run from RadioSettings_1 (按键提示音) to RadioSettings_48
                            // (时间日期设置), with the same Ids and Names, in the same order, as the
                            // first method's leaves. Each one again has ParentName RadioSettings,
                            // which must equal the Id of the root above for the child-to-parent
                            // name link to hold, and LeafLevel 1, one more than the root's 0.
                            Id = "RadioSettings_1",
                            Name = "按键提示音",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_2",
                            Name = "背光灯",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_3",
                            Name = "日间/夜间",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_4",
                            Name = "亮度",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_5",
                            Name = "键盘锁",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_6",
                            Name = "指示灯",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_7",
                            Name = "密码",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_8",
                            Name = "可选键锁",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_9",
                            Name = "声控",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_10",
                            Name = "跨段中转",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_11",
                            Name = "信道显示方式",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_12",
                            Name = "隐蔽模式",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_13",
                            Name = "自动关机",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_14",
                            Name = "语言选择",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_15",
                            Name = "菜单保持时间",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_16",
                            Name = "开机显示",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_17",
                            Name = "背景显示",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_18",
                            Name = "信道字体颜色",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_19",
                            Name = "信道名颜色 A",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_20",
                            Name = "信道名颜色 B",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_21",
                            Name = "区域名颜色 A",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_22",
                            Name = "区域名颜色 B",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_23",
                            Name = "主信道选择",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_24",
                            Name = "副信道隐藏",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_25",
                            Name = "短信提示",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_26",
                            Name = "呼叫铃声",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_27",
                            Name = "频率步进",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_28",
                            Name = "静噪常开级别",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_29",
                            Name = "静噪加强级别",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_30",
                            Name = "省电功能",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_31",
                            Name = "单脉冲频率",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_32",
                            Name = "扫描模式",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_33",
                            Name = "Mic增益级别",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_34",
                            Name = "固定时间静音",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_35",
                            Name = "收音机功能",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_36",
                            Name = "收音机监听",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_37",
                            Name = "倒地报警",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_38",
                            Name = "自动中继差频 A",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_39",
                            Name = "自动中继差频 B",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_40",
                            Name = "短信格式",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_41",
                            Name = "键设定",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_42",
                            Name = "CTCSS尾音消除",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_43",
                            Name = "无信令尾音消除",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_44",
                            Name = "信道切换类型",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_45",
                            Name = "信道切换拨号类型",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_46",
                            Name = "时区选择",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_47",
                            Name = "时间显示",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                        new NR40_Menu()
                        {
                            Id = "RadioSettings_48",
                            Name = "时间日期设置",
                            LeafLevel = 1,
                            ParentName = "RadioSettings",
                            ByteOffsetIndex = 14,
                        },
                    }
                },

                new NR40_Menu()
                {
                    Id = "DeviceInformation",
                    Name = "设备信息",
                    LeafLevel = 0,
                    ByteOffsetIndex = 2,
                    BitNum = 7,
                },


            };
        }



    }
}
