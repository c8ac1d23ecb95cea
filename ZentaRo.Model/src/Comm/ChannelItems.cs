/*
 * Supplies combo-box option lists as shared static data. Three helpers build numeric lists on
 * demand, and fixed public static lists pair an integer Id, the stored value, with a display Name.
 * List order sets display order, and Ids need not be contiguous or start at zero. Each static list
 * is one mutable List instance that every reader shares, and ChannelModeList links each channel
 * mode to one of the busy-lock lists declared above it.
 */
using ZentaRo.Model.VM;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.Comm
{
    public class ChannelItems
    {
        /// <summary>
        /// Builds one entry per integer from start to end inclusive, with Name set to the decimal
        /// text of the same integer as Id; start 3, end 5 gives Ids 3, 4, 5 named "3", "4", "5",
        /// and start greater than end gives an empty list.
        /// </summary>
        public static List<ComBoboxType> GetNumberRange(int start, int end)
        {
            List<ComBoboxType> list = new();
            for (int i = start; i <= end; i++)
            {

                list.Add(new ComBoboxType
                {
                    Name = $"{i}",
                    Id = i
                });
            }
            return list;
        }
        /// <summary>
        /// Keeps Id equal to the loop value and shifts only the shown Name by offset, so a selected
        /// Id maps back without undoing the shift; start 0, end 2, offset 1 gives Ids 0, 1, 2 named
        /// "1", "2", "3".
        /// </summary>
        public static List<ComBoboxType> GetNumberRangeWithOffset(int start, int end, int offset)
        {
            List<ComBoboxType> list = new();
            for (int i = start; i <= end; i++)
            {

                list.Add(new ComBoboxType
                {
                    Name = $"{i + offset}",
                    Id = i
                });
            }
            return list;
        }
        /// <summary>
        /// Scales only the Name by multiplier while Id stays the loop value; start 1, end 3,
        /// multiplier 5 gives Ids 1, 2, 3 named "5", "10", "15", and a multiplier of 0 names every
        /// entry "0".
        /// </summary>
        public static List<ComBoboxType> GetMultipliedNumberRange(int start, int end, int multiplier)
        {
            List<ComBoboxType> list = new();
            for (int i = start; i <= end; i++)
            {

                list.Add(new ComBoboxType
                {
                    Name = $"{i*multiplier}",
                    Id = i
                });
            }
            return list;
        }
        public static List<ComBoboxType> Auto_ScanList = new() { new ComBoboxType() { Name = "OFF", Id = 0},
                new ComBoboxType() { Name = "Auto_Scan", Id = 1} };
        public static List<ComBoboxType> IsOffline_ReversalEnableList = new() { new ComBoboxType() { Name = "OFF", Id = 0 },
                new ComBoboxType() { Name = "ReversalEnable", Id = 1},
                new ComBoboxType() { Name = "OfflineEnable", Id = 2}
            };
        public static List<ComBoboxType> PTTIDList = new() {
            new ComBoboxType() { Name = "关", Id = 0 },
            new ComBoboxType() { Name = "BOT", Id = 1},
            new ComBoboxType() { Name = "EOT", Id = 2},
            new ComBoboxType() { Name = "Both", Id = 3}
        };
        /// <summary>
        /// Shares its Name strings at Ids 0, 1 and 3 with BusyLockAna below; only the entry at Id 2
        /// differs.
        /// </summary>
        public static List<ComBoboxType> BusyLockDig = new() {
            new ComBoboxType() { Name = "允许发射", Id = 0 },
            new ComBoboxType() { Name = "信道空闲", Id = 1},
            new ComBoboxType() { Name = "色码空闲", Id = 2},
            new ComBoboxType() { Name = "RXOnly", Id = 3}
        };
        public static List<ComBoboxType> BusyLockAna = new() {
            new ComBoboxType() { Name = "允许发射", Id= 0 },
            new ComBoboxType() { Name = "信道空闲", Id = 1},
            new ComBoboxType() { Name = "亚音不匹配", Id = 2},
            new ComBoboxType() { Name = "RXOnly", Id = 3}
        };
        /// <summary>
        /// Ids are 1 and 3, not 0 and 1, so code must match on Id rather than on list position.
        /// </summary>
        public static List<ComBoboxType> BandWidthList = new() {
                new ComBoboxType() { Name ="12.5KHz", Id =1 },
                new ComBoboxType() { Name = "25KHz", Id =3 },
        };
        public static List<ComBoboxType> TailEliminationList = new()
        {
            new ComBoboxType() { Name = "TailElimination_180" , Id = 0 },
            new ComBoboxType() { Name = "TailElimination_120" , Id = 1},
            new ComBoboxType() { Name = "TailElimination_None" , Id = 2}
        };
        /// <summary>
        /// Ids skip 1: Low is 0 and High is 2.
        /// </summary>
        public static List<ComBoboxType> PowerLowAndHightList = new()
        {
            new ComBoboxType() { Name = "Low" , Id = 0 },
            new ComBoboxType() { Name = "High" , Id = 2}
        };
        public static List<ComBoboxType> PowerELLMHList = new()
        {
            new ComBoboxType() { Name = "ExtraLow" , Id= 0 },
            new ComBoboxType() { Name = "Low" , Id = 1},
            new ComBoboxType() { Name = "Middle" , Id = 2},
            new ComBoboxType() { Name = "High" , Id = 3}
        };
        public static List<ComBoboxType> LaunchPermissionsList = new()
        {
            new ComBoboxType() { Name = "LaunchPermission_Always" , Id = 0 },
            new ComBoboxType() { Name = "LaunchPermission_Match" , Id =1 },
            new ComBoboxType() { Name = "LaunchPermission_Free" , Id = 2 },
            new ComBoboxType() { Name = "LaunchPermission_OnlyReciver", Id = 3 }
        };
        /// <summary>
        /// Each mode holds a reference to an existing busy-lock list as ChildenList: Ids 0 and 3
        /// use BusyLockAna, and Ids 1 and 2 use BusyLockDig, so edits to those lists show through
        /// here. Static initializers run in textual order, so this field must stay below both
        /// lists, or ChildenList would be null.
        /// </summary>
        public static List<LinkageComBoboxType> ChannelModeList = new()
        {
            new LinkageComBoboxType(){Name="模拟信道", Id=0, ChildenList=BusyLockAna},
            new LinkageComBoboxType(){Name="数字信道", Id=1, ChildenList=BusyLockDig},
            new LinkageComBoboxType(){Name="混合模拟", Id=2, ChildenList=BusyLockDig},
            new LinkageComBoboxType(){Name="混合数字", Id=3, ChildenList=BusyLockAna}
        };
        public static List<ComBoboxType> ChannelModeNoMixList = new()
        {
            new ComBoboxType(){Name="模拟信道", Id=0},
            new ComBoboxType(){Name="数字信道", Id=1}
        };
        /// <summary>
        /// Listed with Id 1 first, so the first shown entry is not Id 0.
        /// </summary>
        public static List<ComBoboxType> OnOrOffEnum = new()
        {
            new ComBoboxType(){Name="开启", Id=1},
            new ComBoboxType(){Name="关闭", Id=0}
        };
        public static List<ComBoboxType> SlotList = new()
        {
            new ComBoboxType(){Name="时隙 1", Id=0},
            new ComBoboxType(){Name="时隙 2", Id=1}
        };
        public static List<ComBoboxType> VFOFreStep = new()
        {
            new ComBoboxType(){Name="2.5K", Id=0},
            new ComBoboxType(){Name="5K", Id=1},
            new ComBoboxType(){Name="6.25K", Id=2},
            new ComBoboxType(){Name="10K", Id=3},
            new ComBoboxType(){Name="12.5K", Id=4},
            new ComBoboxType(){Name="20K", Id=5},
            new ComBoboxType(){Name="25K", Id=6},
            new ComBoboxType(){Name="30K", Id=7},
            new ComBoboxType(){Name="50K", Id=8}
        };
        public static List<ComBoboxType> DTMFEnableList = new()
        {
            new ComBoboxType(){Name="None", Id=0},
            new ComBoboxType(){Name="DTMF", Id=1}
        };
        /// <summary>
        /// Ids start at 1, so Id 0 matches no entry.
        /// </summary>
        public static List<ComBoboxType> EncryptTypeList = new()
        {
            new ComBoboxType(){Name="Normal", Id=1},
            new ComBoboxType(){Name="ARC4", Id=2},
            new ComBoboxType(){Name="AES128", Id=3},
            new ComBoboxType(){Name="AES256", Id=4}
        };
        public static List<ComBoboxType> TxContactTypeList = new()
        {
            new ComBoboxType(){Name="PriorityContacts", Id=0},
            new ComBoboxType(){Name="AddressBookContacts", Id=1}
        };
        public static List<ComBoboxType> DMRWrokingModeList = new()
        {
            new ComBoboxType(){Name="单工", Id=0},
            new ComBoboxType(){Name="中继", Id=1},
            new ComBoboxType(){Name="双时隙", Id=2}
        };
    }
}
