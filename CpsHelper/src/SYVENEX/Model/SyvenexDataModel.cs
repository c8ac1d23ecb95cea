/*
 * Defines the fixed binary layouts of a radio programming image as nested structs marshaled with
 * no padding (Pack = 1) and fixed-length inline arrays (ByValArray), so field order is byte order.
 * There are two top-level images. ProgramData chains RadioHead, RadioInfo, RadioVer, SettingData,
 * ChannelData, ScanData, EmgData, NOAAData and reserved tail bytes. B5ProgramData uses the B5
 * settings, channel and scan variants, has no NOAA section and ends in 66 reserved bytes. Each
 * image's constructor calls each section's constructor so that arrays exist at their declared
 * lengths, and the channel, scan and emergency lists start filled with 0xFF. Reordering or
 * resizing any field shifts the offset of everything after it.
 */
using System;
using System.Runtime.InteropServices;

namespace CpsHelper.Spec.SYVENEX.Model
{
    /// <summary>
    /// Holds no data of its own and serves as the container for the nested layout structs, which
    /// callers reach by names such as SyvenexDataModel.ProgramData.
    /// </summary>
    public class SyvenexDataModel
    {
        public SyvenexDataModel()
        {

        }
        #region PC Programing Struct
        /// <summary>
        /// Adds up to 4 + 4 + 2 + 4 = 14 bytes, and it opens both ProgramData and B5ProgramData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack =1)]
        public struct RadioHead
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Magic;
            /// <summary>
            /// With Pack = 1 there is no alignment padding, so length sits at offsets 4–7 right
            /// after Magic, TunerDataOff at 8–9 and Reserved at 10–13.
            /// </summary>
            public UInt32 length;
            public UInt16 TunerDataOff;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved;
            /// <summary>
            /// A parameterless struct constructor runs only on an explicit new; default values and
            /// elements of new T[n] keep their byte[] fields null, so containing structs call this
            /// constructor themselves.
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
        /// Adds up to 32 + 2 + 16 + 4 + 4 + 2 + 1 + 7 = 68 bytes, with FreqMin at offset 50,
        /// FreqMax at 54, SaleTerr at 58, RadioMode at 60 and Reserved filling 61–67.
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
        }
        /// <summary>
        /// Adds up to 2 + 4 + 4 = 10 bytes, which places settingData at offset 92 (14 + 68 + 10) in
        /// both program images.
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
            public RadioVer() {
                DataVer = new byte[2];
                SoftVer = new byte[4];
                Reserved = new byte[4];
            }
        }

        // 系统参数
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SettingData
        {
            /// <summary>
            /// Two 8-byte arrays, fourteen single bytes and a 6-byte reserved run add up to 36
            /// bytes, the same total as B5SettingData.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] ReadPwd;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] WritePwd;
            public byte SqlModeflag;
            public byte PowerSaving;
            public byte FunSwitch1;
            public byte FunSwitch2;
            public byte home1PwrupChnl;
            public byte home2PwrupChnl;
            public byte MicMain;
            public byte SPKMain;
            public byte VoxSetting;
            public byte blLight;
            public byte WXChannel;
            public byte CallTone;
            public byte Custom_Short;
            public byte Custom_Long;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] Reserved;

            public SettingData()
            {
                SqlModeflag = 0;
                PowerSaving = 0;
                FunSwitch1 = 0;
                FunSwitch2 = 0;
                home1PwrupChnl = 0;
                home2PwrupChnl = 0;
                MicMain = 0;
                SPKMain = 0;
                VoxSetting = 0;
                blLight = 0;
                WXChannel = 0;
                CallTone = 0;
                Custom_Short = 0;
                Custom_Long = 0;

                ReadPwd = new byte[8];
                WritePwd = new byte[8];
                Reserved = new byte[8];
            }
        }

        // B5 系统参数
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct B5SettingData
        {
            /// <summary>
            /// Also 36 bytes (8 + 8 + 11 + 9), but after WritePwd the set and order of fields
            /// differ from SettingData, adding zone and TailElimination and lacking FunSwitch2,
            /// SPKMain, blLight, WXChannel and CallTone, so one settings block cannot be read
            /// through the other's layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] ReadPwd;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] WritePwd;
            public byte SqlModeflag;
            public byte PowerSaving;
            public byte FunSwitch1;
            public byte home1PwrupChnl;
            public byte home2PwrupChnl;
            public byte zone;
            public byte MicMain;
            public byte VoxSetting;
            public byte Custom_Short;
            public byte Custom_Long;
            public byte TailElimination;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] Reserved;

            public B5SettingData()
            {
                SqlModeflag = 0;
                PowerSaving = 0;
                FunSwitch1 = 0;
                home1PwrupChnl = 0;
                home2PwrupChnl = 0;
                zone = 0;
                MicMain = 0;
                VoxSetting = 0;
                Custom_Short = 0;
                Custom_Long = 0;
                TailElimination = 0;

                ReadPwd = new byte[8];
                WritePwd = new byte[8];
                Reserved = new byte[9];
            }
        }
        /// <summary>
        /// Adds up to 4 single bytes + 2 reserved + 30 channel entries = 36 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ScanInfo
        {
            public byte ScanChannelConfig;
            public byte ScanHangConfig;
            public byte ScanChannel_Num;
            public byte TxChannel;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public byte[] ScanChannel;
            public ScanInfo()
            {
                ScanChannelConfig = 0;
                ScanHangConfig = 0;
                ScanChannel_Num = 0;
                TxChannel = 0;
                Reserved = new byte[2];
                ScanChannel = new byte[30];
                // Each of the 30 ScanChannel entries starts at 0xFF rather than 0.
                for (int i = 0; i < ScanChannel.Length; i++)
                {
                    ScanChannel[i] = 0xFF;
                }
            }
        }

        // 10bytes
        // B5 单个扫描的信息结构体
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct B5ScanInfo
        {
            /// <summary>
            /// Shares its first six bytes with ScanInfo; only the ScanChannel length differs, 4
            /// entries against 30.
            /// </summary>
            public byte ScanChannelConfig;
            public byte ScanHangConfig;
            public byte ScanChannel_Num;
            public byte TxChannel;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] ScanChannel;

            public B5ScanInfo()
            {
                ScanChannelConfig = 0;
                ScanHangConfig = 0;
                ScanChannel_Num = 0;
                TxChannel = 0;
                Reserved = new byte[2];
                // These four ScanChannel entries stay 0, unlike the 0xFF start in ScanInfo.
                ScanChannel = new byte[4];
            }
        }

        //E2代码结构

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ProgramData
        {
            // 程序头
            public RadioHead radioHead;

            //总的程序数据信息地址
            public RadioInfo radioInfo;

            //数据版本信息：一般取自己定义的一个数据版本
            public RadioVer radioVer;

            /// <summary>
            /// Within ProgramData, settingData begins at offset 92, after the 14-, 68- and 10-byte
            /// header sections.
            /// </summary>
            public SettingData settingData;

            /// <summary>
            /// Starts at offset 128 (92 + 36) and spans 1 + 99 + 99 × 17 = 1783 bytes, so scanData
            /// begins at 1911.
            /// </summary>
            public ChannelData channelData;


            public ScanData scanData;

            /// <summary>
            /// emgData begins at 1949, after the 38-byte scanData.
            /// </summary>
            public EmgData emgData;

            /// <summary>
            /// noaaData begins at 1957, and after its 73 bytes reserved1 starts at 2030 and
            /// reserved2 at 2042, so the whole image is 2045 bytes.
            /// </summary>
            public NOAAData noaaData;

            //12bytes
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] reserved1;
            // 3bytes
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] reserved2;

            /// <summary>
            /// Calls each section's constructor explicitly because a struct field otherwise holds
            /// its default value, whose array fields are null and whose list slots would be 0
            /// instead of 0xFF.
            /// </summary>
            public ProgramData()
            {
                this.radioHead = new RadioHead();
                this.radioInfo = new RadioInfo();
                this.radioVer = new RadioVer();
                this.settingData = new SettingData();
                this.channelData = new ChannelData();
                this.scanData = new ScanData();
                this.emgData = new EmgData();
                this.noaaData = new NOAAData();

                this.reserved1 = new byte[12];
                this.reserved2 = new byte[3];
            }
        }

        // B5 写频结构体
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct B5ProgramData
        {
            // 程序头
            public RadioHead radioHead;

            //总的程序数据信息地址
            public RadioInfo radioInfo;

            //数据版本信息：一般取自己定义的一个数据版本
            public RadioVer radioVer;

            //系统参数
            public B5SettingData settingData;

            /// <summary>
            /// Starts at offset 128 as in ProgramData but spans only 1 + 22 + 22 × 17 = 397 bytes;
            /// scanData (12) and emgData (8) follow, and the 66 reserved bytes bring the image to
            /// 611 bytes.
            /// </summary>
            public B5ChannelData channelData;

            //信道扫描列表
            public B5ScanData scanData;

            //应急参数
            public EmgData emgData;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 66)]
            public byte[] reserved1;

            public B5ProgramData()
            {
                this.radioHead = new RadioHead();
                this.radioInfo = new RadioInfo();
                this.radioVer = new RadioVer();
                this.settingData = new B5SettingData();
                this.channelData = new B5ChannelData();
                this.scanData = new B5ScanData();
                this.emgData = new EmgData();

                this.reserved1 = new byte[66];
            }
        }

        /// <summary>
        /// Lays out a count byte, a 99-byte channelList and 99 consecutive 17-byte ChannelInfo
        /// records; chCount drives both the SizeConst values and the allocations, so changing it
        /// resizes both together.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ChannelData
        {
            public const int chCount = 99;
            public byte channelNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = chCount)]
            public byte[] channelList;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = chCount)]
            public ChannelInfo[] channelInfo;
            public ChannelData()
            {
                this.channelNum = 0;
                this.channelList = new byte[chCount];
                // All 99 channelList slots start at 0xFF while channelNum starts at 0, and each
                // channelInfo entry is an all-zero record.
                Array.Fill(this.channelList, (byte)0xFF);
                this.channelInfo = new ChannelInfo[chCount];
                for (int i = 0; i < chCount; i++)
                {
                    this.channelInfo[i] = new ChannelInfo();
                }
            }
        }

        // B5 信道结构体
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct B5ChannelData
        {
            /// <summary>
            /// Mirrors ChannelData with 22 slots instead of 99; this chCount is private and
            /// separate, so changing one struct's count leaves the other untouched.
            /// </summary>
            private const int chCount = 22;
            public byte channelNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = chCount)]
            public byte[] channelList;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = chCount)]
            public ChannelInfo[] channelInfo;
            public B5ChannelData()
            {
                this.channelNum = 0;
                this.channelList = new byte[chCount];
                Array.Fill(this.channelList, (byte)0xFF);
                this.channelInfo = new ChannelInfo[chCount];
                for (int i = 0; i < chCount; i++)
                {
                    this.channelInfo[i] = new ChannelInfo();
                }
            }
        }


        //信道扫描列表
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ScanData
        {
            /// <summary>
            /// Holds a single scan slot, so it adds up to 1 + 1 + 36 = 38 bytes; the one-pass loop
            /// runs the ScanInfo constructor, which fills that slot's channel entries with 0xFF.
            /// </summary>
            public byte scanNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] scanList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public ScanInfo[] scanInfo;
            public ScanData()
            {
                this.scanNum = 0;
                this.scanList = new byte[1];
                Array.Fill(this.scanList, (byte)0xFF);
                this.scanInfo = new ScanInfo[1];
                for (int i = 0; i <1; i++)
                {
                    this.scanInfo[i] = new ScanInfo();
                }
            }
        }

        // B5扫描信息结构体
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct B5ScanData
        {
            /// <summary>
            /// Same shape as ScanData around one 10-byte B5ScanInfo, giving 1 + 1 + 10 = 12 bytes.
            /// </summary>
            public byte scanNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] scanList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public B5ScanInfo[] scanInfo;
            public B5ScanData()
            {
                this.scanNum = 0;
                this.scanList = new byte[1];
                Array.Fill(this.scanList, (byte)0xFF);
                this.scanInfo = new B5ScanInfo[1];
                for (int i = 0; i < 1; i++)
                {
                    this.scanInfo[i] = new B5ScanInfo();
                }
            }
        }

        //应急呼叫列表
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EmgData
        {
            /// <summary>
            /// Holds one emergency slot of 1 + 1 + 6 = 8 bytes, and both program images use this
            /// struct unchanged.
            /// </summary>
            public byte emgNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] emgList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public EmgInfo[] emgInfo;

            public EmgData()
            {
                this.emgNum = 0;
                this.emgList = new byte[1];
                // The loop covers the single emgList entry, leaving it at 0xFF like the channel
                // and scan lists.
                for (int i = 0; i < this.emgList.Length; i++)
                {
                    this.emgList[i] = 0xff;
                }
                this.emgInfo = new EmgInfo[1];
                for (int i = 0; i < 1; i++)
                {
                    this.emgInfo[i] = new EmgInfo();
                }
            }
        }

        //气象天文结构体
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NOAAData
        {
            /// <summary>
            /// Adds up to 1 + 12 + 12 × 5 = 73 bytes; unlike the other lists, noaaList is left at 0
            /// rather than 0xFF, and the loop creates 12 all-zero NOAAInfo records.
            /// </summary>
            public byte noaaNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] noaaList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public NOAAInfo[] noaaInfo;

            public NOAAData()
            {
                this.noaaNum = 0;
                this.noaaList = new byte[12];
                this.noaaInfo = new NOAAInfo[12];
                for (int i = 0; i < 12; i++)
                {
                    this.noaaInfo[i] = new NOAAInfo();
                }
            }
        }

        /// <summary>
        /// Occupies 17 bytes: ChannelPro at offset 0, RxFreq at 1, TxFreq at 5, then eight single
        /// bytes; Pack = 1 is what keeps RxFreq at offset 1 instead of aligned past padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ChannelInfo {
            public byte ChannelPro;
            public UInt32 RxFreq;
            public UInt32 TxFreq;
            public byte RxCtdcssType;
            public byte RxCtdcssValue;
            public byte RxSqlMode;
            public byte TxCtdcssType;
            public byte TxCtdcssValue;
            public byte TxPermit;
            public byte ChannelSwitch;
            public byte Reserved;
        };

        //扩展信道模式应急呼叫列表
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EmgInfo
        {
            /// <summary>
            /// Six single bytes and no arrays, so default(EmgInfo) is already a complete 6-byte
            /// all-zero record without a constructor.
            /// </summary>
            public byte EmgTypeAndMode;
            public byte EmgJumpChannel;
            public byte AlarmAndBKTxAndSqlMode;
            public byte EmgDurationAndCycle;
            public byte HotMicAndTxInterval;
            public byte Reserved;
        }

        //NOAA气象天文
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NOAAInfo
        {
            /// <summary>
            /// RxFreq fills offsets 0–3 and Prop sits at offset 4 with no padding, making each
            /// record 5 bytes.
            /// </summary>
            public UInt32 RxFreq;
            //气象天文属性
            public byte Prop;
        }
        #endregion


    }
}
