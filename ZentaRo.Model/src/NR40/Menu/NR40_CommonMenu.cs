/*
 * Builds the NR40 common menu as a tree of NR40_Menu nodes for callers to use. The tree has five
 * top-level entries, and three of them carry nested Children lists up to two levels deep. The two
 * static methods return the same tree, and each call builds it from scratch. Every child links
 * back to its parent through ParentName, which holds the parent's Id rather than its display Name.
 * Each node's LeafLevel equals its depth: 0 for top level, 1 for children and 2 for grandchildren.
 * Nothing is shared or cached between calls, so no call order is required.
 */
namespace ZentaRo.Model.Spec.NR40.Menu;

/// <summary>
/// Static factory holder with no instance state. Its two methods are separate object-initializer
/// literals with identical content, so a change to one method's tree does not reach the other.
/// Keeping them equal means editing both by hand. The tree has 56 nodes in total: 5 at level 0, 29
/// at level 1 (4 under GPSOption, 12 under Bluetooth, 13 under APRS) and 18 at level 2 (4 under
/// Bluetooth_12, 7 under APRS_2, 4 under APRS_3, 7 under APRS_5).
/// </summary>
public class NR40_CommonMenu
{
    /// <summary>
    /// Returns a freshly allocated list, and every node in it is a new object, so a caller may
    /// reorder or edit nodes without affecting the next caller. Ids follow the pattern parent Id,
    /// underscore, 1-based position. For example, "Bluetooth_12_3" is the third child of
    /// "Bluetooth_12", which is itself the twelfth child of "Bluetooth". Ids are unique across the
    /// whole tree, but Names are not: "PTT上报模式" appears under both APRS_2 and APRS_3. A lookup
    /// meant to find one node should therefore go by Id, not Name.
    /// </summary>
    public static List<NR40_Menu> NewCommonMenuData()
    {
        // All five top-level entries use ByteOffsetIndex 0 and differ only in BitNum, which takes
        // the values 1 to 5 once each. The list order (Setting 4, Zone 5, GPSOption 3, Bluetooth
        // 1, APRS 2) does not follow BitNum order, so position in the list and BitNum are
        // independent. A new top-level entry keeps the BitNum values distinct only if it takes a
        // number not already used. Child nodes set no BitNum, and all siblings in a group share
        // one ByteOffsetIndex. The groups use 4 for GPSOption, 6 for Bluetooth, 8 for APRS, 5 for
        // Bluetooth_12, 11 for APRS_2, 12 for APRS_3 and 13 for APRS_5. Within a group, siblings
        // differ only by Id, Name and list position.
        return new List<NR40_Menu>()
        {
            new NR40_Menu(){ Id="Setting", Name = "设置", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 4 },
            new NR40_Menu(){ Id="Zone", Name = "区域", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 5 },

            new NR40_Menu()
            {
                Id="GPSOption", Name = "GPS 选项", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 3,
                Children = new List<NR40_Menu>()
                {
                    new NR40_Menu(){ Id="GPSOption_1", Name = "GPS 开关", LeafLevel = 1, 
                        ParentName = "GPSOption", ByteOffsetIndex = 4 },
                    new NR40_Menu(){ Id="GPSOption_2", Name = "GPS 模式", LeafLevel = 1, ParentName = "GPSOption", ByteOffsetIndex = 4 },
                    new NR40_Menu(){ Id="GPSOption_3", Name = "开机测试", LeafLevel = 1, ParentName = "GPSOption", ByteOffsetIndex = 4 },
                    new NR40_Menu(){ Id="GPSOption_4", Name = "GPS 信息", LeafLevel = 1, ParentName = "GPSOption", ByteOffsetIndex = 4 },
                }
            },
            
            new NR40_Menu()
            {
                Id="Bluetooth", Name = "蓝牙", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 1,
                Children = new List<NR40_Menu>()
                {
                    new NR40_Menu(){ Id="Bluetooth_1", Name = "Bluetooth On/Off", LeafLevel = 1,
                        ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_2", Name = "蓝牙耳机匹配", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_3", Name = "蓝牙广播名称", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_4", Name = "连接设备名称", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_5", Name = "BluetoothHoldTime", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_6", Name = "BluetoothRxDelay", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_7", Name = "蓝牙下本机麦克风", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_8", Name = "蓝牙下本机喇叭", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_9", Name = "蓝牙麦克风增益", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_10", Name = "蓝牙喇叭增益", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_11", Name = "蓝牙PIN码", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    
                    new NR40_Menu()
                    {
                        Id="Bluetooth_12", Name = "蓝牙PTT", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6,
                        Children = new List<NR40_Menu>()
                        {
                            new NR40_Menu(){ Id="Bluetooth_12_1", Name = "PTT配对", LeafLevel = 2, ParentName = "Bluetooth_12",
                                ByteOffsetIndex = 5 },
                            new NR40_Menu(){ Id="Bluetooth_12_2", Name = "PTT保持", LeafLevel = 2, ParentName = "Bluetooth_12",
                                ByteOffsetIndex = 5 },
                            new NR40_Menu(){ Id="Bluetooth_12_3", Name = "PTT设备名称", LeafLevel = 2, ParentName = "Bluetooth_12",
                                ByteOffsetIndex = 5 },
                            new NR40_Menu(){ Id="Bluetooth_12_4", Name = "PTT电压", LeafLevel = 2, ParentName = "Bluetooth_12",
                                ByteOffsetIndex = 5 },
                        }
                    }
                }
            },

            new NR40_Menu()
            {
                Id="APRS", Name = "APRS选项", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 2, 
                Children = new List<NR40_Menu>()
                {
                    new NR40_Menu(){ Id="APRS_1", Name = "APRS模式", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    
                    new NR40_Menu()
                    {
                        Id = "APRS_2", Name = "模拟APRS设置", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8,
                        Children = new List<NR40_Menu>()
                        {
                            new NR40_Menu(){ Id="APRS_2_1", Name = "PTT上报模式", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_2", Name = "我的呼号", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_3", Name = "筛选功能", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_4", Name = "标准信息文本输入", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_5", Name = "数字路径", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_6", Name = "移动符号", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_7", Name = "位置备注", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                        }
                    },
                    
                    new NR40_Menu()
                    {
                        Id = "APRS_3", Name = "数字APRS设置", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8,
                        Children = new List<NR40_Menu>()
                        {
                            new NR40_Menu(){ Id="APRS_3_1", Name = "PTT上报模式", LeafLevel = 2, ParentName = "APRS_3",
                                ByteOffsetIndex = 12 },
                            new NR40_Menu(){ Id="APRS_3_2", Name = "上报信道", LeafLevel = 2, ParentName = "APRS_3",
                                ByteOffsetIndex = 12 },
                            new NR40_Menu(){ Id="APRS_3_3", Name = "上报时隙", LeafLevel = 2, ParentName = "APRS_3",
                                ByteOffsetIndex = 12 },
                            new NR40_Menu(){ Id="APRS_3_4", Name = "上报 ID", LeafLevel = 2, ParentName = "APRS_3",
                                ByteOffsetIndex = 12 },
                        }
                    },
                    
                    new NR40_Menu(){ Id="APRS_4", Name = "我的位置设置", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    
                    new NR40_Menu()
                    {
                        Id = "APRS_5", Name = "APRS显示单位", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8,
                        Children = new List<NR40_Menu>()
                        {
                            new NR40_Menu(){ Id="APRS_5_1", Name = "位置", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_2", Name = "距离", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_3", Name = "速度", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_4", Name = "海拔", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_5", Name = "温度", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_6", Name = "雨量", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_7", Name = "风速", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                        }
                    },
                    
                    new NR40_Menu(){ Id="APRS_6", Name = "数据发射延迟", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_7", Name = "信标发射模式", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_8", Name = "信标发射间隔", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_9", Name = "信标接收提示", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_10", Name = "智能信标", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_11", Name = "模拟APRS信息", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_12", Name = "模拟电台列表", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_13", Name = "数字电台列表", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                }
            },
        };
    }
    

    /// <summary>
    /// Returns a tree equal to the one from NewCommonMenuData: same Ids, Names, LeafLevel,
    /// ParentName, ByteOffsetIndex and BitNum values, in the same order. Like that method, it
    /// builds new list and node instances on every call, so two calls never return the same
    /// objects. Mutating a node from one call leaves the result of any other call untouched.
    /// </summary>
    public static List<NR40_Menu> CommonMenuData()
    {
        // This literal repeats the tree above entry for entry and is not generated from it. A node
        // added, removed or renumbered here must be changed the same way in NewCommonMenuData, or
        // callers of the two methods will see different menus. The same layout rules apply here as
        // in that method. Top-level entries share ByteOffsetIndex 0 with distinct BitNum values 1
        // to 5. Each sibling group shares a single ByteOffsetIndex. ParentName must match an
        // existing parent Id, and LeafLevel must equal the parent's level plus one.
        return new List<NR40_Menu>()
        {
            new NR40_Menu(){ Id="Setting", Name = "设置", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 4 },
            new NR40_Menu(){ Id="Zone", Name = "区域", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 5 },

            new NR40_Menu()
            {
                Id="GPSOption", Name = "GPS 选项", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 3,
                Children = new List<NR40_Menu>()
                {
                    new NR40_Menu(){ Id="GPSOption_1", Name = "GPS 开关", LeafLevel = 1, 
                        ParentName = "GPSOption", ByteOffsetIndex = 4 },
                    new NR40_Menu(){ Id="GPSOption_2", Name = "GPS 模式", LeafLevel = 1, ParentName = "GPSOption", ByteOffsetIndex = 4 },
                    new NR40_Menu(){ Id="GPSOption_3", Name = "开机测试", LeafLevel = 1, ParentName = "GPSOption", ByteOffsetIndex = 4 },
                    new NR40_Menu(){ Id="GPSOption_4", Name = "GPS 信息", LeafLevel = 1, ParentName = "GPSOption", ByteOffsetIndex = 4 },
                }
            },
            
            new NR40_Menu()
            {
                Id="Bluetooth", Name = "蓝牙", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 1,
                Children = new List<NR40_Menu>()
                {
                    new NR40_Menu(){ Id="Bluetooth_1", Name = "Bluetooth On/Off", LeafLevel = 1,
                        ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_2", Name = "蓝牙耳机匹配", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_3", Name = "蓝牙广播名称", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_4", Name = "连接设备名称", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_5", Name = "BluetoothHoldTime", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_6", Name = "BluetoothRxDelay", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_7", Name = "蓝牙下本机麦克风", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_8", Name = "蓝牙下本机喇叭", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_9", Name = "蓝牙麦克风增益", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_10", Name = "蓝牙喇叭增益", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new NR40_Menu(){ Id="Bluetooth_11", Name = "蓝牙PIN码", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    
                    new NR40_Menu()
                    {
                        Id="Bluetooth_12", Name = "蓝牙PTT", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6,
                        Children = new List<NR40_Menu>()
                        {
                            new NR40_Menu(){ Id="Bluetooth_12_1", Name = "PTT配对", LeafLevel = 2, ParentName = "Bluetooth_12",
                                ByteOffsetIndex = 5 },
                            new NR40_Menu(){ Id="Bluetooth_12_2", Name = "PTT保持", LeafLevel = 2, ParentName = "Bluetooth_12",
                                ByteOffsetIndex = 5 },
                            new NR40_Menu(){ Id="Bluetooth_12_3", Name = "PTT设备名称", LeafLevel = 2, ParentName = "Bluetooth_12",
                                ByteOffsetIndex = 5 },
                            new NR40_Menu(){ Id="Bluetooth_12_4", Name = "PTT电压", LeafLevel = 2, ParentName = "Bluetooth_12",
                                ByteOffsetIndex = 5 },
                        }
                    }
                }
            },

            new NR40_Menu()
            {
                Id="APRS", Name = "APRS选项", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 2, 
                Children = new List<NR40_Menu>()
                {
                    new NR40_Menu(){ Id="APRS_1", Name = "APRS模式", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    
                    new NR40_Menu()
                    {
                        Id = "APRS_2", Name = "模拟APRS设置", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8,
                        Children = new List<NR40_Menu>()
                        {
                            new NR40_Menu(){ Id="APRS_2_1", Name = "PTT上报模式", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_2", Name = "我的呼号", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_3", Name = "筛选功能", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_4", Name = "标准信息文本输入", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_5", Name = "数字路径", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_6", Name = "移动符号", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                            new NR40_Menu(){ Id="APRS_2_7", Name = "位置备注", LeafLevel = 2, ParentName = "APRS_2",
                                ByteOffsetIndex = 11 },
                        }
                    },
                    
                    new NR40_Menu()
                    {
                        Id = "APRS_3", Name = "数字APRS设置", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8,
                        Children = new List<NR40_Menu>()
                        {
                            new NR40_Menu(){ Id="APRS_3_1", Name = "PTT上报模式", LeafLevel = 2, ParentName = "APRS_3",
                                ByteOffsetIndex = 12 },
                            new NR40_Menu(){ Id="APRS_3_2", Name = "上报信道", LeafLevel = 2, ParentName = "APRS_3",
                                ByteOffsetIndex = 12 },
                            new NR40_Menu(){ Id="APRS_3_3", Name = "上报时隙", LeafLevel = 2, ParentName = "APRS_3",
                                ByteOffsetIndex = 12 },
                            new NR40_Menu(){ Id="APRS_3_4", Name = "上报 ID", LeafLevel = 2, ParentName = "APRS_3",
                                ByteOffsetIndex = 12 },
                        }
                    },
                    
                    new NR40_Menu(){ Id="APRS_4", Name = "我的位置设置", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    
                    new NR40_Menu()
                    {
                        Id = "APRS_5", Name = "APRS显示单位", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8,
                        Children = new List<NR40_Menu>()
                        {
                            new NR40_Menu(){ Id="APRS_5_1", Name = "位置", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_2", Name = "距离", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_3", Name = "速度", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_4", Name = "海拔", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_5", Name = "温度", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_6", Name = "雨量", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                            new NR40_Menu(){ Id="APRS_5_7", Name = "风速", LeafLevel = 2, ParentName = "APRS_5",
                                ByteOffsetIndex = 13 },
                        }
                    },
                    
                    new NR40_Menu(){ Id="APRS_6", Name = "数据发射延迟", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_7", Name = "信标发射模式", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_8", Name = "信标发射间隔", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_9", Name = "信标接收提示", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_10", Name = "智能信标", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_11", Name = "模拟APRS信息", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_12", Name = "模拟电台列表", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new NR40_Menu(){ Id="APRS_13", Name = "数字电台列表", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                }
            },
        };
    }
}
