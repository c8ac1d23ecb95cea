/*
 * Reassembles paged serial replies from the radio into one byte array per configuration step, then
 * converts the decoded configuration record into the editable models used by the programming
 * screens. NewHandleReciverFeedbackEvent joins fragments until a frame verifies, copies the
 * frame's payload into the caller's array at the step's offset and advances the progress counter.
 * SetCurrentPageCount and SetChannelCount size the current step from the page count read out of
 * frame headers. GetDataByByteAry calls the per-section readers in a fixed order and files each
 * result under a model name in a Hashtable. Most readers copy fields or pull bit groups out of
 * flag bytes, and most list readers stop at the smaller of a stored count and the array length.
 * Several readers log and swallow exceptions and return whatever they had filled in by then.
 */
using CpsHelper.Spec.H1.Enum;
using CpsHelper.Spec.H1.Model;
using CpsHelper.Spec.H1.Util;
using Force.DeepCloner;
using Newtonsoft.Json;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static CpsHelper.Spec.H1.Model.H1NewDataModel;
using static ZentaRo.Model.Spec.H1_DMRSetting;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.Spec.H1.Menu;

namespace CpsHelper.Spec.H1
{
    /// <summary>
    /// Static helpers that reassemble paged replies from the radio and turn the decoded
    /// configuration into the editable models shown by the programming tool.
    /// </summary>
    public class H1NewReadUtil
    {
        /// <summary>
        /// Serial replies can arrive in several fragments. Bytes are gathered in CurrentStepBuffer
        /// until the joined frame passes the CRC check, and only then is the frame parsed as one
        /// page.
        /// </summary>
        public static void NewHandleReciverFeedbackEvent(byte[] buffer, ref H1CpsModel h1ConfigModel, ref SerialOperationStreamUtil serial, ref byte[] DataByteArray)
        {
            // All the work, including the fragment join, sits inside one try block. Any exception
            // on the way leaves the model exactly as far as the code got before the throw, with no
            // rollback of CurrentStepBuffer, CurrentStepAllBuffer or the caller's DataByteArray.
            try
            {
                // A new array is built even when nothing is pending, so the caller's buffer is
                // never changed by the copies below.
                byte[] NewDataAry = new byte[buffer.Length];
                // CurrentStepBuffer holds the unverified bytes that earlier calls left behind.
                // When it is set, the new fragment is appended after them. For example, a 600-byte
                // pending part and a 447-byte fragment give a 1047-byte candidate frame, which
                // then goes to the CRC check as one unit.
                if (h1ConfigModel.CurrentStepBuffer != null)
                {
                    // The joined array is sized to exactly the two parts, so the CRC check covers
                    // only the pending bytes and this fragment, with no trailing zeros.
                    NewDataAry = new byte[h1ConfigModel.CurrentStepBuffer.Length + buffer.Length];
                    h1ConfigModel.CurrentStepBuffer.CopyTo(NewDataAry, 0);
                    buffer.CopyTo(NewDataAry, h1ConfigModel.CurrentStepBuffer.Length);
                }
                else
                {
                    // With nothing pending, the candidate frame is this fragment on its own,
                    // copied into the fresh array.
                    buffer.CopyTo(NewDataAry, 0);
                }
                // A frame that fails the check is taken to be incomplete. It is stored and the
                // method returns, so the next fragment is appended after it. Nothing else is
                // updated until a frame verifies.
                if (!CommUtil.RDTP_PageDataCrc16Ver(NewDataAry, 0xFF))
                {
                    h1ConfigModel.CurrentStepBuffer = NewDataAry;
                    return;
                }
                // From here on, buffer refers to the verified, joined frame. All the header
                // offsets below (14, 15, 18, 19 and 20) count from the start of the whole frame,
                // not from the start of the last fragment.
                buffer = NewDataAry;
                // The pending fragment store is cleared once a full frame verifies, so the next
                // reply starts from empty.
                h1ConfigModel.CurrentStepBuffer = null;
                // Byte 14 holds the step id and byte 15 holds an index that is compared against 3
                // below.
                if (buffer.Length > 14)
                {
                    var pItem = buffer[14];
                    var pItemIndex = buffer[15];
                    // The APRS symbol step also accepts id 38 in the frame. Any other mismatched
                    // id leaves the page count as it was.
                    if (pItem == (byte)h1ConfigModel.CurrentStep || (h1ConfigModel.CurrentStep == NewCloneTypeEnum.BeaconAprsSymBolData && pItem == 38))
                    {
                        // Only when the index byte equals 3 are bytes 18 and 19 read as the page
                        // count, low byte first. For example, 0x03 followed by 0x00 gives 3, and
                        // 0x00 followed by 0x01 gives 256. Any other index leaves
                        // CurrentStepPageCount as it was.
                        if (pItemIndex == 3)
                        {
                            // 分页信息
                            h1ConfigModel.CurrentStepPageCount = (buffer[18] + (buffer[19] * 256));
                        }
                    }
                }
                // Only the first contact-book page carries the entry count. That count sizes the
                // step and the expected total, so it must be read before any payload is copied.
                if (h1ConfigModel.CurrentStep == NewCloneTypeEnum.ContactBookList && h1ConfigModel.CurrentStepPageIndex == 0)
                {
                    // The length test asks for at least 28 bytes before it reads the four count
                    // bytes at offset 20. A shorter first page skips the resize, and totalpackage
                    // keeps its earlier value.
                    if (buffer.Length > 27)
                    {
                        // The four bytes at offset 20 are read in machine byte order, which is
                        // little-endian on the usual .NET platforms.
                        var ConListCount = BitConverter.ToInt32(buffer.Skip(20).Take(4).ToArray());
                        // This call runs before totalpackage is read from
                        // ContactBookListNewPageLen on the next step. Moving the two lines apart
                        // would change which size the progress total is taken from.
                        h1ConfigModel.SetConBookListLen(ConListCount);
                        // The progress total is replaced here, so the progress counter further
                        // down is capped against the contact-book size.
                        serial.totalpackage = h1ConfigModel.ContactBookListNewPageLen;
                    }
                }
                // The payload is everything after the 20-byte header, minus the 3 trailing bytes.
                // For example, a 1047-byte frame yields 1024 payload bytes.
                var CopyAry = buffer.Skip(20).Take(buffer.Length - 20 - 3).ToArray();
                // The destination offset is the step's base offset plus the bytes already gathered
                // for this step. This keeps the pages contiguous and in arrival order.
                // DataByteArray must be large enough to hold them all, or Array.Copy throws.
                Array.Copy(CopyAry, 0, DataByteArray, h1ConfigModel.CurrentStepNum + (h1ConfigModel.CurrentStepAllBuffer?.Length ?? 0), CopyAry.Length);
                // CurrentStepAllBuffer grows by one page per verified frame and keeps this step's
                // data in a single array.
                if (h1ConfigModel.CurrentStepAllBuffer != null)
                {
                    // Each verified page allocates a new array one page longer and copies both
                    // parts into it. A step of n pages therefore copies everything gathered so far
                    // once per page, and the order of the pages in the array matches the order in
                    // which they arrived.
                    byte[] newbyteArray1 = new byte[h1ConfigModel.CurrentStepAllBuffer.Length + CopyAry.Length];
                    h1ConfigModel.CurrentStepAllBuffer.CopyTo(newbyteArray1, 0);
                    CopyAry.CopyTo(newbyteArray1, h1ConfigModel.CurrentStepAllBuffer.Length);
                    h1ConfigModel.CurrentStepAllBuffer = newbyteArray1;
                }
                else
                {
                    // The first verified page of a step becomes the step buffer itself. Later
                    // pages are appended to it, and its length also serves as the write offset
                    // into DataByteArray for the next page.
                    h1ConfigModel.CurrentStepAllBuffer = CopyAry;
                }
                // The progress counter is capped at totalpackage, so a last page longer than
                // expected cannot push the counter past 100%.
                if (serial.packageIndex > 0)
                {
                    // The counter is measured in payload bytes, not in frames. For example, after
                    // pages of 1024 and 75 bytes it stands at 1099, unless totalpackage is
                    // smaller, in which case it is held at totalpackage.
                    serial.packageIndex += CopyAry.Length;
                    if (serial.packageIndex > serial.totalpackage)
                    {
                        serial.packageIndex = serial.totalpackage;
                    }
                }
                else
                {
                    // A counter of zero or less is taken as the start of a transfer. It is set to
                    // this page's length instead of being added to.
                    serial.packageIndex = CopyAry.Length;
                }
                // IsFinish is set only after a frame passes the CRC check. A frame that is stored
                // as incomplete leaves IsFinish unchanged.
                serial.IsFinish = true;
                buffer = null;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. In that case IsFinish stays as it was, and
                // any partial state stays in the model.
                LogsUtil.Error($"H1NewReadUtil-NewHandleReciverFeedbackEvent错误信息：" + ex.Message);
            }
        }

        /// <summary>
        /// Finds the total length through a member named "{stepName}NewPageLen". It looks for a
        /// field first, then a property, then a method. A method with one parameter is called with
        /// 0, and a method with more parameters is ignored. If nothing is found, CurrentStepPageLen
        /// is not changed.
        /// </summary>
        public static void SetCurrentPageCount(ref H1CpsModel h1ConfigModel, string stepName)
        {
            var type = typeof(H1CpsModel);
            // GetFields and GetProperties called without binding flags return only public members.
            // The NewPageLen member must therefore be public for either lookup to find it.
            var fs = type.GetFields();
            var ps = type.GetProperties();
            // The member name is stepName with NewPageLen appended. For example, a step named
            // ChannelList looks for ChannelListNewPageLen, which is the value SetChannelCount
            // fills in.
            var alllen = CommUtil.GetFieldValueByName(h1ConfigModel, fs, $"{stepName}NewPageLen") ??
                CommUtil.GetPropertyValueByName(h1ConfigModel, ps, $"{stepName}NewPageLen");
            if (alllen == null)
            {
                // 有参、无参
                var method = type.GetMethod($"{stepName}NewPageLen");
                if (method != null)
                {
                    var GetParamters = method.GetParameters();
                    // A method with no parameters is called with an empty argument array. A null
                    // result leaves CurrentStepPageLen as it was.
                    if (GetParamters == null || GetParamters.Length == 0)
                    {
                        // The result is cast to int further down, so the member must return an
                        // int. Any other type throws InvalidCastException.
                        var obj = method.Invoke(h1ConfigModel, new object[0]);
                        if (obj != null)
                        {
                            // This is the length of the last page. The full 1024-byte pages are
                            // subtracted, and the 23 framing bytes (20 header plus 3 trailing) are
                            // added back. For example, a total of 2100 over 3 pages gives 2100 -
                            // 2048 + 23 = 75.
                            h1ConfigModel.CurrentStepPageLen = (int)obj - 1024 * (h1ConfigModel.CurrentStepPageCount - 1) + 23;
                        }
                    }
                    else if (GetParamters.Length == 1)
                    {
                        // The single argument is a boxed int 0. Invoke throws ArgumentException if
                        // the parameter type cannot take that value.
                        var obj = method.Invoke(h1ConfigModel, new object[] { 0 });
                        if (obj != null)
                        {
                            // This is the same last-page formula as the parameterless branch, and
                            // it relies just as much on CurrentStepPageCount having been set
                            // first.
                            h1ConfigModel.CurrentStepPageLen = (int)obj - 1024 * (h1ConfigModel.CurrentStepPageCount - 1) + 23;
                        }
                    }
                }
            }
            else
            {
                // This uses the same last-page formula, so CurrentStepPageCount must already be
                // set from the page header. With a count of 0, the result gains an extra 1024.
                h1ConfigModel.CurrentStepPageLen = (int)alllen - 1024 * (h1ConfigModel.CurrentStepPageCount - 1) + 23;
            }
        }

        /// <summary>
        /// Sizes the channel step from the count of used channels: 64 bytes per channel plus 1250.
        /// For example, 10 channels give 1890 bytes, which is 1 full page plus a remainder, so 2
        /// pages.
        /// </summary>
        public static void SetChannelCount(byte[] buffer, ref H1CpsModel h1ConfigModel, ref SerialOperationStreamUtil serial)
        {
            // The value from GetRealCount is used as the channel count, and it drives both the
            // byte total and the page count computed below.
            var aryReal = H1CpsUtil.GetRealCount(buffer);
            h1ConfigModel.ChannelListNewPageLen = 64 * aryReal + 1250;
            // Integer division gives the full pages and the remainder test below rounds up. With
            // zero channels the total is still 1250 bytes, which is 1 full page plus 226 bytes, so
            // the count is 2 and never drops to 0.
            var count = h1ConfigModel.ChannelListNewPageLen / 1024;
            // Rounds up, so any partial page counts as a whole page.
            if ((h1ConfigModel.ChannelListNewPageLen % 1024) > 0)
            {
                ++count;
            }
            // This overwrites any page count that was taken from a frame header, so
            // SetCurrentPageCount run afterwards computes the last-page length from this value.
            h1ConfigModel.CurrentStepPageCount = count;
            // The expected total is recomputed after the page count changes, so progress matches
            // the new size.
            serial.totalpackage = H1CpsUtil.GetNewDataLen(h1ConfigModel);
        }

