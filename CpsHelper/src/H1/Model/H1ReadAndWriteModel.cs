/*
 * Keeps, for each configuration area of the radio, a receive buffer and the count or record
 * length, reply offset index and flash base address copied from H1CommModel, and builds the hex
 * command strings that read and write those areas. The older command set comes from the two
 * private GetReadStr overloads and from H1WriteUtil. A read there places a data-type byte and
 * big-endian page number and length between headStr and endStr. A write passes the payload, a
 * base-plus-index address, the data type and the record length on to H1WriteUtil. The newer set
 * starts with NewheadStr, or in byte form with the bytes from GetNewWriteHeadByte, carries the
 * data type, page index and page count, and ends with a CRC16 over everything before it and FF.
 * The *NewPageLen methods multiply fixed record sizes by the counts in NewTotalNumInfo, so that
 * record must be filled before those lengths mean anything.
 */
using System.Collections.Generic;
using System.Linq;
using ZentaRo.Utils;
using CpsHelper.Spec.H1.Util;

namespace CpsHelper.Spec.H1.Model
{
    public class H1ReadAndWriteModel: H1CommModel
    {
        /// <summary>
        /// Settable record of group counts in the older protocol layout.
        /// </summary>
        public H1DataModel.StGroupNumberInfo TotalNumInfo { get; set; }

        /// <summary>
        /// Counts for the newer protocol. Every *NewPageLen method reads a field of it at call
        /// time, so reassigning it changes all later lengths. The *NewPageLen fields and properties
        /// near the end do not read it.
        /// </summary>
        public H1NewDataModel.StGroupNumberInfo NewTotalNumInfo { get; set; }

        /// <summary>
        /// Protocol selector kept with the two count records; the builders here produce both
        /// command families whatever its value.
        /// </summary>
        public bool IsNewProtocol { get; set; }

        // 接收型号回复命令
        public byte[] ReadRadioTypeBuffer;

        /// <summary>
        /// Text tag for the radio type, fixed when the instance is created.
        /// </summary>
        public string RadioTypeTab = "PD-688UV";
        /// <summary>
        /// Built once, when the instance is created, from headStr, a fixed command body and endStr;
        /// later changes to those values do not reach this string.
        /// </summary>
        public string ReadRadioTypeStr = H1CommModel.headStr + "e1fa0007" + H1CommModel.endStr;
        /// <summary>
        /// Count, length, offset index and file address for the radio type reply, copied as plain
        /// ints at construction, like the other size fields below.
        /// </summary>
        public int ReadRadioTypeCount = H1CommModel.RadioTypeCount;
        public int ReadRadioTypeLen = H1CommModel.RadioTypeLen;
        public int ReadRadioTypeOffsetIndex = H1CommModel.RadioTypeOffsetIndex;
        public int ReadRadioTypeFileAddrNum = H1CommModel.RadioTypeFileAddrNum;

        // 读区数量包
        public byte[] ReadTotalNumBuffer;

        /// <summary>
        /// Unlike the other fixed command strings, this one is a property with a setter, so a
        /// caller can swap in a different request; it starts with the same headStr/endStr framing.
        /// </summary>
        public string ReadTotalNumStr { get; set; } = H1CommModel.headStr + "e5f6000852" + H1CommModel.endStr;

        public int ReadTotalNumCount = H1CommModel.TotalNumCount;
        public int ReadTotalNumOffset = H1CommModel.TotalNumOffset;
        /// <summary>
        /// Nullable, so a caller can clear it to null; it starts with the H1CommModel value.
        /// </summary>
        public int? ReadTotalNumPrefixLength = H1CommModel.TotalNumPrefixLength; // 固件协议包头只需要判断固定位数，16进制字符串为4位
        public int ReadTotalNumCheckSumLen = H1CommModel.TotalNumCheckSumLen;
        public int ReadTotalNumOffsetIndex = H1CommModel.TotalNumOffsetIndex;
        public int ReadTotalNumFileAddrNum = H1CommModel.TotalNumFileAddrNum;

        // 接收频道列表, 协议只能设置高度读取，
        public byte[] ReadChannelListBuffer;

        /// <summary>
        /// The channel data type is cast to int and formatted with x2, giving at least two
        /// lowercase hex digits (10 becomes "0a"). Unlike the GetReadStr requests, this one carries
        /// no page number or length field after the type.
        /// </summary>
        public string ReadChannelListStr = H1CommModel.headStr + "e6f5000952" +
                                           ((int)H1DataModel.StParaTypeDownloadFirst
                                               .StParaDownloadFirst_Channel).ToString("x2") + H1CommModel.endStr;

        /// <summary>
        /// Count, length, offset index and base address for the channel list reply, copied from
        /// H1CommModel.
        /// </summary>
        public int ReadChannelListCount = H1CommModel.ChannelListCount;
        public int ReadChannelListLen = H1CommModel.ChannelListLen;
        public int ReadChannelListOffsetIndex = H1CommModel.ChannelListOffsetIndex;
        public int ReadChannelListFileAddrNum = H1CommModel.ChannelListFileAddrNum;
        /// <summary>
        /// Starts from the same constant as ReadChannelListCount, but it is a separate field, so
        /// changing one leaves the other as it was.
        /// </summary>
        public int WriteChannelListCount = H1CommModel.ChannelListCount;

        // 接收基础参数  F55F、F5F5修改
        public List<byte[]> ReadFactoryConfigBuffer;
        /// <summary>
        /// Page count for the factory area. WriteFactoryConfigStr compares its page number with
        /// H1CommModel.FactoryConfigPageCount, not with this field, to pick the last page length.
        /// </summary>
        public int ReadFactoryConfigPageCount = H1CommModel.FactoryConfigPageCount;
        public bool ReadFactoryConfigIsNeedmultiply = H1CommModel.FactoryConfigIsNeedmultiply;

        /// <summary>
        /// Full page length and last page length for the factory area, copied from H1CommModel.
        /// </summary>
        public int ReadFactoryConfigLen = H1CommModel.FactoryConfigLen;
        public int ReadFactoryConfigLastLen = H1CommModel.FactoryConfigLastLen;
        /// <summary>
        /// Extra amount that WriteFactoryConfigStr adds to the flash address but not to the offset
        /// argument it sends.
        /// </summary>
        public int ReadFactoryConfigCopyToAll = H1CommModel.FactoryConfigCopyToAll;
        public int ReadFactoryConfigOffsetIndex = H1CommModel.FactoryConfigOffsetIndex;
        public int ReadFactoryConfigFileAddrNum = H1CommModel.FactoryConfigFileAddrNum;
        /// <summary>
        /// Write page count, kept separately from the read one though both start from
        /// FactoryConfigPageCount.
        /// </summary>
        public int WriteFactoryConfigPageCount = H1CommModel.FactoryConfigPageCount;

        // 接收2音参数  量产协议需使用TLV组包格式通讯
        public List<byte[]> ReadSys2ToneBuffer;
        /// <summary>
        /// Each 2-tone area below pairs a record length with an offset index and base address; the
        /// matching Write*Str steps through flash by that length for each record number.
        /// </summary>
        public int ReadSys2ToneLen = H1CommModel.Sys2ToneLen;

        public int ReadSys2ToneOffsetIndex = H1CommModel.Sys2ToneOffsetIndex;
        public int ReadSys2ToneFileAddrNum = H1CommModel.Sys2ToneFileAddrNum;

