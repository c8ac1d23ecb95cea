/*
 * Converts C3 radio programming data between its stored forms and the fixed-layout device records.
 * Two readers turn JSON files into a tuning model or a Hashtable of named sections. One decoder
 * unpacks a device channel record into a channel model. Encoders pack settings, channels, scans,
 * VFO scans and alarms into C3DataModel records, and a final method flattens a tuning model into a
 * 180-byte buffer. Most encoders default null fields to 0, pack values into bit fields with
 * shift-and-mask so extra high bits are dropped, and check channel references against the active
 * channels of the list they are given.
 */
using CpsHelper.Spec.C3.Model;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.C3;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

namespace CpsHelper.Spec
{
    /// <summary>
    /// Holds no fields, so calls share no state and can come in any order. The settings, scan and
    /// alarm encoders need the current channel list passed in so they can check channel references
    /// against it.
    /// </summary>
    public static class C3Reader
    {
        #region 从文件读取设置功能

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <returns></returns>
        public static C3_TunerModel GetC3File(string path)
        {
            // Any exception thrown while building the configuration or reading a key is swallowed
            // and null is returned. Callers get either a fully populated model or null, never a
            // partly filled one.
            try
            {
                C3_TunerModel model = new C3_TunerModel();
                // AddJsonFile with only a path registers the file as required, so a missing file
                // throws when Build runs and lands in the catch below.
                var configFileBuilder = new ConfigurationBuilder().AddJsonFile(path);
                var json = configFileBuilder.Build();

                // Each value is read by its key at the top level of the built configuration
                // through CommUtil.ReadFromJson. The property names match the keys one for one.
                model.Power_Emission = CommUtil.ReadFromJson(json, "Power_Emission");
                model.Power_U1_Power1 = CommUtil.ReadFromJson(json, "Power_U1_Power1");
                model.Power_U1_Power2 = CommUtil.ReadFromJson(json, "Power_U1_Power2");
                model.Power_U1_Power3 = CommUtil.ReadFromJson(json, "Power_U1_Power3");
                model.Power_U1_Power4 = CommUtil.ReadFromJson(json, "Power_U1_Power4");
                model.Power_U1_Power5 = CommUtil.ReadFromJson(json, "Power_U1_Power5");
                model.Power_U1_Power6 = CommUtil.ReadFromJson(json, "Power_U1_Power6");
                model.Power_U1_Power7 = CommUtil.ReadFromJson(json, "Power_U1_Power7");
                model.Power_U1_Power8 = CommUtil.ReadFromJson(json, "Power_U1_Power8");
                model.Power_U1_Power9 = CommUtil.ReadFromJson(json, "Power_U1_Power9");
                model.Power_U1_Power10 = CommUtil.ReadFromJson(json, "Power_U1_Power10");
                model.Frequency_BandWidth = CommUtil.ReadFromJson(json, "Frequency_BandWidth");
                // This is the only key whose result is cast, to decimal, before assignment.
                model.U1_Frequency = (decimal)CommUtil.ReadFromJson(json, "U1_Frequency");
                model.U1_Narrow_MIC = CommUtil.ReadFromJson(json, "U1_Narrow_MIC");
                model.U1_Narrow_tx = CommUtil.ReadFromJson(json, "U1_Narrow_tx");
                model.U1_Narrow_CTC = CommUtil.ReadFromJson(json, "U1_Narrow_CTC");
                model.U1_Narrow_CDC = CommUtil.ReadFromJson(json, "U1_Narrow_CDC");
                model.U1_Wide_MIC = CommUtil.ReadFromJson(json, "U1_Wide_MIC");
                model.U1_Wide_tx = CommUtil.ReadFromJson(json, "U1_Wide_tx");
                model.U1_Wide_CTC = CommUtil.ReadFromJson(json, "U1_Wide_CTC");
                model.U1_Wide_CDC = CommUtil.ReadFromJson(json, "U1_Wide_CDC");
                model.VOX_Threshold = CommUtil.ReadFromJson(json, "VOX_Threshold");
                model.Tone_RxGain1 = CommUtil.ReadFromJson(json, "Tone_RxGain1");
                model.Tone_RxGain2 = CommUtil.ReadFromJson(json, "Tone_RxGain2");
                model.Tone_DACGain = CommUtil.ReadFromJson(json, "Tone_DACGain");
                model.Tone_ToneGain = CommUtil.ReadFromJson(json, "Tone_ToneGain");
                model.Tone_Reg = CommUtil.ReadFromJson(json, "Tone_Reg");
                model.Voltage = CommUtil.ReadFromJson(json, "Voltage");
                model.Level = CommUtil.ReadFromJson(json, "Level");
                // The frequency-suffixed keys come in groups of four (NarrowOn, WideOn, NarrowOff,
                // WideOff) for five V1 points and five U1 points, forty keys in all.
                // GetCommissioningData writes them in the same order.
                model.NarrowOn_V1_136812500 = CommUtil.ReadFromJson(json, "NarrowOn_V1_136812500");
                model.WideOn_V1_136812500 = CommUtil.ReadFromJson(json, "WideOn_V1_136812500");
                model.NarrowOff_V1_136812500 = CommUtil.ReadFromJson(json, "NarrowOff_V1_136812500");
                model.WideOff_V1_136812500 = CommUtil.ReadFromJson(json, "WideOff_V1_136812500");
                model.NarrowOn_V1_146062500 = CommUtil.ReadFromJson(json, "NarrowOn_V1_146062500");
                model.WideOn_V1_146062500 = CommUtil.ReadFromJson(json, "WideOn_V1_146062500");
                model.NarrowOff_V1_146062500 = CommUtil.ReadFromJson(json, "NarrowOff_V1_146062500");
                model.WideOff_V1_146062500 = CommUtil.ReadFromJson(json, "WideOff_V1_146062500");
                model.NarrowOn_V1_155312500 = CommUtil.ReadFromJson(json, "NarrowOn_V1_155312500");
                model.WideOn_V1_155312500 = CommUtil.ReadFromJson(json, "WideOn_V1_155312500");
                model.NarrowOff_V1_155312500 = CommUtil.ReadFromJson(json, "NarrowOff_V1_155312500");
                model.WideOff_V1_155312500 = CommUtil.ReadFromJson(json, "WideOff_V1_155312500");
                model.NarrowOn_V1_164562500 = CommUtil.ReadFromJson(json, "NarrowOn_V1_164562500");
                model.WideOn_V1_164562500 = CommUtil.ReadFromJson(json, "WideOn_V1_164562500");
                model.NarrowOff_V1_164562500 = CommUtil.ReadFromJson(json, "NarrowOff_V1_164562500");
                model.WideOff_V1_164562500 = CommUtil.ReadFromJson(json, "WideOff_V1_164562500");
                model.NarrowOn_V1_173812500 = CommUtil.ReadFromJson(json, "NarrowOn_V1_173812500");
                model.WideOn_V1_173812500 = CommUtil.ReadFromJson(json, "WideOn_V1_173812500");
                model.NarrowOff_V1_173812500 = CommUtil.ReadFromJson(json, "NarrowOff_V1_173812500");
                model.WideOff_V1_173812500 = CommUtil.ReadFromJson(json, "WideOff_V1_173812500");
                model.NarrowOn_U1_400812500 = CommUtil.ReadFromJson(json, "NarrowOn_U1_400812500");
                model.WideOn_U1_400812500 = CommUtil.ReadFromJson(json, "WideOn_U1_400812500");
                model.NarrowOff_U1_400812500 = CommUtil.ReadFromJson(json, "NarrowOff_U1_400812500");
                model.WideOff_U1_400812500 = CommUtil.ReadFromJson(json, "WideOff_U1_400812500");
                model.NarrowOn_U1_418062500 = CommUtil.ReadFromJson(json, "NarrowOn_U1_418062500");
                model.WideOn_U1_418062500 = CommUtil.ReadFromJson(json, "WideOn_U1_418062500");
                model.NarrowOff_U1_418062500 = CommUtil.ReadFromJson(json, "NarrowOff_U1_418062500");
                model.WideOff_U1_418062500 = CommUtil.ReadFromJson(json, "WideOff_U1_418062500");
                model.NarrowOn_U1_435312500 = CommUtil.ReadFromJson(json, "NarrowOn_U1_435312500");
                model.WideOn_U1_435312500 = CommUtil.ReadFromJson(json, "WideOn_U1_435312500");
                model.NarrowOff_U1_435312500 = CommUtil.ReadFromJson(json, "NarrowOff_U1_435312500");
                model.WideOff_U1_435312500 = CommUtil.ReadFromJson(json, "WideOff_U1_435312500");
                model.NarrowOn_U1_452562500 = CommUtil.ReadFromJson(json, "NarrowOn_U1_452562500");
                model.WideOn_U1_452562500 = CommUtil.ReadFromJson(json, "WideOn_U1_452562500");
                model.NarrowOff_U1_452562500 = CommUtil.ReadFromJson(json, "NarrowOff_U1_452562500");
                model.WideOff_U1_452562500 = CommUtil.ReadFromJson(json, "WideOff_U1_452562500");
                model.NarrowOn_U1_469812500 = CommUtil.ReadFromJson(json, "NarrowOn_U1_469812500");
                model.WideOn_U1_469812500 = CommUtil.ReadFromJson(json, "WideOn_U1_469812500");
                model.NarrowOff_U1_469812500 = CommUtil.ReadFromJson(json, "NarrowOff_U1_469812500");
                model.WideOff_U1_469812500 = CommUtil.ReadFromJson(json, "WideOff_U1_469812500");
                return model;
            }
            catch (Exception e)
            {
                // The exception is discarded, so a caller cannot tell a missing file from
                // malformed JSON.
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Loads a project file into a Hashtable keyed by section name. There are nine sections:
        /// parameters, settings, four channel lists, two scan lists and the alarm list.
        /// </summary>
        public static Hashtable ReadJsonFile_C3Cps(string filePath)
        {
            Hashtable table = new Hashtable();

            try
            {
                // This empty object is replaced by the parsed root and is only an initial value.
                JObject jsonObj = new JObject();
                using (System.IO.StreamReader sr = System.IO.File.OpenText(filePath))
                using (JsonTextReader reader = new JsonTextReader(sr))
                {
                    // The cast fails when the root token is not a JSON object, for example an
                    // array. The catch below then fills every section with defaults.
                    jsonObj = (JObject)JToken.ReadFrom(reader);
                }
                // Each GetItem call receives the table and returns it, and the result is assigned
                // back. A failure in any call sends control to the catch, so the later sections
                // are never read from the file.
                table = CommUtil.GetItem<C3_Para>(table, "C3_ParaData", jsonObj);
                table = CommUtil.GetItem<C3_Settings>(table, "C3_SettingsData", jsonObj);
                table = CommUtil.GetItem<List<C3_Channel>>(table, "C3_ChannelData", jsonObj);
                table = CommUtil.GetItem<List<C3_Channel>>(table, "C3_USChannelData", jsonObj);
                table = CommUtil.GetItem<List<C3_Channel>>(table, "C3_EUChannelData", jsonObj);
                table = CommUtil.GetItem<List<C3_Channel>>(table, "C3_VFOChannelData", jsonObj);
                table = CommUtil.GetItem<List<C3_Scan>>(table, "C3_ScanData", jsonObj);
                table = CommUtil.GetItem<List<C3_Scan>>(table, "C3_VFOScanData", jsonObj);
                table = CommUtil.GetItem<List<C3_Emer>>(table, "C3_EmerData", jsonObj);
            }
            catch (Exception ex)
            {
                // On failure every section is replaced by an empty default. A section that was
                // already added before the error is overwritten here.
                table["C3_ParaData"] = new C3_Para();
                table["C3_SettingsData"] = new C3_Settings();
                table["C3_ChannelData"] = new List<C3_Channel>();
                table["C3_USChannelData"] = new List<C3_Channel>();
                table["C3_EUChannelData"] = new List<C3_Channel>();
                table["C3_VFOChannelData"] = new List<C3_Channel>();
                table["C3_ScanData"] = new List<C3_Scan>();
                table["C3_VFOScanData"] = new List<C3_Scan>();
                table["C3_EmerData"] = new List<C3_Emer>();
            }

            // The returned table is never null. On failure all nine keys hold fresh empty
            // defaults.
            return table;
        }

        #region  Channel 数据

        /// <summary>
        /// 从会哦通道字节处理
        /// </summary>
        /// <param name="model"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static C3_Channel GetChInfoByChBytes(this C3_Channel model, C3DataModel.ChannelInfo item)
        {

            //通道名称
            model.ChannelSheetName = DataConvertUtil.BytesToStr(item.Alias, 0, 12).Replace(" ", "");
            //高低功率-连续又固定功率
            model.PowerFixed = (item.CHPro & 0x80) >> 7;
            //宽窄带模式-连续可变带宽
            model.BandWidthFixed = (item.CHPro & 0x40) >> 6;
            //尾音消除模式
            model.TailElimination = (item.CHPro & 0x30) >> 4;
            //固定功率值
            model.ChannelPower = (item.CHPro & 0x0c) >> 2;
            //带宽固定值
            model.BandWidth = item.CHPro & 0x03;
            //接收频率
            model.ReciverFre = (decimal)item.RxFreq / 1000000;
            // 0xFFFFFFFF marks an unset frequency: the string becomes empty while ReciverFre still
            // holds 4294.967295. For example, RxFreq 146520000 gives 146.52 and "146.52000". The
            // CHPro byte above is split into bit 7, bit 6, bits 4-5, bits 2-3 and bits 0-1.
            model.ReciverFreStr = item.RxFreq == 0xFFFFFFFF ? "" : string.Format("{0:F5}", model.ReciverFre);
            //发射频率
            model.LaunchFre = (decimal)item.TxFreq / 1000000;
            // Same unset rule as the receive frequency, applied to TxFreq.
            model.LaunchFreStr = item.TxFreq == 0xFFFFFFFF ? "" : string.Format("{0:F5}", model.LaunchFre);
            //接收解码类型
            model.ReciverValueType = (item.RxCtdcssType & 0xc0) >> 6;
            //接收编码类型
            model.ReciverTypeCode = (item.RxCtdcssType & 0x20) >> 5;
            //接收ctc/dcs值
            model.ReciverHighValue = DataConvertUtil.StrToInt2((item.RxCtdcssType & 0x0f).ToString(), 4);
            // The high nibble of the type byte and the whole value byte are each passed as decimal
            // strings to StrToInt2, with widths 4 and 8.
            model.ReciverLowValue = DataConvertUtil.StrToInt2(item.RxCtdcssValue.ToString(), 8);
            // Forms a 12-bit code: the low nibble of the type byte supplies bits 8-11 and the
            // value byte supplies bits 0-7. For example, nibble 0x3 and value 0x75 give 0x375,
            // which is 885.
            int reciverTemp = (((item.RxCtdcssType & 0x0f) << 8) | item.RxCtdcssValue);
            // Type 0 gives "0". Type 1 gives the code in tenths, so 885 becomes "88.5". Type 2
            // writes the code in octal, padded to three digits, between 'D' and 'N', so 83 becomes
            // "D123N". Any other type uses 'I' in place of 'N'.
            model.ReciverValueIndex = (model.ReciverValueType == 0) ? "0" :
                                      (model.ReciverValueType == 1) ? (Convert.ToDecimal(reciverTemp) / 10).ToString() :
                                                                     (model.ReciverValueType == 2) ? ('D' + Convert.ToString(reciverTemp, 8).PadLeft(3, '0') + 'N') :
                                                                                                    'D' + Convert.ToString(reciverTemp, 8).PadLeft(3, '0') + 'I';
            //发射解码类型
            model.LaunchValueType = (item.TxCtdcssType & 0xc0) >> 6;
            //发射编码类型
            model.LaunchTypeCode = (item.TxCtdcssType & 0x20) >> 5;
            //发射ctc/dcs值
            model.LaunchHighValue = DataConvertUtil.StrToInt2((item.TxCtdcssType & 0x0f).ToString(), 4);
            // The transmit side decodes exactly like the receive side, using the Tx bytes.
            model.LaunchLowValue = DataConvertUtil.StrToInt2(item.TxCtdcssValue.ToString(), 8);
            // Same 12-bit assembly as reciverTemp, from TxCtdcssType and TxCtdcssValue.
            int launchTemp = (((item.TxCtdcssType & 0x0f) << 8) | item.TxCtdcssValue);
            // Same four-way formatting as ReciverValueIndex. GetChBytesByModel parses these
            // strings back.
            model.LaunchValueIndex = (model.LaunchValueType == 0) ? "0" :
                                     (model.LaunchValueType == 1) ? (Convert.ToDecimal(launchTemp) / 10).ToString() :
                                                                   (model.LaunchValueType == 2) ? ('D' + Convert.ToString(launchTemp, 8).PadLeft(3, '0') + 'N') :
                                                                                                  'D' + Convert.ToString(launchTemp, 8).PadLeft(3, '0') + 'I';
            //发射许可方式
            model.LaunchPermissions = (item.TxPermit & 0xc0) >> 6;
            //发射超时时间
            model.LaunchTime = item.TxPermit & 0x3f;
            //离线反转使能
            model.IsOffline_ReversalEnable = (item.ChannelSwitch & 0xc0) >> 6;
            //压扩机使能
            model.IsCompandingEnable = Convert.ToBoolean((item.ChannelSwitch & 0x20) >> 5);
            //扰码使能
            model.IsScrambleEnable = Convert.ToBoolean((item.ChannelSwitch & 0x10) >> 4);
            //扰码类型
            model.Scramble = item.ChannelSwitch & 0x0f;
            // The passed model is changed in place and returned. Fields with no counterpart in the
            // record, such as ChNum and ChannelStatus, keep their earlier values.
            return model;
        }




        #endregion

        #region Setting 数据

        /// <summary>
        /// 将设置模型转为字节数组
        /// </summary>
        /// <param name="settingsData"></param>
        /// <param name="channelData"></param>
        /// <returns></returns>
        public static C3DataModel.SettingData GetSettingBytesByModel(this C3_Settings settingsData, List<C3_Channel> channelData)
        {
            // Each packed byte is built by OR-ing pieces into what the new instance holds. The
            // order of the bit operations on one byte does not matter, except where a line clears
            // a bit that an earlier line set.
            C3DataModel.SettingData setting = new C3DataModel.SettingData();
            // A null Pwd_Read becomes an empty string before encoding to 8 bytes. The same bytes
            // go into both ReadPwd and WritePwd, so the output's write password always equals its
            // read password.
            byte[] pwdReadByte = CommUtil.GetPwdByteByUTF8Str(settingsData.Pwd_Read ?? "", 8);
            //读密码
            pwdReadByte.CopyTo(setting.ReadPwd, 0);
            //写密码
            pwdReadByte.CopyTo(setting.WritePwd, 0);
            //静噪灵敏
            setting.SqlModeflag = (byte)(settingsData.SquelchLevel ?? 0);
            //功率模式
            setting.PowerSaving |= (byte)(((settingsData.BatteryDelayTime ?? 0) << 4) & 0xf0);
            //功耗模式
            setting.PowerSaving |= (byte)((settingsData.BatteryMode ?? 0) & 0x0f);
            //TK开关
            setting.TKSwitch1 = (ushort)(settingsData.Tk1 ?? 0);
            //短按1键
            setting.SKShortSwitch1 = (byte)(settingsData.ShortPress_Sk1 ?? 0);
            //长按1键
            setting.SKLongSwitch1 = (byte)(settingsData.LongPress_Sk1 ?? 0);
            //短按2键
            setting.SKShortSwitch2 = (byte)(settingsData.ShortPress_Sk2 ?? 0);
            //长按2键
            setting.SKLongSwitch2 = (byte)(settingsData.LongPress_Sk2 ?? 0);
            //按键时间
            setting.IsLongTime = (byte)(settingsData.PressTime ?? 0);

            //天气通道扫描
            setting.FunSwitch1 = (byte)(settingsData.IsWx_Scan ? setting.FunSwitch1 | 0x80 : setting.FunSwitch1 & (~0x80));
            //AGC直放站抗打击功能
            setting.FunSwitch1 = (byte)(settingsData.IsAGC ? setting.FunSwitch1 | 0x40 : setting.FunSwitch1 & (~0x40));
            //双守功能
            setting.FunSwitch1 = (byte)(settingsData.IsRTC ? setting.FunSwitch1 | 0x20 : setting.FunSwitch1 & (~0x20));
            //开机显示电池电量
            setting.FunSwitch1 = (byte)(settingsData.IsDisplayBatteryLevel ? setting.FunSwitch1 | 0x10 : setting.FunSwitch1 & (~0x10));
            //上报电池电量
            setting.FunSwitch1 = (byte)(settingsData.IsBatterLevelReport ? setting.FunSwitch1 | 0x08 : setting.FunSwitch1 & (~0x08));
            //低电提示
            setting.FunSwitch1 = (byte)(settingsData.IsLowBatteryReminder ? setting.FunSwitch1 | 0x04 : setting.FunSwitch1 & (~0x04));
            //对讲机电台遥晕模式
            setting.FunSwitch1 = (byte)(setting.FunSwitch1 | settingsData.StunMode);
            //语音提示
            setting.FunSwitch2 = (byte)(settingsData.IsVoicePrompts ? setting.FunSwitch2 | 0x80 : setting.FunSwitch2 & (~0x80));
            //按键音
            setting.FunSwitch2 = (byte)(settingsData.IsTouchTone ? setting.FunSwitch2 | 0x40 : setting.FunSwitch2 & (~0x40));
            //发射提示音
            setting.FunSwitch2 = (byte)(settingsData.IsTransmissionTone ? setting.FunSwitch2 | 0x20 : setting.FunSwitch2 & (~0x20));
            //VFO与信道切换
            setting.FunSwitch2 = (byte)(settingsData.IsSwitchVFO_Channel ? setting.FunSwitch2 | 0x10 : setting.FunSwitch2 & (~0x10));
            //背光
            setting.FunSwitch2 = (byte)(!settingsData.IsScreenLight ? setting.FunSwitch2 | ((byte)0x08) : setting.FunSwitch2 & (~0x08));
            //提示音
            setting.FunSwitch2 = (byte)(settingsData.IsRogerBeep ? setting.FunSwitch2 | 0x04 : setting.FunSwitch2 & (~0x04));
            //按键锁定
            settingsData.IsKeyLock = false;
            // IsKeyLock is forced to false on the caller's own model just above, so bit 0x02 of
            // FunSwitch2 always ends cleared. In the next line, & binds tighter than |, so only
            // bit 0 of Language is ORed in.
            setting.FunSwitch2 = (byte)(settingsData.IsKeyLock ? setting.FunSwitch2 | 0x02 : setting.FunSwitch2 & (~0x02));
            //语言
            setting.FunSwitch2 = (byte)(setting.FunSwitch2 | settingsData.Language & 0x01);
            //NR功能
            setting.FunSwitch3 = (byte)(settingsData.IsNR ? setting.FunSwitch3 | 0x80 : setting.FunSwitch3 & (~0x80));
            //VOX功能
            setting.FunSwitch3 = (byte)(settingsData.IsVox ? setting.FunSwitch3 | 0x40 : setting.FunSwitch3 & (~0x40));
            //自动锁定功能
            setting.FunSwitch3 = (byte)(settingsData.IsAutoLock ? setting.FunSwitch3 | 0x20 : setting.FunSwitch3 & (~0x20));
            //蓝牙功能
            setting.FunSwitch3 = (byte)(settingsData.IsBlueTooth ? setting.FunSwitch3 | 0x10 : setting.FunSwitch3 & (~0x10));
            //全局静音
            setting.FunSwitch3 = (byte)(settingsData.IsGlobalAudioOff ? setting.FunSwitch3 & (~0x08) : setting.FunSwitch3 | 0x08);
            //通道克隆
            setting.FunSwitch3 = (byte)(settingsData.CHClone ? setting.FunSwitch3 | 0x04 : setting.FunSwitch3 & (~0x04));
            //基本设置克隆
            setting.FunSwitch3 = (byte)(settingsData.SettingClone ? setting.FunSwitch3 | 0x02 : setting.FunSwitch3 & (~0x02));
            //功能克隆
            setting.FunSwitch3 = (byte)(settingsData.FunClone ? setting.FunSwitch3 | 0x01 : setting.FunSwitch3 & (~0x01));
            //尾音延时时间
            setting.RelayTailDelay = (byte)(settingsData.RelayTailDelayTime ?? 0);
            //MIC灵敏度
            setting.MICSpk = (byte)(settingsData.MIC ?? 0);
            //自动增益
            setting.AGCSpk |= (byte)(((settingsData.AGCSpk ?? 0) << 4) & 0xf0);
            //自动增益动作阈值
            setting.AGCSpk |= (byte)((settingsData.AGCThreshold ?? 0) & 0x0f);
            //情景模式
            setting.SceneMode = (byte)(settingsData.SceneMode ?? 0);
            //菜单退出延时时间
            setting.MenuOutTime = (byte)(settingsData.MenuExitDelayTime ?? 0);
            //单工打开时间
            setting.WorkAloneTime = (byte)(settingsData.AloneWorkTime ?? 0);
            //VOX门限等级
            setting.VoxSetting |= (byte)(((settingsData.Vox_Threshold ?? 0) << 4) & 0xf0);
            // VoxSetting puts the threshold in the high nibble and the delay in the low nibble, so
            // 3 and 5 give 0x35. In FunUISetting, mask 0x8f clears bits 4-6. BandSelection 2 or 3
            // then sets 0x30, 1 sets 0x20 and anything else sets 0x10. Bit 0x04 is set for 1 or 3,
            // and ChannelDisplay fills bits 0-1. From a zero byte, selection 3 with display 1
            // gives 0x35.
            setting.VoxSetting |= (byte)((settingsData.Vox_DelayTime ?? 0) & 0x0f);
            //双守类型
            setting.FunUISetting = (settingsData.BandSelection == 2 || settingsData.BandSelection == 3) ? (byte)((setting.FunUISetting & 0x8f) | 0x30) : (settingsData.BandSelection == 1) ? (byte)((setting.FunUISetting & 0x8f) | 0x20) : (byte)((setting.FunUISetting & 0x8f) | 0x10);
            //双守波段选择
            setting.FunUISetting = (byte)(setting.FunUISetting | (((settingsData.BandSelection == 1 || settingsData.BandSelection == 3) ? 1 : 0) << 2 & 0x0c));
            //通道显示
            setting.FunUISetting = (byte)(setting.FunUISetting | ((settingsData.ChannelDisplay ?? 0) & 0x03));
            //波段A通电区域
            setting.home1PwrupZone = (ushort)(setting.home1PwrupZone | (((settingsData.BandA_PowerOn ?? 0) << 12) & 0xf000));
            // BandA_SpecifyZone on the caller's model is overwritten with 0xfff before use. As a
            // result the low 12 bits of home1PwrupZone are always 0xfff, and BandA_PowerOn
            // supplies bits 12-15. For example, PowerOn 2 gives 0x2fff.
            settingsData.BandA_SpecifyZone = 0xfff;
            // The value is masked to 12 bits so it cannot spill into the power-on nibble.
            setting.home1PwrupZone = (ushort)(setting.home1PwrupZone | ((settingsData.BandA_SpecifyZone ?? 0) & 0xfff));
            // The specified channel is kept only when an active channel (ChannelStatus true) has
            // that ChNum. Otherwise the first active channel's ChNum is used, or 0 when the list
            // is null or has no active entries. For example, specified 5 with active channels 2
            // and 7 gives 2.
            int? home1PwrupChnl = (channelData == null || (settingsData.BandA_SpecifyChannel == null || !channelData.Any(l => l.ChannelStatus && l.ChNum.Equals(settingsData.BandA_SpecifyChannel)))) ? (channelData == null || channelData.Count(l => l.ChannelStatus) <= 0) ? 0 : channelData.First(l => l.ChannelStatus).ChNum : settingsData.BandA_SpecifyChannel;
            // The resolved channel number is stored as an unsigned 16-bit field.
            setting.home1PwrupChnl = (ushort)home1PwrupChnl;
            //波段B通电区域
            setting.home2PwrupZone = (ushort)(setting.home2PwrupZone | (((settingsData.BandB_PowerOn ?? 0) << 12) & 0xf000));
            // Band B follows band A: its SpecifyZone on the model is forced to 0xfff, and PowerOn
            // supplies the top nibble.
            settingsData.BandB_SpecifyZone = 0xfff;
            setting.home2PwrupZone = (ushort)(setting.home2PwrupZone | ((settingsData.BandB_SpecifyZone ?? 0) & 0xfff));
            // Same channel fallback as band A, applied to BandB_SpecifyChannel.
            int? home2PwrupChnl = (channelData == null || (settingsData.BandB_SpecifyChannel == null || !channelData.Any(l => l.ChannelStatus && l.ChNum.Equals(settingsData.BandB_SpecifyChannel)))) ? (channelData == null || channelData.Count(l => l.ChannelStatus) <= 0) ? 0 : channelData.First(l => l.ChannelStatus).ChNum : settingsData.BandB_SpecifyChannel;
            setting.home2PwrupChnl = (ushort)home2PwrupChnl;
            //波段C通电区域
            setting.home3PwrupZone = (ushort)(setting.home3PwrupZone | (((settingsData.BandC_PowerOn ?? 0) << 12) & 0xf000));
            // Unlike bands A and B, band C keeps its SpecifyZone from the model, masked to 12
            // bits, and null gives 0.
            setting.home3PwrupZone = (ushort)(setting.home3PwrupZone | ((settingsData.BandC_SpecifyZone ?? 0) & 0xfff));
            // Same channel fallback as band A, applied to BandC_SpecifyChannel.
            int? home3PwrupChnl = (channelData == null || (settingsData.BandC_SpecifyChannel == null || !channelData.Any(l => l.ChannelStatus && l.ChNum.Equals(settingsData.BandC_SpecifyChannel)))) ? (channelData == null || channelData.Count(l => l.ChannelStatus) <= 0) ? 0 : channelData.First(l => l.ChannelStatus).ChNum : settingsData.BandC_SpecifyChannel;
            setting.home3PwrupChnl = (ushort)home3PwrupChnl;
            //A波段通道类型
            setting.homeChType = (byte)(setting.homeChType | ((settingsData.BandA_ChannelType ?? 0) & 0x01));
            //B波段通道类型
            setting.homeChType = (byte)(setting.homeChType | (((settingsData.BandB_ChannelType ?? 0) << 1) & 0x02));
            //C波段通道类型
            setting.homeChType = (byte)(setting.homeChType | (((settingsData.BandC_ChannelType ?? 0) << 2) & 0x04));
            //频率步进
            setting.StepFre = (byte)(settingsData.FreStep ?? 0);
            //频率差离开关
            setting.FreDiffSwitch = (byte)(setting.FreDiffSwitch | (((settingsData.VFOAFreDiffSwitch ?? 0) << 6) & 0xc0));
            // VFOA's value fills bits 6-7. VFOB is shifted by 3 and masked with 0x0c, so only
            // VFOB's lowest bit survives, landing at 0x08. For example, VFOB 1 gives 0x08 and VFOB
            // 2 gives 0.
            setting.FreDiffSwitch = (byte)(setting.FreDiffSwitch | (((settingsData.VFOBFreDiffSwitch ?? 0) << 3) & 0x0c));
            //电台屏幕背光设置
            setting.blLight = (byte)(setting.blLight | (((settingsData.BacklightBrightness ?? 0) << 4) & 0xf0));
            // Brightness takes the high nibble and time the low nibble, so 4 and 3 give 0x43.
            setting.blLight = (byte)(setting.blLight | ((settingsData.BacklightTime ?? 0) & 0x0f));
            //天气通道
            setting.WXChannel = (byte)(settingsData.WxChannel ?? 0);
            //呼叫音
            setting.CallTone = (byte)(settingsData.CallTone ?? 0);
            //销售区域
            setting.SaleArea = (byte)(settingsData.Region ?? 0);
            //汉字发射开关
            setting.SingleTone = (byte)(settingsData.SingleTone ?? 0);
            //震动提示开关
            setting.FunSwitch4 = (byte)(settingsData.IsShock ? setting.FunSwitch4 | 0x04 : setting.FunSwitch4 & (~0x04));
            //静音提示音
            setting.FunSwitch4 = (byte)(settingsData.IsSilentReminder ? setting.FunSwitch4 | 0x02 : setting.FunSwitch4 & (~0x02));
            //耳机线控/键盘锁
            setting.FunSwitch4 = (byte)(settingsData.IsHeadsetKeyboardLock ? setting.FunSwitch4 | 0x01 : setting.FunSwitch4 & (~0x01));
            //TOT时长
            setting.TOTDelayTime = (byte)(settingsData.TOT_RekeyDelay ?? 0);

            // Tone values are stored in tenths as 16-bit numbers. For example, 88.5 becomes 885
            // (0x0375) before UInt16ToBytesBigEndian turns it into bytes. A null tone gives 0.
            setting.CTC1 = CommUtil.UInt16ToBytesBigEndian((ushort)((settingsData.CTC1 ?? 0) * 10));
            setting.CTC2 = CommUtil.UInt16ToBytesBigEndian((ushort)((settingsData.CTC2 ?? 0) * 10));
            setting.CTC3 = CommUtil.UInt16ToBytesBigEndian((ushort)((settingsData.CTC3 ?? 0) * 10));
            setting.CTC4 = CommUtil.UInt16ToBytesBigEndian((ushort)((settingsData.CTC4 ?? 0) * 10));
            setting.CTC5 = CommUtil.UInt16ToBytesBigEndian((ushort)((settingsData.CTC5 ?? 0) * 10));
            setting.CTC6 = CommUtil.UInt16ToBytesBigEndian((ushort)((settingsData.CTC6 ?? 0) * 10));
            // The DPL number's decimal digits are read as octal, so 123 gives 83. A null DPL gives
            // an empty string, which is padded to "0" so Convert then yields 0.
            setting.DPL1 = CommUtil.UInt16ToBytesBigEndian(Convert.ToUInt16(settingsData.DPL1.ToString().PadLeft(1, '0'), 8));
            // A DPL value containing the digit 8 or 9 is not valid octal. Convert then throws a
            // FormatException, which nothing here catches, so it reaches the caller.
            setting.DPL2 = CommUtil.UInt16ToBytesBigEndian(Convert.ToUInt16(settingsData.DPL2.ToString().PadLeft(1, '0'), 8));
            setting.DPL3 = CommUtil.UInt16ToBytesBigEndian(Convert.ToUInt16(settingsData.DPL3.ToString().PadLeft(1, '0'), 8));
            setting.DPL4 = CommUtil.UInt16ToBytesBigEndian(Convert.ToUInt16(settingsData.DPL4.ToString().PadLeft(1, '0'), 8));
            setting.DPL5 = CommUtil.UInt16ToBytesBigEndian(Convert.ToUInt16(settingsData.DPL5.ToString().PadLeft(1, '0'), 8));
            setting.DPL6 = CommUtil.UInt16ToBytesBigEndian(Convert.ToUInt16(settingsData.DPL6.ToString().PadLeft(1, '0'), 8));
            //短按3键
            setting.SKShortSwitch3 = (byte)(settingsData.Short_SK3 ?? 0);
            //长按3键
            setting.SKLongSwitch3 = (byte)(settingsData.Long_SK3 ?? 0);
            //短按4键
            setting.SKShortSwitch4 = (byte)(settingsData.Short_SK4 ?? 0);
            //长按4键
            setting.SKLongSwitch4 = (byte)(settingsData.Long_SK4 ?? 0);

            //尾音消除开关
            setting.TailElimination = (byte)(settingsData.TailEliminationSwitch ? setting.TailElimination | 0x01 : setting.TailElimination & (~0x01));
            //尾音消除模式
            setting.TailElimination |= (byte)(((settingsData.TailElimination ?? 0) << 1) & 0xfe);
            // Before returning, TailElimination puts the switch in bit 0 and the mode above it, so
            // mode 2 with the switch on gives 0x05. The caller's settingsData comes back changed:
            // IsKeyLock is false and the band A and B zones are 0xfff.
            return setting;
        }
        #endregion

        #region 信道解析
        /// <summary>
        /// 将信道模型转为字节数组
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static C3DataModel.ChannelInfo GetChBytesByModel(this C3_Channel model)
        {
            // Encodes a channel model into the record layout that GetChInfoByChBytes decodes. Bit
            // positions match between the two methods.
            C3DataModel.ChannelInfo bytes = new C3DataModel.ChannelInfo();
            // An empty or null name leaves Alias as created.
            if (!string.IsNullOrEmpty(model.ChannelSheetName))
            {
                // The UTF-8 bytes are cut to 12, which can split a multi-byte character. Four
                // 3-byte characters fill the field exactly, and a fifth is dropped.
                Encoding.UTF8.GetBytes(model.ChannelSheetName).Take(12).ToArray().CopyTo(bytes.Alias, 0);
            }
            // CHPro layout: bit 7 is PowerFixed, bit 6 BandWidthFixed, bits 4-5 TailElimination,
            // bits 2-3 ChannelPower and bits 0-1 BandWidth. For example, values 1, 0, 2, 1, 1 give
            // 0x80|0x20|0x04|0x01 = 0xA5.
            bytes.CHPro |= (byte)(((model.PowerFixed ?? 0) << 7) & 0x80);
            bytes.CHPro |= (byte)(((model.BandWidthFixed ?? 0) << 6) & 0x40);
            bytes.CHPro |= (byte)(((model.TailElimination ?? 0) << 4) & 0x30);
            bytes.CHPro |= (byte)(((model.ChannelPower ?? 0) << 2) & 0x0c);
            bytes.CHPro |= (byte)((model.BandWidth ?? 0) & 0x03);
            // Converts megahertz to an integer number of hertz, so 146.52 gives 146520000. A null
            // frequency defaults to 400, giving 400000000.
            bytes.RxFreq = (uint)((model.ReciverFre ?? 400) * 1000000);
            // Same conversion and default for the transmit frequency.
            bytes.TxFreq = (uint)((model.LaunchFre ?? 400) * 1000000);
            // The type is recomputed from the string and overwrites the model's value. A string
            // starting with "D" and ending with "N" gives 2, any other "D" string gives 3, an
            // empty string or "0" gives 0, and anything else gives 1.
            model.ReciverValueType = (!string.IsNullOrEmpty(model.ReciverValueIndex) && model.ReciverValueIndex.StartsWith("D")) ? (model.ReciverValueIndex.EndsWith("N") ? 2 : 3) : (string.IsNullOrEmpty(model.ReciverValueIndex) || model.ReciverValueIndex == "0") ? 0 : 1;
            // The type goes into bits 6-7 and the code flag into bit 5, so the low nibble stays
            // free for the upper bits of the code.
            bytes.RxCtdcssType |= (byte)(((model.ReciverValueType ?? 0) << 6) & 0xc0);
            bytes.RxCtdcssType |= (byte)(((model.ReciverTypeCode ?? 0) << 5) & 0x20);
            if (double.TryParse(model.ReciverValueIndex?.Replace("D", "")?.Replace("N", "")?.Replace("I", "")?.Replace(" ", "") ?? "", out double _reciverTemp))
            {
                // For DCS types (above 1), the remaining digits are read as octal, so "D123N"
                // gives 83 (0x053). Otherwise the tone is multiplied by ten, so "88.5" gives 885
                // (0x375).
                int reciverTemp = ((model.ReciverValueType ?? 0) > 1) ? (Convert.ToInt32(_reciverTemp.ToString(), 8)) : (Convert.ToInt32(_reciverTemp * 10));
                // Bits 8-11 of the code go into the low nibble of the type byte, and bits 0-7 go
                // into the value byte. This is the reverse of the decoder's assembly.
                bytes.RxCtdcssType |= (byte)((reciverTemp >> 8) & 0x0f);
                bytes.RxCtdcssValue = (byte)(reciverTemp & 0xff);
            }
            // SquelchLevel is written to RxSqlMode, and a null level gives 0.
            bytes.RxSqlMode = (byte)(model.SquelchLevel ?? 0);
            // Transmit tone encoding repeats the receive steps, with the same type rules and octal
            // or tenths handling.
            model.LaunchValueType = (!string.IsNullOrEmpty(model.LaunchValueIndex) && model.LaunchValueIndex.StartsWith("D")) ? (model.LaunchValueIndex.EndsWith("N") ? 2 : 3) : (string.IsNullOrEmpty(model.LaunchValueIndex) || model.LaunchValueIndex == "0") ? 0 : 1;
            bytes.TxCtdcssType |= (byte)(((model.LaunchValueType ?? 0) << 6) & 0xc0);
            bytes.TxCtdcssType |= (byte)(((model.LaunchTypeCode ?? 0) << 5) & 0x20);
            if (double.TryParse(model.LaunchValueIndex?.Replace("D", "")?.Replace("N", "")?.Replace("I", "")?.Replace(" ", "") ?? "", out double _launchTemp))
            {
                // Same octal-or-tenths conversion as the receive code.
                int launchTemp = ((model.LaunchValueType ?? 0) > 1) ? (Convert.ToInt32(_launchTemp.ToString(), 8)) : (Convert.ToInt32(_launchTemp * 10));
                bytes.TxCtdcssType |= (byte)((launchTemp >> 8) & 0x0f);
                bytes.TxCtdcssValue = (byte)(launchTemp & 0xff);
            }
            // TxPermit holds the permission mode in bits 6-7 and the timeout in bits 0-5, so the
            // timeout is limited to 0-63.
            bytes.TxPermit |= (byte)(((model.LaunchPermissions ?? 0) << 6) & 0xc0);
            bytes.TxPermit |= (byte)((model.LaunchTime ?? 0) & 0x3f);
            // ChannelSwitch layout: bits 6-7 offline reversal, bit 5 companding, bit 4 scramble
            // enable and bits 0-3 scramble type.
            bytes.ChannelSwitch |= (byte)(((model.IsOffline_ReversalEnable ?? 0) << 6) & 0xc0);
            bytes.ChannelSwitch = (byte)(model.IsCompandingEnable ? (bytes.ChannelSwitch | 0x20) : (bytes.ChannelSwitch & (~0x20)));
            bytes.ChannelSwitch = (byte)(model.IsScrambleEnable ? (bytes.ChannelSwitch | 0x10) : (bytes.ChannelSwitch & (~0x10)));
            bytes.ChannelSwitch |= (byte)((model.Scramble ?? 0) & 0x0f);
            // The model's two ValueType fields were updated along the way, so the caller's model
            // reflects the types that were written.
            return bytes;
        }
        #endregion

        #region 扫描解析
        /// <summary>
        /// 将扫描模型转为字节数组
        /// </summary>
        /// <param name="model"></param>
        /// <param name="channelData"></param>
        /// <returns></returns>
        public static C3DataModel.ScanInfo GetScanBytesByModel(this C3_Scan model, List<C3_Channel> channelData)
        {
            // Packs a scan list. Its transmit channel and member channels are checked against the
            // active entries of channelData.
            C3DataModel.ScanInfo setting = new C3DataModel.ScanInfo();
            if (!string.IsNullOrEmpty(model.ScanSheetName))
            {
                // Same 12-byte UTF-8 truncation as channel names.
                Encoding.UTF8.GetBytes(model.ScanSheetName).Take(12).ToArray().CopyTo(setting.Alias, 0);
            }
            // SpecifyTransmitChannel takes the high nibble and ScanStayConditions the low nibble.
            setting.ScanChannelConfig |= (byte)(((model.SpecifyTransmitChannel ?? 0) << 4) & 0xf0);
            setting.ScanChannelConfig |= (byte)((model.ScanStayConditions ?? 0) & 0x0f);
            // HangTime takes the high nibble. The next line sets bit 3 for talkback, and a null
            // IsTalkback clears it.
            setting.ScanHangConfig |= (byte)(((model.HangTime ?? 0) << 4) & 0xf0);
            setting.ScanHangConfig = (byte)((model.IsTalkback ?? false) ? setting.ScanHangConfig | 0x08 : setting.ScanHangConfig & (~0x08));
            // Same fallback as the power-up channels: a missing or inactive TransmitChannel
            // becomes the first active channel, or 0 when there is none.
            int? TxChannel = (channelData == null || (model.TransmitChannel == null || !channelData.Any(l => l.ChannelStatus && l.ChNum.Equals(model.TransmitChannel)))) ? (channelData == null || channelData.Count(l => l.ChannelStatus) <= 0) ? 0 : channelData.First(l => l.ChannelStatus).ChNum : model.TransmitChannel;
            setting.TxChannel = (ushort)TxChannel;
            // Priority channels are written as given, without checking, and null gives 0.
            setting.P1CH = (ushort)(model.PriorityChannel1 ?? 0);
            setting.P2CH = (ushort)(model.PriorityChannel2 ?? 0);
            setting.ScanMode = (byte)(model.ScanMode ?? 0);
            // When there is no channel list, no active channel, or no scan members, the count is 0
            // and ScanChannel is left as created.
            if (channelData == null || (channelData.Count(l => l.ChannelStatus) == 0 || (model.Channels == null || model.Channels.Count == 0)))
            {
                setting.ScanChannel_Num = 0;
                return setting;
            }
            // Keeps, in their original order, the members that are not 0xffff and that match an
            // active channel's ChNum. Duplicates are kept. For example, [3, 0xffff, 9] with only
            // channel 3 active gives [3].
            List<int> Channels = model.Channels.FindAll(l => l != 0xffff && channelData.Any(k => k.ChannelStatus && k.ChNum.Equals(l)));
            // The count is narrowed to a byte.
            setting.ScanChannel_Num = (byte)((Channels != null) ? Channels.Count : 0);
            if (Channels != null && Channels.Count > 0)
            {
                // Members are copied from index 0. An index past the end of ScanChannel would
                // throw, and nothing here catches it.
                for (int i = 0; i < Channels.Count; i++)
                {
                    setting.ScanChannel[i] = (ushort)Channels[i];
                }
            }
            // Slots after the last copied member keep their initial values.
            return setting;
        }

        /// <summary>
        /// 将vfo扫描模型转为字节数组
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static C3DataModel.VFOScanInfo GetVfoScanBytesByModel(this C3_Scan model)
        {
            // VFO scans use the same nibble packing as channel scans but carry a frequency range
            // instead of channel numbers. No channel list is needed.
            C3DataModel.VFOScanInfo settingData = new C3DataModel.VFOScanInfo();
            settingData.ScanChannelConfig |= (byte)(((model.SpecifyTransmitChannel ?? 0) << 4) & 0xf0);
            settingData.ScanChannelConfig |= (byte)((model.ScanStayConditions ?? 0) & 0x0f);
            settingData.ScanHangConfig |= (byte)(((model.HangTime ?? 0) << 4) & 0xf0);
            settingData.ScanHangConfig = (byte)((model.IsTalkback ?? false) ? settingData.ScanHangConfig | 0x08 : settingData.ScanHangConfig & (~0x08));
            // StartCondition's lowest bit goes to bit 2 of ScanHangConfig. Bits 4-7 hold HangTime
            // and bit 3 holds talkback.
            settingData.ScanHangConfig |= (byte)(((model.StartCondition ?? 0) << 2) & 0x04);
            settingData.ScanMode = (byte)(model.ScanMode ?? 0);
            // The start and end frequencies are converted from megahertz to hertz. Null gives 0,
            // not the 400 default used for channels.
            settingData.StartFre = (uint)((model.StartFre ?? 0) * 1000000);
            settingData.EndFre = (uint)((model.EndFre ?? 0) * 1000000);
            return settingData;
        }
        #endregion

        #region 告警解析

        /// <summary>
        /// 将告警模型转为字节数组
        /// </summary>
        /// <param name="model"></param>
        /// <param name="channelData"></param>
        /// <returns></returns>
        public static C3DataModel.EmerInfo GetEmerBytesByModel(this C3_Emer model, List<C3_Channel> channelData)
        {
            // Packs an alarm entry. Its revert channel is checked against the active channels.
            C3DataModel.EmerInfo setting = new C3DataModel.EmerInfo();
            if (!string.IsNullOrEmpty(model.AlarmSheetName))
            {
                // Same 12-byte UTF-8 truncation as channel names.
                Encoding.UTF8.GetBytes(model.AlarmSheetName).Take(12).ToArray().CopyTo(setting.Alias, 0);
            }
            // AlarmType takes the high nibble and AlarmCallMode the low nibble.
            setting.EmgTypeAndMode |= (byte)(((model.AlarmType ?? 0) << 4) & 0xf0);
            setting.EmgTypeAndMode |= (byte)((model.AlarmCallMode ?? 0) & 0x0f);
            // Same fallback as the other channel references: an invalid AlarmRevertCh becomes the
            // first active channel, or 0.
            int? EmgTXChannel = (channelData == null || (model.AlarmRevertCh == null || !channelData.Any(l => l.ChannelStatus && l.ChNum.Equals(model.AlarmRevertCh)))) ? (channelData == null || channelData.Count(l => l.ChannelStatus) <= 0) ? 0 : channelData.First(l => l.ChannelStatus).ChNum : model.AlarmRevertCh;
            setting.EmgTXChannel = (ushort)EmgTXChannel;
            // Bits 2-3 hold the channel type, bit 1 the tone mode and bit 0 the alarm mode. Bits
            // 4-7 are not written here.
            setting.AlarmCHTypeAndCTCAndMode |= (byte)(((model.AlarmTransmittingChannelType ?? 0) << 2) & 0x0c);
            setting.AlarmCHTypeAndCTCAndMode |= (byte)(((model.AlarmToneMode ?? 0) << 1) & 0x02);
            setting.AlarmCHTypeAndCTCAndMode |= (byte)((model.AlarmMode ?? 0) & 0x01);
            // Duration takes the high nibble and cycle the low nibble.
            setting.EmgDurationAndCycle |= (byte)(((model.AlarmDuration ?? 0) << 4) & 0xf0);
            setting.EmgDurationAndCycle |= (byte)((model.AlarmCycle ?? 0) & 0x0f);
            // MIC time takes the high nibble and interval the low nibble.
            setting.HotMicAndTxInterval |= (byte)(((model.AlarmMICTime ?? 0) << 4) & 0xf0);
            setting.HotMicAndTxInterval |= (byte)((model.AlarmInterval ?? 0) & 0x0f);
            return setting;
        }

        #endregion 

        #region 调测数据

        /// <summary>
        /// Builds the tuning buffer from table["C3_CommissioningData"]. That key is not one of the
        /// sections ReadJsonFile_C3Cps fills, so the caller must store a C3_TunerModel under it
        /// first.
        /// </summary>
        public static byte[] GetCommissioningData(Hashtable table)
        {
            // Bytes that are never assigned stay zero, for example 35, 74-93, 114-125 and 172-179.
            byte[] array = new byte[180];
            try
            {

                // If the key is missing or holds another type, "as" yields null. The first field
                // access then throws, and the catch returns a buffer holding only "ABCD".
                C3_TunerModel commissioningData = table["C3_CommissioningData"] as C3_TunerModel;
                // The ASCII marker "ABCD" fills offsets 0-3.
                byte[] dd = Encoding.ASCII.GetBytes("ABCD");
                array = DataConvertUtil.CopyModifyToTotal(array, dd, 4, 0);

                // The ten power values sit at offsets 34, 36, 37, 39, 40, 42, 43, 45, 46 and 48,
                // leaving 35, 38, 41, 44 and 47 zero. Power_Emission, Frequency_BandWidth,
                // U1_Frequency and the Tone fields are not written to the buffer.
                array[34] = (byte)commissioningData.Power_U1_Power1;
                array[36] = (byte)commissioningData.Power_U1_Power2;
                array[37] = (byte)commissioningData.Power_U1_Power3;
                array[39] = (byte)commissioningData.Power_U1_Power4;
                array[40] = (byte)commissioningData.Power_U1_Power5;
                array[42] = (byte)commissioningData.Power_U1_Power6;
                array[43] = (byte)commissioningData.Power_U1_Power7;
                array[45] = (byte)commissioningData.Power_U1_Power8;
                array[46] = (byte)commissioningData.Power_U1_Power9;
                array[48] = (byte)commissioningData.Power_U1_Power10;
                byte[] cc = Encoding.ASCII.GetBytes("EFGH");
                // "EFGH" fills offsets 49-52.
                array = DataConvertUtil.CopyModifyToTotal(array, cc, 4, 49);
                // Level goes at 53. The twenty V1 values follow at 54-73, four per point in
                // NarrowOn, WideOn, NarrowOff, WideOff order.
                array[53] = (byte)commissioningData.Level;
                array[54] = (byte)commissioningData.NarrowOn_V1_136812500;
                array[55] = (byte)commissioningData.WideOn_V1_136812500;
                array[56] = (byte)commissioningData.NarrowOff_V1_136812500;
                array[57] = (byte)commissioningData.WideOff_V1_136812500;
                array[58] = (byte)commissioningData.NarrowOn_V1_146062500;
                array[59] = (byte)commissioningData.WideOn_V1_146062500;
                array[60] = (byte)commissioningData.NarrowOff_V1_146062500;
                array[61] = (byte)commissioningData.WideOff_V1_146062500;
                array[62] = (byte)commissioningData.NarrowOn_V1_155312500;
                array[63] = (byte)commissioningData.WideOn_V1_155312500;
                array[64] = (byte)commissioningData.NarrowOff_V1_155312500;
                array[65] = (byte)commissioningData.WideOff_V1_155312500;
                array[66] = (byte)commissioningData.NarrowOn_V1_164562500;
                array[67] = (byte)commissioningData.WideOn_V1_164562500;
                array[68] = (byte)commissioningData.NarrowOff_V1_164562500;
                array[69] = (byte)commissioningData.WideOff_V1_164562500;
                array[70] = (byte)commissioningData.NarrowOn_V1_173812500;
                array[71] = (byte)commissioningData.WideOn_V1_173812500;
                array[72] = (byte)commissioningData.NarrowOff_V1_173812500;
                array[73] = (byte)commissioningData.WideOff_V1_173812500;
                // The twenty U1 values occupy 94-113 in the same four-per-point order.
                array[94] = (byte)commissioningData.NarrowOn_U1_400812500;
                array[95] = (byte)commissioningData.WideOn_U1_400812500;
                array[96] = (byte)commissioningData.NarrowOff_U1_400812500;
                array[97] = (byte)commissioningData.WideOff_U1_400812500;
                array[98] = (byte)commissioningData.NarrowOn_U1_418062500;
                array[99] = (byte)commissioningData.WideOn_U1_418062500;
                array[100] = (byte)commissioningData.NarrowOff_U1_418062500;
                array[101] = (byte)commissioningData.WideOff_U1_418062500;
                array[102] = (byte)commissioningData.NarrowOn_U1_435312500;
                array[103] = (byte)commissioningData.WideOn_U1_435312500;
                array[104] = (byte)commissioningData.NarrowOff_U1_435312500;
                array[105] = (byte)commissioningData.WideOff_U1_435312500;
                array[106] = (byte)commissioningData.NarrowOn_U1_452562500;
                array[107] = (byte)commissioningData.WideOn_U1_452562500;
                array[108] = (byte)commissioningData.NarrowOff_U1_452562500;
                array[109] = (byte)commissioningData.WideOff_U1_452562500;
                array[110] = (byte)commissioningData.NarrowOn_U1_469812500;
                array[111] = (byte)commissioningData.WideOn_U1_469812500;
                array[112] = (byte)commissioningData.NarrowOff_U1_469812500;
                array[113] = (byte)commissioningData.WideOff_U1_469812500;
                byte[] ee = Encoding.ASCII.GetBytes("IJKL");
                // "IJKL" fills 126-129, and 130-149 stay zero.
                array = DataConvertUtil.CopyModifyToTotal(array, ee, 4, 126);
                //0x47：窄带 MIC 基准数据；调节范围为 0-255
                array[150] = (byte)commissioningData.U1_Narrow_MIC;
                //0x48：窄带发射基准，调节范围为 0-10000
                byte[] _temp_1 = DataConvertUtil.NumToDoubleBytes(commissioningData.U1_Narrow_tx, false);
                // The two bytes from NumToDoubleBytes go into 151-152. Their order depends on that
                // helper's second argument.
                array = DataConvertUtil.CopyModifyToTotal(array, _temp_1, 2, 151);
                //0x4A：窄带 CTC 基准数据；调节范围为 0-255
                array[153] = (byte)commissioningData.U1_Narrow_CTC;
                //0x4B：窄带 CDC 基准数据；调节范围为 0-255
                array[154] = (byte)commissioningData.U1_Narrow_CDC;
                //0x4C：宽带 MIC 基准数据；调节范围为 0-255
                array[155] = (byte)commissioningData.U1_Wide_MIC;
                //0x4D：宽带发射基准，调节范围为 0-10000
                byte[] _temp_2 = DataConvertUtil.NumToDoubleBytes(commissioningData.U1_Wide_tx, false);
                // The wide transmit value takes 156-157 in the same way.
                array = DataConvertUtil.CopyModifyToTotal(array, _temp_2, 2, 156);
                //0x4F：宽带 CTC 基准数据；调节范围为 0-255
                array[158] = (byte)commissioningData.U1_Wide_CTC;
                //0x50：宽带 CDC 基准数据；调节范围为 0-255
                array[159] = (byte)commissioningData.U1_Wide_CDC;
                byte[] ff = Encoding.ASCII.GetBytes("MNOP");
                // "MNOP" fills 160-163.
                array = DataConvertUtil.CopyModifyToTotal(array, ff, 4, 160);
                //0x51：AD 检电基准；调节范围为 0-65535
                byte[] vtemp = BitConverter.GetBytes(commissioningData.Voltage);
                // Voltage is stored low byte first, so 0x1234 puts 0x34 at 164 and 0x12 at 165.
                array[164] = (byte)commissioningData.Voltage;
                array[165] = (byte)(commissioningData.Voltage >> 8);
                byte[] gg = Encoding.ASCII.GetBytes("QRST");
                // "QRST" fills 166-169.
                array = DataConvertUtil.CopyModifyToTotal(array, gg, 4, 166);
                //0x52：VOX 启动阈值；调节范围为 0-65535
                array[170] = (byte)commissioningData.VOX_Threshold;
                // VOX_Threshold is also low byte first, at 170-171.
                array[171] = (byte)(commissioningData.VOX_Threshold >> 8);
                // On success, every offset listed above is filled and the rest stay zero.
                return array;
            }
            catch
            {
                // After an exception, the buffer returns with whatever was written before the
                // failure and zeros elsewhere, so a caller cannot tell it from a complete one.
                return array;
            }

        }
        #endregion
    }
}
