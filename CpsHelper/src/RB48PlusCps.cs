/*
 * Converts one radio model's programming data between the raw memory image in the inherited
 * Allbytes buffer and two editable entries in hashTable: a channel list under
 * "RB48Plus_ChannelData" and one settings object under "RB48Plus_SettingData". HandleReciverEvent
 * decodes the image starting 8 bytes in, and GetAllInfo encodes the table back into the same
 * region; the two mirror each other field by field and bit by bit. Open and
 * InitFactoryDataByNewCps fill the table from a JSON file through ReadJsonFile_Cps instead, and
 * SetTable supplies empty defaults for any key that is missing. RadioType alone picks the layout:
 * "RB48Pro" and "RB648Pro" use 32 channels and a 960-byte region, any other value 30 channels and
 * 864 bytes.
 */
using CpsHelper.Comm;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace CpsHelper.Spec
{
    /// <summary>
    /// The Pro subclasses reuse both codecs unchanged; setting RadioType in their constructors is
    /// what switches them to the Pro layout.
    /// </summary>
    public class RB48PlusCps : MivaVik_ReadAndWrite
    {
        public RB48PlusCps()
        {
            // RadioType is compared as a plain string throughout, and subclass constructors
            // overwrite both values because they run after this one.
            RadioType = "RB48Plus";
            // 864 matches the size of the non-Pro buffer that GetAllInfo builds.
            DataByteLen = 864;
        }

        /// <summary>
        /// Replaces the whole table with what ReadJsonFile_Cps returns, so any earlier edits are
        /// dropped. A missing or unreadable file still yields a table of default entries, so this
        /// returns true in those cases as well; false comes only from a null table or an exception
        /// raised here.
        /// </summary>
        public override Task<bool> Open(string filePath)
        {
            try
            {
                hashTable = ReadJsonFile_Cps(filePath);
                if (hashTable == null)
                {
                    return Task.FromResult(false);
                }
                return Task.FromResult(true);
            }
            catch (Exception e)
            {
                LogsUtil.Error(e.ToString());
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Loads the factory defaults from a JSON file under the application's base directory; if
        /// that file is absent, the table holds only the empty defaults from SetTable.
        /// </summary>
        public override void InitFactoryDataByNewCps()
        {
            string factoryDataPath = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/RB48Plus_出厂设置参数.json";
            hashTable = ReadJsonFile_Cps(factoryDataPath);
        }

        // 3.读取设备，处理成软件对应数据
        public override void HandleReciverEvent()
        {
            // Clearing first means the table holds only what this decode produces; it also removes
            // the RadioType entry that ReadJsonFile_Cps adds.
            hashTable.Clear();
            try
            {
                // 信道数据
                List<RB48Plus_Channel> channels = new List<RB48Plus_Channel>();
                // Every offset below is relative to this copy, so offset n here is Allbytes[n +
                // 8]; GetAllInfo writes back at the same 8-byte offset.
                byte[] channelDataBytes = Allbytes.Skip(8).ToArray(); // 信道数据

                // Only these two names select the Pro layout, and GetAllInfo repeats the same test
                // so both directions use the same offsets.
                var isPro = !string.IsNullOrEmpty(RadioType) && (RadioType == "RB48Pro" || RadioType == "RB648Pro");

                // Each channel is a 16-byte record starting at i * 16.
                var channelCount = isPro ? 32 : 30;
                for (int i = 0; i < channelCount; i++)
                {
                    //------------------------ 信道数据byte[16] ------------------------
                    RB48Plus_Channel _channel = new RB48Plus_Channel();
                    // ChannelSheetIndex is zero-based and Index is the one-based label, so record
                    // 0 is shown as channel "1".
                    _channel.ChannelSheetIndex = i;
                    _channel.Index = (i + 1).ToString();
                    #region 信道数据
                    // 接收频率
                    if (!double.TryParse(channelDataBytes[0 + i * 16 + 3].ToString("x2").PadLeft(2, '0')
                        + channelDataBytes[0 + i * 16 + 2].ToString("x2").PadLeft(2, '0')
                        + channelDataBytes[0 + i * 16 + 1].ToString("x2").PadLeft(2, '0')
                        + channelDataBytes[0 + i * 16].ToString("x2").PadLeft(2, '0'), out double reciverFre))
                    {
                        // A receive frequency that does not parse leaves the channel with only its
                        // indices set; it is still added so list positions stay equal to record
                        // numbers.
                        channels.Add(_channel);
                        continue;
                    }
                    // The four bytes, taken last to first, are each printed as two hex digits and
                    // read as a decimal number, so they hold packed decimal digits: bytes 00 25 25
                    // 46 give "46252500", which divided by 100000 is 462.525. Any byte with a hex
                    // letter, such as the 0xFF of an erased record, makes the parse fail.
                    _channel.ReciverFre = (double)(reciverFre / 100000);
                    _channel.ReciverFreStr = string.Format("{0:F5}", _channel.ReciverFre);

                    // 发射频率
                    if (!double.TryParse(channelDataBytes[0 + i * 16 + 7].ToString("x2").PadLeft(2, '0')
                        + channelDataBytes[0 + i * 16 + 6].ToString("x2").PadLeft(2, '0')
                        + channelDataBytes[0 + i * 16 + 5].ToString("x2").PadLeft(2, '0')
                        + channelDataBytes[0 + i * 16 + 4].ToString("x2").PadLeft(2, '0'), out double launchFre))
                    {
                        // Transmit frequency uses bytes 4 to 7 in the same packed form; on failure
                        // the receive frequency already set is kept.
                        channels.Add(_channel);
                        continue;
                    }
                    // Status becomes true only when both frequencies have parsed.
                    _channel.Status = true;
                    _channel.LaunchFre = (double)launchFre / 100000;
                    _channel.LaunchFreStr = string.Format("{0:F5}", _channel.LaunchFre);

                    // 接收CTC/DCS
                    var reciverCTCGao8Wei = channelDataBytes[0 + i * 16 + 9];
                    // The high byte at offset 9 selects the tone type: 40 to 167 is a
                    // normal-polarity digital code, 168 to 254 an inverted one, 255 means no tone,
                    // and anything below 40 is an analog tone in tenths. Example: high 40 and low
                    // 0x13 give 19, which is octal 23, so the result is "D023N".
                    if (reciverCTCGao8Wei >= 40 && reciverCTCGao8Wei < 168)
                    {
                        _channel.ReciverValueIndex = "D" + Convert.ToString((((int)reciverCTCGao8Wei - 40) << 8 | channelDataBytes[0 + i * 16 + 8]), 8).PadLeft(3, '0') + "N";
                    }
                    else if (reciverCTCGao8Wei >= 168 && reciverCTCGao8Wei != 255)
                    {
                        // Inverted codes use 168 as the base: high 168 and low 0x13 give "D023I".
                        _channel.ReciverValueIndex = "D" + Convert.ToString((((int)reciverCTCGao8Wei - 168) << 8 | channelDataBytes[0 + i * 16 + 8]), 8).PadLeft(3, '0') + "I";
                    }
                    else if (reciverCTCGao8Wei == 255)
                    {
                        // GetAllInfo writes "0" back as 0xFFFF, so "no tone" survives a round
                        // trip.
                        _channel.ReciverValueIndex = "0";
                    }
                    else
                    {
                        // Analog tone stored in tenths: high 3 and low 0x75 give 885, shown as
                        // "88.5".
                        _channel.ReciverValueIndex = (((reciverCTCGao8Wei << 8 | channelDataBytes[0 + i * 16 + 8])) / 10.0).ToString();
                    }

                    // 发射CTC/DCS
                    var launchCTCGao8Wei = channelDataBytes[0 + i * 16 + 11];
                    // Transmit tone reads bytes 10 and 11 with exactly the receive rules.
                    if (launchCTCGao8Wei >= 40 && launchCTCGao8Wei < 168)
                    {
                        _channel.LaunchValueIndex = "D" + Convert.ToString((((int)launchCTCGao8Wei - 40) << 8 | channelDataBytes[0 + i * 16 + 10]), 8).PadLeft(3, '0') + "N";
                    }
                    else if (launchCTCGao8Wei >= 168 && launchCTCGao8Wei != 255)
                    {
                        _channel.LaunchValueIndex = "D" + Convert.ToString((((int)launchCTCGao8Wei - 168) << 8 | channelDataBytes[0 + i * 16 + 10]), 8).PadLeft(3, '0') + "I";
                    }
                    else if (launchCTCGao8Wei == 255)
                    {
                        _channel.LaunchValueIndex = "0";
                    }
                    else
                    {
                        _channel.LaunchValueIndex = (((launchCTCGao8Wei << 8 | channelDataBytes[0 + i * 16 + 10])) / 10.0).ToString();
                    }

                    // 信道数据 - Bandwidth[1bit]，信道8-14固定
                    _channel.BandWidth = (channelDataBytes[0 + i * 16 + 12] & 0x10) >> 4;
                    // Indices 7 to 13 are flagged as fixed; the flag is only set here, and
                    // GetAllInfo does not write it.
                    if (i >= 7 && i < 14)
                    {
                        _channel.BandWidthFixed = true;
                    }
                    else
                    {
                        _channel.BandWidthFixed = false;
                    }

                    // Byte 12 packs the per-channel flags: bits 7-6 Audio, bit 5 power (non-Pro),
                    // bit 4 bandwidth, bit 3 busy lock (non-Pro), bits 2-0 Scramble. Pro models
                    // instead keep power and busy-lock mode as whole bytes at 864 + i and 896 + i,
                    // and the scan flag at byte 928 + i / 8, bit i % 8. For those reads to
                    // succeed, Allbytes must reach at least offset 8 + 959; otherwise the read
                    // throws and the catch below takes over.
                    if (isPro)
                    {
                        // 预置启动[2bit]
                        _channel.Audio = (channelDataBytes[0 + i * 16 + 12] & 0xC0) >> 6;
                        // 预置加密[3bit]
                        _channel.Scramble = (channelDataBytes[0 + i * 16 + 12] & 0x07);
                        // 发射功率[1byte] 接收数据 0代表低 1代表高 0/1 -- 低/高
                        _channel.ChannelPower = ((int)channelDataBytes[864 + i]);
                        // 忙闭噪[1byte] - 选择模式
                        _channel.BusyLockType = ((int)channelDataBytes[896 + i]);
                        // 信道数据 - 扫描是否添加[1bit][928-931]
                        _channel.ScanAdd = ((channelDataBytes[928 + i / 8] >> (i % 8)) & 0x01);

                    }
                    else
                    {
                        // 发射功率[1bit] 接收数据 0代表低 1代表高 0/1 -- 低/高
                        _channel.ChannelPower = ((channelDataBytes[0 + i * 16 + 12] & 0x20) >> 5);
                        // On non-Pro models, power is fixed for the same indices 7 to 13 as
                        // bandwidth. Among the fields read below, the nested ternaries for the
                        // scan flag reduce to byte 496 + i / 8, bit i % 8 (index 10 reads byte
                        // 497, bit 2). Spec is one byte at 512 + i, and Code is the four bytes at
                        // 544 + i * 4 shown as hex text without spaces.
                        if (i >= 7 && i < 14)
                        {
                            _channel.PowerFixed = true;
                        }
                        else
                        {
                            _channel.PowerFixed = false;
                        }
                        // 预置加密[3bit]
                        _channel.Scramble = (channelDataBytes[0 + i * 16 + 12] & 0x07);
                        // 预置启动[2bit]
                        _channel.Audio = (channelDataBytes[0 + i * 16 + 12] & 0xC0) >> 6;
                        // 信道数据 - 忙闭噪[1bit]
                        _channel.BusyLock = Convert.ToBoolean((channelDataBytes[0 + i * 16 + 12] & 0x08) >> 3);
                        // 信道数据 - 扫描是否添加[1bit][496-499]
                        _channel.ScanAdd = ((channelDataBytes[496 + (i < 8 ? 0 : (i < 16 ? 1 : (i < 24 ? 2 : 3)))] >> (i - (i < 8 ? 0 : (i < 16 ? 8 : (i < 24 ? 16 : 24))))) & 0x01);
                        // 信道数据 - 特殊信道[1byte][512-543] 0代表禁止 1代表允许
                        _channel.Spec = Convert.ToBoolean(channelDataBytes[512 + i]);
                        // 特殊信道预置关键字[32bit] 4字节，十六进制数据值
                        _channel.Code = DataConvertUtil.ByteToHexStr(channelDataBytes.Skip(544 + i * 4).Take(4).ToArray()).Replace(" ", "");
                    }

                    // PTT-ID[1byte]
                    _channel.PttId = ((int)channelDataBytes[800 + i]);
                    #endregion
                    //---------------------------------------------------------
                    channels.Add(_channel);
                }
                // The list always holds channelCount entries, because both early exits above still
                // add their partial channel; GetAllInfo rejects any list shorter than this count.
                hashTable.Add("RB48Plus_ChannelData", channels);

                // 设置数据
                #region 设置数据
                RB48Plus_Setting _settings = new RB48Plus_Setting();
                // 销售区域编号
                _settings.SaleArea = (RadioType == "RB48Pro") ? 5 : ((RadioType == "RB648Pro") ? 6 : ((RadioType == "RB648Plus") ? 2 : 1));
                // 密码-读写**PS:密码以字符进行传输
                _settings.Password_ReadAndWrite = Encoding.ASCII.GetString(channelDataBytes.Skip(13).Take(3).Concat(channelDataBytes.Skip(29).Take(3)).Where(l => l != 0xFF).ToArray()).Replace("\0", "");

                // 静噪等级
                _settings.SquelchLevel = (int)channelDataBytes[46];
                // Byte 45 packs bits: 1-0 voice prompts, 2 beep, 3 battery save, 4 battery mode,
                // and 5 MIC gain on non-Pro models (Pro reads a whole byte at 125). Vibration is
                // stored inverted, so it is true when byte 126 is zero.
                _settings.BatteryMode = (channelDataBytes[45] & 0x10) >> 4;
                // TOT计时器
                _settings.TimeOut = (int)channelDataBytes[47];

                // MIC增益
                _settings.MICGain = isPro ? (int)channelDataBytes[125] : (channelDataBytes[45] & 0x20) >> 5;

                // 语音提示[1:0]
                _settings.VoicePrompts = (channelDataBytes[45] & 0x03);
                // 提示警报
                _settings.WarnMode = (int)channelDataBytes[109];
                // QT后沿模式 
                _settings.QTTailMode = (int)channelDataBytes[127];
                // 当前信道
                _settings.ChannelNum = (int)channelDataBytes[110];
                // 显示设置
                _settings.DisplaySet = (int)channelDataBytes[237];
                // 气象信道
                _settings.WxChannel = (int)channelDataBytes[221];
                // 呼叫音
                _settings.CallTone = (int)channelDataBytes[222];
                // 优先通话信道
                _settings.PriorityChannel = (int)channelDataBytes[174];
                // 按键锁定模式
                _settings.KeyLockMode = (int)channelDataBytes[191];

                // 省电模式[3]
                _settings.BatterySave = Convert.ToBoolean(channelDataBytes[45] & 0x08);
                // 按键声[2]
                _settings.Beep = Convert.ToBoolean(channelDataBytes[45] & 0x04);
                // 震动功能
                _settings.Vibration = !Convert.ToBoolean(channelDataBytes[126]);

                // 信道隐藏[2]
                _settings.ChannelHide = Convert.ToBoolean(channelDataBytes[173] & 0x04);
                // 消噪开关[5]
                _settings.STE = Convert.ToBoolean(channelDataBytes[173] & 0x20);

                //---高级功能 _ 按键设置
                // 按键锁定总开关 - (true代表允许；false代表禁止)
                _settings.KeyLock = Convert.ToBoolean(channelDataBytes[93]);
                // 扫描切换 - (true代表允许；false代表禁止)
                _settings.Scan = Convert.ToBoolean(channelDataBytes[189]);

                // 直通开关[0]
                _settings.TalkAround = Convert.ToBoolean(channelDataBytes[173] & 0x01);
                // 复制信道开关[3]
                _settings.CopyChannel = Convert.ToBoolean(channelDataBytes[173] & 0x08);
                // 回铃功能 - (true代表允许；false代表禁止)
                _settings.Roger = Convert.ToBoolean(channelDataBytes[190]);
                // 气象台警报 - (true代表允许；false代表禁止)
                _settings.WeatherWarn = Convert.ToBoolean(channelDataBytes[157]);

                // QT禁用[1] / 发射亚音使能[4]
                _settings.QtDisable = Convert.ToBoolean(channelDataBytes[173] & 0x02);
                // Byte 173 is a set of bits: 0 talk-around, 1 QT disable, 2 channel hide, 3 copy
                // channel, 4 transmit tone enable, 5 STE.
                _settings.TxToneEnable = Convert.ToBoolean(channelDataBytes[173] & 0x10);
                //信道选择重置时间
                _settings.ResetTime = (int)channelDataBytes[223];
                //当前信道组号
                _settings.GroupChannel = (int)channelDataBytes[175];
                //PTT应答
                _settings.PTTAck = Convert.ToBoolean(channelDataBytes[238]);

                // BOT/EOT
                _settings.BOT = DataConvertUtil.HexByteToHexStr(channelDataBytes.Skip(832).Take(16).Where(l => l < 14).ToArray()).ToUpper();
                // BOT occupies bytes 832 to 847 and EOT bytes 848 to 863. Only values below 14 are
                // kept, which drops the 0xFF fill that GetAllInfo writes after a shorter sequence.
                _settings.EOT = DataConvertUtil.HexByteToHexStr(channelDataBytes.Skip(848).Take(16).Where(l => l < 14).ToArray()).ToUpper();
                // vox
                _settings.VoxLevel = (int)channelDataBytes[62];
                _settings.VoxDelayTime = (int)channelDataBytes[63];
                // SK1/2
                _settings.Sk1_Long = (int)channelDataBytes[205];
                _settings.SK2_Long = (int)channelDataBytes[206];

                // AI音效[0]
                _settings.AIAudio = (Convert.ToBoolean(channelDataBytes[143] & 0x01));
                // 扫描模式
                _settings.ScanMode = ((int)channelDataBytes[141]);
                // 扫描时间间隔
                _settings.ScanInterval = ((int)channelDataBytes[159]);
                // 启用噪音抑制
                _settings.ReduceNoise = Convert.ToBoolean(channelDataBytes[158] & 0x01);

                // Settings are stored last, so an exception in the settings block leaves the
                // channel list in the table with no settings entry until the catch adds one.
                hashTable.Add("RB48Plus_SettingData", _settings);
                #endregion
            }
            catch (Exception)
            {
                // After a failure partway through, SetTable adds only the keys still missing: a
                // channel list already stored is kept, and absent entries become an empty list or
                // a default settings object. The exception is neither logged nor rethrown.
                SetTable(hashTable);
            }
        }

        /// <summary>
        /// Encodes the table into a fresh zeroed buffer, then copies it over Allbytes from offset
        /// 8, so every byte in that range not set below is written as zero. It returns false
        /// without touching Allbytes when either entry is missing, the channel list is too short or
        /// not a list, the settings object has the wrong type, or any step throws, because the copy
        /// is the last step.
        /// </summary>
        public override bool GetAllInfo()
        {
            try
            {
                // 找到信道数据
                if (hashTable == null || !hashTable.Contains("RB48Plus_ChannelData") || !hashTable.Contains("RB48Plus_SettingData"))
                {
                    return false;
                }

                // 1. 准备设备存储数据
                var isPro = !string.IsNullOrEmpty(RadioType) && (RadioType == "RB48Pro" || RadioType == "RB648Pro");

                // 设置信道数据、设置数据
                byte[] channelRWByte = new byte[864];
                // Pro needs the extra 96 bytes at 864 to 959 for per-channel power, busy-lock mode
                // and scan bits.
                if (isPro)
                {
                    channelRWByte = new byte[960];
                }

                // 1.信道写入bytes
                #region ---读取信道 分组内的数据---
                var channels = hashTable["RB48Plus_ChannelData"] as List<RB48Plus_Channel>;
                // The empty list that SetTable supplies fails this check, so a table built only
                // from defaults cannot be encoded.
                if (channels == null || channels.Count < (isPro ? 32 : 30))
                {
                    return false;
                }
                for (int i = 0; i < channels.Count; i++)
                {
                    var _channel = channels[i];
                    // 接收频率
                    if (_channel.ReciverFre.HasValue)
                    {
                        // 低->高**PS:将UI的小数点去掉转为整数**为设备数据
                        string strReceiveFre = Math.Round(_channel.ReciverFre.GetValueOrDefault() * 100000d).ToString().PadLeft(8, '0');
                        // The frequency is scaled to an integer and padded to 8 digits, and each
                        // pair of decimal digits is parsed as hex to make packed decimal, least
                        // significant pair first. For example, 462.525 gives "46252500", written
                        // as 00 25 25 46, which HandleReciverEvent reads back as 462.525.
                        channelRWByte[0 + i * 16] = Convert.ToByte(strReceiveFre.Substring(6, 2), 16);
                        channelRWByte[1 + i * 16] = Convert.ToByte(strReceiveFre.Substring(4, 2), 16);
                        channelRWByte[2 + i * 16] = Convert.ToByte(strReceiveFre.Substring(2, 2), 16);
                        channelRWByte[3 + i * 16] = Convert.ToByte(strReceiveFre.Substring(0, 2), 16);
                    }
                    else
                    {
                        // A channel without a receive frequency is written as four 0xFF bytes;
                        // these fail to parse on decode, so the channel reads back as empty.
                        channelRWByte[0 + i * 16] = 0xFF;
                        channelRWByte[1 + i * 16] = 0xFF;
                        channelRWByte[2 + i * 16] = 0xFF;
                        channelRWByte[3 + i * 16] = 0xFF;
                    }

                    // 发射频率
                    if (_channel.LaunchFre.HasValue)
                    {
                        // 低->高**PS:将UI的小数点去掉转为整数**为设备数据
                        string strLaunchFre = Math.Round(_channel.LaunchFre.GetValueOrDefault() * 100000d).ToString().PadLeft(8, '0');
                        channelRWByte[0 + i * 16 + 4] = Convert.ToByte(strLaunchFre.Substring(6, 2), 16);
                        channelRWByte[0 + i * 16 + 5] = Convert.ToByte(strLaunchFre.Substring(4, 2), 16);
                        channelRWByte[0 + i * 16 + 6] = Convert.ToByte(strLaunchFre.Substring(2, 2), 16);
                        channelRWByte[0 + i * 16 + 7] = Convert.ToByte(strLaunchFre.Substring(0, 2), 16);
                    }
                    else
                    {
                        // A missing transmit frequency is written the same way.
                        channelRWByte[0 + i * 16 + 4] = 0xFF;
                        channelRWByte[0 + i * 16 + 5] = 0xFF;
                        channelRWByte[0 + i * 16 + 6] = 0xFF;
                        channelRWByte[0 + i * 16 + 7] = 0xFF;
                    }

                    // 接收CTC/DCS * 10/接收CTC/DCS列表索引[2Byte]
                    if (!string.IsNullOrEmpty(_channel.ReciverValueIndex) && _channel.ReciverValueIndex.StartsWith("D") && _channel.ReciverValueIndex.EndsWith("N"))
                    {
                        // Strips the leading "D" and trailing "N", leaving the octal digits:
                        // "D023N" gives "023", which is 19 in octal, so the low byte is 19 and the
                        // high byte is 40 + 0, the reverse of the decode.
                        var strReciverCTC = _channel.ReciverValueIndex.Substring(1, _channel.ReciverValueIndex.Length - 2);
                        // Text that is not an integer skips the write and leaves both bytes zero.
                        // A digit 8 or 9 passes this check but makes the base-8 conversion throw,
                        // and the method then returns false.
                        if (int.TryParse(strReciverCTC, out _))
                        {
                            var value = Convert.ToInt32(strReciverCTC, 8);
                            channelRWByte[0 + i * 16 + 8] = (byte)value;
                            channelRWByte[0 + i * 16 + 9] = (byte)(40 + (value >> 8));
                        }
                    }
                    else if (!string.IsNullOrEmpty(_channel.ReciverValueIndex) && _channel.ReciverValueIndex.StartsWith("D") && _channel.ReciverValueIndex.EndsWith("I"))
                    {
                        // Inverted codes are written the same way, with 168 as the high-byte base.
                        var strReciverCTC = _channel.ReciverValueIndex.Substring(1, _channel.ReciverValueIndex.Length - 2);
                        if (int.TryParse(strReciverCTC, out _))
                        {
                            var value = Convert.ToInt32(strReciverCTC, 8);
                            channelRWByte[0 + i * 16 + 8] = (byte)value;
                            channelRWByte[0 + i * 16 + 9] = (byte)(168 + (value >> 8));
                        }
                    }
                    else
                    {
                        // Any other numeric text is an analog tone in tenths: "88.5" gives 885,
                        // written as low 0x75 and high 0x03.
                        if (!string.IsNullOrEmpty(_channel.ReciverValueIndex) && double.TryParse(_channel.ReciverValueIndex, out _))
                        {
                            var value = (int)((double.TryParse(_channel.ReciverValueIndex, out var v_dou) ? v_dou : 0) * 10);
                            // Zero means no tone and becomes 65535, so both bytes are 0xFF, which
                            // decodes back to "0".
                            if (value == 0) value = 65535;
                            channelRWByte[0 + i * 16 + 8] = (byte)((value) & 0xFF);
                            channelRWByte[0 + i * 16 + 9] = (byte)((value >> 8) & 0x00FF);
                        }
                        else
                        {
                            // Empty or non-numeric text is also written as no tone.
                            channelRWByte[0 + i * 16 + 8] = 0xFF;
                            channelRWByte[0 + i * 16 + 9] = 0xFF;
                        }
                    }

                    // 发射CTC/DCS * 10/发射CTC/DCS列表索引[2Byte]
                    if (!string.IsNullOrEmpty(_channel.LaunchValueIndex) && _channel.LaunchValueIndex.StartsWith("D") && _channel.LaunchValueIndex.EndsWith("N"))
                    {
                        // Transmit tone at bytes 10 and 11 follows the receive rules exactly.
                        var strLaunchCTC = _channel.LaunchValueIndex.Substring(1, _channel.LaunchValueIndex.Length - 2);
                        if (int.TryParse(strLaunchCTC, out _))
                        {
                            var value = Convert.ToInt32(strLaunchCTC, 8);
                            channelRWByte[0 + i * 16 + 10] = (byte)value;
                            channelRWByte[0 + i * 16 + 11] = (byte)(40 + (value >> 8));
                        }
                    }
                    else if (!string.IsNullOrEmpty(_channel.LaunchValueIndex) && _channel.LaunchValueIndex.StartsWith("D") && _channel.LaunchValueIndex.EndsWith("I"))
                    {
                        var strLaunchCTC = _channel.LaunchValueIndex.Substring(1, _channel.LaunchValueIndex.Length - 2);
                        if (int.TryParse(strLaunchCTC, out _))
                        {
                            var value = Convert.ToInt32(strLaunchCTC, 8);
                            channelRWByte[0 + i * 16 + 10] = (byte)value;
                            channelRWByte[0 + i * 16 + 11] = (byte)(168 + (value >> 8));
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(_channel.LaunchValueIndex) && double.TryParse(_channel.LaunchValueIndex, out _))
                        {
                            var value = (int)((double.TryParse(_channel.LaunchValueIndex, out var v_dou) ? v_dou : 0) * 10);
                            if (value == 0) value = 65535;
                            channelRWByte[0 + i * 16 + 10] = (byte)((value) & 0xFF);
                            channelRWByte[0 + i * 16 + 11] = (byte)((value >> 8) & 0x00FF);
                        }
                        else
                        {
                            channelRWByte[0 + i * 16 + 10] = 0xFF;
                            channelRWByte[0 + i * 16 + 11] = 0xFF;
                        }
                    }

                    // 信道数据 - Bandwidth[1bit]
                    channelRWByte[0 + i * 16 + 12] |= (byte)(((_channel.BandWidth ?? 0) & 0x01) << 4);

                    // 预置
                    if (isPro)
                    {
                        // 预置启动[2bit]
                        channelRWByte[0 + i * 16 + 12] |= (byte)(((_channel.Audio ?? 0) << 6) & 0xC0);
                        // 预置加密[3bit]
                        channelRWByte[0 + i * 16 + 12] |= (byte)((_channel.Scramble ?? 0) & 0x07);
                        // 发射功率[1byte] 0代表低 1代表高 0/1 -- 低/高
                        channelRWByte[864 + i] = (byte)(_channel.ChannelPower ?? 0);
                        // 忙闭噪[1byte] - 选择模式
                        channelRWByte[896 + i] = (byte)(_channel.BusyLockType ?? 0);
                        // 信道数据 - 扫描是否添加[1bit][928-931]
                        channelRWByte[928 + i / 8] |= (byte)(((_channel.ScanAdd ?? 0) & 0x01) << (i % 8));
                    }
                    else
                    {
                        // 发射功率[1bit] 0代表低 1代表高 0/1 -- 低/高
                        channelRWByte[0 + i * 16 + 12] |= (byte)(((_channel.ChannelPower ?? 0) & 0x01) << 5);
                        // 预置启动[2bit]
                        channelRWByte[0 + i * 16 + 12] |= (byte)(((_channel.Audio ?? 0) << 6) & 0xC0);
                        // 预置加密[3bit]
                        channelRWByte[0 + i * 16 + 12] |= (byte)((_channel.Scramble ?? 0) & 0x07);
                        // 信道数据 - 忙闭噪[1bit]
                        channelRWByte[0 + i * 16 + 12] |= (byte)((_channel.BusyLock == true ? 0x01 : 0x00) << 3);
                        // 信道数据 - 扫描是否添加[1bit][496-499]
                        channelRWByte[496 + (i < 8 ? 0 : (i < 16 ? 1 : (i < 24 ? 2 : 3)))] |= (byte)(((_channel.ScanAdd ?? 0) & 0x01) << (i - (i < 8 ? 0 : (i < 16 ? 8 : (i < 24 ? 16 : 24)))));
                        // 信道数据 - 特殊信道[1byte][512-543] 0代表禁止 1代表允许
                        channelRWByte[512 + i] = (byte)(_channel.Spec == true ? 0x01 : 0x00);
                        // 特殊信道预置关键字[32bit] 4字节，十六进制数据值
                        var cpy_TSPre = DataConvertUtil.HexStrTobyte((_channel.Code ?? "").PadRight(8, '0'));
                        // Code is right-padded with '0' to at least 8 characters before
                        // conversion, and at most the first 4 resulting bytes go to 544 + i * 4.
                        Array.Copy(cpy_TSPre, 0, channelRWByte, 544 + i * 4, cpy_TSPre.Length > 4 ? 4 : cpy_TSPre.Length);
                    }

                    // PTT-ID[1byte]
                    channelRWByte[800 + i] = (byte)(_channel.PttId ?? 0);
                }
                #endregion
                //-----------------------

                // 2.设置写入bytes
                #region ---读取设置 分组内的数据---
                var _setting = hashTable["RB48Plus_SettingData"] as RB48Plus_Setting;
                // A settings entry of another type fails the cast and ends the method before
                // anything is copied to Allbytes.
                if (_setting == null)
                {
                    return false;
                }

                // 密码-读写，ASCII编码
                Array.Copy(new byte[3] { 0xFF, 0xFF, 0xFF }, 0, channelRWByte, 13, 3);
                // Both 3-byte password slots start as 0xFF, so an empty or rejected password is
                // stored as 0xFF, which the decode filters out. The slots are the last three bytes
                // of the first two channel records; the channel loop above never writes bytes 13
                // to 15 of a record, so the two writers do not collide.
                Array.Copy(new byte[3] { 0xFF, 0xFF, 0xFF }, 0, channelRWByte, 29, 3);
                // Only a password made entirely of digits is written; any other text leaves the
                // slots at 0xFF.
                if (!string.IsNullOrEmpty(_setting.Password_ReadAndWrite) && Regex.IsMatch(_setting.Password_ReadAndWrite, @"^\d+$"))
                {
                    var _Pwd_ReadAndWrite = Encoding.ASCII.GetBytes(_setting.Password_ReadAndWrite);
                    // Characters 1 to 3 go to 13..15 and 4 to 6 to 29..31; characters beyond the
                    // sixth are not written.
                    Array.Copy(_Pwd_ReadAndWrite, 0, channelRWByte, 13, _Pwd_ReadAndWrite.Length > 3 ? 3 : _Pwd_ReadAndWrite.Length);
                    if (_Pwd_ReadAndWrite.Length > 3)
                    {
                        Array.Copy(_Pwd_ReadAndWrite, 3, channelRWByte, 29, Math.Min(_Pwd_ReadAndWrite.Length - 3, 3));
                    }
                }

                // 静噪等级
                channelRWByte[46] = (byte)(_setting.SquelchLevel ?? 0);
                // Byte 45 is assembled by OR onto the zeroed buffer: battery mode bit 4 here, then
                // MIC gain bit 5 on non-Pro models, voice prompts bits 1-0, battery save bit 3 and
                // beep bit 2. Numeric values are masked to their bit width.
                channelRWByte[45] |= (byte)(((_setting.BatteryMode ?? 0) & 0x01) << 4);
                // TOT计时器
                channelRWByte[47] = (byte)(_setting.TimeOut ?? 0);

                // MIC增益
                if (isPro)
                {
                    // Pro stores MIC gain as a whole byte at 125 rather than as a single bit of
                    // byte 45.
                    channelRWByte[125] = (byte)(_setting.MICGain ?? 0);
                }
                else
                {
                    channelRWByte[45] |= (byte)(((_setting.MICGain ?? 0) & 0x01) << 5);
                }

                // 语音提示[1:0]
                channelRWByte[45] |= (byte)((_setting.VoicePrompts ?? 0) & 0x03);
                // 提示声音模式
                channelRWByte[109] = (byte)(_setting.WarnMode ?? 0);
                // QT后沿模式 
                channelRWByte[127] = (byte)(_setting.QTTailMode ?? 0);
                // 当前信道
                channelRWByte[110] = (byte)(_setting.ChannelNum ?? 0);
                //显示设置
                channelRWByte[237] = (byte)(_setting.DisplaySet ?? 0);
                // 气象信道
                channelRWByte[221] = (byte)(_setting.WxChannel ?? 0);
                // 呼叫音
                channelRWByte[222] = (byte)(_setting.CallTone ?? 0);
                // 优先通话信道
                channelRWByte[174] = (byte)(_setting.PriorityChannel ?? 0);
                // 按键锁定模式
                channelRWByte[191] = (byte)(_setting.KeyLockMode ?? 0);
                // 省电模式[3]
                channelRWByte[45] |= (byte)((_setting.BatterySave ? 1 : 0) << 3);
                // 按键声[2]
                channelRWByte[45] |= (byte)((_setting.Beep ? 1 : 0) << 2);
                // 震动开关
                channelRWByte[126] = (byte)(_setting.Vibration ? 0x00 : 0x01);

                // 信道隐藏[2]
                channelRWByte[173] |= (byte)((_setting.ChannelHide ? 1 : 0) << 2);
                // 消噪开关[5]
                channelRWByte[173] |= (byte)((_setting.STE ? 1 : 0) << 5);

                //---高级功能 _ 按键设置
                // 按键锁定总开关 - (true代表允许；false代表禁止)
                channelRWByte[93] = (byte)(_setting.KeyLock ? 1 : 0);
                // 扫描功能 - (true代表允许；false代表禁止)
                channelRWByte[189] = (byte)(_setting.Scan ? 1 : 0);

                // 直通开关[0]
                channelRWByte[173] |= (byte)((_setting.TalkAround ? 1 : 0));
                // 复制信道开关[3]
                channelRWByte[173] |= (byte)((_setting.CopyChannel ? 1 : 0) << 3);
                // 回铃功能 - (true代表允许；false代表禁止)
                channelRWByte[190] = (byte)(_setting.Roger ? 1 : 0);
                // 气象台警报 - (true代表允许；false代表禁止)
                channelRWByte[157] = (byte)(_setting.WeatherWarn ? 1 : 0);

                // QT禁用[1] / 发射亚音使能[4]
                channelRWByte[173] |= (byte)((_setting.QtDisable ? 1 : 0) << 1);
                // This completes byte 173, using the same bit positions that HandleReciverEvent
                // reads.
                channelRWByte[173] |= (byte)((_setting.TxToneEnable ? 1 : 0) << 4);
                //信道选择重置时间
                channelRWByte[223] = (byte)(_setting.ResetTime ?? 0);
                //当前信道组号
                channelRWByte[175] = (byte)(_setting.GroupChannel ?? 0);

                //PTT应答
                channelRWByte[238] = (byte)(_setting.PTTAck ? 1 : 0);
                // BOT/EOT
                if (string.IsNullOrEmpty(_setting.BOT) || isPro)
                {
                    // The 0xFF fill runs when the value is empty, and always on Pro. On non-Pro
                    // models a non-empty BOT skips the fill, so any of the 16 bytes the converted
                    // text does not reach stay zero.
                    Array.Copy(new byte[16] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, 0, channelRWByte, 832, 16);
                }
                // The converted text is cut to 16 bytes so it cannot run into the EOT field at
                // 848.
                if (!string.IsNullOrEmpty(_setting.BOT))
                {
                    var _BOT_Str = DataConvertUtil.StrCharTobyte(_setting.BOT, 16);
                    Array.Copy(_BOT_Str, 0, channelRWByte, 832, _BOT_Str.Length > 16 ? 16 : _BOT_Str.Length);
                }
                // EOT at 848 to 863 follows the same rules as BOT.
                if (string.IsNullOrEmpty(_setting.EOT) || isPro)
                {
                    Array.Copy(new byte[16] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, 0, channelRWByte, 848, 16);
                }
                if (!string.IsNullOrEmpty(_setting.EOT))
                {
                    var _EOT_Str = DataConvertUtil.StrCharTobyte(_setting.EOT, 16);
                    Array.Copy(_EOT_Str, 0, channelRWByte, 848, _EOT_Str.Length > 16 ? 16 : _EOT_Str.Length);
                }
                // vox
                channelRWByte[62] = (byte)(_setting.VoxLevel ?? 0);
                channelRWByte[63] = (byte)(_setting.VoxDelayTime ?? 0);
                // SK1/2
                channelRWByte[205] = (byte)(_setting.Sk1_Long ?? 0);
                channelRWByte[206] = (byte)(_setting.SK2_Long ?? 0);

                // AI音效
                channelRWByte[143] = (byte)(_setting.AIAudio ? 0x01 : 0x00);
                // 扫描模式
                channelRWByte[141] = (byte)(_setting.ScanMode ?? 0);
                // 扫描时间间隔
                channelRWByte[159] = (byte)(_setting.ScanInterval ?? 0);
                // 启用噪音抑制
                channelRWByte[158] = (byte)(_setting.ReduceNoise ? 0x01 : 0x00);
                #endregion
                //-----------------------

                // 3.配置文件数据修改至缓存 - Allbytes
                Array.Copy(channelRWByte, 0, Allbytes, 8, channelRWByte.Length);

                // Reached only after every field has been encoded and copied into Allbytes.
                return true;
            }
            catch (Exception)
            {
                // Any exception, such as a bad digit in a frequency or tone string, returns false.
                return false;
            }
        }


        #region CPS写读配置文件方法
        /// <summary>
        /// Builds a new local table and leaves the hashTable field alone; callers assign the
        /// result. The file's root must be a JSON object, and CommUtil.GetItem pulls out the two
        /// entries under the same keys used elsewhere. A missing file, a non-object root or a parse
        /// error all return a table of defaults from SetTable, and the error cases are logged.
        /// </summary>
        public Hashtable? ReadJsonFile_Cps(string filePath)
        {
            Hashtable hashTable = new Hashtable();
            try
            {
                if (File.Exists(filePath))
                {
                    JObject hashTable_Value = new JObject();
                    using (StreamReader file = File.OpenText(filePath))
                    using (JsonTextReader reader = new JsonTextReader(file))
                    {
                        hashTable_Value = (JObject)JToken.ReadFrom(reader);
                    }

                    // RadioType comes from this instance, not from the file.
                    hashTable.Add("RadioType", RadioType);

                    hashTable = CommUtil.GetItem<RB48Plus_Setting>(hashTable, "RB48Plus_SettingData", hashTable_Value);
                    hashTable = CommUtil.GetItem<List<RB48Plus_Channel>>(hashTable, "RB48Plus_ChannelData", hashTable_Value);

                    return hashTable;
                }
                else
                {
                    SetTable(hashTable);
                    return hashTable;
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                SetTable(hashTable);
                return hashTable;
            }
        }

        /// <summary>
        /// Adds only keys that are absent, so entries already present are kept. It fills a fresh
        /// table after a failed load and patches a partly filled one after a failed decode.
        /// </summary>
        private void SetTable(Hashtable table)
        {
            if (!table.Contains("RadioType"))
            {
                table.Add("RadioType", RadioType);
            }

            // 信道数据
            if (!table.Contains("RB48Plus_ChannelData"))
            {
                table.Add("RB48Plus_ChannelData", new List<RB48Plus_Channel>());
            }

            // 设置数据
            if (!table.Contains("RB48Plus_SettingData"))
            {
                table.Add("RB48Plus_SettingData", new RB48Plus_Setting());
            }
        }

        #endregion
        /// <summary>
        /// Fixed handshake string for this model; each subclass returns its own.
        /// </summary>
        public override string GetShakeHandStr()
        {
            return "50484f47525158";
        }
    }
}
