/*
 * Turns a decoded NR40 programming image into the editable model objects that the rest of the
 * program works with, and separately drives the firmware download one reply at a time.
 * GetDataByByteAry calls one reader per section and files each result in a Hashtable under a fixed
 * string key. Each reader builds a new object or list by masking bits out of option bytes,
 * removing stored offsets, dividing frequencies by 100000 and passing aliases through
 * Get_ValidAliasStr and GetStringByGB2312En. Most list readers stop at the smaller of the declared
 * count in GroupNumberInfo and the length of the stored array. The APRS, FM, talk alias,
 * recording, user tone and five-tone slot readers are not called from GetDataByByteAry, and two of
 * them read slot bitmaps from an NR40CpsModel rather than from the image. FlashFirmware keeps its
 * progress in the NR40CpsModel it is given (current step, expected reply length, page index and
 * page count) and sends each next command through the serial stream.
 */
using CpsHelper.Spec.H1;
using CpsHelper.Spec.NR40.Enum;
using CpsHelper.Spec.NR40.Model;
using Force.DeepCloner;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.NR40.List;
using NR40_Channel = ZentaRo.Model.Spec.NR40_Channel;
using NR40_Zone = ZentaRo.Model.Spec.NR40_Zone;
using ZentaRo.Model.Spec.NR40.Menu;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static ZentaRo.Utils.SerialOperationStreamUtil;

namespace CpsHelper.Spec.NR40
{
    /// <summary>
    /// Declares no fields and every member is static, so all state lives in the arguments. The
    /// readers work from the program image, and FlashFirmware works from the NR40CpsModel and the
    /// serial stream passed by reference.
    /// </summary>
    public class NR40NewReadUtil
    {
        /// <summary>
        /// 通过数组转为表格数据
        /// </summary>
        /// <param name="CurrSetInfo"></param>
        /// <param name="NR40_Table"></param>
        public static void GetDataByByteAry(ref NR40NewDataModel.NewProgramData CurrSetInfo, ref Hashtable NR40_Table)
        {
            // Hashtable.Add throws on a duplicate key, so this must run once on a table that does
            // not already hold these keys. The key strings are what readers of the table look up.
            NR40_Table.Add("NR40_RedioInfo", GetRedioInfo(CurrSetInfo));
            // GetSetRadio also reads the lone-worker presets at indexes 0 to 3, so
            // workAlone.PresetZone and PresetChannel must each hold at least four entries, or this
            // call throws before the later keys are added.
            NR40_Table.Add("NR40_SetRadio", GetSetRadio(CurrSetInfo));
            NR40_Table.Add("NR40_KeyOpt", GetKeyOpt(CurrSetInfo));
            // The one-touch list is bounded by OneTouchCall_SUM, and each row keeps its stored
            // position as ColumnSheetIndex.
            NR40_Table.Add("NR40_OneTouchCall", GetOneTouchCallList(CurrSetInfo));
            NR40_Table.Add("NR40_MicVox", GetMicVox(CurrSetInfo));
            // All four menus are decoded from the same MenuCovert bytes, each into a fresh default
            // template.
            NR40_Table.Add("NR40_MenuData", GetMenuData(CurrSetInfo));

            NR40_Table.Add("NR40_SetUI", GetSetUI(CurrSetInfo));
            NR40_Table.Add("NR40_IndicateUI", GetIndicateUI(CurrSetInfo));
            // GetCommSetOther swallows any exception, so this key is always added, even when the
            // object is only partly filled.
            NR40_Table.Add("NR40_CommSetOther", GetCommSetOther(CurrSetInfo));
            // Each zone keeps every stored channel slot, not only the first ZoneCh_Sum of them, so
            // consumers have to apply the count themselves.
            NR40_Table.Add("NR40_ZoneList", GetZoneList(CurrSetInfo));
            // The channel list is converted once, and that same list instance is what goes into
            // the table.
            List<NR40_Channel> NR40_ChannelList = GetChannelList(CurrSetInfo);
            var _newList = NR40_ChannelList.DeepClone();
            // GetChannelList has already cut the list to at most 128 entries, so this key never
            // holds more than that.
            NR40_Table.Add("NR40_ChannelList", NR40_ChannelList);
            // GetDMRSetting may clear the low two bits of DigMoniFlag before it reads them. No
            // other reader called here reads DigMoniFlag, so moving this call does not change the
            // other results.
            NR40_Table.Add("NR40_DMRSetting", GetDMRSetting(CurrSetInfo));
            NR40_Table.Add("NR40_EncryptInfoList", GetEncryptInfoList(CurrSetInfo));
            NR40_Table.Add("NR40_RxGroupsList", GetRxGroupsList(CurrSetInfo));
            // The DTMF systems and the DTMF contacts are read separately, each bounded by its own
            // count (DtmfSys_SUM and DtmfContact_SUM).
            NR40_Table.Add("NR40_DTMFSystemList", GetDTMFSystem(CurrSetInfo));
            NR40_Table.Add("NR40_DTMFContactList", GetDTMFContactList(CurrSetInfo));

            // GetScanList catches its own exceptions, so a failure part-way gives a shorter scan
            // list rather than ending this method.
            NR40_Table.Add("NR40_ScanList", GetScanList(CurrSetInfo));
            // The lone-worker and man-down readers both use workAlone.SystemFlag, bit BIT0 for the
            // response operation and BIT5 for the man-down switch.
            NR40_Table.Add("NR40_SingleWorker", GetLoneWork(CurrSetInfo));
            NR40_Table.Add("NR40_Invert", GetManDown(CurrSetInfo));
            // The digital alarm systems are bounded by EmgSys_SUM and come from the emergencyData
            // block.
            NR40_Table.Add("NR40_DigitalSystemList", GetDigitalSystemList(CurrSetInfo));
            NR40_Table.Add("NR40_QuickTextList", GetQuickTextList(CurrSetInfo));
            NR40_Table.Add("NR40_DMRContact", GetDMRContactList(CurrSetInfo));
            // The power option holds only the B-side boot zone. The A-side boot zone reaches the
            // table through NR40_SetRadio as BootArea_A.
            NR40_Table.Add("NR40_PowerOption", GetPowerOption(CurrSetInfo));
            NR40_Table.Add("NR40_RadioIDList", GetRadioIdList(CurrSetInfo));
            // This stores the raw option byte on its own, next to the decoded copy inside
            // NR40_RedioInfo.
            NR40_Table.Add("RadioTypeOption1", CurrSetInfo.commSetting.RadioType.OPTION1);
            // These two keys always hold empty lists, because both readers return new lists
            // without reading the image.
            NR40_Table.Add("NR40_Tone5List", GetTone5List(CurrSetInfo));
            NR40_Table.Add("NR40_Tone2SysList", GetTone2SysInoList(CurrSetInfo));
            // GetRoamList returns whatever roam entries it built before an exception, so this
            // entry may be shorter than RoamList_SUM.
            NR40_Table.Add("NR40_RoamList", GetRoamList(CurrSetInfo));

            // This stores the count block itself rather than a copy, so later edits to either side
            // are shared.
            NR40_Table.Add("NR40_NewTotalNumInfo", CurrSetInfo.GroupNumberInfo);
        }