        /// <summary>
        /// Each key is a model name used for lookup. The entries are built in initializer order.
        /// This matters because GetDMRSetting changes DigMoniFlag, and GetSetRadio runs before it
        /// and reads the unchanged value.
        /// </summary>
        public static Hashtable GetDataByByteAry(NewProgramData CurrSetInfo)
        {
            // Every reader runs on each call, even when the caller needs only one entry. Hashtable
            // keys must be unique, and a repeated key in this initializer would throw
            // ArgumentException when the table is built. H1_DMRContact is given an empty list
            // here, while GetContactList reads contacts from a ContactBookData instead of this
            // record.
            Hashtable hashtable = new Hashtable() {
            { "H1_RedioInfo",GetRedioInfo(CurrSetInfo) },
            { "H1_SetRadio",GetSetRadio(CurrSetInfo)},
            { "H1_FuncCtrl",GetFuncCtrl(CurrSetInfo)},
            { "H1_KeyOpt",GetKeyOpt(CurrSetInfo)},
            { "H1_OneTouchCall",GetOneTouchCallList(CurrSetInfo)},
            { "H1_MicVox",GetMicVox(CurrSetInfo)},
            { "H1_MenuData",GetMenuData(CurrSetInfo)},
            { "H1_SetUI",GetSetUI(CurrSetInfo)},
            { "H1_IndicateUI",GetIndicateUI(CurrSetInfo)},
            { "H1_CommSetOther",GetCommSetOther(CurrSetInfo)},
            { "H1_AprsParams",GetAprsParams(CurrSetInfo)},
            { "H1_AprsDigit",GetAprsDigit(CurrSetInfo)},
            { "H1_AprsSimulate",GetAprsSimulat(CurrSetInfo)},
            { "H1_ZoneList",GetZoneList(CurrSetInfo)},
            { "H1_ChannelList",GetChannelList(CurrSetInfo)},
            { "H1_DMRSetting",GetDMRSetting(CurrSetInfo)},
            { "H1_EncryptInfoList",GetEncryptInfoList(CurrSetInfo)},
            { "H1_RxGroupsList",GetRxGroupsList(CurrSetInfo)},
            { "H1_TalkAlias",GetTalkAlias(CurrSetInfo)},
            { "H1_Recode",GetRecode(CurrSetInfo)},
            { "H1_Radio",GetFM(CurrSetInfo)},
            { "H1_DTMFSystemList",GetDTMFSystem(CurrSetInfo)},
            { "H1_DTMFContactList",GetDTMFContactList(CurrSetInfo)},
            { "H1_ScanList",GetScanList(CurrSetInfo)},
            { "H1_SingleWorker",GetLoneWork(CurrSetInfo)},
            { "H1_DigitalSystemList",GetDigitalSystemList(CurrSetInfo)},
            { "H1_QuickTextList",GetQuickTextList(CurrSetInfo)},
            { "H1_FavoriteContact",GetFavoritContactList(CurrSetInfo)},
            { "H1_DMRContact",new List<H1_DMRContact>()},
            { "H1_PowerOption",GetPowerOption(CurrSetInfo)},
            { "H1_RadioIDList",GetRadioIdList(CurrSetInfo)},
            {"RadioTypeOption1",CurrSetInfo.RadioType.OPTION1 },
            {"H1_Tone5List",GetTone5List(CurrSetInfo) },
            {"H1_Tone2SysList",GetTone2SysInoList(CurrSetInfo)},
            {"H1_RoamList",GetRoamList(CurrSetInfo)},
            {"H1_NewTotalNumInfo", CurrSetInfo.GroupNumberInfo }};
            // Values are stored as object, so callers must cast each entry back to the type its
            // reader returns. The RadioTypeOption1 and H1_NewTotalNumInfo entries hold the
            // record's values directly instead of a newly built model.
            return hashtable;
        }

        /// <summary>
        /// 获取结构sequence12的第一个包
        /// </summary>
        /// <param name="currSetInfo"></param>
        public static H1_RedioInfo GetRedioInfo(NewProgramData currSetInfo)
        {
            var H1_RedioInfo = new H1_RedioInfo();
            // On .NET 8, Encoding.Default is UTF-8, and zero bytes stay in the serial number
            // string.
            H1_RedioInfo.SN = Encoding.Default.GetString(currSetInfo.SerialNumber);
            // ModelType is decoded as ASCII and every NUL character is removed wherever it sits,
            // so padding inside or after the text disappears.
            H1_RedioInfo.Type = Encoding.ASCII.GetString(currSetInfo.ModeInfo.ModelType).Replace("\0", "");
            // SingleType is a fixed label. It is not read from the configuration data.
            H1_RedioInfo.SingleType = "DMR/DTMF";
            // Each byte becomes a decimal part. For example, {1, 2, 3} gives "V1.2.3".
            H1_RedioInfo.RadioDataVersion = "V" + string.Join(".", currSetInfo.RadioDataVer.Select(l => (int)l));
            // Each byte becomes two hex digits. For example, {0x01, 0x20} gives "01.20".
            var mainVersion = string.Join(".", currSetInfo.SoftVersion.Select(l => Convert.ToString(l, 16).PadLeft(2, '0')));
            // Only one leading zero is removed, so "01.20" becomes "V1.20". An empty version gives
            // "V".
            H1_RedioInfo.MainVersion = "V" + (!string.IsNullOrEmpty(mainVersion) && mainVersion.StartsWith("0") ? mainVersion.Substring(1) : mainVersion);
            // The firmware text gets the same ASCII decoding and NUL stripping as Type.
            H1_RedioInfo.FirmWareVersion = Encoding.ASCII.GetString(currSetInfo.FirmWareVer).Replace("\0", "");

            // The six option bytes and the comment are copied unchanged. OPTION3 and OPTION4 are
            // also tested bit by bit in the loop below, once for each frequency range.
            H1_RedioInfo.Option1 = currSetInfo.RadioType.OPTION1;
            H1_RedioInfo.Option2 = currSetInfo.RadioType.OPTION2;
            H1_RedioInfo.Option3 = currSetInfo.RadioType.OPTION3;
            H1_RedioInfo.Option4 = currSetInfo.RadioType.OPTION4;
            H1_RedioInfo.Option5 = currSetInfo.RadioType.OPTION5;
            H1_RedioInfo.Option6 = currSetInfo.RadioType.OPTION6;
            H1_RedioInfo.Comment = currSetInfo.RadioType.COMMENT;

            // FreqRang
            H1_RedioInfo.FreqRangList = new List<FreqRang>();
            // Entry ii is matched with BitAry[ii], so the number of ranges must not exceed the
            // length of BitAry.
            for (int ii = 0; ii < currSetInfo.FreqRang.Length; ii++)
            {
                // Each limit is divided by 100000, so a stored 13600000 becomes 136.0. The text
                // form uses the pattern 000, which rounds to a whole number padded to three
                // digits, so 136.0 gives 136 and 88.125 gives 088. A cleared bit in OPTION3 or
                // OPTION4 at the range's position marks receive or transmit as enabled.
                var item = currSetInfo.FreqRang[ii];
                H1_RedioInfo.FreqRangList.Add(new FreqRang()
                {
                    RXLoFreqRang = string.Format("{0:000}", item.RX_LOFREQ / 100000.00),
                    RXLoFreqRangValue = item.RX_LOFREQ / 100000.00,
                    RXHiFreqRang = string.Format("{0:000}", item.RX_HIFREQ / 100000.00),
                    RXHiFreqRangValue = item.RX_HIFREQ / 100000.00,
                    TXLoFreqRang = string.Format("{0:000}", item.TX_LOFREQ / 100000.00),
                    TXLoFreqRangValue = item.TX_LOFREQ / 100000.00,
                    TXHiFreqRang = string.Format("{0:000}", item.TX_HIFREQ / 100000.00),
                    TXHiFreqRangValue = item.TX_HIFREQ / 100000.00,
                    IsRX = (currSetInfo.RadioType.OPTION3 & H1NewDataModel.BitAry[ii]) == 0,
                    IsTX = (currSetInfo.RadioType.OPTION4 & H1NewDataModel.BitAry[ii]) == 0,
                });
            }
            return H1_RedioInfo;
        }

        /// <summary>
        /// 列表sequence13获取(菜单)
        /// </summary>
        /// <param name="currSetInfo"></param>
        public static H1_SetRadio GetSetRadio(NewProgramData currSetInfo)
        {
            var H1_SetRadio = new H1_SetRadio();
            // The alias is limited to 15 bytes before it is decoded as GB2312.
            H1_SetRadio.Alias = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(currSetInfo.RadioInfo.RadioAlias, 15));
            // The open and normal squelch levels are copied as stored. Only the tight level below
            // is offset.
            H1_SetRadio.NormallyOpen_Level = currSetInfo.RadioInfo.SquelchOpenLevel;
            H1_SetRadio.Normal_Level = currSetInfo.RadioInfo.SquelchNormalLevel;
            // The stored tight level is 3 above the value shown, so a stored 3 is shown as 0.
            H1_SetRadio.Intensity_Level = currSetInfo.RadioInfo.SquelchTightLevel - 3;
            H1_SetRadio.IsAGC = (currSetInfo.RadioInfo.RADIO1 & H1NewDataModel.BIT4) != 0;
            // cps是减28
            H1_SetRadio.AGC_ToneUP = currSetInfo.RadioInfo.AGC_Gain - 28;

            // The noise threshold is shown as text by way of a double. An integer value such as 12
            // prints as 12, with no decimal part.
            H1_SetRadio.AGC_Noise_HStr = ((double)currSetInfo.RadioInfo.AGC_NoiseThd).ToString();
            // Both edit flags follow the same bit as IsAGC, so the AGC fields are editable only
            // when AGC is on.
            H1_SetRadio.IsEditAGC_Noise_H = Convert.ToBoolean(currSetInfo.RadioInfo.RADIO1 & H1NewDataModel.BIT4);
            H1_SetRadio.IsEditAGC_ToneUP = Convert.ToBoolean(currSetInfo.RadioInfo.RADIO1 & H1NewDataModel.BIT4);
            // Power saving is a plain set-bit test on BIT7 of RADIO1. The mode and the delay time
            // that follow are copied unchanged.
            H1_SetRadio.IsPowerSaving = (currSetInfo.RadioInfo.RADIO1 & H1NewDataModel.BIT7) != 0;
            H1_SetRadio.PowerSavingModel = currSetInfo.RadioInfo.PowerSave;
            H1_SetRadio.DelayedStartTime = currSetInfo.RadioInfo.PowerSaveDelayTime;
            // The four emergency presets read indexes 0 to 3 of PresetZone and PresetChannel. This
            // method has no try block, so arrays shorter than four throw out of the method, and
            // GetDataByByteAry then fails as well.
            H1_SetRadio.Region1 = currSetInfo.EmergencyInfo.PresetZone[0];
            H1_SetRadio.Channel1 = currSetInfo.EmergencyInfo.PresetChannel[0];
            H1_SetRadio.Region2 = currSetInfo.EmergencyInfo.PresetZone[1];
            H1_SetRadio.Channel2 = currSetInfo.EmergencyInfo.PresetChannel[1];
            H1_SetRadio.Region3 = currSetInfo.EmergencyInfo.PresetZone[2];
            H1_SetRadio.Channel3 = currSetInfo.EmergencyInfo.PresetChannel[2];
            H1_SetRadio.Region4 = currSetInfo.EmergencyInfo.PresetZone[3];
            H1_SetRadio.Channel4 = currSetInfo.EmergencyInfo.PresetChannel[3];

            // Microphone gain is copied without the offsets applied to the squelch and AGC values
            // above.
            H1_SetRadio.Mic_Gain = currSetInfo.RadioInfo.MicGain;

