/*
 * Holds the program's shared state as public static fields that any part of the program can read
 * or change: constants, file and save flags, serial-link progress counters and buffers, debug
 * parameter values, per-kind name and data lists, the channel and contact arrays, and two
 * five-tone default tables. Nothing here locks or checks access, so every caller sees the last
 * value written by any other caller. Field initializers run first in the order they appear. The
 * static constructor then fills channel slots 0 through 999. All of this completes before the
 * first use of any member.
 */
using static CpsHelper.Spec.H1.Model.H1DataModel;
using System.Collections.Generic;

namespace CpsHelper.Spec.H1.Model
{
    /// <summary>
    /// Static class with no instance state, so it cannot be created or passed around; every member
    /// is reached as H1_Data_Global.Name.
    /// </summary>
    public static class H1_Data_Global
    {
        #region 全局常量
        /// <summary>
        /// These are const fields, so their values are copied into calling code when it is
        /// compiled. Changing one means rebuilding every assembly that reads it.
        /// </summary>
        public const int ContactOneLength = 112;
        /// <summary>
        /// Both limits are uint, so comparing them with int values such as List.Count promotes both
        /// sides to long in C#. The comparison stays correct, but a cast is needed before using
        /// them as int sizes.
        /// </summary>
        public const uint ContactLngth = 10000;
        public const uint ContactBookLngth = 500000;
        #endregion



        #region 文件相关

        /// <summary>
        /// 默认打开频率文件全名（带路径）
        /// </summary>
        public static string FreFileName = "";

        /// <summary>
        /// 默认打开频率文件路径
        /// </summary>
        public static string FreFilePath = "";

        /// <summary>
        /// Both flags start false, and nothing in this class sets them. Whatever code saves or
        /// sends data has to set and clear them.
        /// </summary>
        public static bool IsSave = false;
        public static bool IsSend = false;
        #endregion

        #region Global_Constant
        /// <summary>
        /// Unassigned static numeric fields start at 0 and bools at false. VersionType, ComPort and
        /// LanguageSelect therefore read 0 until some caller stores a value.
        /// </summary>
        public static short VersionType;//电台版本号
        public static bool IsFirstRun;
        /// <summary>
        /// 第一次进入写通讯录
        /// </summary>
        public static bool IsBookContactRun = false;
        public static bool IsOtherDataRun = false;
        /// <summary>
        /// The port is kept both as a number and as a name. Nothing here keeps the two in step, so
        /// code that changes one should update the other.
        /// </summary>
        public static short ComPort;//电台的串口号
        public static string CommPortName; // 串口名称
        public static short LanguageSelect;//界面语言
        /// <summary>
        /// These are bool fields although their comments speak of 1 and 0. True stands for the 1
        /// case and false for the 0 case. Only IsCityMode is set explicitly; the others start false
        /// by default.
        /// </summary>
        public static bool IsCityMode = false;//写城市模式，1：启动缩写，0：非缩写模式，
        public static bool IsCallSignMode;//写呼号模式，1：启动呼号写，0：非呼号，
        public static bool IsStateProvMode;//写省份模式，1：启动省份缩写，0：非缩写模式
        public static bool IsCountryMode;//写国家模式，1：启动国家缩写，0：非缩写模式,
        public static bool IsRemarksMode;//写备注模式，1：启动备注缩写，0：非缩写模式
        public static string Readstr_Language;//界面语言选择

        /// <summary>
        /// Keeping the earlier selection next to LanguageSelect lets a caller compare the two after
        /// a change of language.
        /// </summary>
        public static short OldLanguageSelect;
        public static string CurModelType;// 电台型号
        public static string CurFrequence;// 电台频段
        /// <summary>
        /// The current working range starts at 0.0 for both bounds until assigned. Compare it with
        /// ALL_MIN_FRE and ALL_MAX_FRE, which are fixed at 100 and 550.
        /// </summary>
        public static double CurMinFre;//电台工作频段
        public static double CurMaxFre;

        public const short ALL_MIN_FRE = 100;//全局最小频率
        public const short ALL_MAX_FRE = 550;//全局最大频率
        /// <summary>
        /// CurChannel is a short and separate from the int CurrChannelNum declared further down.
        /// Writing one does not update the other.
        /// </summary>
        public static short CurChannel;//当前通道
        public static bool IsGetFactory = false;// 是否工厂模式
        #endregion

