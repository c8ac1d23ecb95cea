/*
 * Describes the programmed contents of a radio as fixed-layout, byte-packed structs, for moving it
 * between managed objects and flat memory through Marshal. Small record types (head, info,
 * version, counts, settings, zone, channel, scan, emergency, NOAA) are grouped by container
 * structs that pair a count field with fixed-capacity lists and record arrays. ProgramData nests
 * all of them, plus a factory-data block, into one image, in declaration order. Each constructor
 * allocates every ByValArray at its SizeConst length and builds nested records one by one, because
 * struct array elements and default struct values skip parameterless constructors.
 */
using System.Runtime.InteropServices;

namespace CpsHelper.Spec.C3.Model
{
    /// <summary>
    /// Serves only as a namespace-like holder: every member is a nested struct, and none of them
    /// reads or writes another's fields.
    /// </summary>
    public class C3DataModel
    {

        /// <summary>
        /// Laid out with Pack = 1, the fields take 4 + 4 + 2 + 4 = 14 bytes, so RadioInfo starts at
        /// offset 14 inside ProgramData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioHead
        {
            /// <summary>
            /// Each ByValArray is stored inline at exactly SizeConst elements, so an array of
            /// another length does not match this layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Magic;
            public uint length;
            public ushort TunerDataOff;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved;

            /// <summary>
            /// Marshalling needs non-null arrays of the declared size, which this constructor
            /// provides. default(RadioHead) and elements of a new RadioHead[] skip it and keep null
            /// arrays.
            /// </summary>
            public RadioHead()
            {
                length = 0;
                TunerDataOff = 0;
                Magic = new byte[4];
                Reserved = new byte[4];
            }
        }

        /// <summary>
        /// Takes 32 + 2 + 16 + 4 + 4 + 2 + 1 + 7 = 68 bytes packed, so FreqMin sits at offset 50
        /// within the struct and RadioVer starts at offset 82 in ProgramData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] ModelNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] HardwareVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SerialNumber;
            public uint FreqMin;
            public uint FreqMax;
            public ushort SaleTerr;
            public byte RadioMode;              //电台模式，北美机型有(FCC/CE)

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] Reserved;

