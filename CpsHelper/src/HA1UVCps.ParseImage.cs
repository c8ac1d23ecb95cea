/*
 * Decodes the raw memory image in Allbytes into typed settings objects and stores each section in
 * HA1UV_Table under a fixed string key. otherData works as a read cursor: each section is cut off
 * with Take and then dropped with Skip, so the order of the sections and the byte length of each
 * must match the image exactly. The version bytes set a layout type that changes the zone and scan
 * record sizes and decides whether a VFO scan block is present. Channels are decoded before the
 * settings fix-up and the scan lists, because both look up entries in the parsed channel list. Any
 * exception is caught and logged, and the sections already stored stay in the table.
 */
using Force.DeepCloner;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CpsHelper.Spec
{
    public partial class HA1UVCps : Abstract.ICps
    {

        public void HandleReciverEvent()
        {
            try
            {
                // The table is emptied first, so after a failed parse it holds only the sections
                // that were reached before the exception.
                HA1UV_Table.Clear();

                var type = 2; //0 新机器 1 通用机器 2 老机器

                // The first 14 bytes form a header, and only its first 4 bytes are compared. A
                // match only writes a log line; there is no else branch, so parsing continues
                // whether or not the header matches.
                int len = 14;
                //量产参数
                byte[] paraData = Allbytes.Take(len).ToArray();
                byte[] otherData = Allbytes.Skip(len).ToArray();
                //读取正常判断包头
                if (DataConvertUtil.BytesToStr(paraData.Take(4).ToArray(), 0, 4) == "RCDB")
                {
                    LogsUtil.Info("接收数据获取正常");
                }
                // The next 68 bytes hold the fixed machine block: a 32-byte machine code, two
                // one-byte firmware parts, a 16-byte serial number at offset 34, and two 4-byte
                // frequency limits at 50 and 54.
                len = 68;
                byte[] vcParaData = otherData.Take(len).ToArray();
                otherData = otherData.Skip(len).ToArray();
                // Frequencies are stored as integers and divided by 1,000,000, so a raw 136000000
                // becomes 136. Byte 60 packs two modes: bits 7..4 give the digital mode and bits
                // 3..0 the analog mode.
                HA1UV_Para para = new HA1UV_Para()
                {
                    MachineCode = DataConvertUtil.BytesToStr(vcParaData, 0, 32),
                    FirmwareVersion = "V" + DataConvertUtil.BytesToStr(vcParaData, 32, 1) + "." + DataConvertUtil.BytesToStr(vcParaData, 33, 1),
                    SerialNumber = DataConvertUtil.BytesToStr(vcParaData, 34, 16),
                    FrequencyStart = (decimal)DataConvertUtil.BytesToInt(vcParaData, 50, 4) / 1000000,
                    FrequencyEnd = (decimal)DataConvertUtil.BytesToInt(vcParaData, 54, 4) / 1000000,
                    RegionalMode = (int)vcParaData[58],
                    SaleArea = (int)vcParaData[59],
                    DigitalMode = Convert.ToInt32(DataConvertUtil.GetBits(vcParaData[60], 7, 4)),
                    AnalogMode = Convert.ToInt32(DataConvertUtil.GetBits(vcParaData[60], 3, 0))
                };

                // A 10-byte version block follows. Its bytes 0-1 feed DataVer, and bytes 2-5 feed
                // the software version string and the layout checks below.
                len = 10;
                byte[] versData = otherData.Take(len).ToArray();
                otherData = otherData.Skip(len).ToArray();

                para.SofawareVer = $"V{versData[2]}.{versData[3].ToString().PadLeft(2, '0')}.{versData[4]}.{versData[5].ToString().PadLeft(3, '0')}";
                para.DataVer = DataConvertUtil.GetAllBits(versData, 0, 2);
                //判断是否通用机器或新机器
                if (versData.Length >= 6)
                {
                    // && binds tighter than ||, so either clause alone can select type 0. This
                    // check runs before the type 1 check, which can override it. For example,
                    // bytes 0,1,1,0,5 meet both checks and end as type 1. Any version that meets
                    // neither check keeps the default type 2.
                    if (versData[0] == 0 && versData[1] < 2 || versData[1] < 2 && versData[2] <= 1 && versData[3] <= 1 && versData[4] <= 10)
                    {
                        type = 0;
                    }
                }
                if (versData.Length >= 6)
                {
                    // Byte 0 = 0 with byte 1 = 2 always gives type 1. So does byte 1 <= 2 together
                    // with software version 1.≤1.<13.
                    if (versData[0] == 0 && versData[1] == 2 || versData[1] <= 2 && versData[2] == 1 && versData[3] <= 1 && versData[4] < 13)
                    {
                        type = 1;
                    }
                }
                // CurrentDataVer is chosen in order. A version of 1.≤1.<13 gives 1, for example
                // 1.00.10 gives 1 even though it also meets the next test. Versions 0.x.≤10 that
                // fail the first test give 0. Everything else gives 2.
                if (versData[2] == 1 && versData[3] <= 1 && versData[4] < 13)
                {
                    para.CurrentDataVer = 1;
                }
                else if (versData[2] <= 1 && versData[3] <= 1 && versData[4] <= 10)
                {
                    para.CurrentDataVer = 0;
                }
                else
                {
                    para.CurrentDataVer = 2;
                }
                HA1UV_Table.Add("HA1UV_ParaData", para);

                ///解析基本参数
                len = 100;
                // The 100-byte settings block holds three 8-byte passwords at offsets 0, 8 and 16,
                // followed by packed bit fields. Byte 73 holds several fields, so it is split into
                // separate bits first.
                byte[] settingsData = otherData.Take(len).ToArray();
                otherData = otherData.Skip(len).ToArray();
                // Bit 4 of byte 73 is the transmit flag, bit 5 the receive flag, and bits 3..2 the
                // band mode. They are combined into BandSelection below.
                int bandTx = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[73], 4, 4));
                int bandRx = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[73], 5, 5));
                int bandMode = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[73], 3, 2));
                // In the BandSelection chain, receive and transmit with mode 1 give 3, and with
                // mode 0 give 2. Receive alone, or both with any other mode, gives 1. Transmit
                // alone gives 0, and neither gives null. PressTime reads 255 as 5.
                // IsSwitchVFO_Channel and IsScreenLight are inverted, so a set bit reads as false.
                // Each SpecifyZone adds the low nibble of its high byte to its low byte: a sum of
                // 270, such as 15 + 255, becomes 4095, which is handled after the channels are
                // decoded. BacklightBrightness is clamped to 1..15, so a stored 0 reads as 1.
                HA1UV_Settings settings = new HA1UV_Settings()
                {
                    Password_ReadFrequency = DataConvertUtil.BytesToPassword(settingsData, 0, 8, 8),
                    Password_WriteFrequency = DataConvertUtil.BytesToPassword(settingsData, 8, 8, 8),
                    Password_StartFrequency = DataConvertUtil.BytesToPassword(settingsData, 16, 8, 8),
                    SquelchLevel = (int)DataConvertUtil.GetBits(settingsData[24], 7, 4),
                    BatteryMode = (int)DataConvertUtil.GetBits(settingsData[25], 3, 0),
                    BatteryDelayTime = (int)DataConvertUtil.GetBits(settingsData[25], 7, 4),
                    ShortPress_TK = (int)settingsData[26],
                    LongPress_TK = (int)settingsData[27],
                    ShortPress_SK1 = (int)settingsData[28],
                    LongPress_SK1 = (int)settingsData[29],
                    ShortPress_SK2 = (int)settingsData[30],
                    LongPress_SK2 = (int)settingsData[31],
                    PressTime = settingsData[32] == 255 ? 5 : (int)settingsData[32],
                    IsChannelKnobLock = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[33], 7, 7)),
                    IsSideKeyLock = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[33], 6, 6)),
                    IsPanelLock = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[33], 5, 5)),
                    KeyLockMode = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[33], 1, 1)),
                    IsKeyLock = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[33], 0, 0)),
                    IsWx_Scan = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[34], 7, 7)),
                    IsAGC = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[34], 6, 6)),
                    IsRTC = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[34], 5, 5)),
                    IsDisplayBatteryLevel = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[34], 4, 4)),
                    IsBatterLevelReport = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[34], 3, 3)),
                    IsLowBatteryReminder = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[34], 2, 2)),
                    StunMode = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[34], 1, 0)),
                    IsVoicePrompts = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[35], 7, 7)),
                    IsTouchTone = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[35], 6, 6)),
                    IsTransmissionEndTone = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[35], 5, 5)),
                    IsSwitchVFO_Channel = !Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[35], 4, 4)),
                    IsScreenLight = !Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[35], 3, 3)),
                    IsRogerBeep = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[35], 2, 2)),
                    BandA_PowerOn = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[37], 7, 4)),
                    BandA_SpecifyZone = DataConvertUtil.GetBits(settingsData[37], 3, 0) + settingsData[36] == 270 ? 4095 : DataConvertUtil.GetBits(settingsData[37], 3, 0) + settingsData[36],
                    BandA_SpecifyChannel = settingsData[38] + settingsData[39] * 256,
                    RelayTailDelayTime = (int)settingsData[40],
                    RadioID = DataConvertUtil.BytesToStr(settingsData, 41, 10),
                    RadioName = DataConvertUtil.BytesToStr(settingsData, 51, 16),
                    MIC = (int)settingsData[67],
                    SceneMode = (int)settingsData[69],
                    ShutDown_Auto = (int)settingsData[70],
                    MenuExitDelayTime = (int)settingsData[71],
                    Vox_Threshold = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[72], 7, 4)),
                    Vox_DelayTime = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[72], 3, 0)),
                    BandSelection = (bandRx == 1 && bandTx == 1 && bandMode == 1) ? 3 :
                        (bandRx == 1 && bandTx == 1 && bandMode == 0) ? 2 :
                        (bandRx == 1) ? 1 : //接收
                        (bandTx == 1) ? 0 : (int?)null,

                    ChannelDisplay = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[73], 1, 0)),
                    BandB_PowerOn = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[75], 7, 4)),
                    BandB_SpecifyZone = DataConvertUtil.GetBits(settingsData[75], 3, 0) + settingsData[74] == 270 ? 4095 : DataConvertUtil.GetBits(settingsData[75], 3, 0) + settingsData[74],
                    BandB_SpecifyChannel = settingsData[76] + settingsData[77] * 256,
                    FreStep = settingsData[82] + settingsData[83] * 256,
                    Language = (int)settingsData[84],
                    BacklightBrightness = (DataConvertUtil.GetBits(settingsData[85], 7, 4) < 1 ? 1 : DataConvertUtil.GetBits(settingsData[85], 7, 4) > 15 ? 15 : DataConvertUtil.GetBits(settingsData[85], 7, 4)),
                    BacklightTime = (int)DataConvertUtil.GetBits(settingsData[85], 3, 0),
                    NOAAChannel = (int)settingsData[86],
                    CallTone = (int)settingsData[87],
                    BandA_ChannelType = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[88], 0, 0)),
                    BandB_ChannelType = Convert.ToInt32(DataConvertUtil.GetBits(settingsData[88], 1, 1)),
                    SpreadSpectrumMode = (int)settingsData[89],
                    Region = (int)settingsData[90],
                    TailElimination = (int)DataConvertUtil.GetBits(settingsData[91], 7, 1),
                    TailEliminationSwitch = Convert.ToBoolean(DataConvertUtil.GetBits(settingsData[91], 0, 0)),
                    SingleTone = (int)settingsData[92],
                    ScanList = (int)settingsData[93],
                    BatteryDisplayMode = (int)settingsData[94],
                    TxOrRxDisplay = (int)settingsData[95]
                };
                // Settings is stored before its SpecifyChannel fields are adjusted. The later
                // changes to the same object are still seen through the table.
                HA1UV_Table.Add("HA1UV_SettingsData", settings);

                //解析信道组参数
                var len1 = 3202;
                // The zone block is always 3202 bytes, which exactly fits the default layout: 130
                // header bytes plus 64 × 48 record bytes. The smaller type 2 layout, 34 + 16 × 144
                // = 2338 bytes, leaves the remaining bytes unread.
                byte[] zoneData = otherData.Take(len1).ToArray();
                otherData = otherData.Skip(len1).ToArray();
                List<HA1UV_Zone> zoneList = new List<HA1UV_Zone>();

                // A two-byte little-endian count: bytes 0x10, 0x00 give 16. The same low + high ×
                // 256 pattern is used for every 16-bit value in this method.
                var zoneCount = zoneData[0] + zoneData[1] * 256;
                int zoneSlotCount = 64;
                int zoneMemberCount = 16;
                // Each record is 16 header bytes plus 2 bytes per member. For types 0 and 1 that
                // is 16 + 16 × 2 = 48, and for type 2 it is 16 + 64 × 2 = 144.
                int zoneRecordLen = 48;

                if (type == 2)
                {
                    zoneSlotCount = 16;
                    zoneMemberCount = 64;
                    zoneRecordLen = 144;
                }

                // The stored count is clamped so the slot table is never read past its zoneSlotCount
                // entries.
                zoneCount = zoneCount > zoneSlotCount ?  zoneSlotCount: zoneCount;

                // Records begin after the 2-byte count and the 2-byte-per-slot table. That is 64 ×
                // 2 + 2 = 130 for types 0 and 1, and 16 × 2 + 2 = 34 for type 2.
                int zoneRecordsStart = (zoneSlotCount * 2) + 2;
                for (int i = 0; i < zoneCount; i++)
                {
                    // Slot i holds the number of the record that zone i uses, and 65535 marks an
                    // empty slot. ZoneSheetIndex and ZoneIndex come from the slot position, while
                    // the data comes from the record that the slot points to.
                    var indexX = zoneData[i * 2 + 2] + zoneData[i * 2 + 3] * 256;
                    if (indexX != 65535)
                    {
                        HA1UV_Zone zone = new HA1UV_Zone();
                        zone.ZoneSheetIndex = i;
                        zone.ZoneIndex = $"{i + 1}";
                        zone.ZoneSheeStatus = true;

                        // For example, in the default layout slot value 3 gives a record start of
                        // 130 + 3 × 48 = 274. The name occupies 12 bytes there, the channel count
                        // is at +14/+15, and the member entries start at +16.
                        var zoneRecordOffset = indexX * zoneRecordLen;
                        zone.ZoneSheetName = DataConvertUtil.BytesToStr(zoneData, zoneRecordsStart + zoneRecordOffset, 12);
                        zone.ZoneSheetName = zone.ZoneSheetName.Replace(" ", "");
                        zone.ZoneChannelCount = zoneData[zoneRecordsStart + 14 + zoneRecordOffset] + zoneData[zoneRecordsStart + 15 + zoneRecordOffset] * 256;
                        for (int k = 0; k < zoneMemberCount; k++)
                        {
                            // Each member entry is a channel slot number, and 65535 marks it as
                            // unused.
                            var secondIndexX = zoneData[zoneRecordsStart + 16 + k * 2 + zoneRecordOffset] + zoneData[zoneRecordsStart + 17 + k * 2 + zoneRecordOffset] * 256;
                            if (secondIndexX != 65535)
                            {
                                // otherData now begins with the channel block, so this reads that
                                // block's slot table. The member is translated into the channel
                                // record number stored in that slot.
                                var chIndex = otherData[secondIndexX * 2 + 2] + otherData[secondIndexX * 2 + 3] * 256;
                                // Duplicate channel numbers are kept only once, and the list is
                                // then sorted in ascending order, so the stored member order does
                                // not survive.
                                if (!zone.ZoneChannelList.Any(x => x == chIndex))
                                {
                                    zone.ZoneChannelList.Add(chIndex);
                                }
                            }
                        }
                        zone.ZoneChannelList = zone.ZoneChannelList.Order().ToList();
                        zoneList.Add(zone);
                    }
                }
                HA1UV_Table.Add("HA1UV_ZoneData", zoneList);

                //解析信道参数
                var chLen = 43136;
                // The channel block is a 2-byte count, a table of 1027 two-byte slots ending at
                // offset 2056 (8 × 257), and then 1027 records of 40 bytes each. 2056 + 1027 × 40
                // = 43136, which is the block length.
                byte[] chData = otherData.Take(chLen).ToArray();
                otherData = otherData.Skip(chLen).ToArray();
                var chList = new List<HA1UV_Channel>();
                var chIndexCount = chData[0] + chData[1] * 256;
                for (int i = 0; i < chIndexCount; i++)
                {
                    // ChannelSheetIndex is the slot position and ChNum is the record number stored
                    // in the slot. Empty slots (65535) are skipped, so positions in chList can
                    // differ from slot positions.
                    var indexX = chData[i * 2 + 2] + chData[i * 2 + 3] * 256;
                    if (indexX != 65535)
                    {
                        HA1UV_Channel channel = new HA1UV_Channel();
                        channel.ChannelSheetIndex = i;
                        channel.ChNum = indexX;
                        channel.ChannelStatus = true;

                        // Slot value 2, for example, points to the record at 2056 + 80 = 2136.
                        // Every field below is read relative to that record start.
                        var ch_cindex = indexX * 40;
                        channel.ChannelSheetName = DataConvertUtil.BytesToStr(chData, 8 * 257 + ch_cindex, 12);
                        channel.ChannelSheetName = channel.ChannelSheetName.Replace(" ", "");
                        // Byte 15 of the record packs the bandwidth into bits 1..0, the power into
                        // bits 3..2 and the tail elimination into bits 5..4.
                        channel.BandWidth = (int)DataConvertUtil.GetBits(chData[8 * 257 + 15 + ch_cindex], 1, 0);
                        channel.ChannelPower = (int)DataConvertUtil.GetBits(chData[8 * 257 + 15 + ch_cindex], 3, 2);
                        channel.TailElimination = (int)DataConvertUtil.GetBits(chData[8 * 257 + 15 + ch_cindex], 5, 4);
                        // Receive and transmit frequencies are 4-byte integers at record offsets
                        // 16 and 20. They are divided by 1,000,000 and also kept as text with 5
                        // decimal places.
                        channel.ReciverFre = Convert.ToDecimal(DataConvertUtil.BytesToInt(chData, 8 * 257 + 16 + ch_cindex, 4)) / 1000000;
                        channel.ReciverFreStr = $"{channel.ReciverFre:F5}";
                        channel.LaunchFre = Convert.ToDecimal(DataConvertUtil.BytesToInt(chData, 8 * 257 + 20 + ch_cindex, 4)) / 1000000;
                        channel.LaunchFreStr = $"{channel.LaunchFre:F5}";
                        channel.ReciverHighValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(chData[8 * 257 + 24 + ch_cindex], 3, 0).ToString(), 4);
                        channel.ReciverTypeCode = (int)DataConvertUtil.GetBits(chData[8 * 257 + 24 + ch_cindex], 5, 5);
                        channel.ReciverValueType = (int)DataConvertUtil.GetBits(chData[8 * 257 + 24 + ch_cindex], 7, 6);
                        channel.ReciverLowValue = DataConvertUtil.StrToInt2(chData[8 * 257 + 25 + ch_cindex].ToString(), 8);
                        // The 12-bit tone value is the low nibble of byte 24 shifted up 8 bits and
                        // combined with byte 25. Bits 7..6 of byte 24 choose how to show it: type
                        // 0 gives "0", and type 1 gives tenths, so 885 becomes "88.5". Type 2
                        // gives the value as 3 octal digits with a trailing N, so 19 becomes
                        // "D023N". Type 3 uses the same octal form with a trailing I.
                        var reciverIndex = ((DataConvertUtil.GetBits(chData[8 * 257 + 24 + ch_cindex], 3, 0) & 0x0F) << 8) | chData[8 * 257 + 25 + ch_cindex];
                        channel.ReciverValueIndex = channel.ReciverValueType == 0 ? "0" :
                                                channel.ReciverValueType == 1 ? (Convert.ToDecimal(reciverIndex) / 10).ToString() :
                                                channel.ReciverValueType == 2 ? "D" + Convert.ToString(reciverIndex, 8).PadLeft(3, '0') + "N" : "D" + Convert.ToString(reciverIndex, 8).PadLeft(3, '0') + "I";
                        channel.SquelchLevel = (int)chData[8 * 257 + 26 + ch_cindex];
                        channel.LaunchHighValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(chData[8 * 257 + 27 + ch_cindex], 3, 0).ToString(), 4);
                        channel.LaunchTypeCode = (int)DataConvertUtil.GetBits(chData[8 * 257 + 27 + ch_cindex], 5, 5);
                        channel.LaunchValueType = (int)DataConvertUtil.GetBits(chData[8 * 257 + 27 + ch_cindex], 7, 6);
                        channel.LaunchLowValue = DataConvertUtil.StrToInt2(chData[8 * 257 + 28 + ch_cindex].ToString(), 8);
                        // The transmit tone uses the same 12-bit layout and display rules as the
                        // receive tone, read from bytes 27 and 28.
                        var launchIndex = ((DataConvertUtil.GetBits(chData[8 * 257 + 27 + ch_cindex], 3, 0) & 0x0F) << 8) | chData[8 * 257 + 28 + ch_cindex];
                        channel.LaunchValueIndex = channel.LaunchValueType == 0 ? "0" :
                                                channel.LaunchValueType == 1 ? (Convert.ToDecimal(launchIndex) / 10).ToString() :
                                                channel.LaunchValueType == 2 ? "D" + Convert.ToString(launchIndex, 8).PadLeft(3, '0') + "N" : "D" + Convert.ToString(launchIndex, 8).PadLeft(3, '0') + "I";
                        // Byte 29 packs the transmit permission into bits 7..6 and the time value
                        // into bits 5..0. Bytes 30, 32, 33 and 34 hold the remaining flags and the
                        // scan, emergency and DTMF selections.
                        channel.LaunchPermissions = (int)DataConvertUtil.GetBits(chData[8 * 257 + 29 + ch_cindex], 7, 6);
                        channel.LaunchTime = (int)DataConvertUtil.GetBits(chData[8 * 257 + 29 + ch_cindex], 5, 0);
                        channel.IsVoxEnable = Convert.ToBoolean(DataConvertUtil.GetBits(chData[8 * 257 + 30 + ch_cindex], 7, 7));
                        channel.IsCompandingEnable = Convert.ToBoolean(DataConvertUtil.GetBits(chData[8 * 257 + 30 + ch_cindex], 6, 6));
                        channel.IsScrambleEnable = Convert.ToBoolean(DataConvertUtil.GetBits(chData[8 * 257 + 30 + ch_cindex], 5, 5));
                        channel.IsOffline_ReversalEnable = (int)DataConvertUtil.GetBits(chData[8 * 257 + 30 + ch_cindex], 4, 3);
                        channel.Auto_Scan = (int)DataConvertUtil.GetBits(chData[8 * 257 + 32 + ch_cindex], 7, 7);
                        channel.Scan_System = (int)DataConvertUtil.GetBits(chData[8 * 257 + 32 + ch_cindex], 6, 0);
                        channel.Emer_System = (int)chData[8 * 257 + 33 + ch_cindex];
                        channel.DTMF_System = (int)DataConvertUtil.GetBits(chData[8 * 257 + 34 + ch_cindex], 3, 0);
                        chList.Add(channel);
                    }
                }
                // A zone value of 4095 marks channel mode. The stored channel number is then
                // mapped to the ChannelSheetIndex of the chList entry 3 positions further on, but
                // only if that entry exists. For example, channel 5 with at least 9 parsed
                // channels becomes chList[8].ChannelSheetIndex; otherwise the raw value is kept.
                if (settings.BandA_SpecifyZone == 4095 && chList != null)
                {
                    if (chList.Count > settings.BandA_SpecifyChannel + 3)
                    {
                        settings.BandA_SpecifyChannel = chList[settings.BandA_SpecifyChannel.Value + 3].ChannelSheetIndex;
                    }
                }
                if (settings.BandB_SpecifyZone == 4095 && chList != null)
                {
                    if (chList.Count > settings.BandB_SpecifyChannel + 3)
                    {
                        settings.BandB_SpecifyChannel = chList[settings.BandB_SpecifyChannel.Value + 3].ChannelSheetIndex;
                    }
                }
                HA1UV_Table.Add("HA1UV_ChannelData", chList);
                // A deep copy is stored next to the list. The Force.DeepCloner copy shares no
                // channel objects, so later edits to one list do not show in the other.
                HA1UV_Table.Add("HA1UV_ChannelDataCopy", chList.DeepClone());

                ///解析扫描参数
                var scanList = new List<HA1UV_Scan>();
                // The default layout has a 34-byte header (2 + 16 × 2) and 224-byte records: 34 +
                // 16 × 224 = 3618. The older layout has 130 header bytes (2 + 64 × 2) and 56-byte
                // records: 130 + 64 × 56 = 3714.
                int scanlen = 3618;
                int scanleni1 = 34;
                int scanleni2 = 32 * 7;
                if (type < 1 || (versData[0] == 0 && versData[1] < 2))
                {
                    scanlen = 3714;
                    scanleni1 = 130;
                    scanleni2 = 56;
                }
                byte[] scanData = otherData.Take(scanlen).ToArray();
                otherData = otherData.Skip(scanlen).ToArray();
                var scanIndexCount = scanData[0] + scanData[1] * 256;
                for (int i = 0; i < scanIndexCount; i++)
                {
                    var indexX = scanData[i * 2 + 2] + scanData[i * 2 + 3] * 256;
                    if (indexX != 65535)
                    {
                        HA1UV_Scan scan = new HA1UV_Scan();
                        scan.ScanSheetIndex = i;
                        scan.ScanNum = i;
                        // The record offset comes from the slot value, while ScanSheetIndex and
                        // ScanNum come from the slot position.
                        var scan_index = indexX * scanleni2;
                        scan.ScanSheetName = DataConvertUtil.BytesToStr(scanData, scanleni1 + scan_index, 12);
                        scan.ScanSheetName = scan.ScanSheetName.Replace(" ", "");
                        scan.SpecifyTransmitChannel = (int)DataConvertUtil.GetBits(scanData[scanleni1 + 14 + scan_index], 7, 4);
                        scan.ScanStayConditions = (int)DataConvertUtil.GetBits(scanData[scanleni1 + 14 + scan_index], 3, 0);
                        scan.HangTime = (int)DataConvertUtil.GetBits(scanData[scanleni1 + 15 + scan_index], 7, 4);
                        scan.IsTalkback = Convert.ToBoolean(DataConvertUtil.GetBits(scanData[scanleni1 + 15 + scan_index], 3, 3));
                        scan.ChannelsNum = scanData[scanleni1 + 16 + scan_index];
                        scan.TransmitChannel = scanData[scanleni1 + 17 + scan_index] + scanData[scanleni1 + 18 + scan_index] * 256;
                        scan.PriorityChannel1 = scanData[scanleni1 + 19 + scan_index] + scanData[scanleni1 + 20 + scan_index] * 256;
                        scan.PriorityChannel2 = scanData[scanleni1 + 21 + scan_index] + scanData[scanleni1 + 22 + scan_index] * 256;
                        scan.ScanMode = (int)scanData[scanleni1 + 23 + scan_index];
                        // After the 24 header bytes, the rest of the record holds 2-byte channel
                        // entries: (224 − 24) / 2 = 100 entries in the default layout and (56 −
                        // 24) / 2 = 16 in the older one.
                        for (int k = 0; k < (scanleni2 - 24) / 2; k++)
                        {
                            var channalIndex = scanData[scanleni1 + 24 + k * 2 + scan_index] + scanData[scanleni1 + 25 + k * 2 + scan_index] * 256;
                            // An entry is a position in chList, not a slot number. It is converted
                            // to that channel's ChNum, a null ChNum becomes 0, and entries at or
                            // beyond chList.Count are ignored.
                            if (channalIndex != 65535 && channalIndex < chList.Count)
                            {
                                var scanChIndex = chList[channalIndex].ChNum;
                                if (!scan.Channels.Any(x => x == scanChIndex))
                                {
                                    scan.Channels.Add(scanChIndex.GetValueOrDefault());
                                }
                            }
                        }
                        scanList.Add(scan);
                    }
                }
                HA1UV_Table.Add("HA1UV_ScanData", scanList);

                //解析VFO扫描参数
                List<HA1UV_VFOScan> vfoScanList = new List<HA1UV_VFOScan>();
                // The 96-byte VFO scan block is only consumed when this condition holds. When it
                // does not, otherData is not advanced, so the emergency block starts where this
                // block would have started.
                if (type >= 1 && versData[0] == 0 && versData[1] >= 2)
                {
                    int vfoScanLen = 32 * 3;
                    byte[] vfoScanData = otherData.Take(vfoScanLen).ToArray();
                    otherData = otherData.Skip(vfoScanLen).ToArray();
                    var vfoIndexCount = vfoScanData[0] + vfoScanData[1] * 256;
                    for (int i = 0; i < vfoIndexCount; i++)
                    {
                        var indexX = vfoScanData[i * 2 + 2] + vfoScanData[i * 2 + 3] * 256;
                        if (indexX != 65535)
                        {
                            HA1UV_VFOScan vfoScan = new HA1UV_VFOScan();
                            vfoScan.ScanSheetIndex = i;
                            vfoScan.ScanNum = i;
                            // Records are 20 bytes each and start at offset 8. The two frequency
                            // limits are assembled explicitly as little-endian 4-byte values and
                            // divided by 1,000,000.
                            var vfo_index = indexX * 20;
                            vfoScan.SpecifyTransmitChannel = ((byte)vfoScanData[8 + vfo_index] & 0xF0) >> 4;
                            vfoScan.ScanStayConditions = (byte)vfoScanData[8 + vfo_index] & 0x0F;
                            vfoScan.HangTime = ((byte)vfoScanData[8 + vfo_index + 1] & 0xF0) >> 4;
                            vfoScan.IsTalkback = Convert.ToBoolean((byte)vfoScanData[8 + vfo_index + 1] & 0x08);
                            vfoScan.ScanStartCondition = ((byte)vfoScanData[8 + vfo_index + 1] & 0x04) >> 2;
                            vfoScan.ScanMode = (int)vfoScanData[8 + vfo_index + 2];
                            vfoScan.VHFFreq_Start = (decimal)(vfoScanData[8 + vfo_index + 3] | (vfoScanData[8 + vfo_index + 4] << 8) | (vfoScanData[8 + vfo_index + 5] << 16) | (vfoScanData[8 + vfo_index + 6] << 24)) / 1000000;
                            vfoScan.VHFFreq_StartStr = $"{vfoScan.VHFFreq_Start:F5}";
                            vfoScan.VHFFreq_End = (decimal)(vfoScanData[8 + vfo_index + 7] | (vfoScanData[8 + vfo_index + 8] << 8) | (vfoScanData[8 + vfo_index + 9] << 16) | (vfoScanData[8 + vfo_index + 10] << 24)) / 1000000;
                            vfoScan.VHFFreq_EndStr = $"{vfoScan.VHFFreq_End:F5}";
                            vfoScanList.Add(vfoScan);
                        }
                    }
                }
                HA1UV_Table.Add("HA1UV_VFOScanData", vfoScanList);

                //解析紧急报警参数
                var emerLen = 258;
                // The emergency block is a 2-byte count, 8 slots of 2 bytes, and then 8 records of
                // 30 bytes at offset 18: 18 + 8 × 30 = 258.
                byte[] emerData = otherData.Take(emerLen).ToArray();
                otherData = otherData.Skip(emerLen).ToArray();
                List<HA1UV_Emer> emerList = new List<HA1UV_Emer>();
                var emerIndex = emerData[0] + emerData[1] * 256;
                //标记工作表
                List<int> emerIndexList = new List<int>(); //工作的表头 
                for (int i = 0; i < 8; i++)
                {
                    var emerIndex1 = emerData[i * 2 + 2] + emerData[i * 2 + 3] * 256;
                    // Slot values are collected only until the list reaches the stored count. With
                    // a count of 2, at most the first two non-empty slot values are kept.
                    if (emerIndex1 != 65535 && emerIndex > emerIndexList.Count)
                    {
                        emerIndexList.Add(emerIndex1);
                    }
                }
                for (int i = 0; i < 8; i++)
                {
                    // Sheet i is decoded when i appears among the collected slot values, and its
                    // record is read at position i rather than at the slot value. A revert channel
                    // of 65535 is stored as 0.
                    if (emerIndexList.Any(x => x == i))
                    {
                        HA1UV_Emer emer = new HA1UV_Emer();
                        emer.AlarmSheetIndex = i;
                        emer.AlarmNum = i;
                        var emer_index = i * 30;
                        emer.EmerSheetName = DataConvertUtil.BytesToStr(emerData, 18 + emer_index, 12);
                        emer.EmerSheetName = emer.EmerSheetName.Replace(" ", "");
                        emer.AlarmType = (int)DataConvertUtil.GetBits(emerData[32 + emer_index], 7, 4);
                        emer.AlarmMode = (int)DataConvertUtil.GetBits(emerData[32 + emer_index], 3, 0);
                        var alarmReCh = emerData[33 + emer_index] + emerData[34 + emer_index] * 256;

                        if (alarmReCh == 65535)
                        {
                            emer.AlarmRevertCh = 0;
                        }
                        else
                        {
                            emer.AlarmRevertCh = alarmReCh;
                        }
                        emer.LocalAlarmTone = Convert.ToBoolean(DataConvertUtil.GetBits(emerData[35 + emer_index], 7, 7));
                        emer.AlarmToneMode = (int)DataConvertUtil.GetBits(emerData[35 + emer_index], 5, 4);
                        emer.AlarmDuration = (int)DataConvertUtil.GetBits(emerData[36 + emer_index], 7, 4);
                        emer.AlarmCycle = (int)DataConvertUtil.GetBits(emerData[36 + emer_index], 3, 0);
                        emer.AlarmMICTime = (int)DataConvertUtil.GetBits(emerData[37 + emer_index], 7, 4);
                        emer.AlarmInterval = (int)DataConvertUtil.GetBits(emerData[37 + emer_index], 3, 0);
                        emerList.Add(emer);
                    }
                }
                HA1UV_Table.Add("HA1UV_EmerData", emerList);


                //解析对讲参数  FM
                var fmLen = 32 * 2 + 2 + 32 * 22;
                // The FM block is 770 bytes: a count byte, a current byte, 32 two-byte slots at
                // offsets 2 to 65, and 32 records of 22 bytes from offset 66.
                byte[] fmData = otherData.Take(fmLen).ToArray();
                otherData = otherData.Skip(fmLen).ToArray();
                var fmnumCount = 0;
                var fmnumCurrent = 0;
                List<HA1UV_FM> fmList = new List<HA1UV_FM>();
                fmnumCount = fmData[0];
                fmnumCurrent = fmData[0 + 1];
                //标记工作表
                List<int> fmIndexList = new List<int>(); //工作的表头 
                for (int i = 0; i < 32; i++)
                {
                    var fmIndex = fmData[i * 2 + 2] + fmData[i * 2 + 3] * 256;
                    if (fmIndex != 65535)
                    {
                        fmIndexList.Add(fmIndex);
                    }
                }
                // All 32 entries are always added. FMSheetStatus is true only when i appears among
                // the non-empty slot values. The name is at record offset 0 and the frequency at
                // offset 14, divided by 1,000,000.
                for (int i = 0; i < 32; i++)
                {
                    HA1UV_FM fm = new HA1UV_FM();
                    if (fmIndexList.Any(x => x == i))
                    {
                        fm.FMSheetStatus = true;
                    }
                    else
                    {
                        fm.FMSheetStatus = false;
                    }
                    var ch_index = i * 22;
                    fm.FMSheetIndex = i;
                    fm.FMSheetName = DataConvertUtil.BytesToStr(fmData, 66 + ch_index, 12);
                    fm.Frequency = Convert.ToDecimal(DataConvertUtil.BytesToInt(fmData, 80 + ch_index, 4)) / 1000000;

                    fmList.Add(fm);
                }
                HA1UV_Table.Add("HA1UV_FMData", fmList);


                //解析对讲参数  DTMF
                var dtmfLen = 842;
                // The DTMF block starts with a 2-byte sheet count and 4 two-byte slots. Bytes 10
                // to 73 hold the shared settings, and the per-sheet records are 190 bytes apart.
                byte[] dtmfData = otherData.Take(dtmfLen).ToArray();
                otherData = otherData.Skip(dtmfLen).ToArray();
                HA1UV_DTMFList dtmf = new HA1UV_DTMFList();
                dtmf.DTMFSheetCount = dtmfData[0] + dtmfData[1] * 256;
                dtmf.AutoResetTime = (int)DataConvertUtil.GetBits(dtmfData[10], 7, 4);
                dtmf.DigitDelay = (int)DataConvertUtil.GetBits(dtmfData[10], 3, 0);
                dtmf.StunMode = (int)DataConvertUtil.GetBits(dtmfData[11], 7, 6);
                // A stored stun mode of 0 is read as 1, so the field never holds 0.
                dtmf.StunMode = dtmf.StunMode == 0 ? 1 : dtmf.StunMode;
                dtmf.IsShowANIEnable = Convert.ToBoolean(DataConvertUtil.GetBits(dtmfData[11], 5, 5));
                dtmf.IsSideToneEnable = Convert.ToBoolean(DataConvertUtil.GetBits(dtmfData[11], 4, 4));
                dtmf.PTTIDType = (int)DataConvertUtil.GetBits(dtmfData[11], 3, 2);
                dtmf.CallID = DataConvertUtil.BytesToStr(dtmfData, 12, 10);
                dtmf.StunID = DataConvertUtil.BytesToStr(dtmfData, 22, 10);
                dtmf.ReviveID = DataConvertUtil.BytesToStr(dtmfData, 32, 10);
                dtmf.BOT = DataConvertUtil.BytesToStr(dtmfData, 42, 16);
                dtmf.EOT = DataConvertUtil.BytesToStr(dtmfData, 58, 16);
                List<int> dtmfIndexList = new List<int>(); //工作的表头 
                for (int i = 0; i < 4; i++)
                {
                    var dtmfIndex = dtmfData[i * 2 + 2] + dtmfData[i * 2 + 3] * 256;
                    // As in the emergency block, slot values are kept only up to the stored sheet
                    // count. Sheet i is then decoded only if i appears among them.
                    if (dtmfIndex != 65535 && dtmf.DTMFSheetCount > dtmfIndexList.Count)
                    {
                        dtmfIndexList.Add(dtmfIndex);
                    }
                }

                for (int i = 0; i < 4; i++)
                {
                    if (dtmfIndexList.Any(x => x == i))
                    {
                        HA1UV_DTMF dtmfSheet = new HA1UV_DTMF();
                        var ch_index = i * 190;
                        dtmfSheet.DTMFSheetStatus = true;
                        dtmfSheet.DTMFSheetIndex = i;
                        dtmfSheet.DTMFNum = i;
                        // For sheet i the name is at 82 + i × 190. Ten 16-byte quick-call strings
                        // start at 98 + i × 190, and the encode and decode flags are bits 1 and 0
                        // of byte 258 + i × 190.
                        dtmfSheet.DTMFSheetName = DataConvertUtil.BytesToStr(dtmfData, 72 + 10 + ch_index, 12);
                        dtmfSheet.DTMFCodeLength = (int)DataConvertUtil.GetBits(dtmfData[96 + ch_index], 7, 4);
                        dtmfSheet.DTMFSignaling = (int)DataConvertUtil.GetBits(dtmfData[96 + ch_index], 3, 0);
                        dtmfSheet.GroupCode = (int)DataConvertUtil.GetBits(dtmfData[97 + ch_index], 7, 4);
                        dtmfSheet.IntermediateCode = (int)DataConvertUtil.GetBits(dtmfData[97 + ch_index], 3, 0);
                        dtmfSheet.FastCall1 = DataConvertUtil.BytesToStr(dtmfData, 98 + ch_index, 16);
                        dtmfSheet.FastCall2 = DataConvertUtil.BytesToStr(dtmfData, 114 + ch_index, 16);
                        dtmfSheet.FastCall3 = DataConvertUtil.BytesToStr(dtmfData, 130 + ch_index, 16);
                        dtmfSheet.FastCall4 = DataConvertUtil.BytesToStr(dtmfData, 146 + ch_index, 16);
                        dtmfSheet.FastCall5 = DataConvertUtil.BytesToStr(dtmfData, 162 + ch_index, 16);
                        dtmfSheet.FastCall6 = DataConvertUtil.BytesToStr(dtmfData, 178 + ch_index, 16);
                        dtmfSheet.FastCall7 = DataConvertUtil.BytesToStr(dtmfData, 194 + ch_index, 16);
                        dtmfSheet.FastCall8 = DataConvertUtil.BytesToStr(dtmfData, 210 + ch_index, 16);
                        dtmfSheet.FastCall9 = DataConvertUtil.BytesToStr(dtmfData, 226 + ch_index, 16);
                        dtmfSheet.FastCall10 = DataConvertUtil.BytesToStr(dtmfData, 242 + ch_index, 16);
                        dtmfSheet.IsEncodingEnable = Convert.ToBoolean(DataConvertUtil.GetBits(dtmfData[258 + ch_index], 1, 1));
                        dtmfSheet.IsDecodingEnable = Convert.ToBoolean(DataConvertUtil.GetBits(dtmfData[258 + ch_index], 0, 0));
                        dtmf.DTMFSheetList.Add(dtmfSheet);
                    }
                }
                HA1UV_Table.Add("HA1UV_DTMFData", dtmf);


                //解析NOAA
                var noaaLen = 290;
                // The NOAA block is a 2-byte header followed by entries that begin at offset 26,
                // 12 of them at 22 bytes each: 26 + 12 × 22 = 290. All 12 are decoded whatever the
                // header bytes hold.
                byte[] noaaData = otherData.Take(noaaLen).ToArray();
                otherData = otherData.Skip(noaaLen).ToArray();
                List<HA1UV_NOAA> noaalist = new List<HA1UV_NOAA>();
                var noaacount = noaaData[0];
                var noaacurrent = noaaData[0 + 1];
                for (int i = 0; i < 12; i++)
                {
                    HA1UV_NOAA noaaChannel = new HA1UV_NOAA();
                    var noaa_index = i * 22;
                    noaaChannel.NOAASheetIndex = i;
                    noaaChannel.NOAASheetName = DataConvertUtil.BytesToStr(noaaData, 2 + 24 + noaa_index, 12);
                    // The frequency is at entry offset 14 (absolute 40 + i × 22) and is divided by
                    // 1,000,000, like the other frequency fields.
                    noaaChannel.Frequency = Convert.ToDecimal(DataConvertUtil.BytesToInt(noaaData, 16 + 24 + noaa_index, 4)) / 1000000;

                    noaalist.Add(noaaChannel);
                }
                HA1UV_Table.Add("HA1UV_NOAAData", noaalist);


                // The next two blocks are sliced off the stream in order, 2688 and 9148 bytes.
                // This method reads no fields from them.
                var udmLen = 2688;
                byte[] udmData = otherData.Take(udmLen).ToArray();
                otherData = otherData.Skip(udmLen).ToArray();

                //解析文本信息
                var textLen = 9148;
                byte[] textData = otherData.Take(textLen).ToArray();
                otherData = otherData.Skip(textLen).ToArray();

            }
            catch (Exception ex)
            {
                // Any exception is logged as text and not rethrown, for example an index beyond
                // the end of a short image. The caller therefore gets no error signal, and
                // HA1UV_Table keeps whatever sections were added before the failure.
                LogsUtil.Info(ex.ToString());
            }
        }
    }
}
