/*
 * Defines fixed, 1-byte-packed marshaling layouts for a radio's data image. Small record structs
 * (settings, zones, channels, scan lists, alarms, FM, DTMF, NOAA) are nested inside list
 * containers, and those containers are nested inside three whole-image structs: ProgramData,
 * ProgramData_1 and ProgramData_2. Each struct's parameterless constructor allocates every
 * ByValArray at exactly its SizeConst length and sets each ushort list slot to 65535. This means a
 * freshly constructed image has no null arrays anywhere in its tree. The three whole-image
 * variants share their leading sections and differ only in the scan, zone and factory-data structs
 * they embed.
 */
using System.Runtime.InteropServices;

namespace CpsHelper.Spec.HA1G.Model
{
    /// <summary>
    /// Holds no state of its own and serves only as the enclosing type, so the layouts are referred
    /// to as HA1GDataModel.RadioHead, HA1GDataModel.ProgramData and so on.
    /// </summary>
    public class HA1GDataModel
    {
        /// <summary>
        /// Does nothing, since none of the nested structs needs an instance of the outer class.
        /// </summary>
        public HA1GDataModel()
        {
        }

        //头部信息
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioHead
        {
            /// <summary>
            /// Packs to 14 bytes: Magic at offsets 0–3, length at 4–7, TunerDataOff at 8–9 and
            /// Reserved at 10–13. With Pack = 1 the marshaller inserts no padding anywhere in this
            /// file, so every offset is the plain running sum of the preceding field sizes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Magic;
            public uint length;
            public ushort TunerDataOff;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved;

            /// <summary>
            /// Runs only on an explicit new RadioHead(). A default(RadioHead), or an element of a
            /// freshly created RadioHead[], skips it and keeps both arrays null.
            /// </summary>
            public RadioHead()
            {
                length = 0;
                TunerDataOff = 0;
                Magic = new byte[4];
                Reserved = new byte[4];
            }
        }

        //基础信息
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioInfo
        {
            /// <summary>
            /// Packs to 68 bytes: ModelNumber at 0–31, HardwareVersion at 32–33, SerialNumber at
            /// 34–49, FreqMin at 50–53, FreqMax at 54–57, SaleTerr at 58–59, RadioMode at 60 and
            /// Reserved at 61–67.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] ModelNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] HardwareVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SerialNumber;
            public uint FreqMin;
            public uint FreqMax;
            public ushort SaleTerr;
            public byte RadioMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] Reserved;

            /// <summary>
            /// Marshal.SizeOf computes size from SizeConst, not from the managed array, so when
            /// editing keep each allocation here equal to its attribute's SizeConst.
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

        //版本信息
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioVer
        {
            /// <summary>
            /// Packs to 10 bytes: DataVer at 0–1, SoftVer at 2–5 and Reserved at 6–9.
            /// </summary>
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

        //设置项
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SettingData
        {
            /// <summary>
            /// Packs to 100 bytes. The three 8-byte arrays take offsets 0–23 and the twelve
            /// single-byte fields from SqlModeflag to FuncSwitch2 take 24–35. Home1PwrupZone and
            /// Home1PwrupChnl sit at 36–39, RelayTailDelay at 40, RadioId at 41–50 and RadioName at
            /// 51–66.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] ReadPwd;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] WritePwd;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] PowerOnPwd;
            public byte SqlModeflag;
            public byte PowerSaving;
            public byte TK1_Short;
            public byte TK1_Long;
            public byte SK1_Short;
            public byte SK1_Long;
            public byte SK2_Short;
            public byte SK2_Long;
            public byte Is_LongTime;
            public byte KeyBoardLock;
            public byte FuncSwitch1;
            public byte FuncSwitch2;
            public ushort Home1PwrupZone;
            public ushort Home1PwrupChnl;
            public byte RelayTailDelay;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] RadioId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] RadioName;
            /// <summary>
            /// The seven bytes from MICSpk to FunUISetting occupy 67–73. The Home2 and Home3
            /// zone/channel pairs and StepFre follow as five ushorts at 74–83.
            /// </summary>
            public byte MICSpk;
            public byte AGCSpk;
            public byte SceneMode;
            public byte AutoOFF;
            public byte MenuOutTime;
            public byte VoxSetting;
            public byte FunUISetting;
            public ushort Home2PwrupZone;
            public ushort Home2PwrupChnl;
            public ushort Home3PwrupZone;
            public ushort Home3PwrupChnl;
            public ushort StepFre;
            /// <summary>
            /// The twelve bytes from Language to RXORTXDisplayMode occupy 84–95.
            /// </summary>
            public byte Language;
            public byte blLight;
            public byte WXChannel;
            public byte CallTone;
            public byte HomeChType;
            public byte SpreadSpectrumMode;
            public byte SaleArea;
            public byte TailElimination;
            public byte SingleTone;
            public byte ScanList;
            public byte BatteryDisplayMode;
            public byte RXORTXDisplayMode;
            /// <summary>
            /// Closes the struct at 100 bytes. Adding or resizing any field above shifts every
            /// later offset and changes that total, which in turn shifts every struct that embeds
            /// SettingData: the three OutFactoryData variants and the three ProgramData variants.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved;