            /// <summary>
            /// Numeric fields are already zero by default; the explicit assignments only matter for
            /// readability. The array allocations are what the marshalling layout requires.
            /// </summary>
            public RadioInfo()
            {
                FreqMin = 0;
                FreqMax = 0;
                SaleTerr = 0;
                RadioMode = 0;

                ModelNumber = new byte[32];
                HardwareVersion = new byte[2];
                SerialNumber = new byte[16];
                Reserved = new byte[7];
            }
        }

        /// <summary>
        /// Takes 2 + 4 + 4 = 10 bytes packed. The version fields stay raw byte arrays, and nothing
        /// here turns them into strings or numbers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioVer
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] DataVer;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] SoftVer;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved;

            public RadioVer()
            {
                DataVer = new byte[2];
                SoftVer = new byte[4];
                Reserved = new byte[4];
            }
        }

        /// <summary>
        /// Eight ushort counters plus 4 reserved bytes make 20 bytes. The shown code gives these
        /// counts no link to the capacities of the container arrays below.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioNum
        {
            public ushort ZoneNum;
            public ushort ChNum;
            public ushort VFOChNum;
            public ushort GroupChNum;
            public ushort ChScanNum;
            public ushort ScanNum;
            public ushort EmerNum;
            public ushort NoaaNum;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved;

            public RadioNum()
            {
                ZoneNum = 0;
                ChNum = 0;
                VFOChNum = 0;
                GroupChNum = 0;
                ChScanNum = 0;
                ScanNum = 0;
                EmerNum = 0;
                NoaaNum = 0;

                Reserved = new byte[4];
            }
        }

        /// <summary>
        /// Packed, the fields add up to 94 bytes. Example: 16 bytes of read/write arrays, 21
        /// one-byte and 7 two-byte scalars before CTC1 put CTC1 at offset 51, and the twelve 2-byte
        /// tone arrays end at offset 84. Because the layout is sequential, inserting, removing or
        /// retyping any field shifts every later offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SettingData
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] ReadPwd;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] WritePwd;
            /// <summary>
            /// Fields from here on are marshalled in exactly this order, with no padding because of
            /// Pack = 1. A ushort such as TKSwitch1 can therefore sit on an odd offset (here 18).
            /// </summary>
            public byte SqlModeflag;
            public byte PowerSaving;
            public ushort TKSwitch1;
            public byte SKShortSwitch1;
            public byte SKLongSwitch1;
            public byte SKShortSwitch2;
            public byte SKLongSwitch2;
            public byte IsLongTime;
            public byte FunSwitch1;
            public byte FunSwitch2;
            public byte FunSwitch3;
            public byte RelayTailDelay;
            public byte MICSpk;
            public byte AGCSpk;
            public byte SceneMode;
            public byte AutoOFF;
            public byte MenuOutTime;
            public byte WorkAloneTime;
            public byte VoxSetting;
            public byte FunUISetting;
            public ushort home1PwrupZone;
            public ushort home1PwrupChnl;
            public ushort home2PwrupZone;
            public ushort home2PwrupChnl;
            public ushort home3PwrupZone;
            public ushort home3PwrupChnl;
            public byte homeChType;
            public byte StepFre;
            public byte FreDiffSwitch;
            public byte blLight;
            public byte WXChannel;
            public byte CallTone;
            public byte IsSpreadSpectrum;
            public byte SaleArea;
            public byte SingleTone;
            public byte FunSwitch4;
            public byte TOTDelayTime;
            /// <summary>
            /// The CTC and DPL entries are separate 2-byte arrays rather than one array, so each
            /// one needs its own allocation in the constructor.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] CTC1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] CTC2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] CTC3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] CTC4;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] CTC5;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] CTC6;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] DPL1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] DPL2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] DPL3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] DPL4;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] DPL5;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] DPL6;

            public byte SKShortSwitch3;
            public byte SKLongSwitch3;
            public byte SKShortSwitch4;
            public byte SKLongSwitch4;
            public byte TailElimination; // 尾音消除 0x00:关 0x01:460HZ 0x02:550HZ

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] Reserved;

            /// <summary>
            /// All fourteen fixed-size byte arrays are allocated here. Leaving out any of them
            /// would leave a null array in a field whose layout expects a set number of bytes.
            /// </summary>
            public SettingData()
            {
                SqlModeflag = 0;
                PowerSaving = 0;
                TKSwitch1 = 0;
                SKShortSwitch1 = 0;
                SKLongSwitch1 = 0;
                SKShortSwitch2 = 0;
                SKLongSwitch2 = 0;
                IsLongTime = 0;
                FunSwitch1 = 0;
                FunSwitch2 = 0;
                FunSwitch3 = 0;
                RelayTailDelay = 0;
                MICSpk = 0;
                AGCSpk = 0;
                SceneMode = 0;
                AutoOFF = 0;
                MenuOutTime = 0;
                WorkAloneTime = 0;
                VoxSetting = 0;
                FunUISetting = 0;
                home1PwrupZone = 0;
                home1PwrupChnl = 0;
                home2PwrupZone = 0;
                home2PwrupChnl = 0;
                home3PwrupZone = 0;
                home3PwrupChnl = 0;
                homeChType = 0;
                StepFre = 0;
                FreDiffSwitch = 0;
                blLight = 0;
                WXChannel = 0;
                CallTone = 0;
                IsSpreadSpectrum = 0;
                SaleArea = 0;
                SingleTone = 0;
                FunSwitch4 = 0;
                TOTDelayTime = 0;

                SKShortSwitch3 = 0;
                SKLongSwitch3 = 0;
                SKShortSwitch4 = 0;
                SKLongSwitch4 = 0;
                TailElimination = 0;



                ReadPwd = new byte[8];
                WritePwd = new byte[8];
                CTC1 = new byte[2];
                CTC2 = new byte[2];
                CTC3 = new byte[2];
                CTC4 = new byte[2];
                CTC5 = new byte[2];
                CTC6 = new byte[2];
                DPL1 = new byte[2];
                DPL2 = new byte[2];
                DPL3 = new byte[2];
                DPL4 = new byte[2];
                DPL5 = new byte[2];
                DPL6 = new byte[2];

                Reserved = new byte[5];
            }
        }

        /// <summary>
        /// 14-byte alias, a ushort count and 64 ushort entries give 144 bytes per zone record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZoneInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;

            public ushort ChannelNum;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ushort[] Channel_Num;

            public ZoneInfo()
            {
                ChannelNum = 0;
                Alias = new byte[14];
                // Alias bytes start as 0xFF and list entries as 0xFFFF, so a fresh zone differs
                // byte-wise from a zero-filled block. ChannelInfo.Alias, by contrast, stays all
                // zero.
                for (int i = 0; i < Alias.Length; i++) { Alias[i] = 0xFF; }
                Channel_Num = new ushort[64];
                for (int i = 0; i < Channel_Num.Length; i++) { Channel_Num[i] = 0xFFFF; }
            }
        }

        /// <summary>
        /// One channel record packs to 31 bytes: a 14-byte alias, two uint frequencies at offsets
        /// 15 and 19, and nine single bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ChannelInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public byte CHPro;
            public uint RxFreq;
            public uint TxFreq;
            public byte RxCtdcssType;
            public byte RxCtdcssValue;
            public byte RxSqlMode;
            public byte TxCtdcssType;
            public byte TxCtdcssValue;
            public byte TxPermit;
            public byte ChannelSwitch;
            public byte Reserved;


            /// <summary>
            /// Only Alias needs allocation here. Every other field is a scalar whose default is
            /// already zero.
            /// </summary>
            public ChannelInfo()
            {
                CHPro = 0;
                RxFreq = 0;
                TxFreq = 0;
                RxCtdcssType = 0;
                RxCtdcssValue = 0;
                RxSqlMode = 0;
                TxCtdcssType = 0;
                TxCtdcssValue = 0;
                TxPermit = 0;
                ChannelSwitch = 0;
                Reserved = 0;
                Alias = new byte[14];
            }
        }

        /// <summary>
        /// Packs to 152 bytes: 14 + 3 single bytes + 3 ushorts + ScanMode, then 64 ushort entries
        /// starting at offset 24.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ScanInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public byte ScanChannelConfig;
            public byte ScanHangConfig;
            public byte ScanChannel_Num;
            public ushort TxChannel;
            public ushort P1CH;
            public ushort P2CH;
            public byte ScanMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ushort[] ScanChannel;

            /// <summary>
            /// The ScanChannel entries start at 0xFFFF, while Alias is left zeroed, matching the
            /// fill rule used by ZoneInfo only for its list.
            /// </summary>
            public ScanInfo()
            {
                ScanChannelConfig = 0;
                ScanHangConfig = 0;
                TxChannel = 0;
                P1CH = 0;
                P2CH = 0;
                ScanMode = 0;
                ScanChannel_Num = 0;
                Alias = new byte[14];
                ScanChannel = new ushort[64];
                for (int i = 0; i < ScanChannel.Length; i++) { ScanChannel[i] = 0xFFFF; }
            }
        }

        /// <summary>
        /// Holds no arrays, so its constructor only restates zero defaults. default(VFOScanInfo)
        /// already gives an identical 12-byte record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VFOScanInfo
        {
            public byte ScanChannelConfig;
            public byte ScanHangConfig;
            public byte ScanMode;
            public uint StartFre;
            public uint EndFre;
            public byte Reserved;

            public VFOScanInfo()
            {
                ScanChannelConfig = 0;
                ScanHangConfig = 0;
                ScanMode = 0;
                StartFre = 0;
                EndFre = 0;
                Reserved = 0;
            }
        }

        /// <summary>
        /// Several fields combine named parts in one byte (type and mode, duration and cycle). The
        /// shown code defines no bit split, so any packing is left to callers. The record is 30
        /// bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EmerInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public byte EmgTypeAndMode;
            public ushort EmgTXChannel;
            public byte AlarmCHTypeAndCTCAndMode;
            public byte EmgDurationAndCycle;
            public byte HotMicAndTxInterval;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] EmerId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reserved;

            public EmerInfo()
            {
                EmgTypeAndMode = 0;
                EmgTXChannel = 0;
                AlarmCHTypeAndCTCAndMode = 0;
                EmgDurationAndCycle = 0;
                HotMicAndTxInterval = 0;
                Alias = new byte[14];
                EmerId = new byte[8];
                Reserved = new byte[2];
            }
        }

        /// <summary>
        /// 22 bytes per record: a 14-byte alias, a uint frequency, one flag byte and 3 reserved
        /// bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NOAAInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public uint RxFreq;
            public byte WXmonitor;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reserved;


            public NOAAInfo()
            {
                RxFreq = 0;
                WXmonitor = 0;
                Alias = new byte[14];
                Reserved = new byte[3];
            }
        }

        /// <summary>
        /// Container pattern shared by most of the *Data structs: a count, a fixed list and a fixed
        /// array of records. Here that is 2 + 16 + 8 × 144 = 1170 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZoneData
        {
            public ushort ZoneNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public ushort[] ZoneList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public ZoneInfo[] zoneInfo;
            /// <summary>
            /// new ZoneInfo[8] fills the array with default structs whose arrays are null. Hence
            /// the loop, which runs the ZoneInfo constructor for each slot so that every nested
            /// Alias and Channel_Num is allocated and prefilled.
            /// </summary>
            public ZoneData()
            {
                ZoneNum = 0;
                ZoneList = new ushort[8];
                for (int i = 0; i < ZoneList.Length; i++) { ZoneList[i] = 0xFFFF; }
                zoneInfo = new ZoneInfo[8];
                for (int i = 0; i < zoneInfo.Length; i++)
                {
                    zoneInfo[i] = new ZoneInfo();
                }
            }
        }

        /// <summary>
        /// The largest block, at 2 + 512 + 256 × 31 = 8450 bytes. ProgramData fields are structs,
        /// so copying a ProgramData copies the references to these arrays, and both copies then
        /// edit the same channel records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CHData
        {
            public ushort CHNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ushort[] CHList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ChannelInfo[] CHInfo;

            /// <summary>
            /// Every CHList entry is set to 0xFFFF and every CHInfo slot is built by its
            /// constructor. Skipping the second loop would leave 256 null Alias arrays.
            /// </summary>
            public CHData()
            {
                CHNum = 0;
                CHList = new ushort[256];
                for (int i = 0; i < CHList.Length; i++) { CHList[i] = 0xFFFF; }
                CHInfo = new ChannelInfo[256];
                for (int i = 0; i < CHInfo.Length; i++)
                {
                    CHInfo[i] = new ChannelInfo();
                }
            }
        }

        /// <summary>
        /// The same shape as CHData but with capacity 2, for 2 + 4 + 62 = 68 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VFOCHData
        {
            public ushort CHNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public ushort[] CHList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public ChannelInfo[] CHInfo;

            public VFOCHData()
            {
                CHNum = 0;
                CHList = new ushort[2];
                for (int i = 0; i < CHList.Length; i++) { CHList[i] = 0xFFFF; }
                CHInfo = new ChannelInfo[2];
                for (int i = 0; i < CHInfo.Length; i++)
                {
                    CHInfo[i] = new ChannelInfo();
                }
            }
        }


        /// <summary>
        /// Unlike the other containers, it holds a single ChannelInfo inline rather than an array,
        /// so its size is 2 + 2 + 31 = 35 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct GroupCHData
        {
            public ushort CHNum;                 // 总的组呼数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] CHList;                // 当前页的组呼列表，ID值占1个byte
            public ChannelInfo CHInfo;                    // 组呼的配置参数

            public GroupCHData()
            {
                CHNum = 0;
                // new ChannelInfo() runs the ChannelInfo constructor, so CHInfo.Alias is allocated,
                // as in the other containers.
                CHInfo = new ChannelInfo();
                CHList = new byte[2];
            }
        }

        /// <summary>
        /// ScanList here is a single ushort rather than an array, and scanInfo holds exactly one
        /// record. The block is 2 + 2 + 152 = 156 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ScanData
        {
            public ushort ScanNum;
            public ushort ScanList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public ScanInfo[] scanInfo;
            public ScanData()
            {
                ScanNum = 0;
                ScanList = 0;
                scanInfo = new ScanInfo[1];
                for (int i = 0; i < scanInfo.Length; i++)
                {
                    scanInfo[i] = new ScanInfo();
                }
            }
        }

        /// <summary>
        /// Two-entry list and two VFOScanInfo records make 2 + 4 + 24 = 30 bytes. The list slots
        /// start at 0xFFFF.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VFOScanData
        {
            public ushort ScanNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public ushort[] ScanList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public VFOScanInfo[] scanInfo;
            public VFOScanData()
            {
                ScanNum = 0;
                ScanList = new ushort[2];
                for (int i = 0; i < ScanList.Length; i++)
                {
                    ScanList[i] = 0xFFFF;
                }
                scanInfo = new VFOScanInfo[2];
                for (int i = 0; i < scanInfo.Length; i++)
                {
                    scanInfo[i] = new VFOScanInfo();
                }
            }
        }

        /// <summary>
        /// Mirrors ScanData: a scalar EmerList and a one-element record array, totalling 2 + 2 + 30
        /// = 34 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EmerData
        {
            public ushort EmerNum;
            public ushort EmerList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public EmerInfo[] emerInfo;
            public EmerData()
            {
                EmerNum = 0;
                EmerList = 0;
                emerInfo = new EmerInfo[1];
                for (int i = 0; i < emerInfo.Length; i++)
                {
                    emerInfo[i] = new EmerInfo();
                }
            }
        }

        /// <summary>
        /// noaaList has 24 bytes while noaaInfo holds 12 records, and no code here relates the two
        /// lengths. Size is 2 + 24 + 264 = 290 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NOAAData
        {
            public ushort noaaNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
            public byte[] noaaList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public NOAAInfo[] noaaInfo;
            public NOAAData()
            {
                noaaNum = 0;
                // List bytes are prefilled with 0xFF. NOAAInfo records keep their zeroed Alias and
                // Reserved arrays.
                noaaList = new byte[24];
                for (int i = 0; i < noaaList.Length; i++)
                {
                    noaaList[i] = 0xFF;
                }
                noaaInfo = new NOAAInfo[12];
                for (int i = 0; i < noaaInfo.Length; i++)
                {
                    noaaInfo[i] = new NOAAInfo();
                }
            }
        }

        /// <summary>
        /// Repeats several record types at smaller capacities with inline counts, plus a 2048-byte
        /// reserved tail. Packed, it totals 3979 bytes: 94 + 2 + 288 + 2 + 1240 + 2 + 62 + 2 + 31 +
        /// 152 + 2 + 24 + 30 + 2048.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct OutFactotyData
        {
            public SettingData settingData;
            public ushort zoneNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public ZoneInfo[] zoneData;
            public ushort chNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            public ChannelInfo[] chData;
            public ushort vfochNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public ChannelInfo[] vfochData;
            public ushort groupchNum;
            public ChannelInfo groupchData;
            public ScanInfo scanData;
            public ushort vfoscanNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public VFOScanInfo[] vfoscanData;
            public EmerInfo emerData;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
            public byte[] Reserved;
            /// <summary>
            /// Each nested record is built through its own constructor, including SettingData,
            /// whose fourteen arrays would otherwise be null.
            /// </summary>
            public OutFactotyData()
            {
                chNum = 0;
                vfochNum = 0;
                vfoscanNum = 0;
                settingData = new SettingData();
                zoneNum = 0;
                zoneData = new ZoneInfo[2];
                for (int i = 0; i < zoneData.Length; i++)
                {
                    zoneData[i] = new ZoneInfo();
                }
                chData = new ChannelInfo[40];
                for (int i = 0; i < chData.Length; i++)
                {
                    chData[i] = new ChannelInfo();
                }
                vfochData = new ChannelInfo[2];
                for (int i = 0; i < vfochData.Length; i++)
                {
                    vfochData[i] = new ChannelInfo();
                }
                groupchNum = 0;
                groupchData = new ChannelInfo();
                scanData = new ScanInfo();
                vfoscanData = new VFOScanInfo[2];
                for (int i = 0; i < vfoscanData.Length; i++)
                {
                    vfoscanData[i] = new VFOScanInfo();
                }
                emerData = new EmerInfo();
                Reserved = new byte[2048];

            }
        }

        /// <summary>
        /// Field order here is the image order. Summing the packed sizes (14, 68, 10, 20, 94, 1170,
        /// 8450, 68, 35, 156, 30, 34, 290, 2048, 3979) gives 16466 bytes, and SettingData begins at
        /// offset 112.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ProgramData
        {
            public RadioHead radioHead;
            public RadioInfo radioInfo;
            public RadioVer radioVer;
            public RadioNum radioNum;
            public SettingData settingData;
            public ZoneData zoneData;
            public CHData chData;
            public VFOCHData vfoCHData;
            public GroupCHData groupCHData;
            public ScanData scanData;
            public VFOScanData vfoScanData;
            public EmerData emerData;
            public NOAAData noaaData;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
            public byte[] Reserved;
            public OutFactotyData outFactotyData;
            /// <summary>
            /// Every nested struct is built explicitly, because a struct field that is not assigned
            /// would keep default values with null arrays. Those null arrays would then fail when a
            /// caller indexes into them, for example chData.CHInfo[0].
            /// </summary>
            public ProgramData()
            {
                radioHead = new RadioHead();
                radioInfo = new RadioInfo();
                radioVer = new RadioVer();
                radioNum = new RadioNum();
                settingData = new SettingData();
                zoneData = new ZoneData();
                chData = new CHData();
                vfoCHData = new VFOCHData();
                groupCHData = new GroupCHData();
                scanData = new ScanData();
                vfoScanData = new VFOScanData();
                emerData = new EmerData();
                noaaData = new NOAAData();
                // The 2048-byte gap sits between NOAA data and the factory block, so
                // outFactotyData starts at offset 12487.
                Reserved = new byte[2048];
                outFactotyData = new OutFactotyData();
            }

        }
    }
}
