/*
 * Reads, edits, saves and writes radio settings for a family of handheld radio types chosen by
 * CurrentRadioType, holding every section in one static Hashtable under string keys such as
 * "SYVENEX_ChannelData". On a read, Allbytes is filled from the serial port, and
 * HandleReciverEvent unpacks it as ProgramData or B5ProgramData and turns each section into
 * editable models. On a write, GetAllInfor checks that the needed keys exist, and the Set* methods
 * pack the models into a freshly created struct whose bytes replace Allbytes before WriteAllBytes
 * runs. The "MateTalk B5" and "PR33" types use the B5 layout and extra bit mappings; every other
 * type uses the standard layout, which also carries NOAA data. Save and Open move the table to and
 * from JSON, and CreateBinFile appends tuning bytes to the packed settings.
 */
using CpsHelper.Comm;
using CpsHelper.Spec.SYVENEX;
using CpsHelper.Spec.SYVENEX.Model;
using CpsHelper.Spec.RB58;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.SYVENEX;
using ZentaRo.Model.Spec.RB58;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using static CpsHelper.Spec.SYVENEX.Model.SyvenexDataModel;

namespace CpsHelper.Spec
{
    /// <summary>
    /// Works on serial, Allbytes, CurrentRadioType, UpdateProgress and ClosePort, which this class
    /// does not declare. It keeps all edited data in the static table below, so the read, edit,
    /// save and write steps all share that one state.
    /// </summary>
    public class SYVENEXCps : RDTP_RRCP_ReadAndWrite
    {
        /// <summary>
        /// Shared by every instance because it is static, so creating a new SYVENEXCps does not
        /// clear it. Methods either replace it outright (InitFactoryDataByNewCps, Open,
        /// HandleReciverEvent) or change the models inside it in place (the Set* packers). It can
        /// be left null after a failed Open, and GetAllInfor and GetSpecName check for that.
        /// </summary>
        public static Hashtable SYVENEX_Table = new Hashtable();

        /// <summary>
        /// "SYVENEX4S" is not one of the B5 type strings, so with this default every branch takes
        /// the standard layout, and the factory defaults file name is built from this value.
        /// </summary>
        public SYVENEXCps()
        {
            CurrentRadioType = "SYVENEX4S";
        }

        public override void InitFactoryDataByNewCps()
        {
            // The table is replaced with the factory defaults for the current type, so any loaded
            // or edited data is dropped.
            SYVENEX_Table = GetFactoryData();

            // Hashtable.Add throws when the key already exists, so the key is checked first; Open
            // and HandleReciverEvent use the same pattern. In both branches the entry ends up
            // holding the current type.
            if (SYVENEX_Table.ContainsKey("CurrentRadioType"))
            {
                SYVENEX_Table["CurrentRadioType"] = CurrentRadioType;
            }
            else
            {
                SYVENEX_Table.Add("CurrentRadioType", CurrentRadioType);
            }
        }

        /// <summary>
        /// 握手
        /// </summary>
        public override async Task<ReturnResult> Handshake(string com, string pwd = "00")
        {
            // Only PR33 sends the password; every other type shakes hands with an empty one.
            return await base.Handshake(com, CurrentRadioType == "PR33" ? pwd : "");
        }

        /// <summary>
        /// 读频
        /// </summary>
        public override async Task Read(string com)
        {
            // The log text is the current type followed by a fixed message.
            LogsUtil.Info($"{CurrentRadioType}开启读频");
            // When the port cannot be opened, nothing is read, "Fail" is reported with zero
            // progress and the port is closed anyway.
            if (serial.SerialOpen(com))
            {
                try
                {
                    // The receive buffer is sized to the non-B5 ProgramData struct for every radio
                    // type.
                    Allbytes = new byte[Marshal.SizeOf(new ProgramData())];
                    // ReadAllBytes fills Allbytes from the radio. The bytes are turned back into
                    // table entries by HandleReciverEvent, not by this method.
                    await ReadAllBytes();
                    // The port is closed on success as well as in both failure branches below.
                    ClosePort();
                }
                catch (Exception)
                {
                    // Any exception from the transfer is swallowed here and reported only through
                    // UpdateProgress as "Fail".
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    ClosePort();
                }
            }
            else
            {
                LogsUtil.Info($"{CurrentRadioType}开启读频：端口未连接");
                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
            }
        }

