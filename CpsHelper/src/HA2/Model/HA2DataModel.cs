/*
 * Defines the fixed byte layout of a radio programming image and the structs that make it up.
 * ProgramData is the top-level record. It starts with a header, model and version block and a
 * settings block. Most sections after that share one pattern: a 16-bit count, a list of 16-bit
 * slots set to 0xFFFF, and a fixed array of entry structs. Opaque byte blocks and an
 * OutFactoryData record complete the image. Each struct's parameterless constructor allocates
 * every array at its SizeConst length and builds nested elements, so new ProgramData() returns a
 * fully populated tree.
 */
using System;
using System.Runtime.InteropServices;

namespace CpsHelper.Spec.HA2.Model
{
    /// <summary>
    /// Holds no fields or logic of its own; the nested structs are referred to as
    /// HA2DataModel.Name, and creating an instance only runs the empty constructor below.
    /// </summary>
    public class HA2DataModel
    {
        /// <summary>
        /// Empty; each nested struct does its own initialization, so nothing here has to run before
        /// those structs are used.
        /// </summary>
        public HA2DataModel()
        {
            
        }
        /// <summary>
        /// Every struct here uses sequential layout with Pack = 1, so fields sit back to back with
        /// no padding and the marshalled size is the plain sum of field sizes. RadioHead is 4 + 4 +
        /// 2 + 4 = 14 bytes. Reordering, retyping or resizing any field moves the offset of every
        /// later byte in the image.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioHead
        {
            /// <summary>
            /// ByValArray with SizeConst puts exactly that many elements inline in the marshalled
            /// bytes. The managed array is a separate heap object, so the constructor allocates it
            /// at the same length to keep the two in step.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Magic;				//'S','X','-','H'; 'T';'Y';'W'
            public uint length;			//头标后面数据的总长度
            public UInt16 TunerDataOff;		//标定数据的偏移
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved;

            /// <summary>
            /// An explicit parameterless struct constructor runs for new RadioHead() but not for
            /// default(RadioHead) or for the elements of a new RadioHead[] array. Those keep null
            /// arrays, which is why every container below calls new X() for each element.
            /// </summary>
            public RadioHead()
            {
                length = 0;
                TunerDataOff = 0;
                // Magic and Reserved start as zero bytes; nothing in this constructor writes
                // marker bytes into Magic.
                Magic = new byte[4];
                Reserved = new byte[4];
            }
        }

        /// <summary>
        /// 68 bytes in total: 32 + 2 + 16 + 4 + 4 + 2 + 1 + 7. The trailing 7 reserved bytes hold
        /// the record at that size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] ModelNumber;				//机种型号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] HardwareVersion;			//硬件版本 AB	A 产测标识   B 透传识
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SerialNumber;				//产品序列号
            /// <summary>
            /// FreqMin and FreqMax are UInt32, so the marshaller writes them in the machine's
            /// native byte order. The byte-array fields around them are copied in the order they
            /// are stored.
            /// </summary>
            public UInt32 FreqMin;				//频率下限
            public UInt32 FreqMax;				//频率上限
            public UInt16 SaleTerr;				//销售地区
            public byte RadioMode;				//机器模式
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] Reserved;               //预留