            H1_SetRadio.MachineID = (int)currSetInfo.BasicDMR.RadioID;
            // The three NumericUpDown fields carry the TX preamble duration and the group and
            // private call hang times, copied without scaling. WakeupRetries is read here and
            // again in GetDMRSetting.
            H1_SetRadio.NumericUpDown1 = currSetInfo.BasicDMR.TxPreambleDuration;
            H1_SetRadio.NumericUpDown2 = currSetInfo.BasicDMR.GroupCallHangTime;
            H1_SetRadio.NumericUpDown3 = currSetInfo.BasicDMR.PrivateCallHangTime;
            H1_SetRadio.WakeUpRetrites = currSetInfo.BasicDMR.WakeupRetries;
            H1_SetRadio.WaitAckDelay = currSetInfo.BasicDMR.WaitAckDelay;
            // BIT0,BIT1
            H1_SetRadio.DigitalMoniSwitch = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.DigMoniFlag, 1, 0);
            // GetBits takes the high bit position first and the low one second. (1, 0) reads bits
            // 0 and 1 as 0 to 3, and (2, 2) reads bit 2 alone as 0 or 1.
            H1_SetRadio.DigitalMoniColorCode = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.DigMoniFlag, 2, 2);
            H1_SetRadio.DigitalMoniID = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.DigMoniFlag, 3, 3);

            // Convert.ToBoolean turns any non-zero result into true, so a single-bit read of 1
            // gives true.
            H1_SetRadio.DigitalMoniSoltHold = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.CommSetOther.DigMoniFlag, 4, 4));
            // The bit is inverted: a cleared bit 0 means all indicator lights are on.
            H1_SetRadio.AllIndicatorLights = !Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO2, 0, 0));
            // Backlight mode and dimmer are copied as stored, and the backlight time is cast to
            // int.
            H1_SetRadio.Backlight = currSetInfo.RadioInfo.Backlight;
            H1_SetRadio.BacklightBrightness = currSetInfo.RadioInfo.BacklightDimmer;
            H1_SetRadio.BacklightTime = (int)currSetInfo.RadioInfo.BacklightTime;
            // The two display modes share RADIO1, with bits 0 and 1 for A and bits 2 and 3 for B,
            // each giving 0 to 3.
            H1_SetRadio.DisplayAMode = (int)DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO1, 1, 0);
            H1_SetRadio.DisplayBMode = (int)DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO1, 3, 2);
            // MainChannel is bit 6 of RADIO9 as 0 or 1. The sub-channel flag on the next line
            // reads bit 7 of the same byte.
            H1_SetRadio.MainChannel = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO9, 6, 6);
            // The bit is inverted: the sub channel is on when bit 7 is clear.
            H1_SetRadio.SubChannel = DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO9, 7, 7) == 0;
            // The SMS and call alert settings are copied as stored values.
            H1_SetRadio.SMSTips = currSetInfo.CommSetOther.SMS_Alert;
            H1_SetRadio.CallPrompt = currSetInfo.CommSetOther.Call_Alert;
            // KeyPressTone is true only when bit 7 of RADIO11 is set. The low bits of the same
            // byte feed GPSMode and DayNight further down.
            H1_SetRadio.KeyPressTone = DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO11, 7, 7) == 1;
            // VOX enable is bit 1 of RADIO6, and bit 0 of the same byte is LastCallPrompt further
            // down. The external-mic VOX flag is bit 0 of RADIO14, whose bit 1 drives
            // IsScreenLight.
            H1_SetRadio.IsOpenVox = DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO6, 1, 1) == 1;
            H1_SetRadio.IsMicInOpenVox = DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO14, 0, 0) == 1;
            H1_SetRadio.VoxLevel = currSetInfo.RadioInfo.IntMicVoxLevel;
            H1_SetRadio.VoxHoldTime = currSetInfo.RadioInfo.VoxHoldTime;
            // The CTCSS tail type is copied unchanged. NoSignaling takes bits 2 and 3 of RADIO8 as
            // a value from 0 to 3.
            H1_SetRadio.EliminationMode = currSetInfo.CommSetOther.CTCSS_TailType;
            H1_SetRadio.NoSignaling = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO8, 3, 2);
            H1_SetRadio.IsActivate = Convert.ToBoolean(currSetInfo.RadioType.OPTION1 & H1DataModel.BIT2);
            // Covert mode is bit 3 of RADIO2. Bit 0 of that byte, inverted, drives
            // AllIndicatorLights above.
            H1_SetRadio.CovertMode = DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO2, 3, 3) == 1;
            H1_SetRadio.StepFrequency = currSetInfo.CommSetOther.VFO_STEP;
            // SinglePulse takes bits 2 and 3 of RADIO7 as 0 to 3. Bits 0 and 1 of that byte are
            // AutoRelay_A in GetCommSetOther, and bits 4 and 5 are SMSFormat below.
            H1_SetRadio.SinglePulse = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO7, 3, 2);
            // The GPS switch is bit 4 of RADIO10, and the GPS boot test is bit 7 of RADIO5. The
            // time zone is copied as stored.
            H1_SetRadio.IsOpen_GPS = DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO10, 4, 4) == 1;
            H1_SetRadio.GPS_BootTest = DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO5, 7, 7) == 1;
            H1_SetRadio.TimeZone = currSetInfo.CommSetOther.Time_Zone;
            // The low two bits of RADIO11 give the GPS mode, from 0 to 3.
            H1_SetRadio.GPSMode = currSetInfo.CommSetOther.RADIO11 & 0x3;
            // The low nibble of RADIO13 gives a value from 0 to 15. The upper bits of the same
            // byte hold NoCallPrompt, Font and the inverted voice switch further down.
            H1_SetRadio.OverRangeAlarm = currSetInfo.CommSetOther.RADIO13 & 0xf;
            // The high nibble acts as the switch and the low nibble holds the channel. For
            // example, 0x13 means on, channel 3.
            H1_SetRadio.WXSwitch = (currSetInfo.CommSetOther.SelWxChannel & 0xf0) != 0;
            H1_SetRadio.WXChannel = currSetInfo.CommSetOther.SelWxChannel & 0xf;
            // Bit 2 of RADIO11 is shifted down, so the value is 0 or 1.
            H1_SetRadio.DayNight = (currSetInfo.CommSetOther.RADIO11 & 4) >> 2;
            // The auto power-off and menu reset times are copied without scaling.
            H1_SetRadio.ShutDown_Auto = currSetInfo.RadioInfo.ApoTime;
            H1_SetRadio.MenuResetTime = currSetInfo.RadioInfo.MenuHoldTime;
            // Bits 5 and 6 of RADIO10 give a value from 0 to 3.
            H1_SetRadio.DayFormat = (currSetInfo.CommSetOther.RADIO10 & 0x60) >> 5;
            // Bit 3 of RADIO10 gives TimeFormat as 0 or 1.
            H1_SetRadio.TimeFormat = (currSetInfo.CommSetOther.RADIO10 & 0x8) >> 3;
            // ChAModeLock and ChBModeLock test the masks 0x10 and 0x20 of RADIO1 directly.
            H1_SetRadio.ChAModeLock = (currSetInfo.RadioInfo.RADIO1 & 0x10) == 0x10;
            H1_SetRadio.ChBModeLock = (currSetInfo.RadioInfo.RADIO1 & 0x20) == 0x20;
            H1_SetRadio.IsTxEndTone = (currSetInfo.RadioInfo.RADIO12 & 0x8) == 0x8;
            H1_SetRadio.AllowTxTone = (currSetInfo.RadioInfo.RADIO12 & 0x40) == 0x40;
            // Bit 7 of RADIO12 becomes VoiceMode as 0 or 1. The masks 0x08 and 0x40 of the same
            // byte are read just above.
            H1_SetRadio.VoiceMode = (currSetInfo.RadioInfo.RADIO12 & 0x80) >> 7;
            H1_SetRadio.NoCallPrompt = (currSetInfo.CommSetOther.RADIO13 & 0x10) == 0x10;
            // Bits 5 and 6 of RADIO13 give the font as 0 to 3.
            H1_SetRadio.Font = (currSetInfo.CommSetOther.RADIO13 & 0x60) >> 5;
            H1_SetRadio.LastCallPrompt = (currSetInfo.RadioInfo.RADIO6 & 0x01) == 0x01;
            // The bit is inverted: a set bit 7 of RADIO13 means voice is off.
            H1_SetRadio.VoiceSwitch = (currSetInfo.CommSetOther.RADIO13 & 0x80) != 0x80;
            H1_SetRadio.IsScreenLight = (currSetInfo.CommSetOther.RADIO14 & 0x02) == 0x02;
            // Bits 4 and 5 of RADIO7 give the SMS format as 0 to 3.
            H1_SetRadio.SMSFormat = ((currSetInfo.CommSetOther.RADIO7 & 0x30) >> 4);
            return H1_SetRadio;
        }

        /// <summary>
        /// sequence14模式
        /// </summary>
        /// <param name="currSetInfo"></param>
        public static H1_FuncCtrl GetFuncCtrl(NewProgramData currSetInfo)
        {
            // Only the narrow-band flag is set here, taken from OPTION2. The other members of
            // H1_FuncCtrl keep the values the constructor gives them.
            var H1_FuncCtrl = new H1_FuncCtrl();
            H1_FuncCtrl.IsNarrowBand = Convert.ToBoolean(currSetInfo.RadioType.OPTION2 & H1DataModel.BIT2);
            return H1_FuncCtrl;
        }

        /// <summary>
        /// sequence15OPT按键选择！！！补充新版CPS
        /// </summary>
        /// <param name="currSetInfo"></param>
        public static H1_KeyOpt GetKeyOpt(NewProgramData currSetInfo)
        {
            H1_KeyOpt H1_KeyOpt = new H1_KeyOpt();
            // The three long-press times are copied without scaling.
            H1_KeyOpt.NumericLongPressTime = currSetInfo.RadioInfo.LongPressTime;
            H1_KeyOpt.NumericEmergencyOffLongPressTime = currSetInfo.RadioInfo.EmergencyOffLongPressTime;
            H1_KeyOpt.NumericOperationModeSwitchLongPressTime = currSetInfo.RadioInfo.OperationModeSwitchLongPressTime;

            // The short and long key actions are copied one to one. The model's PF1 and PF2 keys
            // come from the radio's SK1 and SK2 fields.
            H1_KeyOpt.TOP_Short = currSetInfo.RadioInfo.TOP_Short;
            H1_KeyOpt.TOP_Long = currSetInfo.RadioInfo.TOP_Long;
            H1_KeyOpt.PF1_Short = currSetInfo.RadioInfo.SK1_Short;
            H1_KeyOpt.PF1_Long = currSetInfo.RadioInfo.SK1_Long;
            H1_KeyOpt.PF2_Short = currSetInfo.RadioInfo.SK2_Short;
            H1_KeyOpt.PF2_Long = currSetInfo.RadioInfo.SK2_Long;
            H1_KeyOpt.P1_Short = currSetInfo.RadioInfo.P1_Short;
            H1_KeyOpt.P1_Long = currSetInfo.RadioInfo.P1_Long;
            H1_KeyOpt.P2_Short = currSetInfo.RadioInfo.P2_Short;
            H1_KeyOpt.P2_Long = currSetInfo.RadioInfo.P2_Long;
            H1_KeyOpt.UPKey = currSetInfo.RadioInfo.UP_KEY;
            H1_KeyOpt.DownKey = currSetInfo.RadioInfo.DOWN_KEY;

            // RADIO3
            H1_KeyOpt.ChannelSwitchType = currSetInfo.RadioInfo.ChannelSwitchType;
            // The low two bits of RADIO3 select the default. Both dial edit flags are true only
            // when these two bits equal 3.
            H1_KeyOpt.DefaultNumericKeySelection = currSetInfo.RadioInfo.RADIO3 & 0x3;
            // The dial type is copied unchanged. The manual and speed dial flags test BIT2 and
            // BIT3 of RADIO3.
            H1_KeyOpt.ChannelSwitchDialType = currSetInfo.RadioInfo.ChannelSwitchDialType;
            H1_KeyOpt.IsManualDial = (currSetInfo.RadioInfo.RADIO3 & H1NewDataModel.BIT2) != 0;
            H1_KeyOpt.IsSpeedDial = (currSetInfo.RadioInfo.RADIO3 & H1NewDataModel.BIT3) != 0;

            H1_KeyOpt.IsEditManualDial = (currSetInfo.RadioInfo.RADIO3 & 3) == 3;
            H1_KeyOpt.IsEditSpeedDial = (currSetInfo.RadioInfo.RADIO3 & 3) == 3;

            // OptKeyLockBit holds one lock flag per key: bit 0 top key, 1 P1, 2 P2, 3 PF1, 4 PF2,
            // 5 dial and 6 PTT. The assignments below are not in bit order.
            H1_KeyOpt.PF1Key = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.OptKeyLockBit, 3, 3));
            H1_KeyOpt.PF2Key = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.OptKeyLockBit, 4, 4));
            H1_KeyOpt.PTTKey = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.OptKeyLockBit, 6, 6));
            H1_KeyOpt.Dial = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.OptKeyLockBit, 5, 5));
            H1_KeyOpt.TopKey = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.OptKeyLockBit, 0, 0));
            H1_KeyOpt.P1key = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.OptKeyLockBit, 1, 1));
            H1_KeyOpt.P2key = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.OptKeyLockBit, 2, 2));

            // The bit is inverted: the keypad lock is on when bit 2 of RADIO2 is clear.
            H1_KeyOpt.KeypadLock = !Convert.ToBoolean(currSetInfo.RadioInfo.RADIO2 & H1NewDataModel.BIT2);
            // The mask 0x02 of RADIO2, shifted down, gives the lock mode as 0 or 1.
            H1_KeyOpt.KeyLockMode = (currSetInfo.RadioInfo.RADIO2 & 0x02) >> 1;

            return H1_KeyOpt;
        }
        
        /// <summary>
        /// 获取1TouchCall列表
        /// </summary>
        /// <param name="currSetInfo"></param>
        public static List<H1_OneTouchCall> GetOneTouchCallList(NewProgramData currSetInfo)
        {
            var list = new List<H1_OneTouchCall>();
            // The loop stops at whichever is smaller, the stored count or the array length, so a
            // bad count cannot index past the array.
            for (int i = 0; i < currSetInfo.GroupNumberInfo.OneTouchCall_SUM; i++)
            {
                if (i >= currSetInfo.OneTouchCallMenu.Length)
                {
                    break;
                }
                // ColumnKeyType is always 0, and the call mode keeps only the low two bits of
                // SystemFlag.
                var item = currSetInfo.OneTouchCallMenu[i];
                // CallList joins three bytes into one 24-bit number, low byte first. For example,
                // {0x01, 0x02, 0x00} gives 0x000201, which is 513.
                list.Add(new H1_OneTouchCall
                {
                    ColumnSheetIndex = i,
                    ColumnKeyType = 0,
                    ColumnCallMode = item.SystemFlag & 3,
                    ColumnCallType = (int)item.CallType,
                    ColumnQuickText = (int)item.QuickText,
                    CallList = (item.CallList[2] << 16 | item.CallList[1] << 8 | item.CallList[0]),
                    CallListType = (int)currSetInfo.OneTouchCallMenu[i].CallListType,
                });
            }
            return list;
        }

        /// <summary>
        /// 获取状态菜单（C3没有）
        /// 菜单状态发送方式不同
        /// </summary>
        /// <param name="currSetInfo"></param>
        public static H1_MenuData GetMenuData(NewProgramData currSetInfo)
        {
            // Each of the four menu groups pairs the same MenuCovert data with a freshly built
            // default item set for that group.
            var data = new H1_MenuData
            {
                CommonMenuData = MenuUtil.GetMenuData(currSetInfo.MenuCovert, H1_CommonMenu.NewCommonMenuData()),
                SettingMenuData = MenuUtil.GetMenuData(currSetInfo.MenuCovert, H1_SettingMenu.NewSettingMenuData()),
                DigitalMenuData = MenuUtil.GetMenuData(currSetInfo.MenuCovert, H1_DigitalMenu.NewDigitalMenuData()),
                AnalogMenuData = MenuUtil.GetMenuData(currSetInfo.MenuCovert, H1_AnalogMenu.NewAnalogMenuData()),
            };
            return data;
        }

        /// <summary>
        /// 获取sequence18
        /// </summary>
        public static H1_MicVox GetMicVox(NewProgramData currSetInfo)
        {
            // Bluetooth values outside their range are replaced by fixed defaults. A gain above 15
            // becomes 7, a hold time above 34 becomes 11, and a latency above 12 becomes 2. For
            // example, a stored microphone gain of 20 is shown as 7.
            var data = new H1_MicVox
            {
                BluetoothSwitch = Convert.ToBoolean((currSetInfo.CommSetOther.RADIO10 & H1NewDataModel.BIT2) >> 2),
                LocalMIC = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO12, 0, 0)),
                LocalSpk = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO12, 1, 1)),
                MIC_gain = currSetInfo.RadioInfo.BT_MicGain <= 15 ? (int)currSetInfo.RadioInfo.BT_MicGain : 7,
                Spk_gain = currSetInfo.RadioInfo.BT_SpkGain <= 15 ? (int)currSetInfo.RadioInfo.BT_SpkGain : 7,
                LinkHoldingTime = currSetInfo.RadioInfo.BT_HOLDTM <= 34 ? (int)currSetInfo.RadioInfo.BT_HOLDTM : 11,
                LinkLatencyTime = currSetInfo.RadioInfo.BT_RXDEYTM <= 12 ? (int)currSetInfo.RadioInfo.BT_RXDEYTM : 2,
                PTT_Hold = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO12, 2, 2)),
            };
            return data;
        }
        /// <summary>
        /// 获取sequence19
        /// </summary>
        public static H1_SetUI GetSetUI(NewProgramData currSetInfo)
        {
            // Only the keypad auto-lock delay is set, cast to int.
            var data = new H1_SetUI
            {
                KeypadAutoLock_DelayedStartTime = (int)currSetInfo.RadioInfo.KeypadAutoLockDelayTime,
         };
            return data;
        }

        /// <summary>
        /// 获取sequence20
        /// </summary>
        public static H1_IndicateUI GetIndicateUI(NewProgramData currSetInfo)
        {
            // The stored maximum volume is 5 above the value shown, so a stored 5 is shown as 0.
            // The other fields are copied as they are.
            var data = new H1_IndicateUI
            {
                MaxVolume = currSetInfo.RadioInfo.MaxVolume - 5,
                MinVolume = currSetInfo.RadioInfo.MinVolume,
                TipVolume = currSetInfo.RadioInfo.BeepVolume,
                Transmit_BacklightDelay = currSetInfo.RadioInfo.TxBacklightTime,
                Receive_BacklightDelay = currSetInfo.RadioInfo.RxBacklightTime,
                DisplayColor = currSetInfo.RadioInfo.CallSignColor,
            };
            return data;
        }
        /// <summary>
        /// 获取自定义音列表
        /// </summary>
        /// <param name="currSetInfo"></param>
        public static List<H1_UserDefinedTone> GetUserDefinedToneList(NewProgramData currSetInfo, H1CpsModel model)
        {
            return new List<H1_UserDefinedTone>();
        }

        /// <summary>
        /// 获取sequence25
        /// </summary>
        public static H1_AprsParams GetAprsParams(NewProgramData currSetInfo) {
            var data = new H1_AprsParams();
            // If reading fails partway, the fields already set are kept, and a partly filled model
            // is returned after logging.
            try {
                // AprsMode is bits 0 and 1 of SysFlag_1. Bits 2 and 3 and bits 4 and 5 of the same
                // byte feed the PTT report flags in GetAprsSimulat and GetAprsDigit, and bits 6
                // and 7 give AprsPower.
                data.AprsMode = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_1, 1, 0);
                // The top two bits of SysFlag_1 give a power level from 0 to 3.
                data.AprsPower = ((currSetInfo.AprsInfo.SysFlag_1 & 0xC0) >> 6);
                // SysFlag_2 is split across several fields: bit 0 (inverted) for Ringer, bit 1 for
                // GPS position, bits 2 and 3 for beacon mode, and bits 6 and 7 for the
                // SmartBeaconing selection.
                data.BeaconTxMode = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_2, 3, 2);
                // The delay, the two intervals and the screen hold are cast to int without
                // scaling.
                data.TxDelay = (int)currSetInfo.AprsInfo.TX_DELAY;
                data.ManualInterval = (int)currSetInfo.AprsInfo.ManualInterval;
                data.AutoInterval = (int)currSetInfo.AprsInfo.AutoInterval;
                data.Ringer = !Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_2, 0, 0));
                data.AprsScreenHold = (int)currSetInfo.AprsInfo.ScreenHold;
                data.MyPosition_Gps = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_2, 1, 1);

                // N_S and E_W are cast straight to int. The degree, minute and second arrays are
                // decoded as ASCII as they stand, so any NUL bytes stay in the strings.
                data.MyPosition_FixedLat = (int)currSetInfo.AprsInfo.Latitude.N_S;
                data.MyPosition_FixedLatDD = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Latitude.Degree);
                data.MyPosition_FixedLatMM1 = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Latitude.Minute);
                data.MyPosition_FixedLatMM2 = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Latitude.Second);

                data.MyPosition_FixedLon = (int)currSetInfo.AprsInfo.Longitude.E_W;
                data.MyPosition_FixedLonDD = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Longitude.Degree);
                data.MyPosition_FixedLonMM1 = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Longitude.Minute);
                data.MyPosition_FixedLonMM2 = Encoding.ASCII.GetString(currSetInfo.AprsInfo.Longitude.Second);

                // The unit settings come from SysFlag_3, except baro (bits 4 and 5) and wind (bits
                // 6 and 7), which come from SysFlag_4.
                data.AprsUnit_Position = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 0, 0);
                data.AprsUnit_Distance = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 1, 1);
                data.AprsUnit_Speed = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 3, 2);
                data.AprsUnit_Altitude = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 4, 4);
                data.AprsUnit_Baro = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_4, 5, 4);
                data.AprsUnit_Temp = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 5, 5);
                data.AprsUnit_Rain = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_3, 6, 6);
                data.AprsUnit_Wind = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_4, 7, 6);

                data.SmartBeaconing_Select = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_2, 7, 6);

                // The three SmartBeaconing profiles are read by index 0 to 2. A shorter array
                // throws, and the catch below handles it.
                data.SmartBeaconing1_LowSpeed = (int)currSetInfo.AprsInfo.SmartBeaconing[0].LowSpeed;
                data.SmartBeaconing1_HighSpeed = (int)currSetInfo.AprsInfo.SmartBeaconing[0].HighSpeed;
                data.SmartBeaconing1_SlowRate = (int)currSetInfo.AprsInfo.SmartBeaconing[0].SlowRate;
                data.SmartBeaconing1_FastRate = (int)currSetInfo.AprsInfo.SmartBeaconing[0].FastRate;
                data.SmartBeaconing1_TurnAngle = (int)currSetInfo.AprsInfo.SmartBeaconing[0].TurnAngle;
                data.SmartBeaconing1_TurnSlope = (int)currSetInfo.AprsInfo.SmartBeaconing[0].TurnSlope;
                data.SmartBeaconing1_TurnTime = (int)currSetInfo.AprsInfo.SmartBeaconing[0].TurnTime;

                data.SmartBeaconing2_LowSpeed = (int)currSetInfo.AprsInfo.SmartBeaconing[1].LowSpeed;
                data.SmartBeaconing2_HighSpeed = (int)currSetInfo.AprsInfo.SmartBeaconing[1].HighSpeed;
                data.SmartBeaconing2_SlowRate = (int)currSetInfo.AprsInfo.SmartBeaconing[1].SlowRate;
                data.SmartBeaconing2_FastRate = (int)currSetInfo.AprsInfo.SmartBeaconing[1].FastRate;
                data.SmartBeaconing2_TurnAngle = (int)currSetInfo.AprsInfo.SmartBeaconing[1].TurnAngle;
                data.SmartBeaconing2_TurnSlope = (int)currSetInfo.AprsInfo.SmartBeaconing[1].TurnSlope;
                data.SmartBeaconing2_TurnTime = (int)currSetInfo.AprsInfo.SmartBeaconing[1].TurnTime;

                data.SmartBeaconing3_LowSpeed = (int)currSetInfo.AprsInfo.SmartBeaconing[2].LowSpeed;
                data.SmartBeaconing3_HighSpeed = (int)currSetInfo.AprsInfo.SmartBeaconing[2].HighSpeed;
                data.SmartBeaconing3_SlowRate = (int)currSetInfo.AprsInfo.SmartBeaconing[2].SlowRate;
                data.SmartBeaconing3_FastRate = (int)currSetInfo.AprsInfo.SmartBeaconing[2].FastRate;
                data.SmartBeaconing3_TurnAngle = (int)currSetInfo.AprsInfo.SmartBeaconing[2].TurnAngle;
                data.SmartBeaconing3_TurnSlope = (int)currSetInfo.AprsInfo.SmartBeaconing[2].TurnSlope;
                data.SmartBeaconing3_TurnTime = (int)currSetInfo.AprsInfo.SmartBeaconing[2].TurnTime;

            }catch (Exception ex) {
                // The message and stack trace are logged and the exception is not rethrown, so
                // GetDataByByteAry still receives a model.
                LogsUtil.Error($"H1NewReadUtil_GetAprsParams_Msg:{ex.Message}   StackTrace: {ex.StackTrace}");
            }
            return data;
        }
        /// <summary>
        /// 获取sequence26
        /// </summary>
        public static H1_AprsDigit GetAprsDigit(NewProgramData currSetInfo) {
            var data = new H1_AprsDigit();
            try {
                // This is true only when both bit 4 and bit 5 are clear.
                data.DigPttReportType = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_1, 5, 4)) == false;
                // The repeat delay is copied unchanged.
                data.DigRptDelay = (int)currSetInfo.AprsInfo.DigRptDelay;

                // The list is created before the loop. If DIG_APRS_CH is null, the foreach throws,
                // the catch logs it, and the list stays empty.
                data.AprsDigitObjList = new List<AprsDigitObj>();
                // One entry is added for each element of the array. No stored count limits this
                // loop.
                foreach (var item in currSetInfo.AprsInfo.DIG_APRS_CH) {
                    data.AprsDigitObjList.Add(new AprsDigitObj() {
                        ReportChannel = (int)item.Channel,
                        ReportSlot = (int)item.Slot,
                        APRSContactID = (int)item.ID_Code,
                        CallType = (int)item.Id_Type,
                    });
                }
            }
            catch (Exception ex) {
                LogsUtil.Error($"H1NewReadUtil_GetAprsDigit_Msg:{ex.Message}   StackTrace: {ex.StackTrace}");
            }
            return data;
        }
        /// <summary>
        /// 获取sequence27
        /// </summary>
        public static H1_AprsSimulate GetAprsSimulat(NewProgramData currSetInfo) {
            var data = new H1_AprsSimulate();
            try {
                // This is true only when both bit 2 and bit 3 are clear.
                data.AnaPttReportType = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_1, 3, 2)) == false;

                // The callsign goes through AprsPathCodeToString, the same converter used for
                // every digipeater path below. The SSID is cast to int.
                data.AprsCommon_CallsignCode = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.CallSign.Sign);
                data.AprsCommon_CallsignSsId = (int)currSetInfo.AprsInfo.CallSign.Ssid;

                // The symbol and the comment type are cast to int. Both texts pass through
                // AprsUtil.DataToString.
                data.MySymbol = (int)currSetInfo.AprsInfo.FixSymbol;
                data.AprsCommon_PositionComment = (int)currSetInfo.AprsInfo.PosCommentType;
                data.BeaconStatusText = AprsUtil.DataToString(currSetInfo.AprsInfo.BeaconStatusText);
                data.CommentText = AprsUtil.DataToString(currSetInfo.AprsInfo.BeaconCommentText);

                // SysFlag_5 holds eight filter flags, from MicE at bit 0 to Message at bit 7. The
                // ninth flag, Other, is bit 0 of SysFlag_6.
                data.AprsFilter_MicE = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 0, 0));
                data.AprsFilter_Position = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 1, 1));
                data.AprsFilter_Weather = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 2, 2));
                data.AprsFilter_Object = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 3, 3));
                data.AprsFilter_Item = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 4, 4));
                data.AprsFilter_Status = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 5, 5));
                data.AprsFilter_NMEA = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 6, 6));
                data.AprsFilter_Message = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_5, 7, 7));
                data.AprsFilter_Other = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_6, 0, 0));

                // The upper nibble of SysFlag_6 gives a value from 0 to 15.
                data.DigitalPath = (int)DataConvertUtil.GetBits(currSetInfo.AprsInfo.SysFlag_6, 7, 4);

                // P1 to P4 hold two hops each, and F1 and F2 hold eight each. The indexes are
                // fixed, so a shorter array throws into the catch and leaves all later fields at
                // their defaults.
                data.DigitalPathCode_P1_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P1[0].Sign);
                data.DigitalPathCode_P1_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P1[1].Sign);

                data.DigitalPathCode_P2_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P2[0].Sign);
                data.DigitalPathCode_P2_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P2[1].Sign);

                data.DigitalPathCode_P3_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P3[0].Sign);
                data.DigitalPathCode_P3_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P3[1].Sign);

                data.DigitalPathCode_P4_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P4[0].Sign);
                data.DigitalPathCode_P4_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_P4[1].Sign);

                data.DigitalPathCode_F1_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[0].Sign);
                data.DigitalPathCode_F1_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[1].Sign);
                data.DigitalPathCode_F1_3 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[2].Sign);
                data.DigitalPathCode_F1_4 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[3].Sign);
                data.DigitalPathCode_F1_5 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[4].Sign);
                data.DigitalPathCode_F1_6 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[5].Sign);
                data.DigitalPathCode_F1_7 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[6].Sign);
                data.DigitalPathCode_F1_8 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F1[7].Sign);

                data.DigitalPathCode_F2_1 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[0].Sign);
                data.DigitalPathCode_F2_2 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[1].Sign);
                data.DigitalPathCode_F2_3 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[2].Sign);
                data.DigitalPathCode_F2_4 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[3].Sign);
                data.DigitalPathCode_F2_5 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[4].Sign);
                data.DigitalPathCode_F2_6 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[5].Sign);
                data.DigitalPathCode_F2_7 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[6].Sign);
                data.DigitalPathCode_F2_8 = AprsUtil.AprsPathCodeToString(currSetInfo.AprsInfo.DIGI_PATH_F2[7].Sign);

                // The SSIDs use the same fixed indexes as the path codes above and are cast to
                // int.
                data.DigitalPathSsId_P1_1 = (int)currSetInfo.AprsInfo.DIGI_PATH_P1[0].Ssid;
                data.DigitalPathSsId_P1_2 = (int)currSetInfo.AprsInfo.DIGI_PATH_P1[1].Ssid;
                data.DigitalPathSsId_P2_1 = (int)currSetInfo.AprsInfo.DIGI_PATH_P2[0].Ssid;
                data.DigitalPathSsId_P2_2 = (int)currSetInfo.AprsInfo.DIGI_PATH_P2[1].Ssid;
                data.DigitalPathSsId_P3_1 = (int)currSetInfo.AprsInfo.DIGI_PATH_P3[0].Ssid;
                data.DigitalPathSsId_P3_2 = (int)currSetInfo.AprsInfo.DIGI_PATH_P3[1].Ssid;
                data.DigitalPathSsId_P4_1 = (int)currSetInfo.AprsInfo.DIGI_PATH_P4[0].Ssid;
                data.DigitalPathSsId_P4_2 = (int)currSetInfo.AprsInfo.DIGI_PATH_P4[1].Ssid;

                data.DigitalPathSsId_F1_1 = (int)currSetInfo.AprsInfo.DIGI_PATH_F1[0].Ssid;
                data.DigitalPathSsId_F1_2 = (int)currSetInfo.AprsInfo.DIGI_PATH_F1[1].Ssid;
                data.DigitalPathSsId_F1_3 = (int)currSetInfo.AprsInfo.DIGI_PATH_F1[2].Ssid;
                data.DigitalPathSsId_F1_4 = (int)currSetInfo.AprsInfo.DIGI_PATH_F1[3].Ssid;
                data.DigitalPathSsId_F1_5 = (int)currSetInfo.AprsInfo.DIGI_PATH_F1[4].Ssid;
                data.DigitalPathSsId_F1_6 = (int)currSetInfo.AprsInfo.DIGI_PATH_F1[5].Ssid;
                data.DigitalPathSsId_F1_7 = (int)currSetInfo.AprsInfo.DIGI_PATH_F1[6].Ssid;
                data.DigitalPathSsId_F1_8 = (int)currSetInfo.AprsInfo.DIGI_PATH_F1[7].Ssid;

                data.DigitalPathSsId_F2_1 = (int)currSetInfo.AprsInfo.DIGI_PATH_F2[0].Ssid;
                data.DigitalPathSsId_F2_2 = (int)currSetInfo.AprsInfo.DIGI_PATH_F2[1].Ssid;
                data.DigitalPathSsId_F2_3 = (int)currSetInfo.AprsInfo.DIGI_PATH_F2[2].Ssid;
                data.DigitalPathSsId_F2_4 = (int)currSetInfo.AprsInfo.DIGI_PATH_F2[3].Ssid;
                data.DigitalPathSsId_F2_5 = (int)currSetInfo.AprsInfo.DIGI_PATH_F2[4].Ssid;
                data.DigitalPathSsId_F2_6 = (int)currSetInfo.AprsInfo.DIGI_PATH_F2[5].Ssid;
                data.DigitalPathSsId_F2_7 = (int)currSetInfo.AprsInfo.DIGI_PATH_F2[6].Ssid;
                data.DigitalPathSsId_F2_8 = (int)currSetInfo.AprsInfo.DIGI_PATH_F2[7].Ssid;

                data.AnaChannelList = new List<AnaChannelItem>();
                // Every element of DIG_APRS_Fre becomes one entry, in array order.
                for (int ii = 0; ii < currSetInfo.AprsInfo.DIG_APRS_Fre.Length; ii++) {
                    var item = currSetInfo.AprsInfo.DIG_APRS_Fre[ii];
                    var model = new AnaChannelItem();
                    // ChannelFre is read as a 4-byte unsigned value in machine byte order. For
                    // example, 14480000 gives 144.80000.
                    var val = BitConverter.ToUInt32(item.ChannelFre);
                    model.ChannelFreq = val / 100000M;
                    // The pattern ##0.00000 shows five decimals and at least one integer digit.
                    model.ChannelFreqStr = $"{model.ChannelFreq:##0.00000}";
                    // Band is cast to int and copied unchanged.
                    model.Band = (int)item.Band;
                    data.AnaChannelList.Add(model);
                }
            }
            catch (Exception ex) {
                LogsUtil.Error($"H1NewReadUtil_GetAprsSimulat_Msg:{ex.Message}   StackTrace: {ex.StackTrace}");
            }
            return data;
        }
        /// <summary>
        /// 其他参数
        /// </summary>
        /// <param name="currSetInfo"></param>
        public static H1_CommSetOther GetCommSetOther(NewProgramData currSetInfo)
        {
            var model = new H1_CommSetOther();
            try
            {
                // Bits 0 and 1 of RADIO7 and of RADIO8 hold auto-relay for A and B, each from 0 to
                // 3. The UHF and VHF values are copied as stored.
                model.AutoRelay_A = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO7, 1, 0);
                model.AutoRelay_B = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO8, 1, 0);
                model.AutoRelay_UHF = currSetInfo.CommSetOther.AutoRptUHF;
                model.AutoRelay_VHF = currSetInfo.CommSetOther.AutoRptVHF;

                // Timed relay detection is bit 6 of RADIO7. The interval and reconnection count
                // that follow are copied unchanged.
                model.TimedRelayDetection = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO7, 6, 6));
                
                model.DetectionTime = currSetInfo.CommSetOther.RptCheck_Interval;
                model.RelayReconnectionTimes = currSetInfo.CommSetOther.RptCheck_Reconnections;
                // RADIO9 holds the out-of-range tone in bits 0 and 1, auto roaming in bit 2 and
                // the start condition in bit 3. Bits 6 and 7 of the same byte are the main and sub
                // channel flags read in GetSetRadio.
                model.RelayOutRangeTone = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO9, 1,0);
                model.HeavyEdgeCount = currSetInfo.CommSetOther.RptOutOfRang_Reminder;
                model.AutoRoaming = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO9, 2, 2));
                model.StartConditions = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO9, 3, 3);
                // The roaming interval, the wait time and the zone list are copied as stored.
                model.RoamingTiming = currSetInfo.CommSetOther.AutoRoaming_Interval;
                model.EffectiveWaitTime = currSetInfo.CommSetOther.RoamingEffectWaitTime;
                model.RoamingArea = currSetInfo.CommSetOther.Roaming_ZoneList;

                // Raw values are divided by 100000 as decimals, so no binary rounding appears in
                // the five-decimal text.
                model.MinVal_VHF = currSetInfo.CommSetOther.RptVHF_MinFrequency / 100000M;
                model.MaxVal_VHF = currSetInfo.CommSetOther.RptVHF_MaxFrequency / 100000M; 
                model.MinVal_UHF = currSetInfo.CommSetOther.RptUHF_MinFrequency / 100000M;
                model.MaxVal_UHF = currSetInfo.CommSetOther.RptUHF_MaxFrequency / 100000M;

                // The pattern #00.00000 keeps at least two integer digits. For example, 14400000
                // gives 144.00000 and 100000 gives 01.00000.
                model.MinVal_VHFStr = $"{model.MinVal_VHF:#00.00000}";
                model.MaxVal_VHFStr = $"{model.MaxVal_VHF:#00.00000}";
                model.MinVal_UHFStr = $"{model.MinVal_UHF:#00.00000}";
                model.MaxVal_UHFStr = $"{model.MaxVal_UHF:#00.00000}";

                // Bits 0 and 1 of RADIO10 give the scanning mode as 0 to 3.
                model.ScanningMode = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO10, 1, 0);

                // The scan limits use the same division by 100000 and the same text pattern as the
                // relay limits above.
                model.S_Frequency_VHF = currSetInfo.CommSetOther.ScanVHF_MinFrequency / 100000M;
                model.E_Frequency_VHF = currSetInfo.CommSetOther.ScanVHF_MaxFrequency / 100000M;
                
                model.S_Frequency_UHF = currSetInfo.CommSetOther.ScanUHF_MinFrequency / 100000M;
                model.E_Frequency_UHF = currSetInfo.CommSetOther.ScanUHF_MaxFrequency / 100000M;
                
                model.S_Frequency_VHFStr = $"{model.S_Frequency_VHF:#00.00000}";
                model.E_Frequency_VHFStr = $"{model.E_Frequency_VHF:#00.00000}";
                model.S_Frequency_UHFStr = $"{model.S_Frequency_UHF:#00.00000}";
                model.E_Frequency_UHFStr = $"{model.E_Frequency_UHF:#00.00000}";

                // The two scan bands A and B follow the same scaling and formatting.
                model.ScanFreqBandA_Begin = currSetInfo.CommSetOther.ScanFreqBandA_Begin / 100000M; ;
                model.ScanFreqBandA_End = currSetInfo.CommSetOther.ScanFreqBandA_End / 100000M; 
                model.ScanFreqBandB_Begin = currSetInfo.CommSetOther.ScanFreqBandB_Begin / 100000M; 
                model.ScanFreqBandB_End = currSetInfo.CommSetOther.ScanFreqBandB_End / 100000M; 

                model.ScanFreqBandA_BeginStr = $"{model.ScanFreqBandA_Begin:#00.00000}";
                model.ScanFreqBandA_EndStr = $"{model.ScanFreqBandA_End:#00.00000}";
                model.ScanFreqBandB_BeginStr = $"{model.ScanFreqBandB_Begin:#00.00000}";
                model.ScanFreqBandB_EndStr = $"{model.ScanFreqBandB_End:#00.00000}";


                // The call tone, hold time, priority zones and mute timing are copied unchanged.
                model.CallRromptTone = currSetInfo.CommSetOther.Call_Tone;
                model.HoldingTime = currSetInfo.CommSetOther.AnalogCallHoldTime;
                model.PriorityArea_A = currSetInfo.CommSetOther.Priority_ZoneA;
                model.PriorityArea_B = currSetInfo.CommSetOther.Priority_ZoneB;
                model.TimedSilence = currSetInfo.CommSetOther.MuteTiming;

                // old 
                model.Radio1 = currSetInfo.RadioInfo.RADIO1;
                // The raw flag bytes are kept whole as well as decoded into the fields above.
                // RADIO1 to RADIO6 and RADIO12 come from RadioInfo.
                model.Radio2 = currSetInfo.RadioInfo.RADIO2;
                model.Radio3 = currSetInfo.RadioInfo.RADIO3;
                model.Radio4 = currSetInfo.RadioInfo.RADIO4;
                model.Radio5 = currSetInfo.RadioInfo.RADIO5;
                model.Radio6 = currSetInfo.RadioInfo.RADIO6;
                model.Radio12 = currSetInfo.RadioInfo.RADIO12;

                // RADIO7 to RADIO11, RADIO13 and RADIO14 come from CommSetOther, the same bytes
                // the decoders above read.
                model.Radio7 = currSetInfo.CommSetOther.RADIO7;
                model.Radio8 = currSetInfo.CommSetOther.RADIO8;
                model.Radio9 = currSetInfo.CommSetOther.RADIO9;
                model.Radio10 = currSetInfo.CommSetOther.RADIO10;
                model.Radio11 = currSetInfo.CommSetOther.RADIO11;
                model.Radio13 = currSetInfo.CommSetOther.RADIO13;
                model.Radio14 = currSetInfo.CommSetOther.RADIO14;
            }
            catch (Exception ex)
            {
                LogsUtil.Error($"H1NewReadUtil_GetCommSetOther_Msg:{ex.Message}   StackTrace: {ex.StackTrace}");
            }
            return model;
        }

        #region 升级新增

        /// <summary>
        /// 获取sequence34
        /// </summary>
        public static H1_PowerOption GetPowerOption(NewProgramData currSetInfo)
        {
            //sequence34
            var H1_PowerOption = new H1_PowerOption();
            // Bits 0 and 1 of RADIO4 give the boot screen as 0 to 3. The same byte also holds the
            // BIT2 password switch, the background in bits 4 to 6 and the time display in bit 7.
            H1_PowerOption.BootInterface = (int)(DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO4, 1, 0));
            // Each text field is limited to 15 bytes and decoded as GB2312, in the same way as the
            // radio alias in GetSetRadio.
            H1_PowerOption.BootCharacter = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(currSetInfo.CommSetOther.PowerOnDispChar1, 15));
            H1_PowerOption.BootCharacter2 = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(currSetInfo.CommSetOther.PowerOnDispChar2, 15));
            H1_PowerOption.IsUseBootPwd = (currSetInfo.RadioInfo.RADIO4 & H1NewDataModel.BIT2) != 0;
            H1_PowerOption.BootPwd = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(currSetInfo.CommSetOther.PowerOnPassWord, 15));
            // The write and read protection flags come from OPTION2 through BIT6 and BIT5. Their
            // passwords use the same 15-byte GB2312 decoding.
            H1_PowerOption.F_Writing = (currSetInfo.RadioType.OPTION2 & H1NewDataModel.BIT6) != 0;
            H1_PowerOption.F_Writing_Pwd = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(currSetInfo.CommSetOther.WritePassWord, 15));
            H1_PowerOption.F_Reading = (currSetInfo.RadioType.OPTION2 & H1NewDataModel.BIT5) != 0;
            H1_PowerOption.F_Reading_Pwd = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(currSetInfo.CommSetOther.ReadPassWord, 15));
            // The boot zones for A and B are copied as stored. The intercom silent flag is bit 5
            // of RADIO12.
            H1_PowerOption.BootArea_A = currSetInfo.CommSetOther.MemorZoneA_NUM;
            H1_PowerOption.BootArea_B = currSetInfo.CommSetOther.MemorZoneB_NUM;
            H1_PowerOption.IntercomSilent = (int)(DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO12, 5, 5));
            H1_PowerOption.StandbyTextColor = (int)(currSetInfo.RadioInfo.StandbyCharColor);

            // Bits 4 to 6 of RADIO4 give the background as 0 to 7.
            H1_PowerOption.StandbyBgImg = (int)(DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO4, 6, 4));

            // The four name colours are cast to int without change.
            H1_PowerOption.ChannelNameColor_A = (int)currSetInfo.RadioInfo.ChanelANameColor;
            H1_PowerOption.AreaNameColor_A = (int)currSetInfo.RadioInfo.ZoneANameColor;
            H1_PowerOption.ChannelNameColor_B = (int)currSetInfo.RadioInfo.ChanelBNameColor;
            H1_PowerOption.AreaNameColor_B = (int)currSetInfo.RadioInfo.ZoneBNameColor;
            H1_PowerOption.TimeDisplay = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO4, 7, 7));
            H1_PowerOption.Language = currSetInfo.CommSetOther.Language;
            // Bits 4 and 5 of RADIO2 give the battery display as 0 to 3. The language is copied as
            // stored.
            H1_PowerOption.BatteryDisplay = (int)((currSetInfo.RadioInfo.RADIO2 & 0x30) >> 4);

            return H1_PowerOption;
        }
        /// <summary>
        /// 获取radioID列表
        /// </summary>
        public static List<H1_RadioID> GetRadioIdList(NewProgramData currSetInfo)
        {
            var list = new List<H1_RadioID>();
            try
            {
                // The loop is skipped when the count is zero or less. Errors during reading are
                // logged, and the entries already added are returned.
                if (currSetInfo.GroupNumberInfo.RadioIDList_SUM > 0)
                {
                    for (int i = 0; i < currSetInfo.GroupNumberInfo.RadioIDList_SUM; i++)
                    {
                        if (i > currSetInfo.RadioID.Length)
                        {
                            break;
                        }
                        var item = currSetInfo.RadioID[i];
                        list.Add(new H1_RadioID
                        {
                            DataSheetIndex = i,
                            Id = (int)item.RadioID_Code,
                            Alias = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.RadioIDAlias, 15)),
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error("H1NewReadUtil_GetRadioIdList_Error：" + ex.ToString());
            }
            return list;
        }
        /// <summary>
        /// 获取区域列表
        /// </summary>
        public static List<H1_Zone> GetZoneList(NewProgramData currSetInfo)
        {
            var list = new List<H1_Zone>();
            if (currSetInfo.GroupNumberInfo.Zone_SUM > 0)
            {
                for (int i = 0; i < currSetInfo.GroupNumberInfo.Zone_SUM; i++)
                {
                    if (i >= currSetInfo.Zone.Length)
                    {
                        break;
                    }
                    var item = currSetInfo.Zone[i];
                    // The alias is first limited to 15 bytes, and only its first 10 bytes are
                    // decoded. A null from either step gives an empty string. ZoneChanel is
                    // converted whole rather than cut to ZoneCh_Sum, and an empty array gives an
                    // empty list.
                    list.Add(new H1_Zone
                    {
                        ZoneSheetIndex = i,
                        ZoneAlias = H1CpsUtil.Get_ValidAliasStr(item.ZoneAlias, 15) is byte[] zoneAlias ? CommUtil.GetStringByGB2312En(zoneAlias.Take(10).ToArray()) ?? "" : "",
                        ZoneSN = (int)item.ZoneSN,
                        ZoneBandAChannel = (int)item.ZoneBandAChanel,
                        ZoneBandBChannel = (int)item.ZoneBandBChanel,
                        ZoneCh_Sum = (int)item.ZoneCh_Sum,
                        ZoneChannel = item.ZoneChanel.Any() ? item.ZoneChanel.Select(l => (int)l).ToList() : new List<int>(),
                    });
                }
            }
            return list;
        }
        /// <summary>
        /// 获取信道列表
        /// </summary>
        public static List<H1_Channel> GetChannelList(NewProgramData currSetInfo)
        {
            var list = new List<H1_Channel>();
            // The VFO A entry is built from BandVFO_A_ChInfo with the A zone id. Its transmit
            // frequency is then overwritten from shiftFreqBandA.
            var vfoModelA = ChannelUtil.GetNewChannelItem((int)ZoneEnum.A, currSetInfo.BandVFO_A_ChInfo, currSetInfo);
            // The top two bits give the shift type: 1 adds the offset and 2 subtracts it. Any
            // other value sets transmit equal to receive. The low 30 bits hold the offset. For
            // example, 0x40000000 | 600000 adds 6.00000.
            var shiftFreqBandTypeA = currSetInfo.CommSetOther.shiftFreqBandA >> 30;
            if (shiftFreqBandTypeA == 1)
            {
                vfoModelA.TxFrequency = vfoModelA.RxFrequency + (((currSetInfo.CommSetOther.shiftFreqBandA & 0b111111_11111111_11111111_11111111) / 100000D));
            }
            else if (shiftFreqBandTypeA == 2)
            {
                vfoModelA.TxFrequency = vfoModelA.RxFrequency - (((currSetInfo.CommSetOther.shiftFreqBandA & 0b111111_11111111_11111111_11111111) / 100000D));
            }
            else
            {
                vfoModelA.TxFrequency = vfoModelA.RxFrequency;
            }
            // "N5" uses the current culture's group and decimal separators.
            vfoModelA.TxFrequencyStr = vfoModelA.TxFrequency?.ToString("N5") ?? "";
            vfoModelA.ShowChNum = "VFOA";
            list.Add(vfoModelA);
            // VFO B repeats the same steps with BandVFO_B_ChInfo and shiftFreqBandB.
            var vfoModelB = ChannelUtil.GetNewChannelItem((int)ZoneEnum.B, currSetInfo.BandVFO_B_ChInfo, currSetInfo);
            var shiftFreqBandTypeB = currSetInfo.CommSetOther.shiftFreqBandB >> 30;
            if (shiftFreqBandTypeB == 1)
            {
                vfoModelB.TxFrequency = vfoModelB.RxFrequency + (((currSetInfo.CommSetOther.shiftFreqBandB & 0b111111_11111111_11111111_11111111) / 100000D));
            }
            else if (shiftFreqBandTypeB == 2)
            {
                vfoModelB.TxFrequency = vfoModelB.RxFrequency - (((currSetInfo.CommSetOther.shiftFreqBandB & 0b111111_11111111_11111111_11111111) / 100000D));
            }
            else
            {
                vfoModelB.TxFrequency = vfoModelB.RxFrequency;
            }
            vfoModelB.TxFrequencyStr = vfoModelB.TxFrequency?.ToString("N5") ?? "";
            vfoModelB.ShowChNum = "VFOB";
            list.Add(vfoModelB);
            // The first two list entries are the VFOs, so stored channels take ids starting from b
            // + 2.
            var arrList = H1CpsUtil.GetChannelNumList(currSetInfo.ChanelList);
            // arrList has one entry per listed channel. The fallback also indexes ChanelInfo by b,
            // so ChanelInfo needs at least arrList.Count entries.
            for (int b = 0; b < arrList.Count; b++)
            {
                // Entry b is the fallback. It is replaced by the mapped index when that index lies
                // inside ChanelInfo.
                StChanel currChannel = currSetInfo.ChanelInfo[b];
                int currIndex = arrList[b];
                if (currIndex < currSetInfo.ChanelInfo.Length)
                {
                    currChannel = currSetInfo.ChanelInfo[currIndex];
                }
                // The display position b + 2 and the mapped index are both passed on, so each
                // entry keeps both its place in the list and its stored slot.
                list.Add(ChannelUtil.GetNewChannelItem(b + 2, currChannel, currSetInfo, arrList[b]));
            }
            // The result always starts with the two VFO entries, so an empty channel table still
            // gives a list of two.
            return list;
        }
        /// <summary>
        /// 获取dmr配置
        /// </summary>
        public static H1_DMRSetting GetDMRSetting(NewProgramData currSetInfo)
        {
            // Only the two low bits are checked. A value of 3 is cleared to 0 (mask 252), and this
            // changes the caller's data.
            if ((currSetInfo.CommSetOther.DigMoniFlag & 3) > 2)
            {
                // For example, 0x07 & 252 gives 0x04. Bits 2 to 7 are kept and both low bits are
                // cleared.
                currSetInfo.CommSetOther.DigMoniFlag = Convert.ToByte(currSetInfo.CommSetOther.DigMoniFlag & 252);
            }
            // The eight check boxes map to SystemFlag in reverse order, with CheckBox1 on BIT7
            // down to CheckBox8 on BIT0.
            return new H1_DMRSetting()
            {
                NumericUpDown5 = currSetInfo.BasicDMR.WakeupRetries,
                CheckBox1 = (currSetInfo.BasicDMR.SystemFlag & H1NewDataModel.BIT7) != 0,
                CheckBox2 = (currSetInfo.BasicDMR.SystemFlag & H1NewDataModel.BIT6) != 0,
                CheckBox3 = (currSetInfo.BasicDMR.SystemFlag & H1NewDataModel.BIT5) != 0,
                CheckBox4 = (currSetInfo.BasicDMR.SystemFlag & H1NewDataModel.BIT4) != 0,
                CheckBox5 = (currSetInfo.BasicDMR.SystemFlag & H1NewDataModel.BIT3) != 0,
                CheckBox6 = (currSetInfo.BasicDMR.SystemFlag & H1NewDataModel.BIT2) != 0,
                CheckBox7 = (currSetInfo.BasicDMR.SystemFlag & H1NewDataModel.BIT1) != 0,
                CheckBox8 = (currSetInfo.BasicDMR.SystemFlag & H1NewDataModel.BIT0) != 0,
            };
        }

        /// <summary>
        /// 获取加密列表
        /// </summary>
        public static List<H1_EncryptInfo> GetEncryptInfoList(NewProgramData currSetInfo)
        {
            var list = new List<H1_EncryptInfo>();
            for (int i = 0; i < currSetInfo.GroupNumberInfo.Encrypt_SUM; i++)
            {
                if (i >= currSetInfo.Encrypt.Length)
                {
                    break;
                }
                // Take stops at the end of the array, so a Length larger than the key array shows
                // only the bytes the array holds.
                StEncrypt item = currSetInfo.Encrypt[i];
                // Only the first Length bytes of the key are shown, as hex digits with the spaces
                // removed.
                var info = DataConvertUtil.ByteToHexStr(item.EncryptData.Take((int)item.Length).ToArray()).Replace(" ", "");
                // The alias is built from the position, so index 0 gives "Encrpt 1", and EncryptID
                // is the index itself. Any type other than 0xF0 is shown as 0xFF.
                list.Add(new H1_EncryptInfo()
                {
                    EncryptInfoDataSheetIndex = i,
                    EncryptAlias = $"Encrpt {i + 1}",
                    EncryptID = i,
                    EncryptPassword = info,
                    EncryptPasswordStr = info,
                    EncryptType = item.EncryptType == 0xF0 ? 0xF0 : 0xff
                });
            }
            return list;
        }
        /// <summary>
        /// 获取接收群列表
        /// </summary>
        public static List<H1_RxGroups> GetRxGroupsList(NewProgramData currSetInfo)
        {
            var list = new List<H1_RxGroups>();
            for (int i = 0; i < currSetInfo.GroupNumberInfo.RxGroupsCall_SUM; i++)
            {
                if (i >= currSetInfo.RxGroupList.Length)
                {
                    break;
                }
                var item = currSetInfo.RxGroupList[i];
                // RXPeopleList converts every element of ContactList, not only the first
                // RxGroupCall_Num, and the count is stored separately.
                list.Add(new H1_RxGroups
                {
                    RxGroupsSheetIndex = i,
                    Alias = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.RxGroupListAlias, 15)),
                    RXPeopleCount = (int)item.RxGroupCall_Num,
                    RXPeopleList = item.ContactList.Select(l => (int)l).ToList()
                });
            }
            return list;
        }
        /// <summary>
        /// 获取通话别名
        /// </summary>
        public static H1_TalkAlias GetTalkAlias(NewProgramData currSetInfo)
        {
            // Bit 5 of RADIO5 is the talk alias switch and bits 0 and 1 give the alias format. The
            // receive alias mode comes from bits 4 and 5 of RADIO8.
            return new H1_TalkAlias()
            {
                TalkAlias = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO5, 5, 5)),
                RxAlias = (int)DataConvertUtil.GetBits(currSetInfo.CommSetOther.RADIO8, 5, 4),
                AliasFomat = (int)DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO5, 1, 0)
            };
        }
        /// <summary>
        /// 获取录音
        /// </summary>
        public static H1_Recode GetRecode(NewProgramData currSetInfo)
        {
            var model = new H1_Recode();
            try {
                // Recording is bit 3 of RADIO5.
                model.RecodeFunc = Convert.ToBoolean(DataConvertUtil.GetBits(currSetInfo.RadioInfo.RADIO5, 3, 3));
                // The stored unit is 2/100. For example, 50 gives 1.00.
                model.RecodeDelay = (currSetInfo.RadioInfo.RecodeDelayTime * 2M) / 100;
            } catch (Exception ex) {
                LogsUtil.Error($"H1NewReadUtil_GetRecode_Msg:{ex.Message}   StackTrace: {ex.StackTrace}");
            }
            return model;
        }

        /// <summary>
        /// 获取收音机
        /// </summary>
        public static H1_Radio GetFM(NewProgramData currSetInfo)
        {
            // VfoFrequency divided by 100000 gives the display value, so 8800000 gives 88.00000. A
            // memory channel above 99 is shown as 0.
            var model = new H1_Radio()
            {
                VFOChannel = currSetInfo.RadioReceive.VfoFrequency / 100000D,
                VFOChannelStr = $"{(currSetInfo.RadioReceive.VfoFrequency / 100000D):##0.00000}",
                RadioChannel = (int)currSetInfo.RadioReceive.RadioVFO_MR,
                RadioMemoryChannel = currSetInfo.RadioReceive.RadioChanel <= 99 ? currSetInfo.RadioReceive.RadioChanel : 0,
                Radiomonitor = Convert.ToBoolean(currSetInfo.RadioReceive.RadioMoni)
            };
            model.FMFreqList = new List<H1_FMFreq>();
            // The loop runs over every slot of FmChFrequency. The bitmap must have one byte for
            // each eight slots, or ChannelListStatus_Read throws, and no catch surrounds it here.
            for (int i = 0; i < currSetInfo.FmChFrequency.Length; i++)
            {
                // This is an inverted bitmap: a cleared bit means the FM channel exists and is
                // shown.
                if (ChannelListStatus_Read(i, currSetInfo.GroupNumberInfo.FmChanelList))
                {
                    var item = new H1_FMFreq();
                    item.ChAvild = true;
                    // ScanAdd uses the same inverted reading, so a cleared bit gives 1.
                    item.ScanAdd = ChannelListStatus_Read(i, currSetInfo.GroupNumberInfo.FmChanelScanAdd) ? 1 : 0;
                    var f = currSetInfo.FmChFrequency[i];
                    // Only values from 7600000 to 10800000 (76.0 to 108.0) are kept. Other values
                    // become null, which the format turns into an empty string.
                    item.Frequency = f >= 7600000 && f <= 10800000 ? (f / 100000D) : null;
                    item.FrequencyStr = $"{item.Frequency:##0.00000}";
                    model.FMFreqList.Add(item);
                }
            }
            return model;
        }
        /// <summary>
        /// 获取DTMF系统列表
        /// </summary>
        public static List<H1_DTMFSystem> GetDTMFSystem(NewProgramData currSetInfo)
        {
            var list = new List<H1_DTMFSystem>();
            for (int i = 0; i < currSetInfo.GroupNumberInfo.DtmfSys_SUM; i++)
            {
                if (i >= currSetInfo.DtmfSystem.Length)
                {
                    break;
                }
                StDtmfSystem item = currSetInfo.DtmfSystem[i];
                // Timing values are scaled for display: DigitSpeed / 5 - 1, FirstDigitDelayTime /
                // 10 and FirstDigitTime / 10 - 1. For example, a speed of 50 shows as 9 and a
                // first-digit time of 100 shows as 9. Bit 7 of SystemFlag is the sidetone and bit
                // 6 is the signalling. Each of the four dial codes is copied into a new
                // H1_DTMFDialCode and also turned into text through GetDTMF_Text with its own
                // Length.
                list.Add(new H1_DTMFSystem()
                {
                    DataSheetIndex = i,
                    Alias = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.SystemAlias, 15)),
                    DigitSpeed = item.DigitSpeed / 5 - 1,
                    FirstDigitDelayTime = item.FirstDigitDelayTime / 10,
                    FirstDigitTime = item.FirstDigitTime / 10 - 1,
                    ToneE_F_Time = (int)item.ToneE_F_Time,
                    DCodeAssignment = (int)item.DCodeAssignment,
                    IsSidetone = Convert.ToBoolean(DataConvertUtil.GetBits(item.SystemFlag, 7, 7)),

                    PttIdBOT = new H1_DTMFDialCode()
                    {
                        Code = item.PttId_BOT.Code,
                        Length = item.PttId_BOT.Length,
                        Reversed = item.PttId_BOT.Reversed,
                    },
                    PttIdBOTStr = DTMFUtil.GetDTMF_Text(item.PttId_BOT.Code, item.PttId_BOT.Length),
                    PttIdEOT = new H1_DTMFDialCode()
                    {
                        Code = item.PttId_EOT.Code,
                        Length = item.PttId_EOT.Length,
                        Reversed = item.PttId_EOT.Reversed,
                    },
                    PttIdEOTStr = DTMFUtil.GetDTMF_Text(item.PttId_EOT.Code, item.PttId_EOT.Length),
                    GroupCode = (int)item.GroupCode,
                    MiddleCode = (int)item.MiddleCode,
                    DTMFsignalling = (int)DataConvertUtil.GetBits(item.SystemFlag, 6, 6),
                    TranspondTime = (int)item.TranspondTime,
                    StunCode = new H1_DTMFDialCode()
                    {
                        Code = item.STUN_CODE.Code,
                        Length = item.STUN_CODE.Length,
                        Reversed = item.STUN_CODE.Reversed,
                    },
                    StunCodeStr = DTMFUtil.GetDTMF_Text(item.STUN_CODE.Code, item.STUN_CODE.Length),
                    DeadCode = new H1_DTMFDialCode()
                    {
                        Code = item.DEAD_CODE.Code,
                        Length = item.DEAD_CODE.Length,
                        Reversed = item.DEAD_CODE.Reversed,
                    },
                    DeadCodeStr = DTMFUtil.GetDTMF_Text(item.DEAD_CODE.Code, item.DEAD_CODE.Length),
                });
            }
            return list;
        }
        /// <summary>
        /// 获取DTMF联系人列表
        /// </summary>
        public static List<H1_DTMFContact> GetDTMFContactList(NewProgramData currSetInfo)
        {
            var list = new List<H1_DTMFContact>();
            for (int i = 0; i < currSetInfo.GroupNumberInfo.DtmfContact_SUM; i++)
            {
                if (i >= currSetInfo.DtmfContact.Length)
                {
                    break;
                }
                StDtmfContact item = currSetInfo.DtmfContact[i];
                // The contact code text uses GetDTMF_Text with the stored Length, as the system
                // codes do. DtmfSystem is cast to int.
                list.Add(new H1_DTMFContact
                {
                    DTMFContactDataSheetIndex = i,
                    DTMFContactAlias = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.CallAlias, 15)),
                    DTMFContactCode = DTMFUtil.GetDTMF_Text(item.Code, item.Length),
                    DtmfSystem = (int)item.DtmfSystem
                });
            }
            return list;
        }
        /// <summary>
        /// GetScanList
        /// </summary>
        public static List<H1_Scan> GetScanList(NewProgramData currSetInfo)
        {
            var list = new List<H1_Scan>();
            try
            {
                for (int i = 0; i < currSetInfo.GroupNumberInfo.ScanList_SUM; i++)
                {
                    if (i >= currSetInfo.ScanList.Length)
                    {
                        break;
                    }
                    var item = currSetInfo.ScanList[i];

                    // The member list is converted whole and the count is stored apart. Look-back
                    // times are shown 5 less than stored, and dropout and dwell times 1 less. For
                    // example, a stored look-back time of 10 shows as 5.
                    list.Add(new H1_Scan()
                    {
                        ScanListAlias = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.ScanListAlias, 15)),
                        ScanChannelList = item.ScanMember.Select(l => (int)l).ToList(),
                        ScanChannelCount = (int)item.ScanListCh_Num,
                        ScanSheetIndex = i,
                        PriorityCHMode = (int)item.ScanMode,
                        PriorityOne = (int)item.PriorityChannel1,
                        PriorityTwo = (int)item.PriorityChannel2,
                        LookBackTimeA = item.LookBackTimeA - 5,
                        LookBackTimeB = item.LookBackTimeB - 5,
                        DropoutDelayTime = item.DropoutDelayTime - 1,//CPS0.1为单位
                        TXDwellTime = item.DwellTime - 1,
                        BackPriority = (int)item.RevertChanel,
                    });
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error($"H1ReadUtil_GetScanList:{ex.Message}");
            }
            return list;
        }

        /// <summary>
        /// GetLoneWork
        /// </summary>
        public static H1_SingleWorker GetLoneWork(NewProgramData currSetInfo)
        {
            // The response time is shown one less than stored. ResponseOperation is 1 when BIT0 of
            // SystemFlag is set, and IsInvert follows BIT5. The remaining times are cast to int
            // unchanged.
            var model = new H1_SingleWorker
            {
                ResponseTime = (int)currSetInfo.EmergencyInfo.LoneWorkerResponseTime - 1,
                RemindTime = (int)currSetInfo.EmergencyInfo.LoneWorkerReminderTime,
                ResponseOperation = Convert.ToBoolean(currSetInfo.EmergencyInfo.SystemFlag & H1NewDataModel.BIT0) ? 1 : 0,
                IsInvert = Convert.ToBoolean(currSetInfo.EmergencyInfo.SystemFlag & H1NewDataModel.BIT5),
                EnterSecond = (int)currSetInfo.EmergencyInfo.TrigEntryDelayTime,
                ExitSecond = (int)currSetInfo.EmergencyInfo.TrigExitDelayTime,
                InvertPreSecond = (int)currSetInfo.EmergencyInfo.ManDownPreAlertTime,
            };
            return model;
        }

        /// <summary>
        /// GetManDown
        /// </summary>
        public static H1_Invert GetManDown(NewProgramData currSetInfo)
        {
            var model = new H1_Invert
            {
            };
            return model;
        }

        /// <summary>
        /// 获取紧急告警
        /// </summary>
        public static List<H1_DigitalSystem> GetDigitalSystemList(NewProgramData currSetInfo)
        {
            var list = new List<H1_DigitalSystem>();
            for (int i = 0; i < currSetInfo.GroupNumberInfo.EmgSys_SUM; i++)
            {
                if (i >= currSetInfo.AnalogEmergency.Length)
                {
                    break;
                }
                var item = currSetInfo.AnalogEmergency[i];
                // Entries come from AnalogEmergency, bounded by EmgSys_SUM. The low nibble of
                // SystemFlag gives the alarm type and the high nibble the mode, each 0 to 15. A
                // revert channel of 0, or of 65535 and above, is shown as 0.
                list.Add(new H1_DigitalSystem()
                {
                    AlarmSystemIndex = i,
                    AlarmSystemAlias = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.EmergencySystemAlias, 15)),
                    AlarmType = (int)DataConvertUtil.GetBits(item.SystemFlag, 3, 0),
                    AlarmMode = (int)DataConvertUtil.GetBits(item.SystemFlag, 7, 4),
                    AlarmChannel = (int)(item.RevertChannel == 0 || item.RevertChannel >= 65535 ? 0 : item.RevertChannel),
                    EmergCycles = (int)item.EmergCycles,
                    ImpoliteLaunchNumber = (int)item.ImpoliteRetries,
                    PoliteLaunchNumber = (int)item.PoliteRetries,
                    AlarmDuration = (int)item.AlarmDuration,
                    CallNumber = (int)item.VoiceCycles,
                    HotMicroSecond = (int)item.HotMicDuration,
                    RecSecond = (int)item.TxIntervalDuration
                });
            }
            return list;
        }

        /// <summary>
        /// 获取5toneinfo列表
        /// </summary>
        public static List<int> Get5ToneInoList(H1CpsModel model,int count)
        {
            var arr = new List<int>();
            var byteArray = model.NewTotalNumInfo.Encode5ToneInfo;
            for (int i = 0; i <= count; i++)
            {
                if (ChannelUtil.ChannelListStatus_Read(i, ref byteArray))
                {
                    arr.Add(i + 1);
                }
            }
            return null;
        }


        /// <summary>
        /// 获取5toneinfo列表
        /// </summary>
        public static List<H1_5ToneInfo> GetTone5List(NewProgramData currSetInfo)
        {
            return new List<H1_5ToneInfo>();
        }

        /// <summary>
        /// 获取双音列表
        /// </summary>
        public static List<H1_2ToneSystem> GetTone2SysInoList(NewProgramData currSetInfo)
        {
            return new List<H1_2ToneSystem>();
        }
        /// <summary>
        /// 获取漫游列表
        /// </summary>
        public static List<H1_Roam> GetRoamList(NewProgramData currSetInfo)
        {
            var list = new List<H1_Roam>();
            try
            {
                for (int i = 0; i < currSetInfo.GroupNumberInfo.RoamList_SUM; i++)
                {
                    if (i > currSetInfo.RoamInfo.Length)
                    {
                        break;
                    }
                    // RoamFlag BIT0 to BIT2 map to active site roaming, return to selected channel
                    // and following the master site. RoamChanel is converted whole, and RoamCh_Num
                    // is kept apart.
                    H1_Roam model = new H1_Roam();
                    StRoam item = currSetInfo.RoamInfo[i];
                    model.DataSheetIndex = i;
                    model.RoamListAlias = CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.RoamListAlias, 15));
                    model.RSSIThreshold = (int)item.RssiThreshold;
                    model.ActiveSiteRoam = Convert.ToBoolean(item.RoamFlag & H1NewDataModel.BIT0);
                    model.ReturnToSelectedCH = Convert.ToBoolean(item.RoamFlag & H1NewDataModel.BIT1);
                    model.FollowAllMasterSiteConfig = Convert.ToBoolean(item.RoamFlag & H1NewDataModel.BIT2);
                    model.RoamCHCount = (int)item.RoamCh_Num;
                    model.RoadChList = item.RoamChanel.Select(l => (int)l).ToList();
                    list.Add(model);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its stack trace, and the entries read before it are
                // returned.
                LogsUtil.Error($"H1NewReadUtil_GetRoamList_Msg:{ex.Message}   StackTrace: {ex.StackTrace}");
            }
            return list;
        }

        /// <summary>
        /// 获取快速短信
        /// </summary>
        public static List<H1_QuickText> GetQuickTextList(NewProgramData currSetInfo)
        {
            var list = new List<H1_QuickText>();
            if (currSetInfo.GroupNumberInfo.QuickText_SUM != 0)
            {
                for (int i = 0; i < currSetInfo.GroupNumberInfo.QuickText_SUM; i++)
                {
                    if (i >= currSetInfo.QuickText.Length)
                    {
                        break;
                    }
                    // The text is limited to 15 bytes and decoded as GB2312, the same as the
                    // aliases.
                    var item = currSetInfo.QuickText[i];
                    list.Add(new H1_QuickText()
                    {
                        DataSheetIndex = i,
                        QuickText =CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.TextData, 15)),
                    });
                }
            }
            return list;
        }
        /// <summary>
        /// 获取常用联系人列表
        /// </summary>
        /// <param name="currSetInfo"></param>
        public static List<H1_DMRContact> GetFavoritContactList(NewProgramData currSetInfo)
        {
            var list = new List<H1_DMRContact>();
            // The array length is read once before the loop. The loop stops at that length or at
            // DmrContact_SUM, whichever comes first.
            var favoritContactLength = currSetInfo.FavoriteContact.Length;
            for (int i = 0; i < currSetInfo.GroupNumberInfo.DmrContact_SUM; i++)
            {
                if (i >= favoritContactLength)
                {
                    break;
                }
                // Each text field is limited to 15 bytes before decoding, and the call type and
                // contact id are cast to int.
                var item = currSetInfo.FavoriteContact[i];
                var model = new H1_DMRContact();
                model.DataSheetIndex= i;
                // A null text field becomes an empty string instead of being decoded.
                model.CallAlias = item.CallAlias != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.CallAlias, 15)) : "";
                model.CallType = (int)item.CallType;
                model.ContactID = (int)item.ContactID;
                model.CityAlias = item.CityAlias != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.CityAlias, 15)) : "";
                model.CallSign = item.CallSign != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.CallSign, 15)) : "";
                model.ProvStateAlias = item.ProvStateAlias != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.ProvStateAlias, 15)) : "";
                model.CountryAlias = item.CountryAlias != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.CountryAlias, 15)) : "";
                model.Remarks = item.Remarks != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.Remarks, 15)) : "";
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 获取联系人列表
        /// </summary>
        /// <param name="currSetInfo"></param>
        public static List<H1_DMRContact> GetContactList(ContactBookData currSetInfo)
        {
            var list = new List<H1_DMRContact>();
            
            // The loop is bounded by both Contact_Num and the array length, so a count larger than
            // the data only lists the entries present.
            var contactLen = currSetInfo.ContactInfoList.Length;
            for (int i = 0; i < currSetInfo.Contact_Num; i++)
            {
                if (i >= contactLen)
                {
                    break;
                }
                // The fields are handled the same way as in GetFavoritContactList, but the entries
                // come from ContactInfoList of a ContactBookData.
                var item = currSetInfo.ContactInfoList[i];
                var model = new H1_DMRContact();
                model.DataSheetIndex = i;
                model.CallAlias = item.CallAlias != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.CallAlias, 15)) : "";
                model.CallType = (int)item.CallType;
                model.ContactID = (int)item.ContactID;
                model.CityAlias = item.CityAlias != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.CityAlias, 15)) : "";
                model.CallSign = item.CallSign != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.CallSign, 15)) : "";
                model.ProvStateAlias = item.ProvStateAlias != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.ProvStateAlias, 15)) : "";
                model.CountryAlias = item.CountryAlias != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.CountryAlias, 15)) : "";
                model.Remarks = item.Remarks != null ? CommUtil.GetStringByGB2312En(H1CpsUtil.Get_ValidAliasStr(item.Remarks, 15)) : "";
                list.Add(model);
            }
            return list;
        }


        #endregion

        /// <summary>
        /// Reads one bit of a channel bitmap. A set bit returns false and a cleared bit returns
        /// true. For example, channel 10 checks byte 1 with mask 0x04. An index past the array
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static bool ChannelListStatus_Read(int CHNo, byte[] ArrayData)
        {
            // xRange[n] holds 1 shifted left by n, so it picks bit n of a byte.
            byte[] xRange = new byte[8] { 0b0000_0001, 0b0000_0010, 0b0000_0100, 0b0000_1000, 0b0001_0000, 0b0010_0000, 0b0100_0000, 0b1000_0000 };
            int indexInRange;
            int chNumber;
            // Bits are counted from the least significant bit of each byte. Channel 0 is bit 0 of
            // byte 0, and channel 8 is bit 0 of byte 1.
            chNumber = CHNo % 8;
            indexInRange = (int)(CHNo / 8);
            if ((ArrayData[indexInRange] & xRange[chNumber]) != 0)
                return false;
            else
                return true;
        }
    }
}