        #region Global_Variable

        #region 5音相关

        /// <summary>
        /// 5音是否被修改
        /// </summary>
        public static bool Is5ToneLoader = false;

        /// <summary>
        /// Companion flags to Is5ToneLoader. All start false and are only changed by outside code.
        /// </summary>
        public static bool Is5ToneEncode = false;

        public static bool Is5ToneSysPara = false;

        /// <summary>
        /// 编码表内容修改标记
        /// </summary>
        public static bool Encode5ToneListEditFlag = false;

        /// <summary>
        /// 编码表内容修改行
        /// </summary>
        public static int Encode5ToneListEditRow;

        /// <summary>
        /// 编码信息个数
        /// </summary>
        public static int Encode5ToneInfoNum = 0;

        /// <summary>
        /// 解码信息个数，值占8位
        /// </summary>
        public static int Decode5ToneInfoNum = 0;

        /// <summary>
        /// Two extra five-tone flags, both false at start.
        /// </summary>
        public static bool NumericUpDownCtrlFocused = false;
        public static bool LoaderEncode5ToneMsg = false;
        #endregion


        #region Debug数据变量
        /// <summary>
        /// Most debug values are paired with a Buff field of the same name. DebugBandBuff and
        /// DebugParaBuff are strings and start null, while the ChType, ChWidth and SignalTone
        /// buffers are bytes and start at 0.
        /// </summary>
        public static byte DebugBand = 0;
        public static string DebugBandBuff;
        public static byte DebugPara = 0;
        public static string DebugParaBuff;
        public static byte DebugChType = 0;
        public static byte DebugChTypeBuff = 0;

        public static byte DebugChWidth = 0;
        public static byte DebugChWidthBuff = 0;
        public static byte DebugSignalTone = 0;
        public static byte DebugSignalToneBuff = 0;
        public static byte DebugFreqDot = 0;
        /// <summary>
        /// These two start at 0x22 and 0x80, unlike the neighbouring debug bytes, which start at 0
        /// or are left unassigned.
        /// </summary>
        public static byte DebugFreqCmd = 0x22;
        public static byte DebugParaType = 0x80;
        public static byte DebugTuneItem;
        public static byte DebugTuneFreqDot;
        public static int DebugTuneDiv;
        public static byte DebugPttStatus = 0;
        public static byte DebugRxStatus = 0;
        public static byte DebugItemCmd = 0; //Debug参数项具体命令、
        #region bit的解析
        /// <summary>
        /// Parsed parts of a debug item. Bounds are kept in DebugMinData and DebugMaxData, and
        /// DEBUG_RxTxFlag holds 1 for Tx and 0 for Rx.
        /// </summary>
        public static byte DEBUG_NUM = 0;     //Debug参数项具体命令解析
        public static int DEBUG_DATA = 0;     
        public static int DebugMaxData = 0;    //Debug参数项下值的最大值
        public static int DebugMinData = 0;    //Debug参数项下值的最小值
        public static byte DEBUG_RxTxFlag = 0;     //标记Tx还是Rx：1-Tx, 0-Rx
        /// <summary>
        /// Fixed at five entries, so valid indices are 0 through 4. Index 5 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static  ushort[] DebugTune_DATA = new ushort[5];    //保存发射5个值
        #endregion
        /// <summary>
        /// There is one reset flag for each of the Band, Para, SignalTone, ChType and ChWidth debug
        /// values, and all start false.
        /// </summary>
        public static bool DebugBandReset = false;
        public static bool DebugParaReset = false;
        public static bool DebugSignalToneReset = false;
        public static bool DebugChTypeReset = false;
        public static bool DebugChWidthReset = false;
        #endregion

        #region 读写数据有关变量
        /// <summary>
        /// Each 2048-byte buffer is allocated once and shared. Its contents stay in place between
        /// operations unless a caller clears or overwrites them, so a short read can leave old
        /// bytes past its end.
        /// </summary>
        public static byte[] ReadDataBuff = new byte[2048];
        public static byte[] SendDataBuff = new byte[2048];
        /// <summary>
        /// Built with argument 1 when the type is initialized. ModeInfo, of the same type, stays
        /// null until assigned.
        /// </summary>
        public static ModelInfomation TestTypeInfo = new ModelInfomation(1);

        /// <summary>
        /// 控件编号列
        /// </summary>
        public static short EditCol;

