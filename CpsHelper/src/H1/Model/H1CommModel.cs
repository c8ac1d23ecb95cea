using System.Runtime.InteropServices;

namespace CpsHelper.Spec.H1.Model
{
    /// <summary>
    /// Constants of the old H1 protocol ("0223" frames), the base of H1ReadAndWriteModel. Each
    /// block has its file address (&lt;Block&gt;FileAddrNum), its record length (&lt;Block&gt;Len) or
    /// whole length (&lt;Block&gt;Count) and the offset of its data in a reply (&lt;Block&gt;OffsetIndex).
    /// Addresses and lengths are taken from the old image, H1DataModel.ProgramData, so a block read
    /// to its FileAddrNum lands on the field that ByteArrayToStruct&lt;ProgramData&gt; reads; the reply
    /// offset is the 0x0e the other blocks of H1ReadAndWriteModel use.
    /// </summary>
    public class H1CommModel
    {
        /// <summary>
        /// Returns the byte offset of the named field in the marshalled ProgramData. The name must
        /// match a field exactly. Otherwise Marshal.OffsetOf throws ArgumentException while these
        /// static fields initialise, and the class fails to load.
        /// </summary>
        private static int At(string field) => (int)Marshal.OffsetOf<H1DataModel.ProgramData>(field);
        /// <summary>
        /// This is the marshalled size, which follows the struct's layout attributes rather than
        /// its managed layout.
        /// </summary>
        private static int Size<T>() => Marshal.SizeOf<T>();

        /// <summary>
        /// Old frames are headStr + command + length + data + endStr, e.g. "0223" "e7f4" "0007" "03".
        /// </summary>
        public static string headStr = "0223";
        public static string endStr = "03";
        /// <summary>
        /// New frames start with "RDTP", 01 and seven zero bytes (GetNewWriteHeadByte) in hex.
        /// </summary>
        public static string NewheadStr = "524454500100000000000000";

        /// <summary>
        /// Every OffsetIndex below shares this value, so changing it moves the data of every block
        /// in a reply.
        /// </summary>
        private const int Offset = 0x0e;

        public static int RadioTypeCount = 1;
        public static int RadioTypeLen = Size<H1DataModel.ModelInfomation>();
        public static int RadioTypeOffsetIndex = Offset;
        public static int RadioTypeFileAddrNum = At("ModeInfo");

        public static int TotalNumCount = Size<H1DataModel.StGroupNumberInfo>();
        public static int TotalNumOffset = Offset;
        /// <summary>
        /// The reply head is checked on 4 hex digits ("0223").
        /// </summary>
        public static int TotalNumPrefixLength = 4;
        /// <summary>
        /// One checksum byte follows the data.
        /// </summary>
        public static int TotalNumCheckSumLen = 1;
        public static int TotalNumOffsetIndex = Offset;
        public static int TotalNumFileAddrNum = At("GroupNumberInfo");

        /// <summary>
        /// ChannelList is a fixed 1280 bytes, not a size taken from a struct.
        /// </summary>
        public static int ChannelListCount = 1280;
        public static int ChannelListLen = 1280;
        public static int ChannelListOffsetIndex = Offset;
        public static int ChannelListFileAddrNum = At("ChanelList");

        /// <summary>
        /// The radio information head of the image (ModeInfo up to GroupNumberInfo) in pages of
        /// FactoryConfigLen; page FactoryConfigPageCount is the shorter FactoryConfigLastLen.
        /// </summary>
        public static int FactoryConfigLen = 0x100;
        /// <summary>
        /// For example, GroupNumberInfo at 0x3A0 gives 3 full pages and a last page of 0xA0 bytes.
        /// A head that is an exact multiple of 0x100 gives a last length of 0.
        /// </summary>
        public static int FactoryConfigPageCount = At("GroupNumberInfo") / FactoryConfigLen;
        public static int FactoryConfigLastLen = At("GroupNumberInfo") % FactoryConfigLen;
        public static bool FactoryConfigIsNeedmultiply = true;
        public static int FactoryConfigCopyToAll = 0;
        public static int FactoryConfigOffsetIndex = Offset;
        public static int FactoryConfigFileAddrNum = At("ModeInfo");

