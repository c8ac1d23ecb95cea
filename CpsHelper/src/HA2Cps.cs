using CpsHelper.Comm;
using CpsHelper.Spec.HA2;
using CpsHelper.Spec.HA2.Enum;
using CpsHelper.Spec.HA2.Model;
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
using static CpsHelper.Spec.HA2.Model.HA2DataModel;
using static ZentaRo.Utils.SerialOperationStreamUtil;

namespace CpsHelper.Spec
{
    /// <summary>
    /// HA2 reads item by item (NewCloneTypeEnum) into an image laid out as HA2DataModel.ProgramData
    /// (NewFileAddrReadEnum gives each item's address), decodes it with HA2ReadUtil and writes the
    /// items back from a ProgramData packed with HA2WriteUtil. The item names match the ProgramData
    /// field names, so the base writes each item from the field of the same name.
    /// </summary>
    public class HA2Cps : RDTP_RRCP_ReadAndWrite
    {
        public HA2Cps()
        {
            // Also stamped into every table this class loads or builds, under the "RadioType" key.
            CurrentRadioType = "HA2";
        }

        /// <summary>
        /// The model name is padded to five characters, as HD2 sends "HD2  ".
        /// </summary>
        public override async Task<bool> StartHandshake(string pwd)
        {
            CurrentPageByte = null;
            return await StartHandshakeByRadio(pwd, "HA2  ");
        }

        /// <summary>
        /// The read image. It stays null until the first Read allocates it, and HandleReciverEvent
        /// decodes whatever it holds.
        /// </summary>
        private byte[] DataByteArray;

