/*
 * Converts an RM15 radio's configuration between a packed binary image (Allbytes) and a Hashtable
 * of editable model objects, and moves that image over a serial port. Read sizes Allbytes to the
 * marshalled ProgramData layout and awaits the base ReadAllBytes. HandleReciverEvent then unpacks
 * Allbytes section by section into named entries of RM15_Table. Going the other way, Write and
 * CreateBinFile call GetAllInfor, which requires every section key, rebuilds a ProgramData from
 * the table and serializes it back into Allbytes; CreateBinFile then appends tuner bytes from the
 * commissioning data. Save and Open persist the table as JSON, and GetCHGroup splits the channel
 * list into the USA, INT and CAN zone groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using CpsHelper.Comm;
using CpsHelper.Spec.RM15;
using CpsHelper.Spec.RM15.Model;
using ZentaRo.Model;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.RM15;
using ZentaRo.Utils;

namespace CpsHelper.Spec
{
    /// <summary>
    /// RM15 电台读写
    /// </summary>
    public class RM15Cps : RDTP_RRCP_ReadAndWrite
    {
        /// <summary>
        /// Static, so every RM15Cps instance reads and writes the same configuration. Keys name the
        /// sections ("RM15_ParaData", "RM15_SettingsData", "RM15_ChannelData" and so on), and
        /// values are model objects or lists of them. InitFactoryDataByNewCps, Open and
        /// HandleReciverEvent replace the whole table rather than merging into it, so anything
        /// stored earlier, including "RM15_CommissioningData", is lost.
        /// </summary>
        public static Hashtable RM15_Table = new Hashtable();


        /// <summary>
        /// 构造函数
        /// </summary>
        public RM15Cps()
        {
            //当前使用的机型  传进来
            CurrentRadioType = "RM15";
        }

        #region 执行任务

        /// <summary>
        /// 访问出厂数据
        /// </summary>
        public override void InitFactoryDataByNewCps()
        {
            //读取新生成cps,生成配置文件
            RM15_Table =
                RM15Reader.ReadJsonFile_RM15Cps(AppDomain.CurrentDomain.BaseDirectory +
                                                 "/Assets/Resource/FactoryData/RM15_出厂设置参数.json");
        }

        /// <summary>
        /// 通讯第一步进行的握手操作（电台密码目前固定为12345678）
        /// </summary>
        /// <param name="com">串口号</param>
        /// <returns></returns>
        public override async Task<ReturnResult> Handshake(string com,string pwd = "00")
        {
            // Only the first two characters of pwd are kept as a prefix, for example "ABCD"
            // becomes "AB". A null, empty or one-character pwd gives no prefix at all.
            string tuning_pwd = (string.IsNullOrEmpty(pwd) || pwd.Length<2) ? "" : pwd.Substring(0,2);
            // The fixed eight-character password is turned into hex text and right-padded with '0'
            // to at least 16 characters, then appended after the prefix.
            tuning_pwd += DataConvertUtil.ASCIItoHEX("12345678").PadRight(16, '0');

            // The base handshake receives the combined prefix-plus-password string, not the pwd
            // argument as given.
            return await base.Handshake(com, tuning_pwd);
        }

        /// <summary>
        /// 电台数据读取
        /// </summary>
        /// <param name="com">com口名称</param>
        public override async Task Read(string com)
        {
            // A port that fails to open is reported as "Fail" with zero counts, and ClosePort is
            // still called.
            if (serial.SerialOpen(com))
            {
                // Allbytes is sized to the marshalled size of ProgramData before reading, so the
                // buffer matches the layout that HandleReciverEvent later converts from offset 0.
                try
                {
                    //电台数据分配空间
                    RM15Cps.Allbytes = new byte[Marshal.SizeOf(new RM15DataModel.ProgramData())];
                    //读取电台数据
                    await ReadAllBytes();
                    // The port is closed once ReadAllBytes finishes, and also on every exception
                    // path below.
                    ClosePort();
                }
                catch (Exception ex)
                {
                    // The exception itself is swallowed. Callers learn of the failure only through
                    // the "Fail" progress event.
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    ClosePort();
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
            }
        }

        /// <summary>
        /// 写入数据到电台
        /// </summary>
        /// <param name="com"></param>
        public override async Task Write(string com)
        {
            // If the port cannot be opened, only "Fail" is reported and nothing is built.
            if (serial.SerialOpen(com))
            {
                try
                {
                    // The packet counter and the serial state are reset before anything else runs.
                    // The base write routine therefore starts from the first package in the
                    // position-writing state.
                    serial.packageIndex = 0;
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.WritingPos;
                    //0必须给，不然无法写入（设备是0x0000，起始地址？）
                    //工厂数据赋值
                    InitFactoryData();
                    // GetAllInfor rebuilds Allbytes from RM15_Table. It returns false when any
                    // required section key is missing or when building throws. In that case "Fail"
                    // is reported with counts 1 and 1 and the port is closed.
                    if (GetAllInfor())
                    {
                        //擦除超时时间
                        int erase_timeout = 100;

                        // The value 100 is passed to the base write routine as the erase timeout.
                        await WriteAllBytes(erase_timeout);
                    }
                    else
                    {
                        UpdateProgress?.Invoke("Fail", 1, 1);
                        ClosePort();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during building or writing is reported as "Fail" with zero
                    // counts and then swallowed.
                    if (UpdateProgress != null)
                        UpdateProgress("Fail", 0, 0);

                    ClosePort();
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
            }
        }
        #endregion

        #region 读取保存的配置文件

        /// <summary>
        /// 保存配置文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public override bool Save(string filePath)
        {
            // Any exception is logged and turned into a false result. No exception reaches the
            // caller.
            try
            {
                //保存频率锁定密码需要addRM15机型
                if (!RM15_Table.ContainsKey("RadioType"))
                {
                    // The key is added only when it is absent, so an existing "RadioType" value is
                    // kept as it is.
                    RM15_Table.Add("RadioType", "RM15");
                }
                // The whole shared table, every section included, is serialized to JSON and
                // overwrites the target file.
                File.WriteAllText(filePath, JsonUtil.ToJson(RM15_Table, false));
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="filePath"></param>
        public override Task<bool> Open(string filePath)
        {
            try
            {
                // The shared table is replaced before the null check. A failed parse therefore
                // leaves RM15_Table null, and GetAllInfor will then return false until a table is
                // loaded again.
                RM15_Table = RM15Reader.ReadJsonFile_RM15Cps(filePath);
                if (RM15_Table == null)
                {
                    return Task.FromResult(false);
                }
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return Task.FromResult(false);
            }
        }
        #endregion

        #region 写二进制数据

        /// <summary>
        /// 将数据写入电台二进制文件(打包rdt文件)
        /// </summary>
        /// <returns></returns>
        public override bool CreateBinFile()
        {
            try
            {
                //工厂数据赋值
                InitFactoryData();
                // After GetAllInfor succeeds, Allbytes holds the freshly built program image. The
                // tuner bytes are appended to that image below.
                if (GetAllInfor())
                {
                    // Returns null when no commissioning data was loaded through ReadJsonFile. In
                    // that case the method returns false, although Allbytes has already been
                    // rebuilt as a program image without tuner data.
                    byte[] bs = GetCommissioningData();
                    if (bs == null)
                    {
                        return false;
                    }
                    // The tuner block goes directly after the program image. For example, a
                    // 1000-byte image and 200 tuner bytes give a 1200-byte buffer with the tuner
                    // data starting at offset 1000.
                    byte[] ls_temp = new byte[Allbytes.Length + bs.Length];
                    Allbytes.CopyTo(ls_temp, 0);
                    Array.Copy(bs, 0, ls_temp, Allbytes.Length, bs.Length);
                    Allbytes = ls_temp;
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        #endregion

        #region 调谐

        #region 生成Json文件

        /// <summary>
        /// Loads a tuner model from the file and stores it under "RM15_CommissioningData". A null
        /// result returns false and leaves the table untouched. An existing entry is removed first
        /// because Hashtable.Add throws on a duplicate key.
        /// </summary>
        public override bool ReadJsonFile(string filePath)
        {
            try
            {
                //RM15_TunerModel
                var uvData = RM15Reader.GetRM15File(filePath);
                if (uvData == null)
                {
                    return false;
                }

                if (RM15_Table.ContainsKey("RM15_CommissioningData"))
                {
                    RM15_Table.Remove("RM15_CommissioningData");
                }

                RM15_Table.Add("RM15_CommissioningData", uvData);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 获取调谐信息字节组
        /// </summary>
        /// <returns></returns>
        private byte[] GetCommissioningData()
        {
            // Returns null both when the key is missing and when the stored value is not an
            // RM15_TunerModel. CreateBinFile treats either case as failure.
            if (!RM15_Table.ContainsKey("RM15_CommissioningData"))
            {
                return null;
            }

            RM15_TunerModel mdData = RM15_Table["RM15_CommissioningData"] as RM15_TunerModel;
            if (mdData == null)
            {
                return null;
            }

            // The tuner model is converted to bytes by the reader. These bytes are what
            // CreateBinFile appends after the program image.
            return RM15Reader.GetTunerByteArys(mdData);
        }
        #endregion

        #endregion

        private void InitFactoryData()
        {
        }

        /// <summary>
        /// 解析读取到的电台数据，生成各项配置数据
        /// </summary>
        /// <returns></returns>
        public override async Task HandleReciverEvent()
        {
            try
            {
                // Starts from a fresh table, so entries from an earlier read or Open, including
                // commissioning data, are dropped. If an exception occurs, the table keeps only
                // the sections added before it.
                RM15_Table = new Hashtable();
                // Allbytes must be at least the marshalled size of ProgramData. Read allocates
                // exactly that size.
                RM15DataModel.ProgramData data = CommUtil.ByteArrayToStruct<RM15DataModel.ProgramData>(Allbytes, 0);

                //机器参数
                RM15_Para paraData = new RM15_Para();
                paraData.MachineCode = DataConvertUtil.BytesToStr(data.radioInfo.ModelNumber);
                paraData.AllLength = (int)data.radioHead.length;
                paraData.TunerDataOff = (int)data.radioHead.TunerDataOff;
                // Builds "V" + byte 0 + "." + byte 1, each converted by BytesToStr. GetAllInfor
                // reverses this by stripping "V" and "." and keeping two bytes.
                paraData.FirmwareVersion = "V" + DataConvertUtil.BytesToStr(data.radioInfo.HardwareVersion, 0, 1) + "." +
                                           DataConvertUtil.BytesToStr(data.radioInfo.HardwareVersion, 1, 1);
                paraData.SerialNumber = DataConvertUtil.BytesToStr(data.radioInfo.SerialNumber);
                // Frequencies are stored in hertz as unsigned integers and shown in megahertz, so
                // 150000000 becomes 150. GetAllInfor multiplies by 1,000,000 to go back.
                paraData.FrequencyStart = (decimal)data.radioInfo.FreqMin / 1000000;
                paraData.FrequencyEnd = (decimal)data.radioInfo.FreqMax / 1000000;
                paraData.SaleArea = (int)data.radioInfo.SaleTerr;
                // The digital mode keeps its high-nibble bits unshifted (0x00 to 0xF0), while the
                // analog mode is the low nibble.
                paraData.DigitalMode = data.radioInfo.RadioMode & 0xF0;
                paraData.AnalogMode = data.radioInfo.RadioMode & 0x0F;
                // Byte 1 is printed first, then byte 0, two hex digits each. For example, DataVer
                // {0x34, 0x12} gives "1234". GetAllInfor writes the parsed bytes back in the same
                // swapped order.
                paraData.DataVer = data.radioVer.DataVer[1].ToString("X2") +
                                   data.radioVer.DataVer[0].ToString("X2");
                paraData.SoftVer =
                    $"V{data.radioVer.SoftVer[0]}.{data.radioVer.SoftVer[1].ToString().PadLeft(2, '0')}.{data.radioVer.SoftVer[2].ToString().PadLeft(2, '0')}.{data.radioVer.SoftVer[3].ToString().PadLeft(2, '0')}";
                RM15_Table.Add("RM15_ParaData", paraData);

                //其他设置
                RM15_Settings settingsData = new RM15_Settings();
                // SqlModeflag packs squelch into bits 0-3, power into bits 4-5 and the single tone
                // into bits 6-7. For example, 0x9A gives squelch 10, power 1 and tone 2.
                settingsData.SquelchLevel = data.settingData.SqlModeflag & 0x0F;
                settingsData.PowerLevel = (data.settingData.SqlModeflag & 0x30) >> 4;
                settingsData.SingleToneSignal = (data.settingData.SqlModeflag & 0xC0) >> 6;
                settingsData.BatteryMode = data.settingData.PowerSaving & 0x0F;
                settingsData.BatteryDelayTime = (data.settingData.PowerSaving & 0xF0) >> 4;
                // FunSwitch1 holds one flag per bit, from bit 0 (weather scan) up to bit 6 (auto
                // scan). Bit 7 is not read.
                settingsData.IsWx_Scan = data.settingData.FunSwitch1 & 0x01;
                settingsData.IsFM = (data.settingData.FunSwitch1 & 0x02) >> 1;
                settingsData.IsNR = (data.settingData.FunSwitch1 & 0x04) >> 2;
                settingsData.IsPriorityScan = (data.settingData.FunSwitch1 & 0x08) >> 3;
                settingsData.IsLowBatteryReminder = (data.settingData.FunSwitch1 & 0x10) >> 4;
                settingsData.IsTimeScan = (data.settingData.FunSwitch1 & 0x20) >> 5;
                settingsData.IsAutoScan = (data.settingData.FunSwitch1 & 0x40) >> 6;
                // In FunSwitch2, key lock (bit 0) becomes a bool. The backlight field spans two
                // bits (4-5), so it ranges from 0 to 3.
                settingsData.IskeyLock = Convert.ToBoolean(data.settingData.FunSwitch2 & 0x01);
                settingsData.IsBattery = (data.settingData.FunSwitch2 & 0x02) >> 1;
                settingsData.Contrast = (data.settingData.FunSwitch2 & 0x04) >> 2;
                settingsData.IsTouchTone = (data.settingData.FunSwitch2 & 0x08) >> 3;
                settingsData.IsAutoBacklight = (data.settingData.FunSwitch2 & 0x30) >> 4;
                settingsData.IsFallWater = (data.settingData.FunSwitch2 & 0x40) >> 6;
                settingsData.IsEOTTone = (data.settingData.FunSwitch2 & 0x80) >> 7;
                // FunSwitch3 uses bits 0-3 and 5-7. Bit 4 is neither read here nor set by
                // GetAllInfor.
                settingsData.IsFallWaterLight = data.settingData.FunSwitch3 & 0x01;
                settingsData.IsFallWaterAlarm = (data.settingData.FunSwitch3 & 0x02) >> 1;
                settingsData.IsFallWaterEnergySaving = (data.settingData.FunSwitch3 & 0x04) >> 2;
                settingsData.IsFWEarPhone = (data.settingData.FunSwitch3 & 0x08) >> 3;
                settingsData.ThreeWaitingSwitch = (data.settingData.FunSwitch3 & 0x20) >> 5;
                settingsData.UKRecreationSwitch = (data.settingData.FunSwitch3 & 0x40) >> 6;
                settingsData.ATISSwitch = (data.settingData.FunSwitch3 & 0x80) >> 7;
                // Positions 0, 1 and 2 of the power-up and call-channel arrays belong to the USA,
                // INT and CAN zones. This is the same order as zoneInfo slots 0 to 2 in
                // GetAllInfor.
                settingsData.ChannelUSAAIndex = (int)data.settingData.home1PwrupChnl[0];
                settingsData.ChannelINTAIndex = (int)data.settingData.home1PwrupChnl[1];
                settingsData.ChannelCANAIndex = (int)data.settingData.home1PwrupChnl[2];
                settingsData.ChannelBIndex = (int)data.settingData.home2PwrupChnl;
                settingsData.MIC = (int)data.settingData.MicMain;
                settingsData.SPKMain = (int)data.settingData.SPKMain;
                settingsData.Threshold_Vox = data.settingData.VoxSetting & 0x0F;
                settingsData.VoxDelayTime = (data.settingData.VoxSetting & 0xF0) >> 4;
                settingsData.BacklightBrightness = data.settingData.blLight & 0x0F;
                settingsData.BacklightTime = (data.settingData.blLight & 0xF0) >> 4;
                settingsData.WxChannel = (int)data.settingData.WXChannel;
                settingsData.CallToneIndex = (int)data.settingData.CallTone;
                settingsData.USACallChannel = (int)data.settingData.CallChannel[0];
                settingsData.INTCallChannel = (int)data.settingData.CallChannel[1];
                settingsData.CANCallChannel = (int)data.settingData.CallChannel[2];
                settingsData.ChannelMode = (int)data.settingData.ChannelMode;
                settingsData.CountryCategory = (int)data.settingData.Country;
                // Bits 0-3 hold the USA, INT, CAN and WX group availability flags, and bits 4-6
                // hold the USA, INT and CAN TX auto-discern flags.
                settingsData.USAChGroupAvailableSwitch = data.settingData.ChannelAvailableSwitch & 0x01;
                settingsData.INTChGroupAvailableSwitch = (data.settingData.ChannelAvailableSwitch & 0x02) >> 1;
                settingsData.CANChGroupAvailableSwitch = (data.settingData.ChannelAvailableSwitch & 0x04) >> 2;
                settingsData.WXChGroupAvailableSwitch = (data.settingData.ChannelAvailableSwitch & 0x08) >> 3;
                settingsData.USATXAutoDiscernSwitch = (data.settingData.ChannelAvailableSwitch & 0x10) >> 4;
                settingsData.INTTXAutoDiscernSwitch = (data.settingData.ChannelAvailableSwitch & 0x20) >> 5;
                settingsData.CANTXAutoDiscernSwitch = (data.settingData.ChannelAvailableSwitch & 0x40) >> 6;
                settingsData.USAChGroupScanSwitch = data.settingData.ChannelScanSwitch & 0x01;
                settingsData.INTChGroupScanSwitch = (data.settingData.ChannelScanSwitch & 0x02) >> 1;
                settingsData.CANChGroupScanSwitch = (data.settingData.ChannelScanSwitch & 0x04) >> 2;
                settingsData.USAChGroupDoubleHomeSwitch = data.settingData.ChannelTwoHomeSwitch & 0x01;
                settingsData.INTChGroupDoubleHomeSwitch = (data.settingData.ChannelTwoHomeSwitch & 0x02) >> 1;
                settingsData.CANChGroupDoubleHomeSwitch = (data.settingData.ChannelTwoHomeSwitch & 0x04) >> 2;
                settingsData.USAChGroupThreeHomeSwitch = data.settingData.ChannelThreeHomeSwitch & 0x01;
                settingsData.INTChGroupThreeHomeSwitch = (data.settingData.ChannelThreeHomeSwitch & 0x02) >> 1;
                settingsData.CANChGroupThreeHomeSwitch = (data.settingData.ChannelThreeHomeSwitch & 0x04) >> 2;
                settingsData.TOTSwitch = data.settingData.TXSetUp & 0x01;
                settingsData.TimeoutAlarmSwitch = (data.settingData.TXSetUp & 0x02) >> 1;
                // Every byte of the field is decoded, so any trailing zero bytes remain in the
                // string. GetAllInfor writes the code back only when it is exactly 10 characters
                // long.
                settingsData.IDCode = Encoding.ASCII.GetString(data.settingData.IDCode);
                settingsData.IDCodeStr = settingsData.IDCode;
                RM15_Table.Add("RM15_SettingsData", settingsData);

                //扫描列表
                List<RM15_Scan> scanList = new List<RM15_Scan>();
                // One entry is made for every slot of the scanInfo array, whatever its count.
                // ScanSheetIndex records the slot, and GetAllInfor uses it to put the entry back
                // in the same place.
                for (int i = 0; i < data.scanData.scanInfo.Length; i++)
                {
                    RM15_Scan scan = new RM15_Scan();
                    scan.ScanSheetIndex = i;
                    RM15DataModel.ScanInfo scanInfo = data.scanData.scanInfo[i];
                    scan.Alias = Encoding.ASCII.GetString(scanInfo.Alias);
                    // ScanChannelConfig holds the transmit channel in its high nibble and the tone
                    // mode in its low nibble. ScanHangConfig holds the hang time in its high
                    // nibble, talkback in bit 3 and the scan mode in bits 0-1.
                    scan.SpecifyTransmitChannel = (scanInfo.ScanChannelConfig & 0xF0) >> 4;
                    scan.CtdcssMode = scanInfo.ScanChannelConfig & 0x0F;
                    scan.HangTime = (scanInfo.ScanHangConfig & 0xF0) >> 4;
                    scan.IsTalkback = Convert.ToBoolean(scanInfo.ScanHangConfig & 0x08);
                    scan.ScanMode = scanInfo.ScanHangConfig & 0x03;
                    scan.ChannelsNum = (decimal)scanInfo.ScanChannel_Num;
                    scan.Channels = new List<int>();
                    // The stored count is clamped to the array length. A count larger than the
                    // ScanChannel array therefore stops at the array's end instead of indexing
                    // past it.
                    int scanChNum = scanInfo.ScanChannel_Num > scanInfo.ScanChannel.Length
                        ? scanInfo.ScanChannel.Length
                        : scanInfo.ScanChannel_Num;
                    scan.TransmitChannel = (int)scanInfo.TxChannel;
                    for (int j = 0; j < scanChNum; j++)
                    {
                        scan.Channels.Add(Convert.ToInt32(scanInfo.ScanChannel[j]));
                    }
                    scanList.Add(scan);
                }
                RM15_Table.Add("RM15_ScanData", scanList);

                //频道列表
                List<RM15_Channel> channelList = new List<RM15_Channel>();
                // The loop is bounded by the stored channel count. Index is 1-based. ChNum is the
                // channelInfo slot named by channelList position i. When i is past the end of
                // channelList, slot i itself is used, and such channels are skipped once i is also
                // past channelInfo.
                for (int i = 0; i < data.channelData.channelNum; i++)
                {
                    RM15_Channel channel = new RM15_Channel();
                    channel.Index = i + 1;
                    if (i < data.channelData.channelList.Length)
                    {
                        channel.ChNum = (int)data.channelData.channelList[i];
                    }
                    else
                    {
                        if (i >= data.channelData.channelInfo.Length)
                        {
                            continue;
                        }
                        channel.ChNum = i;
                    }

                    // A ChNum read from channelList is not checked against the channelInfo length.
                    // An out-of-range value throws, and the outer catch logs it, so the channel
                    // list and every later section are left out of the table.
                    RM15DataModel.ChannelInfo channelInfo = data.channelData.channelInfo[channel.ChNum];
                    // ChannelPro holds fixed power in bit 7, fixed bandwidth in bit 6, tail
                    // elimination in bits 4-5, power in bits 2-3 and bandwidth in bits 0-1.
                    channel.FixedPower = (channelInfo.ChannelPro & 0x80) >> 7;
                    channel.FixedBandWidth = (channelInfo.ChannelPro & 0x40) >> 6;
                    channel.TailElimination = (channelInfo.ChannelPro & 0x30) >> 4;
                    channel.ChannelPower = (channelInfo.ChannelPro & 0x0C) >> 2;
                    channel.BandWidth = channelInfo.ChannelPro & 0x03;
                    channel.ReciverFre = (decimal)channelInfo.RxFreq / 1000000;
                    // A frequency equal to uint.MaxValue shows as an empty string. Any other value
                    // is formatted in megahertz with five decimals, so 150000000 becomes
                    // "150.00000".
                    channel.ReciverFreStr = channelInfo.RxFreq == uint.MaxValue ? "" : string.Format("{0:F5}", channel.ReciverFre);
                    channel.LaunchFre = (decimal)channelInfo.TxFreq / 1000000;
                    channel.LaunchFreStr = channelInfo.TxFreq == uint.MaxValue ? "" : string.Format("{0:F5}", channel.LaunchFre);

                    // Bits 6-7 give the type and bit 5 the type code. Bits 0-3 are the high part
                    // of a 12-bit code whose low byte is RxCtdcssValue.
                    channel.ReciverValueType = (channelInfo.RxCtdcssType & 0xFF) >> 6;
                    channel.ReciverTypeCode = (channelInfo.RxCtdcssType & 0x20) >> 5;
                    channel.ReciverHighValue = DataConvertUtil.StrToInt2((channelInfo.RxCtdcssType & 0x0F).ToString(), 4);
                    channel.ReciverLowValue = DataConvertUtil.StrToInt2(channelInfo.RxCtdcssValue.ToString(), 8);
                    int rxCtdcss = (channelInfo.RxCtdcssType & 0x0F) << 8 | channelInfo.RxCtdcssValue;
                    channel.ReciverValueIndex = channel.ReciverValueType == 0
                        ? "0"
                        : channel.ReciverValueType == 1
                            ? (Convert.ToDecimal(rxCtdcss) / 10).ToString()
                            : "D" + Convert.ToString(rxCtdcss, 8).PadLeft(3, '0') + (channel.ReciverValueType == 2 ? "N" : "I");
                    channel.ReceiveSquelchMode = (int)channelInfo.RxSqlMode;

                    // The transmit tone uses the same bit layout and the same text format as the
                    // receive tone above.
                    channel.LaunchValueType = (channelInfo.TxCtdcssType & 0xFF) >> 6;
                    channel.LaunchTypeCode = (channelInfo.TxCtdcssType & 0x20) >> 5;
                    channel.LaunchHighValue = DataConvertUtil.StrToInt2((channelInfo.TxCtdcssType & 0x0F).ToString(), 4);
                    channel.LaunchLowValue = DataConvertUtil.StrToInt2(channelInfo.TxCtdcssValue.ToString(), 8);
                    int txCtdcss = (channelInfo.TxCtdcssType & 0x0F) << 8 | channelInfo.TxCtdcssValue;
                    channel.LaunchValueIndex = channel.LaunchValueType == 0
                        ? "0"
                        : channel.LaunchValueType == 1
                            ? (Convert.ToDecimal(txCtdcss) / 10).ToString()
                            : "D" + Convert.ToString(txCtdcss, 8).PadLeft(3, '0') + (channel.LaunchValueType == 2 ? "N" : "I");

                    // TxPermit holds the permission in bits 6-7 and the transmit time in bits 0-5,
                    // so the time ranges from 0 to 63.
                    channel.LaunchPermissions = (channelInfo.TxPermit & 0xC0) >> 6;
                    channel.LaunchTime = channelInfo.TxPermit & 0x3F;
                    // ChannelSwitch holds companding in bit 3, scramble in bit 2, offline in bit 1
                    // and reversal in bit 0.
                    channel.Companding = Convert.ToBoolean(channelInfo.ChannelSwitch & 0x08);
                    channel.Scramble = Convert.ToBoolean(channelInfo.ChannelSwitch & 0x04);
                    channel.OffLine = Convert.ToBoolean(channelInfo.ChannelSwitch & 0x02);
                    channel.Reversal = Convert.ToBoolean(channelInfo.ChannelSwitch & 0x01);
                    channelList.Add(channel);
                }
                RM15_Table.Add("RM15_ChannelData", channelList);

                //分区信道组
                List<RM15_CHGroup> usaChList = GetCHGroup("USA", channelList, data);
                RM15_Table.Add("RM15_USAChannelData", usaChList);
                List<RM15_CHGroup> intChList = GetCHGroup("INT", channelList, data);
                RM15_Table.Add("RM15_INTChannelData", intChList);
                List<RM15_CHGroup> canChList = GetCHGroup("CAN", channelList, data);
                RM15_Table.Add("RM15_CANChannelData", canChList);
                RM15_Table.Add("RM15_ProChannelData", usaChList.FindAll(l => l.ChNum >= 103));

                //紧急报警
                List<RM15_Emer> emerList = new List<RM15_Emer>();
                // The high nibble of EmgTypeAndMode is the type and the low nibble is the mode. In
                // AlarmAndBKTxAndSqlMode, bit 7 is the local tone, bit 6 the squelch mode and bits
                // 4-5 the transmit channel type. The duration/cycle and hot-mic/interval bytes are
                // split into nibbles.
                for (int i = 0; i < data.emgData.emgInfo.Length; i++)
                {
                    RM15_Emer emer = new RM15_Emer();
                    RM15DataModel.EmgInfo emgInfo = data.emgData.emgInfo[i];
                    emer.AlarmSheetIndex = i;
                    emer.AlarmType = (emgInfo.EmgTypeAndMode & 0xF0) >> 4;
                    emer.AlarmMode = emgInfo.EmgTypeAndMode & 0x0F;
                    emer.AlarmRevertCh = (int)emgInfo.EmgJumpChannel;
                    emer.LocalAlarmTone = (emgInfo.AlarmAndBKTxAndSqlMode & 0x80) >> 7;
                    emer.AlarmSqlMode = (emgInfo.AlarmAndBKTxAndSqlMode & 0x40) >> 6;
                    emer.TXChannelType = (emgInfo.AlarmAndBKTxAndSqlMode & 0x30) >> 4;
                    emer.AlarmDuration = (emgInfo.EmgDurationAndCycle & 0xF0) >> 4;
                    emer.AlarmCycle = emgInfo.EmgDurationAndCycle & 0x0F;
                    emer.AlarmMICTime = (emgInfo.HotMicAndTxInterval & 0xF0) >> 4;
                    emer.AlarmFiringInterval = emgInfo.HotMicAndTxInterval & 0x0F;
                    emerList.Add(emer);
                }
                RM15_Table.Add("RM15_EmerData", emerList);

                //NOAA
                List<RM15_NOAA> noaaList = new List<RM15_NOAA>();
                // One NOAA entry is made per slot of the array, each with its frequency shown in
                // megahertz to five decimals.
                for (int i = 0; i < data.noaaData.noaaInfo.Length; i++)
                {
                    RM15_NOAA noaa = new RM15_NOAA();
                    noaa.Index = i;
                    RM15DataModel.NOAAInfo noaaInfo = data.noaaData.noaaInfo[i];
                    noaa.Fre = (decimal)noaaInfo.RxFreq / 1000000;
                    noaa.FreStr = string.Format("{0:F5}", noaa.Fre);
                    noaaList.Add(noaa);
                }
                RM15_Table.Add("RM15_NOAAData", noaaList);

                //FM
                List<RM15_FM> fmList = new List<RM15_FM>();
                // The loop is bounded by the stored FM count. FMNum is set only while i is inside
                // fmList. fmInfo is read at position i rather than at FMNum, and i is not checked
                // against the fmInfo length.
                for (int i = 0; i < data.fmData.fmNum; i++)
                {
                    RM15_FM fm = new RM15_FM();
                    fm.Index = i;
                    if (i < data.fmData.fmList.Length)
                    {
                        fm.FMNum = (int)data.fmData.fmList[i];
                    }
                    RM15DataModel.FMInfo fmInfo = data.fmData.fmInfo[i];
                    // NUL padding is removed from the alias. The frequency is shown to one
                    // decimal, so 98100000 becomes "98.1".
                    fm.Alias = Encoding.ASCII.GetString(fmInfo.Alias).Replace("\0", "");
                    fm.Fre = (decimal)fmInfo.RxFreq / 1000000;
                    fm.FreqStep = (int)fmInfo.FreqStep;
                    fm.FreStr = string.Format("{0:F1}", fm.Fre);
                    fmList.Add(fm);
                }
                RM15_Table.Add("RM15_FMData", fmList);
            }
            catch (Exception e)
            {
                // Parsing errors are only logged. The method completes normally with whatever
                // sections were added before the failure.
                LogsUtil.Info(e.ToString());
            }
        }

        #region  构建出厂机型数据

        /// <summary>
        /// 设置整个机器的字节数据
        /// </summary>
        public bool GetAllInfor()
        {
            // Every field starts from the value a new ProgramData gives it. Each packed byte is
            // built by OR-ing in masked values, so any bits no setting covers keep that starting
            // value.
            RM15DataModel.ProgramData obj = new RM15DataModel.ProgramData();
            try
            {
                // All eleven section keys must be present, otherwise the method returns false and
                // leaves Allbytes as it was. Commissioning data is not required here.
                if (RM15_Table == null
                    || !RM15_Table.ContainsKey("RM15_ParaData")
                    || !RM15_Table.ContainsKey("RM15_SettingsData")
                    || !RM15_Table.ContainsKey("RM15_ChannelData")
                    || !RM15_Table.ContainsKey("RM15_USAChannelData")
                    || !RM15_Table.ContainsKey("RM15_INTChannelData")
                    || !RM15_Table.ContainsKey("RM15_CANChannelData")
                    || !RM15_Table.ContainsKey("RM15_ProChannelData")
                    || !RM15_Table.ContainsKey("RM15_ScanData")
                    || !RM15_Table.ContainsKey("RM15_EmerData")
                    || !RM15_Table.ContainsKey("RM15_NOAAData")
                    || !RM15_Table.ContainsKey("RM15_FMData")
                  )
                {
                    return false;
                }

                // The header magic is the ASCII bytes of this four-character text.
                byte[] mds = Encoding.ASCII.GetBytes("RCDB");

                obj.radioHead.Magic = mds.Take(4).ToArray();

                //获取机器参数
                RM15_Para radioInfo = RM15_Table["RM15_ParaData"] as RM15_Para;
                if (radioInfo != null)
                {
                    // The total length and the tuner data offset are copied from the values read
                    // from the radio, not recomputed from the data being built.
                    obj.radioHead.length = (uint)radioInfo.AllLength;
                    obj.radioHead.TunerDataOff = (ushort)radioInfo.TunerDataOff;

                    //型号
                    if (!string.IsNullOrEmpty(radioInfo.MachineCode))
                    {
                        byte[] mc = Encoding.ASCII.GetBytes(radioInfo.MachineCode);
                        // At most 32 bytes are copied. A shorter model string leaves the rest of
                        // the field at its starting value.
                        Array.Copy(mc, obj.radioInfo.ModelNumber, mc.Length > 32 ? 32 : mc.Length);
                    }

                    //硬件版本
                    if (!string.IsNullOrEmpty(radioInfo.FirmwareVersion))
                    {
                        // Removing "V" and "." turns "V1.2" into "12", and only two bytes are
                        // kept. A version such as "V1.10" becomes "110" and is stored as "11".
                        byte[] fw = Encoding.ASCII.GetBytes(radioInfo.FirmwareVersion.Replace("V", "").Replace(".", ""));
                        Array.Copy(fw, obj.radioInfo.HardwareVersion, fw.Length > 2 ? 2 : fw.Length);
                    }
                    //编号
                    if (!string.IsNullOrEmpty(radioInfo.SerialNumber))
                    {
                        byte[] sn = Encoding.ASCII.GetBytes(radioInfo.SerialNumber);
                        Array.Copy(sn, obj.radioInfo.SerialNumber, sn.Length > 16 ? 16 : sn.Length);
                    }
                    //频段
                    obj.radioInfo.FreqMin = (uint)((radioInfo.FrequencyStart ?? 0) * 1000000);
                    obj.radioInfo.FreqMax = (uint)((radioInfo.FrequencyEnd ?? 0) * 1000000);
                    //销售地
                    obj.radioInfo.SaleTerr = (ushort)(radioInfo.SaleArea ?? 0);
                    //支持模式
                    obj.radioInfo.RadioMode = (byte)((obj.radioInfo.RadioMode) | ((radioInfo.DigitalMode ?? 0) & 0xF0));
                    obj.radioInfo.RadioMode = (byte)((obj.radioInfo.RadioMode) | (radioInfo.AnalogMode ?? 0));
                    //dataVer
                    if (!string.IsNullOrEmpty(radioInfo.DataVer))
                    {
                        // Hex text is written back with the bytes swapped to match how
                        // HandleReciverEvent printed them. For example, "1234" gives DataVer[1] =
                        // 0x12 and DataVer[0] = 0x34.
                        byte[] bys_Dver = DataConvertUtil.HexStrTobyte(radioInfo.DataVer);
                        if (bys_Dver.Length > 0)
                            obj.radioVer.DataVer[1] = bys_Dver[0];
                        if (bys_Dver.Length > 1)
                            obj.radioVer.DataVer[0] = bys_Dver[1];
                    }
                    //soft
                    if (!string.IsNullOrEmpty(radioInfo.SoftVer))
                    {
                        string[] bys_soft = radioInfo.SoftVer.Replace("V", "").Split('.');
                        for (int i = 0; i < bys_soft.Length; i++)
                        {
                            if (i >= 4)
                                break;
                            if (Int32.TryParse(bys_soft[i], out var or))
                            {
                                obj.radioVer.SoftVer[i] = Convert.ToByte(or);
                            }
                        }
                    }
                }

                //写入美国通用信道
                List<RM15_CHGroup> usaChList = RM15_Table["RM15_USAChannelData"] as List<RM15_CHGroup>;
                //写入欧洲通用信道
                List<RM15_CHGroup> intChList = RM15_Table["RM15_INTChannelData"] as List<RM15_CHGroup>;
                //写入加拿大通用信道
                List<RM15_CHGroup> canChList = RM15_Table["RM15_CANChannelData"] as List<RM15_CHGroup>;
                //写入其他设置
                RM15_Settings settingsData = RM15_Table["RM15_SettingsData"] as RM15_Settings;
                if (settingsData != null)
                {
                    // Both passwords are converted to their byte form by CommUtil from the
                    // settings' text.
                    obj.settingData.ReadPwd = CommUtil.GetPwdByteByStr(settingsData.Password_ReadFrequency);
                    obj.settingData.WritePwd = CommUtil.GetPwdByteByStr(settingsData.Password_WriteFrequency);

                    // The masks mirror the shifts used when parsing. For example, squelch 10,
                    // power 1 and tone 2 give 0x0A | 0x10 | 0x80 = 0x9A, the same byte
                    // HandleReciverEvent splits.
                    obj.settingData.SqlModeflag = (byte)(obj.settingData.SqlModeflag | (settingsData.SquelchLevel ?? 0) & 0x0F);
                    obj.settingData.SqlModeflag = (byte)(obj.settingData.SqlModeflag | ((settingsData.PowerLevel ?? 0) << 4) & 0xF0);
                    obj.settingData.SqlModeflag = (byte)(obj.settingData.SqlModeflag | ((settingsData.SingleToneSignal) << 6) & 0xC0);
                    obj.settingData.PowerSaving = (byte)(obj.settingData.PowerSaving | (settingsData.BatteryMode ?? 0) & 0x0F);
                    obj.settingData.PowerSaving = (byte)(obj.settingData.PowerSaving | ((settingsData.BatteryDelayTime ?? 0) << 4) & 0xF0);

                    obj.settingData.FunSwitch1 = (byte)(obj.settingData.FunSwitch1 | (settingsData.IsWx_Scan ?? 0) & 0x01);
                    obj.settingData.FunSwitch1 = (byte)(obj.settingData.FunSwitch1 | ((settingsData.IsFM ?? 0) << 1) & 0x02);
                    obj.settingData.FunSwitch1 = (byte)(obj.settingData.FunSwitch1 | ((settingsData.IsNR ?? 0) << 2) & 0x04);
                    obj.settingData.FunSwitch1 = (byte)(obj.settingData.FunSwitch1 | ((settingsData.IsPriorityScan ?? 0) << 3) & 0x08);
                    obj.settingData.FunSwitch1 = (byte)(obj.settingData.FunSwitch1 | ((settingsData.IsLowBatteryReminder ?? 0) << 4) & 0x10);
                    obj.settingData.FunSwitch1 = (byte)(obj.settingData.FunSwitch1 | ((settingsData.IsTimeScan ?? 0) << 5) & 0x20);
                    obj.settingData.FunSwitch1 = (byte)(obj.settingData.FunSwitch1 | ((settingsData.IsAutoScan ?? 0) << 6) & 0x40);

                    // Key lock is a bool, so its bit is set or cleared explicitly instead of being
                    // OR-ed in from a number.
                    obj.settingData.FunSwitch2 = settingsData.IskeyLock ? (byte)(obj.settingData.FunSwitch2 | 0x01) : (byte)(obj.settingData.FunSwitch2 & ~0x01);
                    obj.settingData.FunSwitch2 = (byte)(obj.settingData.FunSwitch2 | ((settingsData.IsBattery ?? 0) << 1) & 0x02);
                    obj.settingData.FunSwitch2 = (byte)(obj.settingData.FunSwitch2 | ((settingsData.Contrast ?? 0) << 2) & 0x04);
                    obj.settingData.FunSwitch2 = (byte)(obj.settingData.FunSwitch2 | ((settingsData.IsTouchTone ?? 0) << 3) & 0x08);
                    obj.settingData.FunSwitch2 = (byte)(obj.settingData.FunSwitch2 | ((settingsData.IsAutoBacklight ?? 0) << 4) & 0x30);
                    obj.settingData.FunSwitch2 = (byte)(obj.settingData.FunSwitch2 | ((settingsData.IsFallWater ?? 0) << 6) & 0x40);
                    obj.settingData.FunSwitch2 = (byte)(obj.settingData.FunSwitch2 | ((settingsData.IsEOTTone ?? 0) << 7) & 0x80);

                    obj.settingData.FunSwitch3 = (byte)(obj.settingData.FunSwitch3 | ((settingsData.IsFallWaterLight ?? 0) & 0x01));
                    obj.settingData.FunSwitch3 = (byte)(obj.settingData.FunSwitch3 | ((settingsData.IsFallWaterAlarm ?? 0) << 1) & 0x02);
                    obj.settingData.FunSwitch3 = (byte)(obj.settingData.FunSwitch3 | ((settingsData.IsFallWaterEnergySaving ?? 0) << 2) & 0x04);
                    obj.settingData.FunSwitch3 = (byte)(obj.settingData.FunSwitch3 | ((settingsData.IsFWEarPhone ?? 0) << 3) & 0x08);
                    obj.settingData.FunSwitch3 = (byte)(obj.settingData.FunSwitch3 | ((settingsData.ThreeWaitingSwitch ?? 0) << 5) & 0x20);
                    obj.settingData.FunSwitch3 = (byte)(obj.settingData.FunSwitch3 | ((settingsData.UKRecreationSwitch ?? 0) << 6) & 0x40);
                    obj.settingData.FunSwitch3 = (byte)(obj.settingData.FunSwitch3 | ((settingsData.ATISSwitch ?? 0) << 7) & 0x80);

                    // Power-up channels are narrowed to a byte, so values above 255 wrap.
                    obj.settingData.home1PwrupChnl[0] = (byte)(settingsData.ChannelUSAAIndex ?? 0);
                    obj.settingData.home1PwrupChnl[1] = (byte)(settingsData.ChannelINTAIndex ?? 0);
                    obj.settingData.home1PwrupChnl[2] = (byte)(settingsData.ChannelCANAIndex ?? 0);
                    obj.settingData.home2PwrupChnl = (byte)(settingsData.ChannelBIndex ?? 0);
                    
                    obj.settingData.MicMain = (byte)(settingsData.MIC ?? 0);
                    obj.settingData.SPKMain = (byte)(settingsData.SPKMain ?? 0);
                    obj.settingData.VoxSetting = (byte)(obj.settingData.VoxSetting | ((settingsData.Threshold_Vox ?? 0) & 0x0F));
                    obj.settingData.VoxSetting = (byte)(obj.settingData.VoxSetting | (((settingsData.VoxDelayTime ?? 0) << 4) & 0xF0));
                    obj.settingData.blLight = (byte)(obj.settingData.blLight | ((settingsData.BacklightBrightness ?? 0) & 0x0F));
                    obj.settingData.blLight = (byte)(obj.settingData.blLight | (((settingsData.BacklightTime ?? 0) << 4) & 0xF0));
                    obj.settingData.WXChannel = (byte)(settingsData.WxChannel ?? 0);
                    obj.settingData.CallTone = (byte)(settingsData.CallToneIndex ?? 0);
                    // If the USA group has active entries, the configured call channel is kept
                    // only when it is one of the active ChNum values. Otherwise the first active
                    // channel is used. For example, active {5,7} with a configured 9 writes 5.
                    // With no active entries, the configured value or 0 is written.
                    obj.settingData.CallChannel[0] = (byte)(usaChList != null && usaChList.Any(l => l.Status)
                        ? ((settingsData.USACallChannel != null && usaChList.Any(l => l.Status && l.ChNum == settingsData.USACallChannel)) ? settingsData.USACallChannel ?? 0 : usaChList.First(l => l.Status).ChNum)
                        : (settingsData?.USACallChannel ?? 0));
                    // The INT call channel is chosen by the same rule against the INT group.
                    obj.settingData.CallChannel[1] = (byte)(intChList != null && intChList.Any(l => l.Status)
                        ? ((settingsData.INTCallChannel != null && intChList.Any(l => l.Status && l.ChNum == settingsData.INTCallChannel)) ? settingsData.INTCallChannel ?? 0 : intChList.First(l => l.Status).ChNum)
                        : (settingsData?.INTCallChannel ?? 0));
                    // The CAN call channel is chosen by the same rule against the CAN group.
                    obj.settingData.CallChannel[2] = (byte)(canChList != null && canChList.Any(l => l.Status)
                        ? ((settingsData.CANCallChannel != null && canChList.Any(l => l.Status && l.ChNum == settingsData.CANCallChannel)) ? settingsData.CANCallChannel ?? 0 : canChList.First(l => l.Status).ChNum)
                        : (settingsData?.CANCallChannel ?? 0));
                    obj.settingData.ChannelMode = (byte)(settingsData?.ChannelMode ?? 0);
                    obj.settingData.Country = (byte)(settingsData?.CountryCategory ?? 0);
                    // The availability bits are packed in the same order HandleReciverEvent reads
                    // them: group flags in bits 0-3 and auto-discern flags in bits 4-6.
                    obj.settingData.ChannelAvailableSwitch =
                        (byte)(obj.settingData.ChannelAvailableSwitch | ((settingsData.USAChGroupAvailableSwitch ?? 0) & 0x01));
                    obj.settingData.ChannelAvailableSwitch =
                        (byte)(obj.settingData.ChannelAvailableSwitch | (((settingsData.INTChGroupAvailableSwitch ?? 0) << 1 )& 0x02));
                    obj.settingData.ChannelAvailableSwitch =
                        (byte)(obj.settingData.ChannelAvailableSwitch | (((settingsData.CANChGroupAvailableSwitch ?? 0) << 2) & 0x04));
                    obj.settingData.ChannelAvailableSwitch =
                        (byte)(obj.settingData.ChannelAvailableSwitch | (((settingsData.WXChGroupAvailableSwitch ?? 0) << 3 )& 0x08));
                    obj.settingData.ChannelAvailableSwitch =
                        (byte)(obj.settingData.ChannelAvailableSwitch | (((settingsData.USATXAutoDiscernSwitch ?? 0) << 4) & 0x10));
                    obj.settingData.ChannelAvailableSwitch =
                        (byte)(obj.settingData.ChannelAvailableSwitch | (((settingsData.INTTXAutoDiscernSwitch ?? 0) << 5) & 0x20));
                    obj.settingData.ChannelAvailableSwitch =
                        (byte)(obj.settingData.ChannelAvailableSwitch | (((settingsData.CANTXAutoDiscernSwitch ?? 0) << 6) & 0x40));
                    
                    // Only bits 0-2 of the scan-switch and home-switch bytes are used, one per
                    // zone in USA, INT, CAN order.
                    obj.settingData.ChannelScanSwitch =
                        (byte)(obj.settingData.ChannelScanSwitch | ((settingsData.USAChGroupScanSwitch ?? 0) & 0x01));
                    obj.settingData.ChannelScanSwitch =
                        (byte)(obj.settingData.ChannelScanSwitch | (((settingsData.INTChGroupScanSwitch ?? 0) << 1) & 0x02));
                    obj.settingData.ChannelScanSwitch =
                        (byte)(obj.settingData.ChannelScanSwitch | (((settingsData.CANChGroupScanSwitch ?? 0) << 2) & 0x04));

                    obj.settingData.ChannelTwoHomeSwitch =
                        (byte)(obj.settingData.ChannelTwoHomeSwitch | ((settingsData.USAChGroupDoubleHomeSwitch ?? 0) & 0x01));
                    obj.settingData.ChannelTwoHomeSwitch =
                        (byte)(obj.settingData.ChannelTwoHomeSwitch | (((settingsData.INTChGroupDoubleHomeSwitch ?? 0) << 1) & 0x02));
                    obj.settingData.ChannelTwoHomeSwitch =
                        (byte)(obj.settingData.ChannelTwoHomeSwitch | (((settingsData.CANChGroupDoubleHomeSwitch ?? 0) << 2) & 0x04));
                    
                    obj.settingData.ChannelThreeHomeSwitch =
                        (byte)(obj.settingData.ChannelThreeHomeSwitch | ((settingsData.USAChGroupThreeHomeSwitch ?? 0) & 0x01));
                    obj.settingData.ChannelThreeHomeSwitch =
                        (byte)(obj.settingData.ChannelThreeHomeSwitch | (((settingsData.INTChGroupThreeHomeSwitch ?? 0) << 1) & 0x02));
                    obj.settingData.ChannelThreeHomeSwitch =
                        (byte)(obj.settingData.ChannelThreeHomeSwitch | (((settingsData.CANChGroupThreeHomeSwitch ?? 0) << 2) & 0x04));
                    
                    // TXSetUp holds the timeout switch in bit 0 and the timeout alarm in bit 1.
                    obj.settingData.TXSetUp = (byte)(obj.settingData.TXSetUp | (settingsData.TOTSwitch ?? 0) & 0x01);
                    obj.settingData.TXSetUp = (byte)(obj.settingData.TXSetUp | (((settingsData.TimeoutAlarmSwitch ?? 0) << 1) & 0x02));

                    // The ID code is written only when it is exactly 10 characters long. Any other
                    // length leaves the field at its starting value.
                    if (!string.IsNullOrEmpty(settingsData.IDCode) && settingsData.IDCode.Length == 10)
                    {
                        obj.settingData.IDCode = Encoding.ASCII.GetBytes(settingsData.IDCode);
                    }
                }

                //频道列表
                List<RM15_CHGroup> proList = RM15_Table["RM15_ProChannelData"] as List<RM15_CHGroup>;
                // The section's list position i goes into channelList, while the channel details
                // go into the channelInfo slot named by ChNum. A ChNum past channelInfo is
                // skipped. When two entries share a ChNum, the later one overwrites the earlier
                // one.
                List<RM15_Channel> channelList = RM15_Table["RM15_ChannelData"] as List<RM15_Channel>;
                if (channelList != null && channelList.Count > 0)
                {
                    int channelNum = channelList?.Count ?? 0;
                    obj.channelData.channelNum = (byte)channelNum;
                    for (int i = 0; i < channelNum; i++)
                    {
                        var model = channelList[i];
                        if (i < obj.channelData.channelList.Length)
                        {
                            obj.channelData.channelList[i] = (byte)model.ChNum;
                        }

                        if (model.ChNum >= obj.channelData.channelInfo.Length)
                        {
                            continue;
                        }
                        RM15DataModel.ChannelInfo channelInfo = new RM15DataModel.ChannelInfo();
                        // ChannelPro is packed with the same bit layout that HandleReciverEvent
                        // reads.
                        channelInfo.ChannelPro = (byte)(channelInfo.ChannelPro | (model.BandWidth ?? 0) & 0x03);
                        channelInfo.ChannelPro = (byte)(channelInfo.ChannelPro | ((model.ChannelPower ?? 0) << 2 & 0x0C));
                        channelInfo.ChannelPro = (byte)(channelInfo.ChannelPro | ((model.TailElimination ?? 0) << 4 & 0x30));
                        channelInfo.ChannelPro = (byte)(channelInfo.ChannelPro | ((model.FixedBandWidth ?? 0) << 6 & 0x40));
                        channelInfo.ChannelPro = (byte)(channelInfo.ChannelPro | ((model.FixedPower ?? 0) << 7 & 0x80));

                        /*发射频率和接收频率，专业机型特殊处理*/
                        if (model.ChNum >= 103 && proList.Any(l => l.ChNum.Equals(model.ChNum) && !string.IsNullOrEmpty(l.ReciverFreStr)))
                        {
                            // This branch is reached for channels numbered 103 or higher that have
                            // a Pro entry with a non-empty receive frequency. Their frequencies
                            // come from the first such entry instead of from the channel list.
                            RM15_CHGroup proInfo = proList.Find(l =>
                                l.ChNum.Equals(model.ChNum) &&
                                !string.IsNullOrEmpty(l.ReciverFreStr));
                            channelInfo.RxFreq = (uint)((proInfo.ReciverFre ?? 0) * 1000000);
                            channelInfo.TxFreq = (uint)((proInfo.LaunchFre ?? 0) * 1000000);
                        }
                        else
                        {
                            // All other channels use their own megahertz values, converted to
                            // hertz with null treated as 0.
                            channelInfo.RxFreq = (uint)((model.ReciverFre ?? 0) * 1000000);
                            channelInfo.TxFreq = (uint)((model.LaunchFre ?? 0) * 1000000);
                        }

                        // The type is re-derived from the text and overwrites the stored value.
                        // "D…N" gives 2, any other "D…" gives 3, empty or "0" gives 0, and
                        // anything else gives 1.
                        model.ReciverValueType = (!string.IsNullOrEmpty(model.ReciverValueIndex) && model.ReciverValueIndex.StartsWith("D")) ? (model.ReciverValueIndex.EndsWith("N") ? 2 : 3) : ((string.IsNullOrEmpty(model.ReciverValueIndex) || model.ReciverValueIndex == "0") ? 0 : 1);

                        channelInfo.RxCtdcssType = (byte)(channelInfo.RxCtdcssType | ((model.ReciverValueType ?? 0) << 6 & 0xC0));
                        channelInfo.RxCtdcssType = (byte)(channelInfo.RxCtdcssType | ((model.ReciverTypeCode ?? 0) << 5 & 0x20));
                        if (double.TryParse(
                                model.ReciverValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ",
                                    "") ?? "", out double reValue))
                        {
                            // For D types the digits are read back as octal, so "D023N" becomes 23
                            // and then 19. Otherwise tenths are used, so "100" becomes 1000
                            // (0x3E8), which puts 3 into the type byte's low bits and 0xE8 into
                            // the value byte. A digit 8 or 9 in a D code makes the octal
                            // conversion throw, and the method returns false.
                            int ctdcss = model.ReciverValueType > 1
                                ? Convert.ToInt32(reValue.ToString(), 8)
                                : Convert.ToInt32(reValue * 10);
                            channelInfo.RxCtdcssType = (byte)(channelInfo.RxCtdcssType | ((ctdcss >> 8) & 0x0F));
                            channelInfo.RxCtdcssValue = (byte)(ctdcss & 0xFF);
                        }

                        // The squelch mode is stored as one byte, with null treated as 0.
                        channelInfo.RxSqlMode = (byte)(model.ReceiveSquelchMode ?? 0);

                        // The transmit type is re-derived from the text by the same rules as the
                        // receive type.
                        model.LaunchValueType = (!string.IsNullOrEmpty(model.LaunchValueIndex) && model.LaunchValueIndex.StartsWith("D")) ? (model.LaunchValueIndex.EndsWith("N") ? 2 : 3) : ((string.IsNullOrEmpty(model.LaunchValueIndex) || model.LaunchValueIndex == "0") ? 0 : 1);

                        channelInfo.TxCtdcssType = (byte)(channelInfo.TxCtdcssType | ((model.LaunchValueType ?? 0) << 6 & 0xC0));
                        channelInfo.TxCtdcssType = (byte)(channelInfo.TxCtdcssType | ((model.LaunchTypeCode ?? 0) << 5 & 0x20));
                        if (double.TryParse(
                                model.LaunchValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ",
                                    "") ?? "", out double lcValue))
                        {
                            // The transmit code is split into a high nibble and a low byte exactly
                            // as the receive code is.
                            int ctdcss = model.LaunchValueType > 1
                                ? Convert.ToInt32(lcValue.ToString(), 8)
                                : Convert.ToInt32(lcValue * 10);
                            channelInfo.TxCtdcssType = (byte)(channelInfo.TxCtdcssType | ((ctdcss >> 8) & 0x0F));
                            channelInfo.TxCtdcssValue = (byte)(ctdcss & 0xFF);
                        }

                        // The permission goes into bits 6-7 and the time into bits 0-5, so times
                        // above 63 lose their upper bits.
                        channelInfo.TxPermit = (byte)(channelInfo.TxPermit | ((model.LaunchPermissions ?? 0) << 6 & 0xC0));
                        channelInfo.TxPermit = (byte)(channelInfo.TxPermit | ((model.LaunchTime ?? 0) & 0x3F));

                        // Each bool sets or clears its own bit, mirroring the layout that
                        // HandleReciverEvent reads.
                        channelInfo.ChannelSwitch = (byte)(model.Companding ? (channelInfo.ChannelSwitch | 0x08) : (channelInfo.ChannelSwitch & ~0x08));
                        channelInfo.ChannelSwitch = (byte)(model.Scramble ? (channelInfo.ChannelSwitch | 0x04) : (channelInfo.ChannelSwitch & ~0x04));
                        channelInfo.ChannelSwitch = (byte)(model.OffLine ? (channelInfo.ChannelSwitch | 0x02) : (channelInfo.ChannelSwitch & ~0x02));
                        channelInfo.ChannelSwitch = (byte)(model.Reversal ? (channelInfo.ChannelSwitch | 0x01) : (channelInfo.ChannelSwitch & ~0x01));
                        //最高优先有效
                        obj.channelData.channelInfo[model.ChNum] = channelInfo;
                    }
                }
                //扫描列表
                List<RM15_Scan> scanList = RM15_Table["RM15_ScanData"] as List<RM15_Scan>;
                // The scan count is written as a byte. Position i in scanList receives
                // ScanSheetIndex, and the scan details go into the slot with that index. An index
                // past scanInfo is skipped.
                if (scanList != null && scanList.Count > 0)
                {
                    int scanNum = scanList?.Count ?? 0;
                    obj.scanData.scanNum = (byte)scanNum;
                    for (int i = 0; i < scanNum; i++)
                    {
                        var model = scanList[i];
                        if (i < obj.scanData.scanList.Length)
                        {
                            obj.scanData.scanList[i] = (byte)model.ScanSheetIndex;
                        }

                        if (model.ScanSheetIndex >= obj.scanData.scanInfo.Length)
                        {
                            continue;
                        }

                        RM15DataModel.ScanInfo scanInfo = new RM15DataModel.ScanInfo();
                        // A null alias makes GetBytes throw, which ends the method with false.
                        scanInfo.Alias = Encoding.ASCII.GetBytes(model.Alias);
                        scanInfo.ScanChannelConfig = (byte)(scanInfo.ScanChannelConfig | ((model.SpecifyTransmitChannel ?? 0) << 4 & 0xF0));
                        scanInfo.ScanChannelConfig = (byte)(scanInfo.ScanChannelConfig | ((model.CtdcssMode ?? 0) & 0x0F));

                        scanInfo.ScanHangConfig = (byte)(scanInfo.ScanHangConfig | ((model.HangTime ?? 0) << 4 & 0xF0));
                        scanInfo.ScanHangConfig = (byte)(model.IsTalkback ? (scanInfo.ScanHangConfig | 0x08) : (scanInfo.ScanHangConfig & ~0x08));
                        scanInfo.ScanHangConfig = (byte)(scanInfo.ScanHangConfig | ((model.ScanMode ?? 0) & 0x03));
                        // Each slot gets a newly built ScanInfo, so channel lists come only from
                        // the zone-group code below. That code fills slots 0 to 2 only.
                        scanInfo.TxChannel = (byte)model.TransmitChannel;
                        // The slot is chosen by ScanSheetIndex, so the order of scanList does not
                        // change where entries land.
                        obj.scanData.scanInfo[model.ScanSheetIndex] = scanInfo;
                    }
                }

                //0 默认分区为美国
                //分区名称
                Encoding.ASCII.GetBytes("USA").CopyTo(obj.zoneData.zoneInfo[0].Alias, 0);
                // Zone 0 receives the count and ChNum values of active USA entries, and scan slot
                // 0 receives those marked IsScan == 1. Every entry's Alias, active or not, is
                // parsed as UInt16, with null treated as "0". Non-numeric text, or more entries
                // than the target arrays hold, throws and returns false.
                if (usaChList != null && usaChList.Count > 0)
                {
                    if (usaChList.Any(l => l.Status))
                    {
                        //有效信道组数量
                        List<RM15_CHGroup> actUsaChList = usaChList.FindAll(l => l.Status);
                        obj.zoneData.zoneInfo[0].ChannelNum = (byte)actUsaChList.Count;
                        //信道序号
                        actUsaChList.Select(l=> (byte)l.ChNum).ToArray().CopyTo(obj.zoneData.zoneInfo[0].Channel_Num, 0);
                        if (actUsaChList.Any(l => (l.IsScan.HasValue && l.IsScan.Value == 1)))
                        {
                            List<RM15_CHGroup> actUsaScList = actUsaChList.FindAll(l => (l.IsScan.HasValue && l.IsScan.Value == 1));
                            obj.scanData.scanInfo[0].ScanChannel_Num = (byte)actUsaScList.Count;
                            actUsaScList.Select(l => (byte)l.ChNum).ToArray().CopyTo(obj.scanData.scanInfo[0].ScanChannel, 0);
                        }
                        else
                        {
                            // With no scanned entries, the scan slot's count is set to 0
                            // explicitly.
                            obj.scanData.scanInfo[0].ScanChannel_Num = 0;
                        }
                    }
                    //Alias
                    usaChList.Select(l => Convert.ToUInt16(l.Alias ?? "0")).ToArray()
                        .CopyTo(obj.zoneData.zoneInfo[0].Channel_Alias, 0);
                }
                else
                {
                    // An empty or missing USA group writes a count of 0 and leaves the channel and
                    // alias arrays at their starting values.
                    obj.zoneData.zoneInfo[0].ChannelNum = 0;
                }

                //1 默认分区为欧洲地区
                //分区名称
                Encoding.ASCII.GetBytes("INT").CopyTo(obj.zoneData.zoneInfo[1].Alias, 0);
                // The INT group fills zone 1 and scan slot 1 by the same pattern.
                if (intChList != null && intChList.Count > 0)
                {
                    if (intChList.Any(l => l.Status))
                    {
                        List<RM15_CHGroup> actIntChList = intChList.FindAll(l => l.Status);
                        obj.zoneData.zoneInfo[1].ChannelNum = (byte)actIntChList.Count;
                        //信道序号
                        actIntChList.Select(l => (byte)l.ChNum).ToArray()
                            .CopyTo(obj.zoneData.zoneInfo[1].Channel_Num, 0);
                        if (actIntChList.Any(l => (l.IsScan.HasValue && l.IsScan.Value == 1)))
                        {
                            List<RM15_CHGroup> actIntScList = actIntChList.FindAll(l => (l.IsScan.HasValue && l.IsScan.Value == 1));
                            obj.scanData.scanInfo[1].ScanChannel_Num = (byte)actIntScList.Count;
                            actIntScList.Select(l => (byte)l.ChNum).ToArray().CopyTo(obj.scanData.scanInfo[1].ScanChannel, 0);
                        }
                    }
                    //Alias
                    intChList.Select(l => Convert.ToUInt16(l.Alias ?? "0")).ToArray()
                        .CopyTo(obj.zoneData.zoneInfo[1].Channel_Alias, 0);
                }
                else
                {
                    // An empty INT group writes a count of 0 for zone 1.
                    obj.zoneData.zoneInfo[1].ChannelNum = 0;
                }

                //2 默认分区为加拿大地区
                //分区名称
                Encoding.ASCII.GetBytes("CAN").CopyTo(obj.zoneData.zoneInfo[2].Alias, 0);
                // The CAN group fills zone 2 and scan slot 2 by the same pattern.
                if (canChList != null && canChList.Count > 0)
                {
                    if (canChList.Any(l => l.Status))
                    {
                        List<RM15_CHGroup> actCanChList = canChList.FindAll(l => l.Status);
                        obj.zoneData.zoneInfo[2].ChannelNum = (byte)actCanChList.Count;
                        //信道序号
                        actCanChList.Select(l => (byte)l.ChNum).ToArray()
                            .CopyTo(obj.zoneData.zoneInfo[2].Channel_Num, 0);
                        if (actCanChList.Any(l => (l.IsScan.HasValue && l.IsScan.Value == 1)))
                        {
                            List<RM15_CHGroup> actCanScList = actCanChList.FindAll(l => (l.IsScan.HasValue && l.IsScan.Value == 1));
                            obj.scanData.scanInfo[2].ScanChannel_Num = (byte)actCanScList.Count;
                            actCanScList.Select(l => (byte)l.ChNum).ToArray().CopyTo(obj.scanData.scanInfo[2].ScanChannel, 0);
                        }
                    }
                    //Alias
                    canChList.Select(l => Convert.ToUInt16(l.Alias ?? "0")).ToArray()
                        .CopyTo(obj.zoneData.zoneInfo[2].Channel_Alias, 0);
                }
                else
                {
                    // An empty CAN group writes a count of 0 for zone 2.
                    obj.zoneData.zoneInfo[2].ChannelNum = 0;
                }

                //紧急报警
                List<RM15_Emer> emerList = RM15_Table["RM15_EmerData"] as List<RM15_Emer>;
                // Out-of-range sheet indexes are skipped before emgList is written, so such
                // entries leave no list byte either. Details are stored at the slot named by
                // AlarmSheetIndex.
                if (emerList != null && emerList.Count > 0)
                {
                    int emerNum = emerList?.Count ?? 0;
                    obj.emgData.emgNum = (byte)emerNum;
                    for (int i = 0; i < emerNum; i++)
                    {
                        var model = emerList[i];
                        if (model.AlarmSheetIndex >= obj.emgData.emgInfo.Length)
                        {
                            continue;
                        }
                        if (i < obj.emgData.emgList.Length)
                        {
                            obj.emgData.emgList[i] = (byte)(model?.AlarmSheetIndex ?? 0);
                        }
                        RM15DataModel.EmgInfo emgInfo = new RM15DataModel.EmgInfo();
                        // Emergency bytes are packed with the same nibble and bit layout that
                        // HandleReciverEvent reads. Bits 0-3 of AlarmAndBKTxAndSqlMode are left at
                        // 0.
                        emgInfo.EmgTypeAndMode = (byte)(emgInfo.EmgTypeAndMode | ((model?.AlarmType ?? 0) << 4 & 0xF0));
                        emgInfo.EmgTypeAndMode = (byte)(emgInfo.EmgTypeAndMode | ((model?.AlarmMode ?? 0) & 0x0F));
                        emgInfo.EmgJumpChannel = (byte)(model?.AlarmRevertCh ?? 0);
                        emgInfo.AlarmAndBKTxAndSqlMode = (byte)(emgInfo.AlarmAndBKTxAndSqlMode | ((model.LocalAlarmTone ?? 0) << 7 & 0x80));
                        emgInfo.AlarmAndBKTxAndSqlMode = (byte)(emgInfo.AlarmAndBKTxAndSqlMode | ((model.AlarmSqlMode ?? 0) << 6 & 0x40));
                        emgInfo.AlarmAndBKTxAndSqlMode = (byte)(emgInfo.AlarmAndBKTxAndSqlMode | ((model.TXChannelType ?? 0) << 4 & 0x30));
                        emgInfo.EmgDurationAndCycle = (byte)(emgInfo.EmgDurationAndCycle | ((model.AlarmDuration ?? 0) << 4 & 0xF0));
                        emgInfo.EmgDurationAndCycle = (byte)(emgInfo.EmgDurationAndCycle | ((model.AlarmCycle ?? 0) & 0x0F));
                        emgInfo.HotMicAndTxInterval = (byte)(emgInfo.HotMicAndTxInterval | ((model.AlarmMICTime ?? 0) << 4 & 0xF0));
                        emgInfo.HotMicAndTxInterval = (byte)(emgInfo.HotMicAndTxInterval | ((model.AlarmFiringInterval ?? 0) & 0x0F));

                        obj.emgData.emgInfo[(model?.AlarmSheetIndex ?? 0)] = emgInfo;
                    }
                }

                //NOAA
                List<RM15_NOAA> noaaList = RM15_Table["RM15_NOAAData"] as List<RM15_NOAA>;
                // NOAA entries whose Index is past the array are skipped. For the others, the
                // frequency is written at position i rather than at Index.
                if (noaaList != null && noaaList.Count > 0)
                {
                    int noaaNum = noaaList?.Count ?? 0;
                    obj.noaaData.noaaNum = (byte)noaaNum;
                    for (int i = 0; i < noaaNum; i++)
                    {
                        var model = noaaList[i];
                        if (model.Index >= obj.noaaData.noaaInfo.Length)
                        {
                            continue;
                        }
                        if (i < obj.noaaData.noaaList.Length)
                        {
                            obj.noaaData.noaaList[i] = (byte)model.Index;
                        }
                        obj.noaaData.noaaInfo[i].RxFreq = (uint)(model.Fre * 1000000);
                    }
                }

                //FM
                List<RM15_FM> fmList = RM15_Table["RM15_FMData"] as List<RM15_FM>;
                // fmList position i receives FMNum, and the details are stored at position i.
                // Entries whose FMNum is past fmInfo are skipped.
                if (fmList != null && fmList.Count > 0)
                {
                    int fmNum = fmList?.Count ?? 0;
                    obj.fmData.fmNum = (byte)fmNum;
                    for (int i = 0; i < fmNum; i++)
                    {
                        var model = fmList[i];
                        if (i < obj.fmData.fmList.Length)
                        {
                            obj.fmData.fmList[i] = (byte)model.FMNum;
                        }

                        if (model.FMNum >= obj.fmData.fmInfo.Length)
                        {
                            continue;
                        }
                        RM15DataModel.FMInfo fmInfo = new RM15DataModel.FMInfo();
                        if (!string.IsNullOrEmpty(model.Alias))
                        {
                            // The alias is cut to at most 12 ASCII bytes before it is copied into
                            // the field.
                            Encoding.ASCII.GetBytes(model.Alias).Take(12).ToArray().CopyTo(fmInfo.Alias, 0);
                        }
                        fmInfo.RxFreq = (uint)(model.Fre * 1000000);
                        // A missing frequency step defaults to 1.
                        fmInfo.FreqStep = (byte)(model.FreqStep ?? 1);
                        obj.fmData.fmInfo[i] = fmInfo;
                    }
                }

                // The whole structure is serialized into a new Allbytes. This is reached only if
                // no step threw, so a failed build leaves the earlier Allbytes in place.
                Allbytes = CommUtil.StructureToByteArray(obj);
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 根据分区名称获取频道组
        /// </summary>
        /// <param name="alias"></param>
        /// <param name="channelList"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private List<RM15_CHGroup> GetCHGroup(string alias, List<RM15_Channel> channelList, RM15DataModel.ProgramData data)
        {
            // A zone is matched when its Alias starts with the ASCII bytes of the name, and the
            // first match is used. Each channel in the list gets one group entry, and Status is
            // true when its ChNum appears in the zone's Channel_Num.
            byte[] aliasBytes = Encoding.ASCII.GetBytes(alias);
            List<RM15_CHGroup> ls_CHList = new List<RM15_CHGroup>();
            if (data.zoneData.zoneInfo != null
                && data.zoneData.zoneInfo.Any(l => l.Alias.Take(aliasBytes.Length).SequenceEqual(aliasBytes)))
            {
                RM15DataModel.ZoneInfo zoneInfo =
                    data.zoneData.zoneInfo.First(l => l.Alias.Take(aliasBytes.Length).SequenceEqual(aliasBytes));
                for (int i = 0; i < channelList.Count; i++)
                {
                    RM15_CHGroup model = new RM15_CHGroup();
                    RM15_Channel channel = channelList[i];
                    if (zoneInfo.Channel_Num != null && zoneInfo.Channel_Num.Any(l => l.Equals((byte)channel.ChNum)))
                    {
                        model.Status = true;
                    }
                    else
                    {
                        model.Status = false;
                    }
                    model.ChNum = channel.ChNum;
                    model.ReciverFre = channel.ReciverFre;
                    model.ReciverFreStr = channel.ReciverFreStr;
                    model.LaunchFre = channel.LaunchFre;
                    model.LaunchFreStr = channel.LaunchFreStr;
                    // The zone alias is taken by list position i, not by ChNum. GetAllInfor writes
                    // aliases back in the same positional order.
                    if (i < zoneInfo.Channel_Alias.Length)
                    {
                        //分区通道别名
                        model.Alias = zoneInfo.Channel_Alias[i].ToString();
                    }
                    ls_CHList.Add(model);
                }
            }

            // The scan slot is matched by the same alias prefix. Channels found in its ScanChannel
            // get IsScan = 1, and all others keep their default IsScan.
            if (data.scanData.scanInfo != null
                && data.scanData.scanInfo.Any(l => l.Alias.Take(aliasBytes.Length).SequenceEqual(aliasBytes)))
            {
                RM15DataModel.ScanInfo scanInfo =
                    data.scanData.scanInfo.First(l => l.Alias.Take(aliasBytes.Length).SequenceEqual(aliasBytes));
                for (int i = 0; i < ls_CHList.Count; i++)
                {
                    RM15_CHGroup model = ls_CHList[i];
                    if (scanInfo.ScanChannel != null && scanInfo.ScanChannel.Any(l => l.Equals((byte)model.ChNum)))
                    {
                        model.IsScan = 1;
                    }
                }
            }

            // If no zone matches the name, the list is empty, and GetAllInfor then writes a
            // channel count of 0 for that zone.
            return ls_CHList;
        }
        #endregion
    }
}
