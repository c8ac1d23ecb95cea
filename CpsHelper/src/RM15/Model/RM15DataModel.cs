/*
 * Defines structs whose marshaled form is a fixed binary image of a radio's programming data.
 * Every struct uses sequential layout with Pack = 1, so marshaling places fields in declaration
 * order with no padding, and each ByValArray is stored inline at its SizeConst length. ProgramData
 * nests the header, info, version and settings blocks, then the zone, channel, scan, emergency,
 * NOAA and FM sections, then trailing reserved bytes. Each table section holds a count byte, an
 * index list and a fixed array of entries. The constructors allocate every array at its declared
 * size.
 */
using System;
using System.Runtime.InteropServices;

namespace CpsHelper.Spec.RM15.Model
{
    /// <summary>
    /// Only a container for the nested layout structs. Its instances hold no state.
    /// </summary>
    public class RM15DataModel
    {
        public RM15DataModel()
        {
        }

        /// <summary>
        /// Marshals to 14 bytes: Magic 4, length 4, TunerDataOff 2 and Reserved 4. With Pack = 1,
        /// TunerDataOff sits at offset 8 and Reserved at offset 10, with no alignment gap.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct RadioHead
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Magic;
            public uint length;
            public UInt16 TunerDataOff;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved;

            /// <summary>
            /// A parameterless struct constructor runs only on an explicit new. With
            /// default(RadioHead), or with the elements of a new array, Magic and Reserved are left
            /// null.
            /// </summary>
            public RadioHead()
            {
                length = 0;
                TunerDataOff = 0;
                Magic = new byte[4];
                Reserved = new byte[4];
            }
        };