        public override async Task Read(string com)
        {
            if (serial.SerialOpen(com))
            {
                try
                {
                    // Each item lands at its NewFileAddrReadEnum address, so the buffer covers the
                    // whole ProgramData image.
                    DataByteArray = new byte[Marshal.SizeOf(new ProgramData())];
                    // Progress is counted in bytes of the whole image, since every item is read.
                    AllStepsLen = DataByteArray.Length;
                    // Enum.GetValues yields every item in ascending value order, so the read also
                    // covers the head, info and version items.
                    List<NewCloneTypeEnum> list = Enum.GetValues(typeof(NewCloneTypeEnum)).Cast<NewCloneTypeEnum>().ToList();

                    // The handlers must be in place before ReadAllBytes starts. An error ends the
                    // session the same way a normal finish does, with the closing frame from
                    // SendFinishHandle.
                    ReadOrWriteErrorHandle = SendFinishHandle;
                    ReadOrWriteCurrentTypeHandle = ReadCurrentTypeHandle;
                    ReadOrWriteFinishHandle = SendFinishHandle;
                    await ReadAllBytes(list);
                    // The port is closed here and again in the catch, so every path out of an
                    // opened port closes it.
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
                    // The package counter starts at zero for every write.
                    serial.packageIndex = 0;
                    var programData = new ProgramData();
                    InitFactoryData(ref programData);
                    // Order matters: the factory block is filled first, then GetAllInfor packs the
                    // table into the other fields. A false result, such as from a missing required
                    // key, stops the write before anything is sent.
                    if (GetAllInfor(ref programData))
                    {
                        ReadOrWriteErrorHandle = SendFinishHandle;
                        // The head, info and version items describe the radio itself; they are
                        // read but never written.
                        var operations = Enum.GetValues(typeof(NewCloneTypeEnum)).Cast<NewCloneTypeEnum>()
                            .Where(l => l != NewCloneTypeEnum.radioHead && l != NewCloneTypeEnum.radioInfo && l != NewCloneTypeEnum.radioVer)
                            .ToList();
                        // The progress total is in bytes: the marshalled size of each written
                        // field. Two items of 256 and 1024 bytes give 1280. Every item name must
                        // be a ProgramData field; otherwise GetField yields null, this line
                        // throws, and the write reports "Fail".
                        AllStepsLen = operations.Sum(l => Marshal.SizeOf(typeof(ProgramData).GetField(l.ToString()).FieldType));
                        await this.WriteByOperationType<NewCloneTypeEnum, ProgramData>(operations, programData, 1024);
                        // Sent only after every item is written. An error partway through sends
                        // the same frame through ReadOrWriteErrorHandle.
                        await SendFinishHandle();
                    }
                    else
                    {
                        // A table that cannot be packed reports "Fail" as 1 of 1 and sends
                        // nothing.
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
            // Runs once per item as it arrives. The bytes land at the address NewFileAddrReadEnum
            // gives for typeName, so the arrival order does not affect the image.
            CopyItemToImage(typeof(NewFileAddrReadEnum), typeName, bytes, DataByteArray);
        }

        public async Task SendFinishHandle()
        {
            // The same closing frame ends reads, writes and failed transfers.
            serial.DataSend(GetStepReadStr(0x6f, 0, 0));
            // Waits synchronously, holding the calling thread for 100 ms after the frame.
            Task.Delay(100).Wait();
        }

        public override void InitFactoryDataByNewCps()
        {
            hashTable = GetHA2FactoryData();
            hashTable["RadioType"] = CurrentRadioType;
        }

        private Hashtable GetHA2FactoryData()
        {
            // The factory table comes from a file shipped under the application's base directory.
            return HA2ReadUtil.ReadJsonFile_HA2Cps(AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/HA2_出厂设置参数.json");
        }

        public override async Task<bool> Open(string filePath)
        {
            try
            {
                // A null or empty path returns false and leaves the current table as it is.
                if (!string.IsNullOrEmpty(filePath))
                {
                    // hashTable is replaced before RadioType is added. Any failure from here on is
                    // logged and reported as false.
                    hashTable = HA2ReadUtil.ReadJsonFile_HA2Cps(filePath);
                    hashTable["RadioType"] = CurrentRadioType;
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

        public override bool GenerateBinFile(string filePath)
        {
            try
            {
                var programData = new ProgramData();
                InitFactoryData(ref programData);
                if (!GetAllInfor(ref programData))
                {
                    return false;
                }
                // The image is kept in Allbytes as well as written to the file.
                Allbytes = CommUtil.StructureToByteArray(programData);
                using FileStream fsWrite = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write);
                fsWrite.Write(Allbytes, 0, Allbytes.Length);
                fsWrite.Close();
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        public override bool ReadJsonFile(string filePath)
        {
            try
            {
                // A null model returns false and leaves the table unchanged. Otherwise only the
                // commissioning entry is replaced.
                var model = HA2ReadUtil.GetHA2File(filePath);
                if (model == null) return false;
                hashTable["HA2_CommissioningData"] = model;
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        public override async Task HandleReciverEvent()
        {
            try
            {
                // The image decodes into a new table that replaces hashTable only at the end, so a
                // failure leaves the earlier table in place.
                var table = HA2ReadUtil.GetProgramData(DataByteArray);
                // The region channel plans come from the factory file; a radio read has none.
                var fd = GetHA2FactoryData();
                // Keys absent from the factory file stay absent from the new table.
                foreach (var key in new[] { "HA2_USChannelData", "HA2_EUChannelData" })
                {
                    if (fd.ContainsKey(key))
                    {
                        table[key] = fd[key];
                    }
                }
                table["RadioType"] = CurrentRadioType;
                hashTable = table;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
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
                // Any failure while handling a frame ends the transfer: it is marked finished, the
                // status is set to NONE and progress reports "Fail".
                serial.IsFinish = true;
                serial.serialStatus = SerialStatus.NONE;
                UpdateProgress?.Invoke("Fail", 0, 0);
                LogsUtil.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Fills the factory block from the factory file: the settings, the first zones, channels,
        /// VFO channels and VFO scans up to the block's room, and the first scan, alarm, DTMF and
        /// FM entry.
        /// </summary>
        private void InitFactoryData(ref ProgramData data)
        {
            try
            {
                var table = GetHA2FactoryData();
                // With no factory table, the block keeps its defaults.
                if (table == null) return;
                var factoryData = new OutFactoryData();
                var channelList = table["HA2_ChannelData"] as List<HA2_Channel> ?? new List<HA2_Channel>();
                var zoneList = table["HA2_ZoneData"] as List<HA2_Zone> ?? new List<HA2_Zone>();
                int chListLen = data.chData.ChList.Length;
                // Channels are split by ChNum against the memory channel count. A null ChNum
                // counts as 0, so such a channel is a memory channel here. Unlike GetAllInfor,
                // ChannelStatus is not checked.
                var memList = channelList.Where(l => (l.ChNum ?? 0) < chListLen).ToList();
                var vfoList = channelList.Where(l => (l.ChNum ?? 0) >= chListLen).ToList();
                // Counts are capped at the block's array lengths. For example, 5 memory channels
                // with room for 3 give chNum 3, taken in list order.
                factoryData.chNum = (byte)Math.Min(memList.Count, factoryData.channelInfo.Length);
                for (int i = 0; i < factoryData.chNum; i++)
                {
                    factoryData.channelInfo[i] = memList[i].GetChDataBytesByModel();
                }
                factoryData.vfoChNum = (byte)Math.Min(vfoList.Count, factoryData.vfoChannelInfo.Length);
                for (int i = 0; i < factoryData.vfoChNum; i++)
                {
                    factoryData.vfoChannelInfo[i] = vfoList[i].GetChDataBytesByModel();
                }
                factoryData.zoneNum = (byte)Math.Min(zoneList.Count, factoryData.zoneInfo.Length);
                for (int i = 0; i < factoryData.zoneNum; i++)
                {
                    factoryData.zoneInfo[i] = zoneList[i].GetZoneDataBytesByModel(channelList);
                }
                if (table["HA2_SettingsData"] is HA2_Settings setting)
                {
                    factoryData.settingData = setting.GetSettingBytesByModel(zoneList, channelList);
                }
                if (table["HA2_ScanData"] is List<HA2_Scan> scanList && scanList.Count > 0)
                {
                    // Only the first scan, alarm, DTMF and FM entries go into the block.
                    factoryData.scanInfo = scanList[0].GetScanDataBytesByModel(channelList);
                }
                if (table["HA2_VFOScanData"] is List<HA2_VFOScan> vfoScanList)
                {
                    factoryData.vfoScanNum = (byte)Math.Min(vfoScanList.Count, factoryData.vfoScanInfo.Length);
                    for (int i = 0; i < factoryData.vfoScanNum; i++)
                    {
                        factoryData.vfoScanInfo[i] = vfoScanList[i].GetVFOScanDataByModel();
                    }
                }
                if (table["HA2_EmerData"] is List<HA2_Emer> alarmList && alarmList.Count > 0)
                {
                    factoryData.alarmInfo = alarmList[0].GetAlarmDataBytesByModel(channelList);
                }
                if (table["HA2_DTMFComm"] is HA2_DTMFComm comm)
                {
                    factoryData.dtmfComm = comm.GetDTMFCommDataBytesByModel();
                }
                if (table["HA2_DTMFData"] is List<HA2_DTMF> dtmfList && dtmfList.Count > 0)
                {
                    factoryData.dtmfConfig = dtmfList[0].GetDTMFDataBytesByModel();
                }
                if (table["HA2_FMData"] is List<HA2_FM> fmList && fmList.Count > 0)
                {
                    factoryData.fMInfo = fmList[0].GetFMDataBytesByModel();
                }
                if (table["HA2_NOAAData"] is List<HA2_NOAA> noaaList)
                {
                    // NOAA entries fill the block in list order with no count field. Entries past
                    // the block's room are dropped.
                    for (int i = 0; i < noaaList.Count && i < factoryData.noaaInfo.Length; i++)
                    {
                        factoryData.noaaInfo[i] = noaaList[i].GetNOAADataBytesByModel();
                    }
                }
                var aprs = (table["HA2_AprsParams"] as HA2_AprsParams).GetAprsParaDataBytesByModel();
                factoryData.aprsData = (table["HA2_AnaAprs"] as HA2_AprsSimulate).GetAprsAnaChInfoDataBytesByModel(aprs);
                if (table["HA2_GPSSetting"] is HA2_GPSSetting gps)
                {
                    factoryData.gpsSetting = gps.GetGPSSettingByModel();
                }
                // Assigned last, so any exception above leaves data.outFactoryData at its default
                // rather than half filled.
                data.outFactoryData = factoryData;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }

        /// <summary>
        /// Packs the table into the image. Each list stores, at list position i, the number of the
        /// record and the record itself at that number, the reverse of HA2ReadUtil. Channels whose
        /// ChNum is past the 1024 memory channels are the VFO channels A, B and C.
        /// </summary>
        public bool GetAllInfor(ref ProgramData data)
        {
            try
            {
                string[] keys = { "HA2_ParaData", "HA2_SettingsData", "HA2_ZoneData", "HA2_ChannelData", "HA2_ScanData", "HA2_VFOScanData", "HA2_EmerData", "HA2_FMData", "HA2_DTMFComm", "HA2_DTMFData" };
                // These ten keys are required. If any is missing, data is left untouched and the
                // result is false. The NOAA, GPS and alias entries are optional.
                if (hashTable == null || keys.Any(k => !hashTable.ContainsKey(k)))
                {
                    return false;
                }
                // The head's magic is the four ASCII bytes "RCDB".
                data.radioHead.Magic = Encoding.ASCII.GetBytes("RCDB");

                var channelList = hashTable["HA2_ChannelData"] as List<HA2_Channel> ?? new List<HA2_Channel>();
                var zoneList = hashTable["HA2_ZoneData"] as List<HA2_Zone> ?? new List<HA2_Zone>();

                if (hashTable["HA2_SettingsData"] is HA2_Settings settings)
                {
                    data.settingData = settings.GetSettingBytesByModel(zoneList, channelList);
                }

                // Each list stores its count, capped at the array length. Records past the cap are
                // dropped.
                data.zoneData.ZoneNum = (ushort)Math.Min(zoneList.Count, data.zoneData.ZoneList.Length);
                for (int i = 0; i < data.zoneData.ZoneNum; i++)
                {
                    // A null AreaNum falls back to the list position. A zone at position 0 with
                    // AreaNum 5 gives ZoneList[0] = 5 and zoneInfo[5] = its record. A number past
                    // zoneInfo is still listed, but its record is dropped.
                    var num = zoneList[i].AreaNum ?? i;
                    data.zoneData.ZoneList[i] = (ushort)num;
                    if (num < data.zoneData.zoneInfo.Length)
                    {
                        data.zoneData.zoneInfo[num] = zoneList[i].GetZoneDataBytesByModel(channelList);
                    }
                }

                int memCount = data.chData.ChList.Length;
                // A memory channel needs ChannelStatus set and a ChNum below memCount. Channels
                // with a null ChNum are skipped entirely. VFO channels are not filtered by status.
                var memList = channelList.Where(l => l.ChannelStatus && l.ChNum != null && l.ChNum < memCount).ToList();
                var vfoList = channelList.Where(l => l.ChNum != null && l.ChNum >= memCount).ToList();
                data.chData.ChNum = (ushort)Math.Min(memList.Count, memCount);
                for (int i = 0; i < data.chData.ChNum; i++)
                {
                    var num = memList[i].ChNum.Value;
                    data.chData.ChList[i] = (ushort)num;
                    data.chData.channelInfo[num] = memList[i].GetChDataBytesByModel();
                }
                data.vfoCHData.ChNum = (ushort)Math.Min(vfoList.Count, data.vfoCHData.ChList.Length);
                for (int i = 0; i < data.vfoCHData.ChNum; i++)
                {
                    // VFO slots count from memCount, so ChNum memCount + 2 goes to slot 2.
                    var slot = vfoList[i].ChNum.Value - memCount;
                    data.vfoCHData.ChList[i] = (ushort)slot;
                    if (slot < data.vfoCHData.channelInfo.Length)
                    {
                        data.vfoCHData.channelInfo[slot] = vfoList[i].GetChDataBytesByModel();
                    }
                }

                var scanList = hashTable["HA2_ScanData"] as List<HA2_Scan> ?? new List<HA2_Scan>();
                data.scanData.ScanNum = (ushort)Math.Min(scanList.Count, data.scanData.ScanList.Length);
                for (int i = 0; i < data.scanData.ScanNum; i++)
                {
                    var num = scanList[i].ScanNum ?? i;
                    data.scanData.ScanList[i] = (ushort)num;
                    if (num < data.scanData.scanInfo.Length)
                    {
                        data.scanData.scanInfo[num] = scanList[i].GetScanDataBytesByModel(channelList);
                    }
                }

                var vfoScanList = hashTable["HA2_VFOScanData"] as List<HA2_VFOScan> ?? new List<HA2_VFOScan>();
                data.vfoScanData.VFOScanNum = (ushort)Math.Min(vfoScanList.Count, data.vfoScanData.VFOScanList.Length);
                for (int i = 0; i < data.vfoScanData.VFOScanNum; i++)
                {
                    var num = vfoScanList[i].ScanNum ?? i;
                    data.vfoScanData.VFOScanList[i] = (ushort)num;
                    if (num < data.vfoScanData.vfoScanInfo.Length)
                    {
                        data.vfoScanData.vfoScanInfo[num] = vfoScanList[i].GetVFOScanDataByModel();
                    }
                }

                var alarmList = hashTable["HA2_EmerData"] as List<HA2_Emer> ?? new List<HA2_Emer>();
                data.alarmData.AlarmNum = (ushort)Math.Min(alarmList.Count, data.alarmData.AlarmList.Length);
                for (int i = 0; i < data.alarmData.AlarmNum; i++)
                {
                    var num = alarmList[i].AlarmNum ?? i;
                    data.alarmData.AlarmList[i] = (ushort)num;
                    if (num < data.alarmData.alarmInfo.Length)
                    {
                        data.alarmData.alarmInfo[num] = alarmList[i].GetAlarmDataBytesByModel(channelList);
                    }
                }

                var fmList = hashTable["HA2_FMData"] as List<HA2_FM> ?? new List<HA2_FM>();
                data.fMData.FMNum = (ushort)Math.Min(fmList.Count, data.fMData.FMList.Length);
                for (int i = 0; i < data.fMData.FMNum; i++)
                {
                    // FMNum, and DTMFNum below, have no fallback; the number always comes from the
                    // item itself.
                    var num = fmList[i].FMNum;
                    data.fMData.FMList[i] = (ushort)num;
                    if (num < data.fMData.fmInfo.Length)
                    {
                        data.fMData.fmInfo[num] = fmList[i].GetFMDataBytesByModel();
                    }
                }

                if (hashTable["HA2_DTMFComm"] is HA2_DTMFComm comm)
                {
                    data.dTMFData.dtmfComm = comm.GetDTMFCommDataBytesByModel();
                }
                var dtmfList = hashTable["HA2_DTMFData"] as List<HA2_DTMF> ?? new List<HA2_DTMF>();
                data.dTMFData.DTMFNum = (ushort)Math.Min(dtmfList.Count, data.dTMFData.DTMFList.Length);
                for (int i = 0; i < data.dTMFData.DTMFNum; i++)
                {
                    var num = dtmfList[i].DTMFNum;
                    data.dTMFData.DTMFList[i] = (ushort)num;
                    if (num < data.dTMFData.DTMFInfo.Length)
                    {
                        data.dTMFData.DTMFInfo[num] = dtmfList[i].GetDTMFDataBytesByModel();
                    }
                }

                if (hashTable["HA2_NOAAData"] is List<HA2_NOAA> noaaList)
                {
                    data.nOAAData.NOAANum = (ushort)Math.Min(noaaList.Count, data.nOAAData.NOAAList.Length);
                    for (int i = 0; i < data.nOAAData.NOAANum; i++)
                    {
                        var num = noaaList[i].NOAANum;
                        data.nOAAData.NOAAList[i] = (ushort)num;
                        if (num < data.nOAAData.noaaInfo.Length)
                        {
                            data.nOAAData.noaaInfo[num] = noaaList[i].GetNOAADataBytesByModel();
                        }
                    }
                }

                var aprs = (hashTable["HA2_AprsParams"] as HA2_AprsParams).GetAprsParaDataBytesByModel();
                data.aprsData = (hashTable["HA2_AnaAprs"] as HA2_AprsSimulate).GetAprsAnaChInfoDataBytesByModel(aprs);

                if (hashTable["HA2_GPSSetting"] is HA2_GPSSetting gps)
                {
                    data.gpsSettingData = gps.GetGPSSettingDataByModel();
                }

                if (hashTable["HA2_RadioAliasData"] is List<HA2_RadioAlias> aliasList)
                {
                    data.radioAliasData.RadioAliasNum = (ushort)Math.Min(aliasList.Count, data.radioAliasData.RadioAliasList.Length);
                    for (int i = 0; i < data.radioAliasData.RadioAliasNum; i++)
                    {
                        // Alias entries are optional. A null RealIndex falls back to the list
                        // position.
                        var num = aliasList[i].RealIndex ?? i;
                        data.radioAliasData.RadioAliasList[i] = (ushort)num;
                        if (num < data.radioAliasData.RadioAliasItems.Length)
                        {
                            data.radioAliasData.RadioAliasItems[num] = aliasList[i].GetRadioAliasDataByModel();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while packing returns false, and data may then be partly filled.
                LogsUtil.Info(ex.ToString());
                return false;
            }
            // True only after every section has been packed.
            return true;
        }

        public override string GetSpecName(string Spec)
        {
            return "Mivazo HA2";
        }
    }
}