            /// <summary>
            /// The zero assignments only repeat what default already gives. The array allocations
            /// are what matter, since without them the six array fields would be null.
            /// </summary>
            public SettingData()
            {
                SqlModeflag = 0;
                PowerSaving = 0;
                TK1_Short = 0;
                TK1_Long = 0;
                SK1_Short = 0;
                SK1_Long = 0;
                SK2_Short = 0;
                SK2_Long = 0;
                Is_LongTime = 0;
                KeyBoardLock = 0;
                FuncSwitch1 = 0;
                FuncSwitch2 = 0;
                Home1PwrupZone = 0;
                Home1PwrupChnl = 0;
                RelayTailDelay = 0;
                MICSpk = 0;
                AGCSpk = 0;
                SceneMode = 0;
                AutoOFF = 0;
                MenuOutTime = 0;
                VoxSetting = 0;
                FunUISetting = 0;
                Home2PwrupZone = 0;
                Home2PwrupChnl = 0;
                Home3PwrupZone = 0;
                Home3PwrupChnl = 0;
                StepFre = 0;
                Language = 0;
                blLight = 0;
                WXChannel = 0;
                CallTone = 0;
                HomeChType = 0;
                SpreadSpectrumMode = 0;
                SaleArea = 0;
                TailElimination = 0;
                SingleTone = 0;
                ScanList = 0;
                BatteryDisplayMode = 0;
                RXORTXDisplayMode = 0;
                ReadPwd = new byte[8];
                WritePwd = new byte[8];
                PowerOnPwd = new byte[8];
                RadioId = new byte[10];
                RadioName = new byte[16];
                Reserved = new byte[4];
            }
        }

        //区域
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZoneInfo
        {
            /// <summary>
            /// Packs to 48 bytes: Alias at 0–13, ChannelNum at 14–15 and Channel_Num as 16 ushorts
            /// at 16–47. The single ushort ChannelNum and the array Channel_Num differ in name only
            /// by the underscore.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public ushort ChannelNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ushort[] Channel_Num;

            /// <summary>
            /// Every Channel_Num slot starts at 65535 (ushort.MaxValue) rather than 0, so a new
            /// zone carries all bits set in each of its 16 slots.
            /// </summary>
            public ZoneInfo()
            {
                ChannelNum = 0;
                Alias = new byte[14];
                Channel_Num = new ushort[16];
                for (int i = 0; i < Channel_Num.Length; i++)
                {
                    Channel_Num[i] = 65535;
                }
            }
        }

        /// <summary>
        /// Same leading fields as ZoneInfo, but Channel_Num holds 64 entries. That gives 14 + 2 +
        /// 128 = 144 bytes, three times ZoneInfo's 48, so the two types are not interchangeable
        /// inside a packed image.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZoneInfo_1
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public ushort ChannelNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ushort[] Channel_Num;

