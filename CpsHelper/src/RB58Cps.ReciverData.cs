/*
 * Decodes the device memory image held in Allbytes into model objects and stores each under a
 * string key in RB58_Table. The table is cleared first, so every call rebuilds it from scratch.
 * After a 14-byte header, the rest is consumed as fixed-length sections in a set order (68, 10,
 * 20, 94, 1170, 8450, 68, 35, 156, 30, 34 and 290 bytes): each is cut off the front with Take and
 * then dropped with Skip, so changing any length shifts every later section. The tone list built
 * from the settings section must exist before the channel, VFO and group-call records are decoded,
 * because GetValueIndex maps their tone codes through it. Any exception is caught and logged, and
 * RB58_Table then holds only the sections added before the failure.
 */
using Force.DeepCloner;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CpsHelper.Spec
{
    public partial class RB58Cps
    {
		/// <summary>
		/// Most counts and indexes are read low byte first (b[n] + b[n+1] * 256), but the CTC and
		/// DPL words in the settings section are read high byte first, so keep each field's byte
		/// order when adding fields. Slot records are found through an index table: for an active
		/// slot the record sits at stored index × record size, so the stored index, not the slot
		/// number, decides which bytes are decoded.
		/// </summary>
		public void HandleReciverEvent()
		{
			// Take returns fewer bytes than asked, without error, when the image is short, so a
			// short or malformed image makes one of the indexers below throw. The catch then logs
			// it, and the sections not yet added are missing from RB58_Table.
			try
			{
				// Cleared before anything is added, so no entry from an earlier parse survives
				// into this one.
				RB58_Table.Clear();
				// Empty until the settings section is decoded, where it is replaced by the
				// 13-entry tone list.
				List<(string display, string value, int id, bool isDefault)> ValueTypeList = new List<(string display, string value, int id, bool isDefault)>();
				// The first 14 bytes are a header kept apart in headBytes. AllbytesL then acts as
				// a moving cursor that each section trims from the front.
				int skipCount = 14;
				byte[] headBytes = Allbytes.Take(skipCount).ToArray();
				byte[] AllbytesL = Allbytes.Skip(skipCount).ToArray();

				// Only the first four header bytes are compared. A match is logged, and parsing
				// continues the same way when they do not match.
				if (DataConvertUtil.BytesToStr(headBytes.Take(4).ToArray(), 0, 4) == "RCDB")
				{
					LogsUtil.Info("接收数据获取正常");
				}

				/*设备信息*/
				int CommomInfo_leng = 68;
				// Device section layout (68 bytes): machine code at 0–31, firmware digits at 32
				// and 33, serial number at 34–49, start and end frequency at 50–53 and 54–57, sale
				// area at byte 59, and the mode byte at 60.
				byte[] CommomInfo_Bytes = AllbytesL.Take(CommomInfo_leng).ToArray();
				AllbytesL = AllbytesL.Skip(CommomInfo_leng).ToArray();
				var commomInfo = new RB58_Para();
				commomInfo.MachineCode = DataConvertUtil.BytesToStr(CommomInfo_Bytes, 0, 32);
				commomInfo.FirmwareVersion = "V" + DataConvertUtil.BytesToStr(CommomInfo_Bytes, 32, 1) + "." + DataConvertUtil.BytesToStr(CommomInfo_Bytes, 33, 1);
				commomInfo.SerialNumber = DataConvertUtil.BytesToStr(CommomInfo_Bytes, 34, 16);
				// Hz are divided by 1000000 as a fraction. Example: 136500000 gives 136.5.
				commomInfo.FrequencyStart = (double)DataConvertUtil.BytesToInt(CommomInfo_Bytes, 50, 4) / 1000000;
				commomInfo.FrequencyEnd = (double)DataConvertUtil.BytesToInt(CommomInfo_Bytes, 54, 4) / 1000000;
				// Sale area may only be 1, 2 or 3; any other value, for example 0 or 7, is
				// replaced by 1.
				commomInfo.SaleArea = DataConvertUtil.GetBits(CommomInfo_Bytes[59], 7, 0);
				if (commomInfo.SaleArea != 1 && commomInfo.SaleArea != 2 && commomInfo.SaleArea != 3)
				{
					commomInfo.SaleArea = 1;
				}
				// Byte 60 carries two modes: its high nibble is the digital mode and its low
				// nibble the analog mode, so 0x21 gives DigitalMode 2 and AnalogMode 1.
				commomInfo.DigitalMode = Convert.ToInt32(DataConvertUtil.GetBits(CommomInfo_Bytes[60], 7, 4));
				commomInfo.AnalogMode = Convert.ToInt32(DataConvertUtil.GetBits(CommomInfo_Bytes[60], 3, 0));
				RB58_Table.Add("RB58_ParaData", commomInfo);

				/*信息部分*/
				int Info_leng = 10;
				// Of this 10-byte block, only bytes 2–5 are read, to build the software version.
				byte[] Info_Bytes = AllbytesL.Take(Info_leng).ToArray();
				AllbytesL = AllbytesL.Skip(Info_leng).ToArray();
				commomInfo.SoftwareVersion = $"V{DataConvertUtil.GetBits(Info_Bytes[2], 7, 0)}.{DataConvertUtil.GetBits(Info_Bytes[3], 7, 0).ToString().PadLeft(2, '0')}.{DataConvertUtil.GetBits(Info_Bytes[4], 7, 0).ToString().PadLeft(2, '0')}.{DataConvertUtil.GetBits(Info_Bytes[5], 7, 0).ToString().PadLeft(3, '0')}";

				// These 20 bytes are taken only to advance the cursor; nothing in them is decoded.
				int information_len = 20;
				byte[] Info = AllbytesL.Take(information_len).ToArray();
				AllbytesL = AllbytesL.Skip(information_len).ToArray();

				/*基本设置区域*/
				int Settings_len = 94;
				// The settings section (94 bytes) starts with two 8-byte passwords at 0 and 8.
				// Most settings after that are single bytes or nibbles at fixed offsets.
				byte[] Settings_bytes = AllbytesL.Take(Settings_len).ToArray();
				AllbytesL = AllbytesL.Skip(Settings_len).ToArray();
				var ordinary = new RB58_Settings();
				ordinary.Password_ReadFrequency = DataConvertUtil.BytesToPassword(Settings_bytes, 0, 8, 8);
				ordinary.Password_WriteFrequency = DataConvertUtil.BytesToPassword(Settings_bytes, 8, 8, 8);
				ordinary.SquelchLevel = DataConvertUtil.GetBits(Settings_bytes[16], 7, 0);
				// Byte 17 packs the battery delay time in its high nibble and the battery mode in
				// its low nibble.
				ordinary.BatteryDelayTime = DataConvertUtil.GetBits(Settings_bytes[17], 7, 4);
				ordinary.BatteryMode = DataConvertUtil.GetBits(Settings_bytes[17], 3, 0);
				// Bytes 20–23 hold the short-press and long-press actions for the two side keys,
				// one byte each.
				ordinary.ShortPress_Sk1 = DataConvertUtil.GetBits(Settings_bytes[20], 7, 0);
				ordinary.LongPress_Sk1 = DataConvertUtil.GetBits(Settings_bytes[21], 7, 0);
				ordinary.ShortPress_Sk2 = DataConvertUtil.GetBits(Settings_bytes[22], 7, 0);
				ordinary.LongPress_Sk2 = DataConvertUtil.GetBits(Settings_bytes[23], 7, 0);

				// Byte 26 is a flag byte. Bits 7, 6, 5 and 2 are read as set-means-on, while bit 3
				// is inverted, so a set bit 3 gives IsScreenLight false.
				ordinary.IsVoicePrompts = Convert.ToBoolean(DataConvertUtil.GetBits(Settings_bytes[26], 7, 7));
				ordinary.IsTouchTone = Convert.ToBoolean(DataConvertUtil.GetBits(Settings_bytes[26], 6, 6));
				ordinary.IsTransmissionTone = Convert.ToBoolean(DataConvertUtil.GetBits(Settings_bytes[26], 5, 5));
				ordinary.IsScreenLight = !Convert.ToBoolean(DataConvertUtil.GetBits(Settings_bytes[26], 3, 3));
				ordinary.IsRogerBeep = Convert.ToBoolean(DataConvertUtil.GetBits(Settings_bytes[26], 2, 2));

				// In byte 27, bits 7, 6 and 4 are direct flags, bit 3 is inverted for
				// IsGlobalAudioOff, and bits 2–0 hold the clone mode.
				ordinary.IsNR = Convert.ToBoolean(DataConvertUtil.GetBits(Settings_bytes[27], 7, 7));
				ordinary.IsVox = Convert.ToBoolean(DataConvertUtil.GetBits(Settings_bytes[27], 6, 6));
				ordinary.IsBlueTooth = Convert.ToBoolean(DataConvertUtil.GetBits(Settings_bytes[27], 4, 4));
				ordinary.IsGlobalAudioOff = !Convert.ToBoolean(DataConvertUtil.GetBits(Settings_bytes[27], 3, 3));
				ordinary.CloneMode = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[27], 2, 0));
				// Only clone modes 1, 2, 4 and 6 are kept; 0, 3, 5 or 7 become 1.
				if (ordinary.CloneMode != 1 && ordinary.CloneMode != 2 && ordinary.CloneMode != 4 && ordinary.CloneMode != 6)
				{
					ordinary.CloneMode = 1;
				}

				// Bytes 29, 33 and 34 are whole-byte values. Byte 35 splits into the VOX threshold
				// (high nibble) and the VOX delay (low nibble).
				ordinary.MIC = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[29], 7, 0));
				ordinary.MenuExitDelayTime = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[33], 7, 0));
				ordinary.AloneWorkTime = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[34], 7, 0));
				ordinary.Vox_Threshold = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[35], 7, 4));
				ordinary.Vox_DelayTime = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[35], 3, 0));
				//频道键
				int TALK_A = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[36], 4, 4));
				int TALK_B = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[36], 5, 5));
				int SCAN = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[36], 3, 2));
				// The checks run in order. Both talk bits with SCAN 1 give 3, and with SCAN 0 give
				// 2; otherwise TALK_B alone gives 1, then TALK_A gives 0. Both talk bits with SCAN
				// 2 or 3 fall through to 1, and with neither talk bit set BandSelection is not
				// assigned here.
				if (TALK_B == 1 && TALK_A == 1 && SCAN == 1)
				{
					ordinary.BandSelection = 3;
				}
				else if (TALK_B == 1 && TALK_A == 1 && SCAN == 0)
				{
					ordinary.BandSelection = 2;
				}
				else if (TALK_B == 1)
				{
					ordinary.BandSelection = 1;
				}
				else if (TALK_A == 1)
				{
					ordinary.BandSelection = 0;
				}
				ordinary.ChannelDisplay = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[36], 1, 0));

				//开机工作区域
				ordinary.BandA_PowerOn = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[38], 7, 4));

				// The zone number is (low nibble of byte 38) × 256 + byte 37. A low nibble of 1
				// with byte 37 = 14 gives 270, which is stored as zone 0; any other value is
				// stored unchanged.
				int BandA_SpecifyZone = Convert.ToInt32((DataConvertUtil.GetBits(Settings_bytes[38], 3, 0) * 256) + (DataConvertUtil.GetBits(Settings_bytes[37], 7, 0)));
				if (BandA_SpecifyZone == 270)
				{
					ordinary.BandA_SpecifyZone = 0;
				}
				else
				{
					ordinary.BandA_SpecifyZone = BandA_SpecifyZone;
				}
				// The channel number is little-endian over bytes 39 and 40, so 0x05, 0x01 gives 5
				// + 256 = 261.
				ordinary.BandA_SpecifyChannel = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[39], 7, 0) + (DataConvertUtil.GetBits(Settings_bytes[40], 7, 0) * 256));

				// Band B repeats band A's layout four bytes later: bytes 42 and 41 for the zone
				// (270 again maps to 0) and 43–44 for the channel.
				ordinary.BandB_PowerOn = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[42], 7, 4));
				int BandB_SpecifyZone = Convert.ToInt32((DataConvertUtil.GetBits(Settings_bytes[42], 3, 0) * 256) + (DataConvertUtil.GetBits(Settings_bytes[41], 7, 0)));
				if (BandB_SpecifyZone == 270)
				{
					ordinary.BandB_SpecifyZone = 0;
				}
				else
				{
					ordinary.BandB_SpecifyZone = BandB_SpecifyZone;
				}
				ordinary.BandB_SpecifyChannel = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[43], 7, 0) + (DataConvertUtil.GetBits(Settings_bytes[44], 7, 0) * 256));

				//通道类型
				ordinary.BandA_ChannelType = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[49], 0, 0));
				ordinary.BandB_ChannelType = Convert.ToInt32(DataConvertUtil.GetBits(Settings_bytes[49], 1, 1));


				// The frequency step is little-endian over bytes 50 and 51.
				ordinary.FreStep = DataConvertUtil.GetBits(Settings_bytes[50], 7, 0) + (DataConvertUtil.GetBits(Settings_bytes[51], 7, 0) * 256);

				// A brightness of 0 is raised to 1, so the stored level is never 0. The low nibble
				// of the same byte is the backlight time.
				ordinary.BacklightBrightness = DataConvertUtil.GetBits(Settings_bytes[52], 7, 4);
				if (ordinary.BacklightBrightness == 0)
				{
					ordinary.BacklightBrightness = 1;
				}
				ordinary.BacklightTime = DataConvertUtil.GetBits(Settings_bytes[52], 3, 0);


				// Bytes 57, 58 (bit 0 only) and 59 are read; bytes 53–56 are not read.
				ordinary.SingleTone = DataConvertUtil.GetBits(Settings_bytes[57], 7, 0);
				ordinary.IsHeadsetKeyboardLock = Convert.ToBoolean(DataConvertUtil.GetBits(Settings_bytes[58], 0, 0));
				ordinary.TOT_RekeyDelay = DataConvertUtil.GetBits(Settings_bytes[59], 7, 0);

				// The six CTC words at 60–71 are big-endian and hold tenths. For example, 0x03,
				// 0x3F is 831, stored as 83.1.
				ordinary.CTC1 = Convert.ToDecimal(DataConvertUtil.GetBits(Settings_bytes[60], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[61], 7, 0)) / 10;
				ordinary.CTC2 = Convert.ToDecimal(DataConvertUtil.GetBits(Settings_bytes[62], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[63], 7, 0)) / 10;
				ordinary.CTC3 = Convert.ToDecimal(DataConvertUtil.GetBits(Settings_bytes[64], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[65], 7, 0)) / 10;
				ordinary.CTC4 = Convert.ToDecimal(DataConvertUtil.GetBits(Settings_bytes[66], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[67], 7, 0)) / 10;
				ordinary.CTC5 = Convert.ToDecimal(DataConvertUtil.GetBits(Settings_bytes[68], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[69], 7, 0)) / 10;
				ordinary.CTC6 = Convert.ToDecimal(DataConvertUtil.GetBits(Settings_bytes[70], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[71], 7, 0)) / 10;
				// Each DPL word (bytes 72–83, big-endian) is written out as octal digits, and
				// those digits are parsed back as a decimal number. For example, 0x00, 0x13 is 19,
				// which is octal "23", stored as 23.
				ordinary.DPL1 = Convert.ToInt32(Convert.ToString(DataConvertUtil.GetBits(Settings_bytes[72], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[73], 7, 0), 8));
				ordinary.DPL2 = Convert.ToInt32(Convert.ToString(DataConvertUtil.GetBits(Settings_bytes[74], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[75], 7, 0), 8));
				ordinary.DPL3 = Convert.ToInt32(Convert.ToString(DataConvertUtil.GetBits(Settings_bytes[76], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[77], 7, 0), 8));
				ordinary.DPL4 = Convert.ToInt32(Convert.ToString(DataConvertUtil.GetBits(Settings_bytes[78], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[79], 7, 0), 8));
				ordinary.DPL5 = Convert.ToInt32(Convert.ToString(DataConvertUtil.GetBits(Settings_bytes[80], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[81], 7, 0), 8));
				ordinary.DPL6 = Convert.ToInt32(Convert.ToString(DataConvertUtil.GetBits(Settings_bytes[82], 7, 0) * 256 + DataConvertUtil.GetBits(Settings_bytes[83], 7, 0), 8));

				// The tone list has 13 entries whose id equals their position. Entry 0 is OFF and
				// is the default, 1–6 are the CTC values shown as "1(83.1)", and 7–12 are the DPL
				// values shown as "7(D23N)". It is passed to GetValueIndex for every channel tone
				// below, so it must be built before those sections.
				ValueTypeList = new List<(string display, string value, int id, bool isDefault)>() { ("ValueType_OFF", "0", 0, true) };
				ValueTypeList.Add(($"1({ordinary.CTC1})", $"{ordinary.CTC1}", 1, false));
				ValueTypeList.Add(($"2({ordinary.CTC2})", $"{ordinary.CTC2}", 2, false));
				ValueTypeList.Add(($"3({ordinary.CTC3})", $"{ordinary.CTC3}", 3, false));
				ValueTypeList.Add(($"4({ordinary.CTC4})", $"{ordinary.CTC4}", 4, false));
				ValueTypeList.Add(($"5({ordinary.CTC5})", $"{ordinary.CTC5}", 5, false));
				ValueTypeList.Add(($"6({ordinary.CTC6})", $"{ordinary.CTC6}", 6, false));
				ValueTypeList.Add(($"7(D{ordinary.DPL1}N)", $"{ordinary.DPL1}", 7, false));
				ValueTypeList.Add(($"8(D{ordinary.DPL2}N)", $"{ordinary.DPL2}", 8, false));
				ValueTypeList.Add(($"9(D{ordinary.DPL3}N)", $"{ordinary.DPL3}", 9, false));
				ValueTypeList.Add(($"10(D{ordinary.DPL4}N)", $"{ordinary.DPL4}", 10, false));
				ValueTypeList.Add(($"11(D{ordinary.DPL5}N)", $"{ordinary.DPL5}", 11, false));
				ValueTypeList.Add(($"12(D{ordinary.DPL6}N)", $"{ordinary.DPL6}", 12, false));
				// Stored only after the tone list is built; the list itself stays local and is not
				// put into RB58_Table.
				RB58_Table.Add("RB58_SettingsData", ordinary);

				/* 区域数据*/
				int FixCount = 1170;
				// Zone section (1170 bytes): a 2-byte count, eight 2-byte zone indexes at 2–17,
				// then eight 144-byte records from offset 18 (18 + 8 × 144 = 1170).
				byte[] Zone_Bytes = AllbytesL.Take(FixCount).ToArray();
				AllbytesL = AllbytesL.Skip(FixCount).ToArray();
				var ZoneList = new RB58_ZoneList();
				ZoneList.ZoneSheetCount = Convert.ToInt32(DataConvertUtil.GetBits(Zone_Bytes[0], 7, 0)) + Convert.ToInt32(DataConvertUtil.GetBits(Zone_Bytes[1], 7, 0) * 256);
				// Eight slots are always produced. Slot i is active only when i is below the
				// stored count, so a count of 3 makes slots 0–2 active and 3–7 empty.
				for (int i = 0; i < 8; i++)
				{
					RB58_Zone zone = new RB58_Zone();
					zone.ZoneSheetIndex = (DataConvertUtil.GetBits(Zone_Bytes[i * 2 + 2], 7, 0) + (DataConvertUtil.GetBits(Zone_Bytes[i * 2 + 3], 7, 0) * 256));
					// An inactive slot keeps index i × 144 but reads nothing from it. An active
					// slot uses its stored zone index, so index 2 points at record bytes 306–449.
					int index = (i * 144);
					if (i < ZoneList.ZoneSheetCount)
					{
						zone.ZoneSheeStatus = true;
						index = (zone.ZoneSheetIndex * 144);
					}
					else
					{
						zone.ZoneSheeStatus = false;
					}

					if (zone.ZoneSheeStatus)
					{
						// Inside a record, the name is at +18 (12 bytes, spaces removed), the
						// channel count at +32 (little-endian), and 64 two-byte channel numbers
						// start at +34.
						zone.ZoneChannelCount = DataConvertUtil.GetBits(Zone_Bytes[32 + index], 7, 0) + (DataConvertUtil.GetBits(Zone_Bytes[33 + index], 7, 0) * 256);
						zone.ZoneSheetName = DataConvertUtil.BytesToStr(Zone_Bytes, 18 + index, 12).Replace(" ", "");

						// All 64 entries are scanned regardless of ZoneChannelCount. 65535 marks
						// an empty entry, and a number already in the list is not added twice, so
						// the list keeps first-seen order.
						for (int j = 0; j < 64; j++)
						{
							int areaIndex = DataConvertUtil.GetBits(Zone_Bytes[34 + index + j * 2], 7, 0) + (DataConvertUtil.GetBits(Zone_Bytes[35 + index + j * 2], 7, 0) * 256);
							if (!zone.ZoneChannelList.Any(x => x == areaIndex) && areaIndex != 65535)
							{
								zone.ZoneChannelList.Add(areaIndex);
							}
						}
					}
					else
					{
						// Empty slots get a blank name, a count of 1 and a fresh empty channel
						// list.
						zone.ZoneSheetName = "";
						zone.ZoneChannelCount = 1;
						zone.ZoneChannelList = new List<int>();
					}
					ZoneList.ZoneSheetList.Add(zone);
				}
				RB58_Table.Add("RB58_ZoneData", ZoneList);

				/* 信道数据 */
				FixCount = 8450;
				// Channel section (8450 bytes): a 2-byte count, 256 two-byte channel indexes at
				// 2–513, then 256 records of 31 bytes from offset 514.
				byte[] channel_bytes = AllbytesL.Take(FixCount).ToArray();
				AllbytesL = AllbytesL.Skip(FixCount).ToArray();
				RB58_ChannelList channelList = new RB58_ChannelList();
				channelList.ChannelSheetCount = Convert.ToInt32(DataConvertUtil.GetBits(channel_bytes[0], 7, 0)) + Convert.ToInt32(DataConvertUtil.GetBits(channel_bytes[1], 7, 0) * 256);
				// Unlike zones, a channel slot is active when its index is not 65535; the count is
				// stored but does not decide which slots are active.
				for (int i = 0; i < 256; i++)
				{
					RB58_Channel rB58_Channel_item = new RB58_Channel();
					rB58_Channel_item.ChannelSheetIndex = DataConvertUtil.GetBits(channel_bytes[i * 2 + 2], 7, 0) + (DataConvertUtil.GetBits(channel_bytes[(i * 2) + 3], 7, 0) * 256);
					// Inactive slots are still decoded, from record i × 31, so every one of the
					// 256 entries gets field values. Active slots read the record at index × 31;
					// for example, index 10 starts at 514 + 310 = 824.
					int index = (i * 31);
					if (rB58_Channel_item.ChannelSheetIndex != 65535)
					{
						rB58_Channel_item.ChannelStatus = true;
						index = (rB58_Channel_item.ChannelSheetIndex * 31);
					}
					else
					{
						rB58_Channel_item.ChannelStatus = false;
					}
					// Record layout relative to its start: name at 0–11, flags at 14, receive and
					// transmit frequencies at 15–18 and 19–22, receive tone at 23–24, squelch at
					// 25, transmit tone at 26–27, transmit settings at 28, and option flags at 29.
					rB58_Channel_item.ChannelSheetName = DataConvertUtil.BytesToStr(channel_bytes, 514 + index, 12).Replace(" ", "");

					// Bandwidth folds the two low bits into a flag: 0 or 1 give 0, and 2 or 3 give
					// 1. Bits 3–2 are the power and bits 5–4 the tail elimination.
					if (DataConvertUtil.GetBits(channel_bytes[528 + index], 1, 0) <= 1)
					{
						rB58_Channel_item.BandWidth = 0;
					}
					else
					{
						rB58_Channel_item.BandWidth = 1;
					}
					rB58_Channel_item.ChannelPower = (int)DataConvertUtil.GetBits(channel_bytes[528 + index], 3, 2);
					rB58_Channel_item.TailElimination = (int)DataConvertUtil.GetBits(channel_bytes[528 + index], 5, 4);
					rB58_Channel_item.ReciverFre = Convert.ToDouble(DataConvertUtil.BytesToInt(channel_bytes, 529 + index, 4)) / 1000000;
					rB58_Channel_item.LaunchFre = Convert.ToDouble(DataConvertUtil.BytesToInt(channel_bytes, 533 + index, 4)) / 1000000;
					// In each tone byte pair, the first byte holds the value type in bits 7–6, the
					// type code in bit 5, and the high part of a 12-bit value in bits 3–0; the
					// second byte is the low part. The parts are kept separately and are also
					// combined for GetValueIndex.
					rB58_Channel_item.ReciverHighValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(channel_bytes[537 + index], 3, 0).ToString(), 4);
					rB58_Channel_item.ReciverTypeCode = (int)DataConvertUtil.GetBits(channel_bytes[537 + index], 5, 5);
					rB58_Channel_item.ReciverValueType = (int)DataConvertUtil.GetBits(channel_bytes[537 + index], 7, 6);
					rB58_Channel_item.ReciverLowValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(channel_bytes[538 + index], 7, 0).ToString(), 8);
					// The combined value is (high nibble << 8) | low byte, so 0x23, 0x3F gives
					// 0x33F = 831.
					rB58_Channel_item.ReciverValue = GetValueIndex(DataConvertUtil.GetBits(channel_bytes[537 + index], 3, 0) << 8 | DataConvertUtil.GetBits(channel_bytes[538 + index], 7, 0), rB58_Channel_item.ReciverTypeCode, rB58_Channel_item.ReciverValueType, ValueTypeList);
					rB58_Channel_item.SquelchLevel = (int)DataConvertUtil.GetBits(channel_bytes[539 + index], 7, 0);
					rB58_Channel_item.LaunchHighValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(channel_bytes[540 + index], 3, 0).ToString(), 4);
					rB58_Channel_item.LaunchTypeCode = (int)DataConvertUtil.GetBits(channel_bytes[540 + index], 5, 5);
					rB58_Channel_item.LaunchValueType = (int)DataConvertUtil.GetBits(channel_bytes[540 + index], 7, 6);
					rB58_Channel_item.LaunchLowValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(channel_bytes[541 + index], 7, 0).ToString(), 8);
					rB58_Channel_item.LaunchValue = GetValueIndex(DataConvertUtil.GetBits(channel_bytes[540 + index], 3, 0) << 8 | DataConvertUtil.GetBits(channel_bytes[541 + index], 7, 0), rB58_Channel_item.LaunchTypeCode, rB58_Channel_item.LaunchValueType, ValueTypeList);

					// Record byte 28 holds the transmit permissions in bits 7–6 and the transmit
					// time in bits 5–0.
					rB58_Channel_item.LaunchPermissions = (int)DataConvertUtil.GetBits(channel_bytes[542 + index], 7, 6);
					rB58_Channel_item.LaunchTime = (int)DataConvertUtil.GetBits(channel_bytes[542 + index], 5, 0);

					// Bits 7–6 of record byte 29 may be 0, 1 or 2, and 3 is stored as 0. The
					// remaining bits are companding, scramble enable and the 4-bit scramble
					// setting.
					int IsOffline_ReversalEnable = Convert.ToInt32(DataConvertUtil.GetBits(channel_bytes[543 + index], 7, 6));
					if (IsOffline_ReversalEnable <= 2)
					{
						rB58_Channel_item.IsOffline_ReversalEnable = IsOffline_ReversalEnable;
					}
					else
					{
						rB58_Channel_item.IsOffline_ReversalEnable = 0;
					}
					rB58_Channel_item.IsCompandingEnable = Convert.ToBoolean(DataConvertUtil.GetBits(channel_bytes[543 + index], 5, 5));
					rB58_Channel_item.IsScrambleEnable = Convert.ToBoolean(DataConvertUtil.GetBits(channel_bytes[543 + index], 4, 4));
					rB58_Channel_item.Scramble = Convert.ToInt32(DataConvertUtil.GetBits(channel_bytes[543 + index], 3, 0));

					channelList.ChannelSheetList.Add(rB58_Channel_item);
				}
				RB58_Table.Add("RB58_ChannelData", channelList);
				// A deep clone of the channel list is stored as a second entry, so edits made
				// through one entry do not reach the other's channel objects.
				RB58_Table.Add("RB58_ChannelDataCopy", channelList.DeepClone());

				/*VFO*/
				FixCount = 68;
				// VFO section (68 bytes): a count, two 2-byte indexes at 2–5, then two 31-byte
				// records from offset 6, with the same field order as channel records.
				byte[] VFOChannel_bytes = AllbytesL.Take(FixCount).ToArray();
				AllbytesL = AllbytesL.Skip(FixCount).ToArray();
				RB58_ChannelList VFOchannelList_item = new RB58_ChannelList();
				VFOchannelList_item.ChannelSheetCount = Convert.ToInt32(DataConvertUtil.GetBits(VFOChannel_bytes[0], 7, 0)) + Convert.ToInt32(DataConvertUtil.GetBits(VFOChannel_bytes[1], 7, 0) * 256);
				for (int i = 0; i < 2; i++)
				{
					RB58_Channel rB58_Channel_item = new RB58_Channel();
					rB58_Channel_item.ChannelSheetIndex = DataConvertUtil.GetBits(VFOChannel_bytes[i * 2 + 2], 7, 0) + (DataConvertUtil.GetBits(VFOChannel_bytes[(i * 2) + 3], 7, 0) * 256);
					int index = (i * 31);
					// Activity follows the count, as for zones. When a slot is inactive,
					// ChannelStatus is not assigned here, and its fields are still decoded from i
					// × 31.
					if (i < VFOchannelList_item.ChannelSheetCount)
					{
						rB58_Channel_item.ChannelStatus = true;
						index = (rB58_Channel_item.ChannelSheetIndex * 31);
					}
					rB58_Channel_item.ChannelSheetName = DataConvertUtil.BytesToStr(VFOChannel_bytes, 6 + index, 12).Replace(" ", "");

					if (DataConvertUtil.GetBits(VFOChannel_bytes[20 + index], 1, 0) <= 1)
					{
						rB58_Channel_item.BandWidth = 0;
					}
					else
					{
						rB58_Channel_item.BandWidth = 1;
					}
					rB58_Channel_item.ChannelPower = (int)DataConvertUtil.GetBits(VFOChannel_bytes[20 + index], 3, 2);
					rB58_Channel_item.TailElimination = (int)DataConvertUtil.GetBits(VFOChannel_bytes[20 + index], 5, 4);
					// Offsets equal the channel record's offsets plus this section's 6-byte
					// header; for example, the flags at 20 are record byte 14.
					rB58_Channel_item.ReciverFre = Convert.ToDouble(DataConvertUtil.BytesToInt(VFOChannel_bytes, 21 + index, 4)) / 1000000;
					rB58_Channel_item.LaunchFre = Convert.ToDouble(DataConvertUtil.BytesToInt(VFOChannel_bytes, 25 + index, 4)) / 1000000;

					rB58_Channel_item.ReciverHighValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(VFOChannel_bytes[29 + index], 3, 0).ToString(), 4);
					rB58_Channel_item.ReciverTypeCode = (int)DataConvertUtil.GetBits(VFOChannel_bytes[29 + index], 5, 5);
					rB58_Channel_item.ReciverValueType = (int)DataConvertUtil.GetBits(VFOChannel_bytes[29 + index], 7, 6);
					rB58_Channel_item.ReciverLowValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(VFOChannel_bytes[30 + index], 7, 0).ToString(), 8);
					rB58_Channel_item.ReciverValue = GetValueIndex(Convert.ToInt32(DataConvertUtil.GetBits(VFOChannel_bytes[29 + index], 3, 0) << 8 | DataConvertUtil.GetBits(VFOChannel_bytes[30 + index], 7, 0)), rB58_Channel_item.ReciverTypeCode, rB58_Channel_item.ReciverValueType, ValueTypeList);
					rB58_Channel_item.SquelchLevel = (int)DataConvertUtil.GetBits(VFOChannel_bytes[31 + index], 7, 0);
					rB58_Channel_item.LaunchHighValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(VFOChannel_bytes[32 + index], 3, 0).ToString(), 4);
					rB58_Channel_item.LaunchTypeCode = (int)DataConvertUtil.GetBits(VFOChannel_bytes[32 + index], 5, 5);
					rB58_Channel_item.LaunchValueType = (int)DataConvertUtil.GetBits(VFOChannel_bytes[32 + index], 7, 6);
					rB58_Channel_item.LaunchLowValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(VFOChannel_bytes[33 + index], 7, 0).ToString(), 8);
					// Built the same way as the receive value: (high nibble << 8) | low byte.
					rB58_Channel_item.LaunchValue = GetValueIndex(DataConvertUtil.GetBits(VFOChannel_bytes[32 + index], 3, 0) << 8 | (DataConvertUtil.GetBits(VFOChannel_bytes[33 + index], 7, 0) & 0xff), rB58_Channel_item.LaunchTypeCode, rB58_Channel_item.LaunchValueType, ValueTypeList);

					rB58_Channel_item.LaunchPermissions = (int)DataConvertUtil.GetBits(VFOChannel_bytes[34 + index], 7, 6);
					rB58_Channel_item.LaunchTime = (int)DataConvertUtil.GetBits(VFOChannel_bytes[34 + index], 5, 0);

					int IsOffline_ReversalEnable = Convert.ToInt32(DataConvertUtil.GetBits(VFOChannel_bytes[35 + index], 7, 6));
					if (IsOffline_ReversalEnable <= 2)
					{
						rB58_Channel_item.IsOffline_ReversalEnable = IsOffline_ReversalEnable;
					}
					else
					{
						rB58_Channel_item.IsOffline_ReversalEnable = 0;
					}
					rB58_Channel_item.IsCompandingEnable = Convert.ToBoolean(DataConvertUtil.GetBits(VFOChannel_bytes[35 + index], 5, 5));
					rB58_Channel_item.IsScrambleEnable = Convert.ToBoolean(DataConvertUtil.GetBits(VFOChannel_bytes[35 + index], 4, 4));
					rB58_Channel_item.Scramble = Convert.ToInt32(DataConvertUtil.GetBits(VFOChannel_bytes[35 + index], 3, 0));

					VFOchannelList_item.ChannelSheetList.Add(rB58_Channel_item);
				}
				RB58_Table.Add("RB58_VFOChannelData", VFOchannelList_item);

				/*gROUP CALL信道数据 */
				FixCount = 35;
				// Group-call section (35 bytes): a count, one 2-byte index, then a single 31-byte
				// record from offset 4. The count and index are stored, but the record is always
				// read at offset 4 and always marked active.
				byte[] GroupCallChannel_bytes = AllbytesL.Take(FixCount).ToArray();
				AllbytesL = AllbytesL.Skip(FixCount).ToArray();
				RB58_ChannelList groupCallchannelList = new RB58_ChannelList();
				groupCallchannelList.ChannelSheetCount = Convert.ToInt32(DataConvertUtil.GetBits(GroupCallChannel_bytes[0], 7, 0)) + Convert.ToInt32(DataConvertUtil.GetBits(GroupCallChannel_bytes[1], 7, 0) * 256);
				for (int i = 0; i < 1; i++)
				{
					RB58_Channel rB58_Channel_item = new RB58_Channel();
					rB58_Channel_item.ChannelSheetIndex = DataConvertUtil.GetBits(GroupCallChannel_bytes[i * 2 + 2], 7, 0) + (DataConvertUtil.GetBits(GroupCallChannel_bytes[(i * 2) + 3], 7, 0) * 256);
					int index = (i * 31);
					rB58_Channel_item.ChannelStatus = true;
					rB58_Channel_item.ChannelSheetName = DataConvertUtil.BytesToStr(GroupCallChannel_bytes, 4 + index, 12).Replace(" ", "");

					if (DataConvertUtil.GetBits(GroupCallChannel_bytes[18 + index], 1, 0) <= 1)
					{
						rB58_Channel_item.BandWidth = 0;
					}
					else
					{
						rB58_Channel_item.BandWidth = 1;
					}
					rB58_Channel_item.ChannelPower = (int)DataConvertUtil.GetBits(GroupCallChannel_bytes[18 + index], 3, 2);
					rB58_Channel_item.TailElimination = (int)DataConvertUtil.GetBits(GroupCallChannel_bytes[18 + index], 5, 4);
					rB58_Channel_item.ReciverFre = Convert.ToDouble(DataConvertUtil.BytesToInt(GroupCallChannel_bytes, 19 + index, 4)) / 1000000;
					rB58_Channel_item.LaunchFre = Convert.ToDouble(DataConvertUtil.BytesToInt(GroupCallChannel_bytes, 23 + index, 4)) / 1000000;
					rB58_Channel_item.ReciverHighValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(GroupCallChannel_bytes[27 + index], 3, 0).ToString(), 4);
					rB58_Channel_item.ReciverTypeCode = (int)DataConvertUtil.GetBits(GroupCallChannel_bytes[27 + index], 5, 5);
					rB58_Channel_item.ReciverValueType = (int)DataConvertUtil.GetBits(GroupCallChannel_bytes[27 + index], 7, 6);
					rB58_Channel_item.ReciverLowValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(GroupCallChannel_bytes[28 + index], 7, 0).ToString(), 8);
					rB58_Channel_item.ReciverValue = GetValueIndex(DataConvertUtil.GetBits(GroupCallChannel_bytes[27 + index], 3, 0) << 8 | DataConvertUtil.GetBits(GroupCallChannel_bytes[28 + index], 7, 0), rB58_Channel_item.ReciverTypeCode, rB58_Channel_item.ReciverValueType, ValueTypeList);
					rB58_Channel_item.SquelchLevel = (int)DataConvertUtil.GetBits(GroupCallChannel_bytes[29 + index], 7, 0);
					rB58_Channel_item.LaunchHighValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(GroupCallChannel_bytes[30 + index], 3, 0).ToString(), 4);
					rB58_Channel_item.LaunchTypeCode = (int)DataConvertUtil.GetBits(GroupCallChannel_bytes[30 + index], 5, 5);
					rB58_Channel_item.LaunchValueType = (int)DataConvertUtil.GetBits(GroupCallChannel_bytes[30 + index], 7, 6);
					rB58_Channel_item.LaunchLowValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(GroupCallChannel_bytes[31 + index], 7, 0).ToString(), 8);
					rB58_Channel_item.LaunchValue = GetValueIndex(DataConvertUtil.GetBits(GroupCallChannel_bytes[30 + index], 3, 0) << 8 | DataConvertUtil.GetBits(GroupCallChannel_bytes[31 + index], 7, 0), rB58_Channel_item.LaunchTypeCode, rB58_Channel_item.LaunchValueType, ValueTypeList);

					rB58_Channel_item.LaunchPermissions = (int)DataConvertUtil.GetBits(GroupCallChannel_bytes[32 + index], 7, 6);
					rB58_Channel_item.LaunchTime = (int)DataConvertUtil.GetBits(GroupCallChannel_bytes[32 + index], 5, 0);

					int IsOffline_ReversalEnable = Convert.ToInt32(DataConvertUtil.GetBits(GroupCallChannel_bytes[33 + index], 7, 6));
					if (IsOffline_ReversalEnable <= 2)
					{
						rB58_Channel_item.IsOffline_ReversalEnable = IsOffline_ReversalEnable;
					}
					else
					{
						rB58_Channel_item.IsOffline_ReversalEnable = 0;
					}
					rB58_Channel_item.IsCompandingEnable = Convert.ToBoolean(DataConvertUtil.GetBits(GroupCallChannel_bytes[33 + index], 5, 5));
					rB58_Channel_item.IsScrambleEnable = Convert.ToBoolean(DataConvertUtil.GetBits(GroupCallChannel_bytes[33 + index], 4, 4));
					rB58_Channel_item.Scramble = Convert.ToInt32(DataConvertUtil.GetBits(GroupCallChannel_bytes[33 + index], 3, 0));
					groupCallchannelList.ChannelSheetList.Add(rB58_Channel_item);
				}
				RB58_Table.Add("RB58_GroupCallChannelData", groupCallchannelList);


				/*扫描设置*/
				FixCount = 156;
				// Scan section (156 bytes): count and index, a 12-byte name at 4 (spaces kept,
				// unlike zone and channel names), packed settings at 18–27, then 64 two-byte
				// channel numbers from 28.
				byte[] Scan_Bytes = AllbytesL.Take(FixCount).ToArray();
				AllbytesL = AllbytesL.Skip(FixCount).ToArray();
				var ScanData = new RB58_Scan();
				ScanData.ScanSheetCount = DataConvertUtil.GetBits(Scan_Bytes[0], 7, 0) + (DataConvertUtil.GetBits(Scan_Bytes[1], 7, 0) * 256);
				ScanData.ScanSheetIndex = DataConvertUtil.GetBits(Scan_Bytes[2], 7, 0) + (DataConvertUtil.GetBits(Scan_Bytes[3], 7, 0) * 256);
				ScanData.ScanSheetName = DataConvertUtil.BytesToStr(Scan_Bytes, 4, 12);
				// Byte 18 holds the stay conditions in its low nibble and the transmit channel
				// choice in its high nibble. Byte 19 holds talkback in bit 3 and the hang time in
				// its high nibble.
				ScanData.ScanStayConditions = (int)DataConvertUtil.GetBits(Scan_Bytes[18], 3, 0);
				ScanData.SpecifyTransmitChannel = (int)DataConvertUtil.GetBits(Scan_Bytes[18], 7, 4);
				ScanData.IsTalkback = Convert.ToBoolean(DataConvertUtil.GetBits(Scan_Bytes[19], 3, 3));
				ScanData.HangTime = DataConvertUtil.GetBits(Scan_Bytes[19], 7, 4);
				ScanData.ChannelsNum = DataConvertUtil.GetBits(Scan_Bytes[20], 7, 0);
				// The transmit channel and the two priority channels are little-endian pairs at
				// 21–22, 23–24 and 25–26.
				ScanData.TransmitChannel = DataConvertUtil.GetBits(Scan_Bytes[21], 7, 0) + (DataConvertUtil.GetBits(Scan_Bytes[22], 7, 0) * 256);
				ScanData.PriorityChannel1 = DataConvertUtil.GetBits(Scan_Bytes[23], 7, 0) + (DataConvertUtil.GetBits(Scan_Bytes[24], 7, 0) * 256);
				ScanData.PriorityChannel2 = DataConvertUtil.GetBits(Scan_Bytes[25], 7, 0) + (DataConvertUtil.GetBits(Scan_Bytes[26], 7, 0) * 256);
				ScanData.ScanMode = (int)DataConvertUtil.GetBits(Scan_Bytes[27], 7, 0);
				for (int i = 0; i < 64; i++)
				{
					int Channel = DataConvertUtil.GetBits(Scan_Bytes[28 + (i * 2)], 7, 0) + (DataConvertUtil.GetBits(Scan_Bytes[29 + (i * 2)], 7, 0) * 256);
					// 65535 (FF FF, as the write fills unused entries) is an empty entry; any
					// other value, 255 included, is a channel and is added to Channels.
					if (Channel != 65535)
					{
						ScanData.Channels.Add(Channel);
					}
				}
				RB58_Table.Add("RB58_ScanData", ScanData);

				/* VFO扫描设置 */
				FixCount = 30;
				// VFO scan section (30 bytes): a count, two 2-byte indexes at 2–5, then two
				// 12-byte records from offset 6.
				byte[] VFOScan_Bytes = AllbytesL.Take(FixCount).ToArray();
				AllbytesL = AllbytesL.Skip(FixCount).ToArray();
				var VFOScanList_item = new RB58_VFOScanList();
				VFOScanList_item.ScanSheetCount = DataConvertUtil.GetBits(VFOScan_Bytes[0], 7, 0) + (DataConvertUtil.GetBits(VFOScan_Bytes[1], 7, 0) * 256);
				for (int i = 0; i < 2; i++)
				{
					RB58_VFOScan VFOScanData = new RB58_VFOScan();
					VFOScanData.ScanSheetIndex = DataConvertUtil.GetBits(VFOScan_Bytes[2 + (i * 2)], 7, 0) + (DataConvertUtil.GetBits(VFOScan_Bytes[3 + (i * 2)], 7, 0) * 256);
					int index = (i * 12);
					// Slots below the count read the record at stored index × 12; others read slot
					// i × 12. Each record uses offsets 0–10: condition and transmit channel in
					// byte 0, start condition (bit 2), talkback (bit 3) and hang time in byte 1,
					// scan mode in byte 2, and start and end frequency at 3–6 and 7–10.
					if (i < VFOScanList_item.ScanSheetCount)
					{
						index = (VFOScanData.ScanSheetIndex * 12);
					}
					VFOScanData.ScanConditions = (int)DataConvertUtil.GetBits(VFOScan_Bytes[6 + index], 3, 0);
					VFOScanData.DesignatedTransmissionChannel = (int)DataConvertUtil.GetBits(VFOScan_Bytes[6 + index], 7, 4);
					VFOScanData.StartCondition = (int)DataConvertUtil.GetBits(VFOScan_Bytes[7 + index], 2, 2);
					VFOScanData.IsTalkback = Convert.ToBoolean(DataConvertUtil.GetBits(VFOScan_Bytes[7 + index], 3, 3));
					VFOScanData.HangTime = (int)DataConvertUtil.GetBits(VFOScan_Bytes[7 + index], 7, 4);
					VFOScanData.ScanMode = (int)DataConvertUtil.GetBits(VFOScan_Bytes[8 + index], 7, 0);
					// These frequencies are decimal rather than double, so a value such as
					// 146520000 divides to exactly 146.52.
					VFOScanData.FrequencyStart = (decimal)DataConvertUtil.BytesToInt(VFOScan_Bytes, 9 + index, 4) / 1000000;
					VFOScanData.FrequencyEnd = (decimal)DataConvertUtil.BytesToInt(VFOScan_Bytes, 13 + index, 4) / 1000000;
					VFOScanList_item.VFOScanSheetList.Add(VFOScanData);
				}
				RB58_Table.Add("RB58_VFOScanData", VFOScanList_item);


				/* 报警通道 */
				FixCount = 34;
				// Alarm section (34 bytes): count and index, a 12-byte name at 4, the revert
				// channel little-endian at 19–20, mode bits in byte 21, and nibble pairs in bytes
				// 22 and 23. Bytes 24–33 are not read.
				byte[] AlarmChannel_Bytes = AllbytesL.Take(FixCount).ToArray();
				AllbytesL = AllbytesL.Skip(FixCount).ToArray();
				var alarm = new RB58_Emer();
				if (alarm is not null)
				{
					alarm.AlarmSheetCount = Convert.ToInt32(DataConvertUtil.GetBits(AlarmChannel_Bytes[0], 7, 0) + (DataConvertUtil.GetBits(AlarmChannel_Bytes[1], 7, 0) * 256));
					alarm.AlarmSheetIndex = Convert.ToInt32(DataConvertUtil.GetBits(AlarmChannel_Bytes[2], 7, 0) + (DataConvertUtil.GetBits(AlarmChannel_Bytes[3], 7, 0) * 256));
					alarm.AlarmSheetName = DataConvertUtil.BytesToStr(AlarmChannel_Bytes, 4, 12);
					alarm.AlarmRevertCh = Convert.ToInt32(DataConvertUtil.GetBits(AlarmChannel_Bytes[19], 7, 0) + (DataConvertUtil.GetBits(AlarmChannel_Bytes[20], 7, 0) * 256));
					// Byte 21 holds the transmitting channel type in bits 3–2, the tone mode in
					// bit 1 and the alarm mode in bit 0.
					alarm.AlarmTransmittingChannelType = Convert.ToInt32(DataConvertUtil.GetBits(AlarmChannel_Bytes[21], 3, 2));
					alarm.AlarmToneMode = Convert.ToInt32(DataConvertUtil.GetBits(AlarmChannel_Bytes[21], 1, 1));
					alarm.AlarmMode = Convert.ToInt32(DataConvertUtil.GetBits(AlarmChannel_Bytes[21], 0, 0));
					alarm.AlarmDuration = Convert.ToInt32(DataConvertUtil.GetBits(AlarmChannel_Bytes[22], 7, 4));
					alarm.AlarmCycle = Convert.ToInt32(DataConvertUtil.GetBits(AlarmChannel_Bytes[22], 3, 0));
					alarm.AlarmMICTime = Convert.ToInt32(DataConvertUtil.GetBits(AlarmChannel_Bytes[23], 7, 4));
					alarm.AlarmInterval = Convert.ToInt32(DataConvertUtil.GetBits(AlarmChannel_Bytes[23], 3, 0));
				}
				RB58_Table.Add("RB58_EmerData", alarm);

				/* NOAA通道 */
				FixCount = 290;
				// NOAA section (290 bytes): a count, twelve 2-byte indexes at 2–25, then twelve
				// 22-byte records from offset 26.
				byte[] NoaaChannel_Bytes = AllbytesL.Take(FixCount).ToArray();
				AllbytesL = AllbytesL.Skip(FixCount).ToArray();
				// The whole section is logged as one hex string, with spaces removed, before any
				// field is decoded.
				LogsUtil.Info("NOAA列表:" + DataConvertUtil.ByteToHexStr(NoaaChannel_Bytes).Replace(" ", ""));

				var NoaaList_item = new RB58_NOAAList();
				NoaaList_item.NOAASheetCount = DataConvertUtil.GetBits(NoaaChannel_Bytes[0], 7, 0) + (DataConvertUtil.GetBits(NoaaChannel_Bytes[1], 7, 0) * 256);
				// All twelve entries are read by slot position. The stored index is recorded but
				// does not locate the record, and the count does not mark any slot inactive.
				for (int i = 0; i < 12; i++)
				{
					var ChannelSheetStart = new RB58_NOAA();
					int index = (i * 22);
					ChannelSheetStart.NOAASheetIndex = DataConvertUtil.GetBits(NoaaChannel_Bytes[2 + (i * 2)], 7, 0) + (DataConvertUtil.GetBits(NoaaChannel_Bytes[3 + (i * 2)], 7, 0) * 256);
					// Record offsets: name at 0–11, frequency at 14–17 (divided by 1000000), and
					// the weather monitoring byte at 18.
					ChannelSheetStart.NOAASheetName = DataConvertUtil.BytesToStr(NoaaChannel_Bytes, 26 + index, 12);
					ChannelSheetStart.Frequency = Convert.ToDouble(DataConvertUtil.BytesToInt(NoaaChannel_Bytes, 40 + index, 4)) / 1000000;
					ChannelSheetStart.WeatherMonitoring = DataConvertUtil.GetBits(NoaaChannel_Bytes[44 + index], 7, 0);
					NoaaList_item.NOAASheetList.Add(ChannelSheetStart);
				}
				RB58_Table.Add("RB58_NOAAData", NoaaList_item);
			}
			catch (Exception ex)
			{
				// The full exception text is logged through the info channel and the method
				// returns normally, so callers see no error. Entries added before the failure
				// remain in RB58_Table.
				LogsUtil.Info(ex.ToString());
			}
		}
	}
}
