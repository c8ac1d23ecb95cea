/*
 * Builds a fixed settings menu tree of H1_Menu nodes with two roots. Root "RadioSettings"
 * (LeafLevel 0, ByteOffsetIndex 2, BitNum 6) has 48 children, RadioSettings_1 to RadioSettings_48,
 * each at LeafLevel 1 with ByteOffsetIndex 14 and ParentName equal to the root's Id. Root
 * "DeviceInformation" (LeafLevel 0, ByteOffsetIndex 2, BitNum 7) gets no Children. Both static
 * methods return trees with the same Ids, names, levels, offsets and order, one written compactly
 * and one expanded. Neither takes input or keeps state, and every call allocates a new list and
 * new nodes.
 */
namespace ZentaRo.Model.Spec.H1.Menu
{
    /// <summary>
    /// The class has only static methods and no fields, so no data is shared between calls and an
    /// instance of it carries nothing.
    /// </summary>
    public class H1_SettingMenu
    {
            /// <summary>
            /// Returns a new two-element list, with RadioSettings at index 0 and DeviceInformation
            /// at index 1. Every call builds the nodes again, so a caller can change one, for
            /// example a Name, without affecting the list a later call returns. The result equals
            /// that of SettingMenuData only as long as both method bodies are edited together.
            /// </summary>
            public static List<H1_Menu> NewSettingMenuData()
            {
            // The two roots share ByteOffsetIndex 2 and differ only in BitNum, 6 against 7. The
            // children set no BitNum, so theirs stays at the H1_Menu default. All 48 children
            // carry ByteOffsetIndex 14, so among them only Id, Name and list position tell one
            // from another. The Id suffix is the position plus one: Children[0] is RadioSettings_1
            // and Children[47] is RadioSettings_48.
            return new List<H1_Menu>()
            {
                new H1_Menu()
                {
                    // The children's ParentName repeats this Id string, not the Name label, and no
                    // child holds a reference to its parent node. Renaming this Id without
                    // changing all 48 ParentName values would break any lookup that matches
                    // ParentName against Id.
                    Id = "RadioSettings",
                    Name = "对讲机设置",
                    LeafLevel = 0,
                    ByteOffsetIndex = 2,
                    BitNum = 6,
                    Children = new List<H1_Menu>()
                    {
                        new H1_Menu() { Id = "RadioSettings_1", Name = "按键提示音", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_2", Name = "背光灯", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_3", Name = "日间/夜间", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_4", Name = "亮度", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_5", Name = "键盘锁", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_6", Name = "指示灯", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_7", Name = "密码", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_8", Name = "可选键锁", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_9", Name = "声控", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_10", Name = "跨段中转", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_11", Name = "信道显示方式", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_12", Name = "隐蔽模式", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_13", Name = "自动关机", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_14", Name = "语言选择", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_15", Name = "菜单保持时间", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_16", Name = "开机显示", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_17", Name = "背景显示", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_18", Name = "信道字体颜色", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_19", Name = "信道名颜色 A", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_20", Name = "信道名颜色 B", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_21", Name = "区域名颜色 A", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_22", Name = "区域名颜色 B", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_23", Name = "主信道选择", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_24", Name = "副信道隐藏", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_25", Name = "短信提示", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_26", Name = "呼叫铃声", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_27", Name = "频率步进", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_28", Name = "静噪常开级别", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_29", Name = "静噪加强级别", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_30", Name = "省电功能", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_31", Name = "单脉冲频率", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_32", Name = "扫描模式", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_33", Name = "Mic增益级别", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_34", Name = "固定时间静音", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_35", Name = "收音机功能", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_36", Name = "收音机监听", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_37", Name = "倒地报警", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_38", Name = "自动中继差频 A", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_39", Name = "自动中继差频 B", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_40", Name = "短信格式", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_41", Name = "键设定", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_42", Name = "CTCSS尾音消除", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_43", Name = "无信令尾音消除", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_44", Name = "信道切换类型", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_45", Name = "信道切换拨号类型", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_46", Name = "时区选择", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_47", Name = "时间显示", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 },
                        new H1_Menu() { Id = "RadioSettings_48", Name = "时间日期设置", LeafLevel = 1, ParentName = "RadioSettings", ByteOffsetIndex = 14 }
                    }
                },
                new H1_Menu()
                {
                    Id = "DeviceInformation",
                    Name = "设备信息",
                    LeafLevel = 0,
                    ByteOffsetIndex = 2,
                    BitNum = 7
                }
            };
        }

