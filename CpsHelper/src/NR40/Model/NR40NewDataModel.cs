/*
 * Lays out a fixed, byte-packed image of the NR40 radio profile as nested value types, using
 * sequential layout, Pack = 1 and ByValArray sizes so each struct marshals to a known number of
 * bytes with no padding. NewProgramData is the root, and its field order is the byte order of the
 * whole image. Its constructor allocates every section: section constructors fill their record
 * arrays by calling each record's int constructor in a loop. Those constructors allocate every
 * embedded array at its declared length and load defaults, because default values and new T[n]
 * leave array fields null and numbers zero. The static BIT masks and byte tables are single shared
 * instances for all users of the class.
 */
using System;
using System.Runtime.InteropServices;

namespace CpsHelper.Spec.NR40.Model
{
    /// <summary>
    /// Serves only as a container: all content is static fields and nested types, and an instance
    /// of the class holds no state of its own.
    /// </summary>
    public class NR40NewDataModel
    {
        /// <summary>
        /// The model name is held in a mutable static field, so an assignment anywhere changes it
        /// for every reader.
        /// </summary>
        public static string TypeModeName = "NR40";
        /// <summary>
        /// Single-bit masks where BITn equals 1 &lt;&lt; n, so BIT6 is 64 and BIT7 is 128. They
        /// match the BITn positions named in the flag comments of the structs below; for example
        /// CH_FLAG1 &amp; BIT2 isolates the bit labelled Tx Prohibit.
        /// </summary>
        public static byte BIT0 = 1;
        public static byte BIT1 = 2;
        public static byte BIT2 = 4;
        public static byte BIT3 = 8;
        public static byte BIT4 = 16;
        public static byte BIT5 = 32;
        public static byte BIT6 = 64;
        public static byte BIT7 = 128;
        /// <summary>
        /// 0xff is the union of BIT0 through BIT7: 1 + 2 + 4 + … + 128 = 255.
        /// </summary>
        public static byte AllBIT = 0xff;
        /// <summary>
        /// BitAry[n] equals BITn, which gives loop-friendly access: BitAry[3] is 8. Static fields
        /// initialise in textual order, so the BIT fields already hold their values when this array
        /// is built. The array stores copies of those bytes, so a later assignment to a BIT field
        /// does not change it.
        /// </summary>
        public static byte[] BitAry = { BIT0, BIT1, BIT2, BIT3, BIT4, BIT5, BIT6, BIT7 };

        /// <summary>
        /// These are two fixed byte sequences, 5 and 7 bytes long, each kept as one shared array
        /// instance. Arrays are mutable, so a write into either one is seen by every other user.
        /// </summary>
        public static byte[] UartYack_Table = new byte[] { 0x02, 0x41, 0x43, 0x4B, 0x03 };
        public static byte[] EraseFinish_Table = new byte[] {0x45, 0x72, 0x61, 0x73, 0x65, 0x4F, 0x4B };

        public NR40NewDataModel()
        {
        }

        /// <summary>
        /// 对讲机紧急表
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StDigitEmergency
        {
            /// <summary>
            /// This is one emergency-system record, exactly 32 bytes when marshalled. It holds a
            /// 16-byte alias, six single-byte settings, the 4-byte RevertChannel, two duration
            /// bytes and 4 reserved bytes. The int constructor allocates both arrays at their
            /// SizeConst lengths so the record has a complete image.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] EmergencySystemAlias;	//紧急系统名
            public byte SystemFlag;	//系统标志
            public byte EmergCycles;	//发射持续运行
            public byte ImpoliteRetries;	//不礼貌警报重发次数
            public byte PoliteRetries;	//礼貌警报重发次数
            public byte AlarmDuration;	//每周期的报警持续时间
            public byte VoiceCycles;	//进行发射次数
            public uint RevertChannel;	//还原信道
            public byte HotMicDuration;	//热麦克风持续时间
            public byte TxIntervalDuration;	//发射间隔时间
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reversed;  //预留字段

            /// <summary>
            /// The argument serves only to select this constructor, and its value is not read. The
            /// alias stays 16 zero bytes. Defaults are ImpoliteRetries 2, PoliteRetries 1,
            /// VoiceCycles 1 and both durations 10; EmergCycles, AlarmDuration, SystemFlag and
            /// RevertChannel are 0.
            /// </summary>
            public StDigitEmergency(int i)
            {
                EmergCycles = 0;
                AlarmDuration = 0;
                EmergencySystemAlias = new byte[16];
                Reversed = new byte[4];
                SystemFlag = 0x00;
                ImpoliteRetries = 2;
                PoliteRetries = 1;
                VoiceCycles = 1;
                RevertChannel = 0;
                HotMicDuration = 10;
                TxIntervalDuration = 10;
                // The reserved bytes are set to 0xff, not left at the zero that new byte[4]
                // produces.
                for (int idx = 0; idx < 4; idx++)
                {
                    Reversed[idx] = 0xff;
                }
            }
        }

        /// <summary>
        /// 对讲机紧急表
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EmergencyData
        {
            /// <summary>
            /// Holds 72 records of 32 bytes each, so the block is 72 × 32 = 2304 bytes in the
            /// image.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 72)]
            public StDigitEmergency[] AnalogEmergency;
            /// <summary>
            /// This parameterless struct constructor runs for new EmergencyData() but not for
            /// default(EmergencyData). The loop is needed because new StDigitEmergency[72] leaves
            /// every element all-zero, with null alias and reserved arrays.
            /// </summary>
            public EmergencyData()
            {
                AnalogEmergency = new StDigitEmergency[72];
                for (int i = 0; i < 72; i++)
                {
                    AnalogEmergency[i] = new StDigitEmergency(1);
                }
            }
        }
        /// <summary>
        /// 扫描列表
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StSCAN
        {
            /// <summary>
            /// A scan-list record of 160 bytes. It holds a 16-byte alias, then 14 bytes of mode,
            /// priority, look-back, timing, count and revert fields, 2 reserved bytes, and finally
            /// 64 ushort members taking 128 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ScanListAlias;	//扫描列表名
            public byte ScanMode;	//扫描模式
            public byte Reversed;	//预留字段
            /// <summary>
            /// Channel fields in this record are ushorts, so each one takes 2 bytes and can index
            /// up to 65535.
            /// </summary>
            public ushort PriorityChannel1;	//优先信道1
            public ushort PriorityChannel2;	//优先信道2
            public byte Reversed1;	//预留字段
            public byte LookBackTimeA;	//返回信道的时间A
            public byte LookBackTimeB;	//返回信道的时间B
            public byte DropoutDelayTime;	//丢失信号侦听时间
            public byte DwellTime;	//接收信号侦听时间
            public byte ScanListCh_Num;	//扫描信道表数量
            public ushort RevertChanel;	//返回频道
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reversed2;   //预留字段
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ushort[] ScanMember;   //复制成员

            /// <summary>
            /// The argument value is not read. The alias gets 'S' and 'C' in its first two bytes,
            /// and the other 14 bytes stay zero. Defaults are LookBackTimeA 20, LookBackTimeB 30,
            /// DropoutDelayTime 30, DwellTime 30 and a member count of 1. Both Reversed2 bytes are
            /// 255 and every member slot is 0xFFFF. ScanMode, priorities and RevertChanel start at
            /// 0.
            /// </summary>
            public StSCAN(int vlaue)
            {
                ScanMode = 0;
                Reversed = 0x00;
                PriorityChannel1 = 0;
                PriorityChannel2 = 0;
                Reversed1 = 0x00;
                RevertChanel = 0;
                ScanListAlias = new byte[16];
                Reversed2 = new byte[2];
                ScanMember = new ushort[64];


                ScanListAlias[0] = (byte)'S';
                ScanListAlias[1] = (byte)'C';

                LookBackTimeA = 20;
                LookBackTimeB = 30;
                DropoutDelayTime = 30;
                DwellTime = 30;
                ScanListCh_Num = 0x01;


                Reversed2[0] = 255;
                Reversed2[1] = 255;

                for (int j = 0; j < 64; j++)
                {
                    ScanMember[j] = 0xFFFF;
                }
            }
        }

        /// <summary>
        /// 对讲机扫描表
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ScanData
        {
            /// <summary>
            /// Holds 450 lists of 160 bytes each, 450 × 160 = 72,000 bytes. This is the largest
            /// structured table in NewProgramData.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 450)]
            public StSCAN[] ScanList;   //复制成员
            /// <summary>
            /// Builds all 450 default lists. A fresh image therefore holds 450 identical entries,
            /// each with the 'S','C' alias prefix.
            /// </summary>
            public ScanData()
            {
                ScanList = new StSCAN[450];
                for (int i = 0; i < 450; i++)
                {
                    ScanList[i] = new StSCAN(1);
                }
            }
        }

        /// <summary>
        /// 对讲机漫游表
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StRoam
        {
            /// <summary>
            /// A roam-list record of 64 bytes: 16-byte alias, signed RSSI threshold, flag byte,
            /// count byte, 16 ushort members (32 bytes) and 13 reserved bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] RoamListAlias;	//漫游列表名
            /// <summary>
            /// A signed byte with range −128 to 127, so negative thresholds such as the default
            /// −108 fit directly. That value marshals as the single byte 0x94 (256 − 108 = 148).
            /// </summary>
            public sbyte RssiThreshold;	//RSSI门限
            public byte RoamFlag;	//热点标记
            public byte RoamCh_Num;	//漫游信道表数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ushort[] RoamChanel;	//漫游成员
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] Reversed;   //预留字段
            /// <summary>
            /// The argument value is not read. The alias starts with 'R','o'. RoamFlag and
            /// RoamCh_Num are both 1, matching the one member written: slot 0 holds 0x0000 and
            /// slots 1–15 hold 0xFFFF. All 13 reserved bytes become 255.
            /// </summary>
            public StRoam(int value)
            {
                RoamListAlias = new byte[16];
                Reversed = new byte[13];
                RoamChanel = new ushort[16];

                RoamListAlias[0] = (byte)'R';
                RoamListAlias[1] = (byte)'o';
                RssiThreshold = -108;
                RoamFlag = 0x01;
                RoamCh_Num = 0x01;
                for (int i = 0; i < 13; i++)
                {
                    Reversed[i] = 255;
                }
                RoamChanel[0] = 0x0000;
                for (int j = 1; j < 16; j++)
                {
                    RoamChanel[j] = 0xFFFF;
                }

            }
        }

        /// <summary>
        /// 漫游信道数据
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RoamData
        {
            /// <summary>
            /// Holds 256 roam lists of 64 bytes each, 16,384 bytes in all.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public StRoam[] RoamInfo;

            public RoamData()
            {
                RoamInfo = new StRoam[256];
                for (int i = 0; i < 256; i++)
                {
                    RoamInfo[i] = new StRoam(1);
                }
            }
        }
        /// <summary>
        /// 对讲机分组列表
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StRxGroupList
        {
            /// <summary>
            /// A receive-group record of 544 bytes: 16-byte alias, ushort count, 14 reserved bytes,
            /// then 128 uint contact entries taking 512 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] RxGroupListAlias;	//接收组名列表
            public ushort RxGroupCall_Num;	//接收组表号表数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Reversed;   //预留字段
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public uint[] ContactList;
            /// <summary>
            /// The argument value is not read. Unlike most records here, the alias is filled with
            /// 255 rather than zeros. The count starts at 0, the 14 reserved bytes are 255, and all
            /// 128 contact entries are 0xFFFFFFFF.
            /// </summary>
            public StRxGroupList(int value)
            {
                RxGroupListAlias = new byte[16];
                RxGroupCall_Num = 0;
                for (int i = 0; i <= 15; i++)
                {
                    RxGroupListAlias[i] = 255;
                }
                Reversed = new byte[14];
                for (int i = 0; i <= 13; i++)
                {
                    Reversed[i] = 255;
                }
                ContactList = new uint[128];
                for (int i = 0; i < 128; i++)
                {
                    ContactList[i] = 0xFFFFFFFF;
                }
            }
        }
        /// <summary>
        /// 对讲机分组列表数据
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RxGroupListData
        {
            /// <summary>
            /// Holds 32 groups of 544 bytes each, 32 × 544 = 17,408 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public StRxGroupList[] RxGroupList;
            public RxGroupListData()
            {
                RxGroupList = new StRxGroupList[32];
                for (int i = 0; i < 32; i++)
                {
                    RxGroupList[i] = new StRxGroupList(1);
                }
            }
        }

