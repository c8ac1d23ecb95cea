/*
 * Builds the fixed common menu tree for H1 as a list of H1_Menu objects, with up to three levels
 * marked by LeafLevel 0, 1 and 2. Nested items are linked in two ways: by their place in the
 * parent's Children list, and by a ParentName string that holds the parent's Id. Items under one
 * parent share a single ByteOffsetIndex. The top-level items all use ByteOffsetIndex 0 and differ
 * by BitNum. Both public methods build a fresh tree on every call, so no state is shared between
 * callers.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.H1.Menu
{
    /// <summary>
    /// Holds only static factory methods and keeps no fields, so it never needs to be instantiated.
    /// </summary>
    public class H1_CommonMenu
    {
        /// <summary>
        /// Builds the tree in one collection initializer. Child Ids follow the pattern parent Id,
        /// underscore, then the 1-based position, for example Bluetooth_12_3 for the third child of
        /// Bluetooth_12. Keep this pattern and each ParentName in step when adding or reordering
        /// items, because both encode the same link. Only top-level items set BitNum, and only
        /// children set ParentName.
        /// </summary>
        public static List<H1_Menu> NewCommonMenuData()
        {
            // The five roots are listed as Setting, Zone, GPSOption, Bluetooth, APRS, but their
            // BitNum values are 4, 5, 3, 1, 2, so list order does not follow BitNum order. Setting
            // and Zone have no Children assigned. Child groups use ByteOffsetIndex 4 under
            // GPSOption and 6 under Bluetooth. Bluetooth_12's children use 5, which is lower than
            // the 6 of Bluetooth_12 itself. Under APRS, the level-1 items use 8, and the children
            // of APRS_2, APRS_3 and APRS_5 use 11, 12 and 13. Display Names are not unique:
            // APRS_2_1 and APRS_3_1 carry the same text. Lookups that must find one item should
            // use Id, which is also what ParentName refers to.
            List<H1_Menu> lst = new()
            {
                new H1_Menu() { Id = "Setting", Name = "设置", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 4 },
                new H1_Menu() { Id = "Zone", Name = "区域", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 5 },
                new H1_Menu() { Id = "GPSOption", Name = "GPS 选项", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 3, Children = new List<H1_Menu>() {
                    new H1_Menu() { Id = "GPSOption_1", Name = "GPS 开关", LeafLevel = 1, ParentName = "GPSOption", ByteOffsetIndex = 4 },
                    new H1_Menu() { Id = "GPSOption_2", Name = "GPS 模式", LeafLevel = 1, ParentName = "GPSOption", ByteOffsetIndex = 4 },
                    new H1_Menu() { Id = "GPSOption_3", Name = "开机测试", LeafLevel = 1, ParentName = "GPSOption", ByteOffsetIndex = 4 },
                    new H1_Menu() { Id = "GPSOption_4", Name = "GPS 信息", LeafLevel = 1, ParentName = "GPSOption", ByteOffsetIndex = 4 }
                } },
                new H1_Menu() { Id = "Bluetooth", Name = "蓝牙", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 1, Children = new List<H1_Menu>() {
                    new H1_Menu() { Id = "Bluetooth_1", Name = "Bluetooth On/Off", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new H1_Menu() { Id = "Bluetooth_2", Name = "蓝牙耳机匹配", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new H1_Menu() { Id = "Bluetooth_3", Name = "蓝牙广播名称", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new H1_Menu() { Id = "Bluetooth_4", Name = "连接设备名称", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new H1_Menu() { Id = "Bluetooth_5", Name = "BluetoothHoldTime", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new H1_Menu() { Id = "Bluetooth_6", Name = "BluetoothRxDelay", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new H1_Menu() { Id = "Bluetooth_7", Name = "蓝牙下本机麦克风", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new H1_Menu() { Id = "Bluetooth_8", Name = "蓝牙下本机喇叭", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new H1_Menu() { Id = "Bluetooth_9", Name = "蓝牙麦克风增益", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new H1_Menu() { Id = "Bluetooth_10", Name = "蓝牙喇叭增益", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new H1_Menu() { Id = "Bluetooth_11", Name = "蓝牙PIN码", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6 },
                    new H1_Menu() { Id = "Bluetooth_12", Name = "蓝牙PTT", LeafLevel = 1, ParentName = "Bluetooth", ByteOffsetIndex = 6, Children = new List<H1_Menu>() {
                        new H1_Menu() { Id = "Bluetooth_12_1", Name = "PTT配对", LeafLevel = 2, ParentName = "Bluetooth_12", ByteOffsetIndex = 5 },
                        new H1_Menu() { Id = "Bluetooth_12_2", Name = "PTT保持", LeafLevel = 2, ParentName = "Bluetooth_12", ByteOffsetIndex = 5 },
                        new H1_Menu() { Id = "Bluetooth_12_3", Name = "PTT设备名称", LeafLevel = 2, ParentName = "Bluetooth_12", ByteOffsetIndex = 5 },
                        new H1_Menu() { Id = "Bluetooth_12_4", Name = "PTT电压", LeafLevel = 2, ParentName = "Bluetooth_12", ByteOffsetIndex = 5 }
                    } }
                } },
                new H1_Menu() { Id = "APRS", Name = "APRS选项", LeafLevel = 0, ByteOffsetIndex = 0, BitNum = 2, Children = new List<H1_Menu>() {
                    new H1_Menu() { Id = "APRS_1", Name = "APRS模式", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new H1_Menu() { Id = "APRS_2", Name = "模拟APRS设置", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8, Children = new List<H1_Menu>() {
                        new H1_Menu() { Id = "APRS_2_1", Name = "PTT上报模式", LeafLevel = 2, ParentName = "APRS_2", ByteOffsetIndex = 11 },
                        new H1_Menu() { Id = "APRS_2_2", Name = "我的呼号", LeafLevel = 2, ParentName = "APRS_2", ByteOffsetIndex = 11 },
                        new H1_Menu() { Id = "APRS_2_3", Name = "筛选功能", LeafLevel = 2, ParentName = "APRS_2", ByteOffsetIndex = 11 },
                        new H1_Menu() { Id = "APRS_2_4", Name = "标准信息文本输入", LeafLevel = 2, ParentName = "APRS_2", ByteOffsetIndex = 11 },
                        new H1_Menu() { Id = "APRS_2_5", Name = "数字路径", LeafLevel = 2, ParentName = "APRS_2", ByteOffsetIndex = 11 },
                        new H1_Menu() { Id = "APRS_2_6", Name = "移动符号", LeafLevel = 2, ParentName = "APRS_2", ByteOffsetIndex = 11 },
                        new H1_Menu() { Id = "APRS_2_7", Name = "位置备注", LeafLevel = 2, ParentName = "APRS_2", ByteOffsetIndex = 11 }
                    } },
                    new H1_Menu() { Id = "APRS_3", Name = "数字APRS设置", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8, Children = new List<H1_Menu>() {
                        new H1_Menu() { Id = "APRS_3_1", Name = "PTT上报模式", LeafLevel = 2, ParentName = "APRS_3", ByteOffsetIndex = 12 },
                        new H1_Menu() { Id = "APRS_3_2", Name = "上报信道", LeafLevel = 2, ParentName = "APRS_3", ByteOffsetIndex = 12 },
                        new H1_Menu() { Id = "APRS_3_3", Name = "上报时隙", LeafLevel = 2, ParentName = "APRS_3", ByteOffsetIndex = 12 },
                        new H1_Menu() { Id = "APRS_3_4", Name = "上报 ID", LeafLevel = 2, ParentName = "APRS_3", ByteOffsetIndex = 12 }
                    } },
                    new H1_Menu() { Id = "APRS_4", Name = "我的位置设置", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new H1_Menu() { Id = "APRS_5", Name = "APRS显示单位", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8, Children = new List<H1_Menu>() {
                        new H1_Menu() { Id = "APRS_5_1", Name = "位置", LeafLevel = 2, ParentName = "APRS_5", ByteOffsetIndex = 13 },
                        new H1_Menu() { Id = "APRS_5_2", Name = "距离", LeafLevel = 2, ParentName = "APRS_5", ByteOffsetIndex = 13 },
                        new H1_Menu() { Id = "APRS_5_3", Name = "速度", LeafLevel = 2, ParentName = "APRS_5", ByteOffsetIndex = 13 },
                        new H1_Menu() { Id = "APRS_5_4", Name = "海拔", LeafLevel = 2, ParentName = "APRS_5", ByteOffsetIndex = 13 },
                        new H1_Menu() { Id = "APRS_5_5", Name = "温度", LeafLevel = 2, ParentName = "APRS_5", ByteOffsetIndex = 13 },
                        new H1_Menu() { Id = "APRS_5_6", Name = "雨量", LeafLevel = 2, ParentName = "APRS_5", ByteOffsetIndex = 13 },
                        new H1_Menu() { Id = "APRS_5_7", Name = "风速", LeafLevel = 2, ParentName = "APRS_5", ByteOffsetIndex = 13 }
                    } },
                    new H1_Menu() { Id = "APRS_6", Name = "数据发射延迟", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new H1_Menu() { Id = "APRS_7", Name = "信标发射模式", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new H1_Menu() { Id = "APRS_8", Name = "信标发射间隔", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new H1_Menu() { Id = "APRS_9", Name = "信标接收提示", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new H1_Menu() { Id = "APRS_10", Name = "智能信标", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new H1_Menu() { Id = "APRS_11", Name = "模拟APRS信息", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new H1_Menu() { Id = "APRS_12", Name = "模拟电台列表", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                    new H1_Menu() { Id = "APRS_13", Name = "数字电台列表", LeafLevel = 1, ParentName = "APRS", ByteOffsetIndex = 8 },
                } }
            };

            // The caller owns the returned list and every node in it. Nothing is cached, so
            // editing one result does not affect later calls.
            return lst;
        }

        /// <summary>
        /// Public alias that gives the same result as NewCommonMenuData, so callers of either name
        /// get identical trees.
        /// </summary>
        public static List<H1_Menu> CommonMenuData()
        {
            // Delegates directly, so each call still allocates a whole new tree of about seventy
            // H1_Menu objects rather than reusing one.
            return NewCommonMenuData();
        }
    }
}
