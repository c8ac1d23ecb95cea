/*
 * Turns the page models stored in a Hashtable into the binary program image (NewProgramData) that
 * is written to the radio. GetAllInfo calls a fixed chain of Write* extension methods. Each one
 * takes the image, changes the fields of one section and hands it back, and the result is passed
 * to the next call; the APRS and FM writers have the same shape. Several writers also change the
 * page models they read, for example numbering channels, pruning zone, scan and receive-group
 * members, or renaming keys, so those models come back holding the values that were written. Order
 * matters: raw register bytes are loaded before single bits are edited, channels get their
 * RealChNum before zones, scans and emergency systems are checked against it, and totals are
 * computed last. Most writers catch their own exceptions, so a bad value ends only its own section
 * and leaves the fields written before it in place. GetCurrentStepPageCount stands apart and reads
 * a page count from the config model by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using CpsHelper.Spec.H1;
using CpsHelper.Spec.NR40.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.NR40.List;
using NR40_Channel = ZentaRo.Model.Spec.NR40_Channel;
using NR40_Zone = ZentaRo.Model.Spec.NR40_Zone;
using ZentaRo.Model.Spec.NR40.Menu;
using ZentaRo.Utils;

namespace CpsHelper.Spec.NR40;

/// <summary>
/// Has no fields of its own; all state lives in the image and the models passed in. Writers are
/// extension methods that return the image, so GetAllInfo can assign each result back before the
/// next call. A caller using one writer on its own should likewise keep the returned image rather
/// than the one it passed in.
/// </summary>
public static class NR40NewWriteUtil
{
	/// <summary>
	/// Looks up "&lt;stepName&gt;NewPageLen" on the model, first as a public field, then as a
	/// property, then as a method. A method with no parameters is called with none, and a
	/// one-parameter method is called with 0. Any other method shape, or no member at all, gives 0.
	/// A member whose value is not a boxed int throws at the cast.
	/// </summary>
	public static int GetCurrentStepPageCount(ref NR40CpsModel NR40ConfigModel, string stepName)
	{
		// Members are looked up on the declared type NR40CpsModel through typeof, not on the
		// runtime type of the argument. The parameterless GetFields and GetProperties calls only
		// see public members.
		Type type = typeof(NR40CpsModel);
		FieldInfo[] fields = type.GetFields();
		PropertyInfo[] properties = type.GetProperties();
		// The property is tried only when the field helper yields null, so a field of that name
		// wins. A member that exists but holds null is treated like a missing one, and the method
		// lookup below still runs. For stepName "Zone" the name looked up is ZoneNewPageLen.
		object obj = CommUtil.GetFieldValueByName(NR40ConfigModel, fields, stepName + "NewPageLen") ?? CommUtil.GetPropertyValueByName(NR40ConfigModel, properties, stepName + "NewPageLen");
		if (obj == null)
		{
			// GetMethod by name alone throws AmbiguousMatchException when more than one public
			// overload has that name. No handler here catches it, so it reaches the caller.
			MethodInfo method = type.GetMethod(stepName + "NewPageLen");
			if (method != null)
			{
				ParameterInfo[] parameters = method.GetParameters();
				// A zero-parameter method is invoked directly. In the one-parameter branch below,
				// the single parameter must accept the boxed int 0, or Invoke throws.
				if (parameters == null || parameters.Length == 0)
				{
					// The result is unboxed straight to int, so this member must return int (or a
					// boxed int). A null result falls through to return 0.
					object obj2 = method.Invoke(NR40ConfigModel, new object[0]);
					if (obj2 != null)
					{
						return (int)obj2;
					}
				}
				else if (parameters.Length == 1)
				{
					// The only argument passed is the literal 0, so a one-parameter overload
					// always answers for its first page or index.
					object obj3 = method.Invoke(NR40ConfigModel, new object[] { 0 });
					if (obj3 != null)
					{
						return (int)obj3;
					}
				}
			}
			return 0;
		}
		// Reached when the field or property gave a non-null value. That value is unboxed as int,
		// e.g. a boxed 3 returns 3, while a boxed long or a string throws InvalidCastException.
		return (int)obj;
	}

	/// <summary>
	/// Fills the program image section by section from the page table. Each Write* method skips its
	/// section when the key is missing or of the wrong type, because the "as" casts yield null. An
	/// exception that escapes a section stops the remaining calls, but the image filled so far is
	/// still returned.
	/// </summary>
	public static NR40NewDataModel.NewProgramData GetAllInfo(this NR40NewDataModel.NewProgramData currSetInfo, Hashtable NR40_Table, ref NR40CpsModel NR40ConfigModel)
	{
		// WriteSetRedioInfo has no handler of its own. A failure inside it, such as a null entry
		// in FreqRangList, makes control jump straight to the catch below, and every later section
		// is skipped.
		try
		{
			// Runs first because it sets the whole OPTION1 to OPTION6 bytes; later sections only
			// flip single bits in them.
			currSetInfo = currSetInfo.WriteSetRedioInfo(NR40_Table["NR40_RedioInfo"] as NR40_RedioInfo);
			// Loads the raw RADIO register bytes whole. Every later section that sets bits in
			// RADIO1 to RADIO14 must run after this call, or this call would overwrite those bits.
			currSetInfo = currSetInfo.WriteCommSetOther(NR40_Table["NR40_CommSetOther"] as NR40_CommSetOther);
			// Runs after WriteCommSetOther so that its bit edits to the RADIO registers survive.
			// It also sets Language from VoiceSwitch, replacing the Language that
			// WriteCommSetOther stored, as long as it gets that far without throwing.
			currSetInfo = currSetInfo.WriteSetRadio(NR40_Table["NR40_SetRadio"] as NR40_SetRadio);
			// Edits the low bits of RADIO3, which must already hold the raw byte loaded by
			// WriteCommSetOther.
			currSetInfo = currSetInfo.WriteKeyOpt(NR40_Table["NR40_KeyOpt"] as NR40_KeyOpt);
			// Sets OneTouchCall_SUM, one of the counts that NewToalNum reads at the end.
			currSetInfo = currSetInfo.WriteOneTouchCallList(NR40_Table["NR40_OneTouchCall"] as List<NR40_OneTouchCall>);
			// Touches bit 2 of RADIO10 and the low three bits of RADIO12; all other bits stay as
			// loaded.
			currSetInfo = currSetInfo.WriteMicVox(NR40_Table["NR40_MicVox"] as NR40_MicVox);
			// Changes RADIO2 at positions 2 and 3 and the OptKeyLockBit byte. Position 0 of RADIO2
			// is set next by WriteIndicateUI.
			currSetInfo = currSetInfo.WriteSetUI(NR40_Table["NR40_SetUI"] as NR40_SetUI);
			// WriteIndicateUI and WritePowerOption share RADIO4. This one writes position 7 and
			// positions 6 to 4, while WritePowerOption writes the low four positions, so their
			// fields sit in separate bits.
			currSetInfo = currSetInfo.WriteIndicateUI(NR40_Table["NR40_IndicateUI"] as NR40_IndicateUI);
			// Also writes the boot channels BandA_Chanel and BandB_Chanel as given, without
			// checking them against the channel list.
			currSetInfo = currSetInfo.WritePowerOption(NR40_Table["NR40_PowerOption"] as NR40_PowerOption);
			// Writes the filled-in RealChNum values back into the channel models. The zone, scan and
			// digital-system sections below match against those values.
			currSetInfo = currSetInfo.WriteChannelInfo(NR40_Table["NR40_ChannelList"] as List<NR40_Channel>, ref NR40ConfigModel);
			// Zones are written after WriteChannelInfo, so channels numbered there match here.
			currSetInfo = currSetInfo.WriteZoneList(NR40_Table["NR40_ZoneList"] as List<NR40_Zone>, NR40_Table["NR40_ChannelList"] as List<NR40_Channel>);
			// Shares RADIO5 with WriteSetRadio, which set position 3 earlier; this section sets
			// position 5 and positions 1 to 0.
			currSetInfo = currSetInfo.WriteDMRSetting(NR40_Table["NR40_DMRSetting"] as NR40_DMRSetting);
			// Sets Encrypt_SUM and renames every key on the model by its position.
			currSetInfo = currSetInfo.WriteEncryptInfo(NR40_Table["NR40_EncryptInfoList"] as List<NR40_EncryptInfo>);
			// Reads the DMR contact list only to check members. The contacts themselves are
			// written by WriteDMRContactList near the end, so this order does not affect them.
			currSetInfo = currSetInfo.WriteRxGroupList(NR40_Table["NR40_RxGroupsList"] as List<NR40_RxGroups>, NR40_Table["NR40_DMRContact"] as List<NR40_DMRContact>);
			// A missing table entry gives null here. That writer then throws inside Take, logs the
			// error and leaves RadioIDList_SUM unchanged.
			currSetInfo = currSetInfo.WriteRadioIdList(NR40_Table["NR40_RadioIDList"] as List<NR40_RadioID>);
			currSetInfo = currSetInfo.WriteDTMFSystemList(NR40_Table["NR40_DTMFSystemList"] as List<NR40_DTMFSystem>);
			currSetInfo = currSetInfo.WriteDTMFContactList(NR40_Table["NR40_DTMFContactList"] as List<NR40_DTMFContact>);
			// Priority, revert and member channels are matched against RealChNum + 1, using the
			// numbers assigned by WriteChannelInfo.
			currSetInfo = currSetInfo.WriteScanList(NR40_Table["NR40_ScanList"] as List<NR40_Scan>, NR40_Table["NR40_ChannelList"] as List<NR40_Channel>);
			// Roam member channels are written as given, without matching them to the channel
			// list.
			currSetInfo = currSetInfo.WriteRoamList(NR40_Table["NR40_RoamList"] as List<NR40_Roam>);
			currSetInfo = currSetInfo.WriteLoneWork(NR40_Table["NR40_SingleWorker"] as NR40_SingleWorker);
			currSetInfo = currSetInfo.WriteManDown(NR40_Table["NR40_Invert"] as NR40_Invert);
			currSetInfo = currSetInfo.WriteQuickText(NR40_Table["NR40_QuickTextList"] as List<NR40_QuickText>);
			// Alarm channels are checked against RealChNum + 1, the same way as scan priorities.
			currSetInfo = currSetInfo.WriteDigitalSystemList(NR40_Table["NR40_DigitalSystemList"] as List<NR40_DigitalSystem>, NR40_Table["NR40_ChannelList"] as List<NR40_Channel>);
			// DmrContact_SUM is converted with Convert.ToUInt16, so a count above 255 passes this
			// conversion.
			currSetInfo = currSetInfo.WriteDMRContactList(NR40_Table["NR40_DMRContact"] as List<NR40_DMRContact>);
			// Runs last so the totals use every *_SUM count set by the list writers above.
			NR40ConfigModel.NewToalNum(currSetInfo.GroupNumberInfo, false);
		}
		catch (Exception ex)
		{
			// Only failures thrown by this method itself are logged here; most sections catch
			// their own exceptions.
			LogsUtil.Error("NR40NewWriteUtil-GetAllInfo报错：" + ex.Message);
		}
		return currSetInfo;
	}

	/// <summary>
	/// Writes the radio type options and up to FreqRang.Length frequency ranges. Extra ranges in
	/// the list are dropped.
	/// </summary>
	private static NR40NewDataModel.NewProgramData WriteSetRedioInfo(this NR40NewDataModel.NewProgramData currSetInfo, NR40_RedioInfo redioInfo)
	{
		// A null FreqRangList skips the whole section, including the six OPTION bytes and COMMENT,
		// not only the ranges.
		if (redioInfo == null || redioInfo.FreqRangList == null)
		{
			return currSetInfo;
		}
		// A missing option value is written as 0. These bytes seed OPTION3 and OPTION4, whose
		// per-range RX and TX bits are then adjusted in the loop below.
		currSetInfo.commSetting.RadioType.OPTION1 = (byte)redioInfo.Option1.GetValueOrDefault();
		currSetInfo.commSetting.RadioType.OPTION2 = (byte)redioInfo.Option2.GetValueOrDefault();
		currSetInfo.commSetting.RadioType.OPTION3 = (byte)redioInfo.Option3.GetValueOrDefault();
		currSetInfo.commSetting.RadioType.OPTION4 = (byte)redioInfo.Option4.GetValueOrDefault();
		currSetInfo.commSetting.RadioType.OPTION5 = (byte)redioInfo.Option5.GetValueOrDefault();
		currSetInfo.commSetting.RadioType.OPTION6 = (byte)redioInfo.Option6.GetValueOrDefault();
		currSetInfo.commSetting.RadioType.COMMENT = redioInfo.Comment;
		for (int i = 0; i < redioInfo.FreqRangList.Count; i++)
		{
			// Ranges past the destination size are cut off, e.g. with 4 slots and 6 ranges only
			// ranges 0 to 3 are written and get their OPTION3 and OPTION4 bits updated. The
			// remaining bits keep the values that came from Option3 and Option4.
			if (i >= currSetInfo.commSetting.FreqRang.Length)
			{
				break;
			}
			// A null entry in the list throws on the first property read. This method has no try,
			// so the exception escapes to GetAllInfo.
			NR40_FreqRang nR40_FreqRang = redioInfo.FreqRangList[i];
			// Each range starts from a zeroed struct, so any field not assigned below is written
			// as 0.
			NR40NewDataModel.FreqRangInfo freqRangInfo = default(NR40NewDataModel.FreqRangInfo);
			// Frequencies are MHz times 100000, truncated toward zero, e.g. 145.525 MHz becomes
			// 14552500.
			freqRangInfo.RX_LOFREQ = (uint)(nR40_FreqRang.RXLoFreqRangValue * 100000.0);
			freqRangInfo.RX_HIFREQ = (uint)(nR40_FreqRang.RXHiFreqRangValue * 100000.0);
			freqRangInfo.TX_LOFREQ = (uint)(nR40_FreqRang.TXLoFreqRangValue * 100000.0);
			freqRangInfo.TX_HIFREQ = (uint)(nR40_FreqRang.TXHiFreqRangValue * 100000.0);
			freqRangInfo.RX_LOFREQ = (uint)(nR40_FreqRang.RXLoFreqRangValue * 100000.0);
			// b is the inverse of this range's bit mask, used to clear only that bit and keep the
			// rest.
			byte b = (byte)(NR40NewDataModel.BitAry[i] ^ 0xFF);
			// IsRX true clears the range's bit in OPTION3, and false or null sets it. A set bit
			// therefore marks receive as off for that range.
			int option = ((!nR40_FreqRang.IsRX.HasValue || !nR40_FreqRang.IsRX.GetValueOrDefault()) ? (currSetInfo.commSetting.RadioType.OPTION3 | NR40NewDataModel.BitAry[i]) : (currSetInfo.commSetting.RadioType.OPTION3 & b));
			// Works on OPTION3 as written from Option3 above. For each range covered here, the
			// page's IsRX flag decides that range's bit, and Option3 only supplies the others.
			currSetInfo.commSetting.RadioType.OPTION3 = (byte)option;
			// Same rule for transmit in OPTION4: IsTX true clears the bit, and false or null sets
			// it.
			int option2 = ((!nR40_FreqRang.IsTX.HasValue || !nR40_FreqRang.IsTX.GetValueOrDefault()) ? (currSetInfo.commSetting.RadioType.OPTION4 | NR40NewDataModel.BitAry[i]) : (currSetInfo.commSetting.RadioType.OPTION4 & b));
			currSetInfo.commSetting.RadioType.OPTION4 = (byte)option2;
			// Slots past the end of the list keep whatever they held before.
			currSetInfo.commSetting.FreqRang[i] = freqRangInfo;
		}
		return currSetInfo;
	}

	/// <summary>
	/// Maps the general radio page. The first conversion that throws ends the method, leaving every
	/// later field as it was.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteSetRadio(this NR40NewDataModel.NewProgramData currSetInfo, NR40_SetRadio setRadio)
	{
		try
		{
			if (setRadio == null)
			{
				return currSetInfo;
			}
			// Region1 to Region4 fill the four PresetZone slots. Convert.ToByte throws for a value
			// above 255 or below 0, which ends the section before any preset channel is written.
			currSetInfo.workAlone.PresetZone[0] = Convert.ToByte(setRadio.Region1);
			currSetInfo.workAlone.PresetZone[1] = Convert.ToByte(setRadio.Region2);
			currSetInfo.workAlone.PresetZone[2] = Convert.ToByte(setRadio.Region3);
			currSetInfo.workAlone.PresetZone[3] = Convert.ToByte(setRadio.Region4);
			// .Value throws on a null preset channel. The catch then returns with this and every
			// later field unchanged.
			currSetInfo.workAlone.PresetChannel[0] = (ushort)setRadio.Channel1.Value;
			currSetInfo.workAlone.PresetChannel[1] = (ushort)setRadio.Channel2.Value;
			currSetInfo.workAlone.PresetChannel[2] = (ushort)setRadio.Channel3.Value;
			currSetInfo.workAlone.PresetChannel[3] = (ushort)setRadio.Channel4.Value;
			// The power-save delay and the power-save mode are each stored as one byte with no
			// offset.
			currSetInfo.commSetting.RadioInfo.PowerSaveDelayTime = Convert.ToByte(setRadio.DelayedStartTime);
			currSetInfo.commSetting.RadioInfo.PowerSave = Convert.ToByte(setRadio.PowerSavingModel);
			// -17 is ~0x10, so the AND clears only bit 4 (AGC) and leaves the other bits alone.
			currSetInfo.commSetting.RadioInfo.RADIO1 = (byte)((!setRadio.IsAGC) ? (currSetInfo.commSetting.RadioInfo.RADIO1 & -17) : (currSetInfo.commSetting.RadioInfo.RADIO1 | 0x10));
			// -129 is ~0x80, which clears only bit 7.
			currSetInfo.commSetting.RadioInfo.RADIO1 = (byte)((!setRadio.IsPowerSaving) ? (currSetInfo.commSetting.RadioInfo.RADIO1 & -129) : (currSetInfo.commSetting.RadioInfo.RADIO1 | 0x80));
			// F_Reading (mask 32) and F_Writing (mask 64) are folded into OPTION2 by the shared
			// H1CpsUtil helper. OPTION2 was seeded from Option2 in WriteSetRedioInfo.
			currSetInfo.commSetting.RadioType.OPTION2 = H1CpsUtil.GetDataFromCheckboxWithByte(setRadio.F_Reading, currSetInfo.commSetting.RadioType.OPTION2, 32, 0);
			// The password is encoded and then fitted to an 8-byte field. A null password is
			// written as an empty one.
			currSetInfo.commSetting.CommSetOther.WritePassWord = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(setRadio.F_Writing_Pwd ?? ""), 8);
			currSetInfo.commSetting.RadioType.OPTION2 = H1CpsUtil.GetDataFromCheckboxWithByte(setRadio.F_Writing, currSetInfo.commSetting.RadioType.OPTION2, 64, 0);
			// The read password gets the same 8-byte treatment as the write password above.
			currSetInfo.commSetting.CommSetOther.ReadPassWord = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(setRadio.F_Reading_Pwd ?? ""), 8);
			// A null or empty string makes Convert.ToSByte throw, which ends this section.
			currSetInfo.commSetting.RadioInfo.AGC_NoiseThd = Convert.ToSByte(setRadio.AGC_Noise_HStr ?? "");
			// The null value is replaced by 0 on the model itself, so the page later shows 0
			// instead of an empty field.
			setRadio.AGC_ToneUP = setRadio.AGC_ToneUP.GetValueOrDefault();
			// Negative values are clamped to 0 and then offset by 28, e.g. 4 is stored as 32.
			currSetInfo.commSetting.RadioInfo.AGC_Gain = Convert.ToByte(((setRadio.AGC_ToneUP.GetValueOrDefault() < 0) ? 0 : setRadio.AGC_ToneUP.GetValueOrDefault()) + 28);
			// Each of these nullable levels is normalised on the model first, so after this
			// section the model holds 0 wherever it held null.
			setRadio.Intensity_Level = setRadio.Intensity_Level.GetValueOrDefault();
			// Stored with an offset of 3, e.g. level 2 is stored as 5.
			currSetInfo.commSetting.RadioInfo.SquelchTightLevel = (byte)(setRadio.Intensity_Level.GetValueOrDefault() + 3);
			setRadio.Normal_Level = setRadio.Normal_Level.GetValueOrDefault();
			// The normal and open squelch levels are stored without the offset used for the tight
			// level, and the (byte) casts keep only the low 8 bits.
			currSetInfo.commSetting.RadioInfo.SquelchNormalLevel = (byte)setRadio.Normal_Level.GetValueOrDefault();
			setRadio.NormallyOpen_Level = setRadio.NormallyOpen_Level.GetValueOrDefault();
			currSetInfo.commSetting.RadioInfo.SquelchOpenLevel = (byte)setRadio.NormallyOpen_Level.GetValueOrDefault();
			setRadio.Mic_Gain = setRadio.Mic_Gain.GetValueOrDefault();
			// Mic gain goes through Convert.ToByte, so a value above 255 throws here and ends the
			// section.
			currSetInfo.commSetting.RadioInfo.MicGain = Convert.ToByte(setRadio.Mic_Gain.GetValueOrDefault());
			// The alias is GB2312-encoded and fitted to 16 bytes. A null alias is written as an
			// empty one.
			currSetInfo.commSetting.RadioInfo.RadioAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(setRadio.Alias ?? ""), 16);
			// The A and B memory zones both take BootArea_A. With no value, both keep the bytes
			// they already had.
			if (setRadio.BootArea_A.HasValue)
			{
				currSetInfo.commSetting.CommSetOther.MemorZoneA_NUM = Convert.ToByte(setRadio.BootArea_A.GetValueOrDefault());
				currSetInfo.commSetting.CommSetOther.MemorZoneB_NUM = Convert.ToByte(setRadio.BootArea_A.GetValueOrDefault());
			}
			// IsStunRxAndTx sets or clears bit 3 (value 8) here and bit 2 (value 4) on the next
			// line, so after both steps the two bits match.
			currSetInfo.commSetting.RadioType.OPTION1 = (byte)((!setRadio.IsStunRxAndTx) ? (currSetInfo.commSetting.RadioType.OPTION1 & -9) : (currSetInfo.commSetting.RadioType.OPTION1 | 8));
			currSetInfo.commSetting.RadioType.OPTION1 = (byte)((!setRadio.IsStunRxAndTx) ? (currSetInfo.commSetting.RadioType.OPTION1 & -5) : (currSetInfo.commSetting.RadioType.OPTION1 | 4));
			// IsOpenVox is written into RADIO6 and IsMicInOpenVox into RADIO14, each as a single
			// bit through SetBits.
			currSetInfo.commSetting.RadioInfo.RADIO6 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO6, 1, 1, Convert.ToByte(setRadio.IsOpenVox));
			currSetInfo.commSetting.CommSetOther.RADIO14 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO14, 0, 0, Convert.ToByte(setRadio.IsMicInOpenVox));
			// .Value throws when VoxLevel or VoxHoldTime is null. That ends the section before the
			// motor, voice, scan and tone fields below are written.
			currSetInfo.commSetting.RadioInfo.IntMicVoxLevel = (byte)setRadio.VoxLevel.Value;
			currSetInfo.commSetting.RadioInfo.VoxHoldTime = (byte)setRadio.VoxHoldTime.Value;
			// NRSwitch drives bit 1 (value 2) of RADIO14 and SmartVolume drives bit 5 (value
			// 0x20). Each leaves the other bits untouched.
			currSetInfo.commSetting.CommSetOther.RADIO14 = Convert.ToByte(setRadio.NRSwitch ? (currSetInfo.commSetting.CommSetOther.RADIO14 | 2) : (currSetInfo.commSetting.CommSetOther.RADIO14 & -3));
			currSetInfo.commSetting.CommSetOther.RADIO14 = Convert.ToByte(setRadio.SmartVolume ? (currSetInfo.commSetting.CommSetOther.RADIO14 | 0x20) : (currSetInfo.commSetting.CommSetOther.RADIO14 & -33));
			// A MotorTime of 255 or null means the motor is off, and the switch flag is derived
			// from it.
			setRadio.MotorSwitch = setRadio.MotorTime.HasValue && setRadio.MotorTime != 255;
			// Bit 2 (value 4) follows MotorSwitch as just derived, e.g. a MotorTime of 2 sets it
			// and a MotorTime of 255 clears it.
			currSetInfo.commSetting.CommSetOther.RADIO14 = Convert.ToByte(setRadio.MotorSwitch ? (currSetInfo.commSetting.CommSetOther.RADIO14 | 4) : (currSetInfo.commSetting.CommSetOther.RADIO14 & -5));
			// The motor time goes into bits 3 and 4 (mask 0x18), e.g. 2 becomes 0x10. Bits 3 and 4
			// are cleared first, so bits left from the raw RADIO14 byte do not persist.
			currSetInfo.commSetting.CommSetOther.RADIO14 = Convert.ToByte((currSetInfo.commSetting.CommSetOther.RADIO14 & -25) | ((((setRadio.MotorTime.HasValue && setRadio.MotorTime.GetValueOrDefault() != 255) ? setRadio.MotorTime.GetValueOrDefault() : 0) << 3) & 0x18));
			// A VoiceSwitch above 0 clears bit 7, and 0 or null sets it.
			currSetInfo.commSetting.CommSetOther.RADIO13 = Convert.ToByte((setRadio.VoiceSwitch.HasValue & ((setRadio.VoiceSwitch.GetValueOrDefault() > 0) ? true : false)) ? (currSetInfo.commSetting.CommSetOther.RADIO13 & -129) : (currSetInfo.commSetting.CommSetOther.RADIO13 | 0x80));
			// VoiceSwitch 1 or 2 maps to language 0 or 1. Any other value gives 0.
			currSetInfo.commSetting.CommSetOther.Language = (byte)((setRadio.VoiceSwitch > 0 && setRadio.VoiceSwitch <= 2) ? (setRadio.VoiceSwitch.GetValueOrDefault() - 1) : 0);
			// ScanningMode fills the two-bit field at positions 1 to 0 of RADIO10. A null mode
			// gives 0.
			currSetInfo.commSetting.CommSetOther.RADIO10 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO10, 1, 0, Convert.ToByte(setRadio.ScanningMode.GetValueOrDefault()));
			// Decimal MHz times 100000, truncated on the cast to uint.
			currSetInfo.commSetting.CommSetOther.ScanFreqBandA_Begin = (uint)(setRadio.ScanFreqBandA_Begin * 100000m);
			currSetInfo.commSetting.CommSetOther.ScanFreqBandA_End = (uint)(setRadio.ScanFreqBandA_End * 100000m);
			currSetInfo.commSetting.CommSetOther.ScanFreqBandB_Begin = (uint)(setRadio.ScanFreqBandA_Begin * 100000m);
			currSetInfo.commSetting.CommSetOther.ScanFreqBandB_End = (uint)(setRadio.ScanFreqBandA_End * 100000m);
			// Call_Alert takes CallPrompt directly, or 0 when it is unset.
			currSetInfo.commSetting.CommSetOther.Call_Alert = Convert.ToByte(setRadio.CallPrompt.GetValueOrDefault());
			// Bit 3 (value 8) follows IsTxEndTone and bit 6 (value 0x40) follows AllowTxTone. The
			// numbers -9 and -65 are the inverse masks for those two bits.
			currSetInfo.commSetting.RadioInfo.RADIO12 = (byte)(setRadio.IsTxEndTone ? (currSetInfo.commSetting.RadioInfo.RADIO12 | 8) : (currSetInfo.commSetting.RadioInfo.RADIO12 & -9));
			currSetInfo.commSetting.RadioInfo.RADIO12 = (byte)(setRadio.AllowTxTone ? (currSetInfo.commSetting.RadioInfo.RADIO12 | 0x40) : (currSetInfo.commSetting.RadioInfo.RADIO12 & -65));
			// KeyPressTone is a single bit at position 7 of RADIO11.
			currSetInfo.commSetting.CommSetOther.RADIO11 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO11, 7, 7, Convert.ToByte(setRadio.KeyPressTone));
			// The CTCSS tail type is a plain byte, 0 when EliminationMode is unset. NoSignaling
			// then fills positions 3 to 2 of RADIO8.
			currSetInfo.commSetting.CommSetOther.CTCSS_TailType = Convert.ToByte(setRadio.EliminationMode.GetValueOrDefault());
			currSetInfo.commSetting.CommSetOther.RADIO8 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO8, 3, 2, Convert.ToByte(setRadio.NoSignaling));
			// The VFO step is a plain byte. SinglePulse then fills positions 3 to 2 of RADIO7, and
			// RecordSwitch fills position 3 of RADIO5.
			currSetInfo.commSetting.CommSetOther.VFO_STEP = Convert.ToByte(setRadio.StepFrequency.GetValueOrDefault());
			currSetInfo.commSetting.CommSetOther.RADIO7 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO7, 3, 2, Convert.ToByte(setRadio.SinglePulse));
			currSetInfo.commSetting.RadioInfo.RADIO5 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO5, 3, 3, Convert.ToByte(setRadio.RecordSwitch));
		}
		catch (Exception)
		{
			// Nothing is logged, and the fields assigned before the failing line stay in the
			// image.
			return currSetInfo;
		}
		return currSetInfo;
	}

	/// <summary>
	/// Maps key assignments and long-press timings. A null long-press time throws on .Value and
	/// ends the method.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteKeyOpt(this NR40NewDataModel.NewProgramData currSetInfo, NR40_KeyOpt keyOpt)
	{
		try
		{
			if (keyOpt == null)
			{
				return currSetInfo;
			}
			currSetInfo.commSetting.RadioInfo.LongPressTime = (byte)keyOpt.NumericLongPressTime.Value;
			currSetInfo.commSetting.RadioInfo.EmergencyOffLongPressTime = (byte)keyOpt.NumericEmergencyOffLongPressTime.Value;
			// Seconds are stored in tenths, rounded, e.g. 1.5 s becomes 15.
			currSetInfo.commSetting.RadioInfo.OperationModeSwitchLongPressTime = (byte)Math.Round(keyOpt.NumericOperationModeSwitchLongPressTime * 10m);
			// Key assignments are stored one byte each with no translation. A code above 255
			// throws and stops the section.
			currSetInfo.commSetting.RadioInfo.TOP_Short = Convert.ToByte(keyOpt.TOP_Short);
			currSetInfo.commSetting.RadioInfo.TOP_Long = Convert.ToByte(keyOpt.TOP_Long);
			// The page's PF1 and PF2 keys are stored in the image's SK1 and SK2 fields.
			currSetInfo.commSetting.RadioInfo.SK1_Short = Convert.ToByte(keyOpt.PF1_Short);
			currSetInfo.commSetting.RadioInfo.SK1_Long = Convert.ToByte(keyOpt.PF1_Long);
			currSetInfo.commSetting.RadioInfo.SK2_Short = Convert.ToByte(keyOpt.PF2_Short);
			currSetInfo.commSetting.RadioInfo.SK2_Long = Convert.ToByte(keyOpt.PF2_Long);
			currSetInfo.commSetting.RadioInfo.P1_Short = Convert.ToByte(keyOpt.P1_Short);
			currSetInfo.commSetting.RadioInfo.P1_Long = Convert.ToByte(keyOpt.P1_Long);
			currSetInfo.commSetting.RadioInfo.P2_Short = Convert.ToByte(keyOpt.P2_Short);
			currSetInfo.commSetting.RadioInfo.P2_Long = Convert.ToByte(keyOpt.P2_Long);
			currSetInfo.commSetting.RadioInfo.UP_KEY = Convert.ToByte(keyOpt.UPKey);
			currSetInfo.commSetting.RadioInfo.DOWN_KEY = Convert.ToByte(keyOpt.DownKey);
			// The channel switch type and the dial type are plain bytes.
			currSetInfo.commSetting.RadioInfo.ChannelSwitchType = Convert.ToByte(keyOpt.ChannelSwitchType);
			currSetInfo.commSetting.RadioInfo.ChannelSwitchDialType = Convert.ToByte(keyOpt.ChannelSwitchDialType);
			// Clears bits 0 and 1 before OR-ing in the default numeric key selection. A selection
			// above 3 would reach into higher bits.
			currSetInfo.commSetting.RadioInfo.RADIO3 = (byte)(currSetInfo.commSetting.RadioInfo.RADIO3 & 0xFCu);
			keyOpt.DefaultNumericKeySelection = keyOpt.DefaultNumericKeySelection.GetValueOrDefault();
			// The line above already replaced null with 0, so the ?? fallback does not apply here.
			currSetInfo.commSetting.RadioInfo.RADIO3 = (byte)((currSetInfo.commSetting.RadioInfo.RADIO3 | keyOpt.DefaultNumericKeySelection) ?? 0);
			// IsManualDial sets or clears bit 2 (value 4) and then bit 3 (value 8), so both bits
			// end up equal.
			currSetInfo.commSetting.RadioInfo.RADIO3 = (byte)((!keyOpt.IsManualDial) ? (currSetInfo.commSetting.RadioInfo.RADIO3 & -5) : (currSetInfo.commSetting.RadioInfo.RADIO3 | 4));
			currSetInfo.commSetting.RadioInfo.RADIO3 = (byte)((!keyOpt.IsManualDial) ? (currSetInfo.commSetting.RadioInfo.RADIO3 & -9) : (currSetInfo.commSetting.RadioInfo.RADIO3 | 8));
		}
		catch (Exception)
		{
			// Returns without logging. Fields set before the failure remain.
			return currSetInfo;
		}
		return currSetInfo;
	}

	/// <summary>
	/// Sets the one-touch count from the full list length but writes only as many entries as
	/// OneTouchCallMenu holds. A list longer than 255 entries throws in Convert.ToByte.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteOneTouchCallList(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_OneTouchCall> oneTouchCallList)
	{
		try
		{
			if (oneTouchCallList == null)
			{
				return currSetInfo;
			}
			currSetInfo.GroupNumberInfo.OneTouchCall_SUM = Convert.ToByte(oneTouchCallList.Count);
			for (int i = 0; i < oneTouchCallList.Count; i++)
			{
				// Entries past OneTouchCallMenu are skipped, but the loop keeps walking the list,
				// so the count above can be larger than the number of slots written.
				if (currSetInfo.oneTouchCall.OneTouchCallMenu.Length > i)
				{
					// Each slot is updated in place field by field, so a null field on the page
					// leaves that slot's previous value.
					NR40_OneTouchCall nR40_OneTouchCall = oneTouchCallList[i];
					// Any call mode value clears SystemFlag to 0; the mode value itself is not
					// stored.
					if (nR40_OneTouchCall.ColumnCallMode.HasValue)
					{
						currSetInfo.oneTouchCall.OneTouchCallMenu[i].SystemFlag = 0;
					}
					// -1 in the page is stored as 0xFFFFFFFF.
					if (nR40_OneTouchCall.CallList.HasValue && nR40_OneTouchCall.CallList.GetValueOrDefault() == -1)
					{
						currSetInfo.oneTouchCall.OneTouchCallMenu[i].CallList = uint.MaxValue;
					}
					else if (nR40_OneTouchCall.CallList.HasValue)
					{
						// A non-negative value is stored unchanged, e.g. contact 5 stays 5.
						currSetInfo.oneTouchCall.OneTouchCallMenu[i].CallList = (uint)nR40_OneTouchCall.CallList.Value;
					}
					if (nR40_OneTouchCall.ColumnCallType.HasValue)
					{
						// Convert.ToByte reads the nullable's value, and a call type above 255
						// throws.
						currSetInfo.oneTouchCall.OneTouchCallMenu[i].CallType = Convert.ToByte(nR40_OneTouchCall.ColumnCallType);
					}
					if (nR40_OneTouchCall.ColumnQuickText.HasValue)
					{
						currSetInfo.oneTouchCall.OneTouchCallMenu[i].QuickText = Convert.ToByte(nR40_OneTouchCall.ColumnQuickText);
					}
				}
			}
			return currSetInfo;
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Writes the Bluetooth and audio routing options. Nullable gains and times become 0 when
	/// unset, and all other bits of RADIO10 and RADIO12 keep the values loaded earlier.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteMicVox(this NR40NewDataModel.NewProgramData currSetInfo, NR40_MicVox micVox)
	{
		try
		{
			if (micVox == null)
			{
				return currSetInfo;
			}
			// Bluetooth on becomes 1 and off becomes 0. The value is then shifted into position 2.
			int num = (micVox.BluetoothSwitch ? 1 : 0);
			// Bit 2 of RADIO10 is cleared and then set from the Bluetooth switch. The other bits
			// are kept.
			currSetInfo.commSetting.CommSetOther.RADIO10 = (byte)(currSetInfo.commSetting.CommSetOther.RADIO10 & 0xFBu);
			currSetInfo.commSetting.CommSetOther.RADIO10 = (byte)(currSetInfo.commSetting.CommSetOther.RADIO10 | (uint)(num << 2));
			// Local mic takes position 0 of RADIO12 and local speaker position 1. PTT hold takes
			// position 2 at the end.
			currSetInfo.commSetting.RadioInfo.RADIO12 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO12, 0, 0, Convert.ToByte(micVox.LocalMIC));
			currSetInfo.commSetting.RadioInfo.RADIO12 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO12, 1, 1, Convert.ToByte(micVox.LocalSpk));
			// A null mic gain is stored as 0, the same result GetValueOrDefault gives for the
			// other gains.
			currSetInfo.commSetting.RadioInfo.BT_MicGain = ((!micVox.MIC_gain.HasValue) ? ((byte)0) : ((byte)micVox.MIC_gain.Value));
			currSetInfo.commSetting.RadioInfo.BT_SpkGain = (byte)micVox.Spk_gain.GetValueOrDefault();
			// The link hold time and the receive delay time are plain bytes, 0 when unset.
			currSetInfo.commSetting.RadioInfo.BT_HOLDTM = (byte)micVox.LinkHoldingTime.GetValueOrDefault();
			currSetInfo.commSetting.RadioInfo.BT_RXDEYTM = (byte)micVox.LinkLatencyTime.GetValueOrDefault();
			currSetInfo.commSetting.RadioInfo.RADIO12 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO12, 2, 2, Convert.ToByte(micVox.PTT_Hold));
			return currSetInfo;
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Each non-empty menu group is merged into MenuCovert in turn. Later groups are applied on top
	/// of earlier ones.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteMenuData(NR40NewDataModel.NewProgramData currSetInfo, NR40_MenuData menuData)
	{
		try
		{
			if (menuData == null)
			{
				return currSetInfo;
			}
			// Empty or null groups are skipped entirely. The order is common, setting, digital,
			// analog, and each call receives the MenuCovert left by the one before.
			if (menuData.CommonMenuData != null && menuData.CommonMenuData.Count > 0)
			{
				currSetInfo.commSetting.MenuCovert = MenuUtil.WriteMenuData(currSetInfo.commSetting.MenuCovert, menuData.CommonMenuData);
			}
			if (menuData.SettingMenuData != null && menuData.SettingMenuData.Count > 0)
			{
				currSetInfo.commSetting.MenuCovert = MenuUtil.WriteMenuData(currSetInfo.commSetting.MenuCovert, menuData.SettingMenuData);
			}
			if (menuData.DigitalMenuData != null && menuData.DigitalMenuData.Count > 0)
			{
				currSetInfo.commSetting.MenuCovert = MenuUtil.WriteMenuData(currSetInfo.commSetting.MenuCovert, menuData.DigitalMenuData);
			}
			if (menuData.AnalogMenuData != null && menuData.AnalogMenuData.Count > 0)
			{
				currSetInfo.commSetting.MenuCovert = MenuUtil.WriteMenuData(currSetInfo.commSetting.MenuCovert, menuData.AnalogMenuData);
			}
			return currSetInfo;
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Writes the key-lock and covert options. Each flag is one bit, and bits not named here keep
	/// the values loaded from the raw registers.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteSetUI(this NR40NewDataModel.NewProgramData currSetInfo, NR40_SetUI model)
	{
		try
		{
			if (model == null)
			{
				return currSetInfo;
			}
			// Inverted: auto lock on clears bit 2.
			currSetInfo.commSetting.RadioInfo.RADIO2 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO2, 2, 2, Convert.ToByte(!model.KeypadAutoLock));
			// The auto-lock delay is stored as given.
			currSetInfo.commSetting.RadioInfo.KeypadAutoLockDelayTime = Convert.ToByte(model.KeypadAutoLock_DelayedStartTime);
			// Covert mode takes position 3 of RADIO2.
			currSetInfo.commSetting.RadioInfo.RADIO2 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO2, 3, 3, Convert.ToByte(model.CovertMode));
			// Each lockable key gets its own bit in OptKeyLockBit: TopKey 0, P1key 1, P2key 2,
			// PF1Key 3, PF2Key 4, Dial 5 and PTTKey 6. Position 7 is left untouched.
			currSetInfo.commSetting.RadioInfo.OptKeyLockBit = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 3, 3, Convert.ToByte(model.PF1Key));
			currSetInfo.commSetting.RadioInfo.OptKeyLockBit = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 4, 4, Convert.ToByte(model.PF2Key));
			currSetInfo.commSetting.RadioInfo.OptKeyLockBit = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 6, 6, Convert.ToByte(model.PTTKey));
			currSetInfo.commSetting.RadioInfo.OptKeyLockBit = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 5, 5, Convert.ToByte(model.Dial));
			currSetInfo.commSetting.RadioInfo.OptKeyLockBit = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 0, 0, Convert.ToByte(model.TopKey));
			currSetInfo.commSetting.RadioInfo.OptKeyLockBit = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 1, 1, Convert.ToByte(model.P1key));
			currSetInfo.commSetting.RadioInfo.OptKeyLockBit = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.OptKeyLockBit, 2, 2, Convert.ToByte(model.P2key));
			return currSetInfo;
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Writes volume, light and colour settings. Most nullable values are written only when they
	/// are set.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteIndicateUI(this NR40NewDataModel.NewProgramData currSetInfo, NR40_IndicateUI model)
	{
		try
		{
			if (model == null)
			{
				return currSetInfo;
			}
			// A null leaves the image byte as it was. The same guard recurs for the volumes,
			// backlight fields and colours below.
			if (model.IntercomSilent.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.RADIO12 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO12, 5, 5, Convert.ToByte(model.IntercomSilent));
			}
			if (model.MaxVolume.HasValue)
			{
				// Stored with an offset of 5, e.g. 10 becomes 15.
				currSetInfo.commSetting.RadioInfo.MaxVolume = Convert.ToByte((!model.MaxVolume.HasValue) ? ((int?)null) : (model.MaxVolume.GetValueOrDefault() + 5));
			}
			if (model.MinVolume.HasValue)
			{
				// The min and tip volumes are stored without the offset applied to max volume.
				currSetInfo.commSetting.RadioInfo.MinVolume = Convert.ToByte(model.MinVolume);
			}
			if (model.TipVolume.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.BeepVolume = Convert.ToByte(model.TipVolume);
			}
			// Inverted: bit 0 is set when all indicator lights are off.
			currSetInfo.commSetting.RadioInfo.RADIO2 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO2, 0, 0, Convert.ToByte(!model.AllIndicatorLights ? 1 : 0));
			if (model.Backlight.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.Backlight = Convert.ToByte(model.Backlight);
			}
			if (model.BacklightBrightness.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.BacklightDimmer = Convert.ToByte(model.BacklightBrightness);
			}
			// BacklightTime has no value check and is written every time.
			currSetInfo.commSetting.RadioInfo.BacklightTime = Convert.ToByte(model.BacklightTime);
			if (model.Transmit_BacklightDelay.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.TxBacklightTime = Convert.ToByte(model.Transmit_BacklightDelay);
			}
			if (model.Receive_BacklightDelay.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.RxBacklightTime = Convert.ToByte(model.Receive_BacklightDelay);
			}
			// TimeDisplay takes position 7 of RADIO4.
			currSetInfo.commSetting.RadioInfo.RADIO4 = Convert.ToByte(DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO4, 7, 7, Convert.ToByte(model.TimeDisplay)));
			if (model.DisplayColor.HasValue)
			{
				// The page's DisplayColor is stored as CallSignColor.
				currSetInfo.commSetting.RadioInfo.CallSignColor = Convert.ToByte(model.DisplayColor);
			}
			if (model.StandbyTextColor.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.StandbyCharColor = Convert.ToByte(model.StandbyTextColor);
			}
			// The background image index occupies bits 4 to 6, so values above 7 do not fit.
			currSetInfo.commSetting.RadioInfo.RADIO4 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO4, 6, 4, Convert.ToByte(model.StandbyBgImg));
			if (model.ChannelNameColor_A.HasValue)
			{
				// The channel name and zone name colours for sides A and B take one byte each.
				currSetInfo.commSetting.RadioInfo.ChanelANameColor = Convert.ToByte(model.ChannelNameColor_A);
			}
			if (model.AreaNameColor_A.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.ZoneANameColor = Convert.ToByte(model.AreaNameColor_A);
			}
			if (model.ChannelNameColor_B.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.ChanelBNameColor = Convert.ToByte(model.ChannelNameColor_B);
			}
			if (model.AreaNameColor_B.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.ZoneBNameColor = Convert.ToByte(model.AreaNameColor_B);
			}
		}
		catch (Exception)
		{
			return currSetInfo;
		}
		return currSetInfo;
	}

	/// <summary>
	/// Fills the APRS block field by field. The first failing conversion is logged and leaves the
	/// remaining fields untouched.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteAprsParam(this NR40NewDataModel.NewProgramData currSetInfo, NR40_AprsParams model)
	{
		// The null check runs before the try, so a null model returns without logging.
		if (model == null)
		{
			return currSetInfo;
		}
		try
		{
			// APRS mode fills positions 1 to 0 of SysFlag_1, and beacon TX mode fills positions 3
			// to 2 of SysFlag_2.
			currSetInfo.AprsInfo.SysFlag_1 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_1, 1, 0, Convert.ToByte(model.AprsMode));
			currSetInfo.AprsInfo.SysFlag_2 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_2, 3, 2, Convert.ToByte(model.BeaconTxMode));
			// The TX delay and both beacon intervals are single bytes with no scaling.
			currSetInfo.AprsInfo.TX_DELAY = Convert.ToByte(model.TxDelay);
			currSetInfo.AprsInfo.ManualInterval = Convert.ToByte(model.ManualInterval);
			currSetInfo.AprsInfo.AutoInterval = Convert.ToByte(model.AutoInterval);
			// Inverted: ringer off sets bit 0.
			currSetInfo.AprsInfo.SysFlag_2 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_2, 0, 0, Convert.ToByte(!model.Ringer ? 1 : 0));
			currSetInfo.AprsInfo.ScreenHold = Convert.ToByte(model.AprsScreenHold);
			// GPS position on takes position 1 of SysFlag_2, next to the ringer bit at position 0.
			currSetInfo.AprsInfo.SysFlag_2 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_2, 1, 1, Convert.ToByte(model.MyPosition_Gps));
			// The hemisphere flag is one byte. The degree and minute parts that follow are text
			// bytes.
			currSetInfo.AprsInfo.Latitude.N_S = Convert.ToByte(model.MyPosition_FixedLat);
			// Latitude and longitude parts are raw ASCII bytes of the page text. Their length
			// follows the text.
			currSetInfo.AprsInfo.Latitude.Degree = Encoding.ASCII.GetBytes(model.MyPosition_FixedLatDD);
			currSetInfo.AprsInfo.Latitude.Minute = Encoding.ASCII.GetBytes(model.MyPosition_FixedLatMM1);
			currSetInfo.AprsInfo.Latitude.Second = Encoding.ASCII.GetBytes(model.MyPosition_FixedLatMM2);
			currSetInfo.AprsInfo.Longitude.E_W = Convert.ToByte(model.MyPosition_FixedLon);
			currSetInfo.AprsInfo.Longitude.Degree = Encoding.ASCII.GetBytes(model.MyPosition_FixedLonDD);
			currSetInfo.AprsInfo.Longitude.Minute = Encoding.ASCII.GetBytes(model.MyPosition_FixedLonMM1);
			currSetInfo.AprsInfo.Longitude.Second = Encoding.ASCII.GetBytes(model.MyPosition_FixedLonMM2);
			// Unit choices are packed into SysFlag_3, except barometric pressure and wind, which
			// go into SysFlag_4 at positions 5 to 4 and 7 to 6.
			currSetInfo.AprsInfo.SysFlag_3 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_3, 0, 0, Convert.ToByte(model.AprsUnit_Position));
			currSetInfo.AprsInfo.SysFlag_3 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_3, 1, 1, Convert.ToByte(model.AprsUnit_Distance));
			currSetInfo.AprsInfo.SysFlag_3 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_3, 3, 2, Convert.ToByte(model.AprsUnit_Speed));
			currSetInfo.AprsInfo.SysFlag_3 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_3, 4, 4, Convert.ToByte(model.AprsUnit_Altitude));
			currSetInfo.AprsInfo.SysFlag_4 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_4, 5, 4, Convert.ToByte(model.AprsUnit_Baro));
			currSetInfo.AprsInfo.SysFlag_3 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_3, 5, 5, Convert.ToByte(model.AprsUnit_Temp));
			currSetInfo.AprsInfo.SysFlag_3 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_3, 6, 6, Convert.ToByte(model.AprsUnit_Rain));
			currSetInfo.AprsInfo.SysFlag_4 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_4, 7, 6, Convert.ToByte(model.AprsUnit_Wind));
			// The smart beaconing selection fills positions 7 to 6 of SysFlag_2.
			currSetInfo.AprsInfo.SysFlag_2 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_2, 7, 6, Convert.ToByte(model.SmartBeaconing_Select));
			// Page profiles 1 to 3 fill SmartBeaconing[0] to [2]. A value above 255 throws and
			// stops all the assignments after it.
			currSetInfo.AprsInfo.SmartBeaconing[0].LowSpeed = Convert.ToByte(model.SmartBeaconing1_LowSpeed);
			currSetInfo.AprsInfo.SmartBeaconing[0].HighSpeed = Convert.ToByte(model.SmartBeaconing1_HighSpeed);
			currSetInfo.AprsInfo.SmartBeaconing[0].SlowRate = Convert.ToByte(model.SmartBeaconing1_SlowRate);
			currSetInfo.AprsInfo.SmartBeaconing[0].FastRate = Convert.ToByte(model.SmartBeaconing1_FastRate);
			currSetInfo.AprsInfo.SmartBeaconing[0].TurnAngle = Convert.ToByte(model.SmartBeaconing1_TurnAngle);
			currSetInfo.AprsInfo.SmartBeaconing[0].TurnSlope = Convert.ToByte(model.SmartBeaconing1_TurnSlope);
			currSetInfo.AprsInfo.SmartBeaconing[0].TurnTime = Convert.ToByte(model.SmartBeaconing1_TurnTime);
			currSetInfo.AprsInfo.SmartBeaconing[1].LowSpeed = Convert.ToByte(model.SmartBeaconing2_LowSpeed);
			currSetInfo.AprsInfo.SmartBeaconing[1].HighSpeed = Convert.ToByte(model.SmartBeaconing2_HighSpeed);
			currSetInfo.AprsInfo.SmartBeaconing[1].SlowRate = Convert.ToByte(model.SmartBeaconing2_SlowRate);
			currSetInfo.AprsInfo.SmartBeaconing[1].FastRate = Convert.ToByte(model.SmartBeaconing2_FastRate);
			currSetInfo.AprsInfo.SmartBeaconing[1].TurnAngle = Convert.ToByte(model.SmartBeaconing2_TurnAngle);
			currSetInfo.AprsInfo.SmartBeaconing[1].TurnSlope = Convert.ToByte(model.SmartBeaconing2_TurnSlope);
			currSetInfo.AprsInfo.SmartBeaconing[1].TurnTime = Convert.ToByte(model.SmartBeaconing2_TurnTime);
			currSetInfo.AprsInfo.SmartBeaconing[2].LowSpeed = Convert.ToByte(model.SmartBeaconing3_LowSpeed);
			currSetInfo.AprsInfo.SmartBeaconing[2].HighSpeed = Convert.ToByte(model.SmartBeaconing3_HighSpeed);
			currSetInfo.AprsInfo.SmartBeaconing[2].SlowRate = Convert.ToByte(model.SmartBeaconing3_SlowRate);
			currSetInfo.AprsInfo.SmartBeaconing[2].FastRate = Convert.ToByte(model.SmartBeaconing3_FastRate);
			currSetInfo.AprsInfo.SmartBeaconing[2].TurnAngle = Convert.ToByte(model.SmartBeaconing3_TurnAngle);
			currSetInfo.AprsInfo.SmartBeaconing[2].TurnSlope = Convert.ToByte(model.SmartBeaconing3_TurnSlope);
			currSetInfo.AprsInfo.SmartBeaconing[2].TurnTime = Convert.ToByte(model.SmartBeaconing3_TurnTime);
		}
		catch (Exception ex)
		{
			// Logs the message and the stack trace, then returns the image with the fields written
			// before the failure.
			LogsUtil.Error("NR40NewWriteUtil_WriteAprsParam_Msg:" + ex.Message + "  StackTrace:" + ex.StackTrace);
		}
		return currSetInfo;
	}

	/// <summary>
	/// Writes the digital APRS report settings and rebuilds the DIG_APRS_CH table from the page
	/// list.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteAprsDigit(this NR40NewDataModel.NewProgramData currSetInfo, NR40_AprsDigit model)
	{
		if (model == null)
		{
			return currSetInfo;
		}
		try
		{
			// A false DigPttReportType writes 1 into positions 5 to 4 of SysFlag_1, and true
			// writes 0.
			currSetInfo.AprsInfo.SysFlag_1 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_1, 5, 4, Convert.ToByte(!model.DigPttReportType ? 1 : 0));
			currSetInfo.AprsInfo.DigRptDelay = Convert.ToByte(model.DigRptDelay);
			// Sized to the destination, so slots without a configured entry are copied as default
			// values and overwrite existing ones.
			NR40NewDataModel.DIG_APRS_t[] array = new NR40NewDataModel.DIG_APRS_t[currSetInfo.AprsInfo.DIG_APRS_CH.Length];
			// A null or empty list therefore resets every slot of DIG_APRS_CH to a default record.
			if (model.AprsDigitObjList != null && model.AprsDigitObjList.Count > 0)
			{
				for (int i = 0; i < model.AprsDigitObjList.Count; i++)
				{
					// Entries past the table size are dropped, e.g. with 8 slots a tenth entry is
					// ignored.
					if (i >= array.Length)
					{
						break;
					}
					NR40_AprsDigitObj nR40_AprsDigitObj = model.AprsDigitObjList[i];
					// Each entry starts from a freshly constructed record, so nothing from the
					// previous slot content survives.
					NR40NewDataModel.DIG_APRS_t dIG_APRS_t = new NR40NewDataModel.DIG_APRS_t(1);
					// ReportChannel must fit a ushort and ReportSlot must fit a byte, or the
					// conversion throws.
					dIG_APRS_t.Channel = Convert.ToUInt16(nR40_AprsDigitObj.ReportChannel);
					dIG_APRS_t.Slot = Convert.ToByte(nR40_AprsDigitObj.ReportSlot);
					// A negative contact ID is stored as 1.
					dIG_APRS_t.ID_Code = Convert.ToUInt32((nR40_AprsDigitObj.APRSContactID < 0) ? 1 : nR40_AprsDigitObj.APRSContactID);
					dIG_APRS_t.Id_Type = Convert.ToByte(nR40_AprsDigitObj.CallType);
					array[i] = dIG_APRS_t;
				}
			}
			// The copy runs only after the loop, so a failure in any entry leaves DIG_APRS_CH
			// exactly as it was.
			Array.Copy(array, currSetInfo.AprsInfo.DIG_APRS_CH, array.Length);
		}
		catch (Exception ex)
		{
			LogsUtil.Error("NR40NewWriteUtil_WriteAprsDigit_Msg:" + ex.Message + "  StackTrace:" + ex.StackTrace);
		}
		return currSetInfo;
	}

	/// <summary>
	/// Writes the analog APRS side: callsign, symbol, beacon texts, receive filters and the
	/// digipeater paths.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteAprsSimulat(this NR40NewDataModel.NewProgramData currSetInfo, NR40_AprsSimulate model)
	{
		if (model == null)
		{
			return currSetInfo;
		}
		try
		{
			// Bits 2 and 3 are set to 1 when the analog PTT report flag is false, and to 0
			// otherwise.
			currSetInfo.AprsInfo.SysFlag_1 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_1, 3, 2, Convert.ToByte(!model.AnaPttReportType ? 1 : 0));
			// The callsign text is converted by AprsUtil with a size of 8, and the SSID is stored
			// as a separate byte.
			currSetInfo.AprsInfo.CallSign.Sign = AprsUtil.CallSignStrToData(model.AprsCommon_CallsignCode, 8);
			currSetInfo.AprsInfo.CallSign.Ssid = Convert.ToByte(model.AprsCommon_CallsignSsId);
			// .Value throws when MySymbol is null. Everything after it, including the filters and
			// paths, is then left unwritten and the error is logged.
			currSetInfo.AprsInfo.FixSymbol = (ushort)model.MySymbol.Value;
			currSetInfo.AprsInfo.PosCommentType = Convert.ToByte(model.AprsCommon_PositionComment);
			// The status text and the comment text are each converted with a size of 64.
			currSetInfo.AprsInfo.BeaconStatusText = AprsUtil.StringToData(model.BeaconStatusText, 64);
			currSetInfo.AprsInfo.BeaconCommentText = AprsUtil.StringToData(model.CommentText, 64);
			// Each receive filter is one bit. MicE through Message fill positions 0 to 7 of
			// SysFlag_5, and Other takes position 0 of SysFlag_6.
			currSetInfo.AprsInfo.SysFlag_5 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_5, 0, 0, Convert.ToByte(model.AprsFilter_MicE));
			currSetInfo.AprsInfo.SysFlag_5 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_5, 1, 1, Convert.ToByte(model.AprsFilter_Position));
			currSetInfo.AprsInfo.SysFlag_5 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_5, 2, 2, Convert.ToByte(model.AprsFilter_Weather));
			currSetInfo.AprsInfo.SysFlag_5 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_5, 3, 3, Convert.ToByte(model.AprsFilter_Object));
			currSetInfo.AprsInfo.SysFlag_5 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_5, 4, 4, Convert.ToByte(model.AprsFilter_Item));
			currSetInfo.AprsInfo.SysFlag_5 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_5, 5, 5, Convert.ToByte(model.AprsFilter_Status));
			currSetInfo.AprsInfo.SysFlag_5 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_5, 6, 6, Convert.ToByte(model.AprsFilter_NMEA));
			currSetInfo.AprsInfo.SysFlag_5 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_5, 7, 7, Convert.ToByte(model.AprsFilter_Message));
			currSetInfo.AprsInfo.SysFlag_6 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_6, 0, 0, Convert.ToByte(model.AprsFilter_Other));
			// DigitalPath fills the high nibble, positions 7 to 4, of SysFlag_6.
			currSetInfo.AprsInfo.SysFlag_6 = DataConvertUtil.SetBits(currSetInfo.AprsInfo.SysFlag_6, 7, 4, Convert.ToByte(model.DigitalPath));
			// Paths P1 to P4 have two callsign slots each, and F1 and F2 have eight each. The
			// DIGI_PATH arrays must be at least that long, or the indexing throws.
			currSetInfo.AprsInfo.DIGI_PATH_P1[0].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_P1_1, 8);
			currSetInfo.AprsInfo.DIGI_PATH_P1[1].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_P1_2, 8);
			currSetInfo.AprsInfo.DIGI_PATH_P2[0].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_P2_1, 8);
			currSetInfo.AprsInfo.DIGI_PATH_P2[1].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_P2_2, 8);
			currSetInfo.AprsInfo.DIGI_PATH_P3[0].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_P3_1, 8);
			currSetInfo.AprsInfo.DIGI_PATH_P3[1].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_P3_2, 8);
			currSetInfo.AprsInfo.DIGI_PATH_P4[0].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_P4_1, 8);
			currSetInfo.AprsInfo.DIGI_PATH_P4[1].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_P4_2, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F1[0].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_1, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F1[1].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_2, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F1[2].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_3, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F1[3].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_4, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F1[4].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_5, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F1[5].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_6, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F1[6].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_7, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F1[7].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_8, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F2[0].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_1, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F2[1].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_2, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F2[2].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_3, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F2[3].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_4, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F2[4].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_5, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F2[5].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_6, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F2[6].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_7, 8);
			currSetInfo.AprsInfo.DIGI_PATH_F2[7].Sign = AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_8, 8);
			// SSIDs are written only after every callsign, so a failing callsign conversion leaves
			// all path SSIDs unchanged.
			currSetInfo.AprsInfo.DIGI_PATH_P1[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P1_1);
			currSetInfo.AprsInfo.DIGI_PATH_P1[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P1_2);
			currSetInfo.AprsInfo.DIGI_PATH_P2[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P2_1);
			currSetInfo.AprsInfo.DIGI_PATH_P2[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P2_2);
			currSetInfo.AprsInfo.DIGI_PATH_P3[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P3_1);
			currSetInfo.AprsInfo.DIGI_PATH_P3[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P3_2);
			currSetInfo.AprsInfo.DIGI_PATH_P4[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P4_1);
			currSetInfo.AprsInfo.DIGI_PATH_P4[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P4_2);
			currSetInfo.AprsInfo.DIGI_PATH_F1[0].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_1);
			currSetInfo.AprsInfo.DIGI_PATH_F1[1].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_2);
			currSetInfo.AprsInfo.DIGI_PATH_F1[2].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_3);
			currSetInfo.AprsInfo.DIGI_PATH_F1[3].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_4);
			currSetInfo.AprsInfo.DIGI_PATH_F1[4].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_5);
			currSetInfo.AprsInfo.DIGI_PATH_F1[5].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_6);
			currSetInfo.AprsInfo.DIGI_PATH_F1[6].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_7);
			currSetInfo.AprsInfo.DIGI_PATH_F1[7].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_8);
			currSetInfo.AprsInfo.DIGI_PATH_F2[0].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_1);
			currSetInfo.AprsInfo.DIGI_PATH_F2[1].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_2);
			currSetInfo.AprsInfo.DIGI_PATH_F2[2].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_3);
			currSetInfo.AprsInfo.DIGI_PATH_F2[3].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_4);
			currSetInfo.AprsInfo.DIGI_PATH_F2[4].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_5);
			currSetInfo.AprsInfo.DIGI_PATH_F2[5].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_6);
			currSetInfo.AprsInfo.DIGI_PATH_F2[6].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_7);
			currSetInfo.AprsInfo.DIGI_PATH_F2[7].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_8);
		}
		catch (Exception ex)
		{
			LogsUtil.Error("NR40NewWriteUtil_WriteAprsSimulat_Msg:" + ex.Message + "  StackTrace:" + ex.StackTrace);
		}
		return currSetInfo;
	}

	/// <summary>
	/// Loads the raw register bytes first. The settings below then adjust single bits within them.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteCommSetOther(this NR40NewDataModel.NewProgramData currSetInfo, NR40_CommSetOther model)
	{
		// The null check runs before the try. A null model returns with no register loaded, so
		// later bit edits work on whatever bytes the image already held.
		if (model == null)
		{
			return currSetInfo;
		}
		try
		{
			// RADIO1 to RADIO6 and RADIO12 are held in RadioInfo. RADIO7 to RADIO11, RADIO13 and
			// RADIO14 are held in CommSetOther.
			currSetInfo.commSetting.RadioInfo.RADIO1 = model.Radio1;
			currSetInfo.commSetting.RadioInfo.RADIO2 = model.Radio2;
			currSetInfo.commSetting.RadioInfo.RADIO3 = model.Radio3;
			currSetInfo.commSetting.RadioInfo.RADIO4 = model.Radio4;
			currSetInfo.commSetting.RadioInfo.RADIO5 = model.Radio5;
			currSetInfo.commSetting.RadioInfo.RADIO6 = model.Radio6;
			currSetInfo.commSetting.RadioInfo.RADIO12 = model.Radio12;
			currSetInfo.commSetting.CommSetOther.RADIO7 = model.Radio7;
			currSetInfo.commSetting.CommSetOther.RADIO8 = model.Radio8;
			currSetInfo.commSetting.CommSetOther.RADIO9 = model.Radio9;
			currSetInfo.commSetting.CommSetOther.RADIO10 = model.Radio10;
			currSetInfo.commSetting.CommSetOther.RADIO11 = model.Radio11;
			currSetInfo.commSetting.CommSetOther.RADIO13 = model.Radio13;
			currSetInfo.commSetting.CommSetOther.RADIO14 = model.Radio14;
			// The display modes and the main and sub channel are forced to fixed values on the
			// model before they are encoded, so page input for them has no effect.
			model.DisplayAMode = 0;
			model.DisplayBMode = 0;
			model.MainChannel = 0;
			model.SubChannel = false;
			// With DisplayAMode and DisplayBMode forced to 0, positions 1 to 0 and 3 to 2 of
			// RADIO1 are always cleared.
			currSetInfo.commSetting.RadioInfo.RADIO1 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO1, 1, 0, Convert.ToByte(model.DisplayAMode));
			currSetInfo.commSetting.RadioInfo.RADIO1 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO1, 3, 2, Convert.ToByte(model.DisplayBMode));
			// MainChannel was just set to 0, so this branch is taken and position 6 of RADIO9 is
			// cleared. SubChannel false then sets position 7.
			if (model.MainChannel.HasValue)
			{
				currSetInfo.commSetting.CommSetOther.RADIO9 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO9, 6, 6, Convert.ToByte(model.MainChannel));
			}
			// Inverted: SubChannel false sets bit 7.
			currSetInfo.commSetting.CommSetOther.RADIO9 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO9, 7, 7, Convert.ToByte(!model.SubChannel));
			// Auto relay modes fill positions 1 to 0 of RADIO7 for side A and of RADIO8 for side
			// B. Unset values give 0.
			currSetInfo.commSetting.CommSetOther.RADIO7 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO7, 1, 0, Convert.ToByte(model.AutoRelay_A.GetValueOrDefault()));
			currSetInfo.commSetting.CommSetOther.RADIO8 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO8, 1, 0, Convert.ToByte(model.AutoRelay_B.GetValueOrDefault()));
			// The UHF and VHF auto repeater choices are plain bytes, 0 when unset.
			currSetInfo.commSetting.CommSetOther.AutoRptUHF = Convert.ToByte(model.AutoRelay_UHF.GetValueOrDefault());
			currSetInfo.commSetting.CommSetOther.AutoRptVHF = Convert.ToByte(model.AutoRelay_VHF.GetValueOrDefault());
			// Timed relay detection takes position 6 of RADIO7. Its interval and reconnection
			// count are kept in separate bytes.
			currSetInfo.commSetting.CommSetOther.RADIO7 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO7, 6, 6, Convert.ToByte(model.TimedRelayDetection ? 1 : 0));
			currSetInfo.commSetting.CommSetOther.RptCheck_Interval = Convert.ToByte(model.DetectionTime.GetValueOrDefault());
			currSetInfo.commSetting.CommSetOther.RptCheck_Reconnections = Convert.ToByte(model.RelayReconnectionTimes.GetValueOrDefault());
			// The out-of-range tone fills positions 1 to 0 of RADIO9. Auto roaming takes position
			// 2 and its start condition position 3.
			currSetInfo.commSetting.CommSetOther.RADIO9 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO9, 1, 0, Convert.ToByte(model.RelayOutRangeTone));
			currSetInfo.commSetting.CommSetOther.RptOutOfRang_Reminder = Convert.ToByte(model.HeavyEdgeCount.GetValueOrDefault());
			currSetInfo.commSetting.CommSetOther.RADIO9 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO9, 2, 2, Convert.ToByte(model.AutoRoaming));
			currSetInfo.commSetting.CommSetOther.RADIO9 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO9, 3, 3, Convert.ToByte(model.StartConditions));
			// The roaming interval, the wait time and the roaming zone list are plain bytes, 0
			// when unset.
			currSetInfo.commSetting.CommSetOther.AutoRoaming_Interval = Convert.ToByte(model.RoamingTiming.GetValueOrDefault());
			currSetInfo.commSetting.CommSetOther.RoamingEffectWaitTime = Convert.ToByte(model.EffectiveWaitTime.GetValueOrDefault());
			currSetInfo.commSetting.CommSetOther.Roaming_ZoneList = Convert.ToByte(model.RoamingArea.GetValueOrDefault());
			// Repeater and scan limits are decimal MHz times 100000, cast to uint, e.g. 136.0
			// becomes 13600000. A result outside the uint range throws OverflowException and ends
			// the section.
			currSetInfo.commSetting.CommSetOther.RptVHF_MinFrequency = (uint)(model.MinVal_VHF * 100000m);
			currSetInfo.commSetting.CommSetOther.RptVHF_MaxFrequency = (uint)(model.MaxVal_VHF * 100000m);
			currSetInfo.commSetting.CommSetOther.RptUHF_MinFrequency = (uint)(model.MinVal_UHF * 100000m);
			currSetInfo.commSetting.CommSetOther.RptUHF_MaxFrequency = (uint)(model.MaxVal_UHF * 100000m);
			currSetInfo.commSetting.CommSetOther.ScanVHF_MinFrequency = (uint)(model.S_Frequency_VHF * 100000m);
			currSetInfo.commSetting.CommSetOther.ScanVHF_MaxFrequency = (uint)(model.E_Frequency_VHF * 100000m);
			currSetInfo.commSetting.CommSetOther.ScanUHF_MinFrequency = (uint)(model.S_Frequency_UHF * 100000m);
			currSetInfo.commSetting.CommSetOther.ScanUHF_MaxFrequency = (uint)(model.E_Frequency_UHF * 100000m);
			// The SMS alert and the call tone are plain bytes, 0 when unset.
			currSetInfo.commSetting.CommSetOther.SMS_Alert = Convert.ToByte(model.SMSTips.GetValueOrDefault());
			currSetInfo.commSetting.CommSetOther.Call_Tone = Convert.ToByte(model.CallRromptTone.GetValueOrDefault());
			// GPS on takes position 4 of RADIO10.
			currSetInfo.commSetting.CommSetOther.RADIO10 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO10, 4, 4, Convert.ToByte(model.IsOpen_GPS));
			currSetInfo.commSetting.CommSetOther.Time_Zone = Convert.ToByte(model.TimeZone.GetValueOrDefault());
			// WriteSetRadio, which GetAllInfo calls after this, also writes Language, deriving it
			// from VoiceSwitch. Its value replaces this one unless that section fails first.
			currSetInfo.commSetting.CommSetOther.Language = Convert.ToByte(model.Language.GetValueOrDefault());
			currSetInfo.commSetting.CommSetOther.AnalogCallHoldTime = Convert.ToByte(model.HoldingTime.GetValueOrDefault());
			// The A and B priority zones and the mute timer are plain bytes.
			currSetInfo.commSetting.CommSetOther.Priority_ZoneA = Convert.ToByte(model.PriorityArea_A.GetValueOrDefault());
			currSetInfo.commSetting.CommSetOther.Priority_ZoneB = Convert.ToByte(model.PriorityArea_B.GetValueOrDefault());
			currSetInfo.commSetting.CommSetOther.MuteTiming = Convert.ToByte(model.TimedSilence.GetValueOrDefault());
			// WorkMode replaces bits 6-5, so the mode bits read from the radio don't persist.
			currSetInfo.commSetting.CommSetOther.RADIO13 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO13, 6, 5, (byte)model.WorkMode.GetValueOrDefault());
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Writes the boot screen, boot password and boot channel options into RADIO4, RADIO5 and the
	/// power-on text fields.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WritePowerOption(this NR40NewDataModel.NewProgramData currSetInfo, NR40_PowerOption powerOption)
	{
		if (powerOption == null)
		{
			return currSetInfo;
		}
		try
		{
			// The boot interface fills positions 1 to 0 of RADIO4, and only when it is set.
			if (powerOption.BootInterface.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.RADIO4 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO4, 1, 0, Convert.ToByte(powerOption.BootInterface));
			}
			// An empty boot text leaves the previous 16-byte text in place instead of clearing it.
			if (!string.IsNullOrEmpty(powerOption.BootCharacter))
			{
				currSetInfo.commSetting.CommSetOther.PowerOnDispChar1 = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(powerOption.BootCharacter), 16);
			}
			if (!string.IsNullOrEmpty(powerOption.BootCharacter2))
			{
				currSetInfo.commSetting.CommSetOther.PowerOnDispChar2 = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(powerOption.BootCharacter2), 16);
			}
			// Bit 2 (value 4) follows the boot password checkbox.
			currSetInfo.commSetting.RadioInfo.RADIO4 = NR40CpsUtil.GetDataFromCheckboxWithByte(powerOption.IsUseBootPwd, currSetInfo.commSetting.RadioInfo.RADIO4, 4, 0);
			// An empty boot password likewise keeps the stored one, even when the checkbox above
			// is ticked.
			if (!string.IsNullOrEmpty(powerOption.BootPwd))
			{
				currSetInfo.commSetting.CommSetOther.PowerOnPassWord = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(powerOption.BootPwd), 16);
			}
			// Inverted: the default boot channel clears bit 3, and a chosen boot channel sets it.
			currSetInfo.commSetting.RadioInfo.RADIO4 = (powerOption.DefaultBootChannel ? ((byte)(currSetInfo.commSetting.RadioInfo.RADIO4 & 0xF7)) : ((byte)(currSetInfo.commSetting.RadioInfo.RADIO4 | 8)));
			if (powerOption.BootChannel_A.HasValue)
			{
				// Boot channels are cast to ushort and are not checked against the channel list.
				currSetInfo.commSetting.RadioInfo.BandA_Chanel = (ushort)powerOption.BootChannel_A.Value;
			}
			if (powerOption.BootChannel_B.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.BandB_Chanel = (ushort)powerOption.BootChannel_B.Value;
			}
			// The GPS boot test takes position 7 of RADIO5.
			currSetInfo.commSetting.RadioInfo.RADIO5 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO5, 7, 7, Convert.ToByte(powerOption.GPS_BootTest));
			return currSetInfo;
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Builds one zone record per list entry and sets its A and B channels. Zone_SUM is set before
	/// the copy, so a list longer than the destination throws at Array.Copy and leaves the count
	/// written but no zones copied.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteZoneList(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_Zone> zoneList, List<NR40_Channel> channelData)
	{
		try
		{
			if (zoneList == null)
			{
				return currSetInfo;
			}
			// Zone_SUM is the full list count. A list of more than 255 entries throws here, before
			// any zone is built.
			currSetInfo.GroupNumberInfo.Zone_SUM = Convert.ToByte(zoneList.Count);
			// Records are built in a local array sized to the list, so the zone table is only
			// touched by the final copy.
			NR40NewDataModel.StZone[] array = new NR40NewDataModel.StZone[zoneList.Count];
			for (int i = 0; i < zoneList.Count; i++)
			{
				// Each zone starts from a freshly constructed record. Its ZoneChanel length limits
				// how many members are stored.
				NR40NewDataModel.StZone stZone = new NR40NewDataModel.StZone(1);
				NR40_Zone model = zoneList[i];
				stZone.ZoneAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.ZoneAlias), 16);
				// ZoneSN is cast to ushort as given.
				stZone.ZoneSN = (ushort)model.ZoneSN;
				// The A and B start channels both use ZoneBandAChannel, and only when that channel
				// number exists among the channels.
				if (channelData != null && model.ZoneBandAChannel.HasValue && channelData.Any((NR40_Channel l) => l.RealChNum.HasValue && l.RealChNum.Equals(model.ZoneBandAChannel)))
				{
					stZone.ZoneBandAChanel = (ushort)model.ZoneBandAChannel.Value;
					stZone.ZoneBandBChanel = (ushort)model.ZoneBandAChannel.Value;
				}
				else if (channelData != null && channelData.Count > 0)
				{
					// With no valid member, the zone is reduced to the first channel. Otherwise
					// unknown members are dropped. Either way the model's list is rewritten.
					if (model.ZoneChannel == null || !model.ZoneChannel.Any((int l) => channelData.Any((NR40_Channel k) => k.RealChNum.HasValue && k.RealChNum.Equals(l))))
					{
						model.ZoneChannel = new List<int> {
							channelData.First().RealChNum.GetValueOrDefault()
						};
					}
					else
					{
						// Unlike scan members, zone members are compared to RealChNum directly,
						// with no +1. For example, with RealChNum values 0, 1 and 2, a ZoneChannel
						// of { 5, 1, 2 } becomes { 1, 2 }, both start channels become 1 and
						// ZoneCh_Sum is 2. FindAll keeps both the order and any duplicates.
						model.ZoneChannel = model.ZoneChannel.FindAll((int l) => channelData.Any((NR40_Channel k) => k.RealChNum.Equals(l)));
					}
					// The first remaining member becomes both the A and the B start channel.
					stZone.ZoneBandAChanel = (ushort)model.ZoneChannel.First();
					stZone.ZoneBandBChanel = stZone.ZoneBandAChanel;
				}
				// 65535 entries are not counted as members.
				stZone.ZoneCh_Sum = (ushort)((model.ZoneChannel?.Count((int l) => l != 65535)) ?? 0);
				// A list of exactly the slot count replaces the array. Shorter lists overwrite
				// only the leading slots, and the rest keep the defaults from StZone(1).
				if (model.ZoneChannel != null && model.ZoneChannel.Count == stZone.ZoneChanel.Length)
				{
					// The whole list replaces the array only when its length equals the slot
					// count, so the record keeps the same length.
					stZone.ZoneChanel = ((model.ZoneChannel != null && model.ZoneChannel.Any()) ? model.ZoneChannel.Select((int l) => (ushort)l).ToArray() : Array.Empty<ushort>());
				}
				else if (model.ZoneChannel != null && model.ZoneChannel.Any())
				{
					for (int j = 0; j < model.ZoneChannel.Count; j++)
					{
						if (j >= stZone.ZoneChanel.Length)
						{
							break;
						}
						// Members past the slot count are cut off.
						stZone.ZoneChanel[j] = (ushort)model.ZoneChannel[j];
					}
				}
				array[i] = stZone;
			}
			// Copies into the start of zoneData.Zone. Slots after the last zone keep their
			// previous contents.
			Array.Copy(array, currSetInfo.zoneData.Zone, array.Length);
		}
		catch (Exception ex)
		{
			LogsUtil.Error("NR40WriteUtil:WriteZoneList 报错信息：" + ex.StackTrace);
		}
		return currSetInfo;
	}

	/// <summary>
	/// Places each channel at its RealChNum slot when that number is below ChanelList.Length, and
	/// otherwise at its list position. A channel with no number gets its list index, written back
	/// to the model.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteChannelInfo(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_Channel> channelList, ref NR40CpsModel NR40ConfigModel)
	{
		try
		{
			if (channelList == null)
			{
				return currSetInfo;
			}
			// An empty list leaves the channel records and ChanelList untouched.
			if (channelList.Count == 0)
			{
				return currSetInfo;
			}
			// The local array has one record per ChanelInfo slot. The final copy therefore writes
			// every slot, and slots with no channel become default records.
			NR40NewDataModel.StChanel[] array = new NR40NewDataModel.StChanel[currSetInfo.channelData.ChanelInfo.Length];
			for (int i = 0; i < channelList.Count; i++)
			{
				NR40_Channel nR40_Channel = channelList[i];
				// Keeps an existing number and numbers an unnumbered channel by its position, e.g.
				// the fourth channel with no number gets 3. The number is written back to the
				// caller's model.
				nR40_Channel.RealChNum = nR40_Channel.RealChNum.GetValueOrDefault(i);
				// ChannelUtil builds the image record from the page channel, and its conversion
				// rules live there.
				NR40NewDataModel.StChanel newWriteChannelInfo = ChannelUtil.GetNewWriteChannelInfo(nR40_Channel);
				int? realChNum = nR40_Channel.RealChNum;
				int num = currSetInfo.channelData.ChanelList.Length;
				// A negative number passes this test and then throws at the index below, which
				// ends the section before anything is copied.
				if (!(realChNum.GetValueOrDefault() < num & realChNum.HasValue))
				{
					// A number out of range falls back to the list position. If two channels land
					// in the same slot, the later one wins.
					array[i] = newWriteChannelInfo;
					continue;
				}
				NR40NewDataModel.StChanel[] array2 = array;
				realChNum = nR40_Channel.RealChNum;
				array2[realChNum.Value] = newWriteChannelInfo;
			}
			// Records which channel numbers are in use, taken from the numbers filled in above.
			currSetInfo.channelData.ChanelList = H1CpsUtil.SetChannelNum(currSetInfo.channelData.ChanelList, channelList.Select((NR40_Channel l) => l.RealChNum.GetValueOrDefault()).ToList());
			Array.Copy(array, currSetInfo.channelData.ChanelInfo, array.Length);
		}
		catch (Exception)
		{
			// A failure inside the loop leaves both ChanelList and ChanelInfo as they were,
			// because both are assigned after it. Nothing is logged.
			return currSetInfo;
		}
		return currSetInfo;
	}

	/// <summary>
	/// Writes the basic DMR block and the DMR-related register bits. The null check is inside the
	/// try, and a failed conversion returns the image without logging.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteDMRSetting(this NR40NewDataModel.NewProgramData currSetInfo, NR40_DMRSetting model)
	{
		try
		{
			if (model == null)
			{
				return currSetInfo;
			}
			// MachineID must fit a uint, so Convert.ToUInt32 throws for a negative ID.
			currSetInfo.BasicDMR.RadioID = Convert.ToUInt32(model.MachineID);
			// The NumericUpDown values map to preamble duration, group and private hang times, and
			// wakeup retries. The hang times are cast to ushort and are 0 when unset.
			currSetInfo.BasicDMR.TxPreambleDuration = Convert.ToByte(model.NumericUpDown1);
			currSetInfo.BasicDMR.GroupCallHangTime = (ushort)model.NumericUpDown2.GetValueOrDefault();
			currSetInfo.BasicDMR.PrivateCallHangTime = (ushort)model.NumericUpDown3.GetValueOrDefault();
			currSetInfo.BasicDMR.WakeupRetries = Convert.ToByte(model.NumericUpDown5);
			// CheckBox1 to CheckBox8 set SystemFlag positions 7 down to 0, so the whole byte is
			// rebuilt, e.g. only CheckBox1 and CheckBox8 ticked gives 0x81.
			currSetInfo.BasicDMR.SystemFlag = (model.CheckBox1 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | 0x80u) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & 0x7Fu));
			currSetInfo.BasicDMR.SystemFlag = (model.CheckBox2 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | 0x40u) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & 0xBFu));
			currSetInfo.BasicDMR.SystemFlag = (model.CheckBox3 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | 0x20u) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & 0xDFu));
			currSetInfo.BasicDMR.SystemFlag = (model.CheckBox4 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | 0x10u) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & 0xEFu));
			currSetInfo.BasicDMR.SystemFlag = (model.CheckBox5 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | 8u) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & 0xF7u));
			currSetInfo.BasicDMR.SystemFlag = (model.CheckBox6 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | 4u) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & 0xFBu));
			currSetInfo.BasicDMR.SystemFlag = (model.CheckBox7 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | 2u) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & 0xFDu));
			currSetInfo.BasicDMR.SystemFlag = (model.CheckBox8 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | 1u) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & 0xFEu));
			// The digital monitor switch fills positions 1 to 0 of DigMoniFlag, and the colour
			// code, ID and slot hold options fill positions 2, 3 and 4.
			currSetInfo.commSetting.CommSetOther.DigMoniFlag = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.DigMoniFlag, 1, 0, Convert.ToByte(model.DigitalMoniSwitch));
			currSetInfo.commSetting.CommSetOther.DigMoniFlag = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.DigMoniFlag, 2, 2, Convert.ToByte(model.DigitalMoniColorCode));
			currSetInfo.commSetting.CommSetOther.DigMoniFlag = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.DigMoniFlag, 3, 3, Convert.ToByte(model.DigitalMoniID));
			currSetInfo.commSetting.CommSetOther.DigMoniFlag = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.DigMoniFlag, 4, 4, Convert.ToByte(model.DigitalMoniSoltHold));
			// The recording delay is a plain byte. TalkAlias then takes position 5 of RADIO5.
			currSetInfo.commSetting.RadioInfo.RecodeDelayTime = Convert.ToByte(model.RecodeDelay);
			currSetInfo.commSetting.RadioInfo.RADIO5 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO5, 5, 5, Convert.ToByte(model.TalkAlias));
			// The RX alias (positions 5 to 4 of RADIO8) and the alias format (positions 1 to 0 of
			// RADIO5) are written only when they are set.
			if (model.RxAlias.HasValue)
			{
				currSetInfo.commSetting.CommSetOther.RADIO8 = DataConvertUtil.SetBits(currSetInfo.commSetting.CommSetOther.RADIO8, 5, 4, Convert.ToByte(model.RxAlias));
			}
			if (model.AliasFomat.HasValue)
			{
				currSetInfo.commSetting.RadioInfo.RADIO5 = DataConvertUtil.SetBits(currSetInfo.commSetting.RadioInfo.RADIO5, 1, 0, Convert.ToByte(model.AliasFomat));
			}
		}
		catch (Exception)
		{
			return currSetInfo;
		}
		return currSetInfo;
	}

	/// <summary>
	/// Writes one key record per entry. Aliases and IDs are assigned by position, not taken from
	/// the page.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteEncryptInfo(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_EncryptInfo> encryptInfoList)
	{
		try
		{
			if (encryptInfoList == null)
			{
				return currSetInfo;
			}
			// Encrypt_SUM is set first, so a later failure leaves the new count in place with no
			// key records copied.
			currSetInfo.GroupNumberInfo.Encrypt_SUM = Convert.ToByte(encryptInfoList.Count);
			NR40NewDataModel.StEncrypt[] array = new NR40NewDataModel.StEncrypt[encryptInfoList.Count];
			for (int i = 0; i < encryptInfoList.Count; i++)
			{
				NR40NewDataModel.StEncrypt stEncrypt = new NR40NewDataModel.StEncrypt(1);
				NR40_EncryptInfo nR40_EncryptInfo = encryptInfoList[i];
				// Overwrites the model's alias with a sequential name, e.g. the third key becomes
				// "Encrpt 3".
				nR40_EncryptInfo.EncryptAlias = $"Encrpt {i + 1}";
				stEncrypt.EncryptAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_EncryptInfo.EncryptAlias), 16);
				// EncryptID is the zero-based position, e.g. the third key gets 2.
				stEncrypt.EncryptID = (ushort)i;
				// The byte length is half the hex digit count, rounded up, e.g. 5 digits give 3
				// bytes.
				stEncrypt.Length = (string.IsNullOrEmpty(nR40_EncryptInfo.EncryptPassword) ? ((byte)0) : ((byte)((nR40_EncryptInfo.EncryptPassword.Length % 2 > 0) ? (nR40_EncryptInfo.EncryptPassword.Length / 2 + 1) : (nR40_EncryptInfo.EncryptPassword.Length / 2))));
				if (!string.IsNullOrEmpty(nR40_EncryptInfo.EncryptPassword))
				{
					// The decoded key is copied into the start of EncryptData. A key longer than
					// that array throws and ends the section.
					byte[] array2 = DataConvertUtil.HexStrTobyte(nR40_EncryptInfo.EncryptPassword);
					Array.Copy(array2, stEncrypt.EncryptData, array2.Length);
				}
				// A missing encryption type is stored as 255.
				stEncrypt.EncryptType = (byte)nR40_EncryptInfo.EncryptType.GetValueOrDefault(255);
				array[i] = stEncrypt;
			}
			// Copies into the front of the key table. Later slots keep their old keys.
			Array.Copy(array, currSetInfo.encryptListData.Encrypt, array.Length);
		}
		catch (Exception)
		{
			return currSetInfo;
		}
		return currSetInfo;
	}

	/// <summary>
	/// Keeps only the members that match a DMR contact and rewrites the model's list. When none
	/// match, the first contact's index is used instead.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteRxGroupList(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_RxGroups> rxGroupList, List<NR40_DMRContact> contacts)
	{
		try
		{
			if (rxGroupList == null)
			{
				return currSetInfo;
			}
			// The group count is set before the records are built. More than 255 groups throws
			// here.
			currSetInfo.GroupNumberInfo.RxGroupsCall_SUM = Convert.ToByte(rxGroupList.Count);
			NR40NewDataModel.StRxGroupList[] array = new NR40NewDataModel.StRxGroupList[rxGroupList.Count];
			for (int i = 0; i < rxGroupList.Count; i++)
			{
				NR40NewDataModel.StRxGroupList stRxGroupList = new NR40NewDataModel.StRxGroupList(1);
				NR40_RxGroups nR40_RxGroups = rxGroupList[i];
				// A null alias is written as an empty one.
				stRxGroupList.RxGroupListAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_RxGroups.Alias ?? ""), 16);
				// With no contacts or no member list, the group is emptied on the model too and
				// written with 0 members.
				if (contacts != null && nR40_RxGroups.RXPeopleList != null && contacts.Count > 0)
				{
					List<int> list = new List<int>();
					// For example, with DataSheetIndex values 0, 1 and 2, members { 1, 3, 7 }
					// become { 1, 3 }: 1 and 3 match indexes 0 and 2, and 7 has no contact.
					foreach (int rx in nR40_RxGroups.RXPeopleList)
					{
						// Members are 1-based while DataSheetIndex is 0-based, hence rx - 1.
						if (contacts.Any((NR40_DMRContact l) => l.DataSheetIndex.Equals(rx - 1)))
						{
							list.Add(rx);
						}
					}
					if (list.Count == 0)
					{
						// This fallback stores a 0-based DataSheetIndex, while the entries kept
						// above are 1-based.
						list = new List<int> {
							contacts.First().DataSheetIndex
						};
					}
					nR40_RxGroups.RXPeopleList = list;
					nR40_RxGroups.RXPeopleCount = nR40_RxGroups.RXPeopleList.Count;
				}
				else
				{
					nR40_RxGroups.RXPeopleList = new List<int>();
					nR40_RxGroups.RXPeopleCount = 0;
				}
				// RxGroupCall_Num takes the pruned count, e.g. 2 for { 1, 3 }.
				stRxGroupList.RxGroupCall_Num = (ushort)nR40_RxGroups.RXPeopleCount;
				// Same layout rule as zones. A list of exactly the slot count replaces
				// ContactList, a shorter list overwrites its leading slots, and members past the
				// slots are dropped.
				if (nR40_RxGroups.RXPeopleList != null && nR40_RxGroups.RXPeopleList.Count == stRxGroupList.ContactList.Length)
				{
					stRxGroupList.ContactList = ((nR40_RxGroups.RXPeopleList != null && nR40_RxGroups.RXPeopleList.Any()) ? nR40_RxGroups.RXPeopleList.Select((int l) => (uint)l).ToArray() : Array.Empty<uint>());
				}
				else if (nR40_RxGroups.RXPeopleList != null && nR40_RxGroups.RXPeopleList.Any())
				{
					for (int j = 0; j < nR40_RxGroups.RXPeopleList.Count; j++)
					{
						if (j >= stRxGroupList.ContactList.Length)
						{
							break;
						}
						stRxGroupList.ContactList[j] = (uint)nR40_RxGroups.RXPeopleList[j];
					}
				}
				array[i] = stRxGroupList;
			}
			// Copies into the front of RxGroupList. Slots after the last group keep their old
			// records.
			Array.Copy(array, currSetInfo.rxGroupListData.RxGroupList, array.Length);
		}
		catch (Exception)
		{
			return currSetInfo;
		}
		return currSetInfo;
	}

	public static NR40NewDataModel.NewProgramData WriteTalkAlias(this NR40NewDataModel.NewProgramData currSetInfo, NR40_TalkAlias model)
	{
		try
		{
			return currSetInfo;
		}
		catch (Exception)
		{
			return currSetInfo;
		}
	}

	public static NR40NewDataModel.NewProgramData WriteRecode(this NR40NewDataModel.NewProgramData currSetInfo, NR40_Recode model)
	{
		return currSetInfo;
	}

	/// <summary>
	/// Writes the FM broadcast settings: stored frequencies, VFO frequency and channel mode.
	/// Frequencies here go through Convert.ToUInt32, which rounds to the nearest integer, while the
	/// other frequency fields in this file are truncated by a cast.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteFM(this NR40NewDataModel.NewProgramData currSetInfo, NR40_Radio fmModel)
	{
		if (fmModel == null)
		{
			return currSetInfo;
		}
		try
		{
			if (fmModel.FMFreqList != null)
			{
				// The list length and each entry's ScanAdd flag are passed to NR40CpsUtil before
				// the frequency array is built.
				currSetInfo.GroupNumberInfo.FmChanelList = NR40CpsUtil.SetRealCount(currSetInfo.GroupNumberInfo.FmChanelList, fmModel.FMFreqList.Count);
				currSetInfo.GroupNumberInfo.FmChanelScanAdd = NR40CpsUtil.SetScanAddCount(currSetInfo.GroupNumberInfo.FmChanelScanAdd, fmModel.FMFreqList.Select((NR40_FMFreq l) => l.ScanAdd).ToList());
				// Fixed at 100 slots. A longer list throws, is caught, and leaves the FM data
				// unchanged.
				uint[] array = new uint[100];
				for (int i = 0; i < fmModel.FMFreqList.Count; i++)
				{
					// MHz times 100000, e.g. 98.1 becomes 9810000.
					array[i] = Convert.ToUInt32(fmModel.FMFreqList[i].Frequency.GetValueOrDefault() * 100000.0);
				}
				// The new array replaces FmChFrequency whole, so unused slots become 0.
				currSetInfo.fmData.FmChFrequency = array;
			}
			// A null VFO frequency is written as 0.
			currSetInfo.fmData.RadioReceive.VfoFrequency = Convert.ToUInt32(fmModel.VFOChannel.GetValueOrDefault() * 100000.0);
			// RadioChannel is stored as one byte, 0 when unset.
			currSetInfo.fmData.RadioReceive.RadioVFO_MR = Convert.ToByte(fmModel.RadioChannel.GetValueOrDefault());
			// A memory channel of 0 or null is treated as 1, and then stored 0-based.
			int? memoryChannel = ((fmModel.RadioMemoryChannel.GetValueOrDefault() == 0) ? new int?(1) : fmModel.RadioMemoryChannel);
			// For example, memory channel 3 is stored as 2, and 0 is stored as 0 after the
			// substitution above.
			currSetInfo.fmData.RadioReceive.RadioChanel = Convert.ToByte(memoryChannel - 1);
			// Radiomonitor goes through Convert.ToByte as given.
			currSetInfo.fmData.RadioReceive.RadioMoni = Convert.ToByte(fmModel.Radiomonitor);
			return currSetInfo;
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Builds one DTMF system record per entry. Nullable timings are written only when set, with
	/// the scaling noted below. Fields left unset keep the values from the freshly constructed
	/// record.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteDTMFSystemList(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_DTMFSystem> DTMFSystemList)
	{
		try
		{
			if (DTMFSystemList == null)
			{
				return currSetInfo;
			}
			// The count is set before the records are built. More than 255 entries throws here.
			currSetInfo.GroupNumberInfo.DtmfSys_SUM = Convert.ToByte(DTMFSystemList.Count);
			NR40NewDataModel.StDtmfSystem[] array = new NR40NewDataModel.StDtmfSystem[DTMFSystemList.Count];
			for (int i = 0; i < DTMFSystemList.Count; i++)
			{
				NR40NewDataModel.StDtmfSystem stDtmfSystem = new NR40NewDataModel.StDtmfSystem(1);
				NR40_DTMFSystem nR40_DTMFSystem = DTMFSystemList[i];
				stDtmfSystem.SystemAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_DTMFSystem.Alias), 16);
				int? num;
				if (nR40_DTMFSystem.DigitSpeed.HasValue)
				{
					num = nR40_DTMFSystem.DigitSpeed;
					// Page index n is stored as (n+1)*5, e.g. 2 becomes 15.
					stDtmfSystem.DigitSpeed = Convert.ToByte(((num + 1) * 5) ?? ((int?)null));
				}
				num = nR40_DTMFSystem.FirstDigitDelayTime;
				if (num.HasValue)
				{
					num = nR40_DTMFSystem.FirstDigitDelayTime;
					// Stored times 10, e.g. 3 becomes 30.
					stDtmfSystem.FirstDigitDelayTime = Convert.ToByte((num * 10) ?? ((int?)null));
				}
				num = nR40_DTMFSystem.FirstDigitTime;
				if (num.HasValue)
				{
					num = nR40_DTMFSystem.FirstDigitTime;
					// Stored as (n+1)*10, e.g. 0 becomes 10.
					stDtmfSystem.FirstDigitTime = Convert.ToByte(((num + 1) * 10) ?? ((int?)null));
				}
				num = nR40_DTMFSystem.ToneE_F_Time;
				if (num.HasValue)
				{
					// The E/F tone time and the D code assignment are stored without scaling.
					stDtmfSystem.ToneE_F_Time = Convert.ToByte(nR40_DTMFSystem.ToneE_F_Time);
				}
				num = nR40_DTMFSystem.DCodeAssignment;
				if (num.HasValue)
				{
					stDtmfSystem.DCodeAssignment = Convert.ToByte(nR40_DTMFSystem.DCodeAssignment);
				}
				// Sidetone takes bit 7 (0x80) of SystemFlag. DTMF signalling is set at position 6
				// further down.
				stDtmfSystem.SystemFlag = (nR40_DTMFSystem.IsSidetone ? Convert.ToByte(stDtmfSystem.SystemFlag | 0x80u) : Convert.ToByte(stDtmfSystem.SystemFlag & 0x7Fu));
				num = nR40_DTMFSystem.GroupCode;
				if (num.HasValue)
				{
					// The group code and the middle code are single bytes.
					stDtmfSystem.GroupCode = Convert.ToByte(nR40_DTMFSystem.GroupCode);
				}
				num = nR40_DTMFSystem.MiddleCode;
				if (num.HasValue)
				{
					stDtmfSystem.MiddleCode = Convert.ToByte(nR40_DTMFSystem.MiddleCode);
				}
				num = nR40_DTMFSystem.DTMFsignalling;
				if (num.HasValue)
				{
					stDtmfSystem.SystemFlag = DataConvertUtil.SetBits(stDtmfSystem.SystemFlag, 6, 6, Convert.ToByte(nR40_DTMFSystem.DTMFsignalling));
				}
				num = nR40_DTMFSystem.TranspondTime;
				if (num.HasValue)
				{
					// The transpond time is stored as given.
					stDtmfSystem.TranspondTime = Convert.ToByte(nR40_DTMFSystem.TranspondTime);
				}
				// The length is the digit count of the string, set before the digits are encoded
				// into the same record.
				stDtmfSystem.PttId_BOT.Length = ((!string.IsNullOrEmpty(nR40_DTMFSystem.PttIdBOTStr)) ? Convert.ToByte(nR40_DTMFSystem.PttIdBOTStr.Length) : ((byte)0));
				// GetNewDTMF_Byte receives the record with its Length already set, and its result
				// replaces PttId_BOT. PttId_EOT, STUN_CODE and DEAD_CODE follow the same two
				// steps.
				stDtmfSystem.PttId_BOT = DTMFUtil.GetNewDTMF_Byte(nR40_DTMFSystem.PttIdBOTStr, stDtmfSystem.PttId_BOT);
				stDtmfSystem.PttId_EOT.Length = ((!string.IsNullOrEmpty(nR40_DTMFSystem.PttIdEOTStr)) ? Convert.ToByte(nR40_DTMFSystem.PttIdEOTStr.Length) : ((byte)0));
				stDtmfSystem.PttId_EOT = DTMFUtil.GetNewDTMF_Byte(nR40_DTMFSystem.PttIdEOTStr, stDtmfSystem.PttId_EOT);
				stDtmfSystem.STUN_CODE.Length = ((!string.IsNullOrEmpty(nR40_DTMFSystem.StunCodeStr)) ? Convert.ToByte(nR40_DTMFSystem.StunCodeStr.Length) : ((byte)0));
				stDtmfSystem.STUN_CODE = DTMFUtil.GetNewDTMF_Byte(nR40_DTMFSystem.StunCodeStr, stDtmfSystem.STUN_CODE);
				stDtmfSystem.DEAD_CODE.Length = ((!string.IsNullOrEmpty(nR40_DTMFSystem.DeadCodeStr)) ? Convert.ToByte(nR40_DTMFSystem.DeadCodeStr.Length) : ((byte)0));
				stDtmfSystem.DEAD_CODE = DTMFUtil.GetNewDTMF_Byte(nR40_DTMFSystem.DeadCodeStr, stDtmfSystem.DEAD_CODE);
				array[i] = stDtmfSystem;
			}
			// Copies into the front of DtmfSystem. Later slots keep their old records.
			Array.Copy(array, currSetInfo.dtmfSystemData.DtmfSystem, array.Length);
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Builds one DTMF contact per entry from its alias, system index and code string.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteDTMFContactList(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_DTMFContact> DTMFSystemList)
	{
		try
		{
			if (DTMFSystemList == null)
			{
				return currSetInfo;
			}
			currSetInfo.GroupNumberInfo.DtmfContact_SUM = Convert.ToByte(DTMFSystemList.Count);
			NR40NewDataModel.StDtmfContact[] array = new NR40NewDataModel.StDtmfContact[DTMFSystemList.Count];
			for (int i = 0; i < DTMFSystemList.Count; i++)
			{
				NR40NewDataModel.StDtmfContact stDtmfContact = new NR40NewDataModel.StDtmfContact(1);
				NR40_DTMFContact nR40_DTMFContact = DTMFSystemList[i];
				stDtmfContact.CallAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_DTMFContact.DTMFContactAlias), 16);
				// The system index is written only when it is set.
				if (nR40_DTMFContact.DtmfSystem.HasValue)
				{
					stDtmfContact.DtmfSystem = Convert.ToByte(nR40_DTMFContact.DtmfSystem);
				}
				// Length is the character count of the code, e.g. "123#" gives 4. The digits
				// themselves are encoded by DTMFUtil.GetDTMF_Byte.
				stDtmfContact.Length = ((!string.IsNullOrEmpty(nR40_DTMFContact.DTMFContactCode)) ? Convert.ToByte(nR40_DTMFContact.DTMFContactCode.Length) : ((byte)0));
				stDtmfContact.Code = DTMFUtil.GetDTMF_Byte(nR40_DTMFContact.DTMFContactCode);
				array[i] = stDtmfContact;
			}
			// Copies into the front of DtmfContact. Later slots keep their old records.
			Array.Copy(array, currSetInfo.dtmfContactData.DtmfContact, array.Length);
		}
		catch (Exception ex)
		{
			LogsUtil.Error("NR40WriteUtil:WriteZoneList 报错信息：" + ex.StackTrace);
		}
		return currSetInfo;
	}

	/// <summary>
	/// Validates the priority, revert and member channels against RealChNum. Scan members are
	/// 1-based channel numbers plus a leading 0 entry.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteScanList(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_Scan> scanList, List<NR40_Channel> channelList)
	{
		try
		{
			if (scanList == null)
			{
				return currSetInfo;
			}
			// ScanList_SUM is set before the records are built. More than 255 lists throws here.
			currSetInfo.GroupNumberInfo.ScanList_SUM = Convert.ToByte(scanList.Count);
			NR40NewDataModel.StSCAN[] array = new NR40NewDataModel.StSCAN[scanList.Count];
			for (int i = 0; i < scanList.Count; i++)
			{
				NR40NewDataModel.StSCAN stSCAN = new NR40NewDataModel.StSCAN(1);
				NR40_Scan model = scanList[i];
				// A null alias is written as an empty one.
				stSCAN.ScanListAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.ScanListAlias ?? ""), 16);
				int? num;
				if (model.PriorityCHMode.HasValue)
				{
					num = model.PriorityCHMode;
					// PriorityCHMode is stored as ScanMode, cast to a byte.
					stSCAN.ScanMode = (byte)num.Value;
				}
				num = model.LookBackTimeA;
				int? num2;
				if (num.HasValue)
				{
					num = model.LookBackTimeA;
					// Stored with an offset of 5.
					num2 = ((num + 5) ?? ((int?)null));
					stSCAN.LookBackTimeA = Convert.ToByte(num2);
				}
				num = model.LookBackTimeB;
				if (num.HasValue)
				{
					num = model.LookBackTimeB;
					num2 = ((num + 5) ?? ((int?)null));
					stSCAN.LookBackTimeB = Convert.ToByte(num2);
				}
				num = model.DropoutDelayTime;
				if (num.HasValue)
				{
					num = model.DropoutDelayTime;
					// Stored with an offset of 1.
					num2 = ((num + 1) ?? ((int?)null));
					stSCAN.DropoutDelayTime = Convert.ToByte(num2);
				}
				num = model.TXDwellTime;
				if (num.HasValue)
				{
					// The TX dwell time uses the same +1 offset and is stored as DwellTime.
					num = model.TXDwellTime;
					num2 = ((num + 1) ?? ((int?)null));
					stSCAN.DwellTime = Convert.ToByte(num2);
				}
				// A priority of 0 is kept. Other values must equal an existing RealChNum + 1, and
				// anything else becomes 0xFFFF.
				if ((channelList != null && model.PriorityOne.HasValue && model.PriorityOne > 0 && channelList.Any((NR40_Channel l) => l.RealChNum.Equals(model.PriorityOne - 1))) || (model.PriorityOne.HasValue && model.PriorityOne == 0))
				{
					num = model.PriorityOne;
					stSCAN.PriorityChannel1 = (ushort)num.Value;
				}
				else
				{
					stSCAN.PriorityChannel1 = ushort.MaxValue;
				}
				// Priority channel two follows the same rule.
				if ((channelList != null && model.PriorityTwo.HasValue && model.PriorityTwo > 0 && channelList.Any((NR40_Channel l) => l.RealChNum.Equals(model.PriorityTwo - 1))) || (model.PriorityTwo.HasValue && model.PriorityTwo == 0))
				{
					num = model.PriorityTwo;
					stSCAN.PriorityChannel2 = (ushort)num.Value;
				}
				else
				{
					stSCAN.PriorityChannel2 = ushort.MaxValue;
				}
				// 0 and 65535 are kept as given. An unmatched revert channel falls back to 0, not
				// 0xFFFF.
				if ((channelList != null && model.BackPriority.HasValue && model.BackPriority > 0 && model.BackPriority < 65535 && channelList.Any((NR40_Channel l) => l.RealChNum.Equals(model.BackPriority - 1))) || (model.BackPriority.HasValue && (model.BackPriority == 0 || model.BackPriority == 65535)))
				{
					num = model.BackPriority;
					stSCAN.RevertChanel = (ushort)num.Value;
				}
				else
				{
					stSCAN.RevertChanel = 0;
				}
				// Valid members are nonzero and equal RealChNum + 1. With no channels or no valid
				// member, the list becomes just { 0 }.
				List<int> list = ((channelList == null || !model.ScanChannelList.Any((int l) => channelList.Any((NR40_Channel k) => l != 0 && k.RealChNum.Equals(l - 1))))
					? new List<int> { 0 }
					: model.ScanChannelList.FindAll((int l) => channelList.Any((NR40_Channel k) => l != 0 && k.RealChNum.Equals(l - 1))));
				// For example, with RealChNum values 0, 1 and 2, a ScanChannelList of { 0, 2, 9 }
				// keeps only 2, because 0 is skipped and 9 matches nothing; the rebuilt list below
				// is { 0, 2 }. A null ScanChannelList with channels present throws in the filter
				// above and ends the section.
				model.ScanChannelList = new List<int>();
				// The filter drops zeros, so 0 is present here only when the { 0 } fallback was
				// chosen.
				if (list != null && list.Count > 0 && list.Any((int l) => l == 0))
				{
					model.ScanChannelList = list;
				}
				else if (list != null && list.Count > 0 && !list.Any((int l) => l == 0))
				{
					// Prepends the leading 0, e.g. { 2, 3 } becomes { 0, 2, 3 }.
					model.ScanChannelList.Add(0);
					model.ScanChannelList.AddRange(list);
				}
				else
				{
					model.ScanChannelList = new List<int> { 0 };
				}
				num = model.ScanChannelCount;
				// The member count is written only when the page supplied a count. The counted
				// value comes from the rebuilt list, excluding 65535.
				if (num.HasValue)
				{
					List<int> source = model.ScanChannelList;
					// The leading 0 is counted too, so { 0, 2 } gives 2.
					stSCAN.ScanListCh_Num = Convert.ToByte(source?.Count((int l) => l != 65535) ?? 0);
				}
				// Same layout rule as zones. An exact-length list replaces ScanMember, a shorter
				// one fills its leading slots, and extra members are dropped.
				if (model.ScanChannelList != null && model.ScanChannelList.Count == stSCAN.ScanMember.Length)
				{
					stSCAN.ScanMember = ((model.ScanChannelList != null && model.ScanChannelList.Any()) ? model.ScanChannelList.Select((int l) => (ushort)l).ToArray() : Array.Empty<ushort>());
				}
				else if (model.ScanChannelList != null && model.ScanChannelList.Any())
				{
					for (int j = 0; j < model.ScanChannelList.Count; j++)
					{
						if (j >= stSCAN.ScanMember.Length)
						{
							break;
						}
						stSCAN.ScanMember[j] = (ushort)model.ScanChannelList[j];
					}
				}
				array[i] = stSCAN;
			}
			// Copies into the front of ScanList. Later slots keep their old records.
			Array.Copy(array, currSetInfo.scanData.ScanList, array.Length);
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Builds one roam list per entry. The null check is outside the try, and a failure after it
	/// returns the image without logging.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteRoamList(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_Roam> roamList)
	{
		if (roamList == null)
		{
			return currSetInfo;
		}
		try
		{
			currSetInfo.GroupNumberInfo.RoamList_SUM = Convert.ToByte(roamList.Count);
			NR40NewDataModel.StRoam[] array = new NR40NewDataModel.StRoam[roamList.Count];
			for (int i = 0; i < roamList.Count; i++)
			{
				NR40NewDataModel.StRoam stRoam = new NR40NewDataModel.StRoam(1);
				NR40_Roam nR40_Roam = roamList[i];
				stRoam.RoamListAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_Roam.RoamListAlias), 16);
				// RoamCh_Num comes from RoamCHCount, not from the length of RoadChList.
				stRoam.RoamCh_Num = Convert.ToByte(nR40_Roam.RoamCHCount);
				// The RSSI threshold is cast to a signed byte, so negative dBm values keep their
				// sign.
				stRoam.RssiThreshold = (sbyte)nR40_Roam.RSSIThreshold;
				// Bit 0 is active site roaming, bit 1 is return to the selected channel, and bit 2
				// is follow the master site configuration.
				stRoam.RoamFlag = (nR40_Roam.ActiveSiteRoam ? ((byte)(stRoam.RoamFlag | 1u)) : ((byte)(stRoam.RoamFlag & 0xFEu)));
				stRoam.RoamFlag = (nR40_Roam.ReturnToSelectedCH ? ((byte)(stRoam.RoamFlag | 2u)) : ((byte)(stRoam.RoamFlag & 0xFDu)));
				stRoam.RoamFlag = (nR40_Roam.FollowAllMasterSiteConfig ? ((byte)(stRoam.RoamFlag | 4u)) : ((byte)(stRoam.RoamFlag & 0xFBu)));
				// A null RoadChList throws here and ends the section. Members past the end of
				// RoamChanel are dropped.
				for (int j = 0; j < nR40_Roam.RoadChList.Count; j++)
				{
					if (j >= stRoam.RoamChanel.Length)
					{
						break;
					}
					stRoam.RoamChanel[j] = (ushort)nR40_Roam.RoadChList[j];
				}
				array[i] = stRoam;
			}
			// Copies into the front of RoamInfo. Later slots keep their old records.
			Array.Copy(array, currSetInfo.roamData.RoamInfo, array.Length);
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Writes the lone-worker timings and the response-operation bit into workAlone.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteLoneWork(this NR40NewDataModel.NewProgramData currSetInfo, NR40_SingleWorker singleWorker)
	{
		try
		{
			if (singleWorker == null)
			{
				return currSetInfo;
			}
			// Stored with an offset of 1.
			currSetInfo.workAlone.LoneWorkerResponseTime = Convert.ToByte(singleWorker.ResponseTime + 1);
			// The reminder time is stored without an offset.
			currSetInfo.workAlone.LoneWorkerReminderTime = Convert.ToByte(singleWorker.RemindTime);
			// Only a ResponseOperation of 1 sets bit 0. Every other value clears it.
			currSetInfo.workAlone.SystemFlag = ((singleWorker.ResponseOperation != 1) ? Convert.ToByte(currSetInfo.workAlone.SystemFlag & 0xFEu) : Convert.ToByte(currSetInfo.workAlone.SystemFlag | 1u));
			return currSetInfo;
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	public static NR40NewDataModel.NewProgramData WriteManDown(this NR40NewDataModel.NewProgramData currSetInfo, NR40_Invert invert)
	{
		try
		{
			if (invert == null)
			{
				return currSetInfo;
			}
			// Bit 5 holds the man-down (invert) switch.
			currSetInfo.workAlone.SystemFlag = ((!invert.IsInvert) ? Convert.ToByte(currSetInfo.workAlone.SystemFlag & 0xDFu) : Convert.ToByte(currSetInfo.workAlone.SystemFlag | 0x20u));
			// The entry, exit and pre-alert delays are stored as given, one byte each.
			currSetInfo.workAlone.TrigEntryDelayTime = Convert.ToByte(invert.EnterSecond);
			currSetInfo.workAlone.TrigExitDelayTime = Convert.ToByte(invert.ExitSecond);
			currSetInfo.workAlone.ManDownPreAlertTime = Convert.ToByte(invert.InvertPreSecond);
			return currSetInfo;
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Writes the quick text messages in list order.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteQuickText(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_QuickText> quickTextList)
	{
		try
		{
			if (quickTextList == null)
			{
				return currSetInfo;
			}
			// QuickText_SUM is the list count. More than 255 entries throws here.
			currSetInfo.GroupNumberInfo.QuickText_SUM = Convert.ToByte(quickTextList.Count);
			NR40NewDataModel.StQuickText[] array = new NR40NewDataModel.StQuickText[quickTextList.Count];
			for (int i = 0; i < quickTextList.Count; i++)
			{
				// Each record starts zeroed, and only TextData is set.
				array[i] = default(NR40NewDataModel.StQuickText);
				// Each quick text is fitted to a 128-byte field.
				array[i].TextData = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(quickTextList[i].QuickText), 128);
			}
			// Copies into the front of QuickText. A list longer than the table throws, so no text
			// is copied while the count above is already set.
			Array.Copy(array, currSetInfo.quickTextData.QuickText, array.Length);
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	/// <summary>
	/// Builds one DMR contact per entry. Text fields beyond the alias are written only when
	/// non-empty, and fields never set stay at the struct default.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteDMRContactList(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_DMRContact> dmrContactList)
	{
		try
		{
			if (dmrContactList == null)
			{
				return currSetInfo;
			}
			// The contact count is 16-bit here, while the other list counts are single bytes.
			currSetInfo.GroupNumberInfo.DmrContact_SUM = Convert.ToUInt16(dmrContactList.Count);
			// Records are built in a local array, so a failure on any contact leaves the contact
			// table unchanged while DmrContact_SUM already holds the new count.
			NR40NewDataModel.StContactDMR[] array = new NR40NewDataModel.StContactDMR[dmrContactList.Count];
			for (int i = 0; i < dmrContactList.Count; i++)
			{
				NR40NewDataModel.StContactDMR stContactDMR = default(NR40NewDataModel.StContactDMR);
				NR40_DMRContact nR40_DMRContact = dmrContactList[i];
				stContactDMR.CallAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_DMRContact.CallAlias), 16);
				int? num = nR40_DMRContact.CallType;
				if (num.HasValue)
				{
					// The call type is a byte and is written only when it is set.
					stContactDMR.CallType = Convert.ToByte(nR40_DMRContact.CallType);
				}
				num = nR40_DMRContact.ContactID;
				if (num.HasValue)
				{
					num = nR40_DMRContact.ContactID;
					int num2 = 0;
					// A negative contact ID is stored as 1.
					stContactDMR.ContactID = Convert.ToUInt32((num.GetValueOrDefault() < num2 & num.HasValue) ? new int?(1) : nR40_DMRContact.ContactID);
				}
				// City, province or state, country and remarks are each fitted to 16 bytes when
				// present.
				if (!string.IsNullOrEmpty(nR40_DMRContact.CityAlias))
				{
					stContactDMR.CityAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_DMRContact.CityAlias), 16);
				}
				if (!string.IsNullOrEmpty(nR40_DMRContact.CallSign))
				{
					stContactDMR.CallSign = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_DMRContact.CallSign), 16);
				}
				if (!string.IsNullOrEmpty(nR40_DMRContact.CallSign))
				{
					stContactDMR.CallSign = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_DMRContact.CallSign), 16);
				}
				if (!string.IsNullOrEmpty(nR40_DMRContact.ProvStateAlias))
				{
					stContactDMR.ProvStateAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_DMRContact.ProvStateAlias), 16);
				}
				if (!string.IsNullOrEmpty(nR40_DMRContact.CountryAlias))
				{
					stContactDMR.CountryAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_DMRContact.CountryAlias), 16);
				}
				if (!string.IsNullOrEmpty(nR40_DMRContact.Remarks))
				{
					stContactDMR.Remarks = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_DMRContact.Remarks), 16);
				}
				array[i] = stContactDMR;
			}
			// Copies into the front of DmrContact. Later slots keep their old records.
			Array.Copy(array, currSetInfo.concatData.DmrContact, array.Length);
		}
		catch (Exception)
		{
		}
		return currSetInfo;
	}

	public static NR40NewDataModel.NewProgramData WriteRadioIdList(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_RadioID> radioIdList)
	{
		try
		{
			// Entries beyond the destination's capacity are dropped before counting. A null list
			// throws here and is logged.
			radioIdList = radioIdList.Take(currSetInfo.radioIDData.RadioID.Length).ToList();
			if (radioIdList != null)
			{
				// RadioIDList_SUM counts only the entries kept by Take.
				currSetInfo.GroupNumberInfo.RadioIDList_SUM = Convert.ToByte(radioIdList.Count);
				NR40NewDataModel.StRadioID[] array = new NR40NewDataModel.StRadioID[radioIdList.Count];
				for (int i = 0; i < radioIdList.Count; i++)
				{
					NR40NewDataModel.StRadioID stRadioID = new NR40NewDataModel.StRadioID(1);
					NR40_RadioID nR40_RadioID = radioIdList[i];
					stRadioID.RadioIDAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(nR40_RadioID.Alias), 16);
					// A missing ID is written as 0.
					stRadioID.RadioID_Code = (uint)nR40_RadioID.Id.GetValueOrDefault();
					array[i] = stRadioID;
				}
				Array.Copy(array, currSetInfo.radioIDData.RadioID, array.Length);
			}
			return currSetInfo;
		}
		catch (Exception ex)
		{
			// Logs the whole exception, including its type and stack trace, and returns the image.
			LogsUtil.Error("NR40:RadioIdList:" + ex);
		}
		return currSetInfo;
	}

	/// <summary>
	/// Builds one digital emergency record per entry and copies them into the emergency table,
	/// after cutting the list to that table's size.
	/// </summary>
	public static NR40NewDataModel.NewProgramData WriteDigitalSystemList(this NR40NewDataModel.NewProgramData currSetInfo, List<NR40_DigitalSystem> digitalSystemList, List<NR40_Channel> channelList)
	{
		try
		{
			if (digitalSystemList == null)
			{
				return currSetInfo;
			}
			// Truncated to the emergency table size before counting, so the count never exceeds
			// the slots.
			digitalSystemList = digitalSystemList.Take(currSetInfo.emergencyData.AnalogEmergency.Length).ToList();
			currSetInfo.GroupNumberInfo.EmgSys_SUM = Convert.ToByte(digitalSystemList.Count);
			NR40NewDataModel.StDigitEmergency[] array = new NR40NewDataModel.StDigitEmergency[digitalSystemList.Count];
			for (int i = 0; i < digitalSystemList.Count; i++)
			{
				NR40NewDataModel.StDigitEmergency stDigitEmergency = new NR40NewDataModel.StDigitEmergency(1);
				NR40_DigitalSystem model = digitalSystemList[i];
				stDigitEmergency.EmergencySystemAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.AlarmSystemAlias), 16);
				int? num = model.AlarmType;
				if (num.HasValue)
				{
					// The alarm type fills the low nibble and the alarm mode fills the high
					// nibble.
					stDigitEmergency.SystemFlag = DataConvertUtil.SetBits(stDigitEmergency.SystemFlag, 3, 0, Convert.ToByte(model.AlarmType));
				}
				num = model.AlarmMode;
				if (num.HasValue)
				{
					// The alarm mode fills the high nibble, and only when it is set.
					stDigitEmergency.SystemFlag = DataConvertUtil.SetBits(stDigitEmergency.SystemFlag, 7, 4, Convert.ToByte(model.AlarmMode));
				}
				num = model.AlarmChannel;
				// 0 is kept. Other values must equal an existing RealChNum + 1, or else 65535 is
				// stored.
				if (num.HasValue && (num.GetValueOrDefault() == 0 || stDigitEmergency.RevertChannel == 65535 || (channelList != null && channelList.Any((NR40_Channel l) => l.RealChNum.Equals(model.AlarmChannel - 1)))))
				{
					// For example, with RealChNum values 0, 1 and 2, an AlarmChannel of 2 matches
					// channel 1 and is stored as 2, and an AlarmChannel of 0 is stored as 0.
					stDigitEmergency.RevertChannel = Convert.ToUInt32(model.AlarmChannel);
				}
				else
				{
					stDigitEmergency.RevertChannel = 65535u;
				}
				num = model.EmergCycles;
				// Emergency cycles and alarm duration are 0 when unset, and the (byte) casts keep
				// only the low 8 bits.
				stDigitEmergency.EmergCycles = (byte)num.GetValueOrDefault();
				num = model.ImpoliteLaunchNumber;
				if (num.HasValue)
				{
					// The impolite and polite retry counts, voice cycles, hot-mic time and
					// transmit interval are each written only when set.
					stDigitEmergency.ImpoliteRetries = Convert.ToByte(model.ImpoliteLaunchNumber);
				}
				num = model.PoliteLaunchNumber;
				if (num.HasValue)
				{
					stDigitEmergency.PoliteRetries = Convert.ToByte(model.PoliteLaunchNumber);
				}
				num = model.AlarmDuration;
				stDigitEmergency.AlarmDuration = (byte)num.GetValueOrDefault();
				num = model.CallNumber;
				if (num.HasValue)
				{
					stDigitEmergency.VoiceCycles = Convert.ToByte(model.CallNumber);
				}
				num = model.HotMicroSecond;
				if (num.HasValue)
				{
					stDigitEmergency.HotMicDuration = Convert.ToByte(model.HotMicroSecond);
				}
				num = model.RecSecond;
				if (num.HasValue)
				{
					stDigitEmergency.TxIntervalDuration = Convert.ToByte(model.RecSecond);
				}
				array[i] = stDigitEmergency;
			}
			// Copies into the front of AnalogEmergency. Because the list was cut to that table's
			// length, the copy fits.
			Array.Copy(array, currSetInfo.emergencyData.AnalogEmergency, array.Length);
		}
		catch (Exception ex)
		{
			LogsUtil.Error("NR40WriteUtil:WriteZoneList 报错信息：" + ex.StackTrace);
		}
		return currSetInfo;
	}
}