        /// <summary>
        /// 控件编号行
        /// </summary>
        public static short EditRow;

        #region 界面相关
        /// <summary>
        /// An int channel number, independent of the short CurChannel above.
        /// </summary>
        public static int CurrChannelNum = 0;// 当前通道号

        /// <summary>
        /// A second, separate range of 76 to 108, kept as const doubles beside the version string
        /// constant.
        /// </summary>
        public const double MinRadioFre = 76;
        public const double MaxRadioFre = 108;
        public const string CurRadioVersion = "V100";  // 当前收音机版本
        #endregion
        /// <summary>
        /// Values reported by the radio, each 0 until written.
        /// </summary>
        public static ushort BatteryData;
        public static uint QberData;
        public static byte SignalCarry;

        #region 界面中所有信息显示与否标志
        /// <summary>
        /// The page fields all start at 0 and the load flags start false. Callers use the flags to
        /// tell a first load from a repeat.
        /// </summary>
        public static bool IsSecondEnter;
        public static bool NotWantEnterOnce;
        public static bool LoadFrmCHInfoEditOK;
        public static bool LoadfrmCommChInfoOK;
        public static int ToneListLoadPage;
        public static int ScanListLoadPage;
        public static int RoamListLoadPage;
        public static int RxGroupListLoadPage;
        public static int AnalogSysListLoadPage;
        public static int DigitalSysListLoadPage;
        public static int TwoTonePersonalityLoadPage;
        public static int TwoToneSysLoadPage;
        public static int MDC1200SysLoadPage;
        public static int DTMFSysLoadPage;
        public static int ZoneListLoadPage;
        #endregion

        #region 通讯相关
        /// <summary>
        /// Shared state of the current read or write exchange. CurCommMode is 0 for writing and 1
        /// for reading, and the matching step field tracks progress. These stay as last set, so a
        /// new exchange has to reset them itself.
        /// </summary>
        public static short CurLinkTimes;
        public static short CurCommMode;    //--0：写数据， 1：读取数据
        public static short CurRComStep;    //读数据，通信进行的位置
        public static short CurWComStep;    //写数据，通信进行的位置
        /// <summary>
        /// Two fixed transfer buffers of 4864 and 5632 bytes, both allocated once when the type is
        /// initialized.
        /// </summary>
        public static byte[] CurCommData = new byte[4864];
        public static byte[] CurCommData2 = new byte[5632];
        /// <summary>
        /// A count of bytes to move, with CommDataPercent as a short for the progress display.
        /// </summary>
        public static int WantToWOrRDataCount; //希望读取的字节数
        public static short CommDataPercent;//通信进度条的赋值
        public static int CurRequestDataLen; //现在需要发送的数据包的长度
        public static int CurAddrIndex; //现在需要发送的地址在g_AddrTable中的下标
        public static int CurSpecialAddrIndex;//现在需要发送的特殊地址在g_SpecialAddrTable中的下标
        public static string RadioModelType; // 电台连接时所读出的电台类型
        public static string RadioVersion; // 电台连接时所读出的电台版本信息
        public static short RadioFrequence; // 电台连接时所读出的电台频段信息
        /// <summary>
        /// Multi-address writing is driven by three fields. CurIsMulWrite turns it on,
        /// CurMulWriteCount gives the size of the group and CurMulWriteNum tracks the current
        /// position in it.
        /// </summary>
        public static bool CurIsMulWrite;  //根据不同机型，这个标志是用来控制一次包发送多个连续地址的数据(如0x080 0x081)采用程序循环一次发送的方式
        public static bool CurIsMulFisrtLink; //多地址发送的第一包建立通讯
        public static short CurMulWriteCount;  //一组需要发送地址的总数
        public static short CurMulWriteNum; //当前发送多包的地址编号

        #endregion

        #endregion

        #region 发送和接收延时设置
        /// <summary>
        /// Retry and timing counters start at 0. CurReNeedTimes stays null until assigned, unlike
        /// the arrays created above.
        /// </summary>
        public static bool WaittingNextStart = false;
        public static int WaittingFailTimes;
        public static int WaittingSucTimes;
        public static bool IsMeUnload = false;
        public static short[] CurReNeedTimes;
        #endregion