        public List<byte[]> ReadContact2ToneBuffer;
        public int ReadContact2ToneLen = H1CommModel.Contact2ToneLen;

        public int ReadContact2ToneOffsetIndex = H1CommModel.Contact2ToneOffsetIndex;
        public int ReadContact2ToneFileAddrNum = H1CommModel.Contact2ToneFileAddrNum;

        public List<byte[]> ReadFeature2ToneBuffer;
        public int ReadFeature2ToneLen = H1CommModel.Feature2ToneLen;

        public int ReadFeature2ToneOffsetIndex = H1CommModel.Feature2ToneOffsetIndex;
        public int ReadFeature2ToneFileAddrNum = H1CommModel.Feature2ToneFileAddrNum;

        public List<byte[]> ReadFeature2ToneAliasBuffer;
        public int ReadFeature2ToneAliasLen = H1CommModel.Feature2ToneAliasLen;

        public int ReadFeature2ToneAliasOffsetIndex = H1CommModel.Feature2ToneAliasOffsetIndex;
        public int ReadFeature2ToneAliasFileAddrNum = H1CommModel.Feature2ToneAliasFileAddrNum;

        public List<byte[]> ReadSys5ToneBuffer;
        public int ReadSys5TonePageCount = H1CommModel.Sys5TonePageCount;
        /// <summary>
        /// Set to true here rather than copied from H1CommModel, as is
        /// ReadAutoRptFreqIsNeedmultiply further down.
        /// </summary>
        public bool ReadSys5ToneIsNeedmultiply = true;
        public int ReadSys5ToneLen = H1CommModel.Sys5ToneLen;

        public int ReadSys5ToneOffsetIndex = H1CommModel.Sys5ToneOffsetIndex;
        /// <summary>
        /// Literal base address 0x1000 (4096); WriteSys5ToneStr builds its address from
        /// H1CommModel.Sys5ToneFileAddrNum.
        /// </summary>
        public int ReadSys5ToneFileAddrNum = 0x1000;
        /// <summary>
        /// Write page count for the 5-tone area, a separate field with the same starting value as
        /// the read count.
        /// </summary>
        public int WriteSys5TonePageCount = H1CommModel.Sys5TonePageCount;

        public List<byte[]> ReadToneAliasBuffer;
        public int ReadToneAliasLen = H1CommModel.ToneAliasLen;

        public int ReadToneAliasOffsetIndex = H1CommModel.ToneAliasOffsetIndex;
        public int ReadToneAliasFileAddrNum = H1CommModel.ToneAliasFileAddrNum;

        public List<byte[]> ReadToneInfoBuffer;
        public int ReadToneInfoLen = H1CommModel.ToneInfoLen;

        public int ReadToneInfoOffsetIndex = H1CommModel.ToneInfoOffsetIndex;
        public int ReadToneInfoFileAddrNum = H1CommModel.ToneInfoFileAddrNum;

        public List<byte[]> ReadSysMDC1200Buffer;
        public int ReadSysMDC1200Len = H1CommModel.SysMDC1200Len;

        public int ReadSysMDC1200OffsetIndex = H1CommModel.SysMDC1200OffsetIndex;
        public int ReadSysMDC1200FileAddrNum = H1CommModel.SysMDC1200FileAddrNum;

        public List<byte[]> ReadContactMDC1200Buffer;
        public int ReadContactMDC1200Len = H1CommModel.ContactMDC1200Len;

        public int ReadContactMDC1200OffsetIndex = H1CommModel.ContactMDC1200OffsetIndex;
        public int ReadContactMDC1200FileAddrNum = H1CommModel.ContactMDC1200FileAddrNum;

        public List<byte[]> ReadCallInfoMDC1200Buffer;
        public int ReadCallInfoMDC1200Len = H1CommModel.CallInfoMDC1200Len;

        public int ReadCallInfoMDC1200OffsetIndex = H1CommModel.CallInfoMDC1200OffsetIndex;
        public int ReadCallInfoMDC1200FileAddrNum = H1CommModel.CallInfoMDC1200FileAddrNum;

        public List<byte[]> ReadSysDTMFBuffer;
        public int ReadSysDTMFLen = H1CommModel.SysDTMFLen;

        public int ReadSysDTMFOffsetIndex = H1CommModel.SysDTMFOffsetIndex;
        public int ReadSysDTMFFileAddrNum = H1CommModel.SysDTMFFileAddrNum;

        public List<byte[]> ReadContactDTMFBuffer;
        public int ReadContactDTMFLen = H1CommModel.ContactDTMFLen;

        public int ReadContactDTMFOffsetIndex = H1CommModel.ContactDTMFOffsetIndex;
        public int ReadContactDTMFFileAddrNum = H1CommModel.ContactDTMFFileAddrNum;

        public List<byte[]> ReadAnalogBookBuffer;
        public int ReadAnalogBookLen = H1CommModel.AnalogBookLen;

        public int ReadAnalogBookOffsetIndex = H1CommModel.AnalogBookOffsetIndex;
        public int ReadAnalogBookFileAddrNum = H1CommModel.AnalogBookFileAddrNum;

        public byte[] ReadCommonSetBuffer;

        /// <summary>
        /// Unpaged area: a single buffer with a total count, read and written as one block by
        /// ReadCommonSetStr and WriteCommonSetStr.
        /// </summary>
        public int ReadCommonSetCount = H1CommModel.CommonSetCount;
        public int ReadCommonSetOffsetIndex = H1CommModel.CommonSetOffsetIndex;
        public int ReadCommonSetFileAddrNum = H1CommModel.CommonSetFileAddrNum;

        public byte[] ReadOneTouchCallBuffer;

        public int ReadOneTouchCallCount = H1CommModel.OneTouchCallCount;
        /// <summary>
        /// One-touch call keeps both a count and a length; the write builder sends the length, not
        /// the count.
        /// </summary>
        public int ReadOneTouchCallLen = H1CommModel.OneTouchCallLen;
        public int ReadOneTouchCallOffsetIndex = H1CommModel.OneTouchCallOffsetIndex;
        public int ReadOneTouchCallFileAddrNum = H1CommModel.OneTouchCallFileAddrNum;

        public byte[] ReadFMChannelBuffer;

        /// <summary>
        /// FM channel block size, which WriteFMChannelStr also takes from H1CommModel as its
        /// length.
        /// </summary>
        public int ReadFMChannelCount = H1CommModel.FMChannelCount;
        public int ReadFMChannelOffsetIndex = H1CommModel.FMChannelOffsetIndex;
        public int ReadFMChannelFileAddrNum = H1CommModel.FMChannelFileAddrNum;

        public List<byte[]> ReadQuickTextBuffer;

        public int ReadQuickTextLen = H1CommModel.QuickTextLen;
        public int ReadQuickTextOffsetIndex = H1CommModel.QuickTextOffsetIndex;
        public int ReadQuickTextFileAddrNum = H1CommModel.QuickTextFileAddrNum;

        public byte[] ReadWorkerOrderBuffer;

        public int ReadWorkerOrderLen = H1CommModel.WorkerOrderLen;
        public int ReadWorkerOrderOffsetIndex = H1CommModel.WorkerOrderOffsetIndex;
        public int ReadWorkerOrderFileAddrNum = H1CommModel.WorkerOrderFileAddrNum;

        public byte[] ReadFMConfigBuffer;