        #region->自定义函数->根据字节数分解表格
        //机型信息
        public static NR40_RedioInfo GetRedioInfo(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // Each version byte becomes two lowercase hex digits joined by dots. For example,
            // {0x01, 0x12, 0x03} gives "01.12.03".
            string softVersion = String.Join(".", currSetInfo.VerInfo.SoftVersion.Select(l => { return Convert.ToString(l, 16).PadLeft(2, '0'); }));
            // SN is decoded with Encoding.Default and keeps any NUL bytes, while Type and
            // FirmWareVersion are ASCII with every NUL removed. RadioDataVersion uses unpadded
            // lowercase hex, so {0x01, 0x0A} gives "V1.a". MainVersion drops only one leading
            // zero, so "01.12.03" gives "V1.12.03" and "00.05" gives "V0.05".
            NR40_RedioInfo redio = new NR40_RedioInfo()
            {
                SN = System.Text.Encoding.Default.GetString(currSetInfo.ModeInfo.SerialNumber),
                Type = Encoding.ASCII.GetString(currSetInfo.ModeInfo.ModelType).Replace("\0", ""),
                SingleType = "DMR",
                RadioDataVersion = "V" + String.Join(".", currSetInfo.VerInfo.RadioDataVer.Select(l => { return Convert.ToString(l, 16); })),
                MainVersion = "V" + ((!string.IsNullOrEmpty(softVersion) && softVersion.StartsWith("0")) ? softVersion.Substring(1) : softVersion),
                FirmWareVersion = Encoding.ASCII.GetString(currSetInfo.ModeInfo.FirmWareVer).Replace("\0", ""),
                Option1 = currSetInfo.commSetting.RadioType.OPTION1,
                Option2 = currSetInfo.commSetting.RadioType.OPTION2,
                Option3 = currSetInfo.commSetting.RadioType.OPTION3,
                Option4 = currSetInfo.commSetting.RadioType.OPTION4,
                Option5 = currSetInfo.commSetting.RadioType.OPTION5,
                Option6 = currSetInfo.commSetting.RadioType.OPTION6,
                Comment = currSetInfo.commSetting.RadioType.COMMENT,
                FreqRangList = new List<NR40_FreqRang>(),
            };
            // One entry is made per stored band. BitAry needs at least as many entries as
            // FreqRang.
            for (int i = 0; i < currSetInfo.commSetting.FreqRang.Length; i++)
            {
                var item = currSetInfo.commSetting.FreqRang[i];
                // Each band limit is stored twice: as the raw value divided by 100000.0, and as
                // text rounded to a whole number of at least three digits. For example, 13600000
                // gives 136.0 and "136", and 4000000 gives 40.0 and "040". IsRX and IsTX are
                // inverted flags, true when the band's BitAry mask is clear in OPTION3 or OPTION4.
                redio.FreqRangList.Add(new NR40_FreqRang()
                {
                    RXLoFreqRang = (item.RX_LOFREQ / 100000.0).ToString("000"),
                    RXLoFreqRangValue = item.RX_LOFREQ / 100000.0,
                    RXHiFreqRang = (item.RX_HIFREQ / 100000.0).ToString("000"),
                    RXHiFreqRangValue = item.RX_HIFREQ / 100000.0,
                    TXLoFreqRang = (item.TX_LOFREQ / 100000.0).ToString("000"),
                    TXLoFreqRangValue = item.TX_LOFREQ / 100000.0,
                    TXHiFreqRang = (item.TX_HIFREQ / 100000.0).ToString("000"),
                    TXHiFreqRangValue = item.TX_HIFREQ / 100000.0,
                    IsRX = (currSetInfo.commSetting.RadioType.OPTION3 & NR40NewDataModel.BitAry[i]) == 0,
                    IsTX = (currSetInfo.commSetting.RadioType.OPTION4 & NR40NewDataModel.BitAry[i]) == 0,
                });
            }
            // The option bytes copied here are the same ones GetSetRadio tests bit by bit, so the
            // two objects describe the same bytes in different forms.
            return redio;
        }
        //设置机型
        public static NR40_SetRadio GetSetRadio(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // Several values come back with stored offsets removed. A squelch tight level of 3
            // gives an Intensity_Level of 0, and an AGC gain of 30 gives an AGC_ToneUP of 2.
            // IsAGC, IsEditAGC_Noise_H and IsEditAGC_ToneUP all test BIT4 of RADIO1, so they
            // always agree.
            NR40_SetRadio Data = new()
            {
                Alias = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(currSetInfo.commSetting.RadioInfo.RadioAlias)),
                NormallyOpen_Level = currSetInfo.commSetting.RadioInfo.SquelchOpenLevel,
                Normal_Level = currSetInfo.commSetting.RadioInfo.SquelchNormalLevel,
                Intensity_Level = currSetInfo.commSetting.RadioInfo.SquelchTightLevel - 3,
                IsAGC = (currSetInfo.commSetting.RadioInfo.RADIO1 & NR40NewDataModel.BIT4) != 0,
                AGC_ToneUP = (currSetInfo.commSetting.RadioInfo.AGC_Gain)-28,
                AGC_Noise_HStr = ((double)currSetInfo.commSetting.RadioInfo.AGC_NoiseThd).ToString(),
                IsEditAGC_Noise_H = Convert.ToBoolean(currSetInfo.commSetting.RadioInfo.RADIO1 & NR40NewDataModel.BIT4),
                IsEditAGC_ToneUP = Convert.ToBoolean(currSetInfo.commSetting.RadioInfo.RADIO1 & NR40NewDataModel.BIT4),
                F_Writing = (currSetInfo.commSetting.RadioType.OPTION2 & NR40NewDataModel.BIT6) != 0,
                F_Writing_Pwd = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(currSetInfo.commSetting.CommSetOther.WritePassWord)),
                F_Reading = (currSetInfo.commSetting.RadioType.OPTION2 & NR40NewDataModel.BIT5) != 0,
                F_Reading_Pwd = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(currSetInfo.commSetting.CommSetOther.ReadPassWord)),
                IsPowerSaving = (currSetInfo.commSetting.RadioInfo.RADIO1 & NR40NewDataModel.BIT7) != 0,
                PowerSavingModel = currSetInfo.commSetting.RadioInfo.PowerSave,
                DelayedStartTime = currSetInfo.commSetting.RadioInfo.PowerSaveDelayTime,
                Region1 = currSetInfo.workAlone.PresetZone[0],
                Channel1 = currSetInfo.workAlone.PresetChannel[0],
                Region2 = currSetInfo.workAlone.PresetZone[1],
                Channel2 = currSetInfo.workAlone.PresetChannel[1],
                Region3 = currSetInfo.workAlone.PresetZone[2],
                Channel3 = currSetInfo.workAlone.PresetChannel[2],
                Region4 = currSetInfo.workAlone.PresetZone[3],
                Channel4 = currSetInfo.workAlone.PresetChannel[3],
                Mic_Gain = currSetInfo.commSetting.RadioInfo.MicGain,
                BootArea_A = currSetInfo.commSetting.CommSetOther.MemorZoneA_NUM,
                IsStunRxAndTx = Convert.ToBoolean(currSetInfo.commSetting.RadioType.OPTION1 & NR40NewDataModel.BIT2),
                IsOpenVox = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO6, 1, 1)),
                IsMicInOpenVox = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO14, 0, 0)),
                VoxLevel = currSetInfo.commSetting.RadioInfo.IntMicVoxLevel,
                VoxHoldTime = currSetInfo.commSetting.RadioInfo.VoxHoldTime,
                NRSwitch = Convert.ToBoolean(currSetInfo.commSetting.CommSetOther.RADIO14 & NR40NewDataModel.BIT1),
                MotorSwitch = Convert.ToBoolean(currSetInfo.commSetting.CommSetOther.RADIO14 & NR40NewDataModel.BIT2),
                MotorTime = (Convert.ToBoolean(currSetInfo.commSetting.CommSetOther.RADIO14 & NR40NewDataModel.BIT2) == true) ? ((currSetInfo.commSetting.CommSetOther.RADIO14 & 24) >> 3) : 255,
                SmartVolume = Convert.ToBoolean(currSetInfo.commSetting.CommSetOther.RADIO14 & NR40NewDataModel.BIT5),
                VoiceSwitch = (currSetInfo.commSetting.CommSetOther.RADIO13 & NR40NewDataModel.BIT7) == 0 ? (currSetInfo.commSetting.CommSetOther.Language + 1) : 0,
                ScanningMode = DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO10, 1, 0),
                ScanFreqBandA_Begin = (new decimal(currSetInfo.commSetting.CommSetOther.ScanFreqBandA_Begin)) / 100000.0m,
                ScanFreqBandA_End = (new decimal(currSetInfo.commSetting.CommSetOther.ScanFreqBandA_End)) / 100000.0m,
                CallPrompt = currSetInfo.commSetting.CommSetOther.Call_Alert,
                IsTxEndTone = Convert.ToBoolean(currSetInfo.commSetting.RadioInfo.RADIO12 & 8),
                AllowTxTone = Convert.ToBoolean(currSetInfo.commSetting.RadioInfo.RADIO12 & 64),
                KeyPressTone = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO11, 7, 7)),
                EliminationMode = currSetInfo.commSetting.CommSetOther.CTCSS_TailType,
                NoSignaling = DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO8, 3, 2),
                StepFrequency = currSetInfo.commSetting.CommSetOther.VFO_STEP,
                SinglePulse = DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO7, 3, 2),
                RecordSwitch = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO5, 3, 3)),
            };
            // The text keeps at least two integer digits and exactly five decimals. For example,
            // 136.5 gives "136.50000".
            Data.ScanFreqBandA_BeginStr = $"{Data.ScanFreqBandA_Begin:#00.00000}";
            Data.ScanFreqBandA_EndStr = $"{Data.ScanFreqBandA_End:#00.00000}";
            return Data;
        }
        //按键
        public static NR40_KeyOpt GetKeyOpt(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // The operation-mode long-press time is kept in tenths: a stored 15 gives 1.5. The low
            // two bits of RADIO3 give DefaultNumericKeySelection, and both IsEdit flags are true
            // only when those two bits equal 3.
            NR40_KeyOpt Data = new()
            {
                NumericLongPressTime = currSetInfo.commSetting.RadioInfo.LongPressTime,
                NumericEmergencyOffLongPressTime = currSetInfo.commSetting.RadioInfo.EmergencyOffLongPressTime,
                NumericOperationModeSwitchLongPressTime = (decimal)(currSetInfo.commSetting.RadioInfo.OperationModeSwitchLongPressTime / 10.0),
                TOP_Short = currSetInfo.commSetting.RadioInfo.TOP_Short,
                TOP_Long = currSetInfo.commSetting.RadioInfo.TOP_Long,
                PF1_Short = currSetInfo.commSetting.RadioInfo.SK1_Short,
                PF1_Long = currSetInfo.commSetting.RadioInfo.SK1_Long,
                PF2_Short = currSetInfo.commSetting.RadioInfo.SK2_Short,
                PF2_Long = currSetInfo.commSetting.RadioInfo.SK2_Long,
                P1_Short = currSetInfo.commSetting.RadioInfo.P1_Short,
                P1_Long = currSetInfo.commSetting.RadioInfo.P1_Long,
                P2_Short = currSetInfo.commSetting.RadioInfo.P2_Short,
                P2_Long = currSetInfo.commSetting.RadioInfo.P2_Long,
                UPKey = currSetInfo.commSetting.RadioInfo.UP_KEY,
                DownKey = currSetInfo.commSetting.RadioInfo.DOWN_KEY,
                ChannelSwitchType = currSetInfo.commSetting.RadioInfo.ChannelSwitchType,
                DefaultNumericKeySelection = currSetInfo.commSetting.RadioInfo.RADIO3 & 3,
                ChannelSwitchDialType = currSetInfo.commSetting.RadioInfo.ChannelSwitchDialType,
                IsManualDial = Convert.ToBoolean(currSetInfo.commSetting.RadioInfo.RADIO3 & NR40NewDataModel.BIT2),
                IsSpeedDial = Convert.ToBoolean(currSetInfo.commSetting.RadioInfo.RADIO3 & NR40NewDataModel.BIT3),
                IsEditManualDial = (currSetInfo.commSetting.RadioInfo.RADIO3 & 3) == 3,
                IsEditSpeedDial = (currSetInfo.commSetting.RadioInfo.RADIO3 & 3) == 3,
            };
            return Data;
        }
        //一键呼叫
        public static List<NR40_OneTouchCall> GetOneTouchCallList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // The result holds one entry per stored menu item read. Its ColumnSheetIndex is the
            // stored position, so gaps never appear in the indexes.
            List<NR40_OneTouchCall> Data_List = new List<NR40_OneTouchCall>();
            // The loop is bounded by both the declared count and the stored array, so a count
            // larger than the array is cut short without error. The same pattern is used in the
            // other list readers.
            for (int i = 0; i < currSetInfo.GroupNumberInfo.OneTouchCall_SUM; i++)
            {
                if (i >= currSetInfo.oneTouchCall.OneTouchCallMenu.Length) break;
                NR40NewDataModel.StOneTouchCallMenu oneTouchCallMenu = currSetInfo.oneTouchCall.OneTouchCallMenu[i];
                // ColumnKeyType is always 0. The call mode is the low two bits of SystemFlag (0 to
                // 3), and CallList is cast to int without a range check.
                Data_List.Add(new NR40_OneTouchCall()
                {
                    ColumnSheetIndex = i,
                    ColumnKeyType = 0,
                    ColumnCallMode = oneTouchCallMenu.SystemFlag & 3,
                    ColumnCallType = oneTouchCallMenu.CallType,
                    ColumnQuickText = oneTouchCallMenu.QuickText,
                    CallList = (int)oneTouchCallMenu.CallList,
                });
            }
            return Data_List;
        }
        //菜单数据
        public static NR40_MenuData GetMenuData(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // MenuUtil.GetMenuData fills each freshly made default menu from the shared MenuCovert
            // bytes. The four results therefore differ only by which template each menu starts
            // from.
            NR40_MenuData Data = new()
            {
                CommonMenuData = MenuUtil.GetMenuData(currSetInfo.commSetting.MenuCovert, NR40_CommonMenu.NewCommonMenuData()),
                SettingMenuData = MenuUtil.GetMenuData(currSetInfo.commSetting.MenuCovert, NR40_SettingMenu.NewSettingMenuData()),
                DigitalMenuData = MenuUtil.GetMenuData(currSetInfo.commSetting.MenuCovert, NR40_DigitalMenu.NewDigitalMenuData()),
                AnalogMenuData = MenuUtil.GetMenuData(currSetInfo.commSetting.MenuCovert, NR40_AnalogMenu.NewAnalogMenuData()),
            };
            return Data;
        }
        //麦克风/语音
        public static NR40_MicVox GetMicVox(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // Stored Bluetooth values outside their ranges are replaced by fixed defaults rather
            // than rejected. A gain above 15 becomes 7, a hold time above 34 becomes 11, and a
            // latency above 12 becomes 2. For example, a BT_MicGain of 0xFF reads as 7. The local
            // MIC, local speaker and PTT hold flags are bits 0, 1 and 2 of RADIO12.
            NR40_MicVox Data = new()
            {
                BluetoothSwitch=Convert.ToBoolean((currSetInfo.commSetting.CommSetOther.RADIO10 & NR40NewDataModel.BIT2)>>2),
                MIC_gain = currSetInfo.commSetting.RadioInfo.BT_MicGain <= 15 ? currSetInfo.commSetting.RadioInfo.BT_MicGain : 7,
                Spk_gain = currSetInfo.commSetting.RadioInfo.BT_SpkGain <= 15 ? currSetInfo.commSetting.RadioInfo.BT_SpkGain : 7,
                LinkHoldingTime = currSetInfo.commSetting.RadioInfo.BT_HOLDTM <= 34 ? currSetInfo.commSetting.RadioInfo.BT_HOLDTM : 11,
                LinkLatencyTime = currSetInfo.commSetting.RadioInfo.BT_RXDEYTM <= 12 ? currSetInfo.commSetting.RadioInfo.BT_RXDEYTM : 2,
                LocalMIC = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO12, 0, 0)),
                LocalSpk = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO12, 1, 1)),
                PTT_Hold = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO12, 2, 2)),
            };
            return Data;
        }
        // 设置UI
        public static NR40_SetUI GetSetUI(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // KeypadAutoLock is inverted: it is false when bit 2 of RADIO2 is set. The key-lock
            // bits of OptKeyLockBit are top 0, P1 1, P2 2, PF1 3, PF2 4, dial 5 and PTT 6. Bit 7
            // is not read.
            NR40_SetUI Data = new()
            {
                CovertMode = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO2, 3, 3)),
                KeypadAutoLock = !Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO2, 2, 2)),
                KeypadAutoLock_DelayedStartTime = currSetInfo.commSetting.RadioInfo.KeypadAutoLockDelayTime,
                PF1Key = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 3, 3)),
                PF2Key = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 4, 4)),
                PTTKey = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 6, 6)),
                Dial = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 5, 5)),
                TopKey = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 0, 0)),
                P1key = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 1, 1)),
                P2key = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 2, 2))
            };
            return Data;
        }
        // 指示UI
        public static NR40_IndicateUI GetIndicateUI(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // MaxVolume is stored 5 higher than shown, so 12 reads as 7. The indicator-light
            // switch is the inverse of bit 0 of RADIO2. IntercomSilent stays a number rather than
            // a bool, and StandbyBgImg takes bits 6 to 4 of RADIO4, so it is 0 to 7.
            NR40_IndicateUI Data = new()
            {
                IntercomSilent = DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO12, 5, 5),
                MaxVolume = currSetInfo.commSetting.RadioInfo.MaxVolume-5,
                MinVolume = currSetInfo.commSetting.RadioInfo.MinVolume,
                TipVolume = currSetInfo.commSetting.RadioInfo.BeepVolume,
                AllIndicatorLights = !Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO2, 0, 0)),
                Backlight = currSetInfo.commSetting.RadioInfo.Backlight,
                BacklightBrightness = currSetInfo.commSetting.RadioInfo.BacklightDimmer,
                BacklightTime = (int)currSetInfo.commSetting.RadioInfo.BacklightTime,
                Transmit_BacklightDelay = currSetInfo.commSetting.RadioInfo.TxBacklightTime,
                Receive_BacklightDelay = currSetInfo.commSetting.RadioInfo.RxBacklightTime,
                TimeDisplay = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO4, 7, 7)),
                DisplayColor = currSetInfo.commSetting.RadioInfo.CallSignColor,
                StandbyTextColor = currSetInfo.commSetting.RadioInfo.StandbyCharColor,
                StandbyBgImg = DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO4, 6, 4),
                ChannelNameColor_A = currSetInfo.commSetting.RadioInfo.ChanelANameColor,
                AreaNameColor_A = currSetInfo.commSetting.RadioInfo.ZoneANameColor,
                ChannelNameColor_B = currSetInfo.commSetting.RadioInfo.ChanelBNameColor,
                AreaNameColor_B = currSetInfo.commSetting.RadioInfo.ZoneBNameColor,
            };
            return Data;
        }
        // 用户定义亚音
        public static List<NR40_UserDefinedTone> GetUserDefinedToneList(NR40NewDataModel.NewProgramData currSetInfo, NR40CpsModel model)
        {
            // This always returns an empty list. Neither argument is read.
            return new();
        }
        /// <summary>
        /// None of the three APRS readers below is called from GetDataByByteAry. Each returns its
        /// own new object, so callers combine them as needed.
        /// </summary>
        public static NR40_AprsParams GetAprsParams(NR40NewDataModel.NewProgramData currSetInfo)
        {
            NR40_AprsParams Data = new();
            // On an exception, the fields set before the failure are kept and the rest stay at
            // their defaults. The partial object is still returned.
            try
            {
                // SysFlag_1 is split across the APRS readers: bits 1-0 are the mode here, bits 3-2
                // go to the analog report type and bits 5-4 to the digital report type.
                Data.AprsMode = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_1, 1, 0);
                // SysFlag_2 holds several fields: bit 0 the ringer (inverted), bit 1 the GPS
                // position source, bits 3-2 the beacon mode and bits 7-6 the smart-beaconing
                // selector.
                Data.BeaconTxMode = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_2, 3, 2);
                Data.TxDelay = currSetInfo.AprsInfo.TX_DELAY;
                Data.ManualInterval = currSetInfo.AprsInfo.ManualInterval;
                Data.AutoInterval = currSetInfo.AprsInfo.AutoInterval;
                // The ringer bit is inverted.
                Data.Ringer = !Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_2, 0, 0));
                Data.AprsScreenHold = currSetInfo.AprsInfo.ScreenHold;
                // This is kept as the raw bit value 0 or 1 rather than as a bool.
                Data.MyPosition_Gps = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_2, 1, 1);
                // The hemisphere markers N_S and E_W are copied as stored, with no check.
                Data.MyPosition_FixedLat = currSetInfo.AprsInfo.Latitude.N_S;
                // The coordinates are decoded as raw ASCII with no trimming, so the strings keep
                // any NUL padding.
                Data.MyPosition_FixedLatDD = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Latitude.Degree);
                Data.MyPosition_FixedLatMM1 = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Latitude.Minute);
                Data.MyPosition_FixedLatMM2 = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Latitude.Second);
                Data.MyPosition_FixedLon = currSetInfo.AprsInfo.Longitude.E_W;
                Data.MyPosition_FixedLonDD = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Longitude.Degree);
                Data.MyPosition_FixedLonMM1 = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Longitude.Minute);
                Data.MyPosition_FixedLonMM2 = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Longitude.Second);
                // SysFlag_3 carries the unit choices: position bit 0, distance bit 1, speed bits
                // 3-2, altitude bit 4, temperature bit 5 and rain bit 6.
                Data.AprsUnit_Position = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 0, 0);
                Data.AprsUnit_Distance = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 1, 1);
                Data.AprsUnit_Speed = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 3, 2);
                Data.AprsUnit_Altitude = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 4, 4);
                // Baro and wind come from SysFlag_4. The other units come from SysFlag_3.
                Data.AprsUnit_Baro = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_4, 5, 4);
                Data.AprsUnit_Temp = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 5, 5);
                Data.AprsUnit_Rain = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 6, 6);
                Data.AprsUnit_Wind = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_4, 7, 6);
                // The selector has two bits, so it can be 0 to 3 while only three profiles are
                // read below.
                Data.SmartBeaconing_Select = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_2,7,6);
                // Three smart-beaconing profiles are read. SmartBeaconing must hold at least 3
                // entries, or the catch below cuts the result short.
                Data.SmartBeaconing1_LowSpeed = currSetInfo.AprsInfo.SmartBeaconing[0].LowSpeed;
                Data.SmartBeaconing1_HighSpeed = currSetInfo.AprsInfo.SmartBeaconing[0].HighSpeed;
                Data.SmartBeaconing1_SlowRate = currSetInfo.AprsInfo.SmartBeaconing[0].SlowRate;
                Data.SmartBeaconing1_FastRate = currSetInfo.AprsInfo.SmartBeaconing[0].FastRate;
                Data.SmartBeaconing1_TurnAngle = currSetInfo.AprsInfo.SmartBeaconing[0].TurnAngle;
                Data.SmartBeaconing1_TurnSlope = currSetInfo.AprsInfo.SmartBeaconing[0].TurnSlope;
                Data.SmartBeaconing1_TurnTime = currSetInfo.AprsInfo.SmartBeaconing[0].TurnTime;
                Data.SmartBeaconing2_LowSpeed = currSetInfo.AprsInfo.SmartBeaconing[1].LowSpeed;
                Data.SmartBeaconing2_HighSpeed = currSetInfo.AprsInfo.SmartBeaconing[1].HighSpeed;
                Data.SmartBeaconing2_SlowRate = currSetInfo.AprsInfo.SmartBeaconing[1].SlowRate;
                Data.SmartBeaconing2_FastRate = currSetInfo.AprsInfo.SmartBeaconing[1].FastRate;
                Data.SmartBeaconing2_TurnAngle = currSetInfo.AprsInfo.SmartBeaconing[1].TurnAngle;
                Data.SmartBeaconing2_TurnSlope = currSetInfo.AprsInfo.SmartBeaconing[1].TurnSlope;
                Data.SmartBeaconing2_TurnTime = currSetInfo.AprsInfo.SmartBeaconing[1].TurnTime;
                Data.SmartBeaconing3_LowSpeed = currSetInfo.AprsInfo.SmartBeaconing[2].LowSpeed;
                Data.SmartBeaconing3_HighSpeed = currSetInfo.AprsInfo.SmartBeaconing[2].HighSpeed;
                Data.SmartBeaconing3_SlowRate = currSetInfo.AprsInfo.SmartBeaconing[2].SlowRate;
                Data.SmartBeaconing3_FastRate = currSetInfo.AprsInfo.SmartBeaconing[2].FastRate;
                Data.SmartBeaconing3_TurnAngle = currSetInfo.AprsInfo.SmartBeaconing[2].TurnAngle;
                Data.SmartBeaconing3_TurnSlope = currSetInfo.AprsInfo.SmartBeaconing[2].TurnSlope;
                Data.SmartBeaconing3_TurnTime = currSetInfo.AprsInfo.SmartBeaconing[2].TurnTime;
            }
            catch (Exception ex)
            {
                // The exception is logged with its stack trace and not rethrown, so the caller
                // cannot tell a full result from a partial one.
                LogsUtil.Error("NR40NewReadUtil_GetAprsParams_Msg:" + ex.Message + "   StackTrace: " + ex.StackTrace);
            }
            return Data;
        }
        public static NR40_AprsDigit GetAprsDigit(NR40NewDataModel.NewProgramData currSetInfo)
        {
            NR40_AprsDigit Data = new();
            try
            {
                // The two-bit field is true only when both bits are zero.
                Data.DigPttReportType = !Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_1, 5, 4));
                // The repeat delay is copied without scaling or a range check.
                Data.DigRptDelay = currSetInfo.AprsInfo.DigRptDelay;
            }
            catch (Exception ex)
            {
                // As with the other APRS readers, a failure is logged and the default-filled
                // object is still returned.
                LogsUtil.Error("NR40NewReadUtil_GetAprsDigit_Msg:" + ex.Message + "   StackTrace: " + ex.StackTrace);
            }
            return Data;
        }
        public static NR40_AprsSimulate GetAprsSimulat(NR40NewDataModel.NewProgramData currSetInfo)
        {
            NR40_AprsSimulate Data = new();
            try
            {
                // As in the digital case, this is true only when bits 2 and 3 are both zero.
                Data.AnaPttReportType = !Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_1, 3, 2));
                // The callsign bytes go through AprsUtil.AprsPathCodeToString, the same conversion
                // used for every digipeater path entry below. The SSID is copied raw.
                Data.AprsCommon_CallsignCode = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.CallSign.Sign);
                Data.AprsCommon_CallsignSsId = currSetInfo.AprsInfo.CallSign.Ssid;
                Data.MySymbol = currSetInfo.AprsInfo.FixSymbol;
                Data.AprsCommon_PositionComment = currSetInfo.AprsInfo.PosCommentType;
                // Both beacon texts are converted with AprsUtil.DataToString, not with the alias
                // decoder used for the other text fields.
                Data.BeaconStatusText = AprsUtil.DataToString(currSetInfo.AprsInfo.BeaconStatusText);
                Data.CommentText = AprsUtil.DataToString(currSetInfo.AprsInfo.BeaconCommentText);
                // All eight bits of SysFlag_5 are filters, from bit 0 for Mic-E to bit 7 for
                // messages. The ninth filter is bit 0 of SysFlag_6.
                Data.AprsFilter_MicE = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 0, 0));
                Data.AprsFilter_Position = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 1, 1));
                Data.AprsFilter_Weather = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 2, 2));
                Data.AprsFilter_Object = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 3, 3));
                Data.AprsFilter_Item = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 4, 4));
                Data.AprsFilter_Status = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 5, 5));
                Data.AprsFilter_NMEA = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 6, 6));
                Data.AprsFilter_Message = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 7, 7));
                Data.AprsFilter_Other = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_6, 0, 0));

                // The path selector uses the high four bits of SysFlag_6. Bit 0 is the "other"
                // filter above.
                Data.DigitalPath = DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_6, 7, 4);
                // The P paths need two entries each and the F paths need eight, or the catch ends
                // the read early.
                Data.DigitalPathCode_P1_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P1[0].Sign);
                // The paths are read in the order P1 to P4, then F1 and F2. Because every code is
                // read before any SSID, a short F2 array throws before the first SSID is set, and
                // then every SSID keeps its default, even those of arrays that were long enough.
                Data.DigitalPathCode_P1_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P1[1].Sign);
                Data.DigitalPathCode_P2_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P2[0].Sign);
                Data.DigitalPathCode_P2_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P2[1].Sign);
                Data.DigitalPathCode_P3_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P3[0].Sign);
                Data.DigitalPathCode_P3_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P3[1].Sign);
                Data.DigitalPathCode_P4_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P4[0].Sign);
                Data.DigitalPathCode_P4_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P4[1].Sign);
                Data.DigitalPathCode_F1_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[0].Sign);
                Data.DigitalPathCode_F1_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[1].Sign);
                Data.DigitalPathCode_F1_3 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[2].Sign);
                Data.DigitalPathCode_F1_4 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[3].Sign);
                Data.DigitalPathCode_F1_5 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[4].Sign);
                Data.DigitalPathCode_F1_6 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[5].Sign);
                Data.DigitalPathCode_F1_7 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[6].Sign);
                Data.DigitalPathCode_F1_8 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[7].Sign);
                Data.DigitalPathCode_F2_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[0].Sign);
                Data.DigitalPathCode_F2_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[1].Sign);
                Data.DigitalPathCode_F2_3 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[2].Sign);
                Data.DigitalPathCode_F2_4 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[3].Sign);
                Data.DigitalPathCode_F2_5 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[4].Sign);
                Data.DigitalPathCode_F2_6 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[5].Sign);
                Data.DigitalPathCode_F2_7 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[6].Sign);
                Data.DigitalPathCode_F2_8 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[7].Sign);

                // The SSIDs mirror the codes above one for one, with each index matching the code
                // taken from the same path entry.
                Data.DigitalPathSsId_P1_1 = currSetInfo.AprsInfo.DIGI_PATH_P1[0].Ssid;
                Data.DigitalPathSsId_P1_2 = currSetInfo.AprsInfo.DIGI_PATH_P1[1].Ssid;
                Data.DigitalPathSsId_P2_1 = currSetInfo.AprsInfo.DIGI_PATH_P2[0].Ssid;
                Data.DigitalPathSsId_P2_2 = currSetInfo.AprsInfo.DIGI_PATH_P2[1].Ssid;
                Data.DigitalPathSsId_P3_1 = currSetInfo.AprsInfo.DIGI_PATH_P3[0].Ssid;
                Data.DigitalPathSsId_P3_2 = currSetInfo.AprsInfo.DIGI_PATH_P3[1].Ssid;
                Data.DigitalPathSsId_P4_1 = currSetInfo.AprsInfo.DIGI_PATH_P4[0].Ssid;
                Data.DigitalPathSsId_P4_2 = currSetInfo.AprsInfo.DIGI_PATH_P4[1].Ssid;
                Data.DigitalPathSsId_F1_1 = currSetInfo.AprsInfo.DIGI_PATH_F1[0].Ssid;
                Data.DigitalPathSsId_F1_2 = currSetInfo.AprsInfo.DIGI_PATH_F1[1].Ssid;
                Data.DigitalPathSsId_F1_3 = currSetInfo.AprsInfo.DIGI_PATH_F1[2].Ssid;
                Data.DigitalPathSsId_F1_4 = currSetInfo.AprsInfo.DIGI_PATH_F1[3].Ssid;
                Data.DigitalPathSsId_F1_5 = currSetInfo.AprsInfo.DIGI_PATH_F1[4].Ssid;
                Data.DigitalPathSsId_F1_6 = currSetInfo.AprsInfo.DIGI_PATH_F1[5].Ssid;
                Data.DigitalPathSsId_F1_7 = currSetInfo.AprsInfo.DIGI_PATH_F1[6].Ssid;
                Data.DigitalPathSsId_F1_8 = currSetInfo.AprsInfo.DIGI_PATH_F1[7].Ssid;
                Data.DigitalPathSsId_F2_1 = currSetInfo.AprsInfo.DIGI_PATH_F2[0].Ssid;
                Data.DigitalPathSsId_F2_2 = currSetInfo.AprsInfo.DIGI_PATH_F2[1].Ssid;
                Data.DigitalPathSsId_F2_3 = currSetInfo.AprsInfo.DIGI_PATH_F2[2].Ssid;
                Data.DigitalPathSsId_F2_4 = currSetInfo.AprsInfo.DIGI_PATH_F2[3].Ssid;
                Data.DigitalPathSsId_F2_5 = currSetInfo.AprsInfo.DIGI_PATH_F2[4].Ssid;
                Data.DigitalPathSsId_F2_6 = currSetInfo.AprsInfo.DIGI_PATH_F2[5].Ssid;
                Data.DigitalPathSsId_F2_7 = currSetInfo.AprsInfo.DIGI_PATH_F2[6].Ssid;
                Data.DigitalPathSsId_F2_8 = currSetInfo.AprsInfo.DIGI_PATH_F2[7].Ssid;
            }
            catch (Exception ex)
            {
                LogsUtil.Error("NR40NewReadUtil_GetAprsSimulat_Msg:" + ex.Message + "   StackTrace: " + ex.StackTrace);
            }
            return Data;
        }
        // 其它通用参数设置
        public static NR40_CommSetOther GetCommSetOther(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // The empty catch below drops any exception without logging, so a failure leaves every
            // later field at its default with no trace.
            NR40_CommSetOther Data = new();
            try
            {
                // The display modes for A and B share RADIO1, two bits each.
                Data.DisplayAMode = DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO1, 1, 0);
                Data.DisplayBMode = DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO1, 3, 2);
                // MainChannel is bit 6 of RADIO9, kept as 0 or 1.
                Data.MainChannel = DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO9, 6, 6);
                // This bit is inverted. A set bit 7 means the sub channel is off.
                Data.SubChannel = !Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO9, 7, 7));
                // The A and B relay modes are the low two bits of RADIO7 and RADIO8. RADIO7 bits
                // 3-2 are read separately as SinglePulse in GetSetRadio, and bit 6 as
                // TimedRelayDetection below.
                Data.AutoRelay_A = DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO7, 1, 0);
                Data.AutoRelay_B = DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO8, 1, 0);
                Data.AutoRelay_UHF = currSetInfo.commSetting.CommSetOther.AutoRptUHF;
                Data.AutoRelay_VHF = currSetInfo.commSetting.CommSetOther.AutoRptVHF;
                Data.TimedRelayDetection = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO7, 6, 6));
                Data.DetectionTime = currSetInfo.commSetting.CommSetOther.RptCheck_Interval;
                Data.RelayReconnectionTimes = currSetInfo.commSetting.CommSetOther.RptCheck_Reconnections;
                // RADIO9 holds several fields: bits 1-0 the out-of-range tone, bit 2 auto roaming,
                // bit 3 the start condition, bit 6 the main channel and bit 7 the inverted
                // sub-channel switch.
                Data.RelayOutRangeTone = DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO9, 1, 0);
                Data.HeavyEdgeCount = currSetInfo.commSetting.CommSetOther.RptOutOfRang_Reminder;
                Data.AutoRoaming = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO9, 2, 2));
                Data.StartConditions = DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO9, 3, 3);
                Data.RoamingTiming = currSetInfo.commSetting.CommSetOther.AutoRoaming_Interval;
                Data.EffectiveWaitTime = currSetInfo.commSetting.CommSetOther.RoamingEffectWaitTime;
                Data.RoamingArea = currSetInfo.commSetting.CommSetOther.Roaming_ZoneList;
                // The repeater and scan limits use the same divide by 100000 as the band limits.
                // The text form is padded as "#00.00000".
                Data.MinVal_VHF = (decimal)currSetInfo.commSetting.CommSetOther.RptVHF_MinFrequency / 100000;
                Data.MaxVal_VHF = (decimal)currSetInfo.commSetting.CommSetOther.RptVHF_MaxFrequency / 100000;
                Data.MinVal_UHF = (decimal)currSetInfo.commSetting.CommSetOther.RptUHF_MinFrequency / 100000;
                Data.MaxVal_UHF = (decimal)currSetInfo.commSetting.CommSetOther.RptUHF_MaxFrequency / 100000;
                // The pattern gives at least two integer digits and exactly five decimals. For
                // example, 14400000 / 100000 gives 144 and "144.00000", and 550000 gives 5.5 and
                // "05.50000".
                Data.MinVal_VHFStr = $"{Data.MinVal_VHF:#00.00000}";
                Data.MaxVal_VHFStr = $"{Data.MaxVal_VHF:#00.00000}";
                Data.MinVal_UHFStr = $"{Data.MinVal_UHF:#00.00000}";
                Data.MaxVal_UHFStr = $"{Data.MaxVal_UHF:#00.00000}";
                // The scan limits are scaled and formatted in the same way as the repeater limits
                // above.
                Data.S_Frequency_VHF = (decimal)currSetInfo.commSetting.CommSetOther.ScanVHF_MinFrequency / 100000;
                Data.E_Frequency_VHF = (decimal)currSetInfo.commSetting.CommSetOther.ScanVHF_MaxFrequency / 100000;
                Data.S_Frequency_UHF = (decimal)currSetInfo.commSetting.CommSetOther.ScanUHF_MinFrequency / 100000;
                Data.E_Frequency_UHF = (decimal)currSetInfo.commSetting.CommSetOther.ScanUHF_MaxFrequency / 100000;
                Data.S_Frequency_VHFStr = $"{Data.S_Frequency_VHF:#00.00000}";
                Data.E_Frequency_VHFStr = $"{Data.E_Frequency_VHF:#00.00000}";
                Data.S_Frequency_UHFStr = $"{Data.S_Frequency_UHF:#00.00000}";
                Data.E_Frequency_UHFStr = $"{Data.E_Frequency_UHF:#00.00000}";
                Data.SMSTips = currSetInfo.commSetting.CommSetOther.SMS_Alert;
                Data.CallRromptTone = currSetInfo.commSetting.CommSetOther.Call_Tone;
                // GPS is bit 4 of RADIO10, and the Bluetooth switch read by GetMicVox is bit BIT2
                // of the same byte.
                Data.IsOpen_GPS = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO10, 4, 4));
                Data.TimeZone = currSetInfo.commSetting.CommSetOther.Time_Zone;
                Data.HoldingTime = currSetInfo.commSetting.CommSetOther.AnalogCallHoldTime;
                Data.PriorityArea_A = currSetInfo.commSetting.CommSetOther.Priority_ZoneA;
                Data.PriorityArea_B = currSetInfo.commSetting.CommSetOther.Priority_ZoneB;
                // Bits 6-5, so WorkMode is 0, 1, 2 or 3.
                Data.WorkMode = DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO13, 6, 5);
                // The raw option bytes are copied as well, so settings not decoded above are kept.
                Data.Radio1 = currSetInfo.commSetting.RadioInfo.RADIO1;
                Data.Radio2 = currSetInfo.commSetting.RadioInfo.RADIO2;
                Data.Radio3 = currSetInfo.commSetting.RadioInfo.RADIO3;
                Data.Radio4 = currSetInfo.commSetting.RadioInfo.RADIO4;
                Data.Radio5 = currSetInfo.commSetting.RadioInfo.RADIO5;
                Data.Radio6 = currSetInfo.commSetting.RadioInfo.RADIO6;
                Data.Radio12 = currSetInfo.commSetting.RadioInfo.RADIO12;
                Data.Radio7 = currSetInfo.commSetting.CommSetOther.RADIO7;
                Data.Radio8 = currSetInfo.commSetting.CommSetOther.RADIO8;
                Data.Radio9 = currSetInfo.commSetting.CommSetOther.RADIO9;
                Data.Radio10 = currSetInfo.commSetting.CommSetOther.RADIO10;
                Data.Radio11 = currSetInfo.commSetting.CommSetOther.RADIO11;
                Data.Radio13 = currSetInfo.commSetting.CommSetOther.RADIO13;
                Data.Radio14 = currSetInfo.commSetting.CommSetOther.RADIO14;
            }
            catch (Exception) { }
            return Data;
        }
        // 开机选项
        public static NR40_PowerOption GetPowerOption(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // RADIO4 holds the boot interface in bits 1-0 (0 to 3) and the boot-password flag in
            // BIT2. The same byte's bit 7 and bits 6-4 are read by GetIndicateUI. Both boot texts
            // and the password pass through the same alias decoding as the other names.
            NR40_PowerOption Data = new NR40_PowerOption()
            {
                BootInterface = DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO4, 1, 0),
                BootCharacter = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(currSetInfo.commSetting.CommSetOther.PowerOnDispChar1)),
                BootCharacter2 = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(currSetInfo.commSetting.CommSetOther.PowerOnDispChar2)),
                IsUseBootPwd = (currSetInfo.commSetting.RadioInfo.RADIO4 & NR40NewDataModel.BIT2) != 0,
                BootPwd = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(currSetInfo.commSetting.CommSetOther.PowerOnPassWord)),
                BootChannel_A = currSetInfo.commSetting.RadioInfo.BandA_Chanel,
                BootArea_B = currSetInfo.commSetting.RadioInfo.BandB_Zone,
                BootChannel_B = currSetInfo.commSetting.RadioInfo.BandB_Chanel,
                GPS_BootTest = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO5, 7, 7)),
            };
            return Data;
        }
        // 自身ID
        public static List<NR40_RadioID> GetRadioIdList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            List<NR40_RadioID> Data_List = new List<NR40_RadioID>();
            // A count of zero gives an empty list.
            if (currSetInfo.GroupNumberInfo.RadioIDList_SUM > 0)
            {
                for (int i = 0; i < currSetInfo.GroupNumberInfo.RadioIDList_SUM; i++)
                {
                    if (i >= currSetInfo.radioIDData.RadioID.Length) break;
                    NR40NewDataModel.StRadioID radioID = currSetInfo.radioIDData.RadioID[i];
                    // DataSheetIndex is the stored position, and the ID code is cast to int
                    // without a range check.
                    Data_List.Add(new NR40_RadioID
                    {
                        DataSheetIndex = i,
                        Id = (int)radioID.RadioID_Code,
                        Alias = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(radioID.RadioIDAlias))
                    });
                }
            }
            return Data_List;
        }
        //区域
        public static List<NR40_Zone> GetZoneList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            List<NR40_Zone> Data_List = new List<NR40_Zone>();
            if (currSetInfo.GroupNumberInfo.Zone_SUM > 0)
            {
                for (int i = 0; i < currSetInfo.GroupNumberInfo.Zone_SUM; i++)
                {
                    if (i >= currSetInfo.zoneData.Zone.Length) break;
                    NR40NewDataModel.StZone zone = currSetInfo.zoneData.Zone[i];
                    // ZoneChannel copies every element of ZoneChanel, so its length is the stored
                    // array length and not ZoneCh_Sum. For example, a zone with ZoneCh_Sum 3 and a
                    // 16-slot array yields 16 entries.
                    Data_List.Add(new NR40_Zone()
                    {
                        ZoneSheetIndex = i,
                        ZoneAlias = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(zone.ZoneAlias)),
                        ZoneSN = zone.ZoneSN,
                        ZoneBandAChannel = zone.ZoneBandAChanel,
                        ZoneBandBChannel = zone.ZoneBandBChanel,
                        ZoneCh_Sum = zone.ZoneCh_Sum,
                        ZoneChannel = zone.ZoneChanel.Any() ? zone.ZoneChanel.Select(l => (int)l).ToList() : new List<int>()
                    });
                }
            }
            return Data_List;
        }
        /// <summary>
        /// 信道列表
        /// </summary>
        /// <param name="currSetInfo"></param>
        /// <returns></returns>
        public static List<NR40_Channel> GetChannelList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            var Data_List = new List<NR40_Channel>();
            // The count and the order of the converted channels come from the slot numbers that
            // GetChannelNumList derives from ChanelList, not from any count in GroupNumberInfo.
            var channelNoList = NR40CpsUtil.GetChannelNumList(currSetInfo.channelData.ChanelList);
            for (int i = 0; i < channelNoList.Count; i++)
            {
                // This reads ChanelInfo[i] before the mapping is checked, so ChanelInfo needs at
                // least as many entries as channelNoList.
                var channel = currSetInfo.channelData.ChanelInfo[i];
                var chnNo = channelNoList[i];
                // channelNoList maps each list position to a storage slot. If that slot number is
                // past the end of ChanelInfo, the record at position i is used instead.
                if (chnNo < currSetInfo.channelData.ChanelInfo.Length)
                    channel = currSetInfo.channelData.ChanelInfo[chnNo];
                // The builder gets the list position, the chosen record, the whole image and the
                // slot number. The record may be the one at position i rather than at the slot, as
                // described above.
                Data_List.Add(ChannelUtil.GetNewChannelItem(i, channel, currSetInfo, channelNoList[i]));
            }
            // Only the first 128 converted channels reach the table. Any further ones are built
            // and then dropped.
            return Data_List.Take(128).ToList();
        }
        //DMR设置
        public static NR40_DMRSetting GetDMRSetting(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // This changes the caller's data. A monitor mode of 3 in the low two bits is cleared
            // to 0 before anything is read, so DigitalMoniSwitch below is always 0 to 2. For
            // example, 0x1F becomes 0x1C.
            if ((currSetInfo.commSetting.CommSetOther.DigMoniFlag & 3) > 2) currSetInfo.commSetting.CommSetOther.DigMoniFlag &= 0xfc;
            // The eight check boxes read SystemFlag from BIT7 down to BIT0, so CheckBox1 is the
            // highest bit. The alias settings come from RADIO5 bit 5 (talk alias) and bits 1-0
            // (format), and from RADIO8 bits 5-4 (receive alias).
            NR40_DMRSetting Data = new()
            {
                MachineID = (int)currSetInfo.BasicDMR.RadioID,
                NumericUpDown1 = currSetInfo.BasicDMR.TxPreambleDuration,
                NumericUpDown2 = currSetInfo.BasicDMR.GroupCallHangTime,
                NumericUpDown3 = currSetInfo.BasicDMR.PrivateCallHangTime,
                NumericUpDown5 = currSetInfo.BasicDMR.WakeupRetries,
                CheckBox1 = (currSetInfo.BasicDMR.SystemFlag & NR40NewDataModel.BIT7) != 0,
                CheckBox2 = (currSetInfo.BasicDMR.SystemFlag & NR40NewDataModel.BIT6) != 0,
                CheckBox3 = (currSetInfo.BasicDMR.SystemFlag & NR40NewDataModel.BIT5) != 0,
                CheckBox4 = (currSetInfo.BasicDMR.SystemFlag & NR40NewDataModel.BIT4) != 0,
                CheckBox5 = (currSetInfo.BasicDMR.SystemFlag & NR40NewDataModel.BIT3) != 0,
                CheckBox6 = (currSetInfo.BasicDMR.SystemFlag & NR40NewDataModel.BIT2) != 0,
                CheckBox7 = (currSetInfo.BasicDMR.SystemFlag & NR40NewDataModel.BIT1) != 0,
                CheckBox8 = (currSetInfo.BasicDMR.SystemFlag & NR40NewDataModel.BIT0) != 0,
                DigitalMoniSwitch = (int)DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.DigMoniFlag, 1, 0),  //位0，位1
                DigitalMoniColorCode = (int)DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.DigMoniFlag, 2, 2),//位2
                DigitalMoniID = (int)DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.DigMoniFlag, 3, 3),//位3
                DigitalMoniSoltHold = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.DigMoniFlag, 4, 4)),//位4
                TalkAlias = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO5, 5, 5)),
                RxAlias = (int)DataConvertUtil.GetBits(currSetInfo.commSetting.CommSetOther.RADIO8, 5, 4),
                AliasFomat = (int)DataConvertUtil.GetBits(currSetInfo.commSetting.RadioInfo.RADIO5, 1, 0),
                RecodeDelay = currSetInfo.commSetting.RadioInfo.RecodeDelayTime
            };
            return Data;
        }
        //加密列表
        public static List<NR40_EncryptInfo> GetEncryptInfoList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            List<NR40_EncryptInfo> Data_List = new List<NR40_EncryptInfo>();
            // The stored key records carry no alias or ID of their own, and the ones below are
            // made up from the loop index.
            for (int i = 0; i < currSetInfo.GroupNumberInfo.Encrypt_SUM; i++)
            {
                if (i >= currSetInfo.encryptListData.Encrypt.Length) break;
                NR40NewDataModel.StEncrypt item = currSetInfo.encryptListData.Encrypt[i];
                // Only the first Length bytes of the key are used, written as hex with no spaces.
                // If Length is larger than the array, Take stops at the array end.
                var pwd = DataConvertUtil.ByteToHexStr(item.EncryptData.Take(item.Length).ToArray()).Replace(" ", "");
                // The alias is built from the position, so index 0 gives "Encrpt 1", and EncryptID
                // equals the index. EncryptType is normalised: 0xf0 gives 240 and any other value,
                // 0x00 included, gives 255.
                Data_List.Add(new NR40_EncryptInfo()
                {
                    EncryptInfoDataSheetIndex = i,
                    EncryptAlias = $"Encrpt {i + 1}",
                    EncryptID = i,
                    EncryptPassword = pwd,
                    EncryptPasswordStr = pwd,
                    EncryptType = item.EncryptType == 0xf0 ? 240 : 255
                });
            }
            return Data_List;
        }
        //接收组列表
        public static List<NR40_RxGroups> GetRxGroupsList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            List<NR40_RxGroups> Data_List = new List<NR40_RxGroups>();
            for (int i = 0; i < currSetInfo.GroupNumberInfo.RxGroupsCall_SUM; i++)
            {
                if (i >= currSetInfo.rxGroupListData.RxGroupList.Length) break;
                NR40NewDataModel.StRxGroupList rx = currSetInfo.rxGroupListData.RxGroupList[i];
                // RXPeopleList copies every ContactList slot, while RXPeopleCount holds the stored
                // member count, so only the first RXPeopleCount entries are members.
                Data_List.Add(new NR40_RxGroups()
                {
                    RxGroupsSheetIndex = i,
                    Alias = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(rx.RxGroupListAlias)),
                    RXPeopleCount = (int)rx.RxGroupCall_Num,
                    RXPeopleList = rx.ContactList.Select(l => { return (int)l; }).ToList(),
                });
            }
            return Data_List;
        }
        //对讲别名
        public static NR40_TalkAlias GetTalkAlias(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // This returns a default object. The argument is not read.
            return new NR40_TalkAlias();
        }
        //录音
        public static NR40_Recode GetRecode(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // Like GetTalkAlias, this returns a default object and does not read the image.
            return new NR40_Recode();
        }
        //广播
        public static NR40_Radio GetFM(NR40NewDataModel.NewProgramData currSetInfo, NR40CpsModel model)
        {
            // The VFO frequency is divided by 100000.0 and formatted with five decimals. The
            // stored memory channel is 0-based and shown 1-based: 5 gives 6, while anything above
            // 99 gives 0. Any non-zero monitor byte reads as true.
            NR40_Radio Data = new NR40_Radio()
            {
                VFOChannel = currSetInfo.fmData.RadioReceive.VfoFrequency / 100000.0,
                VFOChannelStr = $"{(currSetInfo.fmData.RadioReceive.VfoFrequency / 100000.0):##0.00000}",
                RadioChannel = currSetInfo.fmData.RadioReceive.RadioVFO_MR,
                RadioMemoryChannel = (currSetInfo.fmData.RadioReceive.RadioChanel > 99) ? 0 : (currSetInfo.fmData.RadioReceive.RadioChanel + 1),
                Radiomonitor = Convert.ToBoolean(currSetInfo.fmData.RadioReceive.RadioMoni)
            };

            // The real count is computed, but the loop below goes by slot bits.
            var channelUseStatus = NR40CpsUtil.GetRealCount(model.NewTotalNumInfo.FmChanelList);

            Data.FMFreqList = new List<NR40_FMFreq>();
            // Every stored frequency slot is tested, so FmChanelList and FmChanelScanAdd need
            // enough bytes for FmChFrequency.Length bits. For example, 80 slots need 10 bytes.
            for (int i = 0; i < currSetInfo.fmData.FmChFrequency.Length; i++)
            {
                // A slot is listed only when its bit in FmChanelList is clear. The same inverted
                // rule applies to the scan-add flag.
                if (ChannelListStatus_Read(i, model.NewTotalNumInfo.FmChanelList))
                {
                    // Only slots that pass the check are added, so ChAvild is always true and the
                    // list position is not the slot number once a slot is skipped.
                    var item = new NR40_FMFreq
                    {
                        ChAvild = true,
                        ScanAdd = ChannelListStatus_Read(i, model.NewTotalNumInfo.FmChanelScanAdd) == true ? 1 : 0,
                    };
                    var storedFreq = currSetInfo.fmData.FmChFrequency[i];
                    // Only stored values from 87500000 to 108000000 become a frequency. Anything
                    // else gives null, and then the text form below is an empty string.
                    item.Frequency = (storedFreq >= 87500000 && storedFreq <= 108000000) ? (storedFreq / 100000.0) : null;
                    // In-range values are divided by 100000.0, so 98000000 gives 980.0 and
                    // "980.00000". A null frequency formats to an empty string.
                    item.FrequencyStr = $"{item.Frequency:##0.00000}";
                    Data.FMFreqList.Add(item);
                }
            }
            return Data;
        }

        //DTMF系统
        public static List<NR40_DTMFSystem> GetDTMFSystem(NR40NewDataModel.NewProgramData currSetInfo)
        {
            List<NR40_DTMFSystem> Data_List = new List<NR40_DTMFSystem>();
            for (int i = 0; i < currSetInfo.GroupNumberInfo.DtmfSys_SUM; i++)
            {
                if (i >= currSetInfo.dtmfSystemData.DtmfSystem.Length) break;
                NR40NewDataModel.StDtmfSystem item = currSetInfo.dtmfSystemData.DtmfSystem[i];
                // The timings are stored with offsets and steps. A DigitSpeed of 50 gives 9, a
                // first-digit delay of 100 gives 10, and a first-digit time of 100 gives 9. Each
                // dial code is copied into a new NR40_DTMFDialCode, and its text comes from
                // DTMFUtil.GetDTMF_Text using the stored length.
                Data_List.Add(new NR40_DTMFSystem()
                {
                    Alias = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(item.SystemAlias)),
                    DigitSpeed = (item.DigitSpeed / 5) - 1,
                    FirstDigitDelayTime = item.FirstDigitDelayTime / 10,
                    FirstDigitTime = (item.FirstDigitTime / 10) - 1,
                    ToneE_F_Time = item.ToneE_F_Time,
                    DCodeAssignment = item.DCodeAssignment,
                    IsSidetone = Convert.ToBoolean(DataConvertUtil.GetBits(item.SystemFlag, 7, 7)),
                    PttIdBOT = new NR40_DTMFDialCode() { Code = item.PttId_BOT.Code, Length = item.PttId_BOT.Length, Reversed = item.PttId_BOT.Reversed },
                    PttIdBOTStr = DTMFUtil.GetDTMF_Text(item.PttId_BOT.Code, item.PttId_BOT.Length),
                    PttIdEOT = new NR40_DTMFDialCode() { Code = item.PttId_EOT.Code, Length = item.PttId_EOT.Length, Reversed = item.PttId_EOT.Reversed },
                    PttIdEOTStr = DTMFUtil.GetDTMF_Text(item.PttId_EOT.Code, item.PttId_EOT.Length),
                    GroupCode = item.GroupCode,
                    MiddleCode = item.MiddleCode,
                    DTMFsignalling = DataConvertUtil.GetBits(item.SystemFlag, 6, 6),
                    TranspondTime = item.TranspondTime,
                    StunCode = new NR40_DTMFDialCode() { Code = item.STUN_CODE.Code, Length = item.STUN_CODE.Length, Reversed = item.STUN_CODE.Reversed },
                    StunCodeStr = DTMFUtil.GetDTMF_Text(item.STUN_CODE.Code, item.STUN_CODE.Length),
                    DeadCode = new NR40_DTMFDialCode() { Code = item.DEAD_CODE.Code, Length = item.DEAD_CODE.Length, Reversed = item.DEAD_CODE.Reversed },
                    DeadCodeStr = DTMFUtil.GetDTMF_Text(item.DEAD_CODE.Code, item.DEAD_CODE.Length),
                });
            }
            return Data_List;
        }
        //DTMF联系人
        public static List<NR40_DTMFContact> GetDTMFContactList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            List<NR40_DTMFContact> Data_List = new List<NR40_DTMFContact>();
            for (int i = 0; i < currSetInfo.GroupNumberInfo.DtmfContact_SUM; i++)
            {
                if (i >= currSetInfo.dtmfContactData.DtmfContact.Length) break;
                NR40NewDataModel.StDtmfContact contact = currSetInfo.dtmfContactData.DtmfContact[i];
                // The code text is built from the stored code bytes and their length, and
                // DtmfSystem is the raw index of the linked DTMF system.
                Data_List.Add(new NR40_DTMFContact()
                {
                    DTMFContactDataSheetIndex = i,
                    DTMFContactAlias = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(contact.CallAlias)),
                    DTMFContactCode = DTMFUtil.GetDTMF_Text(contact.Code, contact.Length),
                    DtmfSystem = contact.DtmfSystem
                });
            }
            return Data_List;
        }

        //扫描列表
        public static List<NR40_Scan> GetScanList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            List<NR40_Scan> Data_List = new List<NR40_Scan>();
            try
            {
                for (int i = 0; i < currSetInfo.GroupNumberInfo.ScanList_SUM; i++)
                {
                    if (i >= currSetInfo.scanData.ScanList.Length) break;
                    NR40NewDataModel.StSCAN scan = currSetInfo.scanData.ScanList[i];
                    // This alias uses H1CpsUtil.Get_ValidAliasStr with an explicit length of 15,
                    // unlike the other readers. Stored timings carry offsets: look-back times are
                    // 5 higher, and dropout and dwell times are 1 higher, so a stored
                    // LookBackTimeA of 5 reads as 0. ScanChannelList copies every member slot.
                    Data_List.Add(new NR40_Scan()
                    {
                        ScanListAlias = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(scan.ScanListAlias, 15)),
                        ScanChannelList = scan.ScanMember.Select(l => { return (int)l; }).ToList(),
                        ScanChannelCount = scan.ScanListCh_Num,
                        ScanSheetIndex = i,
                        PriorityCHMode = scan.ScanMode,
                        PriorityOne = scan.PriorityChannel1,
                        PriorityTwo = scan.PriorityChannel2,
                        LookBackTimeA = scan.LookBackTimeA - 5,
                        LookBackTimeB = scan.LookBackTimeB - 5,
                        DropoutDelayTime = scan.DropoutDelayTime - 1,
                        TXDwellTime = scan.DwellTime - 1,
                        BackPriority = scan.RevertChanel
                    });
                }
            }
            catch (Exception ex)
            {
                // On an exception, the scans read so far are returned.
                LogsUtil.Error("H1ReadUtil_GetScanList:" + ex.Message);
            }
            return Data_List;
        }
        //单独工作
        public static NR40_SingleWorker GetLoneWork(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // The response time is stored 1 higher, so 1 reads as 0. The response operation is 1
            // when BIT0 of SystemFlag is set and 0 otherwise.
            NR40_SingleWorker Data = new()
            {
                ResponseTime = currSetInfo.workAlone.LoneWorkerResponseTime - 1,
                RemindTime = (int)currSetInfo.workAlone.LoneWorkerReminderTime,
                ResponseOperation = Convert.ToBoolean(currSetInfo.workAlone.SystemFlag & NR40NewDataModel.BIT0) ? 1 : 0
            };
            return Data;
        }
        //Man Down
        public static NR40_Invert GetManDown(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // The man-down switch is BIT5 of the same SystemFlag whose BIT0 the lone-worker reader
            // uses, and its times are cast to int unchanged.
            NR40_Invert Data = new()
            {
                IsInvert = Convert.ToBoolean(currSetInfo.workAlone.SystemFlag & NR40NewDataModel.BIT5),
                EnterSecond = (int)currSetInfo.workAlone.TrigEntryDelayTime,
                ExitSecond = (int)currSetInfo.workAlone.TrigExitDelayTime,
                InvertPreSecond = (int)currSetInfo.workAlone.ManDownPreAlertTime
            };
            return Data;
        }
        //Digital System
        public static List<NR40_DigitalSystem> GetDigitalSystemList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            List<NR40_DigitalSystem> Data_List = new List<NR40_DigitalSystem>();
            for (int i = 0; i < currSetInfo.GroupNumberInfo.EmgSys_SUM; i++)
            {
                if (i >= currSetInfo.emergencyData.AnalogEmergency.Length) break;
                // The emergency systems are read from the AnalogEmergency array.
                NR40NewDataModel.StDigitEmergency item = currSetInfo.emergencyData.AnalogEmergency[i];
                // SystemFlag splits into two nibbles, the type in bits 3-0 and the mode in bits
                // 7-4, so 0x21 gives type 1 and mode 2. The revert channel is clamped: 0 stays 0,
                // 70000 becomes 65535, and values in between are kept.
                Data_List.Add(new NR40_DigitalSystem()
                {
                    AlarmSystemAlias = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(item.EmergencySystemAlias)),
                    AlarmType = DataConvertUtil.GetBits(item.SystemFlag, 3, 0),
                    AlarmMode = DataConvertUtil.GetBits(item.SystemFlag, 7, 4),
                    AlarmChannel = (item.RevertChannel == 0) ? 0 : ((item.RevertChannel >= 65535) ? 65535 : (int)item.RevertChannel),
                    EmergCycles = (int)item.EmergCycles,
                    ImpoliteLaunchNumber = (int)item.ImpoliteRetries,
                    PoliteLaunchNumber = (int)item.PoliteRetries,
                    AlarmDuration = (int)item.AlarmDuration,
                    CallNumber = (int)item.VoiceCycles,
                    HotMicroSecond = (int)item.HotMicDuration,
                    RecSecond = (int)item.TxIntervalDuration
                });
            }
            return Data_List;
        }
        //5 Tone 已选信道
        public static List<int> Get5ToneInoList(NR40CpsModel model, int count)
        {
            // This is not called from GetDataByByteAry. It reads the slot bitmap from
            // model.NewTotalNumInfo and tests each slot with ChannelUtil.ChannelListStatus_Read,
            // not with the reader in this class.
            var _5ToneInoList = new List<int>();
            var _5ToneChList = model.NewTotalNumInfo.Encode5ToneInfo;
            // The bound is inclusive, so count + 1 slots are checked. The results are 1-based: a
            // hit at slot 0 is reported as 1.
            for (int i = 0; i <= count; i++)
            {
                // With count 3, slots 0 to 3 are tested, and a hit at slot 2 adds 3.
                if (ChannelUtil.ChannelListStatus_Read(i, ref _5ToneChList))
                    _5ToneInoList.Add(i + 1);
            }
            return _5ToneInoList;
        }
        //5 Tone
        public static List<NR40_5ToneInfo> GetTone5List(NR40NewDataModel.NewProgramData currSetInfo)
        {
            // Both tone readers always return empty lists. The data is not read.
            return new List<NR40_5ToneInfo>();
        }
        //2 Tone
        public static List<NR40_2ToneSystem> GetTone2SysInoList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            return new List<NR40_2ToneSystem>();
        }
        //漫游
        public static List<NR40_Roam> GetRoamList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            List<NR40_Roam> Data_List = new List<NR40_Roam>();
            try
            {
                // Any exception while reading stops the loop, and the roam lists built so far are
                // returned.
                for (int i = 0; i < currSetInfo.GroupNumberInfo.RoamList_SUM; i++)
                {
                    if (i > currSetInfo.roamData.RoamInfo.Length) break;
                    // The row is built before the record is read, so if reading the record throws,
                    // the row is not added and the catch ends the loop.
                    NR40_Roam item = new NR40_Roam() { DataSheetIndex = i };
                    NR40NewDataModel.StRoam roam = currSetInfo.roamData.RoamInfo[i];
                    item.RoamListAlias = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(roam.RoamListAlias));
                    item.RSSIThreshold = (int)roam.RssiThreshold;
                    // RoamFlag bits 0, 1 and 2 are the active-site roam, return-to-selected and
                    // follow-master switches. The other bits are not read.
                    item.ActiveSiteRoam = Convert.ToBoolean(roam.RoamFlag & NR40NewDataModel.BIT0);
                    item.ReturnToSelectedCH = Convert.ToBoolean(roam.RoamFlag & NR40NewDataModel.BIT1);
                    item.FollowAllMasterSiteConfig = Convert.ToBoolean(roam.RoamFlag & NR40NewDataModel.BIT2);
                    item.RoamCHCount = (int)roam.RoamCh_Num;
                    // All stored channels are copied, whatever RoamCh_Num says.
                    item.RoadChList = roam.RoamChanel.Select(l => { return (int)l; }).ToList();
                    Data_List.Add(item);
                }
            }
            catch (Exception)
            {
            }
            return Data_List;
        }
        //快捷文本
        public static List<NR40_QuickText> GetQuickTextList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            List<NR40_QuickText> Data_List = new List<NR40_QuickText>();
            // A count of zero gives an empty list.
            if (currSetInfo.GroupNumberInfo.QuickText_SUM != 0)
            {
                for (int i = 0; i < currSetInfo.GroupNumberInfo.QuickText_SUM; i++)
                {
                    if (i >= currSetInfo.quickTextData.QuickText.Length) break;
                    // The text bytes go through the same alias trimming and decoding as the names,
                    // so each entry holds one decoded string per stored slot.
                    Data_List.Add(new NR40_QuickText()
                    {
                        DataSheetIndex = i,
                        QuickText = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(currSetInfo.quickTextData.QuickText[i].TextData)),
                    });
                }
            }
            return Data_List;
        }
        /// <summary>
        /// This reader has no try block, so an exception from any contact reaches GetDataByByteAry
        /// and stops the table build at this key.
        /// </summary>
        public static List<NR40_DMRContact> GetDMRContactList(NR40NewDataModel.NewProgramData currSetInfo)
        {
            List<NR40_DMRContact> Data_List = new List<NR40_DMRContact>();
            // The stored length is read once, so the loop compares against a fixed bound.
            var DmrContactLen = currSetInfo.concatData.DmrContact.Length;
            for (int i = 0; i < currSetInfo.GroupNumberInfo.DmrContact_SUM; i++)
            {
                // The count is checked against the stored array length, so extra declared contacts
                // are skipped.
                if (i >= DmrContactLen)
                    break;
                NR40NewDataModel.StContactDMR contact = currSetInfo.concatData.DmrContact[i];
                // Each optional text field gives "" when its byte array is null and is decoded
                // otherwise. The contact ID is cast to int without a range check.
                NR40_DMRContact NewItem = new NR40_DMRContact()
                {
                    DataSheetIndex = i,
                    CallAlias = (contact.CallAlias != null) ? CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(contact.CallAlias)) : "",
                    CallType = contact.CallType,
                    ContactID = (int)contact.ContactID,
                    CityAlias = (contact.CityAlias != null) ? CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(contact.CityAlias)) : "",
                    CallSign = (contact.CallSign != null) ? CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(contact.CallSign)) : "",
                    ProvStateAlias = (contact.ProvStateAlias != null) ? CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(contact.ProvStateAlias)) : "",
                    CountryAlias = (contact.CountryAlias != null) ? CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(contact.CountryAlias)) : "",
                    Remarks = (contact.Remarks != null) ? CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(contact.Remarks)) : "",
                };
                Data_List.Add(NewItem);
            }
            return Data_List;
        }
        #endregion
        public static bool ChannelListStatus_Read(int CHNo, byte[] ArrayData)
        {
            // These are the eight single-bit masks in order from bit 0 to bit 7, indexed by the
            // bit position.
            byte[] status = new byte[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };
            int iByte, iBit;
            // The bit inside the byte is taken low bit first. ArrayData must hold at least CHNo /
            // 8 + 1 bytes, or the index throws.
            iBit = CHNo % 8;
            iByte = CHNo / 8;
            // A set bit marks the slot as unused, so this returns true only when the bit is clear.
            // For example, CHNo 10 reads byte 1 with mask 0x04.
            if ((ArrayData[iByte] & status[iBit]) != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This is a step machine driven by incoming serial replies. Each call handles one complete
        /// reply for CurrentGetInfoStep, then either sends the next command or marks the serial
        /// operation finished. A reply that matches no branch is ignored and the step does not
        /// change.
        /// </summary>
        public static void FlashFirmware(byte[] buffer, ref NR40CpsModel NR40ConfigModel, ref SerialOperationStreamUtil serial)
        {
            // It returns until IsGetAllByte reports that the whole reply for the current step has
            // arrived, so the branches below always see a complete frame.
            if (!NR40CpsUtil.IsGetAllByte(ref NR40ConfigModel, ref buffer)) return;
            // In the link step, only an exact acknowledge frame ends the operation.
            if (NR40ConfigModel.CurrentGetInfoStep == GetInfoStepEnum.FlashDown_StartLink && NR40CpsUtil.JudgeArrayDataIsSame(buffer, NR40NewDataModel.UartYack_Table))
            {
                // Both flags are set together. Every finishing branch in this method does the
                // same, so callers can test either one.
                serial.IsFinish = true;
                serial.serialStatus = SerialStatus.Finish;
            }
            else if (NR40ConfigModel.CurrentGetInfoStep == GetInfoStepEnum.FlashRadioTypeInfo)
            {
                // The version bytes start at offset 4 of the reply. The buffer must hold at least
                // 4 plus the FirmWareVersion length, or Array.Copy throws.
                Array.Copy(buffer, 4, NR40ConfigModel.FirmWareVersion, 0, NR40ConfigModel.FirmWareVersion.Length);
                // The step and the expected reply length are set before sending, so the erase
                // reply is measured against the erase command's length.
                NR40ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.FlashDownLoad_EarseCommand;
                // The expected reply length is taken from the model, so it has to match the reply
                // that the erase command really produces, or IsGetAllByte decides the frame
                // boundary wrongly.
                NR40ConfigModel.CurrentStepPageLen = NR40ConfigModel.FlashDownLoad_EarseCommandLen;
                serial.DataSend(NR40ConfigModel.FlashDownLoad_EarseCommandStr);
            }
            else if (NR40ConfigModel.CurrentGetInfoStep == GetInfoStepEnum.FlashDownLoad_EarseCommand && NR40CpsUtil.JudgeArrayDataIsSame(buffer.Take(5).ToArray(), NR40NewDataModel.UartYack_Table) && NR40CpsUtil.JudgeArrayDataIsSame(buffer.Skip(5).Take(7).ToArray(), NR40NewDataModel.EraseFinish_Table))
            {
                // This branch runs only when reply bytes 0-4 match UartYack_Table and bytes 5-11
                // match EraseFinish_Table. Any other erase reply leaves the step at the erase
                // command.
                NR40ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.FlashDownLoad_WriteDataFrame;
                NR40ConfigModel.CurrentStepPageLen = NR40ConfigModel.FlashDownLoad_WriteDataFrameLen;
                // Pages are sent one per acknowledge, starting from index 0. CurrentStepPageCount
                // fixes the total at the list size at this moment.
                NR40ConfigModel.CurrentStepPageIndex = 0;
                NR40ConfigModel.CurrentStepPageCount = NR40ConfigModel.HexDataList.Count;
                // With an empty HexDataList nothing is sent, so no write acknowledge will follow.
                if (NR40ConfigModel.HexDataList.Count > 0) serial.DataSend(NR40ConfigModel.FlashDownLoad_WriteDataFrameStr(NR40ConfigModel.FlashDownLoad_AddrWidth, NR40ConfigModel.FlashDownLoad_McuPageNum, NR40ConfigModel.HexDataList.First()).Replace(" ", ""));
            }
            else if (NR40ConfigModel.CurrentGetInfoStep == GetInfoStepEnum.FlashDownLoad_WriteDataFrame && buffer[0] == 0x06)
            {
                // An acknowledge (0x06) for the last page ends the operation. Otherwise the index
                // moves on and the next page goes out. For example, with 3 pages, the acknowledges
                // for pages 0 and 1 send pages 1 and 2, and the third acknowledge finishes.
                if (NR40ConfigModel.CurrentStepPageIndex == (NR40ConfigModel.CurrentStepPageCount - 1))
                {
                    // Finishing here ends the whole operation after the last page. This branch
                    // does not send the program-end or start-flash-to-work commands.
                    serial.IsFinish = true;
                    serial.serialStatus = SerialStatus.Finish;
                }
                else
                {
                    NR40ConfigModel.CurrentStepPageIndex += 1;
                    // The index is advanced before the send, so the page sent is the one after the
                    // page just acknowledged. Spaces are removed from the built frame text before
                    // it is sent.
                    serial.DataSend(NR40ConfigModel.FlashDownLoad_WriteDataFrameStr(NR40ConfigModel.FlashDownLoad_AddrWidth, NR40ConfigModel.FlashDownLoad_McuPageNum, NR40ConfigModel.HexDataList[NR40ConfigModel.CurrentStepPageIndex]).Replace(" ", ""));
                }
            }
            else if (NR40ConfigModel.CurrentGetInfoStep == GetInfoStepEnum.FlashDownLoad_ProgramEnd && buffer[0] == 0x06)
            {
                // After the program-end acknowledge, the start-flash-to-work command is sent. Its
                // acknowledge below ends the operation.
                NR40ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.FlashDownLoad_StartFlashToWork;
                // The expected reply length changes to the start-flash-to-work length together
                // with the step, so the next reply is measured against that length.
                NR40ConfigModel.CurrentStepPageLen = NR40ConfigModel.FlashDownLoad_StartFlashToWorkLen;
                serial.DataSend(NR40ConfigModel.FlashDownLoad_StartFlashToWorkStr);
            }
            else if (NR40ConfigModel.CurrentGetInfoStep == GetInfoStepEnum.FlashDownLoad_StartFlashToWork && buffer[0] == 0x06)
            {
                // Only a first byte of 0x06 finishes here. Any other reply leaves the step
                // unchanged and is ignored.
                serial.IsFinish = true;
                serial.serialStatus = SerialStatus.Finish;
            }
        }
    }
}