        #region 表格控件
        /// <summary>
        /// 表格控件控件编号，0表示表格未选中状态，1表示是表格中的某列，2表示是表格中的某行
        /// </summary>
        public static int SelNodeType = 0;
        /// <summary>
        /// 所选择表格控件控件编号
        /// </summary>
        public static int SelNodeNum = 0;

        /// <summary>
        /// 所选择行列的关键名称
        /// </summary>
        public static string SelNodeString;
        #endregion
        /// <summary>
        /// These byte tables are mutable static arrays. Writing to an element changes the table for
        /// every user. Each of these first two is 5 bytes long and begins with 0x02 and ends with
        /// 0x03.
        /// </summary>
        public static byte[] UartYack_Table = new byte[] { 0x02, 0x41, 0x43, 0x4B, 0x03 };
        public static byte[] UartNack_Table = new byte[] { 0x02, 0x4E, 0x41, 0x4B, 0x03 };
        /// <summary>
        /// Six bytes, again starting with 0x02 and ending with 0x03.
        /// </summary>
        public static byte[] DebugFreqYack_Table = new byte[] { 0x02, 0x41, 0x61, 0x4D, 0x61, 0x03 };
        /// <summary>
        /// UartLink_Table, GetFirmware_Table, the two password tables, EraseCmd_Table,
        /// ChangeBaudRate_Table, ProgramEnd_Table and StartupFlash_Table all begin with 0x02, 0x23,
        /// 0xEB and end with 0x0D. EraseFinish_Table follows neither pattern.
        /// </summary>
        public static byte[] UartLink_Table = new byte[] { 0x02, 0x23, 0xEB, 0xF0, 0x52, 0x45, 0x57, 0x52, 0x49, 0x54, 0x45, 0x0D };
        public static byte[] GetFirmware_Table = new byte[] { 0x02, 0x23, 0xEB, 0xF0, 0x50, 0x0D };
        public static byte[] HavePassword_Table = new byte[] { 0x02, 0x23, 0xEB, 0x07, 0x0D };
        public static byte[] NotPassword_Table = new byte[] { 0x02, 0x23, 0xEB, 0x03, 0x0D };
        public static byte[] EraseCmd_Table = new byte[] { 0x02, 0x23, 0xEB, 0xF0, 0x45, 0x52, 0x41, 0x53, 0x45, 0x0D };
        public static byte[] EraseFinish_Table = new byte[] { 0x45, 0x72, 0x61, 0x73, 0x65, 0x4F, 0x4B };
        public static byte[] ChangeBaudRate_Table = new byte[] { 0x02, 0x23, 0xEB, 0xF0, 0x53, 0x4B, 0x49, 0x50, 0x0D };
        public static byte[] ProgramEnd_Table = new byte[] { 0x02, 0x23, 0xEB, 0xF0, 0x45, 0x59, 0x0D };
        public static byte[] StartupFlash_Table = new byte[] { 0x02, 0x23, 0xEB, 0xF0, 0x46, 0x4C, 0x41, 0x53, 0x48, 0x0D };
        /// <summary>
        /// Nine length values, one per entry. Callers index it by position.
        /// </summary>
        public static byte[] UartLength_Table = new byte[] { 0x05, 0x05, 0x15, 0x15, 0x15, 0x08, 0x19, 0x05, 0x05 };

        /// <summary>
        /// Twelve bytes counting down by one from 0xFB to 0xF0.
        /// </summary>
        public static byte[] CLONECMD_Table = new byte[] { 0xFB, 0xFA, 0xF9, 0xF8, 0xF7, 0xF6, 0xF5, 0xF4, 0xF3, 0xF2, 0xF1, 0xF0 }; //进入读频命令
        /// <summary>
        /// The seven bytes here are the same as bytes 4 through 10 of UartLink_Table.
        /// </summary>
        public static byte[] REWRITE_Table = new byte[] { 0x52, 0x45, 0x57, 0x52, 0x49, 0x54, 0x45 }; //进入写频命令
        /// <summary>
        /// Nine bytes, with the last four set to 0xFF.
        /// </summary>
        public static byte[] Version_Table = new byte[] { 0x56, 0x30, 0x31, 0x30, 0x30, 0xFF, 0xFF, 0xFF, 0xFF }; // 版本信息

        #endregion

        #region 升级与切换语言变量
        /// <summary>
        /// Unlike TestTypeInfo, ModeInfo is not created here and reads null until some caller
        /// assigns it.
        /// </summary>
        public static ModelInfomation ModeInfo;
        public static uint FirmwareBaudRate;
        public static string FirmwareCommPortName;