        public int ReadFMConfigCount = H1CommModel.FMConfigCount;
        public int ReadFMConfigOffsetIndex = H1CommModel.FMConfigOffsetIndex;
        public int ReadFMConfigFileAddrNum = H1CommModel.FMConfigFileAddrNum;

        public byte[] ReadDMRBasicBuffer;

        /// <summary>
        /// Size of the DMR basic block, read and written whole.
        /// </summary>
        public int ReadDMRBasicCount = H1CommModel.DMRBasicCount;
        public int ReadDMRBasicOffsetIndex = H1CommModel.DMRBasicOffsetIndex;
        public int ReadDMRBasicFileAddrNum = H1CommModel.DMRBasicFileAddrNum;

        public byte[] ReadLoneWorkManDownBuffer;

        public int ReadLoneWorkManDownCount = H1CommModel.LoneWorkManDownCount;
        public int ReadLoneWorkManDownOffsetIndex = H1CommModel.LoneWorkManDownOffsetIndex;
        public int ReadLoneWorkManDownFileAddrNum = H1CommModel.LoneWorkManDownFileAddrNum;

        public List<byte[]> ReadAnaEmgSysBuffer;

        public int ReadAnaEmgSysLen = H1CommModel.AnaEmgSysLen;
        public int ReadAnaEmgSysOffsetIndex = H1CommModel.AnaEmgSysOffsetIndex;
        public int ReadAnaEmgSysFileAddrNum = H1CommModel.AnaEmgSysFileAddrNum;

        public List<byte[]> ReadDigEmgSysBuffer;

        public int ReadDigEmgSysLen = H1CommModel.DigEmgSysLen;
        /// <summary>
        /// Literal offset 0x0e (14), shared by the radio ID, roam, RX group, scan, encrypt, zone,
        /// auto repeat, DMR contact and book contact areas below; the areas above copy their
        /// offsets from H1CommModel instead.
        /// </summary>
        public int ReadDigEmgSysOffsetIndex = 0x0e;
        public int ReadDigEmgSysFileAddrNum = H1CommModel.DigEmgSysFileAddrNum;

        public List<byte[]> ReadRadioIdBuffer;

        public int ReadRadioIdLen = H1CommModel.RadioIdLen;
        public int ReadRadioIdOffsetIndex = 0x0e;
        public int ReadRadioIdFileAddrNum = H1CommModel.RadioIdFileAddrNum;

        public List<byte[]> ReadRoamListBuffer;

        public int ReadRoamListLen = H1CommModel.RoamListLen;
        public int ReadRoamListOffsetIndex = 0x0e;
        public int ReadRoamListFileAddrNum = H1CommModel.RoamListFileAddrNum;

        public List<byte[]> ReadRxGroupListBuffer;

        public int ReadRxGroupListLen = H1CommModel.RxGroupListLen;
        public int ReadRxGroupListOffsetIndex = 0x0e;
        public int ReadRxGroupListFileAddrNum = H1CommModel.RxGroupListFileAddrNum;

        public List<byte[]> ReadScanListBuffer;

        public int ReadScanListLen = H1CommModel.ScanListLen;
        public int ReadScanListOffsetIndex = 0x0e;
        public int ReadScanListFileAddrNum = H1CommModel.ScanListFileAddrNum;

        public List<byte[]> ReadEncryptBuffer;

        public int ReadEncryptLen = H1CommModel.EncryptLen;
        public int ReadEncryptOffsetIndex = 0x0e;
        public int ReadEncryptFileAddrNum = H1CommModel.EncryptFileAddrNum;

        public List<byte[]> ReadChannelInfoBuffer;
        public byte ReadChannelInfoTmpByte;
        /// <summary>
        /// 0x04E1 is 1249. The read and write page counts and the J values are separate fields with
        /// equal starting values, so changing one side leaves the other unchanged.
        /// </summary>
        public int ReadChannelInfoPageCount = 0x04E1;
        public int ReadChannelInfoPageCountJ = 7;

        public int ReadChannelInfoLen = H1CommModel.ChannelInfoLen;
        public int ReadChannelInfoOffsetIndex = H1CommModel.ChannelInfoOffsetIndex;
        public int ReadChannelInfoFileAddrNum = H1CommModel.ChannelInfoFileAddrNum;
        /// <summary>
        /// Write-side copies of the channel page counts and base address.
        /// </summary>
        public int WriteChannelInfoPageCount = 0x04E1;
        public int WriteChannelInfoPageCountJ = 7;
        public int WriteChannelInfoFileAddrNum = H1CommModel.ChannelInfoFileAddrNum;

        public List<byte[]> ReadZoneListBuffer;

        public int ReadZoneListLen = H1CommModel.ZoneListLen;
        public int ReadZoneListOffsetIndex = 0x0e;
        public int ReadZoneListFileAddrNum = H1CommModel.ZoneListFileAddrNum;

        public byte[] ReadBandAVFOBuffer;

        public int ReadBandAVFOCount = H1CommModel.BandAVFOCount;
        public int ReadBandAVFOOffsetIndex = H1CommModel.BandAVFOOffsetIndex;
        public int ReadBandAVFOFileAddrNum = H1CommModel.BandAVFOFileAddrNum;

        public byte[] ReadBandBVFOBuffer;

        public int ReadBandBVFOCount = H1CommModel.BandBVFOCount;
        public int ReadBandBVFOOffsetIndex = H1CommModel.BandBVFOOffsetIndex;
        public int ReadBandBVFOFileAddrNum = H1CommModel.BandBVFOFileAddrNum;

        public byte[] ReadMenuConvertBuffer;

        public int ReadMenuConvertCount = H1CommModel.MenuConvertCount;
        public int ReadMenuConvertOffsetIndex = H1CommModel.MenuConvertOffsetIndex;
        public int ReadMenuConvertFileAddrNum = H1CommModel.MenuConvertFileAddrNum;

        public byte[] ReadFavoriteContactBuffer;

        public int ReadFavoriteContactCount = H1CommModel.FavoriteContactCount;
        public int ReadFavoriteContactOffsetIndex = H1CommModel.FavoriteContactOffsetIndex;
        public int ReadFavoriteContactFileAddrNum = H1CommModel.FavoriteContactFileAddrNum;

        public List<byte[]> ReadAutoRptFreqBuffer;
        /// <summary>
        /// Auto repeat frequencies start with a page count of 1 for both reading and writing.
        /// </summary>
        public int ReadAutoRptFreqPageCount = 0x01;

        public int ReadAutoRptFreqLen = H1CommModel.AutoRptFreqLen;
        /// <summary>
        /// Literal true, like the 5-tone flag above.
        /// </summary>
        public bool ReadAutoRptFreqIsNeedmultiply = true;
        public int ReadAutoRptFreqOffsetIndex = 0x0E;
        public int ReadAutoRptFreqFileAddrNum = H1CommModel.AutoRptFreqFileAddrNum;
        public int WriteAutoRptFreqPageCount = 0x01;

        public byte[] ReadAprsInfoBuffer;
        /// <summary>
        /// 0x0240 is 576. WriteAprsInfoStr also sends this field as its length, so a change here
        /// alters the write command as well.
        /// </summary>
        public int ReadAprsInfoCount = 0x0240;
        /// <summary>
        /// Offset 0x08 here, where most nearby areas use 0x0e.
        /// </summary>
        public int ReadAprsInfoOffsetIndex = 0x08;

