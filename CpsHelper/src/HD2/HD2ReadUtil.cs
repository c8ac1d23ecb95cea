/*
 * Builds a Hashtable of HD2 radio configuration tables under fixed string keys, either from a JSON
 * spec file or from a raw byte image read from a radio. ReadJsonFile_HD2Cps passes the parsed JSON
 * to CommUtil.GetItem one key at a time, or fills each key with empty objects when no path is
 * given. GetDataByReadBytes cuts fixed byte ranges out of the image and decodes them through
 * ByteFieldHelper. It then rescales frequencies, numbers rows and trims fixed-size lists to their
 * stored counts. The radio type picks the layout: "RB48D" and "RT81S" use shorter regions and skip
 * the VFO, radio ID, DTMF and FM tables. GetAddrBookContacts decodes the address book on its own
 * and inserts or replaces its key in a table the caller already holds.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using ZentaRo.Model.Enum;

namespace CpsHelper.Spec.HD2
{
    /// <summary>
    /// Stateless static helpers; every method builds or edits the Hashtable passed in or returned,
    /// so calls need no set order between them.
    /// </summary>
    public class HD2ReadUtil
    {
        /// <summary>
        /// 读取spec_hd2.json的数据
        /// </summary>
        /// <returns></returns>
        public static Hashtable ReadJsonFile_HD2Cps(string path)
        {
            // Each GetItem call below receives the table and returns it, so the result of every
            // step is carried into the next.
            Hashtable tb = new Hashtable();

            #region 1. 读取本地spec_hd2.json文件，获取常规规范信息
            // A null or empty path produces the default set of empty objects in the else branch,
            // so the JSON file is never touched in that case.
            if (!string.IsNullOrEmpty(path))
            {
                //1. 读取本地json文件
                JObject jo = new JObject();
                // There is no try here, so a missing file or malformed JSON throws straight to the
                // caller instead of returning a partial table.
                using (var streamReader = System.IO.File.OpenText(path))
                using (var reader = new JsonTextReader(streamReader))
                {
                    // The explicit cast requires the JSON root to be an object; a root array or
                    // value makes the cast throw.
                    jo = (JObject)JToken.ReadFrom(reader);
                }

                //2.获取对讲机基本参数配置表
                tb = CommUtil.GetItem<HD2_Para>(tb, "HD2_ParaData", jo);

                //3.获取对讲机设置栏
                tb = CommUtil.GetItem<HD2_Setting>(tb, "HD2_SettingData", jo);

                //4.获取对讲机区域表
                tb = CommUtil.GetItem<List<HD2_Zone>>(tb, "HD2_ZoneData", jo);

                //5.获取对讲机频道表
                tb = CommUtil.GetItem<List<HD2_Channel>>(tb, "HD2_ChannelData", jo);

                //6.获取对讲机扫描表
                tb = CommUtil.GetItem<List<HD2_Scan>>(tb, "HD2_ScanData", jo);

                //7.获取对讲机VFO扫描参数表
                tb = CommUtil.GetItem<List<HD2_VFOScan>>(tb, "HD2_VFOScanData", jo);

                //8.获取对讲机DMR设置栏
                tb = CommUtil.GetItem<HD2_DMRSetting>(tb, "HD2_DMRSettingData", jo);

                //9.获取对讲机DMRID表
                tb = CommUtil.GetItem<List<HD2_RadioId>>(tb, "HD2_RadioIdData", jo);

                //10.获取对讲机收藏联系人表
                tb = CommUtil.GetItem<List<HD2_Conact>>(tb, "HD2_FavoriteContactData", jo);

                //11.获取对讲机通讯录联系人表
                tb = CommUtil.GetItem<List<HD2_AddrBookContact>>(tb, "HD2_AddressBookConacts", jo);

                //12.获取对讲机RX组呼列表表
                tb = CommUtil.GetItem<List<HD2_RXGroup>>(tb, "HD2_RXGroupData", jo);

                //13. 获取扰码1加密表
                tb = CommUtil.GetItem<List<HD2_Encrypt>>(tb, "HD2_EncryptNormalData", jo);

                //14. 获取扰码2加密表
                tb = CommUtil.GetItem<List<HD2_Encrypt>>(tb, "HD2_EncryptEnhancedData", jo);

                //15. 获取ARC4加密表
                tb = CommUtil.GetItem<List<HD2_Encrypt>>(tb, "HD2_EncryptARC4Data", jo);

                //16. 获取AES(128)加密表
                tb = CommUtil.GetItem<List<HD2_Encrypt>>(tb, "HD2_EncryptAES128Data", jo);

                //17. 获取AES(256)加密表
                tb = CommUtil.GetItem<List<HD2_Encrypt>>(tb, "HD2_EncryptAES256Data", jo);

                //18. 获取快捷短信表
                tb = CommUtil.GetItem<List<HD2_QuickText>>(tb, "HD2_QuickTextData", jo);

                //19. 获取联合报警列表
                tb = CommUtil.GetItem<List<HD2_Alarm>>(tb, "HD2_AlarmData", jo);

                //20. 获取DTMF设置栏
                tb = CommUtil.GetItem<HD2_DTMFSetting>(tb, "HD2_DTMFSetting", jo);

                //21. 获取DTMF联系人表
                tb = CommUtil.GetItem<List<HD2_DTMFInfo>>(tb, "HD2_DTMFData", jo);

                //22. 获取一键通呼叫表
                tb = CommUtil.GetItem<List<HD2_OneTouchCall>>(tb, "HD2_OneTouchCallData", jo);

                //23. 获取FM调频表
                tb = CommUtil.GetItem<HD2_FMSetting>(tb, "HD2_FMData", jo);

                //24. 获取漫游表
                if (jo.ContainsKey("RT81S_RoamData"))
                {
                    // The roam table is read only when the file has this key; every other key is
                    // passed to GetItem whether or not it exists in the file.
                    tb = CommUtil.GetItem<List<RT81S_Roam>>(tb, "RT81S_RoamData", jo);
                }
            }
            else
            {
                // Hashtable.Add throws on a duplicate key, and each key here appears once; the set
                // matches the keys used in the JSON branch, including the roam key.
                tb.Add("HD2_ParaData", new HD2_Para());
                tb.Add("HD2_SettingData", new HD2_Setting());
                tb.Add("HD2_ZoneData", new List<HD2_Zone>());
                tb.Add("HD2_ChannelData", new List<HD2_Channel>());
                tb.Add("HD2_ScanData", new List<HD2_Scan>());
                tb.Add("HD2_VFOScanData", new List<HD2_VFOScan>());
                tb.Add("HD2_DMRSettingData", new HD2_DMRSetting());
                tb.Add("HD2_RadioIdData", new List<HD2_RadioId>());
                tb.Add("HD2_FavoriteContactData", new List<HD2_Conact>());
                tb.Add("HD2_AddressBookConacts", new List<HD2_AddrBookContact>());
                tb.Add("HD2_RXGroupData", new List<HD2_RXGroup>());
                tb.Add("HD2_EncryptNormalData", new List<HD2_Encrypt>());
                tb.Add("HD2_EncryptEnhancedData", new List<HD2_Encrypt>());
                tb.Add("HD2_EncryptARC4Data", new List<HD2_Encrypt>());
                tb.Add("HD2_EncryptAES128Data", new List<HD2_Encrypt>());
                tb.Add("HD2_EncryptAES256Data", new List<HD2_Encrypt>());
                tb.Add("HD2_QuickTextData", new List<HD2_QuickText>());
                tb.Add("HD2_AlarmData", new List<HD2_Alarm>());
                tb.Add("HD2_DTMFSetting", new HD2_DTMFSetting());
                tb.Add("HD2_DTMFData", new List<HD2_DTMFInfo>());
                tb.Add("HD2_OneTouchCallData", new List<HD2_OneTouchCall>());
                tb.Add("HD2_FMData", new HD2_FMSetting());
                tb.Add("RT81S_RoamData", new List<RT81S_Roam>());
            }
            #endregion

            // Returns the filled table, or the default table when no path was given.
            return tb;
        }

        /// <summary>
        /// HD2 FM Tuner规范，返回空的Hashtable
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Hashtable ReadTunerJsonFileByFilePath(string path)
        {
            // The path is ignored, and the result is always a new empty table with no keys.
            return new Hashtable();
        }

        /// <summary>
        /// 根据读取的字节数写入Hastable集合
        /// </summary>
        /// <param name="readBytes"></param>
        /// <param name="radioType"></param>
        /// <returns></returns>
        public static Hashtable GetDataByReadBytes(byte[] readBytes, string radioType)
        {
            // Keys are added as each section is decoded, so the table grows section by section.
            Hashtable ht = new Hashtable();

            // A null image returns a table with no keys at all, unlike the JSON reader's default
            // set.
            if (readBytes == null)
                return ht;

            // Both flags are exact, case-sensitive matches; null, empty or any other type string
            // selects the full-size layout in the else branch below.
            bool isRb48d = !string.IsNullOrEmpty(radioType) && radioType == "RB48D";
            bool isRt81s = !string.IsNullOrEmpty(radioType) && radioType == "RT81S";

            // Any exception below is logged and swallowed, so a short or damaged image yields a
            // table holding only the sections added before the failure.
            try
            {
                #region 读取基本参数表

                //1.读取机型、固件版本、软件版本、硬件版本等基本参数
                var hd2_Para_Data = ByteFieldHelper.FromByteArray<HD2_Para>(readBytes.Skip(14).Take(78).ToArray(), null, null);
                // The parameter block is the 78 bytes starting at offset 14; NUL padding is
                // removed from the fixed-length machine code, and a null code stays null.
                hd2_Para_Data.MachineCode = hd2_Para_Data.MachineCode?.Replace("\0", "");

                //固件版本
                hd2_Para_Data.FirmwareVersionStr = "V" + (DataConvertUtil.BytesToStr(hd2_Para_Data.FirmwareVersion, 0, 1) + "." + DataConvertUtil.BytesToStr(hd2_Para_Data.FirmwareVersion, 1, 1));

                //软件版本
                if (isRb48d || isRt81s)
                    hd2_Para_Data.SoftwareVersion = $"V{Convert.ToInt32(hd2_Para_Data.SoftwareVer[0])}.{Convert.ToInt32(hd2_Para_Data.SoftwareVer[1]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(hd2_Para_Data.SoftwareVer[2]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(hd2_Para_Data.SoftwareVer[3]).ToString().PadLeft(3, '0')}";
                else
                    hd2_Para_Data.SoftwareVersion = $"V{Convert.ToInt32(hd2_Para_Data.SoftwareVer[0])}.{Convert.ToInt32(hd2_Para_Data.SoftwareVer[1])}.{Convert.ToInt32(hd2_Para_Data.SoftwareVer[2])}";

                //硬件版本
                hd2_Para_Data.HardwareVersionStr = "V" + (CommUtil.GetAsciiStrByBytes([hd2_Para_Data.HardwareVersion[1]]) + "." + CommUtil.GetAsciiStrByBytes([hd2_Para_Data.HardwareVersion[0]]));

                ht.Add("HD2_ParaData", hd2_Para_Data);
                #endregion

                #region 读取对讲机设置参数表

                // The settings block is the 148 bytes at offset 92; the third argument is 1 for
                // RB48D/RT81S and 0 otherwise, the same model split that picks the layouts below.
                HD2_Setting hd2_Setting_Data = ByteFieldHelper.FromByteArray<HD2_Setting>(readBytes.Skip(92).Take(148).ToArray(),null, new int?(isRb48d || isRt81s ? 1 : 0));
                
                //对讲机设置栏
                if (hd2_Setting_Data != null)
                {
                    // The read password loses its NUL padding, and a null password becomes an
                    // empty string.
                    hd2_Setting_Data.Pwd_Read = hd2_Setting_Data.Pwd_Read?.Replace("\0", "") ?? "";
                    // BandSelection is derived from two raw fields. Index 3 with band 0 gives 2,
                    // index 3 with band 1 gives 3, and index 2 gives 1. Everything else gives 0,
                    // so index 3 with band 2, or a null index, falls to 0.
                    if (hd2_Setting_Data.BandSelectionIndex != null && hd2_Setting_Data.BandIndex != null && (hd2_Setting_Data.BandSelectionIndex == 3 && hd2_Setting_Data.BandIndex == 0))
                    {
                        hd2_Setting_Data.BandSelection = 2;
                    }
                    else if (hd2_Setting_Data.BandSelectionIndex != null && hd2_Setting_Data.BandIndex != null && (hd2_Setting_Data.BandSelectionIndex == 3 && hd2_Setting_Data.BandIndex == 1))
                    {
                        hd2_Setting_Data.BandSelection = 3;
                    }
                    else if (hd2_Setting_Data.BandSelectionIndex != null && hd2_Setting_Data.BandSelectionIndex == 2)
                    {
                        hd2_Setting_Data.BandSelection = (int?)1;
                    }
                    else
                    {
                        hd2_Setting_Data.BandSelection = (int?)0;
                    }

                    // Raw frequency limits are divided by 1,000,000 into separate fields, e.g. a
                    // stored 136000000 becomes 136.
                    hd2_Setting_Data.V1_RXStartFreq = hd2_Setting_Data.V1_RXStartFreqValue / 1000000d;
                    hd2_Setting_Data.V1_RXEndFreq = hd2_Setting_Data.V1_RXEndFreqValue / 1000000d;
                    hd2_Setting_Data.V1_TXStartFreq = hd2_Setting_Data.V1_TXStartFreqValue / 1000000d;
                    hd2_Setting_Data.V1_TXEndFreq = hd2_Setting_Data.V1_TXEndFreqValue / 1000000d;
                    hd2_Setting_Data.U1_RXStartFreq = hd2_Setting_Data.U1_RXStartFreqValue / 1000000d;
                    hd2_Setting_Data.U1_RXEndFreq = hd2_Setting_Data.U1_RXEndFreqValue / 1000000d;
                    hd2_Setting_Data.U1_TXStartFreq = hd2_Setting_Data.U1_TXStartFreqValue / 1000000d;
                    hd2_Setting_Data.U1_TXEndFreq = hd2_Setting_Data.U1_TXEndFreqValue / 1000000d;
                    // The machine ID and name are kept as byte arrays and also turned into ASCII
                    // strings for display.
                    hd2_Setting_Data.MachineIDStr = CommUtil.GetAsciiStrByBytes(hd2_Setting_Data.MachineID);
                    hd2_Setting_Data.MachineNameStr = CommUtil.GetAsciiStrByBytes(hd2_Setting_Data.MachineName);
                }

                // The settings record is added even when decoding returned null.
                ht.Add("HD2_SettingData", hd2_Setting_Data);
                #endregion

                //2.获取对讲机区域表、频道表、扫描表
                List<HD2_Zone> hd2_ZoneList = new List<HD2_Zone>();
                // Every list starts empty so the shared code after the model branch works for all
                // layouts; vfoChannel stays empty for RB48D/RT81S, leaving only normal channels in
                // the combined list.
                List<HD2_Channel> channelList = new List<HD2_Channel>();
                List<HD2_Channel> vfoChannel = new List<HD2_Channel>();
                List<HD2_Conact> hd2_ConactList = new List<HD2_Conact>();
                List<HD2_RXGroup> rxgroupList = new List<HD2_RXGroup>();
                List<HD2_OneTouchCall> oneTouchCalls = new List<HD2_OneTouchCall>();

                // The zone table always starts at offset 240 and the channel table at 3442, but
                // their lengths and decoder arguments differ by model.
                if (isRb48d || isRt81s)
                {
                    if(isRt81s)
                    {
                        // RT81S reads 834 zone bytes and 16898 channel bytes with arguments 2 and
                        // 3, while RB48D reads 1346 and 33794 with 1 and 2.
                        hd2_ZoneList = ByteFieldHelper.ToListFromByteArray<HD2_Zone>(readBytes.Skip(240).Take(834).ToArray(),null, new int?(2));
                        channelList = ByteFieldHelper.ToListFromByteArray<HD2_Channel>(readBytes.Skip(3442).Take(16898).ToArray(), null, new int?(3));

                        // Only RT81S has a roam table, 104 bytes at offset 636842. Each entry gets
                        // a 0-based SheetIndex and RoamNum and a 1-based RoamIndex, e.g. the first
                        // entry is "1".
                        var roams = ByteFieldHelper.ToListFromByteArray<RT81S_Roam>(readBytes.Skip(636842).Take(104).ToArray(), null, null);
                        for (var i = 0; i < roams.Count; i++)
                        {
                            var roam = roams[i];

                            roam.SheetIndex = i;
                            roam.RoamIndex = $"{i + 1}";
                            roam.RoamNum = i;
                        }
                        ht.Add("RT81S_RoamData", roams);
                    }
                    else
                    {
                        hd2_ZoneList = ByteFieldHelper.ToListFromByteArray<HD2_Zone>(readBytes.Skip(240).Take(1346).ToArray(),null, new int?(1));
                        channelList = ByteFieldHelper.ToListFromByteArray<HD2_Channel>(readBytes.Skip(3442).Take(33794).ToArray(), null, new int?(2));
                    }

                    // The small layouts read 8962 contact bytes and keep entries whose number is
                    // non-null and below 128. So 127 is kept, while 128 and null are dropped.
                    hd2_ConactList = ByteFieldHelper.ToListFromByteArray<HD2_Conact>(readBytes.Skip(206116).Take(8962).ToArray(),null, new int?(1));
                    hd2_ConactList = hd2_ConactList.FindAll((HD2_Conact l) =>
                    {
                        int? concactNum = l.ConcactNum;
                        return concactNum.GetValueOrDefault() < 128 && concactNum != null;
                    });
                    // The RX group and one-touch tables use the same offsets as the full layout
                    // but shorter lengths, 17794 and 52 bytes, with argument 1.
                    rxgroupList = ByteFieldHelper.ToListFromByteArray<HD2_RXGroup>(readBytes.Skip(556118).Take(17794).ToArray(), null, new int?(1));
                    oneTouchCalls = ByteFieldHelper.ToListFromByteArray<HD2_OneTouchCall>(readBytes.Skip(636780).Take(52).ToArray(), null, new int?(1));
                }
                else
                {
                    // The full layout reads 3202 zone bytes and 198002 channel bytes with argument
                    // 0.
                    hd2_ZoneList = ByteFieldHelper.ToListFromByteArray<HD2_Zone>(readBytes.Skip(240).Take(3202).ToArray(),null, new int?(0));
                    channelList = ByteFieldHelper.ToListFromByteArray<HD2_Channel>(readBytes.Skip(3442).Take(198002).ToArray(), null, new int?(0));

                    // The 200 VFO channel bytes at 201444 are flagged as VFO and renumbered 3000,
                    // 3001 and so on. That puts them apart from normal channel numbers and keeps
                    // them clear of the 65535 filter below.
                    vfoChannel = ByteFieldHelper.ToListFromByteArray<HD2_Channel>(readBytes.Skip(201444).Take(200).ToArray(),null, new int?(1));

                    for (int i = 0; i < vfoChannel.Count; i++)
                    {
                        var vfo = vfoChannel[i];
                        vfo.IsVFOCH = true;
                        vfo.ChNum = 3000 + i;
                    }

                    // The 68 VFO scan bytes at 205262 are decoded; each frequency is divided by
                    // 1,000,000 in place and then copied into its string field. For example,
                    // 144000000 becomes "144".
                    List<HD2_VFOScan> hd2_VFOScanList = ByteFieldHelper.ToListFromByteArray<HD2_VFOScan>(readBytes.Skip(205262).Take(68).ToArray(), null, null);
                    for (var i = 0; i < hd2_VFOScanList.Count; i++)
                    {
                        var hd2_VFOScan = hd2_VFOScanList[i];

                        hd2_VFOScan.ScanSheetIndex = new int?(i);
                        hd2_VFOScan.VHFFreq_Start = hd2_VFOScan.VHFFreq_Start / 1000000d;
                        hd2_VFOScan.VHFFreq_StartStr = hd2_VFOScan.VHFFreq_Start.ToString();
                        hd2_VFOScan.VHFFreq_End = hd2_VFOScan.VHFFreq_End / 1000000d;
                        hd2_VFOScan.VHFFreq_EndStr = hd2_VFOScan.VHFFreq_End.ToString();
                        hd2_VFOScan.UHFFreq_Start = hd2_VFOScan.UHFFreq_Start / 1000000d;
                        hd2_VFOScan.UHFFreq_StartStr = hd2_VFOScan.UHFFreq_Start.ToString();
                        hd2_VFOScan.UHFFreq_End = hd2_VFOScan.UHFFreq_End / 1000000d;
                        hd2_VFOScan.UHFFreq_EndStr = hd2_VFOScan.UHFFreq_End.ToString();
                    }

                    // The full layout reads 350002 contact bytes and keeps numbers from 0 to 4999.
                    // A null number is rejected because the null test must also hold, even though
                    // GetValueOrDefault turns null into 0.
                    hd2_ConactList = ByteFieldHelper.ToListFromByteArray<HD2_Conact>(readBytes.Skip(206116).Take(350002).ToArray(),null, new int?(0));
                    hd2_ConactList = hd2_ConactList.FindAll((HD2_Conact l) =>
                    {
                        int? concactNum = l.ConcactNum;
                        int num = 5000;
                        return concactNum.GetValueOrDefault() < num & concactNum != null;
                    });

                    // The radio ID table is the 770 bytes at 205346, and the RX group table is the
                    // 69502 bytes at 556118.
                    var hd2_RadioIdList = ByteFieldHelper.ToListFromByteArray<HD2_RadioId>(readBytes.Skip(205346).Take(770).ToArray(), null, null);
                    rxgroupList = ByteFieldHelper.ToListFromByteArray<HD2_RXGroup>(readBytes.Skip(556118).Take(69502).ToArray(), null, new int?(0));

                    for (var i = 0; i < hd2_RadioIdList.Count; i++)
                    {
                        var hd2_RadioId = hd2_RadioIdList[i];

                        // Index is the stored number plus one as text, e.g. 0 becomes "1"; a null
                        // number gives a null sum, which interpolates as an empty string.
                        hd2_RadioId.Index = $"{hd2_RadioIdList[i].RadioIdNum + 1}";
                        hd2_RadioId.SheetIndex = new int?(i);
                        hd2_RadioId.RadioIdStr = hd2_RadioIdList[i].RadioId + "";
                    }

                    // The DTMF settings are read from the 72 bytes at 635658 and the DTMF contact
                    // list from the 842 bytes at 635648.
                    HD2_DTMFSetting hd2_DTMFSetting = ByteFieldHelper.FromByteArray<HD2_DTMFSetting>(readBytes.Skip(635658).Take(72).ToArray(), null, null);

                    var hd2_DTMFInfos = ByteFieldHelper.ToListFromByteArray<HD2_DTMFInfo>(readBytes.Skip(635648).Take(842).ToArray(), null, null);

                    for (var i = 0; i < hd2_DTMFInfos.Count; i++)
                        hd2_DTMFInfos[i].DTMFSheetIndex = i;

                    // The FM settings are the 6 bytes at 634848; a null result is replaced with a
                    // new object, so the FM key always holds a usable record.
                    HD2_FMSetting hd2_FMTuner = ByteFieldHelper.FromByteArray<HD2_FMSetting>(readBytes.Skip(634848).Take(6).ToArray(), null, null);

                    if (hd2_FMTuner == null)
                    {
                        hd2_FMTuner = new HD2_FMSetting();
                    }

                    // The FM presets are the 794 bytes at 634854. They are matched into fixed
                    // slots by FMNum rather than by their position in the decoded list.
                    var hd2_FMDatas = ByteFieldHelper.ToListFromByteArray<HD2_FM>(readBytes.Skip(634854).Take(794).ToArray(), null, null);

                    hd2_FMTuner.FMList = new List<HD2_FM>();
                    // Exactly 33 slots are built: slot 0 is labelled "VFO" and slots 1 to 32 are
                    // labelled by number. A slot takes the frequency of the first decoded entry
                    // with that FMNum and stays null when none exists. Entries numbered outside 0
                    // to 32 are ignored.
                    for (int i = 0; i < 33; i++)
                    {
                        hd2_FMTuner.FMList.Add(new HD2_FM() { FMSheetIndex = i, FMNum = i, Index = i == 0 ? "VFO" : $"{i}", Frequency = null });

                        if (hd2_FMDatas.Any(l => l.FMNum == i))
                        {
                            hd2_FMTuner.FMList[i].Frequency = hd2_FMDatas.Find(l => l.FMNum == i).FrequencyValue / 1000000;
                        }
                    }

                    // The VFO frequency is scaled the same way and formatted with one decimal
                    // place, e.g. 98.5 gives "98.5".
                    hd2_FMTuner.VFOFreq = hd2_FMTuner.VFOFreqValue / 1000000;
                    hd2_FMTuner.VFOFreqStr = string.Format("{0:F1}", hd2_FMTuner.VFOFreq);

                    // The full layout reads 62 one-touch bytes with argument 0, against 52 bytes
                    // with argument 1 for the small models.
                    oneTouchCalls = ByteFieldHelper.ToListFromByteArray<HD2_OneTouchCall>(readBytes.Skip(636780).Take(62).ToArray(),null, new int?(0));

                    // These five keys are added only in the full layout, so tables from
                    // RB48D/RT81S images lack them.
                    ht.Add("HD2_VFOScanData", hd2_VFOScanList);
                    ht.Add("HD2_RadioIdData", hd2_RadioIdList);
                    ht.Add("HD2_DTMFSetting", hd2_DTMFSetting);
                    ht.Add("HD2_DTMFData", hd2_DTMFInfos);
                    ht.Add("HD2_FMData", hd2_FMTuner);
                }
                
                // One-touch rows get a 1-based index string. For contact type 1, the name becomes
                // the stored contact number plus one, e.g. 4 gives "5"; other types keep the
                // decoded name.
                for (int i = 0; i < oneTouchCalls.Count; i++)
                {
                    oneTouchCalls[i].OneTouchSheetIndex = $"{i + 1}";

                    if (oneTouchCalls[i].ContactType != null && oneTouchCalls[i].ContactType == 1)
                    {
                        oneTouchCalls[i].CallContactName = $"{oneTouchCalls[i].CallContact + 1}";
                    }
                }
                
                for (int i = 0; i < hd2_ZoneList.Count; i++)
                {
                    var hd2_Zone = hd2_ZoneList[i];

                    hd2_Zone.AreaSheetIndex = new int?(i);
                    // The decoded channel list has a fixed size and is cut to the stored count; a
                    // null count gives 0 and an empty list.
                    hd2_Zone.AreaChannelList = hd2_Zone.AreaChannelList.Take(hd2_Zone.AreaChannelCount.GetValueOrDefault()).ToList();
                }
                
                // The scan table, 3618 bytes at 201644, has the same layout for every model; each
                // scan keeps only its first ChannelsNum channels, and a null list becomes empty.
                var hd2_ScanDatas = ByteFieldHelper.ToListFromByteArray<HD2_Scan>(readBytes.Skip(201644).Take(3618).ToArray(), null, null);
                for (int i = 0; i < hd2_ScanDatas.Count; i++)
                {
                    var hd2_ScanData = hd2_ScanDatas[i];

                    hd2_ScanData.ScanSheetIndex = new int?(i);
                    hd2_ScanData.Channels = hd2_ScanData.Channels?.Take(hd2_ScanData.ChannelsNum)?.ToList() ?? new List<int>();
                }
                    
                // The DMR settings are the 16 bytes at 205330. The hang time is the raw value
                // divided by 10, so a stored 30 becomes 3, and a null radio ID prints as "0".
                var hd2_DMRSetting = ByteFieldHelper.FromByteArray<HD2_DMRSetting>(readBytes.Skip(205330).Take(16).ToArray(), null, null);

                hd2_DMRSetting.GroupCallHangTime = hd2_DMRSetting.GroupCallHangTimeValue / 10;
                hd2_DMRSetting.RadioIDStr = $"{hd2_DMRSetting.RadioID.GetValueOrDefault()}";

                // Contacts are numbered after filtering, so sheet indexes run 0, 1, 2 with no gaps
                // where entries were dropped.
                for (int j = 0; j < hd2_ConactList.Count; j++)
                {
                    hd2_ConactList[j].ConcactSheetIndex = new int?(j);
                }

                for (int k = 0; k < rxgroupList.Count; k++)
                {
                    rxgroupList[k].RXGroupSheetIndex = new int?(k);
                    // Each RX group keeps only its first RxGroupCallNum calls; a null count gives
                    // an empty list, and so does a null list.
                    rxgroupList[k].RXGroupCallList = rxgroupList[k].RXGroupCallList?.Take(rxgroupList[k].RxGroupCallNum.GetValueOrDefault())?.ToList() ?? new List<int>();
                }

                //获取扰码1
                List<HD2_Encrypt> EncryptNormalDatas = ByteFieldHelper.ToListFromByteArray<HD2_Encrypt>(readBytes.Skip(625620).Take(1794).ToArray(), null, new int?(1));
                // The five key tables sit back to back, 1794 bytes each: 625620 + 1794 = 627414,
                // and so on up to 632796. All of them are decoded with argument 1 whatever the
                // model.
                for (int l = 0; l < EncryptNormalDatas.Count; l++)
                {
                    EncryptNormalDatas[l].EncryptSheetIndex = new int?(l);
                }

                //获取扰码2
                List<HD2_Encrypt> EncryptEnhancedDatas = ByteFieldHelper.ToListFromByteArray<HD2_Encrypt>(readBytes.Skip(627414).Take(1794).ToArray(), null, new int?(1));

                for (int m = 0; m < EncryptEnhancedDatas.Count; m++)
                {
                    EncryptEnhancedDatas[m].EncryptSheetIndex = new int?(m);
                }

                //获取ARC4加密
                List<HD2_Encrypt> EncryptARCDatas = ByteFieldHelper.ToListFromByteArray<HD2_Encrypt>(readBytes.Skip(629208).Take(1794).ToArray(),null, new int?(1));
                for (int n = 0; n < EncryptARCDatas.Count; n++)
                {
                    EncryptARCDatas[n].EncryptSheetIndex = new int?(n);
                }

                //获取AES(128)加密
                List<HD2_Encrypt> EncryptAES128Datas = ByteFieldHelper.ToListFromByteArray<HD2_Encrypt>(readBytes.Skip(631002).Take(1794).ToArray(),null, new int?(1));
                for (int num2 = 0; num2 < EncryptAES128Datas.Count; num2++)
                {
                    EncryptAES128Datas[num2].EncryptSheetIndex = new int?(num2);
                }

                //获取AES(256)加密
                List<HD2_Encrypt> EncryptAES256Datas = ByteFieldHelper.ToListFromByteArray<HD2_Encrypt>(readBytes.Skip(632796).Take(1794).ToArray(), null, new int?(1));
                for (int num3 = 0; num3 < EncryptAES256Datas.Count; num3++)
                {
                    EncryptAES256Datas[num3].EncryptSheetIndex = new int?(num3);
                }

                //获取快捷短信
                var hd2_QuickTextDatas = ByteFieldHelper.ToListFromByteArray<HD2_QuickText>(readBytes.Skip(1058795).Take(6502).ToArray(),null, null);
                // Quick texts are the 6502 bytes at 1058795 and are numbered from 0 in decoded
                // order.
                for (int num4 = 0; num4 < hd2_QuickTextDatas.Count; num4++)
                {
                    hd2_QuickTextDatas[num4].QuickTextIndex = new int?(num4);
                }

                //获取联合报警
                var hd2_AlarmDatas = ByteFieldHelper.ToListFromByteArray<HD2_Alarm>(readBytes.Skip(634590).Take(258).ToArray(), null, null);
                // Alarms are the 258 bytes at 634590 and are numbered from 0 in decoded order.
                for (int num5 = 0; num5 < hd2_AlarmDatas.Count; num5++)
                {
                    hd2_AlarmDatas[num5].AlarmSheetIndex = new int?(num5);
                }

                //添加频道表
                List<HD2_Channel> combinedChannelDatas = vfoChannel.Concat(channelList).Where((HD2_Channel l) =>
                {
                    // VFO channels are placed before normal channels, and entries numbered 65535
                    // are dropped. A null ChNum counts as 0 here and is kept.
                    int? chNum = l.ChNum;
                    return !(chNum.GetValueOrDefault() == 65535);
                }).ToList();

                //处理VFO信道和普通信道数据
                for (int num6 = 0; num6 < combinedChannelDatas.Count; num6++)
                {
                    HD2_Channel data = combinedChannelDatas[num6];
                    // Sheet indexes follow the combined order, so in the full layout the VFO
                    // channels take the lowest indexes.
                    data.ChannelSheetIndex = new int?(num6);

                    // The receive frequency is divided by 1,000,000 in place, e.g. 145500000
                    // becomes 145.5.
                    data.ReciverFre = data.ReciverFre / 1000000d;

                    if (data.IsVFOCH)
                    {
                        // A VFO channel's transmit frequency is derived from the scaled receive
                        // frequency and its shift. Direction 1 adds the shift, 2 subtracts it, and
                        // any other value copies the receive frequency. For example, 145.5 with
                        // shift 600000 in direction 1 gives 146.1.
                        data.LaunchFre = data.ShiftUpDir != 1 ? (data.ShiftUpDir != 2 ? data.ReciverFre : data.ReciverFre - data.ShiftFreq / 1000000d) : data.ReciverFre + data.ShiftFreq / 1000000d;
                    }
                    else
                    {
                        // Normal channels store their own transmit frequency, which only needs the
                        // same scaling.
                        data.LaunchFre = data.LaunchFre / 1000000d;
                    }

                    // Both frequencies are shown with five decimals, e.g. "145.50000".
                    data.ReciverFreStr = string.Format("{0:F5}", data.ReciverFre);
                    data.LaunchFreStr = string.Format("{0:F5}", data.LaunchFre);

                    if (data.RxValue != null)
                    {
                        int rxValueInt = data.RxValue.Value;

                        // Type 0 shows "0" and type 1 shows the value divided by 10, e.g. 885
                        // gives "88.5". Type 2 shows the value in octal padded to three digits
                        // between "D" and "N", so 19 gives "D023N". Any other type uses "I" as the
                        // suffix.
                        data.ReciverValueIndex = data.ReciverValueType == 0 ? "0" : (data.ReciverValueType == 1 ? (Convert.ToDecimal(rxValueInt) / 10m).ToString() : (data.ReciverValueType == 2 ? "D" + Convert.ToString(rxValueInt, 8).PadLeft(3, '0') + "N" : "D" + Convert.ToString(rxValueInt, 8).PadLeft(3, '0') + "I"));
                    }

                    if (data.TxValue != null)
                    {
                        int txValue = data.TxValue.Value;
                        // Same mapping as the receive value, applied to the transmit type and
                        // value.
                        data.LaunchValueIndex = data.LaunchValueType == 0 ? "0" : (data.LaunchValueType == 1 ? (Convert.ToDecimal(txValue) / 10m).ToString() : (data.LaunchValueType == 2 ? "D" + Convert.ToString(txValue, 8).PadLeft(3, '0') + "N" : "D" + Convert.ToString(txValue, 8).PadLeft(3, '0') + "I"));
                    }

                    // A stored 0 becomes 1; other values and null are kept.
                    data.EncryptType = data.EncryptType == 0 ? 1 : data.EncryptType;

                    // Half power forces 0; otherwise the raw level is shifted up by one, e.g. 0
                    // becomes 1, and a null level stays null.
                    data.ChannelPower = data.OneHalfPower ? 0 : ((data.ChPower != null) ? new int?(data.ChPower!.Value + 1) : null);

                    // A set IsValidTxContact bit marks "no contact" (HD2WriteUtil sets it for
                    // type 255), so the type becomes 255; with the bit clear the stored type is
                    // kept and type 1 takes the address-book contact.
                    data.TxContactType = data.IsValidTxContact ? 255 : data.TxContactType;
                    // Any type other than 1, including null, gives 0.
                    data.TxAddrBookContact = !data.IsValidTxContact && data.TxContactType != null && data.TxContactType == 1 ? data.TxContact : 0;
                }

                // These keys are added only after every section has decoded, so an exception
                // anywhere above leaves all of them out of the result.
                ht.Add("HD2_ZoneData", hd2_ZoneList);
                ht.Add("HD2_ChannelData", combinedChannelDatas);
                ht.Add("HD2_ScanData", hd2_ScanDatas);
                ht.Add("HD2_DMRSettingData", hd2_DMRSetting);
                ht.Add("HD2_FavoriteContactData", hd2_ConactList);
                ht.Add("HD2_RXGroupData", rxgroupList);
                ht.Add("HD2_EncryptNormalData", EncryptNormalDatas);
                ht.Add("HD2_EncryptEnhancedData", EncryptEnhancedDatas);
                ht.Add("HD2_EncryptARC4Data", EncryptARCDatas);
                ht.Add("HD2_EncryptAES128Data", EncryptAES128Datas);
                ht.Add("HD2_EncryptAES256Data", EncryptAES256Datas);
                ht.Add("HD2_QuickTextData", hd2_QuickTextDatas);
                ht.Add("HD2_AlarmData", hd2_AlarmDatas);
                ht.Add("HD2_OneTouchCallData", oneTouchCalls);
            }
            catch (Exception ex)
            {
                // The full exception text is logged and nothing is rethrown, so the caller only
                // sees a table with fewer keys.
                LogsUtil.Error(ex.ToString());
            }
            
            // Returns the table, however far decoding got.
            return ht;
        }

        /// <summary>
        /// 将通讯录联系人写入集合
        /// </summary>
        /// <param name="hashtable"></param>
        /// <param name="bytes"></param>
        public static void GetAddrBookContacts(Hashtable hashtable, byte[] bytes)
        {
            // The whole byte array is decoded as address book records with no offset, unlike the
            // fixed slices used in GetDataByReadBytes.
            var hd2_AddrBookContacts = ByteFieldHelper.ToListFromByteArray<HD2_AddrBookContact>(bytes, null, null);

            // A null result leaves the table unchanged, keeping any address book already stored in
            // it.
            if (hd2_AddrBookContacts == null)
                return;

            for (int i = 0; i < hd2_AddrBookContacts.Count; i++)
            {
                hd2_AddrBookContacts[i].ConcactSheetIndex = new int?(i);

                HD2_AddrBookContact hd2_AddrBookContact = hd2_AddrBookContacts[i];
                // Rows are numbered from 0, and each contact ID is also copied into a string field
                // for display.
                hd2_AddrBookContact.ContactIDStr = $"{hd2_AddrBookContact.ContactID}";
            }

            // An existing entry is overwritten rather than added, since Hashtable.Add would throw
            // on the duplicate key; repeated calls therefore replace the previous list.
            if (hashtable.ContainsKey("HD2_AddressBookConacts"))
            {
                hashtable["HD2_AddressBookConacts"] = hd2_AddrBookContacts;
                return;
            }
            else
            {
                hashtable.Add("HD2_AddressBookConacts", hd2_AddrBookContacts);
            }
        }
    }
}