        /// <summary>
        /// 是否打开升级镜像文件
        /// </summary>
        public static bool IsOpenFileFlag = false;

        /// <summary>
        /// 是否正在联机升级
        /// </summary>
        public static bool IsDownLoadFlag = false;

        /// <summary>
        /// 加密串
        /// </summary>
        public static string EncryptKey = "PLACEHOLDER_KEY_0123456789ABCDEF";

        /// <summary>
        /// OpenFileNum starts at 0, and the port and width fields start at their defaults.
        /// </summary>
        public static uint OpenFileNum = 0;  //打开的升级镜像文件大小
        public static string ComPortStr;
        public static short ComPortNum;
        public static int AddrWidth;
        public static int McuPageNum;
        /// <summary>
        /// Null until assigned, unlike the lists below, which are created at initialization. Code
        /// must create it before calling Add.
        /// </summary>
        public static List<DataStructure> HexDataList; //保存hex文件中的源数据
        /// <summary>
        /// Eight bytes, allocated once and filled by outside code.
        /// </summary>
        public static byte[] FirmWareVersion = new byte[8]; //镜像文件，除去加密串后的源码部分

        #endregion

        #region 数据显示相关变量

        #region 窗口相关

        /// <summary>
        /// 新建时是否要关闭数据显示的窗口
        /// </summary>
        public static bool IsNewCloseAllWindows =false;
        /// <summary>
        /// 是否新建文件
        /// </summary>
        public static bool IsNewFile = false;
        #endregion

        #region 复制相关变量
        /// <summary>
        /// 是否复制方案
        /// </summary>
        public static bool IsHaveCopy = false;
        /// <summary>
        /// 复制节点类型
        /// </summary>
        public static byte HaveCopyType = 0;
        #endregion