        public int ReadAprsInfoFileAddrNum = H1CommModel.AprsInfoFileAddrNum;

        // 未明定义顺序
        public List<byte[]> ReadDMRContactBuffer;

        /// <summary>
        /// 0x70 is 112, the same length that WriteDMRContactStr and WriteBookContactStr pass as a
        /// literal.
        /// </summary>
        public int ReadDMRContactLen = 0x70;
        public int ReadDMRContactOffsetIndex = 0x0E;
        /// <summary>
        /// No initializer, so it stays 0 unless set; the DMR and book contact writes also pass 0 as
        /// their address.
        /// </summary>
        public int ReadDMRContactFileAddrNum;

        public List<byte[]> ReadBookContactBuffer;

        public int ReadBookContactLen = 0x70;
        public int ReadBookContactOffsetIndex = 0x0E;
        public int ReadBookContactFileAddrNum;

        // Flash下载协议
        public string FlashDown_StartLinkStr = "0223ebf0524557524954450d";
        public int FlashDown_StartLinkLen = 5;
        /// <summary>
        /// Eight bytes, all zero until something stores a version in them.
        /// </summary>
        public byte[] FirmWareVersion = new byte[8];
        public string FlashRadioTypeInfoStr = "0223ebf0500d";
        public int FlashRadioTypeInfoLen = 14;
        public string FlashDownLoad_EarseCommandStr = "0223ebf045524153450d";
        public int FlashDownLoad_EarseCommandLen = 12;
        public string FlashDownLoad_EncryptKey = "<FLASH_ENCRYPT_KEY>";
        /// <summary>
        /// Address width and page number kept for the flash download steps.
        /// </summary>
        public int FlashDownLoad_AddrWidth = 4;
        public int FlashDownLoad_McuPageNum = 2048;
        /// <summary>
        /// Starts as an empty list, so it is non-null until a caller assigns null.
        /// </summary>
        public List<DataStructure> HexDataList { get; set; } = new List<DataStructure>();
        public int FlashDownLoad_WriteDataFrameLen = 1;

        public string FlashDownLoad_ProgramEndStr = "0223ebf045590d";
        public int FlashDownLoad_ProgramEndLen = 1;
        public string FlashDownLoad_StartFlashToWorkStr = "0223ebf0464c4153480d";
        public int FlashDownLoad_StartFlashToWorkLen = 2;

        /// <summary>
        /// Delegates to H1WriteUtil with the total-count base address and a literal length of 80,
        /// the same value as TotalNumNewPageLen further down.
        /// </summary>
        public string WriteTotalNumStr(byte[] writeData)
        {
            return H1WriteUtil.WriteTotalNumInfo(writeData, H1CommModel.TotalNumFileAddrNum,
                80);
        }

