using CpsHelper.Comm;
using CpsHelper.Spec.C3.Enum;
using CpsHelper.Spec.C3.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using static CpsHelper.Spec.C3.Model.C3DataModel;
using static ZentaRo.Utils.SerialOperationStreamUtil;

namespace CpsHelper.Spec
{
    /// <summary>
    /// MateTalk C3/C63. Reads item by item (C3 NewCloneTypeEnum) into an image laid out as
    /// C3DataModel.ProgramData (NewFileAddrReadEnum gives each item's address), decodes it into the
    /// C3_* tables of the shared hashTable, and writes the items back from a ProgramData packed with
    /// the C3Reader encoders. The item names match the ProgramData field names.
    /// </summary>
    public class C3Cps : RDTP_RRCP_ReadAndWrite
    {
        public C3Cps()
        {
            CurrentRadioType = "C3";
            // The C63 answers with its own name.
            CurrentRadioTypeArys = new string[] { "C63" };
        }

        private byte[] DataByteArray;

        public override async Task Read(string com)
        {
            if (serial.SerialOpen(com))
            {
                try
                {
                    // The image is as large as the marshalled ProgramData, so every item lands at
                    // its own address; progress counts its bytes.
                    DataByteArray = new byte[Marshal.SizeOf(new ProgramData())];
                    AllStepsLen = DataByteArray.Length;
                    List<NewCloneTypeEnum> list = Enum.GetValues(typeof(NewCloneTypeEnum)).Cast<NewCloneTypeEnum>().ToList();
                    // A failed read and a finished read both send the same closing frame from
                    // SendFinishHandle.
                    ReadOrWriteErrorHandle = SendFinishHandle;
                    ReadOrWriteCurrentTypeHandle = ReadCurrentTypeHandle;
                    ReadOrWriteFinishHandle = SendFinishHandle;
                    await ReadAllBytes(list);
                    ClosePort();
                }
                catch (Exception e)
                {
                    LogsUtil.Error(e.ToString());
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

        public override async Task Write(string com)
        {
            if (serial.SerialOpen(com))
            {
                try
                {
                    // The package counter restarts at zero for every write session.
                    serial.packageIndex = 0;
                    var programData = new ProgramData();
                    // The factory block is filled first, from the factory file and not from
                    // hashTable; GetAllInfor then packs everything else around it.
                    InitFactoryData(ref programData);
                    // GetAllInfor returns false when a required table is missing, and nothing is
                    // sent.
                    if (GetAllInfor(ref programData))
                    {
                        ReadOrWriteErrorHandle = SendFinishHandle;
                        // The head, info and version items describe the radio itself; they are
                        // read but never written.
                        var operations = Enum.GetValues(typeof(NewCloneTypeEnum)).Cast<NewCloneTypeEnum>()
                            .Where(l => l != NewCloneTypeEnum.radioHead && l != NewCloneTypeEnum.radioInfo && l != NewCloneTypeEnum.radioVer)
                            .ToList();
                        // Each item name must match a ProgramData field; progress counts the
                        // marshalled size of only the items sent.
                        AllStepsLen = operations.Sum(l => Marshal.SizeOf(typeof(ProgramData).GetField(l.ToString()).FieldType));
                        await this.WriteByOperationType<NewCloneTypeEnum, ProgramData>(operations, programData, 1024);
                        await SendFinishHandle();
                    }
                    else
                    {
                        UpdateProgress?.Invoke("Fail", 1, 1);
                    }
                }
                catch (Exception e)
                {
                    LogsUtil.Error(e.ToString());
                    UpdateProgress?.Invoke("Fail", 0, 0);
                }
                finally
                {
                    ClosePort();
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
            }
        }

        /// <summary>
        /// 每读完一次  得到当前codeplug 类型及字节数据
        /// </summary>
        public async Task ReadCurrentTypeHandle(int type, string typeName, byte[] bytes)
        {
            // The bytes go into the image at the address NewFileAddrReadEnum gives for the same
            // item name.
            CopyItemToImage(typeof(NewFileAddrReadEnum), typeName, bytes, DataByteArray);
        }

        public async Task SendFinishHandle()
        {
            // This frame ends both finished and failed transfers.
            serial.DataSend(GetStepReadStr(0x6f, 0, 0));
            // Blocks the caller for 100 ms; Read and Write close the port right after this
            // returns.
            Task.Delay(100).Wait();
        }

        public override void InitFactoryDataByNewCps()
        {
            hashTable = GetC3FactoryData();
        }

        private Hashtable GetC3FactoryData()
        {
            // The factory file is read again on every call, so edits to hashTable never reach it.
            return C3Reader.ReadJsonFile_C3Cps(AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/C3_出厂设置参数.json");
        }

        public override async Task<bool> Open(string filePath)
        {
            try
            {
                // A null or empty path returns false and leaves hashTable unchanged.
                if (!string.IsNullOrEmpty(filePath))
                {
                    hashTable = C3Reader.ReadJsonFile_C3Cps(filePath);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        public override bool GenerateBinFile(string filePath)
        {
            try
            {
                var data = new ProgramData();
                InitFactoryData(ref data);
                if (!GetAllInfor(ref data))
                {
                    return false;
                }
                // The tuning block follows the program image directly.
                var program = CommUtil.StructureToByteArray(data);
                var tuner = C3Reader.GetCommissioningData(hashTable);
                Allbytes = new byte[program.Length + tuner.Length];
                program.CopyTo(Allbytes, 0);
                tuner.CopyTo(Allbytes, program.Length);
                using (var stream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    stream.Write(Allbytes, 0, Allbytes.Length);
                    stream.Close();
                }
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        public override bool ReadJsonFile(string filePath)
        {
            try
            {
                var model = C3Reader.GetC3File(filePath);
                // Only C3_CommissioningData is replaced; on a null model every table stays as it
                // was.
                if (model == null)
                {
                    return false;
                }
                hashTable["C3_CommissioningData"] = model;
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        public override async Task HandleReciverEvent()
        {
            try
            {
                // The decoded table replaces hashTable only once it is complete; on an exception
                // the old tables stay.
                var table = GetProgramData(DataByteArray);
                // The region channel plans come from the factory file; a radio read has none.
                var fd = GetC3FactoryData();
                foreach (var key in new[] { "C3_USChannelData", "C3_EUChannelData" })
                {
                    if (fd.ContainsKey(key))
                    {
                        table[key] = fd[key];
                    }
                }
                hashTable = table;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }

        public override async Task HandleReciverFeedbackEvent(byte[] e)
        {
            try
            {
                await StepHandleReciverFeedbackEvent(e);
            }
            catch (Exception ex)
            {
                // Marks the transfer finished so the serial side stops waiting on a frame that
                // failed to parse.
                serial.IsFinish = true;
                serial.serialStatus = SerialStatus.NONE;
                UpdateProgress?.Invoke("Fail", 0, 0);
                LogsUtil.Info(ex.ToString());
            }
        }

        public override string GetSpecName(string Spec)
        {
            // Falls back to the given Spec when there is no table, no para or an empty machine
            // code.
            if (hashTable != null && hashTable["C3_ParaData"] is C3_Para para && !string.IsNullOrEmpty(para.MachineCode))
            {
                return para.MachineCode;
            }
            return Spec;
        }

        #region 读取解析

        /// <summary>
        /// Decodes the image into the tables the C3 pages show. Each list holds, at position i, the
        /// number of the record stored at that number.
        /// </summary>
        private Hashtable GetProgramData(byte[] bytes)
        {
            var table = new Hashtable();
            var data = CommUtil.ByteArrayToStruct<ProgramData>(bytes, 0);
            table.Add("C3_ParaData", GetPara(data.radioInfo, data.radioVer, data.settingData));
            table.Add("C3_SettingsData", GetSettings(data.settingData));
            var channels = new List<C3_Channel>();
            // Bounded by both the stored count and the list length, so a larger count read from
            // the radio cannot overrun. Numbers past CHInfo are skipped, and ChIndex counts only
            // the kept ones: CHNum 3 with CHList {4, 0, 7} gives ChIndex 1, 2, 3 with ChNum 4, 0,
            // 7.
            for (int i = 0; i < data.chData.CHNum && i < data.chData.CHList.Length; i++)
            {
                var num = data.chData.CHList[i];
                if (num >= data.chData.CHInfo.Length) continue;
                channels.Add(new C3_Channel() { ChIndex = channels.Count + 1, ChNum = num, ChannelStatus = true }.GetChInfoByChBytes(data.chData.CHInfo[num]));
            }
            table.Add("C3_ChannelData", channels);
            var vfoChannels = new List<C3_Channel>();
            for (int i = 0; i < data.vfoCHData.CHNum && i < data.vfoCHData.CHList.Length; i++)
            {
                var num = data.vfoCHData.CHList[i];
                if (num >= data.vfoCHData.CHInfo.Length) continue;
                vfoChannels.Add(new C3_Channel() { ChIndex = vfoChannels.Count + 1, ChNum = num, ChannelStatus = true }.GetChInfoByChBytes(data.vfoCHData.CHInfo[num]));
            }
            table.Add("C3_VFOChannelData", vfoChannels);
            var scans = new List<C3_Scan>();
            // ScanList is a single index here, not a list; at most one scan is decoded.
            if (data.scanData.ScanNum > 0 && data.scanData.ScanList < data.scanData.scanInfo.Length)
            {
                var scan = GetScan(data.scanData.scanInfo[data.scanData.ScanList]);
                scan.ScanSheetIndex = data.scanData.ScanList;
                scans.Add(scan);
            }
            table.Add("C3_ScanData", scans);
            var vfoScans = new List<C3_Scan>();
            for (int i = 0; i < data.vfoScanData.ScanNum && i < data.vfoScanData.ScanList.Length; i++)
            {
                var num = data.vfoScanData.ScanList[i];
                if (num >= data.vfoScanData.scanInfo.Length) continue;
                var scan = GetVfoScan(data.vfoScanData.scanInfo[num]);
                scan.ScanSheetIndex = num;
                vfoScans.Add(scan);
            }
            table.Add("C3_VFOScanData", vfoScans);
            var emers = new List<C3_Emer>();
            // Like the scan, at most one alarm is decoded, taken from the slot EmerList names.
            if (data.emerData.EmerNum > 0 && data.emerData.EmerList < data.emerData.emerInfo.Length)
            {
                var emer = GetEmer(data.emerData.emerInfo[data.emerData.EmerList]);
                emer.AlarmSheetIndex = data.emerData.EmerList;
                emers.Add(emer);
            }
            table.Add("C3_EmerData", emers);
            return table;
        }

        private C3_Para GetPara(RadioInfo radioInfo, RadioVer radioVer, SettingData settingData)
        {
            var data = new C3_Para();
            try
            {
                data.MachineCode = DataConvertUtil.BytesToStr(radioInfo.ModelNumber);
                data.RadioName = data.MachineCode;
                data.FirmwareVersion = "V" + DataConvertUtil.BytesToStr(radioInfo.HardwareVersion, 0, 1) + "." + DataConvertUtil.BytesToStr(radioInfo.HardwareVersion, 1, 1);
                data.SerialNumber = DataConvertUtil.BytesToStr(radioInfo.SerialNumber);
                // Frequencies are stored in Hz and shown in MHz.
                data.FrequencyStart = (decimal)radioInfo.FreqMin / 1000000m;
                data.FrequencyEnd = (decimal)radioInfo.FreqMax / 1000000m;
                data.SaleArea = radioInfo.SaleTerr;
                // The digital half keeps its high nibble unshifted: 0x21 gives 0x20 and 0x01.
                data.DigitalMode = radioInfo.RadioMode & 0xF0;
                data.AnalogMode = radioInfo.RadioMode & 0x0F;
                // Byte 1 comes first and each byte is padded to two digits: {5, 12} gives "1205".
                data.DataVer = radioVer.DataVer[1].ToString().PadLeft(2, '0') + radioVer.DataVer[0].ToString().PadLeft(2, '0');
                data.SoftwareVersion = $"V{radioVer.SoftVer[0]}.{radioVer.SoftVer[1]}.{radioVer.SoftVer[2]}.{radioVer.SoftVer[3]}";
                data.SpreadSpectrumMode = settingData.IsSpreadSpectrum == 1;
            }
            catch (Exception ex)
            {
                // Fields set before the exception keep their values and the rest stay default.
                LogsUtil.Error("C3Cps:GetPara :" + ex.ToString());
            }
            return data;
        }

        /// <summary>
        /// The reverse of C3Reader.GetSettingBytesByModel, field by field.
        /// </summary>
        private C3_Settings GetSettings(SettingData s)
        {
            var m = new C3_Settings();
            m.Pwd_Read = DataConvertUtil.BytesToPassword(s.ReadPwd, 0, s.ReadPwd.Length, s.ReadPwd.Length);
            m.Pwd_Write = DataConvertUtil.BytesToPassword(s.WritePwd, 0, s.WritePwd.Length, s.WritePwd.Length);
            m.SquelchLevel = s.SqlModeflag;
            // High nibble is the delay, low nibble the mode: 0x32 gives 3 and 2.
            m.BatteryDelayTime = (s.PowerSaving & 0xf0) >> 4;
            m.BatteryMode = s.PowerSaving & 0x0f;
            m.Tk1 = s.TKSwitch1;
            m.ShortPress_Sk1 = s.SKShortSwitch1;
            m.LongPress_Sk1 = s.SKLongSwitch1;
            m.ShortPress_Sk2 = s.SKShortSwitch2;
            m.LongPress_Sk2 = s.SKLongSwitch2;
            m.PressTime = s.IsLongTime;

            m.IsWx_Scan = (s.FunSwitch1 & 0x80) != 0;
            m.IsAGC = (s.FunSwitch1 & 0x40) != 0;
            m.IsRTC = (s.FunSwitch1 & 0x20) != 0;
            m.IsDisplayBatteryLevel = (s.FunSwitch1 & 0x10) != 0;
            m.IsBatterLevelReport = (s.FunSwitch1 & 0x08) != 0;
            m.IsLowBatteryReminder = (s.FunSwitch1 & 0x04) != 0;
            m.StunMode = s.FunSwitch1 & 0x03;

            m.IsVoicePrompts = (s.FunSwitch2 & 0x80) != 0;
            m.IsTouchTone = (s.FunSwitch2 & 0x40) != 0;
            m.IsTransmissionTone = (s.FunSwitch2 & 0x20) != 0;
            m.IsSwitchVFO_Channel = (s.FunSwitch2 & 0x10) != 0;
            // A set bit 3 means the backlight is off.
            m.IsScreenLight = (s.FunSwitch2 & 0x08) == 0;
            m.IsRogerBeep = (s.FunSwitch2 & 0x04) != 0;
            m.IsKeyLock = (s.FunSwitch2 & 0x02) != 0;
            m.Language = s.FunSwitch2 & 0x01;

            m.IsNR = (s.FunSwitch3 & 0x80) != 0;
            m.IsVox = (s.FunSwitch3 & 0x40) != 0;
            m.IsAutoLock = (s.FunSwitch3 & 0x20) != 0;
            m.IsBlueTooth = (s.FunSwitch3 & 0x10) != 0;
            // A clear bit 3 means global audio off.
            m.IsGlobalAudioOff = (s.FunSwitch3 & 0x08) == 0;
            m.CHClone = (s.FunSwitch3 & 0x04) != 0;
            m.SettingClone = (s.FunSwitch3 & 0x02) != 0;
            m.FunClone = (s.FunSwitch3 & 0x01) != 0;

            m.RelayTailDelayTime = s.RelayTailDelay;
            m.MIC = s.MICSpk;
            m.AGCSpk = (s.AGCSpk & 0xf0) >> 4;
            m.AGCThreshold = s.AGCSpk & 0x0f;
            m.SceneMode = s.SceneMode;
            m.MenuExitDelayTime = s.MenuOutTime;
            m.AloneWorkTime = s.WorkAloneTime;
            m.Vox_Threshold = (s.VoxSetting & 0xf0) >> 4;
            m.Vox_DelayTime = s.VoxSetting & 0x0f;

            // Bits 4..6 hold the dual-watch type (1: off, 2: band selection 1, 3: selection 2 or
            // 3) and bits 2..3 tell 3 from 2.
            var dualType = (s.FunUISetting & 0x70) >> 4;
            var dualBand = (s.FunUISetting & 0x0c) >> 2;
            // Any other type, including 1, gives 0.
            m.BandSelection = dualType == 3 ? (dualBand == 1 ? 3 : 2) : dualType == 2 ? 1 : 0;
            m.ChannelDisplay = s.FunUISetting & 0x03;

            // Top 4 bits are the power-on mode and the low 12 bits the zone: 0x2005 gives 2 and 5.
            m.BandA_PowerOn = (s.home1PwrupZone & 0xf000) >> 12;
            m.BandA_SpecifyZone = s.home1PwrupZone & 0xfff;
            m.BandA_SpecifyChannel = s.home1PwrupChnl;
            m.BandB_PowerOn = (s.home2PwrupZone & 0xf000) >> 12;
            m.BandB_SpecifyZone = s.home2PwrupZone & 0xfff;
            m.BandB_SpecifyChannel = s.home2PwrupChnl;
            m.BandC_PowerOn = (s.home3PwrupZone & 0xf000) >> 12;
            m.BandC_SpecifyZone = s.home3PwrupZone & 0xfff;
            m.BandC_SpecifyChannel = s.home3PwrupChnl;
            m.BandA_ChannelType = s.homeChType & 0x01;
            m.BandB_ChannelType = (s.homeChType & 0x02) >> 1;
            m.BandC_ChannelType = (s.homeChType & 0x04) >> 2;

            m.FreStep = s.StepFre;
            // VFO A uses bits 6..7 and VFO B only bit 3.
            m.VFOAFreDiffSwitch = (s.FreDiffSwitch & 0xc0) >> 6;
            m.VFOBFreDiffSwitch = (s.FreDiffSwitch & 0x08) >> 3;
            m.BacklightBrightness = (s.blLight & 0xf0) >> 4;
            m.BacklightTime = s.blLight & 0x0f;
            m.WxChannel = s.WXChannel;
            m.CallTone = s.CallTone;
            m.Region = s.SaleArea;
            m.SingleTone = s.SingleTone;
            m.IsShock = (s.FunSwitch4 & 0x04) != 0;
            m.IsSilentReminder = (s.FunSwitch4 & 0x02) != 0;
            m.IsHeadsetKeyboardLock = (s.FunSwitch4 & 0x01) != 0;
            m.TOT_RekeyDelay = s.TOTDelayTime;

            // CTC values are big-endian tenths of a hertz; DPL codes are stored as the octal value
            // of their digits.
            m.CTC1 = GetBigEndianUInt16(s.CTC1) / 10m;
            m.CTC2 = GetBigEndianUInt16(s.CTC2) / 10m;
            m.CTC3 = GetBigEndianUInt16(s.CTC3) / 10m;
            m.CTC4 = GetBigEndianUInt16(s.CTC4) / 10m;
            m.CTC5 = GetBigEndianUInt16(s.CTC5) / 10m;
            m.CTC6 = GetBigEndianUInt16(s.CTC6) / 10m;
            // Stored 19 (0x0013) prints as octal "23", which parses as DPL 23.
            m.DPL1 = int.Parse(Convert.ToString(GetBigEndianUInt16(s.DPL1), 8));
            m.DPL2 = int.Parse(Convert.ToString(GetBigEndianUInt16(s.DPL2), 8));
            m.DPL3 = int.Parse(Convert.ToString(GetBigEndianUInt16(s.DPL3), 8));
            m.DPL4 = int.Parse(Convert.ToString(GetBigEndianUInt16(s.DPL4), 8));
            m.DPL5 = int.Parse(Convert.ToString(GetBigEndianUInt16(s.DPL5), 8));
            m.DPL6 = int.Parse(Convert.ToString(GetBigEndianUInt16(s.DPL6), 8));

            m.Short_SK3 = s.SKShortSwitch3;
            m.Long_SK3 = s.SKLongSwitch3;
            m.Short_SK4 = s.SKShortSwitch4;
            m.Long_SK4 = s.SKLongSwitch4;
            // Bit 0 is the switch and bits 1..7 the value: 0x07 gives on and 3.
            m.TailEliminationSwitch = (s.TailElimination & 0x01) != 0;
            m.TailElimination = (s.TailElimination & 0xfe) >> 1;
            return m;
        }

        private static int GetBigEndianUInt16(byte[] bytes)
        {
            // bytes[0] is the high byte: {0x03, 0xE8} gives 1000, which is CTC 100.0.
            return bytes[0] << 8 | bytes[1];
        }

        /// <summary>
        /// The reverse of C3Reader.GetScanBytesByModel.
        /// </summary>
        private C3_Scan GetScan(ScanInfo info)
        {
            // Removes every space in the 12-byte alias, inner ones too. Take stops at the array
            // end if the stored channel count is larger.
            return new C3_Scan()
            {
                ScanSheetName = DataConvertUtil.BytesToStr(info.Alias, 0, 12).Replace(" ", ""),
                SpecifyTransmitChannel = (info.ScanChannelConfig & 0xf0) >> 4,
                ScanStayConditions = info.ScanChannelConfig & 0x0f,
                HangTime = (info.ScanHangConfig & 0xf0) >> 4,
                IsTalkback = (info.ScanHangConfig & 0x08) != 0,
                TransmitChannel = info.TxChannel,
                PriorityChannel1 = info.P1CH,
                PriorityChannel2 = info.P2CH,
                ScanMode = info.ScanMode,
                ChannelsNum = info.ScanChannel_Num,
                Channels = info.ScanChannel.Take(info.ScanChannel_Num).Select(l => (int)l).ToList(),
            };
        }

        /// <summary>
        /// The reverse of C3Reader.GetVfoScanBytesByModel.
        /// </summary>
        private C3_Scan GetVfoScan(VFOScanInfo info)
        {
            var scan = new C3_Scan()
            {
                SpecifyTransmitChannel = (info.ScanChannelConfig & 0xf0) >> 4,
                ScanStayConditions = info.ScanChannelConfig & 0x0f,
                HangTime = (info.ScanHangConfig & 0xf0) >> 4,
                IsTalkback = (info.ScanHangConfig & 0x08) != 0,
                StartCondition = (info.ScanHangConfig & 0x04) >> 2,
                ScanMode = info.ScanMode,
                StartFre = (decimal)info.StartFre / 1000000,
                EndFre = (decimal)info.EndFre / 1000000,
            };
            // Five decimals: 145.5 MHz shows as "145.50000".
            scan.StartFreStr = $"{scan.StartFre:F5}";
            scan.EndFreStr = $"{scan.EndFre:F5}";
            return scan;
        }

        /// <summary>
        /// The reverse of C3Reader.GetEmerBytesByModel.
        /// </summary>
        private C3_Emer GetEmer(EmerInfo info)
        {
            return new C3_Emer()
            {
                AlarmSheetName = DataConvertUtil.BytesToStr(info.Alias, 0, 12).Replace(" ", ""),
                AlarmType = (info.EmgTypeAndMode & 0xf0) >> 4,
                AlarmCallMode = info.EmgTypeAndMode & 0x0f,
                AlarmRevertCh = info.EmgTXChannel,
                AlarmTransmittingChannelType = (info.AlarmCHTypeAndCTCAndMode & 0x0c) >> 2,
                AlarmToneMode = (info.AlarmCHTypeAndCTCAndMode & 0x02) >> 1,
                AlarmMode = info.AlarmCHTypeAndCTCAndMode & 0x01,
                AlarmDuration = (info.EmgDurationAndCycle & 0xf0) >> 4,
                AlarmCycle = info.EmgDurationAndCycle & 0x0f,
                AlarmMICTime = (info.HotMicAndTxInterval & 0xf0) >> 4,
                AlarmInterval = info.HotMicAndTxInterval & 0x0f,
            };
        }

        #endregion

        #region 写入组包

        /// <summary>
        /// Fills the factory block from the factory file: its settings, the first channels and VFO
        /// channels up to the block's room, and the first scan, VFO scans and alarm.
        /// </summary>
        private void InitFactoryData(ref ProgramData data)
        {
            // The block is built aside and assigned only at the end, so an exception leaves
            // data.outFactotyData untouched.
            try
            {
                var table = GetC3FactoryData();
                // Without a factory file the factory block stays all default.
                if (table == null) return;
                var factoryData = new OutFactotyData();
                var channelList = table["C3_ChannelData"] as List<C3_Channel> ?? new List<C3_Channel>();
                // Channels beyond the block's room are dropped; the same clipping applies to VFO
                // channels and VFO scans.
                factoryData.chNum = (ushort)Math.Min(channelList.Count, factoryData.chData.Length);
                for (int i = 0; i < factoryData.chNum; i++)
                {
                    factoryData.chData[i] = channelList[i].GetChBytesByModel();
                }
                if (table["C3_VFOChannelData"] is List<C3_Channel> vfoList)
                {
                    factoryData.vfochNum = (ushort)Math.Min(vfoList.Count, factoryData.vfochData.Length);
                    for (int i = 0; i < factoryData.vfochNum; i++)
                    {
                        factoryData.vfochData[i] = vfoList[i].GetChBytesByModel();
                    }
                }
                if (table["C3_SettingsData"] is C3_Settings setting)
                {
                    factoryData.settingData = setting.GetSettingBytesByModel(channelList);
                }
                if (table["C3_ScanData"] is List<C3_Scan> scanList && scanList.Count > 0)
                {
                    // Only the first scan and, below, the first alarm fit the factory block.
                    factoryData.scanData = scanList[0].GetScanBytesByModel(channelList);
                }
                if (table["C3_VFOScanData"] is List<C3_Scan> vfoScanList)
                {
                    factoryData.vfoscanNum = (ushort)Math.Min(vfoScanList.Count, factoryData.vfoscanData.Length);
                    for (int i = 0; i < factoryData.vfoscanNum; i++)
                    {
                        factoryData.vfoscanData[i] = vfoScanList[i].GetVfoScanBytesByModel();
                    }
                }
                if (table["C3_EmerData"] is List<C3_Emer> emerList && emerList.Count > 0)
                {
                    factoryData.emerData = emerList[0].GetEmerBytesByModel(channelList);
                }
                data.outFactotyData = factoryData;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }

        /// <summary>
        /// Packs the tables into the image, the reverse of GetProgramData: list position i holds
        /// the record number and the record goes at that number.
        /// </summary>
        public bool GetAllInfor(ref ProgramData data)
        {
            try
            {
                string[] keys = { "C3_ParaData", "C3_SettingsData", "C3_ChannelData", "C3_ScanData", "C3_EmerData" };
                // All five tables are required, and nothing in data changes when one is missing;
                // the VFO tables are optional.
                if (hashTable == null || keys.Any(k => !hashTable.ContainsKey(k)))
                {
                    return false;
                }
                data.radioHead.Magic = Encoding.ASCII.GetBytes("RCDB");

                var channelList = hashTable["C3_ChannelData"] as List<C3_Channel> ?? new List<C3_Channel>();
                if (hashTable["C3_SettingsData"] is C3_Settings settings)
                {
                    data.settingData = settings.GetSettingBytesByModel(channelList);
                }
                if (hashTable["C3_ParaData"] is C3_Para para)
                {
                    // Must follow the settings encoding, which rewrites the whole settingData and
                    // with it this byte.
                    data.settingData.IsSpreadSpectrum = (byte)(para.SpreadSpectrumMode ? 1 : 0);
                }

                int chInfoLen = data.chData.CHInfo.Length;
                // Disabled channels and numbers past CHInfo are dropped. CHList keeps table order:
                // enabled ChNum 0 and 3 give CHList {0, 3}, with the records in CHInfo[0] and
                // CHInfo[3].
                var enabled = channelList.Where(l => l.ChannelStatus && l.ChNum < chInfoLen).ToList();
                data.chData.CHNum = (ushort)Math.Min(enabled.Count, data.chData.CHList.Length);
                for (int i = 0; i < data.chData.CHNum; i++)
                {
                    data.chData.CHList[i] = (ushort)enabled[i].ChNum;
                    data.chData.CHInfo[enabled[i].ChNum] = enabled[i].GetChBytesByModel();
                }
                // radioNum mirrors each count written into its block.
                data.radioNum.ChNum = data.chData.CHNum;

                if (hashTable["C3_VFOChannelData"] is List<C3_Channel> vfoList)
                {
                    int vfoChInfoLen = data.vfoCHData.CHInfo.Length;
                    // VFO channels have no enabled flag; only the number range filters them.
                    var vfo = vfoList.Where(l => l.ChNum < vfoChInfoLen).ToList();
                    data.vfoCHData.CHNum = (ushort)Math.Min(vfo.Count, data.vfoCHData.CHList.Length);
                    for (int i = 0; i < data.vfoCHData.CHNum; i++)
                    {
                        data.vfoCHData.CHList[i] = (ushort)vfo[i].ChNum;
                        data.vfoCHData.CHInfo[vfo[i].ChNum] = vfo[i].GetChBytesByModel();
                    }
                    data.radioNum.VFOChNum = data.vfoCHData.CHNum;
                }

                var scanList = hashTable["C3_ScanData"] as List<C3_Scan> ?? new List<C3_Scan>();
                // Only the first scan is stored, always in slot 0, with ScanList 0; GetProgramData
                // reads it back from that slot.
                data.scanData.ScanNum = (ushort)Math.Min(scanList.Count, data.scanData.scanInfo.Length);
                if (data.scanData.ScanNum > 0)
                {
                    data.scanData.ScanList = 0;
                    data.scanData.scanInfo[0] = scanList[0].GetScanBytesByModel(channelList);
                }
                data.radioNum.ScanNum = data.scanData.ScanNum;

                if (hashTable["C3_VFOScanData"] is List<C3_Scan> vfoScanList)
                {
                    int vfoScanInfoLen = data.vfoScanData.scanInfo.Length;
                    // VFO scans go back to the slot named by ScanSheetIndex, as GetProgramData set
                    // it.
                    var vfoScans = vfoScanList.Where(l => l.ScanSheetIndex < vfoScanInfoLen).ToList();
                    data.vfoScanData.ScanNum = (ushort)Math.Min(vfoScans.Count, data.vfoScanData.ScanList.Length);
                    for (int i = 0; i < data.vfoScanData.ScanNum; i++)
                    {
                        data.vfoScanData.ScanList[i] = (ushort)vfoScans[i].ScanSheetIndex;
                        data.vfoScanData.scanInfo[vfoScans[i].ScanSheetIndex] = vfoScans[i].GetVfoScanBytesByModel();
                    }
                }

                var emerList = hashTable["C3_EmerData"] as List<C3_Emer> ?? new List<C3_Emer>();
                data.emerData.EmerNum = (ushort)Math.Min(emerList.Count, data.emerData.emerInfo.Length);
                if (data.emerData.EmerNum > 0)
                {
                    data.emerData.EmerList = 0;
                    data.emerData.emerInfo[0] = emerList[0].GetEmerBytesByModel(channelList);
                }
                data.radioNum.EmerNum = data.emerData.EmerNum;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
            // True even when the optional VFO tables are absent.
            return true;
        }

        #endregion
    }
}