        public static int Sys2ToneLen = Size<H1DataModel.StTwoToneSystem>();
        public static int Sys2ToneOffsetIndex = Offset;
        public static int Sys2ToneFileAddrNum = At("TwoToneSystem");
        public static int Contact2ToneLen = Size<H1DataModel.StTwoToneContact>();
        public static int Contact2ToneOffsetIndex = Offset;
        public static int Contact2ToneFileAddrNum = At("TwoToneContact");
        public static int Feature2ToneLen = Size<H1DataModel.StToneFeature>();
        public static int Feature2ToneOffsetIndex = Offset;
        public static int Feature2ToneFileAddrNum = At("ToneFeature");
        public static int Feature2ToneAliasLen = Size<H1DataModel.StAlias>();
        public static int Feature2ToneAliasOffsetIndex = Offset;
        public static int Feature2ToneAliasFileAddrNum = At("ToneFeatureAlias");

        /// <summary>
        /// The 5-tone blocks, UserDefinedFreq up to AlertToneAlias, in pages of Sys5ToneLen.
        /// </summary>
        public static int Sys5ToneLen = 0x100;
        /// <summary>
        /// This rounds up, so a part page counts as a whole one. A span of 0x201 bytes gives (0x201
        /// + 0xFF) / 0x100 = 3 pages, which cover 0x300 bytes from UserDefinedFreq.
        /// </summary>
        public static int Sys5TonePageCount = (At("AlertToneAlias") - At("UserDefinedFreq") + Sys5ToneLen - 1) / Sys5ToneLen;
        public static int Sys5ToneOffsetIndex = Offset;
        public static int Sys5ToneFileAddrNum = At("UserDefinedFreq");
        public static int ToneAliasLen = Size<H1DataModel.StAlias>();
        public static int ToneAliasOffsetIndex = Offset;
        public static int ToneAliasFileAddrNum = At("AlertToneAlias");
        public static int ToneInfoLen = Size<H1DataModel.StAlertToneInfo>();
        public static int ToneInfoOffsetIndex = Offset;
        public static int ToneInfoFileAddrNum = At("AlertToneInfo");

        public static int SysMDC1200Len = Size<H1DataModel.StMDC1200System>();
        public static int SysMDC1200OffsetIndex = Offset;
        public static int SysMDC1200FileAddrNum = At("MDC1200System");
        public static int ContactMDC1200Len = Size<H1DataModel.StAlias>();
        public static int ContactMDC1200OffsetIndex = Offset;
        public static int ContactMDC1200FileAddrNum = At("Mdc1200ContactAlias");
        public static int CallInfoMDC1200Len = Size<H1DataModel.StMdc1200Contact>();
        public static int CallInfoMDC1200OffsetIndex = Offset;
        public static int CallInfoMDC1200FileAddrNum = At("Mdc1200Contact");

        public static int SysDTMFLen = Size<H1DataModel.StDtmfSystem>();
        public static int SysDTMFOffsetIndex = Offset;
        public static int SysDTMFFileAddrNum = At("DtmfSystem");
        public static int ContactDTMFLen = Size<H1DataModel.StDtmfContact>();
        public static int ContactDTMFOffsetIndex = Offset;
        public static int ContactDTMFFileAddrNum = At("DtmfContact");
        public static int AnalogBookLen = Size<H1DataModel.StAnalogBook>();
        public static int AnalogBookOffsetIndex = Offset;
        public static int AnalogBookFileAddrNum = At("AnalogBook");