        /// <summary>
        /// 对讲机划区表(对应对讲机区选)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StZone
        {
            /// <summary>
            /// A zone record that marshals to 296 bytes by its declared sizes. It holds a 16-byte
            /// alias, four ushort fields (8 bytes), 8 reserved bytes, 128 ushort members (256
            /// bytes) and 8 more reserved bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ZoneAlias; //16字节
            public ushort ZoneSN;	//2 划区序号
            public ushort ZoneCh_Sum;	//2 划区信道表号数量
            public ushort ZoneBandAChanel;	//2 划区频段A信道
            public ushort ZoneBandBChanel;	//2 划区频段B信道
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Reversed; //8预留位
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public ushort[] ZoneChanel; //信道成员
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Reversed1; //预留字段
            /// <summary>
            /// The argument value is not read. The serial number, member count and both band
            /// channel selections start at 0, and the alias and both reserved blocks stay
            /// zero-filled.
            /// </summary>
            public StZone(int i)
            {
                ZoneSN = 0;
                ZoneCh_Sum = 0;
                ZoneBandAChanel = 0;
                ZoneBandBChanel = 0; ;
                ZoneAlias = new byte[16];
                ZoneChanel = new ushort[256];
                Reversed = new byte[8];
                for (int j = 0; j <= 128; j++)
                {
                    ZoneChanel[j] = 0xffff;
                }
                Reversed1 = new byte[8];
            }
        }
        /// <summary>
        /// 对讲机划区数据(对应对讲机区选)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZoneData
        {
            /// <summary>
            /// Only two zone records are declared, so the block is 2 × 296 = 592 bytes. It starts
            /// at offset 608 of NewProgramData.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public StZone[] Zone;
            public ZoneData()
            {
                Zone = new StZone[2];
                for (int i = 0; i < 2; i++)
                {
                    Zone[i] = new StZone(1);
                }
            }
        }