        /// <summary>
        /// 写频
        /// </summary>
        public override async Task Write(string com)
        {
            // Unlike Read, this method writes no log entry before opening the port.
            if (serial.SerialOpen(com))
            {
                try
                {
                    // The packet counter is reset to 0 and the status is set to WRITE before the
                    // bytes are built, so these values do not carry over from an earlier transfer.
                    serial.packageIndex = 0;
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.WRITE;
                    InitFactoryData();
                    // GetAllInfor packs the table into Allbytes. It also changes the models in the
                    // table in place, turning channel numbers into list positions and fixing some
                    // alarm fields, so after a write the table no longer matches what was edited.
                    // A false result stops the write with "Fail" reported as 1 of 1.
                    if (GetAllInfor())
                    {
                        var testSize = 250;
                        // The packed Allbytes built by GetAllInfor is what WriteAllBytes sends,
                        // with 250 passed as its size argument.
                        await WriteAllBytes(testSize);
                    }
                    else
                    {
                        UpdateProgress?.Invoke("Fail", 1, 1);
                        ClosePort();
                    }
                }
                catch (Exception)
                {
                    // Exceptions from packing or sending are swallowed and reported as "Fail", and
                    // the port is closed.
                    UpdateProgress?.Invoke("Fail", 1, 1);
                    ClosePort();
                }
            }
            else
            {
                // When the port cannot be opened, only "Fail" with zero progress is reported.
                UpdateProgress?.Invoke("Fail", 0, 0);
            }
        }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        public override bool Save(string filePath)
        {
            try
            {
                if (!SYVENEX_Table.ContainsKey("RadioType"))
                {
                    // RadioType is added only when missing, so a value already in the table is
                    // kept. SYVENEX and PR33 are kept as they are; every other type is saved as
                    // "B5".
                    SYVENEX_Table.Add("RadioType", CurrentRadioType == "SYVENEX" ? "SYVENEX" : CurrentRadioType == "PR33" ? "PR33" : "B5");
                }
                // The whole table, including CurrentRadioType, RadioType and any region or tuning
                // entries, is written as JSON. Any exception, including one from a null table, is
                // logged and turned into false.
                File.WriteAllText(filePath, JsonUtil.ToJson(SYVENEX_Table, false));

                // True only means the file was written; the table itself is not changed apart from
                // the RadioType entry added above.
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        public override Task<bool> Open(string filePath)
        {
            try
            {
                // The static table is replaced before the null check, so when the reader returns
                // null the table stays null. GetAllInfor and GetSpecName check for that. The
                // method does no awaiting and returns completed tasks.
                SYVENEX_Table = SYVENEXReader.ReadJsonFile_SYVENEXCps(filePath);
                if (SYVENEX_Table == null)
                {
                    return Task.FromResult(false);
                }
                if (SYVENEX_Table.ContainsKey("CurrentRadioType"))
                {
                    // The type from an opened file is replaced by the current one, so the table
                    // always matches the connected model.
                    SYVENEX_Table["CurrentRadioType"] = CurrentRadioType;
                }
                else
                {
                    SYVENEX_Table.Add("CurrentRadioType", CurrentRadioType);
                }
                // True is returned only after the reader produced a table and the type entry was
                // set.
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Builds the image that would be sent to the radio, without opening any port, and leaves
        /// it in Allbytes.
        /// </summary>
        public override bool CreateBinFile()
        {
            try
            {
                InitFactoryData();
                // GetAllInfor packs the settings into Allbytes first. When the tuning step below
                // then fails, false is returned but Allbytes still holds the packed settings.
                if (GetAllInfor())
                {
                    // Null when no tuning file was loaded with ReadJsonFile, when the stored model
                    // does not fit the current type, or when conversion throws.
                    var td = GetCommissioningData();
                    if (td == null)
                    {
                        return false;
                    }
                    // The bin image is the packed settings followed straight away by the tuning
                    // data. Allbytes is replaced with the combined array.
                    var bts = new byte[Allbytes.Length + td.Length];
                    // Example: with 300 packed bytes and 100 tuning bytes, the result is 400 bytes
                    // with the tuning data starting at offset 300.
                    Allbytes.CopyTo(bts, 0);
                    Array.Copy(td, 0, bts, Allbytes.Length, td.Length);
                    Allbytes = bts;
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

        /// <summary>
        /// Loads a tuning file and stores its model in the table for CreateBinFile to use later.
        /// </summary>
        public override bool ReadJsonFile(string filePath)
        {
            try
            {
                // MateTalk B5 and PR33 read tuning files in the RB58 format; every other type,
                // including an empty type, uses the SYVENEX tuner format.
                object model = string.IsNullOrEmpty(CurrentRadioType) || !(CurrentRadioType == "MateTalk B5" || CurrentRadioType == "PR33") ? (object)SYVENEXReader.ReadTunerJsonFileByFilePath(filePath) : (object)RB58Reader.GetRB58File(filePath);
                // A null model from either reader gives false and leaves any earlier tuning entry
                // in place.
                if (model == null)
                {
                    return false;
                }
                // The indexer adds or replaces the entry, so loading twice does not throw. The
                // stored object is an RB58_TunerModel or a SYVENEX_TunerModel depending on the
                // type at load time, and GetCommissioningData returns null if the type is changed
                // between loading and building the bin file.
                SYVENEX_Table["SYVENEX_CommissioningData"] = model;
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Converts the stored tuning model into bytes for the current radio type. Every failure,
        /// whether a missing entry, a model of the other kind or an exception, becomes null.
        /// </summary>
        private byte[] GetCommissioningData()
        {
            try
            {
                if (!SYVENEX_Table.ContainsKey("SYVENEX_CommissioningData"))
                {
                    return null;
                }
                // && binds tighter than ||, so PR33 takes this branch even when the null-or-empty
                // check fails.
                if (!string.IsNullOrEmpty(CurrentRadioType) && CurrentRadioType == "MateTalk B5" || CurrentRadioType == "PR33")
                {
                    if (!(SYVENEX_Table["SYVENEX_CommissioningData"] is RB58_TunerModel data1))
                    {
                        return null;
                    }
                    // B5 and PR33 tuning comes from an RB58-format model and is converted by
                    // GetB5CommissioningData.
                    return SYVENEXReader.GetB5CommissioningData(data1);
                }
                if (!(SYVENEX_Table["SYVENEX_CommissioningData"] is SYVENEX_TunerModel data))
                {
                    return null;
                }
                // Every other type converts a SYVENEX tuner model with GetTunerByteArys.
                return SYVENEXReader.GetTunerByteArys(data);
            }
            catch
            {
                return null;
            }
        }

        private void InitFactoryData()
        {

        }

        public override async Task HandleReciverEvent()
        {
            try
            {
                // The table is rebuilt from the bytes just read and then given the region channel
                // and scan defaults from the factory file. HandleReciverEvent does not add or
                // replace these keys, so a factory file without them leaves them out.
                SYVENEX_Table = new Hashtable();
                // B5 and PR33 decode Allbytes with the B5 struct and add no NOAA entry; every
                // other type uses the standard struct and adds NOAA data.
                if (CurrentRadioType == "MateTalk B5" || CurrentRadioType == "PR33")
                {
                    GetReadB5Data(SYVENEX_Table);
                }
                else
                {
                    GetReadData(SYVENEX_Table);
                }
                // The factory file is read again on every receive, so it also gets the scan region
                // copies made by GetFactoryData.
                var fd = GetFactoryData();
                if (fd.ContainsKey("SYVENEX_USChannelData"))
                {
                    // The as cast stores null when the factory value is not a channel list, and
                    // the key is still added.
                    SYVENEX_Table.Add("SYVENEX_USChannelData", fd["SYVENEX_USChannelData"] as List<SYVENEX_Channel>);
                }
                if (fd.ContainsKey("SYVENEX_EUChannelData"))
                {
                    SYVENEX_Table.Add("SYVENEX_EUChannelData", fd["SYVENEX_EUChannelData"] as List<SYVENEX_Channel>);
                }
                if (fd.ContainsKey("SYVENEX_USScanData"))
                {
                    SYVENEX_Table.Add("SYVENEX_USScanData", fd["SYVENEX_USScanData"] as List<SYVENEX_Scan>);
                }
                if (fd.ContainsKey("SYVENEX_EUScanData"))
                {
                    SYVENEX_Table.Add("SYVENEX_EUScanData", fd["SYVENEX_EUScanData"] as List<SYVENEX_Scan>);
                }
                // Neither unpacker adds this key to the fresh table, so on this path it is always
                // added with the current type.
                if (SYVENEX_Table.ContainsKey("CurrentRadioType"))
                {
                    SYVENEX_Table["CurrentRadioType"] = CurrentRadioType;
                }
                else
                {
                    SYVENEX_Table.Add("CurrentRadioType", CurrentRadioType);
                }
            }
            catch (Exception ex)
            {
                // A failure part-way leaves a partly filled table and is only logged; no "Fail"
                // progress is reported from here.
                LogsUtil.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Checks the table and packs it into Allbytes with the layout for the current type. It
        /// returns false when a needed key is missing or packing throws, for example on a tone or
        /// version string that cannot be converted.
        /// </summary>
        public bool GetAllInfor()
        {
            try
            {
                // All of these keys must be present before packing. Non-B5 radios also need NOAA
                // data. When any is missing the write stops and no bytes are built.
                if (SYVENEX_Table == null || !SYVENEX_Table.ContainsKey("SYVENEX_ParaData") || !SYVENEX_Table.ContainsKey("SYVENEX_SettingsData") || !SYVENEX_Table.ContainsKey("SYVENEX_ChannelData") || !SYVENEX_Table.ContainsKey("SYVENEX_ScanData") || !SYVENEX_Table.ContainsKey("SYVENEX_EmerData"))
                {
                    return false;
                }
                // B5 and PR33 pack without NOAA data, so they need only the five keys checked
                // above.
                if (CurrentRadioType == "MateTalk B5" || CurrentRadioType == "PR33")
                {
                    SetWriteB5Data();
                }
                else
                {
                    if (!SYVENEX_Table.ContainsKey("SYVENEX_NOAAData"))
                    {
                        return false;
                    }
                    SetWriteData();
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
            // True is reached only after SetWriteData or SetWriteB5Data has replaced Allbytes.
            return true;
        }

        private void GetReadData(Hashtable SYVENEX_Table)
        {
            // Allbytes is decoded from offset 0. Read sized it to exactly ProgramData, so the
            // struct fills the whole buffer.
            var model = CommUtil.ByteArrayToStruct<ProgramData>(Allbytes, 0);
            // The hardware and version data become one SYVENEX_Para entry, with the soft version
            // in the standard, non-B5 form.
            var paraInfo = GetParaInfo(model.radioHead, model.radioInfo, model.radioVer);
            SYVENEX_Table.Add("SYVENEX_ParaData", paraInfo);
            var emerInfo = GetEmerList(model.emgData);
            var settingInfo = GetSettingInfo(model.settingData);
            // The settings show the alarm type of the first emergency entry. It is null when the
            // emergency list is empty.
            settingInfo.AlarmType = emerInfo?.FirstOrDefault()?.AlarmType;
            SYVENEX_Table.Add("SYVENEX_EmerData", emerInfo);
            SYVENEX_Table.Add("SYVENEX_SettingsData", settingInfo);
            // The channel list is keyed by display position; channelList from the radio says which
            // storage slot each position uses.
            SYVENEX_Table.Add("SYVENEX_ChannelData", GetChList(model.channelData));
            SYVENEX_Table.Add("SYVENEX_ScanData", GetScanList(model.scanData));
            // NOAA frequencies are added only on this standard path; GetAllInfor requires them for
            // non-B5 writes.
            SYVENEX_Table.Add("SYVENEX_NOAAData", GetNOAAList(model.noaaData));

            // Sale area 2 selects region 2; any other value falls back to region 1.
            new SYVENEX_LeftMenu().SetSaleArea(paraInfo.SaleArea == 2 ? 2 : 1);
        }
        private void GetReadB5Data(Hashtable SYVENEX_Table)
        {
            // The same buffer is decoded with the B5 layout.
            var model = CommUtil.ByteArrayToStruct<B5ProgramData>(Allbytes, 0);
            // IsB5 makes GetParaInfo print the soft version bytes in stored order without padding.
            var paraInfo = GetParaInfo(model.radioHead, model.radioInfo, model.radioVer, true);
            SYVENEX_Table.Add("SYVENEX_ParaData", paraInfo);
            var emerInfo = GetEmerList(model.emgData);
            var settingInfo = GetB5SettingInfo(model.settingData);
            // GetEmerList never returns null, so Any only checks that there is at least one
            // emergency entry.
            if (CurrentRadioType == "PR33" && emerInfo.Any())
            {
                var alarmType = emerInfo.FirstOrDefault()?.AlarmType;
                // For PR33 the long-press key value also carries the alarm type. The value 10 is
                // kept as is; otherwise the first alarm's type 1 maps to 14 and any other type
                // maps to 13. SetB5SettingsData reverses this.
                settingInfo.Custom_Long = settingInfo.Custom_Long == 10 ? 10 : alarmType == 1 ? 14 : 13;
            }
            settingInfo.AlarmType = emerInfo?.FirstOrDefault()?.AlarmType;
            // Channels are decoded before TOT and the scan list below, because both read from this
            // list.
            var channelInfo = GetB5ChList(model.channelData);
            // B5 has no global TOT field, so it is taken from the first channel's transmit time,
            // or 0 when there are no channels.
            settingInfo.TOT = channelInfo?.FirstOrDefault()?.LaunchTime ?? 0;
            SYVENEX_Table.Add("SYVENEX_EmerData", emerInfo);
            SYVENEX_Table.Add("SYVENEX_SettingsData", settingInfo);
            SYVENEX_Table.Add("SYVENEX_ChannelData", channelInfo);
            // GetB5ScanList also sets ScanAdd on the channel models in channelInfo, so those
            // channels get their scan flags only after this call. No NOAA entry is added for B5.
            SYVENEX_Table.Add("SYVENEX_ScanData", GetB5ScanList(model.scanData, channelInfo));
        }

        /// <summary>
        /// Any exception is logged, and the partly filled model is still returned, so callers
        /// always get a non-null SYVENEX_Para.
        /// </summary>
        private SYVENEX_Para GetParaInfo(SyvenexDataModel.RadioHead radioHead, SyvenexDataModel.RadioInfo radioInfo, SyvenexDataModel.RadioVer radioVer, bool IsB5 = false)
        {
            var data = new SYVENEX_Para();
            try
            {
                data.MachineCode = DataConvertUtil.BytesToStr(radioInfo.ModelNumber);
                data.AllLength = (int)radioHead.length;
                // AllLength and TunerDataOff are copied as they are so SetParaData can write the
                // same values back.
                data.TunerDataOff = (int)radioHead.TunerDataOff;
                // The version is built from the two hardware bytes, each turned into text on its
                // own, with "V" before and "." between. SetParaData strips "V" and "." and copies
                // at most two ASCII bytes back.
                data.FirmwareVersion = "V" + DataConvertUtil.BytesToStr(radioInfo.HardwareVersion, 0, 1) + "." + DataConvertUtil.BytesToStr(radioInfo.HardwareVersion, 1, 1);
                data.SerialNumber = DataConvertUtil.BytesToStr(radioInfo.SerialNumber);
                // Frequencies are stored in Hz and shown in MHz. Example: 462562500 gives
                // 462.5625. The write side multiplies by 1000000 and truncates to uint.
                data.FrequencyStart = (decimal)radioInfo.FreqMin / 1000000m;
                data.FrequencyEnd = (decimal)radioInfo.FreqMax / 1000000m;
                // SaleTerr decides the region: GetReadData sets region 2 only when this is 2.
                data.SaleArea = (int)radioInfo.SaleTerr;
                // Example: RadioMode 0x21 gives DigitalMode 0x20 (the nibble is not shifted down)
                // and AnalogMode 0x01.
                data.DigitalMode = radioInfo.RadioMode & 0xF0;
                data.AnalogMode = radioInfo.RadioMode & 0x0F;
                // The two bytes are shown high byte first, each as two hex digits, as the write
                // parses them. Example: {2,1} gives "0102".
                data.DataVer = radioVer.DataVer[1].ToString("X2") + radioVer.DataVer[0].ToString("X2");
                if (IsB5)
                {
                    data.SoftVer = $"V{radioVer.SoftVer[0]}.{radioVer.SoftVer[1]}.{radioVer.SoftVer[2].ToString()}.{radioVer.SoftVer[3].ToString()}";
                }
                else
                {
                    data.SoftVer = $"V{radioVer.SoftVer[3]}.{radioVer.SoftVer[2].ToString().PadLeft(2, '0')}.{radioVer.SoftVer[1].ToString().PadLeft(2, '0')}.{radioVer.SoftVer[0].ToString().PadLeft(2, '0')}";
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error("EZTALKCPS:GetParaInfo :" + ex.ToString());
            }
            return data;
        }
        /// <summary>
        /// Splits the packed standard settings bytes into separate fields. Bits of SqlModeflag and
        /// FunSwitch1 that are not masked here are not read. On an exception the partly filled
        /// settings are returned.
        /// </summary>
        private SYVENEX_Settings GetSettingInfo(SyvenexDataModel.SettingData settingData)
        {
            var data = new SYVENEX_Settings();
            try
            {
                data.SquelchLevel = settingData.SqlModeflag & 0x0F; //低四位  静噪等级
                data.SingleToneSignal = (settingData.SqlModeflag & 0xC0) >> 6; //高2位固定0
                // Example: PowerSaving 0x23 gives BatteryMode 3 (low nibble) and BatteryDelayTime
                // 2 (high nibble). SetSettingsData packs them back the same way.
                data.BatteryMode = settingData.PowerSaving & 0x0F; //省电方式
                data.BatteryDelayTime = (settingData.PowerSaving & 0xF0) >> 4; //省电延时
                data.IsWx_Scan = Convert.ToBoolean(settingData.FunSwitch1 & 0x01); //0bit
                data.Is_Record = Convert.ToBoolean(settingData.FunSwitch1 & 0x02);  //1bit
                data.SaveRecordWay = (settingData.FunSwitch1 & 0x04) >> 2; //2bit
                data.RecordingRetentionFirst = Convert.ToBoolean(settingData.FunSwitch1 & 0x08);  //3bit
                data.IsLowBatteryReminder = Convert.ToBoolean(settingData.FunSwitch1 & 0x10);  //4bit
                data.IskeyLock = Convert.ToBoolean(settingData.FunSwitch2 & 0x01);  //0bit
                data.Language = (settingData.FunSwitch2 & 0x02) >> 1;  //1bit
                data.IsVoicePrompts = Convert.ToBoolean(settingData.FunSwitch2 & 0x04);  //2bit
                data.IsTouchTone = Convert.ToBoolean(settingData.FunSwitch2 & 0x08);  //3bit
                data.IsTransmissionEndTone = Convert.ToBoolean(settingData.FunSwitch2 & 0x10);  //4bit
                data.IsShock = Convert.ToBoolean(settingData.FunSwitch2 & 0x20);  //5bit
                data.IsFallWater = Convert.ToBoolean(settingData.FunSwitch2 & 0x40);  //6bit SYVENEX 没有操作
                data.IsEOTTone = Convert.ToBoolean(settingData.FunSwitch2 & 0x80);  //7bit SYVENEX 没有操作
                // Both power-up channels keep the raw byte from the radio.
                data.ChannelAIndex = (int)settingData.home1PwrupChnl;  //13 A区开机信道
                data.ChannelBIndex = (int)settingData.home2PwrupChnl;             //14 B区开机信道
                data.MIC = (int)settingData.MicMain;  //15
                data.SPKMain = (int)settingData.SPKMain;  //16
                // Example: VoxSetting 0x25 gives threshold 5 and delay 2.
                data.Threshold_Vox = settingData.VoxSetting & 0x0F;  //17 低4位VOX门限
                data.VoxDelayTime = (settingData.VoxSetting & 0xF0) >> 4;   //高4位VOX延时
                data.BacklightBrightness = settingData.blLight & 0x0F;  //18.低4位背光亮度
                data.BacklightTime = (settingData.blLight & 0xF0) >> 4;  //高4位背光时长
                data.WxChannel = (int)settingData.WXChannel;  //19 WX优先频道
                data.CallToneIndex = (int)settingData.CallTone;  //21
                // Both custom key values are copied without change on the standard layout; only
                // PR33 remaps the long-press value.
                data.Custom_Short = settingData.Custom_Short;
                data.Custom_Long = settingData.Custom_Long;
            }
            catch (Exception ex)
            {
                LogsUtil.Error("EZTALKCPS:GetSettingInfo :" + ex.ToString());
            }
            return data;
        }
        /// <summary>
        /// B5 settings share some bit positions with the standard layout but give FunSwitch1 its
        /// own meaning. Language and voice prompts depend on the type, and the whole squelch byte
        /// is the level.
        /// </summary>
        private SYVENEX_Settings GetB5SettingInfo(SyvenexDataModel.B5SettingData settingData)
        {
            var data = new SYVENEX_Settings();
            try
            {
                // Unlike the standard layout, the whole byte is the squelch level, with no tone
                // bits.
                data.SquelchLevel = settingData.SqlModeflag;
                data.BatteryMode = settingData.PowerSaving & 0x0F;
                data.BatteryDelayTime = (settingData.PowerSaving & 0xF0) >> 4;
                data.CHLock = Convert.ToBoolean(settingData.FunSwitch1 & 0x01);
                if (CurrentRadioType == "PR33")
                {
                    // PR33 packs voice broadcast into two bits. Bit 2 clear gives 0 (off);
                    // otherwise bit 1 chooses between 1 and 2. Other B5 radios read it from zone.
                    data.VoiceBroadcastType = (settingData.FunSwitch1 & 0x04) == 0 ? 0 : (settingData.FunSwitch1 & 0x02) == 0 ? 1 : 2;
                    // The power switch is on whenever the battery mode nibble is non-zero.
                    // SetB5SettingsData writes it back as mode 3 or 0.
                    data.PowerSwitch = data.BatteryMode > 0;
                }
                else
                {
                    // Other B5 types read language from bit 1 and voice prompts from bit 2, the
                    // bits that PR33 uses for its broadcast type.
                    data.Language = (settingData.FunSwitch1 & 0x02) >> 1;
                    data.IsVoicePrompts = Convert.ToBoolean(settingData.FunSwitch1 & 0x04);
                    data.VoiceBroadcastType = settingData.zone;
                }
                // Bits 3 to 6 mean the same for every B5 type.
                data.IsLowBatteryReminder = Convert.ToBoolean(settingData.FunSwitch1 & 0x08);
                data.IsTransmissionEndTone = Convert.ToBoolean(settingData.FunSwitch1 & 0x10);
                data.IsTouchTone = Convert.ToBoolean(settingData.FunSwitch1 & 0x20);
                data.BluetoothRadioCallMatch = Convert.ToBoolean(settingData.FunSwitch1 & 0x40);
                data.ChannelAIndex = (int)settingData.home1PwrupChnl; 
                data.ChannelBIndex = (int)settingData.home2PwrupChnl;
                data.MIC = (int)settingData.MicMain;      
                data.Threshold_Vox = settingData.VoxSetting & 0x0F;
                data.VoxDelayTime = (settingData.VoxSetting & 0xF0) >> 4;
                data.Custom_Short = settingData.Custom_Short;
                data.Custom_Long = settingData.Custom_Long;
                // Bit 7 of FunSwitch1 is the VOX switch on this layout.
                data.IsVox = Convert.ToBoolean(settingData.FunSwitch1 & 0x80);
                // Bit 0 is the switch and bits 1-7 hold the value. Example: 0x07 gives switch on
                // with value 3.
                data.TailEliminationSwitch = Convert.ToBoolean(settingData.TailElimination & 0x01);
                data.TailElimination = (settingData.TailElimination & 0xFE) >> 1;
                // Both passwords are decoded over the full length of their byte fields.
                data.Password_ReadFrequency = DataConvertUtil.BytesToPassword(settingData.ReadPwd, 0, settingData.ReadPwd.Length, settingData.ReadPwd.Length);
                data.Password_WriteFrequency = DataConvertUtil.BytesToPassword(settingData.WritePwd, 0, settingData.WritePwd.Length, settingData.WritePwd.Length);
                // A VOX threshold above 9 read from the radio is replaced with 4.
                if (data.Threshold_Vox > 9)
                {
                    data.Threshold_Vox = 4;
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error("EZTALKCPS:GetSettingInfo :" + ex.ToString());
            }
            return data;
        }
        /// <summary>
        /// Builds one editable channel per channel the radio reports, with Index counting from 1.
        /// If a slot number is outside channelInfo, the indexing throws and the channels built so
        /// far are returned.
        /// </summary>
        private List<SYVENEX_Channel> GetChList(SyvenexDataModel.ChannelData channelData)
        {
            var data = new List<SYVENEX_Channel>();
            try
            {
                // channelNum comes from the radio, so the list length follows what the radio says,
                // not the array size.
                for (int i = 0; i < channelData.channelNum; i++)
                {
                    var model = new SYVENEX_Channel();
                    model.Index = i + 1;
                    if (i < channelData.channelList.Length)
                    {
                        model.ChNum = channelData.channelList[i];
                    }
                    
                    // channelList maps each display slot to a storage slot in channelInfo. When i
                    // is beyond channelList, ChNum keeps its default, so the lookup uses that
                    // default slot.
                    var item = channelData.channelInfo[model.ChNum];
                    // GetChItem decodes the bit fields of that storage slot into the model.
                    GetChItem(item, model);

                    data.Add(model);
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error("EZTALKCPS:GetChList :" + ex.ToString());
            }
            return data;
        }
        /// <summary>
        /// Same as GetChList but on the B5 channel struct, and PR33 always gets 16 entries.
        /// </summary>
        private List<SYVENEX_Channel> GetB5ChList(SyvenexDataModel.B5ChannelData channelData)
        {
            var data = new List<SYVENEX_Channel>();
            try
            {
                // PR33 always shows 16 channels, whatever channelNum the radio reports.
                var cha = CurrentRadioType == "PR33" ? 16 : (int)channelData.channelNum;
                for (int i = 0; i < cha; i++)
                {
                    var model = new SYVENEX_Channel();
                    model.Index = i + 1;
                    if (i < channelData.channelList.Length)
                    {
                        model.ChNum = channelData.channelList[i];
                    }

                    // For PR33 all 16 display positions are looked up, even when the radio holds
                    // fewer channels.
                    var item = channelData.channelInfo[model.ChNum];
                    GetChItem(item, model);

                    data.Add(model);
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error("EZTALKCPS:GetChList :" + ex.ToString());
            }
            return data;
        }
        /// <summary>
        /// Decodes every element of scanInfo, whether or not scanNum counts it, so the list length
        /// always equals the array length; ScanSheetIndex is the array position.
        /// </summary>
        private List<SYVENEX_Scan> GetScanList(SyvenexDataModel.ScanData scanData)
        {
            var data = new List<SYVENEX_Scan>();
            try
            {
                for (int i = 0; i < scanData.scanInfo.Length; i++)
                {
                    var model = new SYVENEX_Scan();
                    model.ScanSheetIndex = i;
                    var item = scanData.scanInfo[i];
                    model.SpecifyTransmitChannel = (item.ScanChannelConfig & 0xF0) >> 4;  //1 高4位指定发射信道
                    model.CtdcssMode = item.ScanChannelConfig & 0x0F;  //1 低4位亚音模式
                    model.HangTime = (item.ScanHangConfig & 0xF0) >> 4;  // 2 高4位延时时间
                    model.IsTalkback = Convert.ToBoolean(item.ScanHangConfig & 0x08);  //2 3bit开启回访
                    // Bit 2 of ScanHangConfig is not read here, and SetScanData does not set it
                    // either.
                    model.ScanMode = item.ScanHangConfig & 0x03;  // 2 低2位扫描方式
                    // ChannelsNum keeps the stored count even when the loop below reads fewer
                    // members.
                    model.ChannelsNum = (decimal)item.ScanChannel_Num;  //3 扫描频道数量
                    model.Channels = new List<int>();
                    // The count is clamped to the ScanChannel array length, so a count stored
                    // larger than the array cannot read past it.
                    var num = item.ScanChannel_Num > item.ScanChannel.Length ? item.ScanChannel.Length : item.ScanChannel_Num;
                    model.TransmitChannel = (int)item.TxChannel;
                    for (int j = 0; j < num; j++)
                    {
                        // Members keep the stored byte values. SetScanData rewrites them as list
                        // positions on write.
                        model.Channels.Add(Convert.ToInt32(item.ScanChannel[j]));
                    }
                    data.Add(model);
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error("EZTALKCPS:GetScanList :" + ex.ToString());
            }
            return data;
        }
        /// <summary>
        /// Returns at most one scan entry, decoded from the first record only. The members are not
        /// put on the scan but on the channels, as ScanAdd flags.
        /// </summary>
        private List<SYVENEX_Scan> GetB5ScanList(SyvenexDataModel.B5ScanData scanData, List<SYVENEX_Channel> ChannelList)
        {
            var data = new List<SYVENEX_Scan>();
            try
            {
                var model = new SYVENEX_Scan();
                model.ScanSheetIndex = 0;
                var item = scanData.scanInfo[0];
                model.SpecifyTransmitChannel = (item.ScanChannelConfig & 0xF0) >> 4;  //1 高4位指定发射信道
                model.CtdcssMode = item.ScanChannelConfig & 0x0F;  //1 低4位亚音模式
                model.HangTime = (item.ScanHangConfig & 0xF0) >> 4;  // 2 高4位延时时间
                model.IsTalkback = Convert.ToBoolean(item.ScanHangConfig & 0x08);  //2 3bit开启回访
                model.ScanMode = item.ScanHangConfig & 0x03;  // 2 低2位扫描方式
                // ChannelsNum is the stored count; Channels is not filled on this path.
                model.ChannelsNum = (decimal)item.ScanChannel_Num;  //3 扫描频道数量     
                model.TransmitChannel = (int)item.TxChannel;
                data.Add(model);
                // Only the first 32 channels can have a flag, because the bitmap is four bytes.
                for (int i = 0; i < ChannelList.Count; i++)
                {
                    if (i >= 32)
                    {
                        break;
                    }
                    // The scan membership bitmap covers up to 32 channels across four bytes, most
                    // significant byte first. Channel index i reads byte 3 - i/8, bit i%8, so
                    // index 0 is byte 3 bit 0 and index 9 is byte 2 bit 1.
                    ChannelList[i].ScanAdd = Convert.ToBoolean(((item.ScanChannel[3 - i / 8]) >> (i % 8)) & 1);
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error("EZTALKCPS:GetScanList :" + ex.ToString());
            }
            return data;
        }
        /// <summary>
        /// Decodes every element of emgInfo into an alarm entry, whatever emgNum says.
        /// </summary>
        private List<SYVENEX_Emer> GetEmerList(SyvenexDataModel.EmgData emgData)
        {
            var data = new List<SYVENEX_Emer>();
            try
            {
                for (int i = 0; i < emgData.emgInfo.Length; i++)
                {
                    var model = new SYVENEX_Emer();
                    model.AlarmSheetIndex = i;
                    var item = emgData.emgInfo[i];
                    model.AlarmSheetIndex = i;
                    // Example: EmgTypeAndMode 0x12 gives AlarmType 1 and AlarmMode 2.
                    model.AlarmType = (item.EmgTypeAndMode & 0xF0) >> 4;  //1  高4位报警类型
                    model.AlarmMode = item.EmgTypeAndMode & 0x0F;  //1 低4位报警方式
                    // The revert channel keeps the raw byte; SetEmerData writes 255 for a channel
                    // that does not match.
                    model.AlarmRevertCh = (int)item.EmgJumpChannel;  //2 指定发射信道
                    model.LocalAlarmTone = Convert.ToBoolean(item.AlarmAndBKTxAndSqlMode & 0x80);  // 3 本地报警提醒音 bit7
                    model.BackgroundTX = Convert.ToBoolean(item.AlarmAndBKTxAndSqlMode & 0x40);   // 3 后台发射开关 bit6          
                    model.AlarmSqlMode = (item.AlarmAndBKTxAndSqlMode & 0x30) >> 4;  //3 bit5、bit4报警发射静噪方式
                    // Example: EmgDurationAndCycle 0x35 gives duration 3 and cycle 5.
                    model.AlarmDuration = (item.EmgDurationAndCycle & 0xF0) >> 4;  // 4 高4位报警持续
                    model.AlarmCycle = item.EmgDurationAndCycle & 0x0F; //4 低4位报警周期
                    model.AlarmMICTime = (item.HotMicAndTxInterval & 0xF0) >> 4;  //5 高4位有效时间
                    model.AlarmFiringInterval = item.HotMicAndTxInterval & 0x0F; //5 低4位发射间隔
                    data.Add(model);
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error("EZTALKCPS:GetEmerList :" + ex.ToString());
            }
            return data;
        }
        /// <summary>
        /// Decodes every NOAA slot, whatever noaaNum says, with Index being the slot position.
        /// </summary>
        private List<SYVENEX_NOAA> GetNOAAList(SyvenexDataModel.NOAAData noaaData)
        {
            var data = new List<SYVENEX_NOAA>();
            try
            {
                for (int i = 0; i < noaaData.noaaInfo.Length; i++)
                {
                    var model = new SYVENEX_NOAA();
                    model.Index = i;
                    var item = noaaData.noaaInfo[i];
                    // Example: RxFreq 162550000 gives Fre 162.55 and FreStr "162.55000", always
                    // with five decimal places.
                    model.Fre = (decimal)item.RxFreq / 1000000m;
                    model.FreStr = $"{model.Fre:F5}";
                    data.Add(model);
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error("EZTALKCPS:GetChList :" + ex.ToString());
            }
            return data;
        }

        /// <summary>
        /// Packing starts from a freshly created struct, so the OR-based packers start from zero
        /// bits. Each packer gets the same channel list so it can turn channel numbers into list
        /// positions.
        /// </summary>
        private void SetWriteData()
        {
            var model = new ProgramData();
            SetParaData(ref model.radioHead, ref model.radioInfo, ref model.radioVer);
            // The as cast gives null for a missing or wrongly typed entry; the packers check for a
            // null list.
            var channelList = SYVENEX_Table["SYVENEX_ChannelData"] as List<SYVENEX_Channel>;
            SetSettingsData(channelList, ref model.settingData);
            SetChannelData(channelList, ref model.channelData);
            SetScanData(channelList, ref model.scanData);
            SetEmerData(channelList, ref model.emgData);
            SetNOAAData(ref model.noaaData);
            // Allbytes is replaced by the raw bytes of the packed struct, which is what Write
            // sends.
            Allbytes = CommUtil.StructureToByteArray(model);
        }
        private void SetWriteB5Data()
        {
            var model = new B5ProgramData();
            SetParaData(ref model.radioHead, ref model.radioInfo, ref model.radioVer);
            var channelList = SYVENEX_Table["SYVENEX_ChannelData"] as List<SYVENEX_Channel>;
            // This runs before the channel and emergency packers because, for PR33, it copies TOT
            // into every channel and sets the first alarm's type, which those packers then write.
            SetB5SettingsData(channelList, ref model.settingData);
            SetB5ChannelData(channelList, ref model.channelData);
            // B5 scan members come from the channels' ScanAdd flags rather than from the scan
            // entry's channel list.
            SetB5ScanData(channelList, ref model.scanData);
            SetEmerData(channelList, ref model.emgData);
            Allbytes = CommUtil.StructureToByteArray(model);
        }

        private void SetParaData(ref SyvenexDataModel.RadioHead radioHead, ref SyvenexDataModel.RadioInfo radioInfo, ref SyvenexDataModel.RadioVer radioVer)
        {
            // The four magic bytes are always written, even when the para entry is missing or of
            // another type.
            var bytes = Encoding.ASCII.GetBytes("RCDB");
            radioHead.Magic = bytes.Take(4).ToArray();
            // When the para entry is not a SYVENEX_Para, only the magic bytes are set and the rest
            // of the header stays zero.
            if (SYVENEX_Table["SYVENEX_ParaData"] is SYVENEX_Para model)
            {
                radioHead.length = (uint)model.AllLength;
                radioHead.TunerDataOff = (ushort)model.TunerDataOff;
                if (!string.IsNullOrEmpty(model.MachineCode))
                {
                    var data = Encoding.ASCII.GetBytes(model.MachineCode);
                    // At most 32 bytes are copied; a shorter model code leaves the remaining bytes
                    // zero.
                    Array.Copy(data, radioInfo.ModelNumber, data.Length > 32 ? 32 : data.Length);
                }
                if (!string.IsNullOrEmpty(model.FirmwareVersion))
                {
                    // Example: "V1.2" becomes "12", whose two ASCII bytes are copied.
                    var data = Encoding.ASCII.GetBytes(model.FirmwareVersion.Replace("V", "").Replace(".", ""));
                    Array.Copy(data, radioInfo.HardwareVersion, data.Length > 2 ? 2 : data.Length);
                }
                if (!string.IsNullOrEmpty(model.SerialNumber))
                {
                    var data = Encoding.ASCII.GetBytes(model.SerialNumber);
                    // At most 16 bytes of the serial number are copied.
                    Array.Copy(data, radioInfo.SerialNumber, data.Length > 16 ? 16 : data.Length);
                }
                // The decimal product is cast to uint, which drops any fraction below 1 Hz.
                radioInfo.FreqMin = (uint)(model.FrequencyStart * 1000000);
                radioInfo.FreqMax = (uint)(model.FrequencyEnd * 1000000);
                radioInfo.SaleTerr = (ushort)model.SaleArea;
                // DigitalMode holds the high nibble unshifted (as read), so it is OR-ed in as it
                // is, then the analog nibble from the next line.
                radioInfo.RadioMode = (byte)(radioInfo.RadioMode | (model.DigitalMode & 0xF0));
                radioInfo.RadioMode = (byte)(radioInfo.RadioMode | model.AnalogMode);
                if (!string.IsNullOrEmpty(model.DataVer))
                {
                    // HexStrTobyte turns the hex text back into bytes; an empty result leaves both
                    // bytes zero.
                    var data = DataConvertUtil.HexStrTobyte(model.DataVer);
                    if (data.Length != 0)
                    {
                        // DataVer is shown high byte first, so the first parsed byte goes to index
                        // 1. Example: "0102" gives DataVer[1]=0x01 and DataVer[0]=0x02.
                        radioVer.DataVer[1] = data[0];
                    }
                    if (data.Length > 1)
                    {
                        radioVer.DataVer[0] = data[1];
                    }
                }
                if (!string.IsNullOrEmpty(model.SoftVer))
                {
                    var strs = model.SoftVer.Replace("V", "").Split('.');
                    for (int i = 0; i < strs.Length; i++)
                    {
                        if (i >= 4)
                        {
                            break;
                        }
                        // A part that does not parse as an int leaves that byte zero.
                        // Convert.ToByte throws for a value outside 0-255, and that exception
                        // makes GetAllInfor return false.
                        if (int.TryParse(strs[i], out var res) && radioVer.SoftVer.Length >= i)
                        {
                            radioVer.SoftVer[radioVer.SoftVer.Length - 1 - i] = Convert.ToByte(res);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Packs the edited settings into the standard settings struct. It also rewrites the
        /// power-up channel fields of the table's settings object from channel numbers to list
        /// positions.
        /// </summary>
        private void SetSettingsData(List<SYVENEX_Channel> channelData, ref SyvenexDataModel.SettingData settingData)
        {
            if (SYVENEX_Table["SYVENEX_SettingsData"] is SYVENEX_Settings settings)
            {
                // Each password is turned into a byte buffer the length of the target field and
                // copied from offset 0.
                var readPwd = CommUtil.GetPwdByteByUTF8Str(settings.Password_ReadFrequency, settingData.ReadPwd.Length);
                readPwd.CopyTo(settingData.ReadPwd, 0);
                // The write password buffer is sized from ReadPwd's length, so it assumes both
                // fields are the same size.
                var writePwd = CommUtil.GetPwdByteByUTF8Str(settings.Password_WriteFrequency, settingData.ReadPwd.Length);
                writePwd.CopyTo(settingData.WritePwd, 0);
                // These fields are built with OR onto a freshly created struct that is zero, so
                // each field holds only the bits packed here.
                settingData.SqlModeflag = (byte)(settingData.SqlModeflag | settings.SquelchLevel);  //静噪等级
                // The single-tone value goes to bits 6-7. Example: squelch 5 and tone 1 give 0x45.
                settingData.SqlModeflag = (byte)(settingData.SqlModeflag | (settings.SingleToneSignal << 6));  //高2位固定0
                settingData.PowerSaving = (byte)(settingData.PowerSaving | (settings.BatteryMode ?? 0));
                // Example: mode 3 and delay 2 give PowerSaving 0x23, the reverse of
                // GetSettingInfo.
                settingData.PowerSaving = (byte)(settingData.PowerSaving | ((settings.BatteryDelayTime ?? 0) << 4));

                // The clearing branches have nothing to clear on a fresh struct; only the setting
                // branches change bits.
                settingData.FunSwitch1 = settings.IsWx_Scan ? (byte)(settingData.FunSwitch1 | 0x01) : (byte)(settingData.FunSwitch1 & ~0x01);  //0bit
                settingData.FunSwitch1 = settings.Is_Record == true ? (byte)(settingData.FunSwitch1 | 0x02) : (byte)(settingData.FunSwitch1 & ~0x02); //1bit
                // SaveRecordWay goes to bit 2 without a mask.
                settingData.FunSwitch1 = (byte)(settingData.FunSwitch1 | (settings.SaveRecordWay << 2));  //2bit
                settingData.FunSwitch1 = (settings.RecordingRetentionFirst ? (byte)(settingData.FunSwitch1 | 0x08) : (byte)(settingData.FunSwitch1 & ~0x08));  //3bit
                settingData.FunSwitch1 = (settings.IsLowBatteryReminder ? (byte)(settingData.FunSwitch1 | 0x10) : (byte)(settingData.FunSwitch1 & ~0x10));  //4bit
                settingData.FunSwitch2 = (settings.IskeyLock ? (byte)(settingData.FunSwitch2 | 0x01) : (byte)(settingData.FunSwitch2 & ~0x01));  //0bit
                // Language goes to bit 1 without a mask; a null language leaves the bit clear.
                settingData.FunSwitch2 = (byte)(settingData.FunSwitch2 | ((settings.Language ?? 0) << 1));  //1bit
                settingData.FunSwitch2 = (settings.IsVoicePrompts ? (byte)(settingData.FunSwitch2 | 0x04) : (byte)(settingData.FunSwitch2 & ~0x04));  //2bit
                settingData.FunSwitch2 = (settings.IsTouchTone ? (byte)(settingData.FunSwitch2 | 0x08) : (byte)(settingData.FunSwitch2 & ~0x08));  //3bit
                settingData.FunSwitch2 = (settings.IsTransmissionEndTone ? (byte)(settingData.FunSwitch2 | 0x10) : (byte)(settingData.FunSwitch2 & ~0x10));  //4bit
                settingData.FunSwitch2 = (settings.IsShock ? (byte)(settingData.FunSwitch2 | 0x20) : (byte)(settingData.FunSwitch2 & ~0x20));  //5bit
                settingData.FunSwitch2 = (settings.IsFallWater ? (byte)(settingData.FunSwitch2 | 0x40) : (byte)(settingData.FunSwitch2 & ~0x40));  //6bit
                settingData.FunSwitch2 = (settings.IsEOTTone ? (byte)(settingData.FunSwitch2 | 0x80) : (byte)(settingData.FunSwitch2 & ~0x80));  //7bit
                // ChannelAIndex holds a channel number in the editor but a list position in the
                // radio. It is converted in place and falls back to position 0 when no channel
                // matches. Because the settings object itself changes, a second write converts
                // again.
                if (channelData != null && settings.ChannelAIndex != null && channelData.Any(l => l.ChNum.Equals(settings.ChannelAIndex)))
                {
                    settings.ChannelAIndex = channelData.FindIndex(l => l.ChNum.Equals(settings.ChannelAIndex));
                }
                else
                {
                    settings.ChannelAIndex = 0;
                }
                // The byte written is the position found above, or 0.
                settingData.home1PwrupChnl = (byte)(settings.ChannelAIndex ?? 0);  //13 A区开机信道
                // 255 means no B-zone power-up channel. An unmatched channel number also becomes
                // 255.
                if (settings.ChannelBIndex != 255 && channelData != null && channelData.Any(l => l.ChNum.Equals(settings.ChannelBIndex)))
                {
                    settings.ChannelBIndex = channelData.FindIndex(l => l.ChNum.Equals(settings.ChannelBIndex));
                }
                else
                {
                    settings.ChannelBIndex = 255;
                }
                settingData.home2PwrupChnl = (byte)(settings.ChannelBIndex ?? 255);  //14 B区开机信道
                settingData.MicMain = (byte)(settings.MIC ?? 0);  //15
                // MIC and speaker values are written as whole bytes; null gives 0.
                settingData.SPKMain = (byte)(settings.SPKMain ?? 0);  //16
                settingData.VoxSetting = (byte)(settingData.VoxSetting | (settings.Threshold_Vox ?? 0));
                // Example: threshold 5 and delay 2 give VoxSetting 0x25.
                settingData.VoxSetting = (byte)(settingData.VoxSetting | ((settings.VoxDelayTime ?? 0) << 4));  //17低4位VOX门限  高4位VOX延时
                settingData.blLight = (byte)(settingData.blLight | settings.BacklightBrightness);  //18.低4位背光亮度
                // Backlight brightness goes to the low nibble and its time to the high nibble.
                settingData.blLight = (byte)(settingData.blLight | ((settings.BacklightTime ?? 0) << 4));  //高4位背光时长
                settingData.WXChannel = (byte)(settings.WxChannel ?? 0);  //19 WX优先频道
                settingData.CallTone = (byte)(settings.CallToneIndex ?? 0);  //21
                settingData.Custom_Short = (byte)(settings.Custom_Short ?? 0);
                // The long-press value is written as it is on the standard layout.
                settingData.Custom_Long = (byte)(settings.Custom_Long ?? 0);
            }
        }
        /// <summary>
        /// Packs the edited settings into the B5 settings struct. For PR33 it first derives several
        /// fields from the PR33-only ones and writes TOT and the alarm type into other table
        /// entries.
        /// </summary>
        private void SetB5SettingsData(List<SYVENEX_Channel> channelData, ref SyvenexDataModel.B5SettingData settingData)
        {
            if (SYVENEX_Table["SYVENEX_SettingsData"] is SYVENEX_Settings settings)
            {
                // The emergency list is read here only so PR33 can set the first alarm's type.
                var emerList = SYVENEX_Table["SYVENEX_EmerData"] as List<SYVENEX_Emer>;
                if (CurrentRadioType == "PR33")
                {
                    // For PR33 the power switch and voice broadcast type stand in for the battery
                    // mode, language and voice-prompt flags. Those flags are derived here before
                    // the bit packing that follows.
                    settings.BatteryMode = settings.PowerSwitch ? 3 : 0;
                    // Example: broadcast type 2 gives language 1 and prompts on, 1 gives language
                    // 0 and prompts on, and 0 turns both off, matching how GetB5SettingInfo reads
                    // bits 1 and 2.
                    settings.Language = settings.VoiceBroadcastType == 2 ? 1 : 0;
                    settings.IsVoicePrompts = settings.VoiceBroadcastType > 0;
                    if (emerList != null && emerList.Any())
                    {
                        var emer = emerList.FirstOrDefault();
                        if (emer != null)
                        {
                            // This is the PR33 reverse of the read mapping: a long-press value of
                            // 14 means alarm type 1, and anything else means 0. It must run before
                            // SetEmerData, which SetWriteB5Data calls after this method.
                            emer.AlarmType = settings.Custom_Long == 14 ? 1 : 0;
                        }
                    }
                    if (channelData != null && channelData.Any())
                    {
                        foreach (var item in channelData)
                        {
                            if (item != null)
                            {
                                // For PR33 the single TOT setting is copied into every channel
                                // before the channels are packed. This matches the read side,
                                // which takes TOT from the first channel.
                                item.LaunchTime = settings.TOT ?? 0;
                            }
                        }
                    }
                    // Only 10 or 13 are written for PR33. 13 and 14 both become 13 here, and the
                    // alarm type set above keeps the difference.
                    settingData.Custom_Long = (byte)(settings.Custom_Long > 12 ? 13 : 10);
                }
                else
                {
                    // Other B5 types write the long-press value unchanged; null gives 0.
                    settingData.Custom_Long = (byte)(settings.Custom_Long ?? 0);
                }

                var readPwd = CommUtil.GetPwdByteByUTF8Str(settings.Password_ReadFrequency, settingData.ReadPwd.Length);
                readPwd.CopyTo(settingData.ReadPwd, 0);
                var writePwd = CommUtil.GetPwdByteByUTF8Str(settings.Password_WriteFrequency, settingData.ReadPwd.Length);
                writePwd.CopyTo(settingData.WritePwd, 0);
                // The whole byte is the squelch level, as GetB5SettingInfo reads it.
                settingData.SqlModeflag = (byte)(settings.SquelchLevel);  //静噪等级   
                // For PR33 this uses the BatteryMode set from the power switch above.
                settingData.PowerSaving = (byte)(settingData.PowerSaving | (settings.BatteryMode ?? 0));
                settingData.PowerSaving = (byte)(settingData.PowerSaving | ((settings.BatteryDelayTime ?? 0) << 4));

                settingData.FunSwitch1 = (settings.CHLock ? (byte)(settingData.FunSwitch1 | 0x01) : (byte)(settingData.FunSwitch1 & ~0x01));  //0bit               
                // For PR33 bits 1 and 2 carry the broadcast type through the Language and
                // IsVoicePrompts values derived above.
                settingData.FunSwitch1 = (byte)(settingData.FunSwitch1 | ((settings.Language ?? 0) << 1));  //1bit
                settingData.FunSwitch1 = (settings.IsVoicePrompts ? (byte)(settingData.FunSwitch1 | 0x04) : (byte)(settingData.FunSwitch1 & ~0x04));  //2bit
                settingData.FunSwitch1 = (settings.IsLowBatteryReminder ? (byte)(settingData.FunSwitch1 | 0x08) : (byte)(settingData.FunSwitch1 & ~0x08));  //3bit
                settingData.FunSwitch1 = (settings.IsTransmissionEndTone ? (byte)(settingData.FunSwitch1 | 0x10) : (byte)(settingData.FunSwitch1 & ~0x10));  //4bit
                settingData.FunSwitch1 = (settings.IsTouchTone ? (byte)(settingData.FunSwitch1 | 0x20) : (byte)(settingData.FunSwitch1 & ~0x20));  //5bit               
                settingData.FunSwitch1 = (settings.BluetoothRadioCallMatch ? (byte)(settingData.FunSwitch1 | 0x40) : (byte)(settingData.FunSwitch1 & ~0x40));  //6bit 开机匹配无线话咪
                // IsVox is OR-ed into bit 7; a null IsVox counts as off.
                settingData.FunSwitch1 |= (byte)((settings.IsVox == true ? 1 : 0) << 7);
                // The same channel-number to list-position change as in SetSettingsData, and it
                // changes the settings object in the same way.
                if (channelData != null && settings.ChannelAIndex != null && channelData.Any(l => l.ChNum.Equals(settings.ChannelAIndex)))
                {
                    settings.ChannelAIndex = channelData.FindIndex(l => l.ChNum.Equals(settings.ChannelAIndex));
                }
                else
                {
                    settings.ChannelAIndex = 0;
                }
                settingData.home1PwrupChnl = (byte)(settings.ChannelAIndex ?? 0);
                if (settings.ChannelBIndex != null && settings.ChannelBIndex != 255 && channelData != null && channelData.Any(l => l.ChNum.Equals(settings.ChannelBIndex)))
                {
                    settings.ChannelBIndex = channelData.FindIndex(l => l.ChNum.Equals(settings.ChannelBIndex));
                }
                else
                {
                    settings.ChannelBIndex = 255;
                }
                settingData.home2PwrupChnl = (byte)(settings.ChannelBIndex ?? 255);  //14 
                // The broadcast type is also written to the zone byte for every B5 type; null
                // gives 255.
                settingData.zone = (byte)(settings.VoiceBroadcastType ?? 255);  //15
                settingData.MicMain = (byte)(settings.MIC ?? 0);  //15
                settingData.VoxSetting = (byte)(settingData.VoxSetting | (settings.Threshold_Vox ?? 0));  //17低4位VOX门限  高4位VOX延时
                // Example: threshold 5 and delay 2 give VoxSetting 0x25.
                settingData.VoxSetting = (byte)(settingData.VoxSetting | (settings.VoxDelayTime ?? 0) << 4);  //17低4位VOX门限  高4位VOX延时
                settingData.Custom_Short = (byte)(settings.Custom_Short ?? 0);
                settingData.TailElimination = (byte)(settings.TailEliminationSwitch == true ? 1 : 0);
                // The value is masked to 7 bits and shifted above the switch bit. Example: switch
                // on with value 3 gives 0x07, which GetB5SettingInfo reads back as on and 3.
                settingData.TailElimination = (byte)(settingData.TailElimination | ((byte)(((settings.TailElimination ?? 0) & 0x7F) << 1)));
            }
        }
        /// <summary>
        /// Writes the channels in list order to slots 0, 1, 2 ... with channelList[i] = i, so any
        /// remapped storage order read from the radio is replaced by the identity order. An empty
        /// or null list leaves the channel section zero.
        /// </summary>
        private void SetChannelData(List<SYVENEX_Channel> channels, ref SyvenexDataModel.ChannelData channelData)
        {
            if (channels != null && channels.Count > 0)
            {
                var num = channels?.Count ?? 0;
                // The (byte) cast keeps only the low 8 bits of the count. The count includes
                // channels that the array bounds below skip.
                channelData.channelNum = (byte)num;
                for (int i = 0; i < num; i++)
                {
                    var model = channels[i];
                    if (i < channelData.channelList.Length && i < channelData.channelInfo.Length)
                    {
                        channelData.channelList[i] = (byte)i;
                        // SetChInfo also rewrites the tone type fields of the model in the table.
                        channelData.channelInfo[i] = SetChInfo(model);
                    }
                }
            }
        }
        /// <summary>
        /// The B5 version of SetChannelData, with the same identity slot order and count rules.
        /// </summary>
        private void SetB5ChannelData(List<SYVENEX_Channel> channels, ref SyvenexDataModel.B5ChannelData channelData)
        {
            if (channels != null && channels.Count > 0)
            {
                var num = channels?.Count ?? 0;
                channelData.channelNum = (byte)num;
                for (int i = 0; i < num; i++)
                {
                    var model = channels[i];
                    if (i < channelData.channelList.Length && i < channelData.channelInfo.Length)
                    {
                        channelData.channelList[i] = (byte)i;
                        // For PR33 each channel's LaunchTime was already set to TOT by
                        // SetB5SettingsData.
                        channelData.channelInfo[i] = SetChInfo(model);
                    }
                }
            }
        }
        /// <summary>
        /// Packs the scan entries into the standard scan struct, turning member and transmit
        /// channel numbers into list positions. It stores the converted values back into the
        /// table's scan models.
        /// </summary>
        private void SetScanData(List<SYVENEX_Channel> channelData, ref SyvenexDataModel.ScanData scanData)
        {
            var list = SYVENEX_Table["SYVENEX_ScanData"] as List<SYVENEX_Scan>;
            if (list != null && list.Count > 0)
            {
                var num = list?.Count ?? 0;
                // The count is the length of the scan list, even when some entries are skipped
                // below.
                scanData.scanNum = (byte)num;
                for (int i = 0; i < num; i++)
                {
                    var model = list[i];
                    if (i < scanData.scanList.Length)
                    {
                        // scanList holds, in list order, the sheet index of each entry.
                        scanData.scanList[i] = (byte)model.ScanSheetIndex;
                    }
                    // Each record is placed in the slot given by its ScanSheetIndex, and entries
                    // whose index is past the array are skipped.
                    if (model.ScanSheetIndex < scanData.scanInfo.Length)
                    {
                        var info = new SyvenexDataModel.ScanInfo();
                        // Shift happens before the mask, so only the low nibble of the transmit
                        // setting reaches bits 4-7.
                        info.ScanChannelConfig = (byte)(info.ScanChannelConfig | ((model.SpecifyTransmitChannel ?? 0) << 4 & 0xF0));
                        info.ScanChannelConfig = (byte)(info.ScanChannelConfig | ((model.CtdcssMode ?? 0) & 0x0F));
                        info.ScanHangConfig = (byte)(info.ScanHangConfig | (((model.HangTime ?? 0) << 4) & 0xF0));
                        info.ScanHangConfig = model.IsTalkback ? (byte)(info.ScanHangConfig | 0x08) : (byte)(info.ScanHangConfig & ~0x08);
                        info.ScanHangConfig = (byte)(info.ScanHangConfig | ((model.ScanMode ?? 0) & 0x3));
                        var channels = new List<int>();
                        if (channelData != null && model.Channels != null && model.Channels.Count > 0)
                        {
                            // Scan members are changed from channel numbers to zero-based list
                            // positions (Index - 1), keeping channel-list order. If no member
                            // matches, the scan is written with an empty member list.
                            if (model.Channels.Any(l => channelData.Any(k => k.ChNum.Equals(l))))
                            {
                                // Example: channels with ChNum 5, 7, 9 at Index 1, 2, 3 and
                                // members {9, 5} give members {5, 9} in channel-list order and
                                // positions {0, 2}.
                                var list2 = channelData.FindAll(l => model.Channels.Any(k => k.Equals(l.ChNum)));
                                model.Channels = list2.Select(l => l.ChNum).ToList();
                                channels = list2.Select(l => l.Index - 1).ToList();
                            }
                        }

                        // After this the model's member list holds list positions, not channel
                        // numbers.
                        model.Channels = channels;
                        // The stored count is clamped to the ScanChannel array length.
                        info.ScanChannel_Num = (byte)(model.Channels == null ? 0 : model.Channels.Count > info.ScanChannel.Length ? info.ScanChannel.Length : model.Channels.Count);
                        // The transmit channel is changed from a channel number to a list
                        // position; when it does not match, it falls back to 0.
                        if (channelData != null && model.TransmitChannel != null && channelData.Any(l => l.ChNum.Equals(model.TransmitChannel)))
                        {
                            model.TransmitChannel = channelData.FindIndex(l => l.ChNum.Equals(model.TransmitChannel));
                        }
                        else
                        {
                            model.TransmitChannel = 0;
                        }
                        info.TxChannel = (byte)(model.TransmitChannel ?? 0);
                        // Positions beyond the array length are dropped.
                        for (int j = 0; j < channels.Count; j++)
                        {
                            if (j >= info.ScanChannel.Length)
                            {
                                break;
                            }
                            info.ScanChannel[j] = (byte)(channels[j]);
                        }
                        scanData.scanInfo[model.ScanSheetIndex] = info;
                    }
                }
            }
        }
        /// <summary>
        /// Packs the B5 scan entries. Settings and transmit channel come from each scan entry, and
        /// membership comes from the channels' ScanAdd flags.
        /// </summary>
        private void SetB5ScanData(List<SYVENEX_Channel> channelData, ref SyvenexDataModel.B5ScanData scanData)
        {
            var list = SYVENEX_Table["SYVENEX_ScanData"] as List<SYVENEX_Scan>;
            if (list != null && list.Count > 0)
            {
                var num = list?.Count ?? 0;
                scanData.scanNum = (byte)num;
                for (int i = 0; i < num; i++)
                {
                    var model = list[i];
                    if (i < scanData.scanList.Length)
                    {
                        scanData.scanList[i] = (byte)model.ScanSheetIndex;
                    }

                    if (model.ScanSheetIndex < scanData.scanInfo.Length)
                    {
                        var info = new SyvenexDataModel.B5ScanInfo();
                        info.ScanChannelConfig = (byte)(info.ScanChannelConfig | ((model.SpecifyTransmitChannel ?? 0) << 4 & 0xF0));
                        info.ScanChannelConfig = (byte)(info.ScanChannelConfig | ((model.CtdcssMode ?? 0) & 0x0F));
                        info.ScanHangConfig = (byte)(info.ScanHangConfig | (((model.HangTime ?? 0) << 4) & 0xF0));
                        info.ScanHangConfig = model.IsTalkback ? (byte)(info.ScanHangConfig | 0x08) : (byte)(info.ScanHangConfig & ~0x08);
                        info.ScanHangConfig = (byte)(info.ScanHangConfig | ((model.ScanMode ?? 0) & 0x3));

                        // Same transmit channel conversion as SetScanData: a list position, or 0
                        // when nothing matches.
                        if (channelData != null && model.TransmitChannel != null && channelData.Any(l => l.ChNum.Equals(model.TransmitChannel)))
                        {
                            model.TransmitChannel = channelData.FindIndex(l => l.ChNum.Equals(model.TransmitChannel));
                        }
                        else
                        {
                            model.TransmitChannel = 0;
                        }
                        info.TxChannel = (byte)(model.TransmitChannel ?? 0);
                        if (channelData != null)
                        {
                            // When no channel is flagged, the member count and bitmap stay zero.
                            if (channelData.Any(l => l.ScanAdd))
                            {
                                // The count includes every flagged channel, even past index 31,
                                // though only the first 32 get bits.
                                info.ScanChannel_Num = (byte)channelData.Count(l => l.ScanAdd);
                                for (int j = 0; j < channelData.Count; j++)
                                {
                                    if (j >= 32)
                                    {
                                        break;
                                    }
                                    // This is the mirror of the bitmap read in GetB5ScanList:
                                    // index j sets byte 3 - j/8, bit j%8. Channels past index 31
                                    // are not stored.
                                    info.ScanChannel[3 - j / 8] |= (byte)((channelData[j].ScanAdd ? 1 : 0) << (j % 8));
                                }
                            }
                        }
                        // The B5 scan record is stored at loop position i, not at ScanSheetIndex.
                        scanData.scanInfo[i] = info;
                    }
                }
            }
        }
        /// <summary>
        /// Packs the alarm entries into the emergency struct. It forces several fields to fixed
        /// values, and the revert channel becomes a list position.
        /// </summary>
        private void SetEmerData(List<SYVENEX_Channel> channelData, ref SyvenexDataModel.EmgData emgData)
        {
            var list = SYVENEX_Table["SYVENEX_EmerData"] as List<SYVENEX_Emer>;
            if (list != null && list.Count > 0)
            {
                var num = list.Count;
                // The count is the whole list length, even when entries are skipped below.
                emgData.emgNum = (byte)num;
                for (int i = 0; i < num; i++)
                {
                    var model = list[i];
                    // Entries whose sheet index falls outside emgInfo are skipped. A null sheet
                    // index is written to slot 0.
                    if (model.AlarmSheetIndex != null && model.AlarmSheetIndex >= emgData.emgInfo.Length)
                    {
                        continue;
                    }
                    if (i < emgData.emgList.Length)
                    {
                        // emgList holds the sheet index of each entry, in list order.
                        emgData.emgList[i] = (byte)(model?.AlarmSheetIndex ?? 0);
                    }
                    var info = new SyvenexDataModel.EmgInfo();
                    // Only the low nibble of AlarmType reaches bits 4-7.
                    info.EmgTypeAndMode = (byte)(info.EmgTypeAndMode | ((model?.AlarmType ?? 0) << 4 & 0xF0));
                    // Alarm mode is forced to 0 and squelch mode to 1 below, and the local-tone
                    // bit is set and background TX cleared. Whatever was edited for these fields
                    // is overwritten, in the model too.
                    model.AlarmMode = 0;
                    info.EmgTypeAndMode = (byte)(info.EmgTypeAndMode | ((model?.AlarmMode ?? 0) & 0x0F));

                    // The revert channel becomes a list position, or 255 when it does not match
                    // any channel.
                    if (channelData != null && model.AlarmRevertCh != null && channelData.Any(l => l.ChNum.Equals(model.AlarmRevertCh)))
                    {
                        model.AlarmRevertCh = channelData.FindIndex(l => l.ChNum.Equals(model.AlarmRevertCh));
                    }
                    else
                    {
                        model.AlarmRevertCh = 255;
                    }
                    // The byte written is the position found above, or 255.
                    info.EmgJumpChannel = (byte)(model?.AlarmRevertCh ?? 255);
                    info.AlarmAndBKTxAndSqlMode = (byte)(info.AlarmAndBKTxAndSqlMode | 0x80);
                    info.AlarmAndBKTxAndSqlMode = (byte)(info.AlarmAndBKTxAndSqlMode & ~0x40);
                    model.AlarmSqlMode = 1;
                    // Squelch mode 1 sets bit 4, so with the local-tone bit this byte is 0x90.
                    info.AlarmAndBKTxAndSqlMode = (byte)(info.AlarmAndBKTxAndSqlMode | (((model?.AlarmSqlMode ?? 0) << 4) & 0x30));
                    info.EmgDurationAndCycle = (byte)(info.EmgDurationAndCycle | (((model?.AlarmDuration ?? 0) << 4) & 0xF0));
                    // Example: duration 3 and cycle 5 give 0x35, which GetEmerList reads back the
                    // same way.
                    info.EmgDurationAndCycle = (byte)(info.EmgDurationAndCycle | ((model?.AlarmCycle ?? 0) & 0x0F));
                    // The hot-mic time and transmit interval fields are not written; the byte is
                    // always zero.
                    info.HotMicAndTxInterval = 0;
                    // The record goes to the slot named by its sheet index, so two entries with
                    // the same index leave only the later one.
                    emgData.emgInfo[model?.AlarmSheetIndex ?? 0] = info;
                }
            }
        }
        /// <summary>
        /// Packs NOAA receive frequencies; an empty or missing list leaves the section zero.
        /// </summary>
        private void SetNOAAData(ref SyvenexDataModel.NOAAData noaaData)
        {
            var list = SYVENEX_Table["SYVENEX_NOAAData"] as List<SYVENEX_NOAA>;
            if (list != null && list.Count > 0)
            {
                var num = list?.Count ?? 0;
                noaaData.noaaNum = (byte)num;
                for (int i = 0; i < num; i++)
                {
                    var model = list[i];
                    // Entries whose Index is past the info array are skipped entirely, including
                    // their list entry.
                    if (model.Index < noaaData.noaaInfo.Length)
                    {
                        if (i < noaaData.noaaList.Length)
                        {
                            noaaData.noaaList[i] = (byte)(model.Index);
                        }
                        // The frequency goes to slot i while the list entry records model.Index.
                        // The two agree only when the indexes run 0, 1, 2 ... in order.
                        noaaData.noaaInfo[i].RxFreq = (uint)(model.Fre * 1000000);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the factory defaults table for the current type and adds US and EU copies of its
        /// scan lists.
        /// </summary>
        private Hashtable GetFactoryData()
        {
            // The factory file name is built from CurrentRadioType, so each radio type needs its
            // own defaults file.
            var ht = SYVENEXReader.ReadJsonFile_SYVENEXCps(AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/" + CurrentRadioType + "_出厂设置参数.json");//出厂设置文件
            // Without a scan entry in the factory file, no region keys are added. The Add calls
            // throw if the file already holds these keys.
            if (ht.ContainsKey("SYVENEX_ScanData"))
            {
                if (ht["SYVENEX_ScanData"] is List<SYVENEX_Scan> scans)
                {
                    // Two copies of the factory scan lists are kept: US keeps every member, while
                    // EU is trimmed to the first 16 channels with ChannelsNum updated to match.
                    // Deep clones keep edits to one region from changing the other.
                    ht.Add("SYVENEX_USScanData", scans.TryDeepClone());
                    var newScans = scans.TryDeepClone();
                    foreach (var item in newScans)
                    {
                        // Example: a scan with 20 members gives an EU copy with 16 members and
                        // ChannelsNum 16; a null member list becomes an empty one.
                        item.Channels = item.Channels != null ? item.Channels.Take(16).ToList() : new List<int>();
                        item.ChannelsNum = item.Channels.Count;
                    }
                    ht.Add("SYVENEX_EUScanData", newScans);
                }
                else
                {
                    // A scan entry of another type gives both regions empty lists.
                    ht.Add("SYVENEX_USScanData", new List<SYVENEX_Scan>());
                    ht.Add("SYVENEX_EUScanData", new List<SYVENEX_Scan>());
                }
            }
            return ht;
        }
        /// <summary>
        /// Returns the given spec unless the table holds a SYVENEX_Para.
        /// </summary>
        public override string GetSpecName(string Spec)
        {
            if (SYVENEX_Table != null && SYVENEX_Table.ContainsKey("SYVENEX_ParaData"))
            {
                if (!(SYVENEX_Table["SYVENEX_ParaData"] is SYVENEX_Para model))
                {
                    return Spec;
                }
                // The model code up to the first "-" is used as the spec name. Example: "EZ4S-US"
                // gives "EZ4S".
                return model.MachineCode?.Split("-")?.First() ?? Spec;
            }
            return Spec;
        }

        /// <summary>
        /// Decodes one stored channel record into a channel model. The bit layout depends on the
        /// radio type, and the tone fields are rebuilt from nibbles.
        /// </summary>
        private void GetChItem(SyvenexDataModel.ChannelInfo item, SYVENEX_Channel model)
        {
            // PR33 is always shown with fixed power, whatever bit 7 of the stored byte holds.
            if (CurrentRadioType == "PR33")
            {
                model.FixedPower = 1;   //发射功率fix
            }
            else
            {
                model.FixedPower = (item.ChannelPro & 0x80) >> 7;   //发射功率fix
            }
            if (CurrentRadioType == "MateTalk B5" || CurrentRadioType == "PR33")
            {
                // On the B5 and PR33 layout bit 6 is the fixed-bandwidth flag, so tail elimination
                // has only two bits (0x30). Other models use three bits (0x70).
                model.FixedBandWidth = (item.ChannelPro & 0x40) >> 6;  //带宽fix
                model.TailElimination = (item.ChannelPro & 0x30) >> 4;   //拖尾消除   
            }
            else
            {
                model.TailElimination = (item.ChannelPro & 0x70) >> 4;   //拖尾消除        
            }
            // Example, standard layout: ChannelPro 0x85 gives FixedPower 1, tail elimination 0,
            // power 1 and bandwidth 1.
            model.ChannelPower = (item.ChannelPro & 0x0C) >> 2;    //发射功率   
            model.BandWidth = (item.ChannelPro & 0x03);   //带宽       
            // Frequencies in Hz become MHz, and the strings always show five decimals, such as
            // "462.56250".
            model.ReciverFre = ((decimal)item.RxFreq) / 1000000m;  //接收频率
            model.ReciverFreStr = $"{model.ReciverFre:F5}";   //接收频率
            model.LaunchFre = ((decimal)item.TxFreq) / 1000000m;   //发射频率
            model.LaunchFreStr = $"{model.LaunchFre:F5}";   //发射频率
            // RxCtdcssType holds the tone type in bits 6-7, a type code in bit 5 and the high four
            // bits of the 12-bit value in bits 0-3.
            model.ReciverValueType = (item.RxCtdcssType & 0xC0) >> 6;  //接收亚音值类型
            model.ReciverTypeCode = (item.RxCtdcssType & 0x20) >> 5;
            model.ReciverHighValue = DataConvertUtil.StrToInt2((item.RxCtdcssType & 0x0F).ToString(), 4);
            model.ReciverLowValue = DataConvertUtil.StrToInt2(item.RxCtdcssValue.ToString(), 8);
            // Rebuilds the 12-bit code from the low nibble of the type byte and the value byte.
            // Example: type low nibble 0x3, value 0x2B gives 0x32B = 811; as type 1 this shows as
            // "81.1", as type 2 it shows as "D1453N".
            var valueTemp = (((item.RxCtdcssType & 0x0F) << 8) | item.RxCtdcssValue);
            // Type 3 uses the same octal form ending in "I". Example: type 3 with value 0x013 (19)
            // gives "D023I".
            model.ReciverValueIndex = model.ReciverValueType == 0 ? "0" : model.ReciverValueType == 1 ? (Convert.ToDecimal(valueTemp) / 10m).ToString() : (model.ReciverValueType == 2 ? "D" + Convert.ToString(valueTemp, 8).PadLeft(3, '0') + "N" : "D" + Convert.ToString(valueTemp, 8).PadLeft(3, '0') + "I");  //接收亚音值转string
            model.ReceiveSquelchMode = (int)item.RxSqlMode;
            // The transmit tone uses the same layout and rules as the receive tone above.
            model.LaunchValueType = (item.TxCtdcssType & 0xC0) >> 6;  //发射亚音值类型 
            model.LaunchTypeCode = (item.TxCtdcssType & 0x20) >> 5;
            model.LaunchHighValue = DataConvertUtil.StrToInt2((item.TxCtdcssType & 0x0F).ToString(), 4);
            model.LaunchLowValue = DataConvertUtil.StrToInt2(item.TxCtdcssValue.ToString(), 8);
            var valueTemp2 = (((item.TxCtdcssType & 0x0F) << 8) | item.TxCtdcssValue);
            model.LaunchValueIndex = model.LaunchValueType == 0 ? "0" : model.LaunchValueType == 1 ? (Convert.ToDecimal(valueTemp2) / 10m).ToString() : (model.LaunchValueType == 2 ? "D" + Convert.ToString(valueTemp2, 8).PadLeft(3, '0') + "N" : "D" + Convert.ToString(valueTemp2, 8).PadLeft(3, '0') + "I");  //发射亚音值转string
            // Example: TxPermit 0x5E gives permission 1 and transmit time 30 (low six bits).
            model.LaunchPermissions = (item.TxPermit & 0xC0) >> 6;  //发射权限eztalk 0不允许发射  1忙则禁止
            if (CurrentRadioType == "PR33")
            {
                // For PR33 busy lock is on exactly when permission is 1; SetChInfo writes it back
                // as 1 or 0.
                model.BusyLock = model.LaunchPermissions == 1;
                model.Signal = Convert.ToBoolean(item.ChannelSwitch & 0x20);  //5bit 信号灯开关
            }
            model.LaunchTime = (item.TxPermit & 0x3F);  //发射时长
            // Bits 0-1 hold the off-line or reversal value, and bits 2 and 3 the scramble and
            // companding flags.
            model.Companding = Convert.ToBoolean(item.ChannelSwitch & 0x08);  //1bit
            model.Scramble = Convert.ToBoolean(item.ChannelSwitch & 0x04);  //2bit
            model.OffLineOrReversal = (item.ChannelSwitch & 0x03);  //低2位
        }
        /// <summary>
        /// Builds a fresh channel record from a model with the same bit layout GetChItem reads. It
        /// also rewrites the model's tone type, type code and, for PR33, permission fields.
        /// </summary>
        private SyvenexDataModel.ChannelInfo SetChInfo(SYVENEX_Channel model)
        {
            var item = new SyvenexDataModel.ChannelInfo();
            // Bandwidth goes to bits 0-1 and power to bits 2-3, each masked.
            item.ChannelPro = (byte)(item.ChannelPro | ((model.BandWidth ?? 0) & 0x03));
            item.ChannelPro = (byte)(item.ChannelPro | (((model.ChannelPower ?? 0) << 2) & 0x0C));
            if (CurrentRadioType == "MateTalk B5" || CurrentRadioType == "PR33")
            {
                // As GetChItem reads them: FixedBandWidth in bit 6 and tail elimination in bits
                // 5-4; bit 7 is FixedPower's, set further down.
                item.ChannelPro = (byte)(item.ChannelPro | (((model.TailElimination ?? 0) << 4) & 0x30));
                item.ChannelPro = (byte)(item.ChannelPro | (((model.FixedBandWidth ?? 0) << 6) & 0x40));
                // Both B5 types write the signal light to bit 5 of ChannelSwitch.
                item.ChannelSwitch = model.Signal ? (byte)(item.ChannelSwitch | 0x20) : (byte)(item.ChannelSwitch & ~0x20);
            }
            else
            {
                item.ChannelPro = (byte)(item.ChannelPro | (((model.TailElimination ?? 0) << 4) & 0x70));
            }
            // FixedPower goes to bit 7 on every layout.
            item.ChannelPro = (byte)(item.ChannelPro | (((model.FixedPower ?? 0) << 7) & 0x80));
            // The decimal product is cast to uint, so any fraction below 1 Hz is dropped.
            item.RxFreq = (uint)(model.ReciverFre * 1000000);
            item.TxFreq = (uint)(model.LaunchFre * 1000000);
            // The tone type comes from the display string and replaces any stored type. A leading
            // "D" with a trailing "N" gives 2, any other "D" form gives 3, null, empty or "0"
            // gives 0, and anything else gives 1.
            model.ReciverValueType = !string.IsNullOrEmpty(model.ReciverValueIndex) && model.ReciverValueIndex.StartsWith("D") ?
                (model.ReciverValueIndex.EndsWith("N") ? 2 : 3) : string.IsNullOrEmpty(model.ReciverValueIndex) || model.ReciverValueIndex == "0" ? 0 : 1;
            // Example: "D023N" gives type 2, so bits 6-7 hold 0x80.
            item.RxCtdcssType = (byte)(item.RxCtdcssType | (((model.ReciverValueType ?? 0) << 6) & 0xC0));
            // The type-code bit is forced to 0 before it is packed, so on write bit 5 is always
            // clear.
            model.ReciverTypeCode = 0;
            item.RxCtdcssType = (byte)(item.RxCtdcssType | (((model.ReciverTypeCode ?? 0) << 5) & 0x20));
            // The letters and spaces are removed and the rest parsed; if it does not parse, only
            // the type bits are written. Convert.ToInt32 with base 8 throws for a digit 8 or 9,
            // such as "D028N", and that makes GetAllInfor return false.
            if (double.TryParse(model.ReciverValueIndex?.Replace("D", "")?.Replace("N", "")?.Replace("I", "")?.Replace(" ", "") ?? "", out var reciverRes))
            {
                // Code tones ("D...N"/"D...I") are read as octal digits, so "D023N" becomes 19. A
                // plain tone like "67.0" is stored times ten, giving 670 = 0x29E. The high nibble
                // goes to RxCtdcssType and the low byte to RxCtdcssValue.
                var reciverValue = model.ReciverValueType > 1 ? Convert.ToInt32(reciverRes.ToString(), 8) : Convert.ToInt32(reciverRes * 10);
                // Example: "67.0" gives 670 = 0x29E, so the type byte is 0x40 | 0x02 = 0x42 and
                // the value byte 0x9E.
                item.RxCtdcssType = (byte)(item.RxCtdcssType | ((reciverValue >> 8) & 0x0F));
                item.RxCtdcssValue = (byte)((reciverValue) & 0xFF);
            }

            item.RxSqlMode = (byte)(model.ReceiveSquelchMode ?? 0);
            // The transmit tone follows the same type rules and packing as the receive tone above.
            model.LaunchValueType = !string.IsNullOrEmpty(model.LaunchValueIndex) && model.LaunchValueIndex.StartsWith("D") ?
                (model.LaunchValueIndex.EndsWith("N") ? 2 : 3) : string.IsNullOrEmpty(model.LaunchValueIndex) || model.LaunchValueIndex == "0" ? 0 : 1;
            item.TxCtdcssType = (byte)(item.TxCtdcssType | (((model.LaunchValueType ?? 0) << 6) & 0xC0));
            model.LaunchTypeCode = 0;
            item.TxCtdcssType = (byte)(item.TxCtdcssType | (((model.LaunchTypeCode ?? 0) << 5) & 0x20));
            if (double.TryParse(model.LaunchValueIndex?.Replace("D", "")?.Replace("N", "")?.Replace("I", "")?.Replace(" ", "") ?? "", out var launchRes))
            {
                var launchRes2 = model.LaunchValueType > 1 ? Convert.ToInt32(launchRes.ToString(), 8) : Convert.ToInt32(launchRes * 10);
                item.TxCtdcssType = (byte)(item.TxCtdcssType | ((launchRes2 >> 8) & 0x0F));
                item.TxCtdcssValue = (byte)((launchRes2) & 0xFF);
            }

            if (CurrentRadioType == "PR33")
            {
                // For PR33 the busy-lock checkbox is the only source of the permission field: it
                // maps to 1 when set and 0 otherwise.
                model.LaunchPermissions = model.BusyLock ? 1 : 0;
            }
            // Permission goes to bits 6-7 and transmit time to bits 0-5. Example: permission 1 and
            // time 30 give 0x5E.
            item.TxPermit = (byte)(item.TxPermit | (((model.LaunchPermissions ?? 0) << 6) & 0xC0));
            item.TxPermit = (byte)(item.TxPermit | ((model.LaunchTime ?? 0) & 0x3F));
            // Companding and Scramble go to the bits GetChItem reads them from (0x08, 0x04).
            item.ChannelSwitch = model.Companding ? (byte)(item.ChannelSwitch | 0x08) : (byte)(item.ChannelSwitch & ~0x08);
            item.ChannelSwitch = model.Scramble ? (byte)(item.ChannelSwitch | 0x04) : (byte)(item.ChannelSwitch & ~0x04);
            // The off-line or reversal value is masked to bits 0-1.
            item.ChannelSwitch = (byte)(item.ChannelSwitch | ((model.OffLineOrReversal ?? 0) & 0x3));
            return item;
        }
    }
}