        /// <summary>
        /// Whole-area write: WriteDataByDataType gets the fixed base address, the channel data type
        /// and ChannelListLen cast to ushort, with no page number.
        /// </summary>
        public string WriteChannelListStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.ChannelListFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_Channel,
                (ushort)H1CommModel.ChannelListLen);
        }

        /// <summary>
        /// Paged read through the three-argument GetReadStr: num goes out as four big-endian bytes
        /// and len as two.
        /// </summary>
        public string ReadFactoryConfigStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_SysConst_Config, num, len);
        }

        /// <summary>
        /// Address is base + num * FactoryConfigLen + FactoryConfigCopyToAll, while the offset
        /// argument is num * FactoryConfigLen alone. For example, base 0x1000, length 0x40, extra
        /// 0x10 and num 2 give address 0x1090 and offset 0x80. The length is FactoryConfigLastLen
        /// only when num equals FactoryConfigPageCount; any other num, larger ones included, gets
        /// FactoryConfigLen. Because num is uint, the sum is computed in long and then narrowed to
        /// int.
        /// </summary>
        public string WriteFactoryConfigStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.FactoryConfigFileAddrNum + num * H1CommModel.FactoryConfigLen +
                      H1CommModel.FactoryConfigCopyToAll),
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_SysConst_Config,
                (uint)(num * H1CommModel.FactoryConfigLen),
                (ushort)(num == H1CommModel.FactoryConfigPageCount
                    ? H1CommModel.FactoryConfigLastLen
                    : H1CommModel.FactoryConfigLen));
        }

        /// <summary>
        /// Paged read; only the data-type byte differs from the neighbouring paged reads.
        /// </summary>
        public string ReadSys2ToneStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectProp, num, len);
        }

        /// <summary>
        /// Page counts with no initializer, so they start at 0; nothing in this class derives them.
        /// </summary>
        public int ReadSys2TonePageCount { get; set; }
        public int WriteSys2TonePageCount { get; set; }

        /// <summary>
        /// Record-indexed write: the address advances by Sys2ToneLen per record, and the fourth
        /// argument is the record number itself. For example, num 3 with a length of 0x20 gives
        /// base + 0x60 and sends 3. WriteFactoryConfigStr, WriteSys5ToneStr and WriteAutoRptFreqStr
        /// send num times the length in that place instead.
        /// </summary>
        public string WriteSys2ToneStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.Sys2ToneFileAddrNum + num * H1CommModel.Sys2ToneLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectProp, num,
                (ushort)H1CommModel.Sys2ToneLen);
        }

        public string ReadContact2ToneStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectPROP_AddTone, num,
                len);
        }

        public int ReadContact2TonePageCount { get; set; }
        public int WriteContact2TonePageCount { get; set; }

        /// <summary>
        /// Same address rule as WriteSys2ToneStr, stepping by Contact2ToneLen.
        /// </summary>
        public string WriteContact2ToneStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.Contact2ToneFileAddrNum + num * H1CommModel.Contact2ToneLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectPROP_AddTone, num,
                (ushort)H1CommModel.Contact2ToneLen);
        }

        public string ReadFeature2ToneStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectPropDTMFTone, num,
                len);
        }

        public int ReadFeature2TonePageCount { get; set; }
        public int WriteFeature2TonePageCount { get; set; }

        /// <summary>
        /// Record-indexed write stepping by Feature2ToneLen, with num sent as the group argument.
        /// </summary>
        public string WriteFeature2ToneStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.Feature2ToneFileAddrNum + num * H1CommModel.Feature2ToneLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectPropDTMFTone, num,
                (ushort)H1CommModel.Feature2ToneLen);
        }

        public string ReadFeature2ToneAliasStr(uint num, int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectPROPTone_Aliases, num, len);
        }

        public int ReadFeature2ToneAliasPageCount { get; set; }
        public int WriteFeature2ToneAliasPageCount { get; set; }

        /// <summary>
        /// Alias records follow the same base + num * length rule, with Feature2ToneAliasLen as the
        /// stride.
        /// </summary>
        public string WriteFeature2ToneAliasStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.Feature2ToneAliasFileAddrNum + num * H1CommModel.Feature2ToneAliasLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectPROPTone_Aliases, num,
                (ushort)H1CommModel.Feature2ToneAliasLen);
        }

        /// <summary>
        /// Paged read of the 5-tone area. Unlike the 2-tone tables, it has fixed page count fields
        /// above instead of settable PageCount properties.
        /// </summary>
        public string ReadSys5ToneStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_5KitDetectProp_AddTone, num,
                len);
        }

        /// <summary>
        /// Offset-based write: the fourth argument is num * Sys5ToneLen, a byte offset, and the
        /// same product is added to H1CommModel.Sys5ToneFileAddrNum for the address. For example,
        /// num 2 with length 0x30 gives base + 0x60 and offset 0x60.
        /// </summary>
        public string WriteSys5ToneStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.Sys5ToneFileAddrNum + num * H1CommModel.Sys5ToneLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_5KitDetectProp_AddTone,
                (uint)(num * H1CommModel.Sys5ToneLen), (ushort)H1CommModel.Sys5ToneLen);
        }

        public string ReadToneAliasStr(uint num, int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectionTone_Aliases, num, len);
        }

        public int ReadToneAliasPageCount { get; set; }
        public int WriteToneAliasPageCount { get; set; }

        /// <summary>
        /// Tone alias records are written one per num at base + num * ToneAliasLen.
        /// </summary>
        public string WriteToneAliasStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.ToneAliasFileAddrNum + num * H1CommModel.ToneAliasLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectionTone_Aliases, num,
                (ushort)H1CommModel.ToneAliasLen);
        }

        public string ReadToneInfoStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectionTone_message,
                num, len);
        }

        public int ReadToneInfoPageCount { get; set; }
        public int WriteToneInfoPageCount { get; set; }

        /// <summary>
        /// Record-indexed write for tone information, stepping by ToneInfoLen.
        /// </summary>
        public string WriteToneInfoStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.ToneInfoFileAddrNum + num * H1CommModel.ToneInfoLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_2KitDetectionTone_message, num,
                (ushort)H1CommModel.ToneInfoLen);
        }

        public string ReadSysMDC1200Str(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_MDC1200DetProp_MDC1200, num,
                len);
        }

        public int ReadSysMDC1200PageCount { get; set; }
        public int WriteSysMDC1200PageCount { get; set; }

        /// <summary>
        /// MDC1200 system records follow the record-indexed pattern: base + num * SysMDC1200Len as
        /// the address and num itself as the group argument.
        /// </summary>
        public string WriteSysMDC1200Str(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.SysMDC1200FileAddrNum + num * H1CommModel.SysMDC1200Len),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_MDC1200DetProp_MDC1200, num,
                (ushort)H1CommModel.SysMDC1200Len);
        }

        public string ReadContactMDC1200Str(uint num, int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_MDC1200DetProp_MDC1200_AddTone, num, len);
        }

        public int ReadContactMDC1200PageCount { get; set; }
        public int WriteContactMDC1200PageCount { get; set; }

        /// <summary>
        /// Same pattern for MDC1200 contacts, stepping by ContactMDC1200Len.
        /// </summary>
        public string WriteContactMDC1200Str(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.ContactMDC1200FileAddrNum + num * H1CommModel.ContactMDC1200Len),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_MDC1200DetProp_MDC1200_AddTone, num,
                (ushort)H1CommModel.ContactMDC1200Len);
        }

        /// <summary>
        /// Uses an enum member from the StParaDownload_ family rather than StParaDownloadFirst_,
        /// with the same paged framing.
        /// </summary>
        public string ReadCallInfoMDC1200Str(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownload_MDC1200EE_MDC1200Tone, num,
                len);
        }

        public int ReadCallInfoMDC1200PageCount { get; set; }
        public int WriteCallInfoMDC1200PageCount { get; set; }

        public string WriteCallInfoMDC1200Str(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.CallInfoMDC1200FileAddrNum + num * H1CommModel.CallInfoMDC1200Len),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownload_MDC1200EE_MDC1200Tone, num,
                (ushort)H1CommModel.CallInfoMDC1200Len);
        }

        public string ReadSysDTMFStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_DTMFDetectProp_DTMF, num,
                len);
        }

        public int ReadSysDTMFPageCount { get; set; }
        public int WriteSysDTMFPageCount { get; set; }

        /// <summary>
        /// DTMF system records are written at base + num * SysDTMFLen, with num as the group
        /// argument.
        /// </summary>
        public string WriteSysDTMFStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.SysDTMFFileAddrNum + num * H1CommModel.SysDTMFLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_DTMFDetectProp_DTMF, num,
                (ushort)H1CommModel.SysDTMFLen);
        }

        public string ReadContactDTMFStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_DTMFDetProp_DTMF_AddTypes,
                num, len);
        }

        public int ReadContactDTMFPageCount { get; set; }
        public int WriteContactDTMFPageCount { get; set; }

        /// <summary>
        /// DTMF contacts step by ContactDTMFLen per record number.
        /// </summary>
        public string WriteContactDTMFStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.ContactDTMFFileAddrNum + num * H1CommModel.ContactDTMFLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_DTMFDetProp_DTMF_AddTypes, num,
                (ushort)H1CommModel.ContactDTMFLen);
        }

        public string ReadAnalogBookStr(uint num, int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_WakeUpMDC1200Contactor_Contactor, num,
                len);
        }

        public int ReadAnalogBookPageCount { get; set; }
        public int WriteAnalogBookPageCount { get; set; }

        /// <summary>
        /// Analog book records step by AnalogBookLen and reuse the data type of ReadAnalogBookStr.
        /// </summary>
        public string WriteAnalogBookStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.AnalogBookFileAddrNum + num * H1CommModel.AnalogBookLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_WakeUpMDC1200Contactor_Contactor, num,
                (ushort)H1CommModel.AnalogBookLen);
        }

        /// <summary>
        /// Unpaged read: the two-argument GetReadStr sends only the data type and a two-byte
        /// length, so there is no page number to vary.
        /// </summary>
        public string ReadCommonSetStr(int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_CustomizedSetting, len);
        }

        /// <summary>
        /// Whole-area write with CommonSetCount, cast to ushort, as its length.
        /// </summary>
        public string WriteCommonSetStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.CommonSetFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_CustomizedSetting,
                (ushort)H1CommModel.CommonSetCount);
        }

        public string ReadOneTouchCallStr(int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_UserCustomizedWritingParams, len);
        }

        /// <summary>
        /// This write sends OneTouchCallLen as its length, not the OneTouchCallCount that the read
        /// side keeps next to it.
        /// </summary>
        public string WriteOneTouchCallStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.OneTouchCallFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_UserCustomizedWritingParams,
                (ushort)H1CommModel.OneTouchCallLen);
        }

        public string ReadFMChannelStr(int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_FMChannelConfiguration, len);
        }

        /// <summary>
        /// Whole-area write with FMChannelCount as its length.
        /// </summary>
        public string WriteFMChannelStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.FMChannelFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_FMChannelConfiguration,
                (ushort)H1CommModel.FMChannelCount);
        }

        public string ReadQuickTextStr(uint num, int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_WritingParamsdefinedBySelf, num, len);
        }

        public int ReadQuickTextPageCount { get; set; }
        public int WriteQuickTextPageCount { get; set; }

        /// <summary>
        /// Quick text records step by QuickTextLen, with num as the group argument.
        /// </summary>
        public string WriteQuickTextStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.QuickTextFileAddrNum + num * H1CommModel.QuickTextLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_WritingParamsdefinedBySelf, num,
                (ushort)H1CommModel.QuickTextLen);
        }

        public string ReadWorkerOrderStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_JobCards, num, len);
        }

        public int ReadWorkerOrderPageCount { get; set; }
        public int WriteWorkerOrderPageCount { get; set; }

        /// <summary>
        /// Worker order records follow the same record-indexed rule, stepping by WorkerOrderLen.
        /// </summary>
        public string WriteWorkerOrderStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.WorkerOrderFileAddrNum + num * H1CommModel.WorkerOrderLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_JobCards, num,
                (ushort)H1CommModel.WorkerOrderLen);
        }

        public string ReadFMConfigStr(int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_FMChannelConfigurationDefine, len);
        }

        /// <summary>
        /// FM configuration is written whole, with FMConfigCount as its length.
        /// </summary>
        public string WriteFMConfigStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.FMConfigFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_FMChannelConfigurationDefine,
                (ushort)H1CommModel.FMConfigCount);
        }

        public string ReadDMRBasicStr(int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_UserCustomizedSettingDMR, len);
        }

        /// <summary>
        /// DMR basic settings are written whole, with DMRBasicCount as its length.
        /// </summary>
        public string WriteDMRBasicStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.DMRBasicFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_UserCustomizedSettingDMR,
                (ushort)H1CommModel.DMRBasicCount);
        }

        public string ReadLoneWorkManDownStr(int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_LoneWorkerManDownConfiguration, len);
        }

        /// <summary>
        /// Lone worker and man-down settings are written whole, with LoneWorkManDownCount as its
        /// length.
        /// </summary>
        public string WriteLoneWorkManDownStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.LoneWorkManDownFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_LoneWorkerManDownConfiguration,
                (ushort)H1CommModel.LoneWorkManDownCount);
        }

        /// <summary>
        /// Analog emergency groups use the EmergencyGroup type; the digital ones below use a
        /// separate type and base address.
        /// </summary>
        public string ReadAnaEmgSysStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_EmergencyGroup, num, len);
        }

        public int ReadAnaEmgSysPageCount { get; set; }
        public int WriteAnaEmgSysPageCount { get; set; }

        public string WriteAnaEmgSysStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.AnaEmgSysFileAddrNum + num * H1CommModel.AnaEmgSysLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_EmergencyGroup, num,
                (ushort)H1CommModel.AnaEmgSysLen);
        }

        public string ReadDigEmgSysStr(uint num, int len)
        {
            return GetReadStr(
                (byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_DigitalEmergencyConfigure, num, len);
        }

        public int ReadDigEmgSysPageCount { get; set; }
        public int WriteDigEmgSysPageCount { get; set; }

        /// <summary>
        /// Digital emergency records step by DigEmgSysLen per record number.
        /// </summary>
        public string WriteDigEmgSysStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.DigEmgSysFileAddrNum + num * H1CommModel.DigEmgSysLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_DigitalEmergencyConfigure, num,
                (ushort)H1CommModel.DigEmgSysLen);
        }

        public string ReadRadioIdStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_RadioIDlist, num, len);
        }

        public int ReadRadioIdPageCount { get; set; }
        public int WriteRadioIdPageCount { get; set; }

        /// <summary>
        /// Radio ID records are written at base + num * RadioIdLen.
        /// </summary>
        public string WriteRadioIdStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.RadioIdFileAddrNum + num * H1CommModel.RadioIdLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_RadioIDlist, num,
                (ushort)H1CommModel.RadioIdLen);
        }

        public string ReadRoamListStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_Roaming, num, len);
        }

        public int ReadRoamListPageCount { get; set; }
        public int WriteRoamListPageCount { get; set; }

        /// <summary>
        /// Roam list records step by RoamListLen.
        /// </summary>
        public string WriteRoamListStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.RoamListFileAddrNum + num * H1CommModel.RoamListLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_Roaming, num,
                (ushort)H1CommModel.RoamListLen);
        }

        public string ReadRxGroupListStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_RXgroupcall, num, len);
        }

        public int ReadRxGroupListPageCount { get; set; }
        public int WriteRxGroupListPageCount { get; set; }

        /// <summary>
        /// RX group records step by RxGroupListLen, with num as the group argument.
        /// </summary>
        public string WriteRxGroupListStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.RxGroupListFileAddrNum + num * H1CommModel.RxGroupListLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_RXgroupcall, num,
                (ushort)H1CommModel.RxGroupListLen);
        }

        public string ReadScanListStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_Scanlist, num, len);
        }

        public int ReadScanListPageCount { get; set; }
        public int WriteScanListPageCount { get; set; }

        /// <summary>
        /// Scan list records step by ScanListLen.
        /// </summary>
        public string WriteScanListStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.ScanListFileAddrNum + num * H1CommModel.ScanListLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_Scanlist, num,
                (ushort)H1CommModel.ScanListLen);
        }

        public string ReadEncryptStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_encryptionInfomation, num,
                len);
        }

        public int ReadEncryptPageCount { get; set; }
        public int WriteEncryptPageCount { get; set; }

        /// <summary>
        /// Encryption records step by EncryptLen per record number.
        /// </summary>
        public string WriteEncryptStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.EncryptFileAddrNum + num * H1CommModel.EncryptLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_encryptionInfomation, num,
                (ushort)H1CommModel.EncryptLen);
        }

        /// <summary>
        /// Channel records are read with the ReadMemory data type; this area's page counts are the
        /// 0x04E1 literals above.
        /// </summary>
        public string ReadChannelInfoStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_ReadMemory, num, len);
        }

        /// <summary>
        /// Record-indexed write: the address is ChannelInfoFileAddrNum + num * ChannelInfoLen, num
        /// is sent as the group argument, and the data type is the same ReadMemory member the read
        /// uses.
        /// </summary>
        public string WriteChannelInfoStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.ChannelInfoFileAddrNum + num * H1CommModel.ChannelInfoLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_ReadMemory, num,
                (ushort)H1CommModel.ChannelInfoLen);
        }

        public string ReadZoneListStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_CmdZonelist, num, len);
        }

        public int ReadZoneListPageCount { get; set; }
        public int WriteZoneListPageCount { get; set; }

        /// <summary>
        /// Zone list records step by ZoneListLen.
        /// </summary>
        public string WriteZoneListStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.ZoneListFileAddrNum + num * H1CommModel.ZoneListLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_CmdZonelist, num,
                (ushort)H1CommModel.ZoneListLen);
        }

        public string ReadBandAVFOStr(int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_BandAVFO, len);
        }

        /// <summary>
        /// Band A VFO data is written whole, with BandAVFOCount as its length.
        /// </summary>
        public string WriteBandAVFOStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.BandAVFOFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_BandAVFO,
                (ushort)H1CommModel.BandAVFOCount);
        }

        /// <summary>
        /// Band B uses the CmdBandBVFO member, while band A uses StParaDownloadFirst_BandAVFO; both
        /// reads are unpaged.
        /// </summary>
        public string ReadBandBVFOStr(int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_CmdBandBVFO, len);
        }

        public string WriteBandBVFOStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.BandBVFOFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_CmdBandBVFO,
                (ushort)H1CommModel.BandBVFOCount);
        }

        public string ReadMenuConvertStr(int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_CustomMenu, len);
        }

        /// <summary>
        /// The custom menu block is written whole, with MenuConvertCount as its length.
        /// </summary>
        public string WriteMenuConvertStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.MenuConvertFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_CustomMenu,
                (ushort)H1CommModel.MenuConvertCount);
        }

        public string ReadFavoriteContactStr(int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_MyContact, len);
        }

        /// <summary>
        /// Favourite contacts are written whole, with FavoriteContactCount as its length.
        /// </summary>
        public string WriteFavoriteContactStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.FavoriteContactFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_MyContact,
                (ushort)H1CommModel.FavoriteContactCount);
        }

        /// <summary>
        /// Paged read for auto repeat frequencies, whose page count starts at 1 above.
        /// </summary>
        public string ReadAutoRptFreqStr(uint num, int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_AutoRptFreq, num, len);
        }

        /// <summary>
        /// Offset-based, like WriteSys5ToneStr: both the address step and the fourth argument use
        /// num * AutoRptFreqLen.
        /// </summary>
        public string WriteAutoRptFreqStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData,
                (int)(H1CommModel.AutoRptFreqFileAddrNum + num * H1CommModel.AutoRptFreqLen),
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_AutoRptFreq,
                (uint)(num * H1CommModel.AutoRptFreqLen),
                (ushort)H1CommModel.AutoRptFreqLen);
        }

        public string ReadAprsInfoStr(int len)
        {
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_CmdAPRS, len);
        }

        /// <summary>
        /// The length comes from the instance field ReadAprsInfoCount (576 unless changed), not
        /// from H1CommModel.
        /// </summary>
        public string WriteAprsInfoStr(byte[] writeData)
        {
            return H1WriteUtil.WriteDataByDataType(writeData, H1CommModel.AprsInfoFileAddrNum,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst_CmdAPRS, (ushort)ReadAprsInfoCount);
        }

        // 未明定义顺序
        public string ReadDMRContactStr(uint num, int len)
        {
            // Uses the StParaDownloadFirst1_ enum member for the DMR contact list.
            return GetReadStr((byte)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst1_DMRContactlist, num, len);
        }

        public int ReadDMRContactPageCount { get; set; }
        public int WriteDMRContactPageCount { get; set; }

        /// <summary>
        /// The address is 0 and the length a literal 112, matching ReadDMRContactLen; only the data
        /// type and record number vary.
        /// </summary>
        public string WriteDMRContactStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData, 0,
                (int)H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst1_DMRContactlist, num, 112);
        }

        public string ReadBookContactStr(uint num, int len)
        {
            // The data type is the enum value one above StParaDownloadFirst1_DMRContactlist, cast
            // to byte, so changing that member's value changes this request too.
            return GetReadStr((byte)(H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst1_DMRContactlist + 1), num,
                len);
        }

        /// <summary>
        /// Declared uint, unlike the int page counts of the other areas, so mixing them with int
        /// arithmetic needs casts.
        /// </summary>
        public uint ReadBookContactPageCount { get; set; }
        public uint WriteBookContactPageCount { get; set; }

        /// <summary>
        /// Same as WriteDMRContactStr, with the data type raised by one.
        /// </summary>
        public string WriteBookContactStr(byte[] writeData, uint num)
        {
            return H1WriteUtil.WriteDataByAddressOrGroup(writeData, 0,
                (int)(H1DataModel.StParaTypeDownloadFirst.StParaDownloadFirst1_DMRContactlist + 1), num, 112);
        }

        /// <summary>
        /// Passes the address width, page number and data frame straight to FlashDownLoadUtil and
        /// returns its string.
        /// </summary>
        public string FlashDownLoad_WriteDataFrameStr(int WidthAddr, int PageNum, DataStructure DataFrame)
        {
            return CpsHelper.Spec.H1.Util.FlashDownLoadUtil.GetFlashDownLoad_WriteDataFrameStr(WidthAddr, PageNum,
                DataFrame);
        }

        /// <summary>
        /// Zone list length in bytes: 168 per zone times Zone_SUM, so 10 zones give 1680.
        /// </summary>
        public int ZoneListNewPageLen()
        {
            return 168 * NewTotalNumInfo.Zone_SUM;
        }

        /// <summary>
        /// 160 bytes per scan list; 4 lists give 640.
        /// </summary>
        public int ScanListNewPageLen()
        {
            return 160 * NewTotalNumInfo.ScanList_SUM;
        }

        /// <summary>
        /// 32 bytes per emergency system entry.
        /// </summary>
        public int EmgSysListNewPageLen()
        {
            return 32 * NewTotalNumInfo.EmgSys_SUM;
        }

        /// <summary>
        /// A fixed 16 bytes plus 4 per channel counted by GetRealCount over FmChanelList; when that
        /// count is 0 the length is still 16, and 5 channels give 36.
        /// </summary>
        public int FMListNewPageLen()
        {
            return 16 + 4 * H1CpsUtil.GetRealCount(NewTotalNumInfo.FmChanelList);
        }

        /// <summary>
        /// 96 bytes per DTMF system entry; 2 entries give 192.
        /// </summary>
        public int DTMFListNewPageLen()
        {
            return 96 * NewTotalNumInfo.DtmfSys_SUM;
        }

        /// <summary>
        /// 32 bytes per DTMF contact.
        /// </summary>
        public int DTMFContactNewPageLen()
        {
            return 32 * NewTotalNumInfo.DtmfContact_SUM;
        }

        /// <summary>
        /// 32 bytes per radio ID entry.
        /// </summary>
        public int RadioIdListNewPageLen()
        {
            return 32 * NewTotalNumInfo.RadioIDList_SUM;
        }

        /// <summary>
        /// Stored rather than computed like the neighbouring methods, so both stay 0 until set.
        /// </summary>
        public int ContactBookListNewPageLen { get; set; }
        public int WriteContactBookListNewPageLen { get; set; }

        /// <summary>
        /// Multiplies DmrContact_SUM by 96 for the favourite contact list.
        /// </summary>
        public int FavoriteContactListNewPageLen()
        {
            return 96 * NewTotalNumInfo.DmrContact_SUM;
        }

        /// <summary>
        /// 288 bytes per RX group; 3 groups give 864.
        /// </summary>
        public int RXGroupListNewPageLen()
        {
            return 288 * NewTotalNumInfo.RxGroupsCall_SUM;
        }

        /// <summary>
        /// 64 bytes per encryption entry.
        /// </summary>
        public int EncryptInfoNewPageLen()
        {
            return 64 * NewTotalNumInfo.Encrypt_SUM;
        }

        /// <summary>
        /// 128 bytes per quick text entry.
        /// </summary>
        public int QuickTextNewPageLen()
        {
            return 128 * NewTotalNumInfo.QuickText_SUM;
        }

        public int OneTouchCallNewPageLen()
        {
            // 8 bytes per one-touch call entry.
            return 8 * NewTotalNumInfo.OneTouchCall_SUM;
        }

        public int RoamListNewPageLen()
        {
            // 64 bytes per roam entry.
            return 64 * NewTotalNumInfo.RoamList_SUM;
        }

        /// <summary>
        /// Read request in the newer framing: NewheadStr, a fixed field, the data type and dataCode
        /// as at least two lowercase hex digits, another fixed field, then the page index from
        /// GetPackageNum. With dataType 5 and the default dataCode 2, the middle becomes "0502".
        /// Values above 0xFF give three digits and shift every later field.
        /// </summary>
        public string GetNewReadStr(int dataType, int pageIndex, int dataCode = 2)
        {
            var head =
                $"{H1CommModel.NewheadStr}0800{System.Convert.ToString(dataType, 16).PadLeft(2, '0')}{System.Convert.ToString(dataCode, 16).PadLeft(2, '0')}00000100{CommUtil.GetPackageNum(pageIndex, 2)}";
            // The CRC16 covers head.Length / 2 bytes, everything from NewheadStr through the page
            // index (a 40-character head is 20 bytes); FF is appended after the CRC and is not
            // covered by it.
            return head + CRCUtil.CalculateCRC16(head, (short)(head.Length / 2), 2) + "FF";
        }

        /// <summary>
        /// Write frame in the newer string form. The length field is the payload length plus 6, the
        /// six bytes of type, zero, page index and page count that GetNewWirteFontStr1 also places
        /// ahead of the data, so a 100-byte buffer gives 106. A null buffer counts as 0 in that
        /// field. Spaces are removed from the ByteToHexStr output so the payload is contiguous hex.
        /// </summary>
        public string GetNewWirteStr(int dataType, int pageIndex, int pageCount, byte[] dataBuffer)
        {
            var head =
                $"{H1CommModel.NewheadStr}{CommUtil.GetPackageNum((dataBuffer?.Length ?? 0) + 6, 2)}{System.Convert.ToString(dataType, 16).PadLeft(2, '0')}00{CommUtil.GetPackageNum(pageIndex, 2)}{CommUtil.GetPackageNum(pageCount, 2)}{DataConvertUtil.ByteToHexStr(dataBuffer).Replace(" ", "")}";
            return head + CRCUtil.CalculateCRC16(head, (short)(head.Length / 2), 2) + "FF";
        }

        /// <summary>
        /// Same frame as GetNewWirteStr, but the payload hex comes from BitConverter.ToString,
        /// which gives uppercase pairs joined by dashes; {0x0A, 0xFF} becomes "0A-FF" and then
        /// "0AFF".
        /// </summary>
        public string GetNewWirteFontStr(int dataType, int pageIndex, int pageCount, byte[] dataBuffer)
        {
            var head =
                $"{H1CommModel.NewheadStr}{CommUtil.GetPackageNum((dataBuffer?.Length ?? 0) + 6, 2)}{System.Convert.ToString(dataType, 16).PadLeft(2, '0')}00{CommUtil.GetPackageNum(pageIndex, 2)}{CommUtil.GetPackageNum(pageCount, 2)}{System.BitConverter.ToString(dataBuffer).Replace("-", "")}";
            return head + CRCUtil.CalculateCRC16(head, (short)(head.Length / 2), 2) + "FF";
        }

        /// <summary>
        /// Byte form of the font write frame: the header bytes, then the length, page index and
        /// page count, each as two bytes with the low byte first, and the type and a zero byte
        /// between the length and the page index. A 100-byte buffer gives length 106, sent as 0x6A
        /// then 0x00; page index 0x0102 is sent as 0x02 then 0x01.
        /// </summary>
        public byte[] GetNewWirteFontStr1(int dataType, int pageIndex, int pageCount, byte[] dataBuffer)
        {
            List<byte> dataList = new List<byte>();

            var dataLength = (dataBuffer?.Length ?? 0) + 6;
            dataList.AddRange(GetNewWriteHeadByte());
            // The casts keep only the low 16 bits of dataLength, pageIndex and pageCount, and only
            // the low 8 bits of dataType.
            dataList.Add((byte)dataLength);
            dataList.Add((byte)(dataLength >> 8));
            dataList.Add((byte)dataType);
            dataList.Add((byte)0);
            dataList.Add((byte)pageIndex);
            dataList.Add((byte)(pageIndex >> 8));
            dataList.Add((byte)pageCount);
            dataList.Add((byte)(pageCount >> 8));
            dataList.AddRange(dataBuffer);
            // The CRC is taken over every byte added so far, header included; its text followed by
            // FF is turned into bytes by DataConvertUtil.ToUTF16 and then appended.
            var endByte = DataConvertUtil.ToUTF16(CRCUtil.CalculateCRC16(dataList.ToArray(), (short)dataList.Count, 2) + "FF");
            dataList.AddRange(endByte);
            return dataList.ToArray();
        }

        /// <summary>
        /// The bytes DataConvertUtil makes from the text "RDTP", followed by 0x01 and seven zero
        /// bytes; a new array is built on each call.
        /// </summary>
        public byte[] GetNewWriteHeadByte()
        {
            List<byte> dataList = new List<byte>();
            dataList.AddRange(DataConvertUtil.ASCIItoHEXByte("RDTP"));
            dataList.AddRange(new byte[] { 0x01, 0, 0, 0, 0, 0, 0, 0 });
            return dataList.ToArray();
        }


        /// <summary>
        /// Paged read in the older framing: after the fixed prefix come the data type, num as four
        /// big-endian bytes and len as two, all in lowercase hex. With dataType 0x12, num 3 and len
        /// 256, the tail is "12", "00000003", "0100".
        /// </summary>
        private string GetReadStr(byte dataType, uint num, int len)
        {
            // Each shift and mask takes one byte, starting from the top; len keeps only its low 16
            // bits, so 0x10100 is sent as "0100".
            return H1CommModel.headStr + "e6f5000f52" + dataType.ToString("x2") +
                   ((num >> 24) & 0xFF).ToString("x2") +
                   ((num >> 16) & 0xFF).ToString("x2") +
                   ((num >> 8) & 0xFF).ToString("x2") +
                   (num & 0xFF).ToString("x2") +
                   ((len >> 8) & 0xFF).ToString("x2") +
                   (len & 0xFF).ToString("x2") + H1CommModel.endStr;
        }

        /// <summary>
        /// Unpaged read in the older framing: only the data type and a two-byte big-endian length
        /// follow the fixed prefix, so len 0x0240 becomes "0240".
        /// </summary>
        private string GetReadStr(byte dataType, int len)
        {
            return H1CommModel.headStr + "e6f5000b52" + dataType.ToString("x2") + ((len >> 8) & 0xFF).ToString("x2") +
                   (len & 0xFF).ToString("x2") + H1CommModel.endStr;
        }

        /// <summary>
        /// Fixed command string, kept with a length of 5.
        /// </summary>
        public string ReadOverComandStr = "0223e7f4000703";
        public int ReadOverComandLen = 5;

        /// <summary>
        /// Fixed byte lengths for newer-protocol areas whose size does not depend on
        /// NewTotalNumInfo counts.
        /// </summary>
        public int CommHeadNewPageLen = 14;
        public int RadioInfoNewPageLen = 68;
        public int RadioVersionNewPageLen = 10;
        public int TotalNumNewPageLen = 80;
        public int CommSettingInfoNewPageLen = 420;
        /// <summary>
        /// 257250 bytes for the whole channel list.
        /// </summary>
        public int ChannelListNewPageLen = 257250;
        public int VFOChannelListNewPageLen = 128;
        public int WorkAloneNewPageLen = 32;
        /// <summary>
        /// The power-on image length is a settable property, while the boot image length beside it
        /// is a plain field; both start at 40960.
        /// </summary>
        public int PowerOnImageNewPageLen { get; set; } = 40960;
        public int BootImageNewPageLen = 40960;
        public int DMRSystemNewPageLen = 16;
        /// <summary>
        /// Written as the sum 141928 + 46, which is 141974.
        /// </summary>
        public int APRSInfoNewPageLen = 141928 + 46;
    }
}