        #region 数据列表
        /// <summary>
        /// Most kinds of data have a name list next to a data list. Nothing here ties their counts
        /// or order together, so code that adds, removes or reorders entries must change both lists
        /// in the same way.
        /// </summary>
        public static List<string> ToneNameList = new List<string>();
        public static List<StAlertToneInfo> ToneDataList = new List<StAlertToneInfo>();
        public static List<StAlias> ToneAliasList = new List<StAlias>(); //TONE通道
        public static List<string> ZoneNameList = new List<string>();
        public static List<StZone> ZoneDataList = new List<StZone>(); //Zone通道
        public static List<string> RxGroupNameList = new List<string>();
        public static List<StRxGroupList> RxGroupDataList = new List<StRxGroupList>();//具体Sys下的RxGroup下面每一个group的具体数据
        public static List<string> DtmfSysNameList = new List<string>();
        public static List<StDtmfSystem> DtmfSysDataList = new List<StDtmfSystem>();//Dtmf具体
        public static List<string> DtmfContactNameList = new List<string>();
        public static List<StDtmfContact> DtmfContactDataList = new List<StDtmfContact>();//DtmfContact下面具体Contact数据
        public static List<string> Sys2ToneNameList = new List<string>();
        public static List<string> Contact2ToneNameList = new List<string>();
        public static List<StTwoToneContact> Contact2ToneDataList = new List<StTwoToneContact>();
        public static List<StTwoToneSystem> Sys2ToneDataList = new List<StTwoToneSystem>();//2Tone具体
        public static List<string> Sys5ToneNameList = new List<string>();
        public static List<StParameter5Tone> Sys5ToneDataList = new List<StParameter5Tone>();//5Tone具体
        public static List<string> PersonalityNameList = new List<string>();
        public static List<StToneFeature> PersonalityDataList = new List<StToneFeature>();
        public static List<StAlias> PersonalityAliasList = new List<StAlias>();//Personality具体
        public static List<string> TDC1200NameList = new List<string>();           //MDC1200数据
        public static List<StMDC1200System> TDC1200DataList = new List<StMDC1200System>();
        public static List<string> ScanNameList = new List<string>();
        public static List<StSCAN> ScanDataList = new List<StSCAN>();        //Scan数据
        public static List<string> RoamNameList = new List<string>();
        public static List<StRoam> RoamDataList = new List<StRoam>();       //Roam数据
        public static List<string> AnaEmergencyNameList = new List<string>();
        public static List<EmergInfo_t> AnaEmergencyDataList = new List<EmergInfo_t>();
        public static List<string> DigEmergencyNameList = new List<string>();
        public static List<StDigitEmergency> DigEmergencyDataList = new List<StDigitEmergency>();
        public static List<string> ChannelNameList = new List<string>();           //模拟通道数据
        /// <summary>
        /// Number lists sit beside some name lists, such as channels, DMR contacts and book
        /// contacts. They follow the same rule of being updated together with their partners.
        /// </summary>
        public static List<int> ChannelNumList = new List<int>();
        public static List<string> DmrContaceNameList = new List<string>();
        public static List<StContactDMR> DmrContaceDataList = new List<StContactDMR>();
        /// <summary>
        /// The File and non-File contact lists are separate objects. Loading a file fills one
        /// without touching the other.
        /// </summary>
        public static List<StContactDMR> FileDmrContaceDataList = new List<StContactDMR>();  //数字通讯录
        public static List<int> DmrContaceNumList = new List<int>();
        /// <summary>
        /// Call IDs are split into all, group and private lists, with a separate set of three for
        /// the large contact book.
        /// </summary>
        public static List<uint> AllCallList = new List<uint>();
        public static List<uint> GroupCallList = new List<uint>();
        public static List<uint> PrivateCallList = new List<uint>();
        public static List<string> BookContaceNameList = new List<string>();
        public static List<StContactDMR> BookContaceDataList = new List<StContactDMR>();
        public static List<StContactDMR> FileBookContaceDataList = new List<StContactDMR>();  //超大通讯录
        public static List<int> BookContaceNumList = new List<int>();
        public static List<uint> BookAllCallList = new List<uint>();
        public static List<uint> BookGroupCallList = new List<uint>();
        public static List<uint> BookPrivateCallList = new List<uint>();
        public static List<string> RadioIdNameList = new List<string>();
        public static List<uint> RadioIdCodeList = new List<uint>();
        public static List<StRadioID> RadioIdDataList = new List<StRadioID>();     //RadioID数据
        public static List<string> AnalogBookNameList = new List<string>();
        public static List<StAnalogBook> AnalogBookDataList = new List<StAnalogBook>();
        /// <summary>
        /// Holds byte arrays, so each entry is a reference. Changing an array after adding it also
        /// changes the stored entry.
        /// </summary>
        public static List<byte[]> AnalogBookCodeList = new List<byte[]>();  //模拟通讯录
        public static List<uint> AutoRptFreqList = new List<uint>();         //转发叫回频率
        public static List<string> EncryptNameList = new List<string>();
        public static List<ushort> EncryptIDList = new List<ushort>();
        public static List<StEncrypt> EncryptDataList = new List<StEncrypt>();     //默认加密资料
        /// <summary>
        /// The lists are created once. If a caller assigns a new list to a field instead of calling
        /// Clear, any code still holding the old reference keeps seeing the old contents.
        /// </summary>
        public static List<string> QuickTextList = new List<string>();


        #endregion

        #region 数据结构

        #region 通道数据
        /// <summary>
        /// 100 * 10 + 2 gives 1002 slots. The MarshalAs attribute states the same size for interop.
        /// The static constructor fills only indices 0 to 999, so slots 1000 and 1001 keep their
        /// default value.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 100 * 10 + 2)]
        public static StChanel[] ArrayChanels = new StChanel[100 * 10 + 2];//存储通道数据,通道的数值最大为1000，数组的大小为1002
        #endregion

        /// <summary>
        /// 5000 slots, none filled when the type is initialized, so every entry holds its default
        /// until assigned.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5000)]
        public static StContactDMR[] DmrContaceArray = new StContactDMR[5000]; //通讯机的数据  最大为5000条
        #endregion

        #endregion


