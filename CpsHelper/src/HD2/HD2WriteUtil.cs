/*
 * Turns the HD2 editor data held in a Hashtable under fixed string keys into byte blocks for
 * writing to a radio, returned in a dictionary keyed by block number. GetWriteBytesByData handles
 * the sections in a fixed order: parameters, zones, settings, channels, scans, model-specific
 * groups, contacts and lists, DMR settings, encryption keys, quick texts, one-touch calls, alarms
 * and RT81S roaming. Most sections first fix up their objects: they renumber them by position,
 * multiply frequency fields by 1,000,000 and replace references to missing channels, zones or
 * contacts. Each list is then capped and passed to ByteFieldHelper for serialization. The order
 * matters because later sections validate against earlier data, such as settings and scans against
 * channels and one-touch calls against contact numbers. The radioType string selects the RB48D,
 * the RT81S or the general layout, which covers every other value.
 */
using ZentaRo.Model;
using ZentaRo.Model.Enum;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CpsHelper.Spec.HD2
{
    /// <summary>
    /// Keeps no state of its own. The method changes objects stored in the caller's Hashtable, such
    /// as zones, settings, scans, groups, contacts, key lists and alarms, not only the bytes it
    /// returns.
    /// </summary>
    public class HD2WriteUtil
    {
        /// <summary>
        /// A missing key gives null from the Hashtable indexer and a wrong type gives null from the
        /// as cast, so either case omits that block. Block keys are 3 parameters, 7 zones, 6
        /// settings, 8 and 9 channels, 11 scans, 33 RX groups, 32 contacts, 12 VFO scans, 14 FM, 30
        /// radio IDs, 15 DTMF, 34 DMR, 35 encryption, 36 quick texts, 37 one-touch, 13 alarms and
        /// 42 roaming. Dictionary.Add throws on a repeated key, and each path adds each key at most
        /// once.
        /// </summary>
        public static Dictionary<int, Memory<byte>> GetWriteBytesByData(Hashtable hashTable, string radioType)
        {
            Dictionary<int, Memory<byte>> dictionary = new Dictionary<int, Memory<byte>>();
            // Only exact, case-sensitive matches count. Null, empty or any other string leaves
            // both flags false and selects the general layout in every branch below.
            bool isRB48D = !string.IsNullOrEmpty(radioType) && radioType == "RB48D";
            bool isRT81S = !string.IsNullOrEmpty(radioType) && radioType == "RT81S";
            HD2_Para paraData = hashTable["HD2_ParaData"] as HD2_Para;
            // The parameter block is built only for RB48D and RT81S. For other radio types key 3
            // never appears, even when parameter data exists.
            if (paraData != null && (isRB48D | isRT81S))
            {
                // Frequency fields are multiplied by 1,000,000; for example, a FrequencyStart of
                // 136 gives a Freq_Start of 136000000.
                paraData.Freq_Start = paraData.FrequencyStart * 1000000.0;
                paraData.Freq_End = paraData.FrequencyEnd * 1000000.0;
                // For a HardwareVersionStr of "V1.2", removing "V" and splitting on '.' gives
                // ["1", "2"]. The null-conditional chain leaves versionParts null when the string
                // is null.
                string[] versionParts = paraData?.HardwareVersionStr?.Replace("V", "").Split('.');
                if (versionParts != null && versionParts.Length > 1 && paraData.HardwareVersion != null && paraData.HardwareVersion.Length > 1)
                {
                    // The parts are stored in reverse: byte 0 gets the first byte that
                    // GetAsciiBytesByStr returns for the second part, and byte 1 gets the first
                    // byte for the first part. For "V1.2", byte 0 comes from "2" and byte 1 from
                    // "1". A null result falls back to 0.
                    paraData.HardwareVersion[0] = CommUtil.GetAsciiBytesByStr(versionParts[1], 1)?.First() ?? 0;
                    paraData.HardwareVersion[1] = CommUtil.GetAsciiBytesByStr(versionParts[0], 1)?.First() ?? 0;
                }
                byte[] paraBytes = ByteFieldHelper.ToByteArrayByModel(paraData, null, null);
                if (paraBytes != null)
                {
                    dictionary.Add(3, paraBytes);
                }
            }
            // The channel list is read once here and reused by zones, settings, scans, one-touch
            // and alarms as the reference for which channel numbers exist.
            List<HD2_Channel> chData = hashTable["HD2_ChannelData"] as List<HD2_Channel>;
            List<HD2_Zone> zoneData = hashTable["HD2_ZoneData"] as List<HD2_Zone>;
            if (zoneData != null && zoneData.Any<HD2_Zone>())
            {
                int zoneIndex = 0;
                // RB48D and RT81S allow 16 zones and other types allow 64. zoneLayout (1, 2 or 0)
                // is passed to ByteFieldHelper as the layout selector.
                int maxZoneCount = (isRB48D | isRT81S) ? 16 : 64;
                int zoneLayout = isRB48D ? 1 : (isRT81S ? 2 : 0);
                // Take is lazy, so the loop and the later Max, Count and ToList calls each
                // enumerate only the first maxZoneCount zones. Zones beyond the cap are never
                // renumbered or filtered.
                IEnumerable<HD2_Zone> zones = zoneData.Take(maxZoneCount);
                foreach (HD2_Zone model in zones)
                {
                    // AreaNum is reset to the zone's position. A user-set zone number is
                    // discarded, so slot numbers are always 0..n-1.
                    model.AreaNum = new int?(zoneIndex);
                    // Checks whether the zone's list contains any channel number that has a
                    // receive frequency. If it does, the list is reduced to those members. If it
                    // does not, the else branch substitutes a single channel. If there is no
                    // usable channel at all, the list stays as it is.
                    if (chData != null && model.AreaChannelList != null && chData.Any((HD2_Channel l) => l.ReciverFre != null && model.AreaChannelList.Any((int k) => k.Equals(l.ChNum))))
                    {
                        // Keeps only listed numbers that match some channel with a receive
                        // frequency, then sorts them ascending. For example, [7, 2, 9] with
                        // channel 9 unset becomes [2, 7], and AreaChannelCount becomes 2.
                        List<int> validChannels = model.AreaChannelList.FindAll((int k) => chData.Any((HD2_Channel l) => l.ReciverFre != null && l.ChNum.Equals(k)));
                        validChannels = validChannels.OrderBy((int l) => l).ToList<int>();
                        model.AreaChannelCount = new int?(validChannels.Count);
                        model.AreaChannelList = validChannels;
                    }
                    else if (chData != null && chData.Any((HD2_Channel l) => l.ReciverFre != null && !l.IsVFOCH))
                    {
                        // A zone with no valid member gets exactly one channel: the first non-VFO
                        // channel in list order that has a receive frequency.
                        model.AreaChannelCount = new int?(1);
                        model.AreaChannelList = new List<int>
                        {
                            chData.First((HD2_Channel l) => l.ReciverFre != null && !l.IsVFOCH).ChNum.GetValueOrDefault()
                        };
                    }
                    zoneIndex++;
                }
                // The slot count is the larger of the highest AreaNum plus one and the zone count.
                // Because AreaNum was just set to 0..n-1, both equal n; with 20 zones on RB48D the
                // cap gives 16 slots.
                int maxZoneNum = Math.Max(zones.Max((HD2_Zone l) => l.AreaNum.GetValueOrDefault()) + 1, ((zones != null) ? zones.Count<HD2_Zone>() : 0));
                byte[] zoneBytes = ByteFieldHelper.ToValidByteArrayFromList(zones.ToList<HD2_Zone>(), maxZoneNum, null, new int?(zoneLayout));
                if (zoneBytes != null)
                {
                    dictionary.Add(7, zoneBytes);
                }
            }
            HD2_Setting settingsData = hashTable["HD2_SettingData"] as HD2_Setting;
            if (settingsData != null)
            {
                // Maps BandSelection to BandSelectionIndex: 1 gives 2, 2 or 3 gives 3, and any
                // other value, including null, gives 1. BandIndex is 1 for selections 1 and 3 and
                // 0 otherwise.
                settingsData.BandSelectionIndex = new int?((settingsData.BandSelection == 1) ? 2 : ((settingsData.BandSelection == 2 || settingsData.BandSelection == 3) ? 3 : 1));
                settingsData.BandIndex = new int?((settingsData.BandSelection == 1 || settingsData.BandSelection == 3) ? 1 : 0);
                // A null zone becomes 4095. Masking with 4095 keeps only the low 12 bits, so 4100
                // becomes 4 and 4095 stays 4095.
                settingsData.BandA_SpecifyZone = new int?(settingsData.BandA_SpecifyZone.GetValueOrDefault(4095) & 4095);
                // 4095 is the value the code uses for band A having no zone. It is forced when
                // there are no zones or when the index is past the end of zoneData; with 3 zones,
                // an index of 5 becomes 4095.
                if (zoneData == null || (settingsData.BandA_SpecifyZone != 4095 && zoneData.Count <= settingsData.BandA_SpecifyZone))
                {
                    settingsData.BandA_SpecifyZone = 4095;
                }
                if (settingsData.BandA_SpecifyZone != 4095 && zoneData != null && zoneData.Count > settingsData.BandA_SpecifyZone)
                {
                    // Indexes the full zoneData list rather than the capped zones enumeration,
                    // using the range check just above.
                    HD2_Zone zoneA = zoneData[settingsData.BandA_SpecifyZone.Value];
                    if (zoneA.AreaChannelList != null)
                    {
                        // If the stored channel is null or not in the zone's member list, it is
                        // replaced by the zone's first member. An empty member list gives 0
                        // through FirstOrDefault.
                        if (!(zoneA.AreaChannelList.Any((int item) => item.Equals(settingsData.BandA_SpecifyChannel)) && settingsData.BandA_SpecifyChannel != null))
                        {
                            List<int> areaChannelList = zoneA.AreaChannelList;
                            settingsData.BandA_SpecifyChannel = (areaChannelList != null) ? areaChannelList.FirstOrDefault<int>() : 0;
                        }
                    }
                    else
                    {
                        // A zone with a null member list cannot supply a channel, so band A falls
                        // back to the no-zone value.
                        settingsData.BandA_SpecifyZone = 4095;
                    }
                }
                if (settingsData.BandA_SpecifyChannel != null)
                {
                    // Without a zone, band A's channel must be a non-VFO channel with a receive
                    // frequency. Otherwise the first such channel is used, or 0 if there is none.
                    // When chData is null the channel is left unchanged.
                    if (settingsData.BandA_SpecifyZone == 4095 && chData != null && !chData.Any((HD2_Channel item) => item.ReciverFre != null && !item.IsVFOCH && item.ChNum.Equals(settingsData.BandA_SpecifyChannel)))
                    {
                        settingsData.BandA_SpecifyChannel = chData.FirstOrDefault((HD2_Channel item) => item.ReciverFre != null && !item.IsVFOCH)?.ChNum ?? 0;
                    }
                }
                // Band B repeats the band A checks, but its zone is not defaulted or masked with
                // 4095 first. A null BandB_SpecifyZone fails both comparisons and stays null.
                if (zoneData == null || (settingsData.BandB_SpecifyZone != 4095 && zoneData.Count <= settingsData.BandB_SpecifyZone))
                {
                    settingsData.BandB_SpecifyZone = 4095;
                }
                if (settingsData.BandB_SpecifyZone != 4095 && zoneData != null && zoneData.Count > settingsData.BandB_SpecifyZone)
                {
                    HD2_Zone zoneB = zoneData[settingsData.BandB_SpecifyZone.Value];
                    if (zoneB.AreaChannelList != null)
                    {
                        if (!(zoneB.AreaChannelList.Any((int item) => item.Equals(settingsData.BandB_SpecifyChannel)) && settingsData.BandB_SpecifyChannel != null))
                        {
                            List<int> areaChannelList2 = zoneB.AreaChannelList;
                            settingsData.BandB_SpecifyChannel = (areaChannelList2 != null) ? areaChannelList2.FirstOrDefault<int>() : 0;
                        }
                    }
                    else
                    {
                        settingsData.BandB_SpecifyZone = 4095;
                    }
                }
                if (settingsData.BandB_SpecifyChannel != null)
                {
                    if (settingsData.BandB_SpecifyZone == 4095 && chData != null && !chData.Any((HD2_Channel item) => item.ReciverFre != null && !item.IsVFOCH && item.ChNum.Equals(settingsData.BandB_SpecifyChannel)))
                    {
                        settingsData.BandB_SpecifyChannel = chData.FirstOrDefault((HD2_Channel item) => item.ReciverFre != null && !item.IsVFOCH)?.ChNum ?? 0;
                    }
                }
                // StunMode is written as 0 whenever StunTX is off, whatever mode was chosen.
                settingsData.StunMode = (settingsData.StunTX ? settingsData.StunMode : 0);
                settingsData.V1_RXStartFreqValue = settingsData.V1_RXStartFreq * 1000000.0;
                settingsData.V1_RXEndFreqValue = settingsData.V1_RXEndFreq * 1000000.0;
                settingsData.V1_TXStartFreqValue = settingsData.V1_TXStartFreq * 1000000.0;
                settingsData.V1_TXEndFreqValue = settingsData.V1_TXEndFreq * 1000000.0;
                settingsData.U1_RXStartFreqValue = settingsData.U1_RXStartFreq * 1000000.0;
                settingsData.U1_RXEndFreqValue = settingsData.U1_RXEndFreq * 1000000.0;
                settingsData.U1_TXStartFreqValue = settingsData.U1_TXStartFreq * 1000000.0;
                settingsData.U1_TXEndFreqValue = settingsData.U1_TXEndFreq * 1000000.0;
                // The name and ID strings are converted to fixed lengths of 16 and 10 by
                // GetAsciiBytesByStr. A null string is treated as empty.
                settingsData.MachineName = CommUtil.GetAsciiBytesByStr(settingsData.MachineNameStr ?? "", 16);
                settingsData.MachineID = CommUtil.GetAsciiBytesByStr(settingsData.MachineIDStr ?? "", 10);
                if (isRB48D | isRT81S)
                {
                    // On RB48D and RT81S the selected ChNum must be a non-VFO channel with a
                    // receive frequency. Otherwise it is replaced by the very first channel in
                    // chData, whatever its state, or 0 when chData is null or empty.
                    if (chData == null || !chData.Any((HD2_Channel l) => l.ReciverFre != null && !l.IsVFOCH && l.ChNum == settingsData.ChNum))
                    {
                        settingsData.ChNum = new int?(chData?.FirstOrDefault()?.ChNum ?? 0);
                    }
                }
                if (isRT81S)
                {
                    settingsData.IsVoicePrompts = true;
                    // This runs after all zone validation above, so on RT81S the no-zone value
                    // 4095 is written as zone 0 and never reaches the bytes.
                    settingsData.BandA_SpecifyZone = ((settingsData.BandA_SpecifyZone == 4095) ? new int?(0) : settingsData.BandA_SpecifyZone);
                }
                // The third argument selects settings layout 1 for RB48D and RT81S and layout 0
                // otherwise.
                byte[] settingBytes = ByteFieldHelper.ToByteArrayByModel(settingsData, null, new int?((isRB48D | isRT81S) ? 1 : 0));
                if (settingBytes != null)
                {
                    dictionary.Add(6, settingBytes);
                }
            }
            if (chData != null && chData.Any<HD2_Channel>())
            {
                // Only channels with a receive frequency count toward the cap, taken in list
                // order: 512 for RB48D, 256 for RT81S and 3002 for others.
                int maxNum = isRB48D ? 512 : (isRT81S ? 256 : 3002);
                // All per-channel conversions below are applied to the list returned by
                // TryDeepClone, not to chData. chData keeps its original values for the scan,
                // one-touch and alarm checks that follow.
                List<HD2_Channel> channels = DeepClonerExtensions.TryDeepClone(chData.FindAll((HD2_Channel l) => l.ReciverFre != null).Take(maxNum).ToList<HD2_Channel>());
                channels.ForEach(delegate (HD2_Channel l)
                {
                    l.ReciverFre = ((l.ReciverFre != null) ? new double?(l.ReciverFre.GetValueOrDefault() * 1000000.0) : null);
                    l.LaunchFre = ((l.LaunchFre != null) ? new double?(l.LaunchFre.GetValueOrDefault() * 1000000.0) : null);
                    // Lifted comparisons on double? are false when either side is null, so a null
                    // LaunchFre gives direction 0 and a shift of 0.0. For example, rx 145.5 and tx
                    // 145.0 become 145500000 and 145000000, which gives direction 2 and a shift of
                    // 500000.
                    l.ShiftUpDir = ((l.ReciverFre > l.LaunchFre) ? new int?(2) : ((l.ReciverFre < l.LaunchFre) ? new int?(1) : new int?(0)));
                    l.ShiftFreq = ((l.ReciverFre > l.LaunchFre) ? (l.ReciverFre - l.LaunchFre) : ((l.ReciverFre < l.LaunchFre) ? (l.LaunchFre - l.ReciverFre) : new double?(0.0)));
                    // Classifies the tone text. Text starting with "D" is type 2 if it ends with
                    // "N" and type 3 otherwise. Null, empty or "0" is type 0, and anything else,
                    // such as "88.5", is type 1.
                    l.ReciverValueType = new int?((!string.IsNullOrEmpty(l.ReciverValueIndex) && l.ReciverValueIndex.StartsWith("D")) ? (l.ReciverValueIndex.EndsWith("N") ? 2 : 3) : ((string.IsNullOrEmpty(l.ReciverValueIndex) || l.ReciverValueIndex == "0") ? 0 : 1));
                    l.LaunchValueType = new int?((!string.IsNullOrEmpty(l.LaunchValueIndex) && l.LaunchValueIndex.StartsWith("D")) ? (l.LaunchValueIndex.EndsWith("N") ? 2 : 3) : ((string.IsNullOrEmpty(l.LaunchValueIndex) || l.LaunchValueIndex == "0") ? 0 : 1));
                    double rxValue;
                    if (double.TryParse(l.ReciverValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "") ?? "", out rxValue))
                    {
                        l.RxValue = new int?((l.ReciverValueType > 1) ? Convert.ToInt32(rxValue.ToString(), 8) : Convert.ToInt32(rxValue * 10.0));
                    }
                    double txValue;
                    if (double.TryParse(l.LaunchValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "") ?? "", out txValue))
                    {
                        l.TxValue = new int?((l.LaunchValueType > 1) ? Convert.ToInt32(txValue.ToString(), 8) : Convert.ToInt32(txValue * 10.0));
                    }
                    l.Reserve_43 = new int?(0);
                    // A ChannelPower of 0 keeps the existing ChPower and sets OneHalfPower. Any
                    // other value is shifted down by one, so a ChannelPower of 2 gives a ChPower
                    // of 1.
                    l.ChPower = ((l.ChannelPower == 0) ? l.ChPower : (l.ChannelPower - 1));
                    l.OneHalfPower = (l.ChannelPower == 0);
                    // RB48D and RT81S always write contact type 0. IsValidTxContact is then true
                    // only on other models whose type is null or 255.
                    l.TxContactType = (isRB48D | isRT81S) ? 0 : l.TxContactType;
                    l.IsValidTxContact = (l.TxContactType == null || l.TxContactType == 255);
                    // Contact type 1 takes its number from TxAddrBookContact instead of TxContact.
                    l.TxContact = ((l.TxContactType == 1) ? l.TxAddrBookContact : l.TxContact);
                    // For each of the three contacts, the value 524287 sets contact type 1 and
                    // call type 255; any other value sets both to 0.
                    l.StunRXContactType = ((l.StunRXContact == 524287) ? 1 : 0);
                    l.StunRXCallType = ((l.StunRXContact == 524287) ? 255 : 0);
                    l.WakeUpContactType = ((l.WakeUpContact == 524287) ? 1 : 0);
                    l.WakeUpCallType = ((l.WakeUpContact == 524287) ? 255 : 0);
                    l.GPSContactType = ((l.GpsContact == 524287) ? 1 : 0);
                    l.GpsCallType = ((l.GpsContact == 524287) ? 255 : 0);
                });
                byte[] channelBytes = null;
                // VFO channels are kept out of the main channel table. On general-layout radios
                // they are written separately as block 9.
                List<HD2_Channel> normalChannels = channels?.FindAll((HD2_Channel l) => !l.IsVFOCH);
                // ChNum is not renumbered here, so gaps widen the table. Channels numbered 0 and 5
                // give max(5+1, 2) = 6 slots; no channel with a receive frequency gives 0 slots.
                int maxChannelNum = Math.Max(((normalChannels != null) ? (normalChannels.Max((HD2_Channel l) => (int?)l.ChNum.GetValueOrDefault()) ?? -1) : 0) + 1, normalChannels?.Count ?? 0);
                // The channel layout selector is 2 for RB48D, 3 for RT81S and 0 otherwise. Only
                // the general branch emits VFO channels.
                if (isRB48D)
                {
                    channelBytes = ((normalChannels != null) ? ByteFieldHelper.ToValidByteArrayFromList(normalChannels, maxChannelNum, null, new int?(2)) : null);
                }
                else if (isRT81S)
                {
                    channelBytes = ((normalChannels != null) ? ByteFieldHelper.ToValidByteArrayFromList(normalChannels, maxChannelNum, null, new int?(3)) : null);
                }
                else
                {
                    channelBytes = ((normalChannels != null) ? ByteFieldHelper.ToValidByteArrayFromList(normalChannels, maxChannelNum, null, new int?(0)) : null);
                    // VFO channels are renumbered 0, 1, 2... in list order, and this renumbering
                    // is applied to the cloned list. They are serialized with ToByteArrayFromList,
                    // which takes no slot count, rather than ToValidByteArrayFromList.
                    List<HD2_Channel> vfoChannels = channels.FindAll((HD2_Channel l) => l.IsVFOCH);
                    for (int i = 0; i < vfoChannels.Count; i++)
                    {
                        vfoChannels[i].ChNum = new int?(i);
                    }
                    byte[] vfoBytes = ByteFieldHelper.ToByteArrayFromList(vfoChannels, null, new int?(1));
                    if (vfoBytes != null)
                    {
                        dictionary.Add(9, vfoBytes);
                    }
                }
                if (channelBytes != null)
                {
                    dictionary.Add(8, channelBytes);
                }
            }
            List<HD2_Scan> scanData = hashTable["HD2_ScanData"] as List<HD2_Scan>;
            if (scanData != null && scanData.Any<HD2_Scan>())
            {
                int scanIndex = 0;
                // ScanNum is assigned across every scan in the list, including those past the
                // 16-scan cap applied later.
                foreach (HD2_Scan scan in scanData)
                {
                    scan.ScanNum = new int?(scanIndex);
                    // The transmit channel must be a non-VFO channel with a receive frequency.
                    // Otherwise it becomes the first such channel, or 0.
                    scan.TransmitChannel = (chData != null && scan.TransmitChannel != null && chData.Any((HD2_Channel l) => !l.IsVFOCH && l.ReciverFre != null && l.ChNum.Equals(scan.TransmitChannel)))
                        ? scan.TransmitChannel
                        : new int?(chData?.FirstOrDefault((HD2_Channel l) => !l.IsVFOCH && l.ReciverFre != null)?.ChNum ?? 0);
                    // Unlike the transmit channel, an invalid or null priority channel is replaced
                    // with 65535 rather than with a real channel.
                    scan.PriorityChannel1 = (chData != null && scan.PriorityChannel1 != null && chData.Any((HD2_Channel l) => !l.IsVFOCH && l.ReciverFre != null && l.ChNum.Equals(scan.PriorityChannel1)))
                        ? scan.PriorityChannel1
                        : new int?(65535);
                    scan.PriorityChannel2 = (chData != null && scan.PriorityChannel2 != null && chData.Any((HD2_Channel l) => !l.IsVFOCH && l.ReciverFre != null && l.ChNum.Equals(scan.PriorityChannel2)))
                        ? scan.PriorityChannel2
                        : new int?(65535);
                    // Same filtering as for zone members, except that VFO channels are also
                    // excluded. The kept numbers are sorted ascending and counted into
                    // ChannelsNum, and a scan with none left gets the first valid channel.
                    if (chData != null && scan.Channels != null && chData.Any((HD2_Channel l) => !l.IsVFOCH && l.ReciverFre != null && scan.Channels.Any((int k) => k.Equals(l.ChNum))))
                    {
                        List<int> validChannels = scan.Channels.FindAll((int k) => chData.Any((HD2_Channel l) => !l.IsVFOCH && l.ReciverFre != null && l.ChNum.Equals(k)));
                        validChannels = validChannels.OrderBy((int l) => l).ToList<int>();
                        scan.ChannelsNum = validChannels.Count;
                        scan.Channels = validChannels;
                    }
                    else if (chData != null && chData.Any((HD2_Channel l) => !l.IsVFOCH && l.ReciverFre != null))
                    {
                        scan.ChannelsNum = 1;
                        scan.Channels = new List<int>
                        {
                            chData.First((HD2_Channel l) => !l.IsVFOCH && l.ReciverFre != null).ChNum.GetValueOrDefault()
                        };
                    }
                    scanIndex++;
                }
                List<HD2_Scan> scans = scanData.Take(16).ToList<HD2_Scan>();
                // Because ScanNum equals position, the slot count is the number of kept scans; for
                // example, 20 scans give 16 slots.
                int maxScanNum = Math.Max(scans.Max((HD2_Scan l) => l.ScanNum.GetValueOrDefault()) + 1, scans.Count);
                byte[] scanBytes = ByteFieldHelper.ToValidByteArrayFromList(scans, maxScanNum, null, null);
                if (scanBytes != null)
                {
                    dictionary.Add(11, scanBytes);
                }
            }
            List<HD2_Conact> contactData = hashTable["HD2_FavoriteContactData"] as List<HD2_Conact>;
            List<HD2_RXGroup> rxGroupData = hashTable["HD2_RXGroupData"] as List<HD2_RXGroup>;
            // RB48D and RT81S write numbered RX groups and contacts with layout 1. The general
            // path also writes VFO scans, FM, radio IDs and DTMF, and uses larger limits with
            // layout 0.
            if (isRB48D | isRT81S)
            {
                if (rxGroupData != null && rxGroupData.Any<HD2_RXGroup>())
                {
                    // Only the first 64 groups are renumbered, which matches what is written.
                    int groupCount = (64 > rxGroupData.Count) ? rxGroupData.Count : 64;
                    for (int i = 0; i < groupCount; i++)
                    {
                        rxGroupData[i].RXGroupNum = new int?(i);
                    }
                    List<HD2_RXGroup> rxGroups = rxGroupData.Take(groupCount).ToList<HD2_RXGroup>();
                    int maxGroupNum = Math.Max(rxGroups.Max((HD2_RXGroup l) => l.RXGroupNum.GetValueOrDefault()) + 1, rxGroups.Count);
                    byte[] rxGroupBytes = ByteFieldHelper.ToValidByteArrayFromList(rxGroups, maxGroupNum, null, new int?(1));
                    if (rxGroupBytes != null)
                    {
                        dictionary.Add(33, rxGroupBytes);
                    }
                }
                if (contactData != null && contactData.Any<HD2_Conact>())
                {
                    // Contacts are renumbered 0..127 here. The one-touch check further down
                    // compares CallContact with these numbers, so this step must run before it.
                    int contactCount = (128 > contactData.Count) ? contactData.Count : 128;
                    for (int i = 0; i < contactCount; i++)
                    {
                        contactData[i].ConcactNum = new int?(i);
                    }
                    List<HD2_Conact> contacts = contactData.Take(contactCount).ToList<HD2_Conact>();
                    int maxContactNum = Math.Max(contacts.Max((HD2_Conact l) => l.ConcactNum.GetValueOrDefault()) + 1, contacts.Count);
                    byte[] contactBytes = ByteFieldHelper.ToValidByteArrayFromList(contacts, maxContactNum, null, new int?(1));
                    if (contactBytes != null)
                    {
                        dictionary.Add(32, contactBytes);
                    }
                }
            }
            else
            {
                List<HD2_VFOScan> vfoScanData = hashTable["HD2_VFOScanData"] as List<HD2_VFOScan>;
                if (vfoScanData != null && vfoScanData.Any<HD2_VFOScan>())
                {
                    // Scaling runs on the list returned by TryDeepClone. The num counter gives
                    // each VFO scan its position as ScanNum before the cap of 3 is applied.
                    List<HD2_VFOScan> vfoScans = DeepClonerExtensions.TryDeepClone(vfoScanData);
                    int num = 0;
                    vfoScans.ForEach(delegate (HD2_VFOScan l)
                    {
                        l.ScanNum = new int?(num);
                        l.VHFFreq_Start = ((l.VHFFreq_Start != null) ? new double?(l.VHFFreq_Start.GetValueOrDefault() * 1000000.0) : null);
                        l.VHFFreq_End = ((l.VHFFreq_End != null) ? new double?(l.VHFFreq_End.GetValueOrDefault() * 1000000.0) : null);
                        l.UHFFreq_Start = ((l.UHFFreq_Start != null) ? new double?(l.UHFFreq_Start.GetValueOrDefault() * 1000000.0) : null);
                        l.UHFFreq_End = ((l.UHFFreq_End != null) ? new double?(l.UHFFreq_End.GetValueOrDefault() * 1000000.0) : null);
                        num++;
                    });
                    // Take is lazy, so Max, Count and ToList each re-enumerate at most the first 3
                    // scans.
                    IEnumerable<HD2_VFOScan> vfoScanList = vfoScans.Take(3);
                    int maxVfoScanNum = Math.Max(vfoScanList.Max((HD2_VFOScan l) => l.ScanNum.GetValueOrDefault()) + 1, vfoScanList.Count<HD2_VFOScan>());
                    byte[] vfoScanBytes = ByteFieldHelper.ToValidByteArrayFromList(vfoScanList.ToList<HD2_VFOScan>(), maxVfoScanNum, null, null);
                    if (vfoScanBytes != null)
                    {
                        dictionary.Add(12, vfoScanBytes);
                    }
                }
                HD2_FMSetting fmSetting = hashTable["HD2_FMData"] as HD2_FMSetting;
                if (fmSetting != null)
                {
                    fmSetting.VFOFreqValue = fmSetting.VFOFreq * 1000000.0;
                    // The FM block is always 800 bytes. The setting bytes are copied at offset 0
                    // and the station list at offset 6; the list is copied second, so it
                    // overwrites any overlap.
                    byte[] fmBlock = new byte[800];
                    byte[] fmSettingBytes = ByteFieldHelper.ToByteArrayByModel(fmSetting, null, null);
                    if (fmSettingBytes != null)
                    {
                        Array.Copy(fmSettingBytes, 0, fmBlock, 0, fmSettingBytes.Length);
                    }
                    if (fmSetting.FMList != null && fmSetting.FMList.Any<HD2_FM>(l => l.Frequency != null))
                    {
                        if (fmSetting.FMList.Any((HD2_FM l) => l.Frequency != null))
                        {
                            foreach (HD2_FM fm in fmSetting.FMList.Where((HD2_FM l) => l.Frequency != null))
                            {
                                // FMNum is the entry's index in the full FMList, including entries
                                // with no frequency, so gaps remain. For example, entries with
                                // frequencies at positions 0 and 3 give FMNum 0 and 3, and slots =
                                // max(3+1, 2) = 4.
                                fm.FMNum = fmSetting.FMList.IndexOf(fm);
                                fm.FrequencyValue = fm.Frequency * 1000000.0;
                            }
                        }
                        // At most 33 stations with a frequency are serialized, in list order.
                        List<HD2_FM> fmList = (from l in fmSetting.FMList
                                               where l.Frequency != null
                                               select l).Take(33).ToList<HD2_FM>();
                        int maxFmNum = Math.Max(fmList.Max((HD2_FM l) => l.FMNum) + 1, fmList.Count);
                        byte[] fmListBytes = ByteFieldHelper.ToValidByteArrayFromList(fmList, maxFmNum, null, null);
                        if (fmListBytes != null)
                        {
                            Array.Copy(fmListBytes, 0, fmBlock, 6, fmListBytes.Length);
                        }
                    }
                    // Block 14 is added whenever FM settings exist, even with no stations, as the
                    // settings bytes alone padded with zeros to 800.
                    dictionary.Add(14, fmBlock);
                }
                if (rxGroupData != null && rxGroupData.Any<HD2_RXGroup>())
                {
                    // Every group is renumbered, though only the first 250 are serialized with
                    // layout 0.
                    for (int j = 0; j < rxGroupData.Count; j++)
                    {
                        rxGroupData[j].RXGroupNum = new int?(j);
                    }
                    List<HD2_RXGroup> rxGroups = rxGroupData.Take(250).ToList<HD2_RXGroup>();
                    int maxGroupNum = Math.Max(rxGroups.Max((HD2_RXGroup l) => l.RXGroupNum.GetValueOrDefault()) + 1, rxGroups.Count);
                    byte[] rxGroupBytes = ByteFieldHelper.ToValidByteArrayFromList(rxGroups, maxGroupNum, null, new int?(0));
                    if (rxGroupBytes != null)
                    {
                        dictionary.Add(33, rxGroupBytes);
                    }
                }
                if (contactData != null && contactData.Any<HD2_Conact>())
                {
                    // Contacts on this path are not renumbered and are serialized without a slot
                    // count. Up to 5000 are written in list order.
                    byte[] contactBytes = ByteFieldHelper.ToByteArrayFromList(contactData.Take(5000).ToList<HD2_Conact>(), null, new int?(0));
                    if (contactBytes != null)
                    {
                        dictionary.Add(32, contactBytes);
                    }
                }
                List<HD2_RadioId> radioIdData = hashTable["HD2_RadioIdData"] as List<HD2_RadioId>;
                if (radioIdData != null && radioIdData.Any<HD2_RadioId>())
                {
                    // Up to 32 radio IDs are written as a plain list without renumbering.
                    List<HD2_RadioId> radioIds = radioIdData.Take(32).ToList<HD2_RadioId>();
                    byte[] radioIdBytes = ByteFieldHelper.ToByteArrayFromList(radioIds, null, null);
                    if (radioIdBytes != null)
                    {
                        dictionary.Add(30, radioIdBytes);
                    }
                }
                List<HD2_DTMFInfo> dtmfData = hashTable["HD2_DTMFData"] as List<HD2_DTMFInfo>;
                // The 842-byte DTMF block is added as block 15 on every general-layout write, and
                // stays all zeros when neither DTMF list nor setting exists.
                byte[] dtmfBlock = new byte[842];
                if (dtmfData != null && dtmfData.Any<HD2_DTMFInfo>())
                {
                    for (int j = 0; j < dtmfData.Count; j++)
                    {
                        dtmfData[j].DTMFNum = j;
                    }
                    // Up to 4 DTMF entries, numbered by position, fill the block from offset 0.
                    // The DTMF setting is copied afterwards at offset 10 and overwrites any
                    // overlap.
                    List<HD2_DTMFInfo> dtmfList = dtmfData.Take(4).ToList<HD2_DTMFInfo>();
                    int maxDtmfNum = Math.Max(dtmfList.Max((HD2_DTMFInfo l) => l.DTMFNum) + 1, dtmfList.Count);
                    byte[] dtmfBytes = ByteFieldHelper.ToValidByteArrayFromList(dtmfList, maxDtmfNum, null, null);
                    if (dtmfBytes != null)
                    {
                        Array.Copy(dtmfBytes, 0, dtmfBlock, 0, dtmfBytes.Length);
                    }
                }
                HD2_DTMFSetting dtmfSetting = hashTable["HD2_DTMFSetting"] as HD2_DTMFSetting;
                if (dtmfSetting != null)
                {
                    byte[] dtmfSettingBytes = ByteFieldHelper.ToByteArrayByModel(dtmfSetting, null, null);
                    if (dtmfSettingBytes != null)
                    {
                        Array.Copy(dtmfSettingBytes, 0, dtmfBlock, 10, dtmfSettingBytes.Length);
                    }
                }
                dictionary.Add(15, dtmfBlock);
            }
            HD2_DMRSetting dmrSetting = hashTable["HD2_DMRSettingData"] as HD2_DMRSetting;
            if (dmrSetting != null)
            {
                // The hang time is multiplied by 10 before serialization; for example, 5 gives 50.
                dmrSetting.GroupCallHangTimeValue = dmrSetting.GroupCallHangTime * 10;
                byte[] dmrBytes = ByteFieldHelper.ToByteArrayByModel(dmrSetting, null, null);
                if (dmrBytes != null)
                {
                    dictionary.Add(34, dmrBytes);
                }
            }
            // The encryption block is always 8970 bytes and is always added as block 35. It holds
            // five regions of 1794 bytes, at offsets 0, 1794, 3588, 5382 and 7176.
            byte[] encryptBlock = new byte[8970];
            List<HD2_Encrypt> normalKeys = hashTable["HD2_EncryptNormalData"] as List<HD2_Encrypt>;
            if (normalKeys != null && normalKeys.Any<HD2_Encrypt>())
            {
                for (int j = 0; j < normalKeys.Count; j++)
                {
                    normalKeys[j].EncryptNum = new int?(j);
                    // For this list and the enhanced list, EncryptLength is the character count of
                    // EncryptPassword, or 0 when it is null.
                    normalKeys[j].EncryptLength = new int?(normalKeys[j].EncryptPassword?.Length ?? 0);
                }
                // At most 32 keys, numbered by position, are written into each region with layout
                // 1.
                List<HD2_Encrypt> keys = normalKeys.Take(32).ToList<HD2_Encrypt>();
                int maxKeyNum = Math.Max(keys.Max((HD2_Encrypt l) => l.EncryptNum.GetValueOrDefault()) + 1, keys.Count);
                byte[] keyBytes = ByteFieldHelper.ToValidByteArrayFromList(keys, maxKeyNum, null, new int?(1));
                if (keyBytes != null)
                {
                    Array.Copy(keyBytes, 0, encryptBlock, 0, keyBytes.Length);
                }
            }
            List<HD2_Encrypt> enhancedKeys = hashTable["HD2_EncryptEnhancedData"] as List<HD2_Encrypt>;
            if (enhancedKeys != null && enhancedKeys.Any<HD2_Encrypt>())
            {
                for (int j = 0; j < enhancedKeys.Count; j++)
                {
                    enhancedKeys[j].EncryptNum = new int?(j);
                    enhancedKeys[j].EncryptLength = new int?(enhancedKeys[j].EncryptPassword?.Length ?? 0);
                }
                List<HD2_Encrypt> keys = enhancedKeys.Take(32).ToList<HD2_Encrypt>();
                int maxKeyNum = Math.Max(keys.Max((HD2_Encrypt l) => l.EncryptNum.GetValueOrDefault()) + 1, keys.Count);
                byte[] keyBytes = ByteFieldHelper.ToValidByteArrayFromList(keys, maxKeyNum, null, new int?(1));
                if (keyBytes != null)
                {
                    Array.Copy(keyBytes, 0, encryptBlock, 1794, keyBytes.Length);
                }
            }
            List<HD2_Encrypt> arc4Keys = hashTable["HD2_EncryptARC4Data"] as List<HD2_Encrypt>;
            if (arc4Keys != null && arc4Keys.Any<HD2_Encrypt>())
            {
                for (int j = 0; j < arc4Keys.Count; j++)
                {
                    arc4Keys[j].EncryptNum = new int?(j);
                    // For ARC4, AES-128 and AES-256 keys, EncryptLength is half the character
                    // count, using integer division; for example, a 64-character password gives
                    // 32.
                    arc4Keys[j].EncryptLength = new int?((arc4Keys[j].EncryptPassword?.Length ?? 0) / 2);
                }
                List<HD2_Encrypt> keys = arc4Keys.Take(32).ToList<HD2_Encrypt>();
                int maxKeyNum = Math.Max(keys.Max((HD2_Encrypt l) => l.EncryptNum.GetValueOrDefault()) + 1, keys.Count);
                byte[] keyBytes = ByteFieldHelper.ToValidByteArrayFromList(keys, maxKeyNum, null, new int?(1));
                if (keyBytes != null)
                {
                    Array.Copy(keyBytes, 0, encryptBlock, 3588, keyBytes.Length);
                }
            }
            List<HD2_Encrypt> aes128Keys = hashTable["HD2_EncryptAES128Data"] as List<HD2_Encrypt>;
            if (aes128Keys != null && aes128Keys.Any<HD2_Encrypt>())
            {
                for (int j = 0; j < aes128Keys.Count; j++)
                {
                    aes128Keys[j].EncryptNum = new int?(j);
                    aes128Keys[j].EncryptLength = new int?((aes128Keys[j].EncryptPassword?.Length ?? 0) / 2);
                }
                List<HD2_Encrypt> keys = aes128Keys.Take(32).ToList<HD2_Encrypt>();
                int maxKeyNum = Math.Max(keys.Max((HD2_Encrypt l) => l.EncryptNum.GetValueOrDefault()) + 1, keys.Count);
                byte[] keyBytes = ByteFieldHelper.ToValidByteArrayFromList(keys, maxKeyNum, null, new int?(1));
                if (keyBytes != null)
                {
                    Array.Copy(keyBytes, 0, encryptBlock, 5382, keyBytes.Length);
                }
            }
            List<HD2_Encrypt> aes256Keys = hashTable["HD2_EncryptAES256Data"] as List<HD2_Encrypt>;
            if (aes256Keys != null && aes256Keys.Any<HD2_Encrypt>())
            {
                for (int j = 0; j < aes256Keys.Count; j++)
                {
                    aes256Keys[j].EncryptNum = new int?(j);
                    aes256Keys[j].EncryptLength = new int?((aes256Keys[j].EncryptPassword?.Length ?? 0) / 2);
                }
                List<HD2_Encrypt> keys = aes256Keys.Take(32).ToList<HD2_Encrypt>();
                int maxKeyNum = Math.Max(keys.Max((HD2_Encrypt l) => l.EncryptNum.GetValueOrDefault()) + 1, keys.Count);
                byte[] keyBytes = ByteFieldHelper.ToValidByteArrayFromList(keys, maxKeyNum, null, new int?(1));
                if (keyBytes != null)
                {
                    Array.Copy(keyBytes, 0, encryptBlock, 7176, keyBytes.Length);
                }
            }
            // Added unconditionally, so every write carries block 35 even with no keys defined.
            dictionary.Add(35, encryptBlock);
            List<HD2_QuickText> quickTextData = hashTable["HD2_QuickTextData"] as List<HD2_QuickText>;
            if (quickTextData != null && quickTextData.Any<HD2_QuickText>())
            {
                for (int j = 0; j < quickTextData.Count; j++)
                {
                    quickTextData[j].QuickTextNum = new int?(j);
                }
                // Quick texts are numbered by position and capped at 50.
                List<HD2_QuickText> quickTexts = quickTextData.Take(50).ToList<HD2_QuickText>();
                int maxQuickTextNum = Math.Max(quickTexts.Max((HD2_QuickText l) => l.QuickTextNum.GetValueOrDefault()) + 1, quickTexts.Count);
                byte[] quickTextBytes = ByteFieldHelper.ToValidByteArrayFromList(quickTexts, maxQuickTextNum, null, null);
                if (quickTextBytes != null)
                {
                    dictionary.Add(36, quickTextBytes);
                }
            }
            List<HD2_OneTouchCall> oneTouchCallData = hashTable["HD2_OneTouchCallData"] as List<HD2_OneTouchCall>;
            if (oneTouchCallData != null && oneTouchCallData.Any<HD2_OneTouchCall>())
            {
                for (int j = 0; j < oneTouchCallData.Count; j++)
                {
                    // OneTouchNum is set on every entry, including those beyond the cap.
                    oneTouchCallData[j].OneTouchNum = j;
                    int? callContact = oneTouchCallData[j].CallContact;
                    // A null CallContact, or a type-0 contact whose number matches no ConcactNum
                    // in contactData, is replaced with 16777215. On RB48D and RT81S, ConcactNum
                    // was just renumbered above; on the general path the stored numbers are
                    // compared as they are. Without contact data the value is kept.
                    if (callContact == null
                        || (callContact != 16777215
                            && oneTouchCallData[j].ContactType == 0
                            && contactData != null
                            && !contactData.Any((HD2_Conact l) => l.ConcactNum != null && l.ConcactNum == callContact)))
                    {
                        oneTouchCallData[j].CallContact = new int?(16777215);
                    }
                }
                // RB48D and RT81S keep 5 entries and use layout 1. Other types keep 6 and use
                // layout 0, with the list for that case rebuilt from oneTouchCallData inside the
                // next statement.
                List<HD2_OneTouchCall> oneTouchCalls = oneTouchCallData.Take((isRB48D | isRT81S) ? 5 : 6).ToList<HD2_OneTouchCall>();
                int maxOneTouchNum = Math.Max(oneTouchCalls.Max((HD2_OneTouchCall l) => l.OneTouchNum) + 1, oneTouchCalls.Count);
                byte[] oneTouchBytes = ((isRB48D | isRT81S) ? ByteFieldHelper.ToValidByteArrayFromList(oneTouchCalls, maxOneTouchNum, null, new int?(1)) : ByteFieldHelper.ToValidByteArrayFromList(oneTouchCallData.Take(6).ToList<HD2_OneTouchCall>(), maxOneTouchNum, null, new int?(0)));
                if (oneTouchBytes != null)
                {
                    dictionary.Add(37, oneTouchBytes);
                }
            }
            List<HD2_Alarm> alarmData = hashTable["HD2_AlarmData"] as List<HD2_Alarm>;
            if (alarmData != null && alarmData.Any<HD2_Alarm>())
            {
                int alarmIndex = 0;
                foreach (HD2_Alarm alarm in alarmData)
                {
                    alarm.AlarmNum = new int?(alarmIndex);
                    // A revert channel must match a non-VFO channel number, and receive frequency
                    // is not checked. Otherwise it is set to 65535. At most 8 alarms, numbered by
                    // position, are written.
                    alarm.AlarmRevertCh = (chData != null && alarm.AlarmRevertCh != null && chData.Any((HD2_Channel l) => !l.IsVFOCH && l.ChNum.Equals(alarm.AlarmRevertCh)))
                        ? alarm.AlarmRevertCh
                        : new int?(65535);
                    alarmIndex++;
                }
                List<HD2_Alarm> alarms = alarmData.Take(8).ToList<HD2_Alarm>();
                int maxAlarmNum = Math.Max(alarms.Max((HD2_Alarm l) => l.AlarmNum.GetValueOrDefault()) + 1, alarms.Count);
                byte[] alarmBytes = ByteFieldHelper.ToValidByteArrayFromList(alarms, maxAlarmNum, null, null);
                if (alarmBytes != null)
                {
                    dictionary.Add(13, alarmBytes);
                }
            }
            if (isRT81S)
            {
                // Roaming data is read and written only for RT81S, capped at 2 entries numbered by
                // position.
                List<RT81S_Roam> roamData = hashTable["RT81S_RoamData"] as List<RT81S_Roam>;
                if (roamData != null && roamData.Any<RT81S_Roam>())
                {
                    int roamIndex = 0;
                    foreach (RT81S_Roam roam in roamData)
                    {
                        roam.RoamNum = new int?(roamIndex);
                        roamIndex++;
                    }
                    List<RT81S_Roam> roams = roamData.Take(2).ToList<RT81S_Roam>();
                    int maxRoamNum = Math.Max(roams.Max((RT81S_Roam l) => l.RoamNum.GetValueOrDefault()) + 1, roams.Count);
                    byte[] roamBytes = ByteFieldHelper.ToValidByteArrayFromList(roams, maxRoamNum, null, null);
                    if (roamBytes != null)
                    {
                        dictionary.Add(42, roamBytes);
                    }
                }
            }
            // The returned dictionary holds only the blocks whose source data was present, plus
            // the always-present encryption block and, on general-layout radios, the DTMF block.
            return dictionary;
        }
    }
}