        public static int CommonSetCount = Size<H1DataModel.StCommonSet>();
        public static int CommonSetOffsetIndex = Offset;
        public static int CommonSetFileAddrNum = At("RadioInfo");
        public static int OneTouchCallCount = 18;
        /// <summary>
        /// There are 18 menu entries. The length must stay OneTouchCallCount times the entry size.
        /// </summary>
        public static int OneTouchCallLen = 18 * Size<H1DataModel.StOneTouchCallMenu>();
        public static int OneTouchCallOffsetIndex = Offset;
        public static int OneTouchCallFileAddrNum = At("OneTouchCallMenu");
        /// <summary>
        /// 100 four-byte frequencies make 400 bytes.
        /// </summary>
        public static int FMChannelCount = 100 * sizeof(uint);
        public static int FMChannelOffsetIndex = Offset;
        public static int FMChannelFileAddrNum = At("FmChFrequency");
        public static int QuickTextLen = Size<H1DataModel.StQuickText>();
        public static int QuickTextOffsetIndex = Offset;
        public static int QuickTextFileAddrNum = At("QuickText");
        public static int WorkerOrderLen = Size<H1DataModel.StWorkOrder>();
        public static int WorkerOrderOffsetIndex = Offset;
        public static int WorkerOrderFileAddrNum = At("WorkOrder");
        /// <summary>
        /// The other common settings (StCommSetOther), which hold the FM settings.
        /// </summary>
        public static int FMConfigCount = Size<H1DataModel.StCommSetOther>();
        public static int FMConfigOffsetIndex = Offset;
        public static int FMConfigFileAddrNum = At("CommSetOther");
        public static int DMRBasicCount = Size<H1DataModel.StBasicDMR>();
        public static int DMRBasicOffsetIndex = Offset;
        public static int DMRBasicFileAddrNum = At("BasicDMR");
        public static int LoneWorkManDownCount = Size<H1DataModel.StEmergencyInfo>();
        public static int LoneWorkManDownOffsetIndex = Offset;
        public static int LoneWorkManDownFileAddrNum = At("EmergencyInfo");

        public static int AnaEmgSysLen = Size<H1DataModel.EmergInfo_t>();
        public static int AnaEmgSysOffsetIndex = Offset;
        public static int AnaEmgSysFileAddrNum = At("AnalogEmergency");
        public static int DigEmgSysLen = Size<H1DataModel.StDigitEmergency>();
        public static int DigEmgSysFileAddrNum = At("DigitEmergency");
        public static int RadioIdLen = Size<H1DataModel.StRadioID>();
        public static int RadioIdFileAddrNum = At("RadioID");
        public static int RoamListLen = Size<H1DataModel.StRoam>();
        public static int RoamListFileAddrNum = At("RoamInfo");
        public static int RxGroupListLen = Size<H1DataModel.StRxGroupList>();
        public static int RxGroupListFileAddrNum = At("RxGroupList");
        public static int ScanListLen = Size<H1DataModel.StSCAN>();
        public static int ScanListFileAddrNum = At("ScanList");
        public static int EncryptLen = Size<H1DataModel.StEncrypt>();
        public static int EncryptFileAddrNum = At("Encrypt");

        public static int ChannelInfoLen = Size<H1DataModel.StChanel>();
        public static int ChannelInfoOffsetIndex = Offset;
        public static int ChannelInfoFileAddrNum = At("ChanelInfo");
        public static int ZoneListLen = Size<H1DataModel.StZone>();
        public static int ZoneListFileAddrNum = At("Zone");
        /// <summary>
        /// Each VFO block is a single channel record.
        /// </summary>
        public static int BandAVFOCount = Size<H1DataModel.StChanel>();
        public static int BandAVFOOffsetIndex = Offset;
        public static int BandAVFOFileAddrNum = At("BandVFO_A_ChInfo");
        public static int BandBVFOCount = Size<H1DataModel.StChanel>();
        public static int BandBVFOOffsetIndex = Offset;
        public static int BandBVFOFileAddrNum = At("BandVFO_B_ChInfo");
        /// <summary>
        /// 64 bytes leave room for 512 one-bit menu flags.
        /// </summary>
        public static int MenuConvertCount = 64;
        public static int MenuConvertOffsetIndex = Offset;
        public static int MenuConvertFileAddrNum = At("CovertFlag");
        /// <summary>
        /// 128 four-byte entries make 512 bytes.
        /// </summary>
        public static int FavoriteContactCount = 128 * sizeof(uint);
        public static int FavoriteContactOffsetIndex = Offset;
        public static int FavoriteContactFileAddrNum = At("FavoriteContactList");
        /// <summary>
        /// 256 four-byte entries make 1024 bytes.
        /// </summary>
        public static int AutoRptFreqLen = 256 * sizeof(uint);
        public static int AutoRptFreqFileAddrNum = At("AutoRptFreq");
        public static int AprsInfoFileAddrNum = At("AprsPara");
    }
}