        /// <summary>
        /// Builds the same two-root tree as NewSettingMenuData, with each child written out as a
        /// multi-line initializer. Child for child, the Id, Name, LeafLevel, ParentName and
        /// ByteOffsetIndex values are equal, and every call again returns freshly allocated nodes.
        /// </summary>
        public static List<H1_Menu> SettingMenuData()
        {
            // The returned list holds two roots: RadioSettings with 48 Children and
            // DeviceInformation with no Children assigned, so that property keeps whatever H1_Menu
            // gives it.
            return new List<H1_Menu>()
            {
                new H1_Menu()
                 {
                     // These root values match the first root in NewSettingMenuData exactly:
                     // LeafLevel 0, ByteOffsetIndex 2 and BitNum 6.
                     Id = "RadioSettings",
                     Name = "对讲机设置",
                     LeafLevel = 0,
                     ByteOffsetIndex = 2,
                     BitNum = 6,
                     Children = new List<H1_Menu>
                     {
                         new H1_Menu()
                     {
                         // Each child below has the same shape: LeafLevel 1, ParentName
                         // "RadioSettings", ByteOffsetIndex 14 and no BitNum, so only Id and Name
                         // change from one entry to the next. The trailing commas and blank lines
                         // inside the initializers are allowed by C# and add no members.
                         Id="RadioSettings_1",
                         Name = "按键提示音",
                         LeafLevel = 1,
                         ParentName = "RadioSettings",
                         ByteOffsetIndex = 14,


                     },
                         new H1_Menu()
                     {
                         Id="RadioSettings_2",
                         Name = "背光灯",
                         LeafLevel = 1,
                         ParentName = "RadioSettings",



                         ByteOffsetIndex = 14,


                     },
                          new H1_Menu()
                     {
                              Id="RadioSettings_3",
                              Name = "日间/夜间",
                              LeafLevel = 1,
                              ParentName = "RadioSettings",



                               ByteOffsetIndex = 14,


                     },
                         new H1_Menu()
                     {
                          Id="RadioSettings_4",
                          Name = "亮度",
                          LeafLevel = 1,
                          ParentName = "RadioSettings",



                           ByteOffsetIndex = 14,


                     },
                          new H1_Menu()
                     {
                          Id="RadioSettings_5",
                           Name = "键盘锁",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",



                           ByteOffsetIndex = 14,

                     },
                          new H1_Menu()
                     {
                          Id="RadioSettings_6",
                           Name = "指示灯",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",


                           ByteOffsetIndex = 14,

                     }
                         ,new H1_Menu()
                     {
                          Id="RadioSettings_7",
                           Name = "密码",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",


                           ByteOffsetIndex = 14,


                     }
                          ,new H1_Menu()
                     {
                          Id="RadioSettings_8",
                           Name = "可选键锁",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",


                           ByteOffsetIndex = 14,


                     }
                         ,new H1_Menu()
                     {
                          Id="RadioSettings_9",
                           Name = "声控",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",


                           ByteOffsetIndex = 14,

                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_10",
                           Name = "跨段中转",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",

      
                           ByteOffsetIndex = 14,

                     }
                    ,new H1_Menu()
                     {
                         Id="RadioSettings_11",
                           Name = "信道显示方式",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",


                           ByteOffsetIndex = 14,

                     }
                    ,new H1_Menu()
                     {
                         Id="RadioSettings_12",
                           Name = "隐蔽模式",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",


                           ByteOffsetIndex = 14,


                     }
                    ,new H1_Menu()
                     {
                         Id="RadioSettings_13",
                           Name = "自动关机",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",


                           ByteOffsetIndex = 14,


                     }
                    ,new H1_Menu()
                     {
                         Id="RadioSettings_14",
                           Name = "语言选择",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",


                           ByteOffsetIndex = 14,

                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_15",
                           Name = "菜单保持时间",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",

                           ByteOffsetIndex = 14,


                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_16",
                           Name = "开机显示",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",

                           ByteOffsetIndex = 14,

                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_17",
                           Name = "背景显示",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",


                           ByteOffsetIndex = 14,


                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_18",
                           Name = "信道字体颜色",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",

                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_19",
                           Name = "信道名颜色 A",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",


                           ByteOffsetIndex = 14,


                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_20",
                           Name = "信道名颜色 B",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",

                           ByteOffsetIndex = 14,


                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_21",
                           Name = "区域名颜色 A",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_22",
                           Name = "区域名颜色 B",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_23",
                           Name = "主信道选择",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_24",
                           Name = "副信道隐藏",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_25",
                           Name = "短信提示",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_26",
                           Name = "呼叫铃声",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_27",
                           Name = "频率步进",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_28",
                           Name = "静噪常开级别",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_29",
                           Name = "静噪加强级别",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_30",
                           Name = "省电功能",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_31",
                           Name = "单脉冲频率",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_32",
                           Name = "扫描模式",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_33",
                           Name = "Mic增益级别",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_34",
                           Name = "固定时间静音",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_35",
                           Name = "收音机功能",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_36",
                           Name = "收音机监听",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_37",
                           Name = "倒地报警",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_38",
                           Name = "自动中继差频 A",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_39",
                           Name = "自动中继差频 B",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_40",
                           Name = "短信格式",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_41",
                           Name = "键设定",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_42",
                           Name = "CTCSS尾音消除",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_43",
                           Name = "无信令尾音消除",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_44",
                           Name = "信道切换类型",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_45",
                           Name = "信道切换拨号类型",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_46",
                           Name = "时区选择",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_47",
                           Name = "时间显示",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                    ,new H1_Menu()
                     {
                          Id="RadioSettings_48",
                           Name = "时间日期设置",
                           LeafLevel = 1,
                           ParentName = "RadioSettings",
                           ByteOffsetIndex = 14,
                     }
                     }
                 },
                new H1_Menu()
                 {
                     Id = "DeviceInformation",
                     Name = "设备信息",
                     LeafLevel = 0,
                     ByteOffsetIndex = 2,
                     BitNum = 7
                 }
            };
        }
    }
}