            /// <summary>
            /// Fills all 64 slots with 65535, just as ZoneInfo fills its 16.
            /// </summary>
            public ZoneInfo_1()
            {
                ChannelNum = 0;
                Alias = new byte[14];
                Channel_Num = new ushort[64];
                for (int i = 0; i < Channel_Num.Length; i++)
                {
                    Channel_Num[i] = 65535;
                }
            }
        }

        //信道
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ChannelInfo
        {
            /// <summary>
            /// Packs to 40 bytes. Alias is at 0–13, CHMode at 14 and CHPro at 15. RxFreq and TxFreq
            /// are at 16–19 and 20–23. The eleven bytes from RxCtdcssType to DTMFSignalSys occupy
            /// 24–34, DTMFCallId 35–36 and Reserved 37–39. This size multiplied by 1027 makes up
            /// most of ChannelData.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public byte CHMode;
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
            public byte VoxSetting;
            public byte ScanList;
            public byte AlarmSystem;
            public byte DTMFSignalSys;
            public ushort DTMFCallId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reserved;

            /// <summary>
            /// Allocates only Alias and Reserved; every other field is a scalar left at 0.
            /// </summary>
            public ChannelInfo()
            {
                CHMode = 0;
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
                VoxSetting = 0;
                ScanList = 0;
                AlarmSystem = 0;
                DTMFSignalSys = 0;
                DTMFCallId = 0;
                Alias = new byte[14];
                Reserved = new byte[3];
            }
        }

        //扫描
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ScanInfo
        {
            /// <summary>
            /// Packs to 56 bytes. Alias is at 0–13 and the three config bytes at 14–16. TxChannel,
            /// P1CH and P2CH sit at 17–22, ScanMode at 23, and ScanChannel holds 16 ushorts at
            /// 24–55.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public byte ScanChannelConfig;
            public byte ScanHangConfig;
            /// <summary>
            /// A byte, so it can hold 0 to 255, whereas the channel-number fields around it are
            /// ushorts.
            /// </summary>
            public byte ScanChannel_Num;
            public ushort TxChannel;
            public ushort P1CH;
            public ushort P2CH;
            public byte ScanMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ushort[] ScanChannel;

            /// <summary>
            /// Sets each of the 16 ScanChannel slots to 65535.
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
                ScanChannel = new ushort[16];
                for (int i = 0; i < ScanChannel.Length; i++)
                {
                    ScanChannel[i] = 65535;
                }
            }
        }

        /// <summary>
        /// Shares ScanInfo's first 24 bytes, but ScanChannel grows to 100 ushorts (200 bytes), for
        /// 224 bytes in total. Bytes laid out as one type line up with the other only up to offset
        /// 24.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NewScanInfo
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
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public ushort[] ScanChannel;

            /// <summary>
            /// Sets each of the 100 ScanChannel slots to 65535.
            /// </summary>
            public NewScanInfo()
            {
                ScanChannelConfig = 0;
                ScanHangConfig = 0;
                TxChannel = 0;
                P1CH = 0;
                P2CH = 0;
                ScanMode = 0;
                ScanChannel_Num = 0;
                Alias = new byte[14];
                ScanChannel = new ushort[100];
                for (int i = 0; i < ScanChannel.Length; i++)
                {
                    ScanChannel[i] = 65535;
                }
            }
        }

        //VFO扫描
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VFOScanInfo
        {
            /// <summary>
            /// Packs to 20 bytes. The three config bytes sit at 0–2, the four uint limits at 3–18
            /// and Reserved at 19. The first uint starts at odd offset 3, which Pack = 1 allows.
            /// </summary>
            public byte ScanConfig;
            public byte ScanHangConfig;
            public byte ScanMode;
            public uint VHFFreq_Start;
            public uint VHFFreq_End;
            public uint UHFFreq_Start;
            public uint UHFFreq_End;
            public byte Reserved;

            /// <summary>
            /// The struct has no arrays, so this constructor yields the same value as
            /// default(VFOScanInfo).
            /// </summary>
            public VFOScanInfo()
            {
                ScanConfig = 0;
                ScanHangConfig = 0;
                ScanMode = 0;
                VHFFreq_Start = 0;
                VHFFreq_End = 0;
                UHFFreq_Start = 0;
                UHFFreq_End = 0;
                Reserved = 0;
            }
        }

        //报警
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AlarmInfo
        {
            /// <summary>
            /// Packs to 30 bytes. Alias is at 0–13 and EmgTypeAndMode at 14. EmgJumpChannel sits at
            /// 15–16, the three combined bytes at 17–19, AlarmId at 20–27 and Reserved at 28–29.
            /// Each field named with And is a single raw byte; no bit splitting happens in this
            /// file.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public byte EmgTypeAndMode;
            public ushort EmgJumpChannel;
            public byte AlarmToneAndTxAndCTCMode;
            public byte EmgDurationAndCycle;
            public byte HotMicAndTxInterval;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] AlarmId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reserved;

            public AlarmInfo()
            {
                EmgTypeAndMode = 0;
                EmgJumpChannel = 0;
                AlarmToneAndTxAndCTCMode = 0;
                EmgDurationAndCycle = 0;
                HotMicAndTxInterval = 0;
                Alias = new byte[14];
                AlarmId = new byte[8];
                Reserved = new byte[2];
            }
        }

        //FM
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FMInfo
        {
            /// <summary>
            /// Packs to 22 bytes: Alias at 0–13, RxFreq at 14–17 and Reserved at 18–21. This is the
            /// same layout as NOAAInfo.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public uint RxFreq;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved;

            public FMInfo()
            {
                RxFreq = 0;
                Alias = new byte[14];
                Reserved = new byte[4];
            }
        }

        //DTMF公共设置
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTMFComm
        {
            /// <summary>
            /// Packs to 72 bytes. The two combined bytes sit at 0–1, CallId at 2–11, StunId at
            /// 12–21 and ReviveId at 22–31. BOT occupies 32–47, EOT 48–63 and Reserved 64–71.
            /// DTMFData embeds one of these, as does each OutFactoryData variant.
            /// </summary>
            public byte AutoResetAndCodeDelayTime;
            public byte StunAndAniAndSToneAndPTT;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] CallId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] StunId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] ReviveId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] BOT;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] EOT;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Reserved;

            public DTMFComm()
            {
                AutoResetAndCodeDelayTime = 0;
                StunAndAniAndSToneAndPTT = 0;
                CallId = new byte[10];
                StunId = new byte[10];
                ReviveId = new byte[10];
                BOT = new byte[16];
                EOT = new byte[16];
                Reserved = new byte[8];
            }
        }

        //DTMF配置
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTMFConfig
        {
            /// <summary>
            /// Packs to 190 bytes. Alias is at 0–13 and the two combined bytes at 14–15. FastCall1
            /// to FastCall10 are separate 16-byte fields covering 16–175, Pro is at 176 and
            /// Reserved at 177–189.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public byte DTMFCodeLenAndSignaling;
            public byte GroupAndIntermediateCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall4;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall5;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall6;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall7;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall9;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall10;
            public byte Pro;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] Reserved;

            /// <summary>
            /// Each of the ten FastCall fields is its own array, so each needs its own allocation.
            /// Missing one would leave that field null.
            /// </summary>
            public DTMFConfig()
            {
                DTMFCodeLenAndSignaling = 0;
                GroupAndIntermediateCode = 0;
                Pro = 0;
                Alias = new byte[14];
                FastCall1 = new byte[16];
                FastCall2 = new byte[16];
                FastCall3 = new byte[16];
                FastCall4 = new byte[16];
                FastCall5 = new byte[16];
                FastCall6 = new byte[16];
                FastCall7 = new byte[16];
                FastCall8 = new byte[16];
                FastCall9 = new byte[16];
                FastCall10 = new byte[16];
                Reserved = new byte[13];
            }
        }

        //气象信道
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NOAAInfo
        {
            /// <summary>
            /// Same 22-byte layout as FMInfo. NOAAData holds 12 of these, 264 bytes in all.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;
            public uint RxFreq;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved;

            public NOAAInfo()
            {
                RxFreq = 0;
                Alias = new byte[14];
                Reserved = new byte[4];
            }
        }

        //产测数据
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct OutFactoryData
        {
            /// <summary>
            /// Packs to 2688 bytes. settingData is at 0–99, zoneNum at 100 and zoneInfo (2 × 48) at
            /// 101–196. chNum is at 197 and channelInfo (53 × 40) at 198–2317. scanInfo follows at
            /// 2318–2373, alarmInfo at 2374–2403, dtmfComm at 2404–2475, dtmfConfig at 2476–2665
            /// and fMInfo at 2666–2687.
            /// </summary>
            public SettingData settingData;
            /// <summary>
            /// zoneNum and chNum are single bytes here, unlike the ushort counts in ZoneData and
            /// ChannelData.
            /// </summary>
            public byte zoneNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public ZoneInfo[] zoneInfo;
            public byte chNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 53)]
            public ChannelInfo[] channelInfo;
            public ScanInfo scanInfo;
            public AlarmInfo alarmInfo;
            public DTMFComm dtmfComm;
            public DTMFConfig dtmfConfig;
            public FMInfo fMInfo;

            /// <summary>
            /// The loops are required because new ZoneInfo[2] and new ChannelInfo[53] create
            /// default elements whose arrays are null and whose slots are 0, not 65535. Replacing
            /// each element with a constructed value fixes both.
            /// </summary>
            public OutFactoryData()
            {
                zoneNum = 0;
                chNum = 0;
                settingData = new SettingData();
                zoneInfo = new ZoneInfo[2];
                for (int i = 0; i < zoneInfo.Length; i++)
                {
                    zoneInfo[i] = new ZoneInfo();
                }
                channelInfo = new ChannelInfo[53];
                for (int i = 0; i < channelInfo.Length; i++)
                {
                    channelInfo[i] = new ChannelInfo();
                }
                scanInfo = new ScanInfo();
                alarmInfo = new AlarmInfo();
                dtmfComm = new DTMFComm();
                dtmfConfig = new DTMFConfig();
                fMInfo = new FMInfo();
            }
        }

        /// <summary>
        /// Differs from OutFactoryData in two ways. First, scanInfo is a NewScanInfo (224 bytes
        /// instead of 56), which shifts everything from alarmInfo onward by 168. Second, a 20-byte
        /// VFOScanInfo is appended. The total is 2688 + 168 + 20 = 2876 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NewOutFactoryData
        {
            public SettingData settingData;
            public byte zoneNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public ZoneInfo[] zoneInfo;
            public byte chNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 53)]
            public ChannelInfo[] channelInfo;
            public NewScanInfo scanInfo;
            public AlarmInfo alarmInfo;
            public DTMFComm dtmfComm;
            public DTMFConfig dtmfConfig;
            public FMInfo fMInfo;
            public VFOScanInfo vFOScanInfo;

            /// <summary>
            /// Same element-by-element construction as OutFactoryData, plus the trailing
            /// vFOScanInfo.
            /// </summary>
            public NewOutFactoryData()
            {
                zoneNum = 0;
                chNum = 0;
                settingData = new SettingData();
                zoneInfo = new ZoneInfo[2];
                for (int i = 0; i < zoneInfo.Length; i++)
                {
                    zoneInfo[i] = new ZoneInfo();
                }
                channelInfo = new ChannelInfo[53];
                for (int i = 0; i < channelInfo.Length; i++)
                {
                    channelInfo[i] = new ChannelInfo();
                }
                scanInfo = new NewScanInfo();
                alarmInfo = new AlarmInfo();
                dtmfComm = new DTMFComm();
                dtmfConfig = new DTMFConfig();
                fMInfo = new FMInfo();
                vFOScanInfo = new VFOScanInfo();
            }
        }

        /// <summary>
        /// Like NewOutFactoryData, except zoneInfo holds two 144-byte ZoneInfo_1 records (288 bytes
        /// instead of 96). This moves chNum from offset 197 to 389 and brings the total to 3068
        /// bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NewOutFactoryData_1
        {
            public SettingData settingData;
            public byte zoneNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public ZoneInfo_1[] zoneInfo;
            public byte chNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 53)]
            public ChannelInfo[] channelInfo;
            public NewScanInfo scanInfo;
            public AlarmInfo alarmInfo;
            public DTMFComm dtmfComm;
            public DTMFConfig dtmfConfig;
            public FMInfo fMInfo;
            public VFOScanInfo vFOScanInfo;

            /// <summary>
            /// Constructs each ZoneInfo_1 so all 64 slots in both zones start at 65535.
            /// </summary>
            public NewOutFactoryData_1()
            {
                zoneNum = 0;
                chNum = 0;
                settingData = new SettingData();
                zoneInfo = new ZoneInfo_1[2];
                for (int i = 0; i < zoneInfo.Length; i++)
                {
                    zoneInfo[i] = new ZoneInfo_1();
                }
                channelInfo = new ChannelInfo[53];
                for (int i = 0; i < channelInfo.Length; i++)
                {
                    channelInfo[i] = new ChannelInfo();
                }
                scanInfo = new NewScanInfo();
                alarmInfo = new AlarmInfo();
                dtmfComm = new DTMFComm();
                dtmfConfig = new DTMFConfig();
                fMInfo = new FMInfo();
                vFOScanInfo = new VFOScanInfo();
            }
        }

        //区域数据
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZoneData
        {
            /// <summary>
            /// Packs to 3202 bytes. ZoneNum is at 0–1, ZoneList holds 64 ushorts at 2–129, and
            /// zoneInfo holds 64 × 48 bytes at 130–3201. ZoneList and zoneInfo have the same
            /// length.
            /// </summary>
            public ushort ZoneNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ushort[] ZoneList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ZoneInfo[] zoneInfo;

            /// <summary>
            /// Besides the 64 ZoneList slots, constructing each ZoneInfo sets its 16 Channel_Num
            /// slots, so 64 × 16 = 1024 inner slots also start at 65535.
            /// </summary>
            public ZoneData()
            {
                ZoneNum = 0;
                ZoneList = new ushort[64];
                for (int i = 0; i < ZoneList.Length; i++)
                {
                    ZoneList[i] = 65535;
                }
                zoneInfo = new ZoneInfo[64];
                for (int i = 0; i < zoneInfo.Length; i++)
                {
                    zoneInfo[i] = new ZoneInfo();
                }
            }
        }

        /// <summary>
        /// Holds 16 ZoneInfo_1 records: 2 + 32 + 16 × 144 = 2338 bytes before rev.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZoneData_1
        {
            public ushort ZoneNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ushort[] ZoneList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ZoneInfo_1[] zoneInfo;
            /// <summary>
            /// The 864 bytes bring the total to 3202, the same as ZoneData. As a result,
            /// channelData and every later section start at the same offsets in ProgramData_2 as in
            /// ProgramData_1, and changing this length would break that match.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 864)]
            public byte[] rev;

            public ZoneData_1()
            {
                ZoneNum = 0;
                ZoneList = new ushort[16];
                for (int i = 0; i < ZoneList.Length; i++)
                {
                    ZoneList[i] = 65535;
                }
                zoneInfo = new ZoneInfo_1[16];
                for (int i = 0; i < zoneInfo.Length; i++)
                {
                    zoneInfo[i] = new ZoneInfo_1();
                }
                rev = new byte[864];
            }
        }

        //信道数据
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ChannelData
        {
            /// <summary>
            /// Packs to 43136 bytes. ChNum is at 0–1, ChList holds 1027 ushorts at 2–2055, and
            /// channelInfo holds 1027 × 40 bytes at 2056–43135. This is more than three quarters of
            /// every whole-image struct.
            /// </summary>
            public ushort ChNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1027)]
            public ushort[] ChList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1027)]
            public ChannelInfo[] channelInfo;

            /// <summary>
            /// Constructs 1027 ChannelInfo values, each allocating two arrays, so every ProgramData
            /// variant's constructor performs over two thousand small allocations here.
            /// </summary>
            public ChannelData()
            {
                ChNum = 0;
                ChList = new ushort[1027];
                for (int i = 0; i < ChList.Length; i++)
                {
                    ChList[i] = 65535;
                }
                channelInfo = new ChannelInfo[1027];
                for (int i = 0; i < channelInfo.Length; i++)
                {
                    channelInfo[i] = new ChannelInfo();
                }
            }
        }

        //扫描数据
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ScanData
        {
            /// <summary>
            /// Packs to 3714 bytes: ScanNum at 0–1, ScanList with 64 ushorts at 2–129, and 64 ×
            /// 56-byte ScanInfo records at 130–3713.
            /// </summary>
            public ushort ScanNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ushort[] ScanList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ScanInfo[] scanInfo;

            public ScanData()
            {
                ScanNum = 0;
                ScanList = new ushort[64];
                for (int i = 0; i < ScanList.Length; i++)
                {
                    ScanList[i] = 65535;
                }
                scanInfo = new ScanInfo[64];
                for (int i = 0; i < scanInfo.Length; i++)
                {
                    scanInfo[i] = new ScanInfo();
                }
            }
        }

        /// <summary>
        /// Packs to 2 + 32 + 16 × 224 = 3618 bytes. Combined with the 96-byte VFOScanData that
        /// follows it in ProgramData_1 and ProgramData_2, this totals 3714, matching ScanData. So
        /// alarmData starts at the same offset in all three whole-image structs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NewScanData
        {
            public ushort ScanNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ushort[] ScanList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public NewScanInfo[] scanInfo;

            public NewScanData()
            {
                ScanNum = 0;
                ScanList = new ushort[16];
                for (int i = 0; i < ScanList.Length; i++)
                {
                    ScanList[i] = 65535;
                }
                scanInfo = new NewScanInfo[16];
                for (int i = 0; i < scanInfo.Length; i++)
                {
                    scanInfo[i] = new NewScanInfo();
                }
            }
        }

        //VFO扫描数据
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VFOScanData
        {
            /// <summary>
            /// Packs to 96 bytes: VFOScanNum at 0–1, VFOScanList at 2–7, three 20-byte records at
            /// 8–67 and Reserved at 68–95.
            /// </summary>
            public ushort VFOScanNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public ushort[] VFOScanList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public VFOScanInfo[] vfoScanInfo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
            public byte[] Reserved;

            /// <summary>
            /// Sets the three list slots to 65535. The records need no array allocation, since
            /// VFOScanInfo contains no arrays.
            /// </summary>
            public VFOScanData()
            {
                VFOScanNum = 0;
                VFOScanList = new ushort[3];
                for (int i = 0; i < VFOScanList.Length; i++)
                {
                    VFOScanList[i] = 65535;
                }
                vfoScanInfo = new VFOScanInfo[3];
                for (int i = 0; i < vfoScanInfo.Length; i++)
                {
                    vfoScanInfo[i] = new VFOScanInfo();
                }
                Reserved = new byte[28];
            }
        }

        //报警数据
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AlarmData
        {
            /// <summary>
            /// Packs to 258 bytes: AlarmNum, 8 list slots (16 bytes) and 8 × 30-byte records (240
            /// bytes).
            /// </summary>
            public ushort AlarmNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public ushort[] AlarmList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public AlarmInfo[] alarmInfo;

            public AlarmData()
            {
                AlarmNum = 0;
                AlarmList = new ushort[8];
                for (int i = 0; i < AlarmList.Length; i++)
                {
                    AlarmList[i] = 65535;
                }
                alarmInfo = new AlarmInfo[8];
                for (int i = 0; i < alarmInfo.Length; i++)
                {
                    alarmInfo[i] = new AlarmInfo();
                }
            }
        }

        //FM数据
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FMData
        {
            /// <summary>
            /// Packs to 770 bytes: FMNum, 32 list slots (64 bytes) and 32 × 22-byte records (704
            /// bytes).
            /// </summary>
            public ushort FMNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public ushort[] FMList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public FMInfo[] fmInfo;

            public FMData()
            {
                FMNum = 0;
                FMList = new ushort[32];
                for (int i = 0; i < FMList.Length; i++)
                {
                    FMList[i] = 65535;
                }
                fmInfo = new FMInfo[32];
                for (int i = 0; i < fmInfo.Length; i++)
                {
                    fmInfo[i] = new FMInfo();
                }
            }
        }

        //DTMF数据
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTMFData
        {
            /// <summary>
            /// Packs to 842 bytes: DTMFNum at 0–1, DTMFList at 2–9, dtmfComm at 10–81 and DTMFInfo
            /// (4 × 190) at 82–841. Unlike the other containers, a shared block sits between the
            /// list and the records.
            /// </summary>
            public ushort DTMFNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public ushort[] DTMFList;
            public DTMFComm dtmfComm;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public DTMFConfig[] DTMFInfo;

            public DTMFData()
            {
                DTMFNum = 0;
                DTMFList = new ushort[4];
                for (int i = 0; i < DTMFList.Length; i++)
                {
                    DTMFList[i] = 65535;
                }
                dtmfComm = new DTMFComm();
                DTMFInfo = new DTMFConfig[4];
                for (int i = 0; i < DTMFInfo.Length; i++)
                {
                    DTMFInfo[i] = new DTMFConfig();
                }
            }
        }

        //气象数据
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NOAAData
        {
            /// <summary>
            /// Packs to 290 bytes: NOAANum, 12 list slots (24 bytes) and 12 × 22-byte records (264
            /// bytes).
            /// </summary>
            public ushort NOAANum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public ushort[] NOAAList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public NOAAInfo[] noaaInfo;

            public NOAAData()
            {
                NOAANum = 0;
                NOAAList = new ushort[12];
                for (int i = 0; i < NOAAList.Length; i++)
                {
                    NOAAList[i] = 65535;
                }
                noaaInfo = new NOAAInfo[12];
                for (int i = 0; i < noaaInfo.Length; i++)
                {
                    noaaInfo[i] = new NOAAInfo();
                }
            }
        }

        //整体数据
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ProgramData
        {
            /// <summary>
            /// Packs to 55192 bytes. Section start offsets are: radioHead 0, radioInfo 14, radioVer
            /// 82, settingData 92, zoneData 192, channelData 3394, scanData 46530, alarmData 50244,
            /// fMData 50502, dTMFData 51272, nOAAData 52114, outFactoryData 52404 and Reserved
            /// 55092. settingData and outFactoryData.settingData are two independent values, and
            /// nothing in these types keeps them equal.
            /// </summary>
            public RadioHead radioHead;
            public RadioInfo radioInfo;
            public RadioVer radioVer;
            public SettingData settingData;
            public ZoneData zoneData;
            public ChannelData channelData;
            public ScanData scanData;
            public AlarmData alarmData;
            public FMData fMData;
            public DTMFData dTMFData;
            public NOAAData nOAAData;
            public OutFactoryData outFactoryData;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public byte[] Reserved;

            /// <summary>
            /// Builds the whole tree in field order. Copying the resulting struct copies only array
            /// references, so the copy shares every byte and ushort array with the original.
            /// </summary>
            public ProgramData()
            {
                radioHead = new RadioHead();
                radioInfo = new RadioInfo();
                radioVer = new RadioVer();
                settingData = new SettingData();
                zoneData = new ZoneData();
                channelData = new ChannelData();
                scanData = new ScanData();
                alarmData = new AlarmData();
                fMData = new FMData();
                dTMFData = new DTMFData();
                nOAAData = new NOAAData();
                outFactoryData = new OutFactoryData();
                Reserved = new byte[100];
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ProgramData_1
        {
            /// <summary>
            /// Starts each section at the same offset as ProgramData up to alarmData, because
            /// scanData (3618 at 46530) plus vfoScanData (96 at 50148) fill the same 3714 bytes.
            /// outFactoryData grows to 2876 bytes at 52404, which puts Reserved at 55280 and makes
            /// the total 55380.
            /// </summary>
            public RadioHead radioHead;
            public RadioInfo radioInfo;
            public RadioVer radioVer;
            public SettingData settingData;
            public ZoneData zoneData;
            public ChannelData channelData;
            public NewScanData scanData;
            public VFOScanData vfoScanData;
            public AlarmData alarmData;
            public FMData fMData;
            public DTMFData dTMFData;
            public NOAAData nOAAData;
            public NewOutFactoryData outFactoryData;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public byte[] Reserved;

            /// <summary>
            /// Same construction as ProgramData, with NewScanData, VFOScanData and
            /// NewOutFactoryData in place of the older scan and factory structs.
            /// </summary>
            public ProgramData_1()
            {
                radioHead = new RadioHead();
                radioInfo = new RadioInfo();
                radioVer = new RadioVer();
                settingData = new SettingData();
                zoneData = new ZoneData();
                channelData = new ChannelData();
                scanData = new NewScanData();
                vfoScanData = new VFOScanData();
                alarmData = new AlarmData();
                fMData = new FMData();
                dTMFData = new DTMFData();
                nOAAData = new NOAAData();
                outFactoryData = new NewOutFactoryData();
                Reserved = new byte[100];
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ProgramData_2
        {
            /// <summary>
            /// Matches ProgramData_1's offsets through nOAAData, because ZoneData_1 is also 3202
            /// bytes. outFactoryData grows to 3068 bytes at 52404, which puts Reserved at 55472 and
            /// makes the total 55572.
            /// </summary>
            public RadioHead radioHead;
            public RadioInfo radioInfo;
            public RadioVer radioVer;
            public SettingData settingData;
            public ZoneData_1 zoneData;
            public ChannelData channelData;
            public NewScanData scanData;
            public VFOScanData vfoScanData;
            public AlarmData alarmData;
            public FMData fMData;
            public DTMFData dTMFData;
            public NOAAData nOAAData;
            public NewOutFactoryData_1 outFactoryData;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public byte[] Reserved;

            /// <summary>
            /// Constructs ZoneData_1 and NewOutFactoryData_1 so their ZoneInfo_1 slots start at
            /// 65535, exactly as the other variants fill their zone slots.
            /// </summary>
            public ProgramData_2()
            {
                radioHead = new RadioHead();
                radioInfo = new RadioInfo();
                radioVer = new RadioVer();
                settingData = new SettingData();
                zoneData = new ZoneData_1();
                channelData = new ChannelData();
                scanData = new NewScanData();
                vfoScanData = new VFOScanData();
                alarmData = new AlarmData();
                fMData = new FMData();
                dTMFData = new DTMFData();
                nOAAData = new NOAAData();
                outFactoryData = new NewOutFactoryData_1();
                Reserved = new byte[100];
            }
        }
    }
}