        /// <summary>
        /// A 16 by 16 table. The first index picks a row and the second a column, so [2, 0] is
        /// 22000 and [10, 0] is 9798. Some cells are 0, for example [2, 11] through [2, 13], and
        /// code reading the table gets 0 there.
        /// </summary>
        public static uint[,] FiveToneDefaultFreqTable =
        {
            {24000, 10600, 11600, 12700, 14000, 15300, 16700, 18300, 20000, 22000, 28000, 8100, 9700, 8850, 26000, 6800},
            {24000, 10600, 11600, 12700, 14000, 15300, 16700, 18300, 20000, 22000, 8850,  8100, 7400, 6800, 9700,  26000},
            {22000, 9700,  10600, 11600, 12700, 14000, 15300, 16700, 18300, 20000, 8850,	0,    0,    0,    24000, 0}, 
            {24000, 10600, 11600, 12700, 14000, 15300, 16700, 18300, 20000, 22000, 9700,  8100, 28000, 8850, 26000, 6800},
            {22000, 9700,  10600, 11600, 12700, 14000, 15300, 16700, 18300, 20000, 8250,  7400, 26000, 8850, 24000, 6800},
            {22000, 9700,  10600, 11600, 12700, 14000, 15300, 16700, 18300, 20000, 8250,  8860, 26000, 8560, 24000, 0},
            {19810, 11240, 11970, 12750, 13580, 14460, 15400, 16400, 17470, 18600, 24000, 9300, 22470, 9910, 21100, 10550},
            {19810, 11240, 11970, 12750, 13580, 14460, 15400, 16400, 17470, 18600, 24000, 9300, 22470, 9910, 21100, 10550},
            {19810, 11240, 11970, 12750, 13580, 14460, 15400, 16400, 17470, 18600, 10500, 9300, 24000, 9910, 21100, 0},
            {19810, 11240, 11970, 12750, 13580, 14460, 15400, 16400, 17470, 18600, 10550, 9300, 24000, 9910, 21100, 22470},
            {9798,  9031,  8325,  7674,  7074,	6520,  6010,  5540,  5107,  4708,  0,     0,    0,     0,    10629, 0},
            {16330, 6310,  6970,  7700,  8520,  9410,  10400, 12090, 13360, 14770, 19950, 5710, 22050, 24370, 18050, 26940},
            {6000,  7410,  8820,  10230, 11640, 13050, 14460, 15870, 17280, 18690, 21510, 24330, 20100, 22920, 4590,  10910},
            {6375,  7875,  9375,  10875, 12375,	13875, 15375, 16875, 18375, 19875, 0,     0,    0,     0,    4875,  0},
            {4000,  6970,  7700,  8520,  9410,  12090, 13350, 14770, 16330, 18000, 19000, 20000,21000, 22000, 23000, 0},
            {24000, 10600, 11600, 12700, 14000,	15300, 16700, 18300, 20000, 22000, 28000, 8100, 9700,  8850, 26000, 9300},
        };
        /// <summary>
        /// Sixteen rows like the table above, so one row index can address both tables. Each row
        /// has three columns. Column 0 varies with values of 40, 70, 10 and 3, while columns 1 and
        /// 2 are 10 and 14 in every row.
        /// </summary>
        public static uint[,] FiveToneDefaultMsgTable =
        {
            {40, 10, 14},
            {40, 10, 14},
            {40, 10, 14},
            {40, 10, 14},
            {40, 10, 14},
            {40, 10, 14},
            {70, 10, 14},
            {40, 10, 14},
            {70, 10, 14},
            {10, 10, 14},
            {70, 10, 14},
            {40, 10, 14},
            {3, 10, 14},
            {10, 10, 14},
            {40, 10, 14},
            {40, 10, 14},
        };

        #region 通讯相关变量
        /// <summary>
        /// 当前程序数据
        /// </summary>
        public static ProgramData CurrSetInfo = new ProgramData();

        /// <summary>
        /// 打开文件时的程序数据
        /// </summary>
        public static ProgramData FileSetInfo = new ProgramData();

        /// <summary>
        /// Built with argument 1 at initialization, the same way TestTypeInfo is.
        /// </summary>
        public static Struct_DebugPara DebugData = new Struct_DebugPara(1);
        #endregion

        /// <summary>
        /// Null until assigned, so code that merges read data into it has to allocate it first.
        /// </summary>
        public static byte[] ByteReadBuff; // 在读到的数据合并成一个大的数组

        /// <summary>
        /// Because this static constructor is declared explicitly, C# runs it exactly once, just
        /// before any static member is first used. All field initializers above have already run,
        /// so ArrayChanels already exists here.
        /// </summary>
        static H1_Data_Global()
        {
            // The upper bound of 999 with <= covers 1000 entries, indices 0 through 999 of the
            // 1002-slot array.
            for (int i = 0; i <= 999; i++)
            {
                // Each slot is set by its own call to the StChanel constructor with argument 1.
                ArrayChanels[i] = new StChanel(1);
            }
        }
    }
}