        /// <summary>
        /// Marshals to 68 bytes: 32 + 2 + 16 array bytes, two 4-byte frequency fields, a 2-byte
        /// SaleTerr, a RadioMode byte and 7 reserved bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct RadioInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] ModelNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] HardwareVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SerialNumber;
            public UInt32 FreqMin;
            public UInt32 FreqMax;
            public UInt16 SaleTerr;
            public byte RadioMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] Reserved;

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
        };

        /// <summary>
        /// Marshals to 10 bytes: DataVer 2, SoftVer 4 and Reserved 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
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
        };

        /// <summary>
        /// Marshals to 66 bytes. The two 8-byte arrays come first, then the single bytes and the
        /// 3-byte home1PwrupChnl and CallChannel arrays in declaration order, then IDCode (10) and
        /// Reserved (15). Adding or moving a field shifts every later offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct SettingData
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] ReadPwd;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] WritePwd;
            public byte SqlModeflag;
            public byte PowerSaving;
            public byte FunSwitch1;
            public byte FunSwitch2;
            public byte FunSwitch3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] home1PwrupChnl;
            public byte home2PwrupChnl;
            public byte MicMain;
            public byte SPKMain;
            public byte VoxSetting;
            public byte blLight;
            public byte WXChannel;
            public byte CallTone;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] CallChannel;
            public byte ChannelMode;
            public byte Country;
            public byte ChannelAvailableSwitch;
            public byte ChannelScanSwitch;
            public byte ChannelTwoHomeSwitch;
            public byte ChannelThreeHomeSwitch;
            public byte TXSetUp;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] IDCode; //id-code
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
            public byte[] Reserved;

            /// <summary>
            /// Allocates every array at its SizeConst length, so a new SettingData matches its
            /// declared layout with all bytes zero.
            /// </summary>
            public SettingData()
            {
                SqlModeflag = 0;
                PowerSaving = 0;
                FunSwitch1 = 0;
                FunSwitch2 = 0;
                FunSwitch3 = 0;
                home2PwrupChnl = 0;
                MicMain = 0;
                SPKMain = 0;
                VoxSetting = 0;
                blLight = 0;
                WXChannel = 0;
                CallTone = 0;
                ChannelMode = 0;
                Country = 0;
                ChannelAvailableSwitch = 0;
                ChannelScanSwitch = 0;
                ChannelTwoHomeSwitch = 0;
                ChannelThreeHomeSwitch = 0;
                TXSetUp = 0;
                ReadPwd = new byte[8];
                WritePwd = new byte[8];
                home1PwrupChnl = new byte[3];
                CallChannel = new byte[3];
                IDCode = new byte[10];
                Reserved = new byte[15];
            }
        };

        /// <summary>
        /// Marshals to 670 bytes: Alias 4, ChannelNum 1, Channel_Num 220, Reserved 5, then
        /// Channel_Alias as 220 UInt16 values (440 bytes). Channel_Alias comes after Reserved, not
        /// next to Channel_Num. Both 220-slot arrays match the 220 entries of
        /// ChannelData.channelInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct ZoneInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Alias;
            public byte ChannelNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 220)]
            public byte[] Channel_Num;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] Reserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 220)]
            public UInt16[] Channel_Alias;

            public ZoneInfo()
            {
                ChannelNum = 0;
                Alias = new byte[4];
                Channel_Num = new byte[220];

                // Every Channel_Num slot starts at 255, the largest byte value, not at 0.
                // Channel_Alias is left all zero.
                for (int i = 0; i < Channel_Num.Length; i++)
                {
                    Channel_Num[i] = 255;
                }

                Channel_Alias = new ushort[220];
                Reserved = new byte[5];
            }
        };

        /// <summary>
        /// Marshals to 230 bytes: Alias 4, four config and count bytes, Reserved 2 and 220
        /// ScanChannel bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct ScanInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Alias;
            public byte ScanChannelConfig;
            public byte ScanHangConfig;
            public byte ScanChannel_Num;
            public byte TxChannel;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 220)]
            public byte[] ScanChannel;

            public ScanInfo()
            {
                ScanChannelConfig = 0;
                ScanHangConfig = 0;
                TxChannel = 0;
                ScanChannel_Num = 0;
                Alias = new byte[4];
                Reserved = new byte[2];
                ScanChannel = new byte[220];

                // As in ZoneInfo, each of the 220 ScanChannel slots starts at 255, not 0.
                for (var i = 0; i < ScanChannel.Length; i++)
                {
                    ScanChannel[i] = 255;
                }
            }
        };

        /// <summary>
        /// Marshals to 6 bytes: a 4-byte RxFreq and 2 reserved bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct NOAAInfo
        {
            public uint RxFreq;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reserved;
            
            public NOAAInfo()
            {
                RxFreq = 0;
                Reserved = new byte[2];
            }
        };

        /// <summary>
        /// Marshals to 20 bytes: Alias 12, RxFreq 4, FreqStep 1 and Reserved 3.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct FMInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] Alias;
            public uint RxFreq;
            public byte FreqStep;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reserved;

            public FMInfo()
            {
                RxFreq = 0;
                FreqStep = 0;
                Alias = new byte[12];
                Reserved = new byte[3];
            }
        };
        
        /// <summary>
        /// The declared sizes add up to 9682 bytes: 14 + 68 + 10 + 66 header blocks, 2014 zone,
        /// 3742 channel, 694 scan, 8 emergency, 86 NOAA, 212 FM and 2768 reserved. The nested
        /// structs are inline, so any size change in a nested struct moves every later section.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ProgramData
        {
            public RadioHead radioHead;
            public RadioInfo radioInfo;
            public RadioVer radioVer;
            public SettingData settingData;
            public ZoneData zoneData;
            public ChannelData channelData;
            public ScanData scanData;
            public EmgData emgData;
            public NOAAData noaaData;
            public FMData fmData;
            /// <summary>
            /// The 2768 trailing bytes are part of the marshaled size. Changing SizeConst changes
            /// the total length of the image.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2768)]
            public byte[] reserved1;

            /// <summary>
            /// Each section's constructor must run explicitly. A default(ProgramData) would leave
            /// every nested array null.
            /// </summary>
            public ProgramData()
            {
                this.radioHead = new RadioHead();
                this.radioInfo = new RadioInfo();
                this.radioVer = new RadioVer();
                this.settingData = new SettingData();
                this.zoneData = new ZoneData();
                this.channelData = new ChannelData();
                this.scanData = new ScanData();
                this.emgData = new EmgData();
                this.noaaData = new NOAAData();
                this.fmData = new FMData();
                this.reserved1 = new byte[2768];
            }
        };

        /// <summary>
        /// Marshals to 2014 bytes: zoneNum 1, zoneList 3, then three ZoneInfo entries of 670 bytes
        /// each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZoneData
        {
            public byte zoneNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] zoneList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public ZoneInfo[] zoneInfo;

            public ZoneData()
            {
                // By default all three zones are counted, and zoneList holds 0, 1 and 2 in order.
                this.zoneNum = 3;
                this.zoneList = new byte[3];
                for (int i = 0; i < 3; i++)
                {
                    zoneList[i] = (byte)i;
                }
                // new ZoneInfo[3] creates default elements without running ZoneInfo's constructor,
                // so their arrays would be null. The loop replaces each element with a constructed
                // one.
                this.zoneInfo = new ZoneInfo[3];
                for (int i = 0; i < 3; i++)
                {
                    this.zoneInfo[i] = new ZoneInfo();
                }
            }
        };

        /// <summary>
        /// Marshals to 3742 bytes: channelNum 1, channelList 220, reserved 1, then 220 ChannelInfo
        /// entries of 16 bytes each (3520).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ChannelData
        {
            public byte channelNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 220)]
            public byte[] channelList;
            public byte reserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 220)]
            public ChannelInfo[] channelInfo;

            public ChannelData()
            {
                // Unlike the zone and scan sections, channels start with a count of 0, and
                // channelList stays all zero.
                this.channelNum = 0;
                this.reserved = 0;
                this.channelList = new byte[220];
                this.channelInfo = new ChannelInfo[220];
                for (int i = 0; i < 220; i++)
                {
                    this.channelInfo[i] = new ChannelInfo();
                }
            }
        };

        /// <summary>
        /// Marshals to 694 bytes: scanNum 1, scanList 3, then three ScanInfo entries of 230 bytes
        /// each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ScanData
        {
            public byte scanNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] scanList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public ScanInfo[] scanInfo;

            public ScanData()
            {
                // As with zones, all three scan entries are counted by default and listed as 0, 1,
                // 2.
                this.scanNum = 3;
                this.scanList = new byte[3];
                for (int i = 0; i < 3; i++)
                {
                    scanList[i] = (byte)i;
                }
                // The loop constructs each ScanInfo, which allocates its arrays and fills
                // ScanChannel with 255. The elements of new ScanInfo[3] alone would not have this.
                this.scanInfo = new ScanInfo[3];
                for (int i = 0; i < 3; i++)
                {
                    this.scanInfo[i] = new ScanInfo();
                }
            }
        };

        /// <summary>
        /// Marshals to 8 bytes: emgNum 1, a 1-byte emgList and a single 6-byte EmgInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EmgData
        {
            public byte emgNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] emgList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public EmgInfo[] emgInfo;

            public EmgData()
            {
                this.emgNum = 0;
                this.emgList = new byte[1];
                this.emgInfo = new EmgInfo[1];
                for (int i = 0; i < 1; i++)
                {
                    this.emgInfo[i] = new EmgInfo();
                }
            }
        };

        /// <summary>
        /// Marshals to 86 bytes: noaaNum 1, noaaList 12, noaaReserved 1, then twelve 6-byte
        /// NOAAInfo entries (72).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NOAAData
        {
            public byte noaaNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] noaaList;
            public byte noaaReserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public NOAAInfo[] noaaInfo;

            public NOAAData()
            {
                this.noaaNum = 0;
                this.noaaReserved = 0;
                this.noaaList = new byte[12];
                this.noaaInfo = new NOAAInfo[12];
                for (int i = 0; i < 12; i++)
                {
                    this.noaaInfo[i] = new NOAAInfo();
                }
            }
        };

        /// <summary>
        /// Marshals to 212 bytes: fmNum 1, fmList 10, fmReserved 1, then ten 20-byte FMInfo entries
        /// (200).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FMData
        {
            public byte fmNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] fmList;
            public byte fmReserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public FMInfo[] fmInfo;

            public FMData()
            {
                this.fmNum = 0;
                this.fmReserved = 0;
                this.fmList = new byte[10];
                this.fmInfo = new FMInfo[10];
                for (int i = 0; i < 10; i++)
                {
                    this.fmInfo[i] = new FMInfo();
                }
            }
        };
        
        /// <summary>
        /// Marshals to 16 bytes: two 4-byte frequencies and eight single bytes. It has no array
        /// fields, so its default value is already a complete all-zero entry and it needs no
        /// constructor.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ChannelInfo
        {
            public UInt32 RxFreq;
            public UInt32 TxFreq;
            public byte ChannelPro;
            public byte RxCtdcssType;
            public byte RxCtdcssValue;
            public byte RxSqlMode;
            public byte TxCtdcssType;
            public byte TxCtdcssValue;
            public byte TxPermit;
            public byte ChannelSwitch;
        };

        /// <summary>
        /// Marshals to 6 bytes. It also holds only bytes, so default(EmgInfo) is a complete
        /// all-zero entry.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EmgInfo
        {
            public byte EmgTypeAndMode;
            public byte EmgJumpChannel;
            public byte AlarmAndBKTxAndSqlMode;
            public byte EmgDurationAndCycle;
            public byte HotMicAndTxInterval;
            public byte Reserved;
        };
    }
}