        /// <summary>
        /// 加密清单
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StEncrypt
        {
            /// <summary>
            /// A key record of 64 bytes: 16-byte alias, ushort ID, length byte, 32-byte key buffer,
            /// type byte and 12 reserved bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] EncryptAlias;	//加密别名
            public ushort EncryptID;	//加密ID
            public byte Length;	//加密长度
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] EncryptData;	//加密数据
            public byte EncryptType;	//加密类型
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] Reversed;  //预留字段

            /// <summary>
            /// The argument value is not read. Everything starts at zero except the alias, whose
            /// first two bytes are 'R' and 'J'.
            /// </summary>
            public StEncrypt(int i)
            {
                EncryptID = 0;
                Length = 0;
                EncryptType = 0;
                EncryptAlias = new byte[16];
                EncryptData = new byte[32];
                Reversed = new byte[12];
                EncryptAlias[0] = (byte)'R';
                EncryptAlias[1] = (byte)'J';
            }
        }
        /// <summary>
        /// 对讲机加密清单
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EncryptListData
        {
            /// <summary>
            /// Holds 32 key records of 64 bytes each, 2048 bytes in all.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public StEncrypt[] Encrypt;
            public EncryptListData()
            {
                Encrypt = new StEncrypt[32];
                for (int i = 0; i < 32; i++)
                {
                    Encrypt[i] = new StEncrypt(1);
                }
            }
        }
        /// <summary>
        /// 信道表(对应频道)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StChanel
        {
            /// <summary>
            /// A channel record of exactly 64 bytes. The first 32 bytes end with ScanList at offset
            /// 31, and DigitEmergencySystem is the last byte at offset 63. Adding, removing or
            /// resizing any field here shifts every later offset, both within ChannelData and
            /// within VFOChannelData, which embed this layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ChannelAlias;	//信道别名
            public uint RxFrequency;	//接收频率
            public uint TxFrequency;	//发射频率
            /// <summary>
            /// This field is signed 16-bit, so it adjusts in both directions from −32768 to 32767
            /// steps. Going by its comment, one step is 0.5 × 6.25 kHz = 3.125 kHz.
            /// </summary>
            public short AdjFrequency;	//LM微调频点 ，为了精确到0.5*6.25KHz，2个字节
            public byte ChanelRvd;   //预留位
            public byte TxTimeoutTime;	//发射定时时间
            public byte TOTPreAlertTime;	//TOT预警时间
            public byte TOTRekeyTime;	//TOT再次启动时间
            public byte TOTResetTime;	//TOT复位时间
            public byte ScanList;	//扫描表
            /// <summary>
            /// Test a named bit with the class masks; for example (CH_FLAG1 &amp; BIT6) != 0 reads
            /// the bit labelled Channel Power.
            /// </summary>
            public byte CH_FLAG1;   //BIT7 Admit Criteria; BIT6 Channel Power; BIT2 Tx Prohibit; BIT1 Reverse1; BIT0 Ingress
            /// <summary>
            /// The two low bits form one field, read as CH_FLAG2 &amp; 3, which gives the Compander
            /// value 0–3.
            /// </summary>
            public byte CH_FLAG2;   //BIT2 Digital Mic Gain; BIT1/BIT0 Compander
            public byte CH_FLAG3;   //BIT4 TX Busy; BIT3 DCDM SWITCH; BIT2 Auto Scan; BIT1 Active Tx; BIT0 Lone Worker
            /// <summary>
            /// Here too the two low bits are one field: CH_FLAG4 &amp; 3 gives the digital APRS
            /// transmit mode as 0–3.
            /// </summary>
            public byte CH_FLAG4;   //BIT2 Analog APRS Tx; BIT1/BIT0 Digital APRS Tx Mode
            public byte CH_FLAG5;   //BIT7 1750Hz Freq Burst Flag; BIT6 Call Confirmation output; BIT5 Channel VOX enable; BIT4 APR PTT; BIT3 Always Ram NR; BIT0 Ram Noise Reduction

            public byte RxSignalingSystem;	//接收模拟编码表
            public byte TxSignalingSystem;	//发送模拟编码表
            public byte AnalogEmergencySystem;	//模拟紧急系统序号
            public ushort DecSubCode;	//双音或0ZVIS解码 对讲机里的数据
            public ushort EncSubCode;  //双音或0ZVIS编码 对讲机里的数据

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] DtmfID;   //DTMF ID
            public byte DtmfID_NUM; //DTMF ID 位数
            public byte ResetTime;	//复位时间

            public byte CH_FLAG6;   //BIT1 ANI;  BIT0 QT反转模式开关  0表示 CT/DCS
            public byte CH_FLAG7;   //预留 BIT7-BIT0
            public byte RadioIdGroup;	//ID码组

            public ushort GPSRevertChannel;	//GPS 返回频道
            public ushort TxContactName;	//自定义通话名

            public byte Scrambler;	//加扰
            /// <summary>
            /// BIT5 and BIT4 form one two-bit field, read as (CH_Func1Bit &gt;&gt; 4) &amp; 3. For
            /// a value of 0x30 that yields 3.
            /// </summary>
            public byte CH_Func1Bit; //BIT7 通道方向; BIT6 频点反转; BIT5,4 DMR转换模式; BIT3 DMR Tail Tuning; BIT2 DMR 编解码; BIT1 DMR Time Slot; BIT0 Talk around PT
            public byte EncryptType;	//加密类型
            public byte EncryptKey;	//加密密钥
            public byte RxGroupList;	//接收分组清单
            public byte DigitEmergencySystem;	//数字紧急系统

            /// <summary>
            /// The argument value is not read. Every numeric field is written as 0, and the alias
            /// and DTMF ID arrays are allocated at 16 and 5 bytes. The only non-zero data are the
            /// first two alias bytes, which are set from fixed numeric codes.
            /// </summary>
            public StChanel(int i)
            {
                RxFrequency = 0;
                TxFrequency = 0;
                AdjFrequency = 0;
                ChanelRvd = 0;
                TxTimeoutTime = 0;
                TOTPreAlertTime = 0;
                TOTRekeyTime = 0;
                TOTResetTime = 0;
                ScanList = 0;
                CH_FLAG1 = 0;
                CH_FLAG2 = 0;
                CH_FLAG3 = 0;
                CH_FLAG4 = 0;
                CH_FLAG5 = 0;
                RxSignalingSystem = 0;
                TxSignalingSystem = 0;
                AnalogEmergencySystem = 0;
                DecSubCode = 0;
                EncSubCode = 0;
                DtmfID_NUM = 0;
                ResetTime = 0;
                CH_FLAG6 = 0;
                CH_FLAG7 = 0;
                RadioIdGroup = 0;
                GPSRevertChannel = 0;
                TxContactName = 0;
                Scrambler = 0;
                CH_Func1Bit = 0;//BIT7 通道方向; BIT6 频点反转; BIT5,4 DMR转换模式; BIT3 DMR Tail Tuning; BIT2 DMR 编解码; BIT1 DMR Time Slot; BIT0 Talk around PT
                EncryptType = 0;
                EncryptKey = 0;
                RxGroupList = 0;
                DigitEmergencySystem = 0;
                ChannelAlias = new byte[16];
                DtmfID = new byte[5];

                ChannelAlias[0] = 67;
                ChannelAlias[1] = 72;
            }
        }
        /// <summary>
        /// 对讲机信道数据(对应频道)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ChannelData
        {
            /// <summary>
            /// 64 bytes hold 512 bits, one bit per ChanelInfo entry. The whole block is 64 + 512 ×
            /// 64 = 32,832 bytes, with this bitmap first. The constructor sets all 64 bytes to
            /// 0xff, so every bit is 1 in a fresh image.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] ChanelList;  //按位表示信道是否有效
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
            public StChanel[] ChanelInfo;

            /// <summary>
            /// The bitmap is filled by looping over ChanelList.Length rather than a literal. The
            /// constructor then builds 512 default channels, because new StChanel[512] alone would
            /// leave the alias and DTMF arrays null.
            /// </summary>
            public ChannelData()
            {
                ChanelList = new byte[64];
                for (int i = 0; i < ChanelList.Length; i++)
                {
                    ChanelList[i] = 0xff;
                }
                ChanelInfo = new StChanel[512];
                for (int i = 0; i < 512; i++)
                {
                    ChanelInfo[i] = new StChanel(1);
                }
            }
        }

        /// <summary>
        /// Holds two full StChanel records for bands A and B, 128 bytes in all. This block reuses
        /// the channel layout, so any change to StChanel also changes this block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VFOChannelData
        {
            public StChanel BandVFO_A_ChInfo;  //VFO_A
            public StChanel BandVFO_B_ChInfo;  //VFO_B
            public VFOChannelData()
            {
                BandVFO_A_ChInfo = new StChanel(1);
                BandVFO_B_ChInfo = new StChanel(1);
            }
        }

        /// <summary>
        /// 联系人
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StContactDMR
        {
            /// <summary>
            /// A DMR contact record of 96 bytes: 16-byte alias, call-type byte and uint ID, then
            /// text fields of 15, 8, 16, 16 and 16 bytes, and 4 reserved bytes. CityAlias is 15
            /// bytes; widening it to 16 would make each record 97 bytes and move every later
            /// contact.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] CallAlias;
            public byte CallType;	//通话类型
            public uint ContactID;	//联系人ID
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
            public byte[] CityAlias;	//城市别名
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] CallSign;	//呼号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ProvStateAlias;	//省份别名
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] CountryAlias;	//国家别名
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Remarks;  //备注
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reversed;  //预留字段

            /// <summary>
            /// The argument value is not read. All text fields are zero-filled, CallType and
            /// ContactID are 0, and only the 4 reserved bytes are set to 255.
            /// </summary>
            public StContactDMR(int i)
            {
                CallType = 0;
                ContactID = 0;
                CallAlias = new byte[16];
                CityAlias = new byte[15];
                CallSign = new byte[8];
                ProvStateAlias = new byte[16];
                CountryAlias = new byte[16];
                Remarks = new byte[16];
                Reversed = new byte[4];
                Reversed[0] = 255;
                Reversed[1] = 255;
                Reversed[2] = 255;
                Reversed[3] = 255;
            }
        }
        /// <summary>
        /// 联系人数据
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ConcatData
        {
            /// <summary>
            /// 30 bytes hold 240 bits, one bit per DmrContact entry. The block totals 30 + 240 × 96
            /// = 23,070 bytes. That total is even, but the block starts at the even offset 42,368,
            /// so rxGroupListData after it begins at the odd offset 65,438, which Pack = 1 permits.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public byte[] ContactList;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 240)]
            public StContactDMR[] DmrContact;   //Contact数据

            /// <summary>
            /// Sets all 240 bitmap bits to 1 and builds 240 default contacts, since array creation
            /// alone would leave every text array null.
            /// </summary>
            public ConcatData()
            {
                ContactList = new byte[30];
                for (int i = 0; i < 30; i++)
                {
                    ContactList[i] = 0xff;
                }
                DmrContact = new StContactDMR[240];
                for (int i = 0; i < 240; i++)
                {
                    DmrContact[i] = new StContactDMR(1);
                }
            }
        }

        /// <summary>
        /// Compander
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_Compander
        {
            /// <summary>
            /// An 8-byte block: a reserved byte and the update interval byte, followed by three
            /// ushort DSP values.
            /// </summary>
            public byte Reversed;         //预留字段
            public byte Update_Interval;  //防止语音过载的DSP更新间隔时间
            public ushort TX_Reference;   //DSP TX 参考
            public ushort RX_Reference;   //DSP RX 参考
            public ushort Energy_Constant; //DSP 能量常量值
            /// <summary>
            /// The argument value is not read. Defaults are Reversed 0xff, Update_Interval 60,
            /// TX_Reference and RX_Reference 2048, and Energy_Constant 68.
            /// </summary>
            public Struct_Compander(int value)
            {
                Reversed = 0xff; //预留字节
                Update_Interval = 60; //60ms
                TX_Reference = 2048;     //DSP TX 参考
                RX_Reference = 2048;     //DSP RX 参考
                Energy_Constant = 68;      //DSP 能量常量值
            }
        }

        /// <summary>
        /// BIT7;   //方案1(0)/方案2(1)
        /// 方案1：VHF   : 134  - 1.6U
        /// UHF1 :	138  - 1.7U
        /// UHF2 :	128  - 1.5U
        /// 方案2：VHF   : 141  - 1.6U
        /// UHF1 :	145  - 1.7U
        /// UHF2 :	137  - 1.5U
        /// </summary>

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_CodecGain
        {
            /// <summary>
            /// Six single-byte gain registers, 6 bytes in all. Where a comment names BIT3-BIT0, the
            /// gain is the low nibble (value &amp; 0x0F, range 0–15). The upper bits carry the
            /// separate flags named alongside, such as BIT7 here and BIT6 in ModRightGain.
            /// </summary>
            public byte ModLeftGain;     //BIT3-BIT0 send left gain ; BIT7 BPF De-emphasis;
            public byte ModRightGain;   //BIT3-BIT0 send right gain ;BIT6 MIC Pre-emphasis
            public byte DemodGain;   // BIT3-BIT0 receive gain
            public byte SpeakGain;    // BIT3-BIT0 speak gain
            public byte MicGain;    // BIT3-BIT0 mic gain --Unused value IN 4YRDK V1.6//
            public byte MicAgcGain;
            /// <summary>
            /// The argument value is not read. Both modulation gains start at 8, and the demod,
            /// speaker, mic and AGC gains start at 16.
            /// </summary>
            public Struct_CodecGain(int value)    //全局结构体默认初始值
            {
                ModLeftGain = 8;     //BIT3-BIT0 send left gain;sys 
                ModRightGain = 8;   //BIT3-BIT0 send right gain;sys 
                DemodGain = 16;   // BIT3-BIT0 receive gain;sys 
                SpeakGain = 16;    // BIT3-BIT0 speak gain;sys 
                MicGain = 16;    // BIT3-BIT0 mic gain;sys 
                MicAgcGain = 16;  //BB_AGC_GAIN_48X;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_DigitGain
        {
            /// <summary>
            /// A 16-byte block: five ushort transmit gains (10 bytes) followed by three single
            /// ushort gains.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] DigModGain;    //发射增益值
            public ushort DigDemodGain;    //接收增益值
            public ushort DigSpeakGain;    //喇叭增益值
            public ushort DigMicGain;     //Mic增益值
            /// <summary>
            /// The argument value is not read. Each of the five transmit gains is 2048; the receive
            /// gain starts at 0, the speaker gain at 6656 and the mic gain at 4096.
            /// </summary>
            public Struct_DigitGain(int value)
            {
                DigModGain = new ushort[5];
                for (int j = 0; j <= 4; j++)
                {
                    DigModGain[j] = 2048;
                }
                DigDemodGain = 0;
                DigSpeakGain = 6656;
                DigMicGain = 4096;
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_BandPara
        {
            /// <summary>
            /// A per-band parameter block of 208 bytes by its declared sizes. In order: five
            /// 5-entry ushort tables (50), Compander (8), three level groups of 3+1 bytes (12),
            /// Common (32), analog codec gains (6), two 5-entry tables (20), AnaConfig (22),
            /// digital codec gains (6), DigitGain (16), two more 5-entry tables (20) and 16
            /// reserved bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] BPF_DATA;    //BPF
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] POWL_DATA;   //POWL
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] POWM_DATA;   //POWM
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] POWH_DATA;    //POWH
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] POWU_DATA;    //POWU
            /// <summary>
            /// Embedded by value, so its 8 bytes sit inline between POWU_DATA and DTMF_WGAIN. A
            /// copy of the outer struct gets its own Compander values.
            /// </summary>
            public Struct_Compander Compander; //使用公用的,可以在频段默认资源中进行修改
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] DTMF_WGAIN;    //模拟接收DTMF白电平 
            public byte DTMF_NGAIN;      //模拟接收DTMF噪电平 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] T1500_WGAIN;   //模拟接收T1500白电平 
            public byte T1500_NGAIN;     //模拟接收T1500噪电平 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] FFSK_WGAIN;    //模拟接收FFSK白电平 
            public byte FFSK_NGAIN;      //模拟接收FFSK噪电平  只有3个电平和1个噪电平
            /// <summary>
            /// Common and AnaConfig are struct types declared further down; the declaration order
            /// inside the class has no effect on this layout.
            /// </summary>
            public Struct_Common Common;  //频段通用参数
            public Struct_CodecGain AnaCodecGain;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            //Unused value in4YRDK V1.6
            public ushort[] ANA_OOBE_HI;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            //Unused value in 4YRDK V1.6 用的是这个参数进行DSP的增益设定；
            public ushort[] ANA_OOBE_LO;
            public Struct_AnaConfig AnaConfig;   //Unused value in 4YRDK V1.6
            public Struct_CodecGain DigCodecGain;   //使用的是下边的参数进行数字DSP的设定； 
            public Struct_DigitGain DigitGain;   //使用的是下边的参数进行数字DSP的设定； 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] Dig_OOBE_HI;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] Dig_OOBE_LO;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Reversed;  //预留字段
            /// <summary>
            /// The argument value is not read. The BPF and four power tables stay zero. Each
            /// embedded block takes its own constructor defaults, all noise levels start at 64 and
            /// all white levels at 128. The analog OOBE tables get 2872 and 1592 in every entry,
            /// the digital ones 4096 and 2048, and the 16 reserved bytes become 255.
            /// </summary>
            public Struct_BandPara(int value)    //APP 中使用的默认值
            {
                BPF_DATA = new ushort[5];  //BPF频率的值
                POWL_DATA = new ushort[5]; //低功率配置表
                POWM_DATA = new ushort[5];//中功率配置表
                POWH_DATA = new ushort[5];//高功率配置表
                POWU_DATA = new ushort[5];//用户功率配置表
                DTMF_WGAIN = new byte[3];//模拟接收DTMF白电平 
                DTMF_NGAIN = 64;//模拟接收DTMF噪电平 
                T1500_WGAIN = new byte[3];//模拟接收T1500白电平 
                T1500_NGAIN = 64;  //模拟接收T1500噪电平 
                FFSK_WGAIN = new byte[3];//模拟接收FFSK白电平 
                FFSK_NGAIN = 64;//模拟接收FFSK噪电平  只有3个电平和1个噪电平
                Reversed = new byte[16];
                for (int k = 0; k <= 15; k++)
                {
                    Reversed[k] = 255;
                }
                AnaCodecGain = new Struct_CodecGain(1);//模拟部分的TLV3208559 CODEC参数表,经过计算的参数
                Compander = new Struct_Compander(1);//Compander 的配置参数
                Common = new Struct_Common(1);//模拟和数字均需要使用的频段的通用参数
                AnaConfig = new Struct_AnaConfig(1);//模拟部分的相关配置
                DigCodecGain = new Struct_CodecGain(1);//当前阶段数字解码的部分默认值
                DigitGain = new Struct_DigitGain(1);//数字解码的私有的BIT

                ANA_OOBE_HI = new ushort[5];
                ANA_OOBE_LO = new ushort[5];
                Dig_OOBE_HI = new ushort[5];
                Dig_OOBE_LO = new ushort[5];

                // One pass over indexes 0–4 fills all four OOBE tables, which matches their
                // SizeConst of 5.
                for (int m = 0; m <= 4; m++)
                {
                    ANA_OOBE_HI[m] = 2872;//Unused value IN 4YRDK V1.6
                    ANA_OOBE_LO[m] = 1592;//Unused value IN 4YRDK V1.6
                    Dig_OOBE_HI[m] = 4096;
                    Dig_OOBE_LO[m] = 2048;
                }
                // Indexes 0–2 cover the three white-level entries in each of DTMF, T1500 and FFSK.
                for (int n = 0; n <= 2; n++)
                {
                    DTMF_WGAIN[n] = 128;
                    T1500_WGAIN[n] = 128;
                    FFSK_WGAIN[n] = 128;
                }
            }
        }
        /// <summary>
        /// A 32-byte block. It holds two single bytes, six ushorts (12 bytes), the verify byte and
        /// four PA bytes, 11 reserved bytes, and the ushort INITSTATUS, which therefore lands at
        /// offset 30.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_CommPara
        {
            public byte AnaSqDetTime;     //Unused value In 4YRDK V1.6
            //BIT3 Call Tone; 
            //BIT2 Subtone Template; 
            //BIT1 Subtone Config; 
            //BIT0 Mute Audio in Callback mode
            public byte AnaModeConfig;
            public ushort TimeingOffset;   //传递ONLINE TX时刻点对起始帧进行Offset,如果以ONLINE起始帧为触发BIT钟时刻点，此值需要进行配置
            public ushort TimeingLength;   //时隙长度调整值
            public ushort VOX_Level1;
            public ushort VOX_Level2;
            public ushort BATT_Level1;
            public ushort BATT_Level2;
            public byte DMR_Verift_NUM;   //连续Verift帧的合格数
            /// <summary>
            /// At 16 µs per unit, the defaults give PAON_TIMES 10 → 160 µs, PAON_DELAY 3 → 48 µs,
            /// PAOFF_TIMES 10 → 160 µs and PAOFF_DELAY 8 → 128 µs. One byte caps each value at 255
            /// × 16 = 4080 µs.
            /// </summary>
            public byte PAON_TIMES;       //单位:16uS
            public byte PAON_DELAY;       //单位:16uS
            public byte PAOFF_TIMES;      //单位:16uS
            public byte PAOFF_DELAY;      //单位:16uS
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
            public byte[] Reversed;  //预留字段
            public ushort INITSTATUS;     //开机状态保存,BIT链表详见定义区 
            /// <summary>
            /// The argument value is not read. AnaSqDetTime is 60, TimeingLength 720 and
            /// DMR_Verift_NUM 2, with the four PA values listed above. All 11 reserved bytes become
            /// 255 and INITSTATUS becomes 0x5AA5. VOX and battery levels start at 0.
            /// </summary>
            public Struct_CommPara(int i)
            {
                Reversed = new byte[11];
                AnaSqDetTime = 60;
                AnaModeConfig = 0;
                TimeingOffset = 0;
                TimeingLength = 720;
                VOX_Level1 = 0;
                VOX_Level2 = 0;
                BATT_Level1 = 0;
                BATT_Level2 = 0;
                DMR_Verift_NUM = 2;
                PAON_TIMES = 10;
                PAON_DELAY = 3;
                PAOFF_TIMES = 10;
                PAOFF_DELAY = 8;
                for (int j = 0; j <= 10; j++)
                {
                    Reversed[j] = 255;
                }
                INITSTATUS = 0x5AA5;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_Common
        {
            /// <summary>
            /// A 32-byte block: a 5-entry ushort table (10 bytes), five single ushorts, another
            /// 5-entry table, and one final ushort.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] DigModRightWGain;     //发送右白电平增益
            public ushort DigModRightNGain;      //发射右噪电平增益
            public ushort DigModLeftWGain;       //发送左白电平增益
            public ushort DigModLeftNGain;       //发射左噪电平增益
            public ushort R_DC_OFFSET;       //右声道OFFSET
            public ushort L_DC_OFFSET;       //左声道OFFSET
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] DigModWGain;    //发送混音白电平增益
            public ushort DigModNGain;       //发射混音噪电平增益
            /// <summary>
            /// The argument value is not read. Every value, including each entry of both tables,
            /// starts at 2048, except DigModLeftWGain, which starts at 0.
            /// </summary>
            public Struct_Common(int i)
            {
                DigModLeftWGain = 0;
                DigModRightWGain = new ushort[5];
                DigModWGain = new ushort[5];
                DigModRightNGain = 2048;
                DigModLeftNGain = 2048;
                DigModLeftNGain = 2048;
                L_DC_OFFSET = 2048;
                R_DC_OFFSET = 2048;
                for (int j = 0; j <= 4; j++)
                {
                    DigModRightWGain[j] = 2048;
                    DigModWGain[j] = 2048;
                }
                DigModNGain = 2048;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_AnaConfig
        {
            /// <summary>
            /// A 22-byte block: two level groups of 3+1 bytes (8), two ushorts (4), and a 5-entry
            /// ushort table (10).
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] CTCSS_WGAIN;    //模拟接收CTCSS白电平 
            public byte CTCSS_NGAIN;      //模拟接收CTCSS噪电平 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] DCS_WGAIN;     //模拟接收DCS白电平 
            public byte DCS_NGAIN;       //模拟接收DCS噪电平 
            public ushort RxVolume_GAIN;   //Unused,recalcule of the par
            public ushort TxGainBeforeLimiter; //预加重之前,Unused,recalcule of the par V1.2 add
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] TxGainAfterLimiter;   //CTCSS\DCS\1750\MDC1200\DMR audio Gain,预加重之后，Unused,recalcule of the par

            /// <summary>
            /// The argument value is not read. All CTCSS and DCS levels start at 16. Every ushort
            /// gain, including all five post-limiter entries, starts at 2048.
            /// </summary>
            public Struct_AnaConfig(int i)
            {
                CTCSS_WGAIN = new byte[3];//模拟接收CTCSS白电平 
                DCS_WGAIN = new byte[3];//模拟接收DCS白电平 
                TxGainAfterLimiter = new ushort[5];   //预加重之后差异增益

                CTCSS_NGAIN = 16; //模拟接收CTCSS噪电平 
                DCS_NGAIN = 16;//模拟接收DCS噪电平 
                for (int j = 0; j <= 2; j++)//模拟接收DCS白电平 
                {
                    CTCSS_WGAIN[j] = 16;//模拟接收CTCSS白电平 
                    DCS_WGAIN[j] = 16;
                }
                RxVolume_GAIN = 2048;//Unused,recalcule of the par
                TxGainBeforeLimiter = 2048;//预加重之前,Unused,recalcule of the par V1.2 add
                for (int k = 0; k <= 4; k++)
                {
                    TxGainAfterLimiter[k] = 2048;//预加重之后，Unused,recalcule of the par
                }
            }
        }

        /// <summary>
        /// The root of the image. Fields marshal in declaration order with no padding, so offsets
        /// simply add up: CommHead takes bytes 0–13, ModeInfo starts at 14, VerInfo at 82,
        /// GroupNumberInfo at 92, commSetting at 172, zoneData at 608 and channelData at 1200.
        /// Reordering, inserting or resizing any field moves every section after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NewProgramData
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] CommHead;

            public ModelInfomation ModeInfo;

            public VerInfomation VerInfo;

            public StGroupNumberInfo GroupNumberInfo;
            public CommonSetting commSetting;
            public ZoneData zoneData;

            /// <summary>
            /// 对讲机信道信息
            /// </summary>
            public ChannelData channelData;
            /// <summary>
            /// vfoChannelData follows the channel block at offset 1200 + 32,832 = 34,032, and
            /// BasicDMR follows at 34,160.
            /// </summary>
            public VFOChannelData vfoChannelData;
            public StBasicDMR BasicDMR;

            public RadioIDData radioIDData;
            /// <summary>
            /// concatData starts at offset 42,368, directly after the 8192-byte radio ID table at
            /// 34,176.
            /// </summary>
            public ConcatData concatData;
            public RxGroupListData rxGroupListData;
            public EncryptListData encryptListData;

            /// <summary>
            /// QuickText
            /// </summary>
            public QuickTextData quickTextData;

            public DtmfSystemData dtmfSystemData;
            public DtmfContactData dtmfContactData;

            public FMData fmData;
            /// <summary>
            /// These three signalling systems are held as byte blocks of 5248, 3072 and 2048 bytes,
            /// and no struct in this class gives their inner layout. They sit at offsets 90,318,
            /// 95,566 and 98,638.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5248)]
            public byte[] MDC1200System;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3072)]
            public byte[] TwoToneSystem;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
            public byte[] FiveToneSystem;
            /// <summary>
            /// scanData starts at offset 100,686 and spans 72,000 bytes, so roamData begins at
            /// 172,686.
            /// </summary>
            public ScanData scanData;
            public RoamData roamData;

            public StEmergencyInfo workAlone;
            /// <summary>
            /// emergencyData starts at offset 189,102, after the 32-byte workAlone block at
            /// 189,070; oneTouchCall follows at 191,406 and AprsInfo at 191,550.
            /// </summary>
            public EmergencyData emergencyData;

            /// <summary>
            /// One Touch Call Assignment
            /// </summary>
            public CallMenuData oneTouchCall;

            public AprsPara_STRUCT AprsInfo;  //APRS信息 PROFILE

            /// <summary>
            /// The raw blocks from here on make up most of the image. AprsLog is 141,312 bytes,
            /// FactoryProduction and TestData 65,536 each, AudioData 1,048,576, ImageData 81,920,
            /// MenuAprsSymbol 600,000 and UserData 8,755,264. Together that is 10,758,144 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 141312)]
            public byte[] AprsLog;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (1024 * 64))]
            public byte[] FactoryProduction;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (1024 * 64))]
            public byte[] TestData;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024 * 1024)]
            public byte[] AudioData;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80 * 1024)]
            public byte[] ImageData;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 600000)]
            public byte[] MenuAprsSymbol;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8755264)]
            public byte[] UserData;
            /// <summary>
            /// The argument value is not read. The order of assignments here does not affect the
            /// layout, which follows field declaration order. For example, MenuAprsSymbol is
            /// allocated before AudioData here but is placed after ImageData in the image. Every
            /// byte array is allocated at its SizeConst length, so each instance holds roughly 10.8
            /// MB of zeroed managed arrays.
            /// </summary>
            public NewProgramData(int Number)
            {
                CommHead = new byte[14];
                ModeInfo = new ModelInfomation(1);
                VerInfo = new VerInfomation();//第一个字节存储新版CPS上报给之前版本MCP的版本
                GroupNumberInfo = new StGroupNumberInfo(1);
                commSetting = new CommonSetting();
                zoneData = new ZoneData();

                channelData = new ChannelData();
                vfoChannelData = new VFOChannelData();
                BasicDMR = new StBasicDMR(1);
                radioIDData = new RadioIDData();
                concatData = new ConcatData();
                rxGroupListData = new RxGroupListData();
                encryptListData = new EncryptListData();
                quickTextData = new QuickTextData();
                dtmfSystemData = new DtmfSystemData();
                dtmfContactData = new DtmfContactData();
                fmData = new FMData();
                MDC1200System = new byte[5248];
                TwoToneSystem = new byte[3072];
                FiveToneSystem = new byte[2048];
                scanData = new ScanData();
                roamData = new RoamData();
                workAlone = new StEmergencyInfo(1);
                emergencyData = new EmergencyData();
                oneTouchCall = new CallMenuData();
                AprsInfo = new AprsPara_STRUCT(1);
                MenuAprsSymbol = new byte[600000];
                AudioData = new byte[1024 * 1024];
                ImageData = new byte[80 * 1024];
                AprsLog = new byte[141312];
                FactoryProduction = new byte[1024 * 64];
                TestData = new byte[1024 * 64];
                UserData = new byte[8755264];

            }
        }


        /// <summary>
        /// 结构体1：始终在最开头的模块（市场或其他版本全局通用模块）
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ModelInfomation
        {
            /// <summary>
            /// A 68-byte identity block at offset 14. It holds a 16-byte model, 16-byte firmware,
            /// 2-byte hardware field, 16-byte serial, two 4-byte frequency limits, 2-byte
            /// territory, one mode byte and 7 reserved bytes. The frequency limits are raw 4-byte
            /// arrays rather than uints, so their byte order is left to whatever code fills them.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ModelType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FirmWareVer;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] HardWareVersion;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SerialNumber;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] FreqMin;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] FreqMax;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] SaleTerr;
            public byte MachineMode;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] Reversed1;

            /// <summary>
            /// The argument value is not read. Every array is allocated zero-filled at its declared
            /// size, and MachineMode is set to 0.
            /// </summary>
            public ModelInfomation(int i)
            {
                MachineMode = 0;
                ModelType = new byte[16];
                FirmWareVer = new byte[16];
                HardWareVersion = new byte[2];
                SerialNumber = new byte[16];
                FreqMin = new byte[4];
                FreqMax = new byte[4];
                SaleTerr = new byte[2];
                Reversed1 = new byte[7];
            }
        }
        /// <summary>
        /// A 10-byte version block at offset 82, made of 2 + 4 + 4 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VerInfomation
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] RadioDataVer; //对讲机Profile数据的版本号

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] SoftVersion; //Profile头信息的版本号

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reversed2;  //预留位

            /// <summary>
            /// A parameterless constructor. It runs for new VerInfomation(), as NewProgramData
            /// calls it, but not for default(VerInfomation).
            /// </summary>
            public VerInfomation()
            {
                RadioDataVer = new byte[2];
                SoftVersion = new byte[4];
                Reversed2 = new byte[4];
            }
        }

        /// <summary>
        /// 常规(对应RadioSettings中的Select radio type这些数据可能过时了, 目前只有CalType为1时才生效)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StRadioType
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] COMMENT;	//模型名称
            public byte OPTION1;		//选项1
            public byte OPTION2;		//选项2
            public byte OPTION3;		//选项3
            public byte OPTION4;		//选项4
            public byte OPTION5;		//选项5
            public byte OPTION6;  //选项6

            /// <summary>
            /// The argument value is not read. The name is ten zero bytes and all six option bytes
            /// are 0x00.
            /// </summary>
            public StRadioType(int i)
            {
                OPTION1 = 0x00;
                OPTION2 = 0x00;
                OPTION3 = 0x00;
                OPTION4 = 0x00;
                OPTION5 = 0x00;
                OPTION6 = 0x00;
                COMMENT = new byte[10];
            }
        }
        /// <summary>
        /// A 16-byte range record of four uints: receive low/high, then transmit low/high. It has
        /// no arrays and no constructor, so the zeroed elements created by new FreqRangInfo[7] are
        /// already complete for marshalling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FreqRangInfo
        {
            public uint RX_LOFREQ;
            public uint RX_HIFREQ;
            public uint TX_LOFREQ;
            public uint TX_HIFREQ;
        }

        /// <summary>
        /// 常规设置
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StCommonSet
        {
            /// <summary>
            /// An 80-byte general settings block. The three squelch levels sit at offsets 16–18 and
            /// the ten side-key short/long bytes at 39–48. BandA_Chanel and BandB_Chanel are
            /// ushorts at 66–69, and BT_SpkGain is the last byte at 79.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] RadioAlias;	//16 对讲机别名
            public byte SquelchOpenLevel;	//呈打开状态的静噪级别
            public byte SquelchNormalLevel;	//呈普通状态的静噪级别
            public byte SquelchTightLevel;	//呈紧闭状态的静噪级别

            public byte RADIO1;		//信号灯亮起时间
            public byte MicGain;		//话筒增益
            /// <summary>
            /// Going by its comment, only the low nibble carries the gain, read as AGC_Gain &amp;
            /// 0x0F with range 0–15.
            /// </summary>
            public byte AGC_Gain;		//AGC Bit 0 to 3
            /// <summary>
            /// This field is signed, from −128 to 127, unlike the byte settings around it.
            /// </summary>
            public sbyte AGC_NoiseThd;		//AGC_NOISETHD

            public byte PowerSave;		//低功耗模式
            public byte PowerSaveDelayTime;		//低功耗模式状态延时进入时间

            public byte IntMicVoxLevel;		//0x1E8D Int.MIC VOX Level
            public byte ExtMicVoxLevel;		//0x1E8E Ext.MIC VOX Level
            public byte VoxHoldTime;		//0x1e8F VOX HOLD Time

            public byte RADIO2;		//自由弦的传感器期间

            public byte KeypadAutoLockDelayTime;		//按键自动锁延迟时间
            public byte OptKeyLockBit;	//对讲机操作保护按键锁定  //只使用八个有效bit
            public byte Backlight;      //背光灯方式//0：关闭；1：跟随；2：常亮
            public byte BacklightTime;		//背光灯延时
            public byte MaxVolume;		//最大音量
            public byte MinVolume;		//最小音量
            public byte BeepVolume;		//按键音量

            public byte LongPressTime;		//长按
            public byte EmergencyOffLongPressTime;		//进入/退出紧急的长按时间
            public byte OperationModeSwitchLongPressTime;		//进出手台通话向导长按时间

            public byte TOP_Short;		//侧键1短按
            public byte TOP_Long;		//侧键1长按
            public byte SK1_Short;		//侧键2短按
            public byte SK1_Long;		//侧键2长按
            public byte SK2_Short;		//侧键3短按
            public byte SK2_Long;		//侧键3长按
            public byte P1_Short;		//侧键4短按
            public byte P1_Long;		//侧键4长按
            public byte P2_Short;		//侧键5短按
            public byte P2_Long;		//侧键5长按
            public byte UP_KEY;			//少侧按键UP 长/短按
            public byte DOWN_KEY;		//少侧按键DOWN 长/短按

            public byte ChannelSwitchType;		//wrap around  0 or 1
            public byte ChannelSwitchDialType;

            public byte RADIO3;		//通话中业余呼号不显示

            public byte CallSignColor;		//呼号的显示颜色
            public byte StandbyCharColor;	//待机几时方式显示颜色
            public byte ChanelANameColor;		//信道 A 别名显示颜色
            public byte ChanelBNameColor;	//信道 B 别名显示颜色
            public byte ZoneANameColor;		//ZONE A 的别名颜色
            public byte ZoneBNameColor;		//ZONE B 的别名颜色

            public byte RADIO4;		//显示频率的颜色

            public byte RADIO5;		//电源打开时显示文本的颜色

            public byte BT_HOLDTM;		//信道 A 和为信道 B）可以单独设置
            public byte BT_RXDEYTM;		//Button PTT double up delay for dual channel

            public byte BandA_Zone;		//频段 A Zone Select
            public byte BandB_Zone;		//频段 B Zone Select
            public ushort BandA_Chanel;   //频段 A Channel Select
            public ushort BandB_Chanel;   //频段 B Channel Select

            public byte RecodeDelayTime;		//录音的时间
            public byte BacklightDimmer;		//背光灯亮度
            public byte TxBacklightTime;		//发射背光灯的长亮时间
            public byte RxBacklightTime;		//接收背光灯的长亮时间

            public byte RADIO6;		//手台紧急操作

            public byte MenuHoldTime;		//菜单界面保持时间
            public byte ApoTime;		//自动关机保持时间
            public byte RADIO12;

            public byte BT_MicGain;
            public byte BT_SpkGain;


            /// <summary>
            /// The argument value is not read. Every setting is written as 0x00 and the alias is 16
            /// zero bytes, so a fresh block is all zeros.
            /// </summary>
            public StCommonSet(int i)
            {
                SquelchOpenLevel = 0x00;

                SquelchNormalLevel = 0x00;

                SquelchTightLevel = 0x00;

                RADIO1 = 0x00;
                MicGain = 0x00;
                AGC_Gain = 0x00;
                AGC_NoiseThd = 0x00;

                PowerSave = 0x00;
                PowerSaveDelayTime = 0x00;
                IntMicVoxLevel = 0x00;
                ExtMicVoxLevel = 0x00;
                VoxHoldTime = 0x00;
                RADIO2 = 0x00;
                KeypadAutoLockDelayTime = 0x00;
                OptKeyLockBit = 0x00;
                Backlight = 0x00;
                BacklightTime = 0x00;
                MaxVolume = 0x00;
                MinVolume = 0x00;
                BeepVolume = 0x00;
                LongPressTime = 0x00;
                EmergencyOffLongPressTime = 0x00;
                OperationModeSwitchLongPressTime = 0x00;
                TOP_Short = 0x00;
                TOP_Long = 0x00;
                SK1_Short = 0x00;
                SK1_Long = 0x00;
                SK2_Short = 0x00;
                SK2_Long = 0x00;
                P1_Short = 0x00;
                P1_Long = 0x00;
                P2_Short = 0x00;
                P2_Long = 0x00;
                UP_KEY = 0x00;
                DOWN_KEY = 0x00;
                ChannelSwitchType = 0x00;
                ChannelSwitchDialType = 0x00;
                RADIO3 = 0x00;


                CallSignColor = 0x00;
                StandbyCharColor = 0x00;
                ChanelANameColor = 0x00;
                ChanelBNameColor = 0x00;
                ZoneANameColor = 0x00;
                ZoneBNameColor = 0x00;
                RADIO4 = 0x00;
                RADIO5 = 0x00;
                BT_HOLDTM = 0x00;
                BT_RXDEYTM = 0x00;
                BandA_Zone = 0x00;
                BandB_Zone = 0x00;
                BandA_Chanel = 0x00;
                BandB_Chanel = 0x00;
                RecodeDelayTime = 0x00;
                BacklightDimmer = 0x00;
                TxBacklightTime = 0x00;
                RxBacklightTime = 0x00;
                RADIO6 = 0x00;
                MenuHoldTime = 0x00;
                ApoTime = 0x00;
                RADIO12 = 0x00;
                BT_MicGain = 0x00;
                BT_SpkGain = 0x00;
                RadioAlias = new byte[16];
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StCommSetOther
        {
            /// <summary>
            /// A 164-byte block. Eight uint frequency limits (32 bytes) come first, then byte
            /// settings, with the 4-byte Bluetooth PIN at offset 60. The three 8-byte passwords
            /// follow at 72–95, the two 16-byte power-on texts at 96–127 and the four uint scan
            /// limits at 128–143. Then come the 4-byte latitude and longitude and 12 reserved
            /// bytes.
            /// </summary>
            public uint RptVHF_MinFrequency;
            public uint RptVHF_MaxFrequency;
            public uint RptUHF_MinFrequency;
            public uint RptUHF_MaxFrequency;

            public uint ScanVHF_MinFrequency;
            public uint ScanVHF_MaxFrequency;
            public uint ScanUHF_MinFrequency;
            public uint ScanUHF_MaxFrequency;

            public byte RADIO7;        //forward key/reverse key 0 or 1
            public byte RADIO8;        //通道=0 组=0 参数=0
            public byte RADIO9;		//泛音 = 1 次谐波 = 3次谐波 = 3
            public byte RADIO10;		//模拟专用= 1 = 数字专业= 两者结合= 结合
            public byte RADIO11;		//保留位

            public byte MemorZoneA_NUM;	//需要主要集中A 频段
            public byte MemorZoneB_NUM;	//需要主要集中B 频段
            public byte RptCheck_Interval;	//检查模拟转播的时间间隔模拟转播存储的数量转播检查
            public byte RptCheck_Reconnections;  //中继连接次数
            public byte RptOutOfRang_Reminder;  //范围5 阶里的所以
            public byte AutoRoaming_Interval;	//自动漫游时间间隔
            public byte RoamingEffectWaitTime;	//自动漫游延迟信号有效检测信道质量的连续度
            public byte Roaming_ZoneList;	//漫游的区列表
            public byte SMS_Alert;	//短信警报
            public byte Call_Alert;	//来电报警
            public byte Call_Tone;	// 按键音 单/长按键音
            public byte Time_Zone;	//时区
            public byte CTCSS_TailType;	//CTCSS 尾尾类型 //nontail=0 151=1 180=2 76Hz=3
            public byte Language;	//语言选择
            public byte VFO_STEP;	//V/U 步骤 //2.5 5 6.25 10 12.5 20 25 50 100 200 500 1000 1250  2500  3750 
            public byte AnalogCallHoldTime;	  //模拟呼叫等待时间
            public byte Priority_ZoneA;	   //频段A 优先频段
            public byte Priority_ZoneB;	   //频段B 优先频段
            public byte MuteTiming;		  //静音设置
            public byte AutoRptVHF;	  //VHF 转播对频道转播的自动选择
            public byte AutoRptUHF;	  //UHF 转播到频道中继的自动选择
            public byte BandA_MODE;	  //模式频段 A 选择
            public byte BandB_MODE;	 //模式频段 B 选择
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] BT_PINCODE;	   //蓝牙密码
            public byte BT_PTT_SLEEP;	   //蓝牙低功耗模式
            public byte BandA_WX_CH;	   //频段 A 天气通道
            public byte BandB_WX_CH;	   //频段 B 天气通道
            public byte DigMoniFlag;   //DCDM SWITCH
            /// <summary>
            /// Going by its comment, the channel is SelWxChannel &amp; 0x0F (0–15) and the three
            /// enable bits are (SelWxChannel &gt;&gt; 5) &amp; 7. For example, 0xA3 yields channel
            /// 3 and enable bits 5.
            /// </summary>
            public byte SelWxChannel;  //优先通道设置; BIT7~5 bitEna[2:0]; BIT3~0 PRI_WX_CH[3:0]
            public byte RADIO13;
            public byte RADIO14;
            public byte Reversed1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] PowerOnPassWord;	  //开机密码

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] ReadPassWord;	   //“Read”密码

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] WritePassWord;	   //“编程”密码

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] PowerOnDispChar1;	   //开机显字1

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] PowerOnDispChar2;	   //开机显字2

            public uint ScanFreqBandA_Begin;  //"Scan Fre.BandA Begin
            public uint ScanFreqBandA_End;	   //"Scan Fre.BandA End
            public uint ScanFreqBandB_Begin;	   //"Scan Fre.BandB Begin
            public uint ScanFreqBandB_End;	   //"Scan Fre.BandB End

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] CapLat;  //纬度
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] CapLon;  //经度
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] Reversed3;	   //预留字段


            /// <summary>
            /// The argument value is not read. All numeric settings start at 0. PowerOnPassWord,
            /// PowerOnDispChar1, CapLat, CapLon, BT_PINCODE and Reversed3 are allocated zero-filled
            /// at their declared sizes.
            /// </summary>
            public StCommSetOther(int i)
            {
                RptVHF_MinFrequency = 0;
                RptVHF_MaxFrequency = 0;
                RptUHF_MinFrequency = 0;
                RptUHF_MaxFrequency = 0;

                ScanVHF_MinFrequency = 0;
                ScanVHF_MaxFrequency = 0;
                ScanUHF_MinFrequency = 0;
                ScanUHF_MaxFrequency = 0;

                RADIO7 = 0x00;
                RADIO8 = 0x00;
                RADIO9 = 0x00;
                RADIO10 = 0x00;
                RADIO11 = 0x00;

                MemorZoneA_NUM = 0x00;
                MemorZoneB_NUM = 0x00;
                RptCheck_Interval = 0x00;
                RptCheck_Reconnections = 0x00;
                RptOutOfRang_Reminder = 0x00;
                AutoRoaming_Interval = 0x00;
                RoamingEffectWaitTime = 0x00;
                Roaming_ZoneList = 0x00;
                SMS_Alert = 0x00;
                Call_Alert = 0x00;
                Call_Tone = 0x00;

                Time_Zone = 0x00;
                CTCSS_TailType = 0x00;

                Language = 0x00;
                VFO_STEP = 0x00;
                AnalogCallHoldTime = 0x00;
                Priority_ZoneA = 0x00;
                Priority_ZoneB = 0x00;
                MuteTiming = 0x00;
                AutoRptVHF = 0x00;
                AutoRptUHF = 0x00;
                BandA_MODE = 0x00;
                BandB_MODE = 0x00;
                BT_PTT_SLEEP = 0x00;
                BandA_WX_CH = 0x00;
                BandB_WX_CH = 0x00;
                DigMoniFlag = 0x00;
                SelWxChannel = 0x00;       //优先通道设置; BIT7~5 bitEna[2:0]; BIT3~0 PRI_WX_CH[3:0] 
                RADIO13 = 0x00;
                RADIO14 = 0x00;
                Reversed1 = 0x00;

                ReadPassWord = null;
                WritePassWord = null;
                PowerOnDispChar2 = null;
                ScanFreqBandA_Begin = 0x00;
                ScanFreqBandA_End = 0x00;
                ScanFreqBandB_Begin = 0x00;
                ScanFreqBandB_End = 0x00;

                PowerOnPassWord = new byte[8];
                PowerOnDispChar1 = new byte[16];
                CapLat = new byte[4];
                CapLon = new byte[4];
                BT_PINCODE = new byte[4]; //蓝牙密码
                Reversed3 = new byte[12];
            }
        }
        /// <summary>
        /// A 436-byte settings block at offset 172 of NewProgramData. Inside it, RadioType is at 0,
        /// the seven frequency ranges at 16, RadioInfo at 128, CommSetOther at 208 and the 64-byte
        /// MenuCovert at 372.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CommonSetting
        {
            public StRadioType RadioType;   //10 + 6 = 16 Byte

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public FreqRangInfo[] FreqRang;

            public StCommonSet RadioInfo;

            public StCommSetOther CommSetOther;

            /// <summary>
            /// 64 Byte 菜单序列恢复参数
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]

            public byte[] MenuCovert;
            /// <summary>
            /// A parameterless constructor. new FreqRangInfo[7] needs no per-element loop because
            /// that struct has no array fields.
            /// </summary>
            public CommonSetting()
            {
                RadioType = new StRadioType(1); //16 Byte
                FreqRang = new FreqRangInfo[7];
                RadioInfo = new StCommonSet(1);
                CommSetOther = new StCommSetOther(1);
                MenuCovert = new byte[64];

            }
        }
        /// <summary>
        /// 对讲机快捷菜单
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StOneTouchCallMenu
        {
            /// <summary>
            /// An 8-byte entry of three single bytes, a uint CallList and one reserved byte. With
            /// Pack = 1, CallList starts at offset 3 with no alignment padding.
            /// </summary>
            public byte SystemFlag;  //系统标志

            public byte CallType;	//通话类型
            public byte QuickText;	//快速文本
            public uint CallList;
            public byte Reversed1;	//预留字段
            /// <summary>
            /// The argument value is not read. SystemFlag defaults to 6 and the other fields to 0.
            /// </summary>
            public StOneTouchCallMenu(int i)
            {
                CallType = 0;
                QuickText = 0;
                CallList = 0;
                Reversed1 = 0;
                SystemFlag = 6;
            }
        }
        /// <summary>
        /// 对讲机 OneTouch Call Assignment
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CallMenuData
        {
            /// <summary>
            /// A 144-byte block: 5 one-touch entries (40 bytes), 12 quick-dial entries (96 bytes)
            /// and 8 reserved bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public StOneTouchCallMenu[] OneTouchCallMenu;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public StOneTouchCallMenu[] QuickDial;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] OneTouchCallReversed;
            /// <summary>
            /// A parameterless constructor. It builds the five one-touch entries with their
            /// SystemFlag default of 6 and allocates the 8 reserved bytes zero-filled.
            /// </summary>
            public CallMenuData()
            {
                OneTouchCallMenu = new StOneTouchCallMenu[5];
                for (int i = 0; i < 5; i++)
                {
                    OneTouchCallMenu[i] = new StOneTouchCallMenu(1);
                }

                QuickDial = new StOneTouchCallMenu[12];
                for (int i = 0; i < 5; i++)
                {
                    QuickDial[i] = new StOneTouchCallMenu(1);
                }

                OneTouchCallReversed = new byte[8];
            }
        }

        /// <summary>
        /// 对讲机快捷文本
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StQuickText
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] TextData;	////快捷文本数据the quickText length<=60Byte

            /// <summary>
            /// The argument value is not read. The 128-byte buffer is zero-filled, so text written
            /// into it is followed by zero bytes.
            /// </summary>
            public StQuickText(int i)
            {
                TextData = new byte[128];    //字符串结束符         //模拟00
            }
        }

        /// <summary>
        /// 对讲机快捷文本数据
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct QuickTextData
        {
            /// <summary>
            /// Holds 25 entries of 128 bytes each, 25 × 128 = 3200 bytes, starting at offset
            /// 84,894.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
            public StQuickText[] QuickText;   //QuickText的代表的序号是每个block里的的序号
            public QuickTextData()
            {
                QuickText = new StQuickText[25];
                for (int i = 0; i < 25; i++)
                {
                    QuickText[i] = new StQuickText(1);
                }
            }
        }


        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StWorkOrder
        {
            /// <summary>
            /// A 32-byte record: 16-byte alias, three single bytes and 13 reserved bytes. It is not
            /// a field of NewProgramData, so its size does not affect any offset in that image.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] TasksStatusAlias;     //任务状况组名
            public byte SerialNo;			//序列号
            public byte EndStatus;			//最终状态
            public byte ShortcutButton;		//Shortcut Button
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] Reversed;   //预留字段

            /// <summary>
            /// The argument value is not read. All fields are zero except the first alias byte,
            /// which is set to 8.
            /// </summary>
            public StWorkOrder(int i)
            {
                SerialNo = 0x00;
                EndStatus = 0x00;
                ShortcutButton = 0x00;
                TasksStatusAlias = new byte[16];
                Reversed = new byte[13];
                TasksStatusAlias[0] = 8;
            }
        }

        /// <summary>
        /// FM广播(接收)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StRadioReceive
        {

            /// <summary>
            /// A 16-byte record: uint frequency, three mode bytes and 9 reserved bytes.
            /// </summary>
            public uint VfoFrequency;               //Vfo频率
            public byte RadioVFO_MR;      //对讲机运行模式：CPS专用，0x05(VFOA Mode), 0x5F(VFOB Mode), 0xAA(CH Mode), 0xFF(MR Mode)
            public byte RadioChanel;      //对讲机频道：对于CPS来说，VFO状态下不需要该参数，0x00~0x63(CH-1~CH-100) , 0xFF(Invalid)
            public byte RadioMoni;        //Radio电台Moni状态 0x00 Auto Moni 0x01 MONI 0x02 MUTE
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] Reversed;        //预留字段


            public StRadioReceive(int i)
            {
                VfoFrequency = 0;
                RadioVFO_MR = 0;
                RadioChanel = 0;
                RadioMoni = 0;
                Reversed = new byte[9];
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FMData
        {
            /// <summary>
            /// A 432-byte block: the 16-byte receive defaults, 100 uint channel frequencies (400
            /// bytes) and 16 reserved bytes.
            /// </summary>
            public StRadioReceive RadioReceive;   //上电默认参数
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public uint[] FmChFrequency;          //FM channel 频率
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FmCh_Reversed;        //预留字段
            /// <summary>
            /// A parameterless constructor. All 100 frequencies and the reserved bytes start at 0.
            /// </summary>
            public FMData()
            {
                RadioReceive = new StRadioReceive(1);
                FmChFrequency = new uint[100];    //频点
                FmCh_Reversed = new byte[16];
            }
        }

        /// <summary>
        /// 基本DMR
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StBasicDMR
        {
            /// <summary>
            /// A 16-byte block: uint RadioID, two bytes, two ushort hang times, four bytes and 2
            /// reserved bytes.
            /// </summary>
            public uint RadioID;	//无线ID

            public byte TxPreambleDuration;	//发射前缀持续时间
            public byte SyncWakeupTime;	//同步唤醒时间

            public ushort GroupCallHangTime;	//组呼挂时间
            public ushort PrivateCallHangTime;	//个人呼叫挂起时间

            public byte WakeupRetries;	//唤醒重试
            public byte WaitAckDelay;	//等待确认延迟

            public byte RemoteMonitorDuration;	//远程监控持续时间

            public byte SystemFlag;  //系统标志
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reversed;   //预留字段



            /// <summary>
            /// The argument value is not read. Defaults are preamble 6, wakeup 12, both hang times
            /// 30, retries 2, ack delay 1 and monitor 1. SystemFlag is 0x83, which sets BIT7, BIT1
            /// and BIT0 (128 + 2 + 1).
            /// </summary>
            public StBasicDMR(int i)
            {
                RadioID = 0;   //无线ID
                Reversed = new byte[2];   //预留字段
                TxPreambleDuration = 6;	//发射前缀持续时间
                SyncWakeupTime = 12;	//同步唤醒时间

                GroupCallHangTime = 30;	//组呼挂时间
                PrivateCallHangTime = 30;   //个人呼叫挂起时间

                WakeupRetries = 2;	//唤醒重试
                WaitAckDelay = 1;	//等待确认延迟

                RemoteMonitorDuration = 1;	//远程监控持续时间

                SystemFlag = 0x83;  //系统标志
            }
        }

        /// <summary>
        /// 工作人员
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StEmergencyInfo
        {
            /// <summary>
            /// A 32-byte block: six single-byte settings, 9 reserved bytes, 5 zone bytes, one
            /// reserved byte, five ushort channels (10 bytes) and a final reserved byte.
            /// </summary>
            public byte SystemFlag  ;  //系统标志  //0x85 1000 0101
            public byte LoneWorkerResponseTime;	// 单独的工人响应时间
            public byte LoneWorkerReminderTime;	// 单结的工人提醒时间
            public byte TrigEntryDelayTime;	//输入/输出延迟时间触发
            public byte TrigExitDelayTime;

            public byte ManDownPreAlertTime;   //人员倒地预警时间 (0-30) 3 //使用前两个bit

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] Reversed;   //字节对齐

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] PresetZone;	//10   OxFF

            public byte Reversed_1;   //字节对齐

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] PresetChannel;	//0xFFFF
            public byte Reversed_2;   //字节对齐
            /// <summary>
            /// The parameter i is reused as the counter in both loops, so the value passed in has
            /// no effect. The response, reminder, entry and exit delays start at 10. SystemFlag,
            /// ManDownPreAlertTime, the five zones and the five channels start at 0, and Reversed_1
            /// is 0xff.
            /// </summary>
            public StEmergencyInfo(int i)
            {
                SystemFlag = 0x00;   //系统标志  //0x85 1000 0101
                ManDownPreAlertTime = 0;
                Reversed_2 = 0x00;
                Reversed = new byte[9];   //字节对齐
                TrigEntryDelayTime = 10;	//输入/输出延迟时间触发
                TrigExitDelayTime = 10;
                LoneWorkerResponseTime = 10;	// 单独的工人响应时间
                LoneWorkerReminderTime = 10;	// 单结的工人提醒时间
                PresetZone = new byte[5];
                for (i = 0; i < 5; i++)	//10   OxFF
                {
                    PresetZone[i] = 0x00;
                }
                Reversed_1 = 0xff;
                PresetChannel = new ushort[5];
                for (i = 0; i < 5; i++)	//10   OxFF
                {
                    PresetChannel[i] = 0x00;
                }
            }
        }

        /// <summary>
        /// 无线对讲机ID表
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StRadioID
        {
            /// <summary>
            /// A 32-byte record: 16-byte alias, uint code and 12 reserved bytes, which the
            /// constructor sets to 0xff.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] RadioIDAlias;   //无线ID 别名
            public uint RadioID_Code;	//RadiD代码
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] Reversed;   //预留字段

            public StRadioID(int i)
            {
                RadioID_Code = 0;
                RadioIDAlias = new byte[16];   //无线ID 别名
                Reversed = new byte[12];   //预留字段
                for (int j = 0; j <= 11; j++)
                {
                    Reversed[j] = 0xff;
                }
            }
        }

        /// <summary>
        /// 无线对讲机ID表数据
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioIDData
        {
            /// <summary>
            /// Holds 256 records of 32 bytes each, 256 × 32 = 8192 bytes, at offset 34,176.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public StRadioID[] RadioID;   //无线ID 别名

            public RadioIDData()
            {
                RadioID = new StRadioID[256];
                for (int i = 0; i < 256; i++)
                {
                    RadioID[i] = new StRadioID(1);
                }
            }
        }

        /// <summary>
        /// 组呼列表
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StGroupNumberInfo
        {
            /// <summary>
            /// An 80-byte table of counts at offset 92 of NewProgramData. Most counts are one byte,
            /// which caps them at 255. DmrBookList_SUM is a uint at offset 4, and DmrContact_SUM
            /// and RecodeList_SUM are ushorts at offsets 71 and 73.
            /// </summary>
            public byte AlertTone_SUM;	//2 警示音数量
            public byte Zone_SUM;	//1 划区数目
            public byte Encrypt_SUM;	//1 加密数目
            public byte QuickText_SUM;	//1 快捷文本数量
            public uint DmrBookList_SUM;	//2 (V3.0.1)DMR联系人数量
            public byte RxGroupsCall_SUM;	//1 分组呼叫数量
            public byte ScanList_SUM;	//1 扫描表数量
            public byte WorkOrder_SUM;	//1 工单数量
            public byte RadioIDList_SUM;	//1 无线ID名单数量
            public byte DtmfSys_SUM;	//1 Dtmf系统数量
            public byte DtmfContact_SUM;	//1 Dtmf联系人数量
            public byte Sys2Tone_SUM;	//1 2Tone系统数量
            public byte Contact2Tone_SUM;	//1 2Tone联系人数量
            public byte Feature2Tone_SUM;	//1 2Tone功能数量
            public byte AnalogBook_SUM;	//1 模拟联系人数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Encode5ToneList;	//5Tone编码清单数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Decode5ToneList;	//5Tone解码清单数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Encode5ToneInfo;	//5Tone编码清单数量

            /*FM Channel List Info*/
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] FmChanelList;	      //FM CH表数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] FmChanelScanAdd;	  //FM SCAN ADD 标志数量
            public byte SysMDC1200_SUM;	//MC1200系统数量
            public byte ContactMDC1200_SUM;	//MC1200联系人数量
            public byte RoamList_SUM;	//漫游列表数量
            public byte EmgSys_SUM;	//紧急系统的数量
            public byte Reversed;	//预留字段
            public byte LastCall_SUM;	//2 最后一次呼叫的数量
            public byte OutGoingCall_SUM;	//2 Out Goning Call的数量
            public byte IncomingCall_SUM;	//2 Incoming Call 的数量
            public byte MissedCall_SUM;	//2 Missed Call 数量
            public byte FavoriteContact_SUM;	//2 Favorite Contact 数量
            public byte AllMessage_SUM;	//2 所有消息数
            public byte UnReadMessage_SUM;	//2 UnRead信息数量
            public byte BT_Paired_SUM;	//2 蓝牙配对数量
            public byte MsgInbox_SUM;	//2 信息收件箱
            public byte MsgOutbox_SUM;	//2 讯息数额发件箱
            public byte MsgDrafts_SUM;	//2 讯息草稿数
            public byte AutoRptFreq_SUM;	//1 自动中继频率值的合计
            public ushort DmrContact_SUM;	//数字联系人数量
            public ushort RecodeList_SUM;	//记录表数量
            public byte OneTouchCall_SUM;	//记录表数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reversed2;

            /// <summary>
            /// The argument value is not read. Every count starts at 0, and each list array is
            /// allocated zero-filled at its declared size.
            /// </summary>
            public StGroupNumberInfo(int i)
            {
                AlertTone_SUM = 0;
                Zone_SUM = 0;
                Encrypt_SUM = 0;
                QuickText_SUM = 0;
                DmrBookList_SUM = 0;
                RxGroupsCall_SUM = 0;
                ScanList_SUM = 0;
                WorkOrder_SUM = 0;
                RadioIDList_SUM = 0;
                DtmfSys_SUM = 0;
                DtmfContact_SUM = 0;
                Sys2Tone_SUM = 0;
                Contact2Tone_SUM = 0;
                Feature2Tone_SUM = 0;
                AnalogBook_SUM = 0;

                /*FM Channel List Info*/
                FmChanelList = new byte[13];	      //FM CH表数量
                FmChanelScanAdd = new byte[13];	  //FM SCAN ADD 标志数量

                SysMDC1200_SUM = 0;
                ContactMDC1200_SUM = 0;
                RoamList_SUM = 0;
                EmgSys_SUM = 0;
                Reversed = 0;
                LastCall_SUM = 0;
                OutGoingCall_SUM = 0;
                IncomingCall_SUM = 0;
                MissedCall_SUM = 0;
                FavoriteContact_SUM = 0;
                AllMessage_SUM = 0;
                UnReadMessage_SUM = 0;
                BT_Paired_SUM = 0;
                MsgInbox_SUM = 0;
                MsgOutbox_SUM = 0;
                MsgDrafts_SUM = 0;
                AutoRptFreq_SUM = 0;
                DmrContact_SUM = 0;
                RecodeList_SUM = 0;
                OneTouchCall_SUM = 0;

                Encode5ToneList = new byte[4];	//5Tone编码清单数量
                Decode5ToneList = new byte[2];	//5Tone解码清单数量
                Encode5ToneInfo = new byte[4];	//5Tone编码清单数量
                Reversed2 = new byte[4];
            }
        }
        /// <summary>
        /// 5Tone编码列表
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StEncode5Tone
        {
            /// <summary>
            /// A 16-byte record: standard byte, 8 code bytes, count byte and 6 reserved bytes.
            /// </summary>
            public byte FrameStandard;	//帧标准
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] FrameCode;//8 帧代码
            public byte FrameCode_NUM;	//1 帧编码数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] Reversed;	//保留字段
            public StEncode5Tone(int i)
            {
                FrameStandard = 0;
                FrameCode_NUM = 0;
                FrameCode = new byte[8];
                Reversed = new byte[6];
            }
        }

        /// <summary>
        /// dtmf系统信道数据
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DtmfSystemData
        {
            /// <summary>
            /// Holds 8 systems of 96 bytes each, 768 bytes in all, at offset 88,094.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public StDtmfSystem[] DtmfSystem;
            public DtmfSystemData()
            {
                DtmfSystem = new StDtmfSystem[8];
                for (int i = 0; i < 8; i++)
                {
                    DtmfSystem[i] = new StDtmfSystem(1);
                }
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StDtmfSystem
        {
            /// <summary>
            /// A 96-byte record. It holds ten single-byte settings, 6 reserved bytes and a 16-byte
            /// alias, followed by four 16-byte StDtmfDialCode blocks in the order BOT, EOT,
            /// DEAD_CODE, STUN_CODE. The layout follows this declaration order, not the order in
            /// which the constructor fills the blocks.
            /// </summary>
            public byte DigitSpeed;	//1 数字 Speed
            public byte FirstDigitDelayTime;	//1 首位延时时间
            public byte FirstDigitTime;	//1 首次位时间
            public byte ToneE_F_Time;	//1 音E-F的时间
            public byte DCodeAssignment;	//1 D代码

            public byte MiddleCode;	//1 中码
            public byte GroupCode;	//1 群码
            public byte SystemFlag;	//1 系统标志
            public byte Transpond;	//1 转发器
            public byte TranspondTime;	//1 转发器时间


            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] Reversed;	//6 预留
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SystemAlias;	//16 系统别名
            public StDtmfDialCode PttId_BOT;	//开始传送识别码
            public StDtmfDialCode PttId_EOT;	//传送完成识别码
            public StDtmfDialCode DEAD_CODE;	//死码
            public StDtmfDialCode STUN_CODE;	//死码
            /// <summary>
            /// The argument value is not read. Defaults are DigitSpeed 10, FirstDigitTime 10,
            /// MiddleCode 0xf, SystemFlag 0x80 (BIT7 only), Transpond 2 and TranspondTime 10, with
            /// all six reserved bytes 0xff.
            /// </summary>
            public StDtmfSystem(int i)
            {
                Reversed = new byte[6];
                SystemAlias = new byte[16];
                // Each dial code is built here first, so its arrays exist before the loops below
                // index into them. Indexing Code on a default StDtmfDialCode would throw
                // NullReferenceException.
                PttId_BOT = new StDtmfDialCode(1);
                PttId_EOT = new StDtmfDialCode(1);
                STUN_CODE = new StDtmfDialCode(1);
                DEAD_CODE = new StDtmfDialCode(1);
                DigitSpeed = 10;
                FirstDigitDelayTime = 0;
                FirstDigitTime = 10;	//1 首次位时间
                ToneE_F_Time = 0;	//1 音E-F的时间
                DCodeAssignment = 0;	//1 D代码
                MiddleCode = 0xf;	//1 中码
                GroupCode = 0;	//1 群码
                SystemFlag = 0x80;	//1 系统标志
                Transpond = 2;	//1 转发器
                TranspondTime = 10;//1 转发器时间

                for (int i2 = 0; i2 <= 5; i2++)
                {
                    Reversed[i2] = 0xff;	//6 预留
                }


                // Code is 12 bytes, so indexes 0–11 cover it. The Length writes below go straight
                // to the fields of this struct, not to copies, so they change the stored dial
                // codes.
                for (int i2 = 0; i2 <= 11; i2++)
                {
                    PttId_BOT.Code[i2] = 0;	//开始传送识别码
                    PttId_EOT.Code[i2] = 0;	//传送完成识别码
                    STUN_CODE.Code[i2] = 0;	//死识别码
                    DEAD_CODE.Code[i2] = 0;	//死识别码
                }

                PttId_BOT.Length = 0;	//开始传送识别码
                PttId_EOT.Length = 0;	//传送完成识别码
                STUN_CODE.Length = 0;	//死识别码
                DEAD_CODE.Length = 0;	//死识别码

                PttId_BOT.Reversed[0] = Convert.ToByte(PttId_BOT.Reversed[1] == 0xff);	//开始传送识别码
                PttId_EOT.Reversed[0] = Convert.ToByte(PttId_EOT.Reversed[1] == 0xff);	//传送完成识别码
                STUN_CODE.Reversed[0] = Convert.ToByte(STUN_CODE.Reversed[1] == 0xff);	//死识别码
                DEAD_CODE.Reversed[0] = Convert.ToByte(DEAD_CODE.Reversed[1] == 0xff);	//死识别码

            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StDtmfDialCode
        {
            /// <summary>
            /// A 16-byte block: 12 code bytes, a length byte and 3 reserved bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] Code;	//发送代码  12
            public byte Length;		//代码的长度
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reversed;	//发送代码 3

            public StDtmfDialCode(int i)
            {
                Length = 0;
                Reversed = new byte[3];	//发送代码 3
                Code = new byte[12]; //发送代码  12
            }
        }

        /// <summary>
        /// dtmf联系人
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DtmfContactData
        {
            /// <summary>
            /// Holds 32 contacts of 32 bytes each, 1024 bytes in all, at offset 88,862.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public StDtmfContact[] DtmfContact;	//最大数量为32
            public DtmfContactData()
            {
                DtmfContact = new StDtmfContact[32];
                for (int i = 0; i < 32; i++)
                {
                    DtmfContact[i] = new StDtmfContact(1);
                }
            }
        }

        /// <summary>
        /// dtmf联系人信道数据
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StDtmfContact
        {
            /// <summary>
            /// A 32-byte record: 16-byte alias, 12 code bytes, length byte, system-number byte and
            /// ushort revert channel.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] CallAlias;	// 16 呼叫别名
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] Code;	//发送代码  12
            public byte Length;		//代码的长度
            public byte DtmfSystem;	//系统编号
            public ushort RevertChanel;	//还原频道
            /// <summary>
            /// The argument value is not read. The code buffer gets a fixed 12-byte default
            /// pattern, Length is 16, and DtmfSystem and RevertChanel are 0.
            /// </summary>
            public StDtmfContact(int i)
            {
                CallAlias = new byte[16];	// 16 呼叫别名
                Code = new byte[12];	//发送代码  12
                Code[0] = 0x12;
                Code[1] = 0x34;
                Code[2] = 0x56;
                Code[3] = 0x78;
                Code[4] = 0x9e;
                Code[5] = 0x0f;
                Code[6] = 0xab;
                Code[7] = 0xcd;
                Code[8] = 0xff;
                Code[9] = 0xff;
                Code[10] = 0xff;
                Code[11] = 0xff;
                Length = 16;
                DtmfSystem = 0;
                RevertChanel = 0;
            }
        }


        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StAlertTone
        {
            /// <summary>
            /// A 2-byte entry with no arrays, so default(StAlertTone) is already complete without a
            /// constructor.
            /// </summary>
            public byte Frequency;	//安排频率
            public byte ToneDuration;	//安排频率
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DIG_APRS_t
        {
            /// <summary>
            /// An 8-byte entry: ushort channel, slot and ID-type bytes, and a uint ID. The
            /// constructor sets Id_Type and ID_Code to 1 and the other fields to 0.
            /// </summary>
            public ushort Channel;
            public byte Slot;
            public byte Id_Type;
            public uint ID_Code;
            public DIG_APRS_t(int value)
            {
                Channel = 0;
                Slot = 0;
                Id_Type = 1;
                ID_Code = 1;
            }
        }
        public struct DIG_APRS_f
        {
            public byte Band;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] ChannelFre;
            public DIG_APRS_f(int value)
            {
                Band = 0;
                ChannelFre = null;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SmartBeaconing_t
        {
            /// <summary>
            /// Eight single-byte parameters. Defaults are LowSpeed 5, HighSpeed 70, SlowRate 120,
            /// FastRate 28, TurnAngle 26, TurnSlope 0, TurnTime 30 and Reserved 0xff.
            /// </summary>
            public byte LowSpeed;
            public byte HighSpeed;
            public byte SlowRate;
            public byte FastRate;
            public byte TurnAngle;
            public byte TurnSlope;
            public byte TurnTime;
            public byte Reserved;
            public SmartBeaconing_t(int value)
            {
                TurnSlope = 0;
                LowSpeed = 5;
                HighSpeed = 70;
                SlowRate = 120;
                FastRate = 28;
                TurnAngle = 26;
                TurnTime = 30;
                Reserved = 0xff;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AX25Call
        {
            /// <summary>
            /// A 9-byte entry: 8 sign bytes followed by a one-byte SSID. The constructor zero-fills
            /// the sign and sets SSID to 0.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Sign;
            public byte Ssid;
            public AX25Call(int value)
            {
                Ssid = 0;
                Sign = new byte[8];
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Latitude_t { //纬度
            /// <summary>
            /// An 8-byte block: 2 degree bytes, 2 minute bytes, one separator byte, 2 second bytes
            /// and one hemisphere byte. The constructor writes fixed byte codes into each position.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Degree;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Minute;
            public byte Dot;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Second;
            public byte N_S;
            public Latitude_t(int value)
            {
                Degree = new byte[2];
                Minute = new byte[2];
                Second = new byte[2];
                Degree[0] = 0x30;
                Degree[1] = 0x30;
                Minute[0] = 0x30;
                Minute[1] = 0x30;
                Dot       = 0x2e;
                Second[0] = 0x30;
                Second[1] = 0x30;
                N_S = 0x4e;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Longitude_t { //经度
            /// <summary>
            /// Follows the same pattern as Latitude_t but with a third degree byte, so the block is
            /// 9 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Degree;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Minute;
            public byte Dot;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Second;
            public byte E_W;
            public Longitude_t(int value)
            {
                Degree = new byte[3];
                Minute = new byte[2];
                Second = new byte[2];
                Degree[0] = 0x30;
                Degree[1] = 0x30;
                Degree[2] = 0x30;
                Minute[0] = 0x30;
                Minute[1] = 0x30;
                Dot       = 0x2e;
                Second[0] = 0x30;
                Second[1] = 0x30;
                E_W = 0x57;
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AprsPara_STRUCT
        {
            /// <summary>
            /// The first 231 bytes of this APRS profile block run through DIGI_PATH_F2. Six flag
            /// bytes come first, then callsign and path entries stored as 9-byte AX25Call records:
            /// CallSign, four 2-entry paths (72 bytes) and two 8-entry paths (144 bytes).
            /// </summary>
            public byte SysFlag_1;
            public byte SysFlag_2;
            public byte SysFlag_3;
            public byte SysFlag_4;
            public byte SysFlag_5;
            public byte SysFlag_6; //防止之前版本的MCP APRS模块达到MTU的时候，卡死System消息无法更新
            public AX25Call CallSign;//APRS callsign
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P1;  //1st Path
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P2;  //2nd Path
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P3;  //3rd Path
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P4;  //Conical Path
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public AX25Call[] DIGI_PATH_F1;  //RF Digi Path
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public AX25Call[] DIGI_PATH_F2;  //Ext Digi Path

            /// <summary>
            /// FixSymbol starts at offset 231, followed by UserSymbol at 233, PosCommentType at 235
            /// and TxSubTone at 236–237, with no padding between them.
            /// </summary>
            public ushort FixSymbol;  //fixed APRS symbol
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] UserSymbol;  //user APRS symbol
            public byte PosCommentType;  //Position Payload
            public ushort TxSubTone;      //UI Path Tx Subtone

            /// <summary>
            /// Latitude occupies offsets 238–245 and Longitude 246–254, so the interval bytes that
            /// follow begin at 255.
            /// </summary>
            public Latitude_t Latitude;   // Latitude
            public Longitude_t Longitude;   // Longitude

            /// <summary>
            /// Going by its comment, one unit is 250 ms, so a value of 4 means 1 s and the byte
            /// maximum of 255 means 63.75 s.
            /// </summary>
            public byte DigRptDelay;     //rpt waiting delay in 250ms steps
            public byte TX_DELAY;        //TX Delay: Unused in 4YRDK
            public byte AutoInterval;    //Auto Interval Duration
            public byte ManualInterval;  //Manual Interval duration in subsec
            public byte ScreenHold;      //between value: 8~30 sec

            public byte AnaMsg_Num;      //Analog messages list count
            public byte AnaBeaacon_Num;  //Analog beacons list count

            public byte DigBeaacon_Num;  //Digital beacons list count
            public byte DigAprs_Channel; //DIGITAL APRS Tx performance

            public byte AnaAprs_Channel; //Analog APRS Tx Channel number
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] Reserved;   //预留字段

            /// <summary>
            /// Three 8-byte smart-beaconing profiles, 24 bytes in all, each built with the same
            /// defaults.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public SmartBeaconing_t[] SmartBeaconing;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] SmartBeaconingReserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public DIG_APRS_t[] DIG_APRS_CH;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public DIG_APRS_f[] DIG_APRS_Fre;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
            public byte[] Reserved1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] BeaconStatusText;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] BeaconMessageText;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] BeaconCommentText;
            /// <summary>
            /// The argument value is not read. Every AX25Call slot is built so that each Sign array
            /// exists. All three 64-byte beacon texts are filled with 0xff, and the smart-beaconing
            /// profiles and the eight digital channel entries take their own constructor defaults.
            /// </summary>
            public AprsPara_STRUCT(int value)
            {
                SysFlag_1 = 0;
                SysFlag_2 = 0;
                SysFlag_3 = 0;
                SysFlag_4 = 0;
                SysFlag_5 = 0;
                SysFlag_6 = 0;
                FixSymbol = 0;
                PosCommentType = 0;
                TxSubTone = 0;
                DigRptDelay = 0;
                TX_DELAY = 0;
                AutoInterval = 0;
                ManualInterval = 0; //between value: 8~30 sec
                ScreenHold = 0;
                AnaMsg_Num = 0;
                AnaBeaacon_Num = 0;
                DigBeaacon_Num = 0;
                DigAprs_Channel = 0;
                AnaAprs_Channel = 0;
                DIGI_PATH_P1 = new AX25Call[2];
                DIGI_PATH_P2 = new AX25Call[2];
                DIGI_PATH_P3 = new AX25Call[2];
                DIGI_PATH_P4 = new AX25Call[2];
                DIGI_PATH_F1 = new AX25Call[8];
                DIGI_PATH_F2 = new AX25Call[8];
                UserSymbol = new byte[2];

                CallSign = new AX25Call(1);
                // One loop fills the four 2-entry paths and the next fills the two 8-entry paths.
                // The bounds match their SizeConst values of 2 and 8.
                for (int i = 0; i < 2; i++)
                {
                    DIGI_PATH_P1[i] = new AX25Call(1);
                    DIGI_PATH_P2[i] = new AX25Call(1);
                    DIGI_PATH_P3[i] = new AX25Call(1);
                    DIGI_PATH_P4[i] = new AX25Call(1);
                }

                for (int i = 0; i < 8; i++)
                {
                    DIGI_PATH_F1[i] = new AX25Call(1);
                    DIGI_PATH_F2[i] = new AX25Call(1);
                }
                Latitude = new Latitude_t(1);
                Longitude = new Longitude_t(1);
                Reserved = new byte[10];
                for (int i = 0; i < 10; i++)
                {
                    Reserved[i] = 0xff;
                }
                BeaconStatusText = new byte[64];
                BeaconMessageText = new byte[64];
                BeaconCommentText = new byte[64];
                // A single pass over indexes 0–63 fills all three 64-byte texts.
                for (int i = 0; i < 64; i++)
                {
                    BeaconStatusText[i] = 0xff;
                    BeaconMessageText[i] = 0xff;
                    BeaconCommentText[i] = 0xff;
                }
                SmartBeaconing = new SmartBeaconing_t[3];
                for (int i = 0; i < 3; i++)
                {
                    SmartBeaconing[i] = new SmartBeaconing_t(1);
                }
                SmartBeaconingReserved = new byte[8];
                DIG_APRS_CH = new DIG_APRS_t[8];
                for (int i = 0; i < 8; i++)
                {
                    DIG_APRS_CH[i] = new DIG_APRS_t(1);
                }
                DIG_APRS_Fre = new DIG_APRS_f[8];
                for (int i = 0; i < 8; i++)
                {
                    DIG_APRS_Fre[i] = new DIG_APRS_f(1);
                }
                Reserved1 = new byte[60];
            }
        };
    }
}