            /// <summary>
            /// Numeric fields start at zero, and each byte array is allocated at its inline size,
            /// zero-filled.
            /// </summary>
            public RadioInfo()
            {
                FreqMin = 0;
                FreqMax = 0;
                SaleTerr = 0;
                RadioMode = 0;
                ModelNumber = new byte[32];
                HardwareVersion = new byte[2];			//硬件版本 AB	A 产测标识   B 透传识
                SerialNumber = new byte[16];				//产品序列号
                Reserved = new byte[7];               //预留
            }
        }
        /// <summary>
        /// Ten bytes (2 + 4 + 4), made only of byte arrays, so its marshalled form contains no
        /// multi-byte integers and does not depend on byte order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioVer
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] DataVer;		    //数据版本
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] SoftVer;			//固件版本
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Bluetooth;		//bluetooth 版本
            public RadioVer()
            {
                DataVer = new byte[2];		    //数据版本
                SoftVer = new byte[4];			//固件版本
                Bluetooth = new byte[4];		//bluetooth 版本
            }
        };

        /// <summary>
        /// Settings block of 152 bytes: 24 password bytes, single-byte options, 16-bit power-up
        /// zone and channel pairs, 16-bit tone values and 3 reserved bytes at the end. ProgramData
        /// and OutFactoryData both embed one, so a size change here shifts both records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SettingData
        {
            /// <summary>
            /// Each password fills a fixed 8-byte slot. Nothing here trims or pads the content, so
            /// a new instance leaves every unused byte at zero.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] ReadPwd;                           //读密码
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] WritePwd;	                       //写密码 写加密
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] PowerOnPwd;						//开机密码
            public byte SqlModeflag;                        //静噪模式

            public byte PowerSaving;                        //省电开关
            public byte TK1_Short;                          //P1短按
            public byte TK1_Long;                           //P1长按
            public byte SK1_Short;                          //P2短按
            public byte SK1_Long;                           //P2长按
            public byte SK2_Short;                          //P3短按
            public byte SK2_Long;                           //P3长按
            public byte Is_LongTime;                        //长按时间

            public byte KeyBoardLock;       //键控锁
            /// <summary>
            /// Packed flag byte: the bracketed numbers in its comment are bit positions, so bit n
            /// reads as (FuncSwitch1 &gt;&gt; n) &amp; 1. For example, 0x09 has bits 0 and 3 set.
            /// </summary>
            public byte FuncSwitch1;        //功能设置 1    [0]世界时钟1 [1]超时提示1 [2]靠近报警2 [3]静区1 [4]插入[0]继电器1 [5]锌电器1 [6]拾音降噪模式1 [7]远程监听1
            /// <summary>
            /// The [7:6] entry is a two-bit field spanning bits 7 and 6, read as (FuncSwitch2
            /// &gt;&gt; 6) &amp; 0x3. A value of 0xC0 gives 3.
            /// </summary>
            public byte FuncSwitch2;        //功能设置 2    [0]Dow1 [1]掉电提醒1 [2]PTT逆转1 [3]SQ开闭1 [4]SQ倒置1 [5]FM静噪等级1 [7:6]Rev2
            /// <summary>
            /// This 16-bit zone/channel pair starts at offset 36. The Home2 and Home3 pairs come
            /// much later, at offsets 74 and 78, so the three pairs are not contiguous.
            /// </summary>
            public UInt16 Home1PwrupZone;     //上电区域(0xFF代表禁用)
            public UInt16 Home1PwrupChnl;     //上电通道值(0XFFFF代表禁用)
            public byte RelayTailDelay;     //继电器延迟时间
            /// <summary>
            /// The 10-byte and 16-byte arrays that start here add 26 bytes and put MICSpk at offset
            /// 67.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] RadioIdList;             //遥毙ID(10Byte)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] RadioNameList;                    //遥毙ID名称(16Byte)
            public byte MICSpk;             //MIC增益/喇叭音量
            public byte AGCSpk;             //AGC/喇叭音量
            public byte SceneMode;          //预设菜单模式
            public byte AutoOFF;            //自动关机时间
            public byte MenuOutTime;        //菜单退出时间
            public byte VoxSetting;         //声控发射设置
            /// <summary>
            /// The [4:3] entry is a two-bit field, read as (FunUISetting &gt;&gt; 3) &amp; 0x3. A
            /// value of 0x18 gives 3.
            /// </summary>
            public byte FunUISetting;     //功能选项设置 4   [0]双监1 [1]静默模式1 [2]低电压发射1 [4:3]监听通道关联[5]双守1 [7:6]Rev2
            public UInt16 Home2PwrupZone;     //上电区域(0xFF代表禁用)
            public UInt16 Home2PwrupChnl;     //上电通道值(0XFFFF代表禁用)
            public UInt16 Home3PwrupZone;	 //上电区域(0xFF代表禁用)
            public UInt16 Home3PwrupChnl;	 //上电通道值(0XFFFF代表禁用)
            public byte StepFre;			//基本步进频率
            public byte Reserved1; 			//保留大气干扰抑制
            public byte Language;			//语言(Chinese/English)
            public byte blLight;			//背光亮度
            public byte WXChannel;			//天气预报通道
            public byte CallTone;			//呼叫音
            public byte HomeChType;		    //主页面通道模式
            public byte SpreadSpectrumMode; 	//扩频模式
            public byte SaleArea;			//落速地区
            public byte TailElimination; 	//尾消除
            public byte SingleTone;			//单音频

            /// <summary>
            /// The [5:2] entry is four bits wide, read as (FuncSwitch3 &gt;&gt; 2) &amp; 0xF. Bits
            /// 7 and 6 are single flags.
            /// </summary>
            public byte FuncSwitch3;  //[7]SK1定频1 [6]SK1灯定频1 [5:2]Rev4 [1:0]平滑退出4 组合键
            public byte FuncSwitch4;  //[0]对讲指示1 [1]Chage对讲指示1 [2]低压提示1 [3]平滑退出4  [7:4]预留
            public byte ScanList;			//当前扫描列表	
            public byte AlarmList;			//当前紧急告警
            public byte DTMFList; 			//当前DTMF目录

            /// <summary>
            /// RadioId is kept as two raw bytes in the order written. GroupCallId and AllCallId
            /// that follow are UInt16 values, written in native integer byte order.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] RadioId;				//机种ID
            public UInt16 GroupCallId;				//组呼ID
            public UInt16 AllCallId;				//全呼ID
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] RadioAlias;		//机种别名
            public byte PTTIDTxMode;			//PTT-ID 模式
            public byte BatteryDisplayMode; 	//电池显示模式
            public UInt32 TxFreqClone;			//克隆频偏值

            //亚音 
            public UInt16 CTC1;
            public UInt16 CTC2;
            public UInt16 CTC3;
            public UInt16 CTC4;
            public UInt16 CTC5;
            public UInt16 CTC6;
            /// <summary>
            /// DPL1 to DPL6 follow CTC1 to CTC6 directly, so the twelve 16-bit tone values fill
            /// bytes 118 to 141 of this struct.
            /// </summary>
            public UInt16 DPL1;
            public UInt16 DPL2;
            public UInt16 DPL3;
            public UInt16 DPL4;
            public UInt16 DPL5;
            public UInt16 DPL6;
            public byte FMChNum;            //FM最大成员
            public byte PowerOffCode;		//关机提示音 255禁用
            public byte RadioAliasNum;		//本机别名数量
            public byte TimeZone;			//世界时区
            public byte UpKey_Long;		    //长按上键
            public byte DownKey_Long;		//长按下键
            public byte AprsPower;                  //aprs声音开关
            /// <summary>
            /// These last 3 reserved bytes bring the struct to exactly 152 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reserved;               //预留
            /// <summary>
            /// Sets every scalar explicitly and allocates each array. PowerOffCode is the only
            /// scalar that starts at a non-zero value, so a zero-filled default(SettingData)
            /// differs from new SettingData() in that byte and in having null arrays.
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
                Reserved1 = 0;
                Language = 0;
                blLight = 0;
                WXChannel = 0;
                CallTone = 0;
                HomeChType = 0;
                SpreadSpectrumMode = 0;
                SaleArea = 0;
                TailElimination = 0;
                SingleTone = 0;
                FuncSwitch3 = 0;
                FuncSwitch4 = 0;
                ScanList = 0;
                AlarmList = 0;
                DTMFList = 0;
                GroupCallId = 0;
                AllCallId = 0;
                PTTIDTxMode = 0;
                BatteryDisplayMode = 0;
                TxFreqClone = 0;
                CTC1 = 0;
                CTC2 = 0;
                CTC3 = 0;
                CTC4 = 0;
                CTC5 = 0;
                CTC6 = 0;
                DPL1 = 0;
                DPL2 = 0;
                DPL3 = 0;
                DPL4 = 0;
                DPL5 = 0;
                DPL6 = 0;
                FMChNum = 0;
                RadioAliasNum = 0;
                TimeZone = 0;
                UpKey_Long = 0;
                DownKey_Long = 0;
                AprsPower = 0;

                // 初始化 byte 数组
                ReadPwd = new byte[8];
                WritePwd = new byte[8];
                PowerOnPwd = new byte[8];
                RadioId = new byte[2];
                RadioIdList = new byte[10];
                RadioNameList = new byte[16];
                RadioAlias = new byte[8];
                Reserved = new byte[3];
                PowerOffCode = 255;
            }
        };
        /// <summary>
        /// 144 bytes: a 14-byte alias, a 16-bit count and 64 16-bit slots. ChannelNum is the count
        /// and Channel_Num is the slot array; the two names differ only by an underscore.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZoneInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;               // Array of bytes to store the zone name
            /// <summary>
            /// The count is stored separately from the slots. The constructor leaves it at zero
            /// while all 64 slots hold 0xFFFF.
            /// </summary>
            public UInt16 ChannelNum;            // Total number of channels in this zone
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ushort[] Channel_Num; // Initializing array with default value of 0xFFFF

            // Default constructor
            public ZoneInfo()
            {
                ChannelNum = 0;
                Alias = new byte[14];
                // All 64 slots start at 0xFFFF instead of zero, which a zero-filled
                // default(ZoneInfo) would not give.
                Channel_Num = new ushort[64];
                for (int i = 0; i < Channel_Num.Length; i++)
                {
                    Channel_Num[i] = 0xFFFF;
                }
            }
        }

        /// <summary>
        /// 40 bytes: 14-byte alias, two option bytes, two UInt32 frequencies, 12 single-byte
        /// options and a UInt32 FreqDiff. ChannelData, VFOChannelData and OutFactoryData all reuse
        /// this layout, so changing it changes all three.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ChannelInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;               //别名 
            public byte CHMode;		    //窄带/宽带
            public byte CHPro;			//发射功率 
            public UInt32 RxFreq;			//接收频率
            public UInt32 TxFreq;			//发射频率
            public byte RxCtdcssType;	    //接收CTDSS
            public byte RxCtdcssValue;
            public byte RxSqlMode;		    //静噪模式
            public byte TxCtdcssType;		//收订CTDSS
            public byte TxCtdcssValue;
            public byte TxPermit;			//允许发射
            public byte ChannelSwitch;	    //信道功能设置
            public byte ScrambleFreq;		//加密频率
            /// <summary>
            /// Only the low nibble carries data according to the comment, read as FreqDiffIndex
            /// &amp; 0x0F. For example, 0x23 gives 3.
            /// </summary>
            public byte FreqDiffIndex;	    //收发同频[3:0] 预留[7:4]
            public byte ScanList;			//扫描目录
            public byte AlarmSystem;		//紧急告警系统
            public byte DTMFSignalSys;		//DTMF信令系统
            public UInt32 FreqDiff;			 //频偏值
            /// <summary>
            /// Zeroes every scalar and allocates the alias. A ChannelInfo copied by assignment
            /// shares that alias array with the original, because the struct holds only a reference
            /// to it.
            /// </summary>
            public ChannelInfo()
            {
                CHMode = 0; ;		    //窄带/宽带
                CHPro = 0;                      //发射功率 
                RxFreq = 0;			//接收频率
                TxFreq = 0;			//发射频率
                RxCtdcssType = 0;	    //接收CTDSS
                RxCtdcssValue = 0;
                RxSqlMode = 0;		    //静噪模式
                TxCtdcssType = 0;		//收订CTDSS
                TxCtdcssValue = 0;
                TxPermit = 0;			//允许发射
                ChannelSwitch = 0;	    //信道功能设置
                ScrambleFreq = 0;		//加密频率
                FreqDiffIndex = 0;	    //收发同频[3:0] 预留[7:4]
                ScanList = 0;			//扫描目录
                AlarmSystem = 0;		//紧急告警系统
                DTMFSignalSys = 0;		//DTMF信令系统
                FreqDiff = 0;;
                Alias = new byte[14];
            }
        };
        /// <summary>
        /// 224 bytes: 14 + 1 + 1 + 1 + 2 + 2 + 2 + 1 + 200. The last 200 bytes are the 100 16-bit
        /// member slots.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ScanInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;                   //别名
            public byte ScanChannelConfig;          //扫描模式
            public byte ScanHangConfig;             //工作模式
            public byte ScanChannel_Num;                //扫描成员数量
            public UInt16 TxChannel;                //定特发射信道
            public UInt16 P1CH;                     //P1/P2模式下的P1信道
            public UInt16 P2CH;                      //P1/P2模式下的P2信道
            public byte ScanMode;                   //扫描指向模式
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public UInt16[] ScanChannel;              //扫描成员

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
                // Member slots start at 0xFFFF; every ushort array built in this file gets that
                // same initial value.
                ScanChannel = new ushort[100];
                for (int i = 0; i < ScanChannel.Length; i++)
                {
                    ScanChannel[i] = 0xFFFF;
                }
            }

        };

        /// <summary>
        /// 20 bytes: three mode bytes, four UInt32 band limits and one reserved byte. Unlike most
        /// entry structs here, it has no alias field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VFOScanInfo
        {
            public byte ScanConfig;                 //扫描模式
            public byte ScanHangConfig;             //工作模式
            public byte ScanMode;                  //扫描指向模式
            public UInt32 VHFFreq_Start;            //VHF频段扫描起始频率
            public UInt32 VHFFreq_End;              //VHF频段扫描结束频率
            public UInt32 UHFFreq_Start;            //UHF频段扫描起始频率
            public UInt32 UHFFreq_End;              //UHF频段扫描结束频率
            public byte Reserved;                       //预留
            public VFOScanInfo()
            {
                ScanConfig = 0;                 //扫描模式
                ScanHangConfig = 0;             //工作模式
                ScanMode = 0;                  //扫描指向模式
                VHFFreq_Start = 0;            //VHF频段扫描起始频率
                VHFFreq_End = 0;          //VHF频段扫描结束频率
                UHFFreq_Start = 0;            //UHF频段扫描起始频率
                UHFFreq_End = 0;            //UHF频段扫描结束频率
                Reserved = 0;                       //预留
            }
        };

        /// <summary>
        /// 30 bytes: 14-byte alias, packed mode bytes, a UInt16 jump channel, an 8-byte ID and 2
        /// reserved bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AlarmInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;                       //遥毙目录名
            /// <summary>
            /// With the bit map in its comment, type = (b &gt;&gt; 6) &amp; 0x3, bit 5 and bit 4
            /// are single flags, and mode = b &amp; 0x0F. For example, 0xD2 gives type 3, bit 5
            /// clear, bit 4 set and mode 2.
            /// </summary>
            public byte EmgTypeAndMode;                     //紧急告警类型和模式;[7:6]紧急告警类型 [5]遥毙ID类型 [4]发射模式 [3:0]紧急告警模式：模式1~模式14
            public UInt16 EmgJumpChannel;                   //紧急告警跳频信道，高位在前
            public byte AlarmToneAndTxAndCTCMode;            //紧急告警音 [7] 告警提示音类型 [6]紧急发射模式 [5] 告警静区时的CTC/CDCSS模式
            public byte EmgDurationAndCycle;                //紧急告警持续时间及循环
            public byte HotMicAndTxInterval;                //遥毙热麦及紧急发射间隔时间
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] AlarmId;                         //遥毙ID代码
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reserved;                        //预留
            /// <summary>
            /// Zeroes every scalar and allocates the alias, ID and reserved arrays.
            /// </summary>
            public AlarmInfo()
            {
                EmgTypeAndMode = 0;                     //紧急告警类型和模式;[7:6]紧急告警类型 [5]遥毙ID类型 [4]发射模式 [3:0]紧急告警模式：模式1~模式14
                EmgJumpChannel = 0;                   //紧急告警跳频信道，高位在前
                AlarmToneAndTxAndCTCMode = 0;            //紧急告警音 [7] 告警提示音类型 [6]紧急发射模式 [5] 告警静区时的CTC/CDCSS模式
                EmgDurationAndCycle = 0;                //紧急告警持续时间及循环
                HotMicAndTxInterval = 0;                //遥毙热麦及紧急发射间隔时间
                Alias = new byte[14];
                AlarmId = new byte[8];
                Reserved = new byte[2];                        //预留
            }
        };

        /// <summary>
        /// 22 bytes: alias, UInt32 frequency, bandwidth byte and 3 reserved bytes. NOAAInfo has the
        /// same 22-byte shape, with a monitor flag where this has bandwidth.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FMInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;               //别名
            public UInt32 RxFreq;               //接收频率
            public byte BandWidth;                  //窄带/宽带
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reserved;               //预留
            public FMInfo()
            {
                RxFreq = 0;               //接收频率
                BandWidth = 0;                  //窄带/宽带
                Alias = new byte[14];               //别名
                Reserved = new byte[3];               //预留
            }
        }

        /// <summary>
        /// 72 bytes: two packed flag bytes, three 10-byte IDs, two 16-byte codes and 8 reserved
        /// bytes. DTMFData and OutFactoryData each hold one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTMFComm
        {
            /// <summary>
            /// The [4-1] entry is a four-bit field, read as (b &gt;&gt; 1) &amp; 0xF. A value of
            /// 0x1E gives 0xF, with bit 0 as a separate flag.
            /// </summary>
            public byte AutoResetAndCodeDelayTime; //[7]提示语音 [6]提示音频 [5]代码位数 [4-1]自动复位 0-5托管中断 0XF 一直更新 [0]发言延时  发言延迟时间 单位(0~255)*500ms
            //[6]组合码选择 [5]连拨间隔 0-500ms 1-1s [4]PTT模式 0正逻辑 1负逻辑
            //[3]自动复位为本机ID [2]单音频单位 0-10ms 1-100ms [1:0]紧急告警类型 00禁用
            //           01-DTMF信令发送的呼叫ID; 10-DTMF信令发送的遥毙ID;11随机DTMF信令发送呼叫ID或遥毙ID
            public byte StunAndAniAndSToneAndPTT;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] CallId;                  //呼叫ID
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] StunId;                         //遥毙ID
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] ReviveId;                        //复活ID
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] BOT;                             //起始码
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] EOT;                             //终止码
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Reserved;                        //预留
            public DTMFComm()
            {
                AutoResetAndCodeDelayTime = 0;
                StunAndAniAndSToneAndPTT = 0;
                CallId = new byte[10];                         //呼叫ID
                StunId = new byte[10];                         //遥毙ID
                ReviveId = new byte[10];                        //复活ID
                BOT = new byte[16];                             //起始码
                EOT = new byte[16];                             //终止码
                Reserved = new byte[8];                        //预留
            }
        }



        /// <summary>
        /// 190 bytes: 14-byte alias, two packed bytes, ten 16-byte speed-dial slots (160), the Pro
        /// byte and 13 reserved bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTMFConfig
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;                       //别名
            /// <summary>
            /// Two nibbles: code length = b &gt;&gt; 4 and signalling = b &amp; 0x0F. For example,
            /// 0x52 gives 5 and 2.
            /// </summary>
            public byte DTMFCodeLenAndSignaling;             //信令-呼叫ID数据信令 sub码，count码 [7:4]代码位数 [3:0]信令编码 count
            public byte GroupAndIntermediateCode;                    //中间码间隔时间，使能控制DTMF的组合码和中间码

            /// <summary>
            /// The ten FastCall fields are separate arrays rather than one array, so each needs its
            /// own MarshalAs and its own allocation in the constructor.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall1;                //快捷拨号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall2;                //快捷拨号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall3;                //快捷拨号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall4;                //快捷拨号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall5;                //快捷拨号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall6;                //快捷拨号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall7;                //快捷拨号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall8;                //快捷拨号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall9;                //快捷拨号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FastCall10;                //快捷拨号
            public byte Pro;                         //本信道优先发射
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] Reserved;                        //预留
            public DTMFConfig()
            {
                DTMFCodeLenAndSignaling = 0;             //信令-呼叫ID数据信令 sub码，count码
                GroupAndIntermediateCode = 0;                    //中间码间隔时间，使能控制DTMF的组合码和中间码
                Pro = 0;                         //本信道优先发射
                Alias = new byte[14];                       //别名
                FastCall1 = new byte[16];                //快捷拨号
                FastCall2 = new byte[16];                //快捷拨号
                FastCall3 = new byte[16];                //快捷拨号
                FastCall4 = new byte[16];                //快捷拨号
                FastCall5 = new byte[16];                //快捷拨号
                FastCall6 = new byte[16];                //快捷拨号
                FastCall7 = new byte[16];                //快捷拨号
                FastCall8 = new byte[16];                //快捷拨号
                FastCall9 = new byte[16];                //快捷拨号
                FastCall10 = new byte[16];                //快捷拨号
                Reserved = new byte[13];                        //预留
            }
        };

        /// <summary>
        /// 22 bytes. Twelve of these appear in NOAAData and twelve more in OutFactoryData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NOAAInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Alias;               //NOAA目录名
            public UInt32 RxFreq;               //接收频率
            public byte IsOpenMonitor;              //打开天气预报监听的使能控制
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reserved;                //预留

            public NOAAInfo()
            {
                RxFreq = 0;               //接收频率
                IsOpenMonitor = 0;              //打开天气预报监听的使能控制  
                Alias = new byte[14];               //NOAA目录名
                Reserved = new byte[3];                //预留
            }
        }
        /// <summary>
        /// 8 bytes: UInt16 channel, slot byte, ID-type byte and UInt32 code. AprsData holds eight
        /// of them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct APRSChInfo
        {
            public UInt16 Channel;                     //APRS对照信道
            public byte Slot;                               //分配的的时隙
            public byte Id_Type;                       //ID类型（MMSI/ANSI/DMR_CDT/IMEI）
            public UInt32 ID_Code;                      //ID识别码
            /// <summary>
            /// Id_Type and ID_Code start at 1 rather than 0, so new APRSChInfo() and a zero-filled
            /// default(APRSChInfo) differ in these two fields.
            /// </summary>
            public APRSChInfo()
            {
                Channel = 0;                     //APRS对照信道
                Slot = 0;                               //分配的的时隙
                Id_Type = 1;                       //ID类型（MMSI/ANSI/DMR_CDT/IMEI）
                ID_Code = 1;                      //ID识别码

            }
        }

        /// <summary>
        /// 5 bytes. The frequency is stored as 4 raw bytes rather than a UInt32, so its byte order
        /// is whatever the caller writes, not the marshaller's integer order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct APRSChFreq
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] ChannelFre;                  //频道频率
            public byte Band;                               //频道所在频段
            public APRSChFreq()
            {
                Band = 0;
                ChannelFre = new byte[4];
            }
        }

        /// <summary>
        /// 8 bytes, one per parameter plus a reserved byte. AprsData holds four of these.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SmartBeaconing  //0为自动模式 1为自定义模式
        {

            public byte LowSpeed;                              //低速阈值  Bit0~Bit4 自定义模式下的取值（单位千米）
            public byte HighSpeed;                             //高速阈值  Bit0~Bit4 自定义模式下的取值（单位千米）
            public byte SlowRate;                              //停滞时间间隔  Bit0~Bit5 自定义模式下的取值（单位秒）
            public byte FastRate;                              //高速时间间隔  Bit0~Bit5 自定义模式下的取值（单位秒）
            public byte TurnAngle;                             //转折角度       Bit0~Bit4 自定义模式下的取值（单位度）
            public byte TurnSlope;                             //修正系数         Bit0~Bit1 自定义模式下的取值（单位100）
            public byte TurnTime;                              //转折时间         Bit0~Bit2 自定义模式下的取值（单位秒）
            public byte Reserved;                              //预留


            /// <summary>
            /// Unlike most constructors here, this one sets non-zero defaults, and Reserved becomes
            /// 255. A default(SmartBeaconing) or an unfilled array element would be all zeros
            /// instead.
            /// </summary>
            public SmartBeaconing()
            {
                TurnSlope = 0;
                LowSpeed = 5;
                HighSpeed = 70;
                SlowRate = 120;
                FastRate = 28;
                TurnAngle = 26;
                TurnTime = 30;
                Reserved = 255;
            }

        }


        /// <summary>
        /// 9 bytes: an 8-byte callsign and an SSID byte. It is the element type of every path
        /// array, so two entries take 18 bytes and eight take 72.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AX25Call
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Sign;                        //本机呼号ASCII码
            public byte Ssid;                               //呼号sSID
            public AX25Call()
            {
                Ssid = 0;                               //呼号sSID
                Sign = new byte[8];                        //本机呼号ASCII码
            }
        }

        /// <summary>
        /// 8 character bytes: degree (2), minute (2), dot, second (2) and hemisphere letter.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Latitude      //纬度
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Degree;                      //度          
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Minute;                      //分  
            public byte Dot;                                //点
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Second;                      //秒
            public byte N_S;                                //北纬或者南纬  N/S

            /// <summary>
            /// The defaults are ASCII, with 0x30 as '0' and 0x2E as '.', so a new Latitude holds
            /// the text 0000.00N.
            /// </summary>
            public Latitude()
            {
                Degree = new byte[2];                      //度          
                Minute = new byte[2];                      //分  
                Second = new byte[2];                      //秒
                Degree[0] = 0x30;
                Degree[1] = 0x30;
                Minute[0] = 0x30;
                Minute[1] = 0x30;
                Dot = 0x2E;
                Second[0] = 0x30;
                Second[1] = 0x30;
                N_S = (byte)'N';
            }
        }

        /// <summary>
        /// 9 bytes, one more than Latitude because the degree field has three digits.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Longitude      //经度
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Degree;                  //度          
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Minute;                 //分  
            public byte Dot;                       //点
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Second;                 //秒
            public byte E_W;                       //东经或者西经E/W

            /// <summary>
            /// Same pattern as Latitude with three degree digits and 'W', giving the text
            /// 00000.00W.
            /// </summary>
            public Longitude()
            {
                Degree = new byte[3];                  //度          
                Minute = new byte[2];                 //分  
                Second = new byte[2];                 //秒
                Degree[0] = 0x30;
                Degree[1] = 0x30;
                Degree[2] = 0x30;
                Minute[0] = 0x30;
                Minute[1] = 0x30;
                Dot = 0x2E;
                Second[0] = 0x30;
                Second[1] = 0x30;
                E_W = (byte)'W';
            }
        }
        /// <summary>
        /// 274 bytes: 6 flag bytes, callsign (9), four 2-entry paths (72), two 8-entry paths (144),
        /// symbol and tone fields (7), latitude (8), longitude (9), ten single-byte settings and 9
        /// reserved bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AprsPara
        {
            public byte SysFlag_1;                     //系统控制
            public byte SysFlag_2;                     //系统控制
            public byte SysFlag_3;                     //系统控制
            public byte SysFlag_4;                     //系统控制
            public byte SysFlag_5;                     //系统控制
            public byte SysFlag_6;                     //系统控制
            /// <summary>
            /// Embedded by value, so its 9 bytes sit inline at offset 6, directly after SysFlag_6.
            /// </summary>
            public AX25Call CallSign;                            //本机呼号ASCII码
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P1;                //digi路径列表
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P2;                //digi路径列表
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P3;                //digi路径列表
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P4;                //digi路径列表
            /// <summary>
            /// F1 and F2 hold eight path entries each, against two for each of P1 to P4.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public AX25Call[] DIGI_PATH_F1;                //digi路径列表
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public AX25Call[] DIGI_PATH_F2;                //digi路径列表
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] FixSymbol;                   //固定位置的符号
            public UInt16 UserSymbol;                       //用户自定义符号
            public byte PosCommentType;                     //GPS位置与注释的发送方式
            public UInt16 TxSubTone;                        //状态通告的亚音频
            public Latitude Latitude;                          //北纬
            public Longitude Longitude;                         //东经
            public byte DigRptDelay;                        //数字beacon数据的发送延迟时间
            public byte TX_DELAY;                           //前导FLAG头长度 全半波类似
            public byte AutoInterval;                       //自动位置上报间隔
            public byte ManualInterval;                     //手工位置上报的间隔
            public byte ScreenHold;                         //收到的数据在界面上的保留时间
            public byte AnaMsg_Num;                         //收到的Aprs-模拟的信息的数量
            public byte AnaBeaacon_Num;                     //收到的Aprs-模拟的Beacon信息的数量，不包括遥测数据
            public byte DigBeaacon_Num;                     //收到的Aprs-数字的Beacon信息的数量，不包括遥测数据
            public byte DigAprs_Channel;                    //启用Aprs-数字的通道
            public byte AnaAprs_Channel;                    //启用Aprs-模拟的通道
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] Reserved;                       //预留9字节
            /// <summary>
            /// Each AX25Call element is created explicitly, because new AX25Call[n] produces
            /// elements whose Sign is null; struct constructors do not run for array elements.
            /// </summary>
            public AprsPara()
            {
                SysFlag_1 = 0;                     //系统控制
                SysFlag_2 = 0;                     //系统控制
                SysFlag_3 = 0;                     //系统控制
                SysFlag_4 = 0;                     //系统控制
                SysFlag_5 = 0;                     //系统控制
                SysFlag_6 = 0;                     //系统控制
                UserSymbol = 0;                       //用户自定义符号
                PosCommentType = 0;                     //GPS位置与注释的发送方式
                TxSubTone = 0;                        //状态通告的亚音频
                DigRptDelay = 0;                        //数字beacon数据的发送延迟时间
                TX_DELAY = 0;                           //前导FLAG头长度 全半波类似
                AutoInterval = 0;                       //自动位置上报间隔
                ManualInterval = 0;                     //手工位置上报的间隔
                ScreenHold = 0;                         //收到的数据在界面上的保留时间
                AnaMsg_Num = 0;                         //收到的Aprs-模拟的信息的数量
                AnaBeaacon_Num = 0;                     //收到的Aprs-模拟的Beacon信息的数量，不包括遥测数据
                DigBeaacon_Num = 0;                     //收到的Aprs-数字的Beacon信息的数量，不包括遥测数据
                DigAprs_Channel = 0;                    //启用Aprs-数字的通道
                AnaAprs_Channel = 0;                    //启用Aprs-模拟的通道
                DIGI_PATH_P1 = new AX25Call[2];                //digi路径列表
                DIGI_PATH_P2 = new AX25Call[2];                //digi路径列表
                DIGI_PATH_P3 = new AX25Call[2];                //digi路径列表
                DIGI_PATH_P4 = new AX25Call[2];                //digi路径列表
                DIGI_PATH_F1 = new AX25Call[8];                //digi路径列表
                DIGI_PATH_F2 = new AX25Call[8];				//digi路径列表
                FixSymbol = new byte[2];                   //固定位置的符号
                CallSign = new AX25Call();
                // The inclusive bounds 1 and 7 match SizeConst 2 and 8. If a SizeConst changes,
                // the matching loop bound must change with it.
                for (int i = 0; i <= 1; i++)
                {
                    DIGI_PATH_P1[i] = new AX25Call();
                    DIGI_PATH_P2[i] = new AX25Call();
                    DIGI_PATH_P3[i] = new AX25Call();
                    DIGI_PATH_P4[i] = new AX25Call();
                }

                for (int i = 0; i <= 7; i++)
                {
                    DIGI_PATH_F1[i] = new AX25Call();
                    DIGI_PATH_F2[i] = new AX25Call();
                }
                Latitude = new Latitude();                       //北纬
                Longitude = new Longitude();                     //东经
                // Reserved bytes become 0xFF, while the numeric fields above stay 0.
                Reserved = new byte[9];
                for (int i = 0; i < 9; i++)
                {
                    Reserved[i] = 0xFF;
                }
            }
        }

        /// <summary>
        /// 185 bytes per entry: six uint values (24), source callsign (9), eight path entries (72),
        /// symbol and type fields (4), a 64-byte comment, an 8-byte timestamp and 4 reserved bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AprsLogConfig
        {
            public uint Distance;               //距离
            public uint Speed;                       //速度
            public uint Course;                      //航向
            public uint Latitude;                   //纬度
            public uint Longitude;                  //经度
            public uint Altitude;                   //海拔
            public AX25Call Src;                         //呼号

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public AX25Call[] path;                    //路径
            public UInt16 SymbolCodeId;             //符号ID
            public byte MsgType;                         //信息类型
            public byte DataType;                        //数据类型
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] comment;                        //信息内容
            /// <summary>
            /// The timestamp is split into a UInt16 year and six single bytes, 8 bytes in all.
            /// </summary>
            public UInt16 w_year;                        //年
            public byte w_month;                        //月
            public byte w_date;                        //日
            public byte week;                        //周
            public byte hour;                        //时
            public byte min;                        //分
            public byte sec;                        //秒
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved;                 //预留
            /// <summary>
            /// Zeroes the scalars and builds the source callsign and all eight path elements, so
            /// none of their Sign arrays is null.
            /// </summary>
            public AprsLogConfig()
            {
                Distance = 0;               //距离
                Speed = 0;                       //速度
                Course = 0;                      //航向
                Latitude = 0;                   //纬度
                Longitude = 0;                  //经度
                Altitude = 0;                   //海拔
                SymbolCodeId = 0;             //符号ID
                MsgType = 0;                         //信息类型
                DataType = 0;                        //数据类型
                w_year = 0;                        //年
                w_month = 0;                        //月
                w_date = 0;                        //日
                week = 0;                        //周
                hour = 0;                        //时
                min = 0;                        //分
                sec = 0;                     //秒 
                Src = new AX25Call();                         //呼号

                path = new AX25Call[8];                    //路径
                for (int i = 0; i < path.Length; i++)
                {
                    path[i] = new AX25Call();
                }
                comment = new byte[64];                        //信息内容

                Reserved = new byte[4];                 //预留
            }
        }

        /// <summary>
        /// Holds a single 8-byte alias. RadioAliasData keeps 30 of these, 240 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioAliasInfo
        {

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] RadioAlias;
            public RadioAliasInfo()
            {
                RadioAlias = new byte[8];
            }
        }
        /// <summary>
        /// A smaller set of the same entry structs, 4094 bytes in total: 2 zones, 50 channels, 3
        /// VFO channels, one scan list, 3 VFO scans, one alarm, one DTMF setup, one FM entry and 12
        /// NOAA entries, plus its own settings, APRS and GPS blocks. Its counts are single bytes,
        /// whereas ProgramData's list sections use 16-bit counts.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct OutFactoryData
        {
            /// <summary>
            /// Same 152-byte layout as ProgramData.settingData, but a separate value with its own
            /// arrays.
            /// </summary>
            public SettingData settingData;//SettingData 结构体定义相关描述
            public byte zoneNum;//zone数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public ZoneInfo[] zoneInfo;//2个zone信息
            public byte chNum;//当前显示信道数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
            public ChannelInfo[] channelInfo;//50个信道信息
            public byte vfoChNum;//当前显示vfo信道数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public ChannelInfo[] vfoChannelInfo;//3个信道信息，vfo A B C
            /// <summary>
            /// A single ScanInfo (224 bytes) here, where ScanData holds sixteen.
            /// </summary>
            public ScanInfo scanInfo;//当前数据域保存的显示列表
                                     //保留相关信息
            public byte vfoScanNum;//vfo当前显示扫描信息数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public VFOScanInfo[] vfoScanInfo;//vfo当前显示扫描信息数据
                                             //保留相关信息
            public AlarmInfo alarmInfo;
            //保留相关信息
            public DTMFComm dtmfComm;//DTMF公共信息
            //保留相关信息
            public DTMFConfig dtmfConfig;//dtmf当前显示列表
            //保留相关信息
            public FMInfo fMInfo;//fm当前显示的列表
            //保留相关信息
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public NOAAInfo[] noaaInfo;//NOAA
            //保留相关信息
            public AprsData aprsData;
            //保留相关信息
            public GPSSetting gpsSetting;
            /// <summary>
            /// Creates every nested struct and array element with new, so no ByValArray field or
            /// element is left null. The element constructors then fill their own arrays, such as
            /// the 0xFFFF slots in each ZoneInfo.
            /// </summary>
            public OutFactoryData()
            {
                zoneNum = 0;
                chNum = 0;
                vfoChNum = 0;
                vfoScanNum = 0;
                settingData = new SettingData();
                zoneInfo = new ZoneInfo[2];
                for (int i = 0; i < zoneInfo.Length; i++)
                {
                    zoneInfo[i] = new ZoneInfo();
                }
                channelInfo = new ChannelInfo[50];
                for (int i = 0; i < channelInfo.Length; i++)
                {
                    channelInfo[i] = new ChannelInfo();
                }
                vfoChannelInfo = new ChannelInfo[3];
                for (int i = 0; i < vfoChannelInfo.Length; i++)
                {
                    vfoChannelInfo[i] = new ChannelInfo();
                }
                scanInfo = new ScanInfo();
                vfoScanInfo = new VFOScanInfo[3];
                for (int i = 0; i < vfoScanInfo.Length; i++)
                {
                    vfoScanInfo[i] = new VFOScanInfo();
                }
                alarmInfo = new AlarmInfo();
                dtmfComm = new DTMFComm();
                dtmfConfig = new DTMFConfig();
                fMInfo = new FMInfo();
                noaaInfo = new NOAAInfo[12];
                for (int i = 0; i < noaaInfo.Length; i++)
                {
                    noaaInfo[i] = new NOAAInfo();
                }
                aprsData = new AprsData();
                // GPSSetting declares no constructor, so new GPSSetting() just zeroes its six
                // bytes.
                gpsSetting = new GPSSetting();
            }
        }
        /// <summary>
        /// Count, 16-slot list and 16 ZoneInfo entries: 2 + 32 + 16 × 144 = 2338 bytes. The same
        /// count/list/entries pattern repeats in the sections below with other capacities.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZoneData
        {
            /// <summary>
            /// A 16-bit count, starting at zero while all list slots start at 0xFFFF.
            /// </summary>
            public ushort ZoneNum;//zone数量 2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ushort[] ZoneList;//当前16个zone列表 16*2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ZoneInfo[] zoneInfo;//16个zone信息
            public ZoneData()
            {
                ZoneNum = 0;//zone数量 2
                ZoneList = new ushort[16];//当前16个zone列表 16*2
                for (int i = 0; i < ZoneList.Length; i++)
                {
                    ZoneList[i] = 0xFFFF;
                }
                zoneInfo = new ZoneInfo[16];
                for (int i = 0; i < zoneInfo.Length; i++)
                {
                    zoneInfo[i] = new ZoneInfo();
                }
            }
        }
        /// <summary>
        /// The largest section: 2 + 1024 × 2 + 1024 × 40 = 43010 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ChannelData
        {
            public ushort ChNum;//当前显示信道数量 2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
            public ushort[] ChList;//当前信道列表 1024*2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
            public ChannelInfo[] channelInfo;//1024个信道信息

            /// <summary>
            /// Builds 1024 ChannelInfo values, each with its own 14-byte alias array, so this
            /// constructor alone allocates over a thousand small arrays.
            /// </summary>
            public ChannelData()
            {
                ChNum = 0;
                ChList = new ushort[1024];
                for (int i = 0; i < ChList.Length; i++)
                {
                    ChList[i] = 0xFFFF;
                }
                channelInfo = new ChannelInfo[1024];
                for (int i = 0; i < channelInfo.Length; i++)
                {
                    channelInfo[i] = new ChannelInfo();
                }


            }
        };
        /// <summary>
        /// Three entries: 2 + 6 + 120 = 128 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VFOChannelData
        {
            public ushort ChNum;//当前显示信道数量 2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public ushort[] ChList;//当前信道列表 3*2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public ChannelInfo[] channelInfo;//3个信道信息，vfo A B C
            public VFOChannelData()
            {
                ChNum = 0;
                ChList = new ushort[3];
                for (int i = 0; i < ChList.Length; i++)
                {
                    ChList[i] = 0xFFFF;
                }
                channelInfo = new ChannelInfo[3];
                for (int i = 0; i < channelInfo.Length; i++)
                {
                    channelInfo[i] = new ChannelInfo();
                }
            }
        };
        /// <summary>
        /// 2 + 32 + 16 × 224 = 3618 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ScanData
        {
            public ushort ScanNum;//保留 当前扫描列表2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ushort[] ScanList;//当前16个扫描方案列表2*16
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ScanInfo[] scanInfo;//保留相关信息
            public ScanData()
            {
                ScanNum = 0;
                ScanList = new ushort[16];
                for (int i = 0; i < ScanList.Length; i++)
                {
                    ScanList[i] = 0xFFFF;
                }
                scanInfo = new ScanInfo[16];
                for (int i = 0; i < scanInfo.Length; i++)
                {
                    scanInfo[i] = new ScanInfo();
                }
            }
        };
        /// <summary>
        /// 2 + 6 + 3 × 20 = 68 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VFOScanData
        {
            public ushort VFOScanNum;//保留2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public ushort[] VFOScanList;//保留2*3
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public VFOScanInfo[] vfoScanInfo;//保留相关信息
            public VFOScanData()
            {
                VFOScanNum = 0;
                VFOScanList = new ushort[3];
                for (int i = 0; i < VFOScanList.Length; i++)
                {
                    VFOScanList[i] = 0xFFFF;
                }
                vfoScanInfo = new VFOScanInfo[3];
                for (int i = 0; i < vfoScanInfo.Length; i++)
                {
                    vfoScanInfo[i] = new VFOScanInfo();
                }
            }
        }
        /// <summary>
        /// 2 + 16 + 8 × 30 = 258 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AlarmData
        {
            public ushort AlarmNum;//保留相关信息2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public ushort[] AlarmList;//保留相关信息2*8
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public AlarmInfo[] alarmInfo;
            public AlarmData()
            {
                AlarmNum = 0;
                AlarmList = new ushort[8];
                for (int i = 0; i < AlarmList.Length; i++)
                {
                    AlarmList[i] = 0xFFFF;
                }
                alarmInfo = new AlarmInfo[8];
                for (int i = 0; i < alarmInfo.Length; i++)
                {
                    alarmInfo[i] = new AlarmInfo();
                }
            }
        };
        /// <summary>
        /// 2 + 128 + 64 × 22 = 1538 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FMData
        {
            public ushort FMNum;//保留相关信息2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ushort[] FMList;//64个FM方案列表2*64
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public FMInfo[] fmInfo;
            public FMData()
            {
                FMNum = 0;
                FMList = new ushort[64];
                for (int i = 0; i < FMList.Length; i++)
                {
                    FMList[i] = 0xFFFF;
                }
                fmInfo = new FMInfo[64];
                for (int i = 0; i < fmInfo.Length; i++)
                {
                    fmInfo[i] = new FMInfo();
                }
            }
        };
        /// <summary>
        /// 2 + 8 + 72 + 4 × 190 = 842 bytes. Unlike the other sections, a shared DTMFComm block
        /// sits between the list and the entries.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTMFData
        {
            public ushort DTMFNum;//保留相关信息2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public ushort[] DTMFList;//保留相关信息2*4
            public DTMFComm dtmfComm;//保留相关信息
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public DTMFConfig[] DTMFInfo;
            public DTMFData()
            {
                DTMFNum = 0;
                DTMFList = new ushort[4];
                for (int i = 0; i < DTMFList.Length; i++)
                {
                    DTMFList[i] = 0xFFFF;
                }
                dtmfComm = new DTMFComm();
                DTMFInfo = new DTMFConfig[4];
                for (int i = 0; i < DTMFInfo.Length; i++)
                {
                    DTMFInfo[i] = new DTMFConfig();
                }
            }
        };
        /// <summary>
        /// 2 + 24 + 12 × 22 = 290 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NOAAData
        {
            public ushort NOAANum;//保留相关信息2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public ushort[] NOAAList;//保留相关信息2*12
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public NOAAInfo[] noaaInfo;
            public NOAAData()
            {
                NOAANum = 0;
                NOAAList = new ushort[12];
                for (int i = 0; i < NOAAList.Length; i++)
                {
                    NOAAList[i] = 0xFFFF;
                }
                noaaInfo = new NOAAInfo[12];
                for (int i = 0; i < noaaInfo.Length; i++)
                {
                    noaaInfo[i] = new NOAAInfo();
                }
            }
        }
        /// <summary>
        /// 662 bytes: AprsPara (274), four SmartBeaconing (32), eight APRSChInfo (64), eight
        /// APRSChFreq (40), 60 reserved bytes and three 64-byte texts.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AprsData  //System
        {

            public AprsPara aprsPara;                     //保留相关信息
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public SmartBeaconing[] smartBeaconing;               //保留相关信息
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public APRSChInfo[] chData;                     //8个对照信道的信息
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public APRSChFreq[] chFreqData;                 //8个常用频点
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
            public byte[] reserved1;                  //消除结构体对齐长度，获取Passcode、WX->Temp、WX->Rain1H消除结构体对齐带来的影响。
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] beaconStatusText;            //存储Runtime状态。
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] beaconMessageText;           //存储Runtime状态
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] beaconCommentText;           //存储Runtime状态##ANA Ready##
            public AprsData()
            {
                // Builds the nested parameters and every array element, so the smart-beaconing
                // defaults and the 1-valued APRSChInfo fields are in place.
                aprsPara = new AprsPara();                     //保留相关信息
                smartBeaconing = new SmartBeaconing[4];
                for (int i = 0; i < 4; i++)
                {
                    smartBeaconing[i] = new SmartBeaconing();
                }

                chData = new APRSChInfo[8];                     //8个对照信道的信息
                for (int i = 0; i <= 7; i++)
                {
                    chData[i] = new APRSChInfo();
                }

                chFreqData = new APRSChFreq[8];                 //8个常用频点
                for (int i = 0; i <= 7; i++)
                {
                    chFreqData[i] = new APRSChFreq();
                }

                reserved1 = new byte[60];                  //消除结构体对齐长度，获取Passcode、WX->Temp、WX->Rain1H消除结构体对齐带来的影响。

                beaconStatusText = new byte[64];             //存储Runtime状态。
                beaconMessageText = new byte[64];            //存储Runtime状态
                beaconCommentText = new byte[64];            //存储Runtime状态##ANA Ready##

                // Only the status and message texts are filled with 0xFF. The bound 64 matches
                // both array lengths.
                for (int i = 0; i < 64; i++)
                {
                    beaconStatusText[i] = 0xFF;
                    beaconMessageText[i] = 0xFF;
                }

            }
        };
        /// <summary>
        /// Count, 30-slot list and 30 log entries of 185 bytes. ProgramData does not embed this
        /// struct; it keeps its log region as a raw byte array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AprsLogConfigData
        {
            public UInt16 LogNum;//保留相关信息2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public UInt16[] LogList;//保留相关信息2*30
            public AprsLogConfig[] aprsLogConfigs;
            public AprsLogConfigData()
            {
                LogNum = 0;
                LogList = new ushort[30];
                for (int i = 0; i < LogList.Length; i++)
                {
                    LogList[i] = 0xFFFF;
                }
                aprsLogConfigs = new AprsLogConfig[30];
                for (int i = 0; i < aprsLogConfigs.Length; i++)
                {
                    aprsLogConfigs[i] = new AprsLogConfig();
                }
            }
        }
        /// <summary>
        /// 76 bytes: GPSSetting (6), 60 text bytes and 10 reserved bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct GPSSettingData
        {
            public GPSSetting GPSSetting;  //保留相关信息
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
            public byte[]  RelyText;  //6*10 Relay text
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] Reserved;//保留相关信息
            public GPSSettingData()
            {
                GPSSetting = new GPSSetting();  //保留相关信息
                RelyText = new byte[60];  //6*10 Relay text
                Reserved = new byte[10];//保留相关信息
            }
        }
        /// <summary>
        /// 2 + 60 + 30 × 8 = 302 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RadioAliasData
        {
            public ushort RadioAliasNum;//本机别名数量2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public ushort[] RadioAliasList;//本机别名列表2*30
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public RadioAliasInfo[] RadioAliasItems;//保留相关信息8*30
            public RadioAliasData()
            {
                RadioAliasNum = 0;
                RadioAliasList = new ushort[30];
                for (int i = 0; i < RadioAliasList.Length; i++)
                {
                    RadioAliasList[i] = 0xFFFF;
                }
                RadioAliasItems = new RadioAliasInfo[30];
                for (int i = 0; i < RadioAliasItems.Length; i++)
                {
                    RadioAliasItems[i] = new RadioAliasInfo();
                }
            }
        }
        /// <summary>
        /// The top-level image, laid out in field order. Every member has a fixed size, so a
        /// field's byte offset is the sum of all sizes before it. For example, settingData starts
        /// at 14 + 68 + 10 = 92, zoneData at 92 + 152 = 244, and chData at 244 + 2338 = 2582.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ProgramData
        {
            //数据头部锚点信息
            public RadioHead radioHead;
            public RadioInfo radioInfo;
            public RadioVer radioVer;
            //数据头部锚点信息

            public SettingData settingData;//all setting data!
            public ZoneData zoneData;//zone data
            /// <summary>
            /// A 43010-byte block starting at offset 2582, so a change to ChannelInfo moves every
            /// later section by 1024 times that change.
            /// </summary>
            public ChannelData chData;// channel data
            public VFOChannelData vfoCHData;//vfo channel data
            public ScanData scanData;// scan list
            public VFOScanData vfoScanData;// vfo scan data
            public AlarmData alarmData;// alarm data
            public FMData fMData;//FM data
            public DTMFData dTMFData;//DTMF data
            public NOAAData nOAAData;//NOAA data
            public AprsData aprsData;
            /// <summary>
            /// An opaque block whose SizeConst alone decides where every later field starts.
            /// Changing it shifts gpsSettingData, GPSLog, radioAliasData, Reserved_1,
            /// outFactoryData and the final Reserved.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18702)]
            public byte[] aprsLogConfigData;//Aprs - log configure data 保留Aprs log configure信息
            public GPSSettingData gpsSettingData;//GPS Configure data
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10202)]
            public byte[] GPSLog;//GPS Log GPS数据
            public RadioAliasData radioAliasData;//本机别名列表
            /// <summary>
            /// Another fixed opaque block. Its length sits directly between radioAliasData and
            /// outFactoryData, so it sets where outFactoryData begins.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 43704)]
            public byte[] Reserved_1;//预留
            /// <summary>
            /// Placed after all working sections and opaque blocks, so its offset depends on every
            /// size above it.
            /// </summary>
            public OutFactoryData outFactoryData;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public byte[] Reserved;//预留
            /// <summary>
            /// Builds the whole tree. The opaque blocks are allocated zero-filled at lengths
            /// matching their SizeConst values.
            /// </summary>
            public ProgramData()
            {
                radioHead = new RadioHead();
                radioInfo = new RadioInfo();
                radioVer = new RadioVer();
                //数据头部锚点信息

                settingData = new SettingData();
                zoneData = new ZoneData();//zone data
                chData = new ChannelData();// channel data
                vfoCHData = new VFOChannelData();//vfo channel data
                scanData = new ScanData();// scan list
                vfoScanData = new VFOScanData();// vfo scan data
                alarmData = new AlarmData();// alarm data
                fMData = new FMData();//FM data
                dTMFData = new DTMFData();//DTMF data
                nOAAData = new NOAAData();//NOAA data
                aprsData = new AprsData();
                aprsLogConfigData = new byte[18702];//Aprs - log configure data 保留Aprs log configure信息
                gpsSettingData = new GPSSettingData();
                GPSLog = new byte[10202];//GPS Log GPS数据
                radioAliasData = new RadioAliasData();//本机别名列表
                Reserved_1 = new byte[43704];//预留
                outFactoryData = new OutFactoryData();
                Reserved = new byte[100];//预留
            }
        }

        /// <summary>
        /// 6 bytes: two flag bytes, a UInt16 channel and two timing bytes. It declares no
        /// constructor and has no arrays, so new GPSSetting() and default(GPSSetting) are identical
        /// and all-zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct GPSSetting
        {
            public byte GPSSettingFlag; //0GPS/北斗GPS   1为中国北斗        
            public byte GPSMode; // 0为GPS定位 1为Aprs定位        
            public UInt16 SpecifyCh;        
            public byte TxDelayTime;       
            public byte AutoTxInterval;
        }
    }
}
