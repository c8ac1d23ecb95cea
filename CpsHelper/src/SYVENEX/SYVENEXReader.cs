/*
 * Loads SYVENEX radio settings and tuner calibration values from JSON files, and packs calibration
 * values into fixed 186-byte packets for the radio. The CPS reader fills a Hashtable keyed by
 * section name from one parsed JObject. The tuner reader pulls scalar values one key at a time
 * through Microsoft.Extensions.Configuration into a SYVENEX_TunerModel. GetTunerByteArys turns
 * that model into a packet whose sections are split by the ASCII markers ABCD, EFGH, IJKL, MNOP
 * and QRST. GetB5CommissioningData builds a similar packet from an RB58 model, with each marker
 * after ABCD sitting three bytes earlier. No state is shared between calls, and each method starts
 * from a fresh object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.SYVENEX;
using ZentaRo.Utils;
using Microsoft.Extensions.Configuration;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace CpsHelper.Spec.SYVENEX
{
    /// <summary>
    /// Static helpers for the SYVENEX model family. They read saved CPS and tuner JSON files and
    /// build the fixed 186-byte calibration packets sent to the radio. Every packet offset below is
    /// positional, so moving a line or changing an index shifts what the radio reads at that
    /// address.
    /// </summary>
    public class SYVENEXReader
    {
        #region 读取Cps Json文件
        /// <summary>
        /// 读取cps文件json并将其序列化给页面字段
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Hashtable ReadJsonFile_SYVENEXCps(string path)
        {
            // The table is created before the try block so the catch can still return it. A caller
            // gets an empty or partly filled table instead of an exception when the file is
            // missing, unreadable or not a JSON object.
            Hashtable hashtable = new Hashtable();

            // Any exception from opening, parsing or any GetItem call ends the reading at that
            // point. Sections after the failing one are never added, and nothing is logged or
            // rethrown, so a short table is the only sign of failure.
            try
            {
                //读取Json文件
                JObject jobj = new JObject();
                // File.OpenText throws FileNotFoundException or DirectoryNotFoundException for a
                // bad path, and the catch below swallows it. Both using blocks close the stream
                // before the sections are read, because the whole document is already in memory as
                // a JObject.
                using (StreamReader file = System.IO.File.OpenText(path))
                using (JsonTextReader reader = new JsonTextReader(file))
                {
                    // JToken.ReadFrom returns whatever the root token is. The cast to JObject
                    // throws InvalidCastException if the file's root is an array or a scalar, and
                    // that also lands in the catch with an empty table.
                    jobj = (JObject)JToken.ReadFrom(reader);
                }
                // Each GetItem call receives the table and hands back the table to use next, so
                // the result is threaded through the eight calls in order. The string passed is
                // the key looked up in the JSON object and used in the table. Renaming a key here
                // changes both what is read and what callers must look up.
                hashtable = CommUtil.GetItem<SYVENEX_Para>(hashtable, "SYVENEX_ParaData", jobj);
                hashtable = CommUtil.GetItem<SYVENEX_Settings>(hashtable, "SYVENEX_SettingsData", jobj);
                // The general, US and EU channel sections are three separate keys that share the
                // List<SYVENEX_Channel> shape. Each is stored under its own name, so a caller
                // picks a region's list by key rather than by type.
                hashtable = CommUtil.GetItem<List<SYVENEX_Channel>>(hashtable, "SYVENEX_ChannelData", jobj);
                hashtable = CommUtil.GetItem<List<SYVENEX_Channel>>(hashtable, "SYVENEX_USChannelData", jobj);
                hashtable = CommUtil.GetItem<List<SYVENEX_Channel>>(hashtable, "SYVENEX_EUChannelData", jobj);
                // Scan, emergency and NOAA lists come after the three channel lists. If any
                // earlier call throws, these later sections are missing from the returned table
                // even when they are present in the file.
                hashtable = CommUtil.GetItem<List<SYVENEX_Scan>>(hashtable, "SYVENEX_ScanData", jobj);
                hashtable = CommUtil.GetItem<List<SYVENEX_Emer>>(hashtable, "SYVENEX_EmerData", jobj);
                hashtable = CommUtil.GetItem<List<SYVENEX_NOAA>>(hashtable, "SYVENEX_NOAAData", jobj);
                // On success the table holds whatever the eight GetItem calls stored for the keys
                // read above.
                return hashtable;
            }
            catch (Exception ex)
            {
                // The exception is discarded. The caller cannot tell a missing file from a partly
                // read one except by checking which keys are present.
                return hashtable;
            }
        }
        #endregion
        #region 读取tuner Json文件
        /// <summary>
        /// 读取tuner文件json并将其序列化给页面字段
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static ZentaRo.Model.Spec.SYVENEX.SYVENEX_TunerModel ReadTunerJsonFileByFilePath(string path)
        {
            // Unlike the CPS reader, this method has no try block. A missing file makes Build
            // throw FileNotFoundException, because AddJsonFile(path) registers the file as
            // required. A relative path resolves against the application's base directory rather
            // than the current directory. Configuration keys are matched case-insensitively and
            // only at the top level, since nested JSON objects become colon-separated keys. So
            // every key read below must be a top-level property of the tuner file.
            ZentaRo.Model.Spec.SYVENEX.SYVENEX_TunerModel model = new ZentaRo.Model.Spec.SYVENEX.SYVENEX_TunerModel();
            //声明配置文件对象
            var config = new Microsoft.Extensions.Configuration.ConfigurationBuilder().AddJsonFile(path).Build();
            //读取Power emision
            model.Power_Emission = CommUtil.ReadFromJson(config, "Power_Emission");

            //读取PowerV1
            model.Power_V1_Power1 = CommUtil.ReadFromJson(config, "Power_V1_Power1");
            // The fifteen V1 power steps are read by exact key name. GetTunerByteArys later writes
            // them to packet bytes 4 to 18 in the order Power1 to Power15, so the JSON names fix
            // which packet byte each value reaches.
            model.Power_V1_Power2 = CommUtil.ReadFromJson(config, "Power_V1_Power2");
            model.Power_V1_Power3 = CommUtil.ReadFromJson(config, "Power_V1_Power3");
            model.Power_V1_Power4 = CommUtil.ReadFromJson(config, "Power_V1_Power4");
            model.Power_V1_Power5 = CommUtil.ReadFromJson(config, "Power_V1_Power5");
            model.Power_V1_Power6 = CommUtil.ReadFromJson(config, "Power_V1_Power6");
            model.Power_V1_Power7 = CommUtil.ReadFromJson(config, "Power_V1_Power7");
            model.Power_V1_Power8 = CommUtil.ReadFromJson(config, "Power_V1_Power8");
            model.Power_V1_Power9 = CommUtil.ReadFromJson(config, "Power_V1_Power9");
            model.Power_V1_Power10 = CommUtil.ReadFromJson(config, "Power_V1_Power10");
            model.Power_V1_Power11 = CommUtil.ReadFromJson(config, "Power_V1_Power11");
            model.Power_V1_Power12 = CommUtil.ReadFromJson(config, "Power_V1_Power12");
            model.Power_V1_Power13 = CommUtil.ReadFromJson(config, "Power_V1_Power13");
            model.Power_V1_Power14 = CommUtil.ReadFromJson(config, "Power_V1_Power14");
            model.Power_V1_Power15 = CommUtil.ReadFromJson(config, "Power_V1_Power15");

            //读取PowerV2
            model.Power_V2_Power1 = CommUtil.ReadFromJson(config, "Power_V2_Power1");
            // The fifteen V2 power steps follow the same pattern. In the packet they take bytes 19
            // to 33, directly after the V1 steps.
            model.Power_V2_Power2 = CommUtil.ReadFromJson(config, "Power_V2_Power2");
            model.Power_V2_Power3 = CommUtil.ReadFromJson(config, "Power_V2_Power3");
            model.Power_V2_Power4 = CommUtil.ReadFromJson(config, "Power_V2_Power4");
            model.Power_V2_Power5 = CommUtil.ReadFromJson(config, "Power_V2_Power5");
            model.Power_V2_Power6 = CommUtil.ReadFromJson(config, "Power_V2_Power6");
            model.Power_V2_Power7 = CommUtil.ReadFromJson(config, "Power_V2_Power7");
            model.Power_V2_Power8 = CommUtil.ReadFromJson(config, "Power_V2_Power8");
            model.Power_V2_Power9 = CommUtil.ReadFromJson(config, "Power_V2_Power9");
            model.Power_V2_Power10 = CommUtil.ReadFromJson(config, "Power_V2_Power10");
            model.Power_V2_Power11 = CommUtil.ReadFromJson(config, "Power_V2_Power11");
            model.Power_V2_Power12 = CommUtil.ReadFromJson(config, "Power_V2_Power12");
            model.Power_V2_Power13 = CommUtil.ReadFromJson(config, "Power_V2_Power13");
            model.Power_V2_Power14 = CommUtil.ReadFromJson(config, "Power_V2_Power14");
            model.Power_V2_Power15 = CommUtil.ReadFromJson(config, "Power_V2_Power15");

            //读取PowerU1
            model.Power_U1_Power1 = CommUtil.ReadFromJson(config, "Power_U1_Power1");
            // U1 has eighteen power steps, three more than V1 and V2. They fill bytes 34 to 51 of
            // the tuner packet.
            model.Power_U1_Power2 = CommUtil.ReadFromJson(config, "Power_U1_Power2");
            model.Power_U1_Power3 = CommUtil.ReadFromJson(config, "Power_U1_Power3");
            model.Power_U1_Power4 = CommUtil.ReadFromJson(config, "Power_U1_Power4");
            model.Power_U1_Power5 = CommUtil.ReadFromJson(config, "Power_U1_Power5");
            model.Power_U1_Power6 = CommUtil.ReadFromJson(config, "Power_U1_Power6");
            model.Power_U1_Power7 = CommUtil.ReadFromJson(config, "Power_U1_Power7");
            model.Power_U1_Power8 = CommUtil.ReadFromJson(config, "Power_U1_Power8");
            model.Power_U1_Power9 = CommUtil.ReadFromJson(config, "Power_U1_Power9");
            model.Power_U1_Power10 = CommUtil.ReadFromJson(config, "Power_U1_Power10");
            model.Power_U1_Power11 = CommUtil.ReadFromJson(config, "Power_U1_Power11");
            model.Power_U1_Power12 = CommUtil.ReadFromJson(config, "Power_U1_Power12");
            model.Power_U1_Power13 = CommUtil.ReadFromJson(config, "Power_U1_Power13");
            model.Power_U1_Power14 = CommUtil.ReadFromJson(config, "Power_U1_Power14");
            model.Power_U1_Power15 = CommUtil.ReadFromJson(config, "Power_U1_Power15");
            // Power16 to Power18 exist only for U1. They take packet bytes 49, 50 and 51, just
            // before the EFGH marker at 52.
            model.Power_U1_Power16 = CommUtil.ReadFromJson(config, "Power_U1_Power16");
            model.Power_U1_Power17 = CommUtil.ReadFromJson(config, "Power_U1_Power17");
            model.Power_U1_Power18 = CommUtil.ReadFromJson(config, "Power_U1_Power18");

            //读取Frequency BandWidth
            model.Frequency_BandWidth = CommUtil.ReadFromJson(config, "Frequency_BandWidth");

            //读取频段Frequency_V1 Frequency_V2 Frequency_U1 
            model.V1_Frequency = (decimal)CommUtil.ReadFromJson(config, "V1_Frequency");

            // For each band, narrow and wide each carry a MIC, tx, CTC and CDC value. In the
            // packet, MIC, CTC and CDC take one byte each and tx takes two, giving five bytes per
            // bandwidth and ten per band.
            model.V1_Narrow_MIC = CommUtil.ReadFromJson(config, "V1_Narrow_MIC");
            model.V1_Narrow_tx = CommUtil.ReadFromJson(config, "V1_Narrow_tx");
            model.V1_Narrow_CTC = CommUtil.ReadFromJson(config, "V1_Narrow_CTC");
            model.V1_Narrow_CDC = CommUtil.ReadFromJson(config, "V1_Narrow_CDC");

            // The wide-bandwidth group uses the same four names with Wide in place of Narrow. Its
            // five packet bytes follow the narrow group's five directly.
            model.V1_Wide_MIC = CommUtil.ReadFromJson(config, "V1_Wide_MIC");
            model.V1_Wide_tx = CommUtil.ReadFromJson(config, "V1_Wide_tx");
            model.V1_Wide_CTC = CommUtil.ReadFromJson(config, "V1_Wide_CTC");
            model.V1_Wide_CDC = CommUtil.ReadFromJson(config, "V1_Wide_CDC");

            // Each band's frequency gets an explicit decimal cast, while the other values are
            // assigned as returned. The three frequencies are the only values here handled this
            // way.
            model.V2_Frequency = (decimal)CommUtil.ReadFromJson(config, "V2_Frequency");
            // The V2 narrow group is packed at bytes 143 to 147, right after V1's ten bytes at 133
            // to 142.
            model.V2_Narrow_MIC = CommUtil.ReadFromJson(config, "V2_Narrow_MIC");
            model.V2_Narrow_tx = CommUtil.ReadFromJson(config, "V2_Narrow_tx");
            model.V2_Narrow_CTC = CommUtil.ReadFromJson(config, "V2_Narrow_CTC");
            model.V2_Narrow_CDC = CommUtil.ReadFromJson(config, "V2_Narrow_CDC");

            model.V2_Wide_MIC = CommUtil.ReadFromJson(config, "V2_Wide_MIC");
            model.V2_Wide_tx = CommUtil.ReadFromJson(config, "V2_Wide_tx");
            model.V2_Wide_CTC = CommUtil.ReadFromJson(config, "V2_Wide_CTC");
            model.V2_Wide_CDC = CommUtil.ReadFromJson(config, "V2_Wide_CDC");

            // The U1 narrow and wide groups close the IJKL section at bytes 153 to 162, which puts
            // the MNOP marker at 163.
            model.U1_Frequency = (decimal)CommUtil.ReadFromJson(config, "U1_Frequency");
            model.U1_Narrow_MIC = CommUtil.ReadFromJson(config, "U1_Narrow_MIC");
            model.U1_Narrow_tx = CommUtil.ReadFromJson(config, "U1_Narrow_tx");
            model.U1_Narrow_CTC = CommUtil.ReadFromJson(config, "U1_Narrow_CTC");
            model.U1_Narrow_CDC = CommUtil.ReadFromJson(config, "U1_Narrow_CDC");

            model.U1_Wide_MIC = CommUtil.ReadFromJson(config, "U1_Wide_MIC");
            model.U1_Wide_tx = CommUtil.ReadFromJson(config, "U1_Wide_tx");
            model.U1_Wide_CTC = CommUtil.ReadFromJson(config, "U1_Wide_CTC");
            model.U1_Wide_CDC = CommUtil.ReadFromJson(config, "U1_Wide_CDC");

            //读取Tone

            model.VOX_Threshold = CommUtil.ReadFromJson(config, "VOX_Threshold");
            // These Tone values are read into the model alongside VOX_Threshold. VOX_Threshold is
            // the one that the packet builder splits into two bytes after the QRST marker.
            model.Tone_RxGain1 = CommUtil.ReadFromJson(config, "Tone_RxGain1");
            model.Tone_RxGain2 = CommUtil.ReadFromJson(config, "Tone_RxGain2");
            model.Tone_DACGain = CommUtil.ReadFromJson(config, "Tone_DACGain");
            model.Tone_ToneGain = CommUtil.ReadFromJson(config, "Tone_ToneGain");
            model.Tone_Reg = CommUtil.ReadFromJson(config, "Tone_Reg");

            // Voltage is later turned into a binary string and split into two packet bytes, low
            // half first. Its value must therefore fit the sixteen binary digits the packer
            // slices.
            model.Voltage = CommUtil.ReadFromJson(config, "Voltage");

            // Level goes into the single byte right after the EFGH marker, which is byte 56 in the
            // tuner packet.
            model.Level = CommUtil.ReadFromJson(config, "Level");
            // Each calibration point has four values, narrow and wide with On and Off. The packer
            // writes them as NarrowOn, WideOn, NarrowOff, WideOff, so a point whose first byte is
            // at offset n fills n to n+3.
            model.NarrowOn_V1_136000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_136000000");
            model.WideOn_V1_136000000 = CommUtil.ReadFromJson(config, "WideOn_V1_136000000");
            model.NarrowOff_V1_136000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_136000000");
            model.WideOff_V1_136000000 = CommUtil.ReadFromJson(config, "WideOff_V1_136000000");

            // The nine V1 points are packed in ascending order from byte 57, four bytes apart. For
            // example, the 141000000 point is index 1, so it starts at 57 + 4 × 1 = 61.
            model.NarrowOn_V1_141000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_141000000");
            model.WideOn_V1_141000000 = CommUtil.ReadFromJson(config, "WideOn_V1_141000000");
            model.NarrowOff_V1_141000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_141000000");
            model.WideOff_V1_141000000 = CommUtil.ReadFromJson(config, "WideOff_V1_141000000");

            model.NarrowOn_V1_146000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_146000000");
            model.WideOn_V1_146000000 = CommUtil.ReadFromJson(config, "WideOn_V1_146000000");
            model.NarrowOff_V1_146000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_146000000");
            model.WideOff_V1_146000000 = CommUtil.ReadFromJson(config, "WideOff_V1_146000000");

            model.NarrowOn_V1_151000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_151000000");
            model.WideOn_V1_151000000 = CommUtil.ReadFromJson(config, "WideOn_V1_151000000");
            model.NarrowOff_V1_151000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_151000000");
            model.WideOff_V1_151000000 = CommUtil.ReadFromJson(config, "WideOff_V1_151000000");

            model.NarrowOn_V1_156000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_156000000");
            model.WideOn_V1_156000000 = CommUtil.ReadFromJson(config, "WideOn_V1_156000000");
            model.NarrowOff_V1_156000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_156000000");
            model.WideOff_V1_156000000 = CommUtil.ReadFromJson(config, "WideOff_V1_156000000");

            model.NarrowOn_V1_161000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_161000000");
            model.WideOn_V1_161000000 = CommUtil.ReadFromJson(config, "WideOn_V1_161000000");
            model.NarrowOff_V1_161000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_161000000");
            model.WideOff_V1_161000000 = CommUtil.ReadFromJson(config, "WideOff_V1_161000000");

            model.NarrowOn_V1_166000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_166000000");
            model.WideOn_V1_166000000 = CommUtil.ReadFromJson(config, "WideOn_V1_166000000");
            model.NarrowOff_V1_166000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_166000000");
            model.WideOff_V1_166000000 = CommUtil.ReadFromJson(config, "WideOff_V1_166000000");

            model.NarrowOn_V1_171000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_171000000");
            model.WideOn_V1_171000000 = CommUtil.ReadFromJson(config, "WideOn_V1_171000000");
            model.NarrowOff_V1_171000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_171000000");
            model.WideOff_V1_171000000 = CommUtil.ReadFromJson(config, "WideOff_V1_171000000");

            // The last V1 point is index 8, so it starts at 57 + 4 × 8 = 89 and ends at 92. Byte
            // 93 is therefore where the single V2 point begins.
            model.NarrowOn_V1_174000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_174000000");
            model.WideOn_V1_174000000 = CommUtil.ReadFromJson(config, "WideOn_V1_174000000");
            model.NarrowOff_V1_174000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_174000000");
            model.WideOff_V1_174000000 = CommUtil.ReadFromJson(config, "WideOff_V1_174000000");

            // V2 has a single calibration point, and it fills bytes 93 to 96 of the tuner packet.
            model.NarrowOn_V2_223500000 = CommUtil.ReadFromJson(config, "NarrowOn_V2_223500000");
            model.WideOn_V2_223500000 = CommUtil.ReadFromJson(config, "WideOn_V2_223500000");
            model.NarrowOff_V2_223500000 = CommUtil.ReadFromJson(config, "NarrowOff_V2_223500000");
            model.WideOff_V2_223500000 = CommUtil.ReadFromJson(config, "WideOff_V2_223500000");

            // The eight U1 points start at byte 97. The point at index k starts at 97 + 4k, so
            // 400000000 takes bytes 97 to 100.
            model.NarrowOn_U1_400000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_400000000");
            model.WideOn_U1_400000000 = CommUtil.ReadFromJson(config, "WideOn_U1_400000000");
            model.NarrowOff_U1_400000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_400000000");
            model.WideOff_U1_400000000 = CommUtil.ReadFromJson(config, "WideOff_U1_400000000");

            model.NarrowOn_U1_410000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_410000000");
            model.WideOn_U1_410000000 = CommUtil.ReadFromJson(config, "WideOn_U1_410000000");
            model.NarrowOff_U1_410000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_410000000");
            model.WideOff_U1_410000000 = CommUtil.ReadFromJson(config, "WideOff_U1_410000000");

            model.NarrowOn_U1_420000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_420000000");
            model.WideOn_U1_420000000 = CommUtil.ReadFromJson(config, "WideOn_U1_420000000");
            model.NarrowOff_U1_420000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_420000000");
            model.WideOff_U1_420000000 = CommUtil.ReadFromJson(config, "WideOff_U1_420000000");

            model.NarrowOn_U1_430000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_430000000");
            model.WideOn_U1_430000000 = CommUtil.ReadFromJson(config, "WideOn_U1_430000000");
            model.NarrowOff_U1_430000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_430000000");
            model.WideOff_U1_430000000 = CommUtil.ReadFromJson(config, "WideOff_U1_430000000");

            model.NarrowOn_U1_440000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_440000000");
            model.WideOn_U1_440000000 = CommUtil.ReadFromJson(config, "WideOn_U1_440000000");
            model.NarrowOff_U1_440000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_440000000");
            model.WideOff_U1_440000000 = CommUtil.ReadFromJson(config, "WideOff_U1_440000000");

            model.NarrowOn_U1_450000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_450000000");
            model.WideOn_U1_450000000 = CommUtil.ReadFromJson(config, "WideOn_U1_450000000");
            model.NarrowOff_U1_450000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_450000000");
            model.WideOff_U1_450000000 = CommUtil.ReadFromJson(config, "WideOff_U1_450000000");

            model.NarrowOn_U1_460000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_460000000");
            model.WideOn_U1_460000000 = CommUtil.ReadFromJson(config, "WideOn_U1_460000000");
            model.NarrowOff_U1_460000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_460000000");
            model.WideOff_U1_460000000 = CommUtil.ReadFromJson(config, "WideOff_U1_460000000");

            // The last U1 point is index 7 and takes bytes 97 + 28 = 125 to 128. That is why the
            // IJKL marker sits at 129.
            model.NarrowOn_U1_470000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_470000000");
            model.WideOn_U1_470000000 = CommUtil.ReadFromJson(config, "WideOn_U1_470000000");
            model.NarrowOff_U1_470000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_470000000");
            model.WideOff_U1_470000000 = CommUtil.ReadFromJson(config, "WideOff_U1_470000000");

            // The model is returned fully populated. An absent key's value is whatever
            // ReadFromJson returns for it, with no check made here.
            return model;
        }
        #endregion
        #region 通讯交互
        /// <summary>
        /// 获取B5调校用的数据包
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static byte[] GetB5CommissioningData(ZentaRo.Model.Spec.RB58.RB58_TunerModel model)
        {
            // Every failure inside this block returns null instead of a packet. That covers a null
            // model and any value that Convert.ToByte cannot fit into 0 to 255. Callers must check
            // for null before sending.
            try
            {
                // The array starts zeroed, so every byte this method does not set is sent as zero.
                // These include 35, 38, 41, 44 and 47 among the power bytes, 74 to 93, 114 to 125,
                // 130 to 149 and 172 to 185.
                byte[] total = new byte[186];
                //调校固定的0x41 0x42 0x43 0x44
                byte[] flag1 = System.Text.Encoding.ASCII.GetBytes("ABCD");
                // ASCII.GetBytes gives the four bytes 0x41 to 0x44 for "ABCD", and they are copied
                // to bytes 0 to 3. The result is assigned back to total so that later writes build
                // on the returned array.
                total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, flag1, flag1.Length, 0);
                //断电重启后恢复初始化数据:U1 Power1-10

                total[34] = ZentaRo.Utils.DataConvertUtil.SetBits(total[34], 7, 0, Convert.ToByte(model.Power_U1_Power1));
                // Each SetBits call is given bit bounds 7 and 0 and the byte's current value.
                // Convert.ToByte throws OverflowException for anything outside 0 to 255, and the
                // catch then turns that into a null packet.
                total[36] = ZentaRo.Utils.DataConvertUtil.SetBits(total[36], 7, 0, Convert.ToByte(model.Power_U1_Power2));
                total[37] = ZentaRo.Utils.DataConvertUtil.SetBits(total[37], 7, 0, Convert.ToByte(model.Power_U1_Power3));
                total[39] = ZentaRo.Utils.DataConvertUtil.SetBits(total[39], 7, 0, Convert.ToByte(model.Power_U1_Power4));
                total[40] = ZentaRo.Utils.DataConvertUtil.SetBits(total[40], 7, 0, Convert.ToByte(model.Power_U1_Power5));
                total[42] = ZentaRo.Utils.DataConvertUtil.SetBits(total[42], 7, 0, Convert.ToByte(model.Power_U1_Power6));
                total[43] = ZentaRo.Utils.DataConvertUtil.SetBits(total[43], 7, 0, Convert.ToByte(model.Power_U1_Power7));
                total[45] = ZentaRo.Utils.DataConvertUtil.SetBits(total[45], 7, 0, Convert.ToByte(model.Power_U1_Power8));
                total[46] = ZentaRo.Utils.DataConvertUtil.SetBits(total[46], 7, 0, Convert.ToByte(model.Power_U1_Power9));
                // Power10 goes to byte 48. The EFGH marker at 49 directly follows it, three bytes
                // earlier than in the SYVENEX packet.
                total[48] = ZentaRo.Utils.DataConvertUtil.SetBits(total[48], 7, 0, Convert.ToByte(model.Power_U1_Power10));



                //调校数据的0x45 0x46 0x47 0x48
                byte[] flag2 = System.Text.Encoding.ASCII.GetBytes("EFGH");
                // With the marker at 49 to 52, Level lands at 53. From here on each section of
                // this packet sits three bytes before its counterpart in GetTunerByteArys.
                total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, flag2, flag2.Length, 49);
                //断电重启后恢复初始化数据:软件版本号（固定值5）；发射功率档位（近中远）；小信号接收阀值；窄带电压；宽带电压；小信号发射状态电压
                total[53] = ZentaRo.Utils.DataConvertUtil.SetBits(total[53], 7, 0, Convert.ToByte(model.Level));


                // V1 points here use names ending in 136812500 and similar, which are properties
                // of the RB58 model and differ from the SYVENEX tuner points. Five points of four
                // bytes fill bytes 54 to 73.
                total[54] = ZentaRo.Utils.DataConvertUtil.SetBits(total[54], 7, 0, Convert.ToByte(model.NarrowOn_V1_136812500));
                total[55] = ZentaRo.Utils.DataConvertUtil.SetBits(total[55], 7, 0, Convert.ToByte(model.WideOn_V1_136812500));
                total[56] = ZentaRo.Utils.DataConvertUtil.SetBits(total[56], 7, 0, Convert.ToByte(model.NarrowOff_V1_136812500));
                total[57] = ZentaRo.Utils.DataConvertUtil.SetBits(total[57], 7, 0, Convert.ToByte(model.WideOff_V1_136812500));

                total[58] = ZentaRo.Utils.DataConvertUtil.SetBits(total[58], 7, 0, Convert.ToByte(model.NarrowOn_V1_146062500));
                total[59] = ZentaRo.Utils.DataConvertUtil.SetBits(total[59], 7, 0, Convert.ToByte(model.WideOn_V1_146062500));
                total[60] = ZentaRo.Utils.DataConvertUtil.SetBits(total[60], 7, 0, Convert.ToByte(model.NarrowOff_V1_146062500));
                total[61] = ZentaRo.Utils.DataConvertUtil.SetBits(total[61], 7, 0, Convert.ToByte(model.WideOff_V1_146062500));

                total[62] = ZentaRo.Utils.DataConvertUtil.SetBits(total[62], 7, 0, Convert.ToByte(model.NarrowOn_V1_155312500));
                total[63] = ZentaRo.Utils.DataConvertUtil.SetBits(total[63], 7, 0, Convert.ToByte(model.WideOn_V1_155312500));
                total[64] = ZentaRo.Utils.DataConvertUtil.SetBits(total[64], 7, 0, Convert.ToByte(model.NarrowOff_V1_155312500));
                total[65] = ZentaRo.Utils.DataConvertUtil.SetBits(total[65], 7, 0, Convert.ToByte(model.WideOff_V1_155312500));

                total[66] = ZentaRo.Utils.DataConvertUtil.SetBits(total[66], 7, 0, Convert.ToByte(model.NarrowOn_V1_164562500));
                total[67] = ZentaRo.Utils.DataConvertUtil.SetBits(total[67], 7, 0, Convert.ToByte(model.WideOn_V1_164562500));
                total[68] = ZentaRo.Utils.DataConvertUtil.SetBits(total[68], 7, 0, Convert.ToByte(model.NarrowOff_V1_164562500));
                total[69] = ZentaRo.Utils.DataConvertUtil.SetBits(total[69], 7, 0, Convert.ToByte(model.WideOff_V1_164562500));

                total[70] = ZentaRo.Utils.DataConvertUtil.SetBits(total[70], 7, 0, Convert.ToByte(model.NarrowOn_V1_173812500));
                total[71] = ZentaRo.Utils.DataConvertUtil.SetBits(total[71], 7, 0, Convert.ToByte(model.WideOn_V1_173812500));
                total[72] = ZentaRo.Utils.DataConvertUtil.SetBits(total[72], 7, 0, Convert.ToByte(model.NarrowOff_V1_173812500));
                total[73] = ZentaRo.Utils.DataConvertUtil.SetBits(total[73], 7, 0, Convert.ToByte(model.WideOff_V1_173812500));



                // The five U1 points take bytes 94 to 113, four per point in the order NarrowOn,
                // WideOn, NarrowOff, WideOff. For example, the third point, index 2, starts at 94
                // + 4 × 2 = 102.
                total[94] = ZentaRo.Utils.DataConvertUtil.SetBits(total[94], 7, 0, Convert.ToByte(model.NarrowOn_U1_400812500));
                total[95] = ZentaRo.Utils.DataConvertUtil.SetBits(total[95], 7, 0, Convert.ToByte(model.WideOn_U1_400812500));
                total[96] = ZentaRo.Utils.DataConvertUtil.SetBits(total[96], 7, 0, Convert.ToByte(model.NarrowOff_U1_400812500));
                total[97] = ZentaRo.Utils.DataConvertUtil.SetBits(total[97], 7, 0, Convert.ToByte(model.WideOff_U1_400812500));
                total[98] = ZentaRo.Utils.DataConvertUtil.SetBits(total[98], 7, 0, Convert.ToByte(model.NarrowOn_U1_418062500));
                total[99] = ZentaRo.Utils.DataConvertUtil.SetBits(total[99], 7, 0, Convert.ToByte(model.WideOn_U1_418062500));
                total[100] = ZentaRo.Utils.DataConvertUtil.SetBits(total[100], 7, 0, Convert.ToByte(model.NarrowOff_U1_418062500));
                total[101] = ZentaRo.Utils.DataConvertUtil.SetBits(total[101], 7, 0, Convert.ToByte(model.WideOff_U1_418062500));

                total[102] = ZentaRo.Utils.DataConvertUtil.SetBits(total[102], 7, 0, Convert.ToByte(model.NarrowOn_U1_435312500));
                total[103] = ZentaRo.Utils.DataConvertUtil.SetBits(total[103], 7, 0, Convert.ToByte(model.WideOn_U1_435312500));
                total[104] = ZentaRo.Utils.DataConvertUtil.SetBits(total[104], 7, 0, Convert.ToByte(model.NarrowOff_U1_435312500));
                total[105] = ZentaRo.Utils.DataConvertUtil.SetBits(total[105], 7, 0, Convert.ToByte(model.WideOff_U1_435312500));

                total[106] = ZentaRo.Utils.DataConvertUtil.SetBits(total[106], 7, 0, Convert.ToByte(model.NarrowOn_U1_452562500));
                total[107] = ZentaRo.Utils.DataConvertUtil.SetBits(total[107], 7, 0, Convert.ToByte(model.WideOn_U1_452562500));
                total[108] = ZentaRo.Utils.DataConvertUtil.SetBits(total[108], 7, 0, Convert.ToByte(model.NarrowOff_U1_452562500));
                total[109] = ZentaRo.Utils.DataConvertUtil.SetBits(total[109], 7, 0, Convert.ToByte(model.WideOff_U1_452562500));

                // The last U1 point ends at byte 113. Bytes 114 to 125 stay zero up to the IJKL
                // marker at 126.
                total[110] = ZentaRo.Utils.DataConvertUtil.SetBits(total[110], 7, 0, Convert.ToByte(model.NarrowOn_U1_469812500));
                total[111] = ZentaRo.Utils.DataConvertUtil.SetBits(total[111], 7, 0, Convert.ToByte(model.WideOn_U1_469812500));
                total[112] = ZentaRo.Utils.DataConvertUtil.SetBits(total[112], 7, 0, Convert.ToByte(model.NarrowOff_U1_469812500));
                total[113] = ZentaRo.Utils.DataConvertUtil.SetBits(total[113], 7, 0, Convert.ToByte(model.WideOff_U1_469812500));


                //调校数据的0x49 0x4A 0x4B 0x4C
                byte[] flag3 = System.Text.Encoding.ASCII.GetBytes("IJKL");
                // The IJKL marker fills bytes 126 to 129. This packet sets no values until the U1
                // group at 150.
                total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, flag3, flag3.Length, 126);
                //U1频率数据  MIC-Tx-CTC-CDC
                total[150] = ZentaRo.Utils.DataConvertUtil.SetBits(total[150], 7, 0, Convert.ToByte(model.U1_Narrow_MIC));
                // The tx value is turned into a byte array and copied at 151 using that array's
                // length. The next field is written at 153, so the layout relies on the helper
                // returning exactly two bytes; a longer result would be overwritten by the CTC
                // byte.
                byte[] bt1 = DataConvertUtil.NumToDoubleBytes(model.U1_Narrow_tx, false);
                total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, bt1, bt1.Length, 151);
                total[153] = ZentaRo.Utils.DataConvertUtil.SetBits(total[153], 7, 0, Convert.ToByte(model.U1_Narrow_CTC));
                total[154] = ZentaRo.Utils.DataConvertUtil.SetBits(total[154], 7, 0, Convert.ToByte(model.U1_Narrow_CDC));

                // The U1 wide group repeats the narrow layout five bytes later: MIC at 155, tx at
                // 156 to 157, CTC at 158, CDC at 159. That ends just before the MNOP marker at
                // 160.
                total[155] = ZentaRo.Utils.DataConvertUtil.SetBits(total[155], 7, 0, Convert.ToByte(model.U1_Wide_MIC));
                byte[] bt2 = DataConvertUtil.NumToDoubleBytes(model.U1_Wide_tx, false);
                total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, bt2, bt2.Length, 156);
                total[158] = ZentaRo.Utils.DataConvertUtil.SetBits(total[158], 7, 0, Convert.ToByte(model.U1_Wide_CTC));
                total[159] = ZentaRo.Utils.DataConvertUtil.SetBits(total[159], 7, 0, Convert.ToByte(model.U1_Wide_CDC));



                //调校数据的0x4D 0x4E 0x4F 0x50
                byte[] flag4 = System.Text.Encoding.ASCII.GetBytes("MNOP");
                // MNOP takes bytes 160 to 163, and the voltage follows in bytes 164 and 165.
                total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, flag4, flag4.Length, 160);
                //小信号接收电压
                string voltageStr = DataConvertUtil.Int10ToInt2(model.Voltage, 16);
                // Convert.ToInt32(s, 2) parses binary digits. Substring(8) takes every character
                // after the first eight, so with a sixteen-digit string it yields the low eight
                // bits. For example, a string of "0000000100101100" puts 44 in byte 164 and 1 in
                // byte 165. A string shorter than eight characters makes Substring throw, and the
                // catch returns null.
                total[164] = ZentaRo.Utils.DataConvertUtil.SetBits(total[164], 7, 0, Convert.ToByte(Convert.ToInt32(voltageStr.Substring(8), 2)));
                // The high eight digits go to the following byte, so the two bytes are stored low
                // first.
                total[165] = ZentaRo.Utils.DataConvertUtil.SetBits(total[165], 7, 0, Convert.ToByte(Convert.ToInt32(voltageStr.Substring(0, 8), 2)));


                //调校数据的0x51 0x52 0x53 0x54
                byte[] flag5 = System.Text.Encoding.ASCII.GetBytes("QRST");
                // QRST takes bytes 166 to 169, and the VOX value follows in 170 and 171.
                total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, flag5, flag5.Length, 166);
                //声控起控电压
                string VOXStr = DataConvertUtil.Int10ToInt2(model.VOX_Threshold, 16);
                // VOX_Threshold is split the same way as Voltage: the digits after the first eight
                // go to byte 170 and the first eight to byte 171.
                total[170] = ZentaRo.Utils.DataConvertUtil.SetBits(total[170], 7, 0, Convert.ToByte(Convert.ToInt32(VOXStr.Substring(8), 2)));
                total[171] = ZentaRo.Utils.DataConvertUtil.SetBits(total[171], 7, 0, Convert.ToByte(Convert.ToInt32(VOXStr.Substring(0, 8), 2)));
                // The packet is returned with bytes 172 to 185 still zero.
                return total;
            }
            catch
            {
                // The exception is dropped, so the caller sees only a null result with no reason
                // attached.
                return null;
            }
        }

        /// <summary>
        /// 获取Tuner对应的字节数组
        /// </summary>
        /// <returns></returns>
        public static byte[] GetTunerByteArys(ZentaRo.Model.Spec.SYVENEX.SYVENEX_TunerModel model)
        {
            // The SYVENEX packet is 186 bytes and is filled densely up to byte 174. Bytes 175 to
            // 185 are never written and stay zero. There is no try block, so an out-of-range value
            // throws to the caller instead of returning null.
            byte[] total = new byte[186];
            //调校固定的0x41 0x42 0x43 0x44
            byte[] flag1 = System.Text.Encoding.ASCII.GetBytes("ABCD");
            // ABCD opens the packet at bytes 0 to 3. Every later offset in this method is counted
            // from the start of this array.
            total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, flag1, flag1.Length, 0);
            //断电重启后恢复初始化数据:V1 Power1-15
            #region V1 Power1-15
            total[4] = ZentaRo.Utils.DataConvertUtil.SetBits(total[4], 7, 0, Convert.ToByte(model.Power_V1_Power1));
            // The V1 power steps are contiguous: Power n goes to byte 3 + n. Power1 is at 4 and
            // Power15 at 18.
            total[5] = ZentaRo.Utils.DataConvertUtil.SetBits(total[5], 7, 0, Convert.ToByte(model.Power_V1_Power2));
            total[6] = ZentaRo.Utils.DataConvertUtil.SetBits(total[6], 7, 0, Convert.ToByte(model.Power_V1_Power3));
            total[7] = ZentaRo.Utils.DataConvertUtil.SetBits(total[7], 7, 0, Convert.ToByte(model.Power_V1_Power4));
            total[8] = ZentaRo.Utils.DataConvertUtil.SetBits(total[8], 7, 0, Convert.ToByte(model.Power_V1_Power5));
            total[9] = ZentaRo.Utils.DataConvertUtil.SetBits(total[9], 7, 0, Convert.ToByte(model.Power_V1_Power6));
            total[10] = ZentaRo.Utils.DataConvertUtil.SetBits(total[10], 7, 0, Convert.ToByte(model.Power_V1_Power7));
            total[11] = ZentaRo.Utils.DataConvertUtil.SetBits(total[11], 7, 0, Convert.ToByte(model.Power_V1_Power8));
            total[12] = ZentaRo.Utils.DataConvertUtil.SetBits(total[12], 7, 0, Convert.ToByte(model.Power_V1_Power9));
            total[13] = ZentaRo.Utils.DataConvertUtil.SetBits(total[13], 7, 0, Convert.ToByte(model.Power_V1_Power10));
            total[14] = ZentaRo.Utils.DataConvertUtil.SetBits(total[14], 7, 0, Convert.ToByte(model.Power_V1_Power11));
            total[15] = ZentaRo.Utils.DataConvertUtil.SetBits(total[15], 7, 0, Convert.ToByte(model.Power_V1_Power12));
            total[16] = ZentaRo.Utils.DataConvertUtil.SetBits(total[16], 7, 0, Convert.ToByte(model.Power_V1_Power13));
            total[17] = ZentaRo.Utils.DataConvertUtil.SetBits(total[17], 7, 0, Convert.ToByte(model.Power_V1_Power14));
            // Power15 at byte 18 closes the V1 run, and V2's first step takes byte 19.
            total[18] = ZentaRo.Utils.DataConvertUtil.SetBits(total[18], 7, 0, Convert.ToByte(model.Power_V1_Power15));
            #endregion
            //断电重启后恢复初始化数据:V2 Power1-15
            #region V2 Power1-15
            total[19] = ZentaRo.Utils.DataConvertUtil.SetBits(total[19], 7, 0, Convert.ToByte(model.Power_V2_Power1));
            // For V2, Power n goes to byte 18 + n. Power1 is at 19 and Power15 at 33.
            total[20] = ZentaRo.Utils.DataConvertUtil.SetBits(total[20], 7, 0, Convert.ToByte(model.Power_V2_Power2));
            total[21] = ZentaRo.Utils.DataConvertUtil.SetBits(total[21], 7, 0, Convert.ToByte(model.Power_V2_Power3));
            total[22] = ZentaRo.Utils.DataConvertUtil.SetBits(total[22], 7, 0, Convert.ToByte(model.Power_V2_Power4));
            total[23] = ZentaRo.Utils.DataConvertUtil.SetBits(total[23], 7, 0, Convert.ToByte(model.Power_V2_Power5));
            total[24] = ZentaRo.Utils.DataConvertUtil.SetBits(total[24], 7, 0, Convert.ToByte(model.Power_V2_Power6));
            total[25] = ZentaRo.Utils.DataConvertUtil.SetBits(total[25], 7, 0, Convert.ToByte(model.Power_V2_Power7));
            total[26] = ZentaRo.Utils.DataConvertUtil.SetBits(total[26], 7, 0, Convert.ToByte(model.Power_V2_Power8));
            total[27] = ZentaRo.Utils.DataConvertUtil.SetBits(total[27], 7, 0, Convert.ToByte(model.Power_V2_Power9));
            total[28] = ZentaRo.Utils.DataConvertUtil.SetBits(total[28], 7, 0, Convert.ToByte(model.Power_V2_Power10));
            total[29] = ZentaRo.Utils.DataConvertUtil.SetBits(total[29], 7, 0, Convert.ToByte(model.Power_V2_Power11));
            total[30] = ZentaRo.Utils.DataConvertUtil.SetBits(total[30], 7, 0, Convert.ToByte(model.Power_V2_Power12));
            total[31] = ZentaRo.Utils.DataConvertUtil.SetBits(total[31], 7, 0, Convert.ToByte(model.Power_V2_Power13));
            total[32] = ZentaRo.Utils.DataConvertUtil.SetBits(total[32], 7, 0, Convert.ToByte(model.Power_V2_Power14));
            // V2 ends at byte 33, and the U1 run starts immediately after it.
            total[33] = ZentaRo.Utils.DataConvertUtil.SetBits(total[33], 7, 0, Convert.ToByte(model.Power_V2_Power15));
            #endregion
            //断电重启后恢复初始化数据:U1 Power1-18
            #region U1 Power1-18
            total[34] = ZentaRo.Utils.DataConvertUtil.SetBits(total[34], 7, 0, Convert.ToByte(model.Power_U1_Power1));
            // For U1, Power n goes to byte 33 + n. Power1 is at 34 and Power18 at 51, so no gap
            // exists before the EFGH marker.
            total[35] = ZentaRo.Utils.DataConvertUtil.SetBits(total[35], 7, 0, Convert.ToByte(model.Power_U1_Power2));
            total[36] = ZentaRo.Utils.DataConvertUtil.SetBits(total[36], 7, 0, Convert.ToByte(model.Power_U1_Power3));
            total[37] = ZentaRo.Utils.DataConvertUtil.SetBits(total[37], 7, 0, Convert.ToByte(model.Power_U1_Power4));
            total[38] = ZentaRo.Utils.DataConvertUtil.SetBits(total[38], 7, 0, Convert.ToByte(model.Power_U1_Power5));
            total[39] = ZentaRo.Utils.DataConvertUtil.SetBits(total[39], 7, 0, Convert.ToByte(model.Power_U1_Power6));
            total[40] = ZentaRo.Utils.DataConvertUtil.SetBits(total[40], 7, 0, Convert.ToByte(model.Power_U1_Power7));
            total[41] = ZentaRo.Utils.DataConvertUtil.SetBits(total[41], 7, 0, Convert.ToByte(model.Power_U1_Power8));
            total[42] = ZentaRo.Utils.DataConvertUtil.SetBits(total[42], 7, 0, Convert.ToByte(model.Power_U1_Power9));
            total[43] = ZentaRo.Utils.DataConvertUtil.SetBits(total[43], 7, 0, Convert.ToByte(model.Power_U1_Power10));
            total[44] = ZentaRo.Utils.DataConvertUtil.SetBits(total[44], 7, 0, Convert.ToByte(model.Power_U1_Power11));
            total[45] = ZentaRo.Utils.DataConvertUtil.SetBits(total[45], 7, 0, Convert.ToByte(model.Power_U1_Power12));
            total[46] = ZentaRo.Utils.DataConvertUtil.SetBits(total[46], 7, 0, Convert.ToByte(model.Power_U1_Power13));
            total[47] = ZentaRo.Utils.DataConvertUtil.SetBits(total[47], 7, 0, Convert.ToByte(model.Power_U1_Power14));
            total[48] = ZentaRo.Utils.DataConvertUtil.SetBits(total[48], 7, 0, Convert.ToByte(model.Power_U1_Power15));
            total[49] = ZentaRo.Utils.DataConvertUtil.SetBits(total[49], 7, 0, Convert.ToByte(model.Power_U1_Power16));
            total[50] = ZentaRo.Utils.DataConvertUtil.SetBits(total[50], 7, 0, Convert.ToByte(model.Power_U1_Power17));
            // Power18 at byte 51 is the last power value. The marker that follows depends on this
            // run ending exactly here.
            total[51] = ZentaRo.Utils.DataConvertUtil.SetBits(total[51], 7, 0, Convert.ToByte(model.Power_U1_Power18));
            #endregion

            //调校数据的0x45 0x46 0x47 0x48
            byte[] flag2 = System.Text.Encoding.ASCII.GetBytes("EFGH");
            // EFGH fills bytes 52 to 55. Moving it would shift Level and every calibration point,
            // because their offsets are written as fixed numbers rather than computed from the
            // marker.
            total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, flag2, flag2.Length, 52);
            //断电重启后恢复初始化数据:软件版本号（固定值5）；发射功率档位（近中远）；小信号接收阀值；窄带电压；宽带电压；小信号发射状态电压
            total[56] = ZentaRo.Utils.DataConvertUtil.SetBits(total[56], 7, 0, Convert.ToByte(model.Level));

            #region V1
            // The V1 points start one byte after Level, so the point at index k starts at 57 + 4k.
            total[57] = ZentaRo.Utils.DataConvertUtil.SetBits(total[57], 7, 0, Convert.ToByte(model.NarrowOn_V1_136000000));
            total[58] = ZentaRo.Utils.DataConvertUtil.SetBits(total[58], 7, 0, Convert.ToByte(model.WideOn_V1_136000000));
            total[59] = ZentaRo.Utils.DataConvertUtil.SetBits(total[59], 7, 0, Convert.ToByte(model.NarrowOff_V1_136000000));
            total[60] = ZentaRo.Utils.DataConvertUtil.SetBits(total[60], 7, 0, Convert.ToByte(model.WideOff_V1_136000000));

            // The 141000000 point is index 1, so it starts at 57 + 4 = 61.
            total[61] = ZentaRo.Utils.DataConvertUtil.SetBits(total[61], 7, 0, Convert.ToByte(model.NarrowOn_V1_141000000));
            total[62] = ZentaRo.Utils.DataConvertUtil.SetBits(total[62], 7, 0, Convert.ToByte(model.WideOn_V1_141000000));
            total[63] = ZentaRo.Utils.DataConvertUtil.SetBits(total[63], 7, 0, Convert.ToByte(model.NarrowOff_V1_141000000));
            total[64] = ZentaRo.Utils.DataConvertUtil.SetBits(total[64], 7, 0, Convert.ToByte(model.WideOff_V1_141000000));

            total[65] = ZentaRo.Utils.DataConvertUtil.SetBits(total[65], 7, 0, Convert.ToByte(model.NarrowOn_V1_146000000));
            total[66] = ZentaRo.Utils.DataConvertUtil.SetBits(total[66], 7, 0, Convert.ToByte(model.WideOn_V1_146000000));
            total[67] = ZentaRo.Utils.DataConvertUtil.SetBits(total[67], 7, 0, Convert.ToByte(model.NarrowOff_V1_146000000));
            total[68] = ZentaRo.Utils.DataConvertUtil.SetBits(total[68], 7, 0, Convert.ToByte(model.WideOff_V1_146000000));

            total[69] = ZentaRo.Utils.DataConvertUtil.SetBits(total[69], 7, 0, Convert.ToByte(model.NarrowOn_V1_151000000));
            total[70] = ZentaRo.Utils.DataConvertUtil.SetBits(total[70], 7, 0, Convert.ToByte(model.WideOn_V1_151000000));
            total[71] = ZentaRo.Utils.DataConvertUtil.SetBits(total[71], 7, 0, Convert.ToByte(model.NarrowOff_V1_151000000));
            total[72] = ZentaRo.Utils.DataConvertUtil.SetBits(total[72], 7, 0, Convert.ToByte(model.WideOff_V1_151000000));

            total[73] = ZentaRo.Utils.DataConvertUtil.SetBits(total[73], 7, 0, Convert.ToByte(model.NarrowOn_V1_156000000));
            total[74] = ZentaRo.Utils.DataConvertUtil.SetBits(total[74], 7, 0, Convert.ToByte(model.WideOn_V1_156000000));
            total[75] = ZentaRo.Utils.DataConvertUtil.SetBits(total[75], 7, 0, Convert.ToByte(model.NarrowOff_V1_156000000));
            total[76] = ZentaRo.Utils.DataConvertUtil.SetBits(total[76], 7, 0, Convert.ToByte(model.WideOff_V1_156000000));

            total[77] = ZentaRo.Utils.DataConvertUtil.SetBits(total[77], 7, 0, Convert.ToByte(model.NarrowOn_V1_161000000));
            total[78] = ZentaRo.Utils.DataConvertUtil.SetBits(total[78], 7, 0, Convert.ToByte(model.WideOn_V1_161000000));
            total[79] = ZentaRo.Utils.DataConvertUtil.SetBits(total[79], 7, 0, Convert.ToByte(model.NarrowOff_V1_161000000));
            total[80] = ZentaRo.Utils.DataConvertUtil.SetBits(total[80], 7, 0, Convert.ToByte(model.WideOff_V1_161000000));

            total[81] = ZentaRo.Utils.DataConvertUtil.SetBits(total[81], 7, 0, Convert.ToByte(model.NarrowOn_V1_166000000));
            total[82] = ZentaRo.Utils.DataConvertUtil.SetBits(total[82], 7, 0, Convert.ToByte(model.WideOn_V1_166000000));
            total[83] = ZentaRo.Utils.DataConvertUtil.SetBits(total[83], 7, 0, Convert.ToByte(model.NarrowOff_V1_166000000));
            total[84] = ZentaRo.Utils.DataConvertUtil.SetBits(total[84], 7, 0, Convert.ToByte(model.WideOff_V1_166000000));

            total[85] = ZentaRo.Utils.DataConvertUtil.SetBits(total[85], 7, 0, Convert.ToByte(model.NarrowOn_V1_171000000));
            total[86] = ZentaRo.Utils.DataConvertUtil.SetBits(total[86], 7, 0, Convert.ToByte(model.WideOn_V1_171000000));
            total[87] = ZentaRo.Utils.DataConvertUtil.SetBits(total[87], 7, 0, Convert.ToByte(model.NarrowOff_V1_171000000));
            total[88] = ZentaRo.Utils.DataConvertUtil.SetBits(total[88], 7, 0, Convert.ToByte(model.WideOff_V1_171000000));

            // The 174000000 point is index 8, so it starts at 57 + 32 = 89 and ends at 92.
            total[89] = ZentaRo.Utils.DataConvertUtil.SetBits(total[89], 7, 0, Convert.ToByte(model.NarrowOn_V1_174000000));
            total[90] = ZentaRo.Utils.DataConvertUtil.SetBits(total[90], 7, 0, Convert.ToByte(model.WideOn_V1_174000000));
            total[91] = ZentaRo.Utils.DataConvertUtil.SetBits(total[91], 7, 0, Convert.ToByte(model.NarrowOff_V1_174000000));
            total[92] = ZentaRo.Utils.DataConvertUtil.SetBits(total[92], 7, 0, Convert.ToByte(model.WideOff_V1_174000000));
            #endregion

            #region V2
            // The single V2 point fills bytes 93 to 96, between the last V1 point and the first U1
            // point.
            total[93] = ZentaRo.Utils.DataConvertUtil.SetBits(total[93], 7, 0, Convert.ToByte(model.NarrowOn_V2_223500000));
            total[94] = ZentaRo.Utils.DataConvertUtil.SetBits(total[94], 7, 0, Convert.ToByte(model.WideOn_V2_223500000));
            total[95] = ZentaRo.Utils.DataConvertUtil.SetBits(total[95], 7, 0, Convert.ToByte(model.NarrowOff_V2_223500000));
            total[96] = ZentaRo.Utils.DataConvertUtil.SetBits(total[96], 7, 0, Convert.ToByte(model.WideOff_V2_223500000));
            #endregion
            #region U1
            // U1 points start at byte 97, and the point at index k starts at 97 + 4k.
            total[97] = ZentaRo.Utils.DataConvertUtil.SetBits(total[97], 7, 0, Convert.ToByte(model.NarrowOn_U1_400000000));
            total[98] = ZentaRo.Utils.DataConvertUtil.SetBits(total[98], 7, 0, Convert.ToByte(model.WideOn_U1_400000000));
            total[99] = ZentaRo.Utils.DataConvertUtil.SetBits(total[99], 7, 0, Convert.ToByte(model.NarrowOff_U1_400000000));
            total[100] = ZentaRo.Utils.DataConvertUtil.SetBits(total[100], 7, 0, Convert.ToByte(model.WideOff_U1_400000000));

            total[101] = ZentaRo.Utils.DataConvertUtil.SetBits(total[101], 7, 0, Convert.ToByte(model.NarrowOn_U1_410000000));
            total[102] = ZentaRo.Utils.DataConvertUtil.SetBits(total[102], 7, 0, Convert.ToByte(model.WideOn_U1_410000000));
            total[103] = ZentaRo.Utils.DataConvertUtil.SetBits(total[103], 7, 0, Convert.ToByte(model.NarrowOff_U1_410000000));
            total[104] = ZentaRo.Utils.DataConvertUtil.SetBits(total[104], 7, 0, Convert.ToByte(model.WideOff_U1_410000000));

            total[105] = ZentaRo.Utils.DataConvertUtil.SetBits(total[105], 7, 0, Convert.ToByte(model.NarrowOn_U1_420000000));
            total[106] = ZentaRo.Utils.DataConvertUtil.SetBits(total[106], 7, 0, Convert.ToByte(model.WideOn_U1_420000000));
            total[107] = ZentaRo.Utils.DataConvertUtil.SetBits(total[107], 7, 0, Convert.ToByte(model.NarrowOff_U1_420000000));
            total[108] = ZentaRo.Utils.DataConvertUtil.SetBits(total[108], 7, 0, Convert.ToByte(model.WideOff_U1_420000000));

            total[109] = ZentaRo.Utils.DataConvertUtil.SetBits(total[109], 7, 0, Convert.ToByte(model.NarrowOn_U1_430000000));
            total[110] = ZentaRo.Utils.DataConvertUtil.SetBits(total[110], 7, 0, Convert.ToByte(model.WideOn_U1_430000000));
            total[111] = ZentaRo.Utils.DataConvertUtil.SetBits(total[111], 7, 0, Convert.ToByte(model.NarrowOff_U1_430000000));
            total[112] = ZentaRo.Utils.DataConvertUtil.SetBits(total[112], 7, 0, Convert.ToByte(model.WideOff_U1_430000000));

            total[113] = ZentaRo.Utils.DataConvertUtil.SetBits(total[113], 7, 0, Convert.ToByte(model.NarrowOn_U1_440000000));
            total[114] = ZentaRo.Utils.DataConvertUtil.SetBits(total[114], 7, 0, Convert.ToByte(model.WideOn_U1_440000000));
            total[115] = ZentaRo.Utils.DataConvertUtil.SetBits(total[115], 7, 0, Convert.ToByte(model.NarrowOff_U1_440000000));
            total[116] = ZentaRo.Utils.DataConvertUtil.SetBits(total[116], 7, 0, Convert.ToByte(model.WideOff_U1_440000000));

            total[117] = ZentaRo.Utils.DataConvertUtil.SetBits(total[117], 7, 0, Convert.ToByte(model.NarrowOn_U1_450000000));
            total[118] = ZentaRo.Utils.DataConvertUtil.SetBits(total[118], 7, 0, Convert.ToByte(model.WideOn_U1_450000000));
            total[119] = ZentaRo.Utils.DataConvertUtil.SetBits(total[119], 7, 0, Convert.ToByte(model.NarrowOff_U1_450000000));
            total[120] = ZentaRo.Utils.DataConvertUtil.SetBits(total[120], 7, 0, Convert.ToByte(model.WideOff_U1_450000000));

            total[121] = ZentaRo.Utils.DataConvertUtil.SetBits(total[121], 7, 0, Convert.ToByte(model.NarrowOn_U1_460000000));
            total[122] = ZentaRo.Utils.DataConvertUtil.SetBits(total[122], 7, 0, Convert.ToByte(model.WideOn_U1_460000000));
            total[123] = ZentaRo.Utils.DataConvertUtil.SetBits(total[123], 7, 0, Convert.ToByte(model.NarrowOff_U1_460000000));
            total[124] = ZentaRo.Utils.DataConvertUtil.SetBits(total[124], 7, 0, Convert.ToByte(model.WideOff_U1_460000000));

            // The 470000000 point is index 7, so it starts at 97 + 28 = 125 and ends at 128. The
            // next marker therefore begins at 129.
            total[125] = ZentaRo.Utils.DataConvertUtil.SetBits(total[125], 7, 0, Convert.ToByte(model.NarrowOn_U1_470000000));
            total[126] = ZentaRo.Utils.DataConvertUtil.SetBits(total[126], 7, 0, Convert.ToByte(model.WideOn_U1_470000000));
            total[127] = ZentaRo.Utils.DataConvertUtil.SetBits(total[127], 7, 0, Convert.ToByte(model.NarrowOff_U1_470000000));
            total[128] = ZentaRo.Utils.DataConvertUtil.SetBits(total[128], 7, 0, Convert.ToByte(model.WideOff_U1_470000000));
            #endregion


            //调校数据的0x49 0x4A 0x4B 0x4C
            byte[] flag3 = System.Text.Encoding.ASCII.GetBytes("IJKL");
            // IJKL fills bytes 129 to 132. The three bands' MIC, tx, CTC and CDC values then take
            // ten bytes each, from 133 to 162.
            total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, flag3, flag3.Length, 129);
            //V1频率数据  MIC-Tx-CTC-CDC
            total[133] = ZentaRo.Utils.DataConvertUtil.SetBits(total[133], 7, 0, Convert.ToByte(model.V1_Narrow_MIC));
            // The tx value is converted to a byte array and copied at 134 using its own length.
            // Because CTC is written at 136, the layout depends on the helper returning exactly
            // two bytes.
            byte[] bt1 = DataConvertUtil.NumToDoubleBytes(model.V1_Narrow_tx, false);
            total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, bt1, bt1.Length, 134);
            // CTC and CDC take the two single bytes after the two tx bytes, completing the
            // five-byte narrow group at 133 to 137.
            total[136] = ZentaRo.Utils.DataConvertUtil.SetBits(total[136], 7, 0, Convert.ToByte(model.V1_Narrow_CTC));
            total[137] = ZentaRo.Utils.DataConvertUtil.SetBits(total[137], 7, 0, Convert.ToByte(model.V1_Narrow_CDC));

            // The V1 wide group mirrors the narrow one five bytes later: MIC at 138, tx at 139 to
            // 140, CTC at 141, CDC at 142.
            total[138] = ZentaRo.Utils.DataConvertUtil.SetBits(total[138], 7, 0, Convert.ToByte(model.V1_Wide_MIC));
            byte[] bt2 = DataConvertUtil.NumToDoubleBytes(model.V1_Wide_tx, false);
            total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, bt2, bt2.Length, 139);
            total[141] = ZentaRo.Utils.DataConvertUtil.SetBits(total[141], 7, 0, Convert.ToByte(model.V1_Wide_CTC));
            total[142] = ZentaRo.Utils.DataConvertUtil.SetBits(total[142], 7, 0, Convert.ToByte(model.V1_Wide_CDC));

            //V2频率数据  MIC-Tx-CTC-CDC
            total[143] = ZentaRo.Utils.DataConvertUtil.SetBits(total[143], 7, 0, Convert.ToByte(model.V2_Narrow_MIC));
            // V2 narrow tx fills bytes 144 to 145, with MIC at 143 before it and CTC and CDC at
            // 146 and 147 after it.
            byte[] bt3 = DataConvertUtil.NumToDoubleBytes(model.V2_Narrow_tx, false);
            total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, bt3, bt3.Length, 144);
            total[146] = ZentaRo.Utils.DataConvertUtil.SetBits(total[146], 7, 0, Convert.ToByte(model.V2_Narrow_CTC));
            total[147] = ZentaRo.Utils.DataConvertUtil.SetBits(total[147], 7, 0, Convert.ToByte(model.V2_Narrow_CDC));

            // The V2 wide group takes bytes 148 to 152 in the same MIC, tx, CTC, CDC order.
            total[148] = ZentaRo.Utils.DataConvertUtil.SetBits(total[148], 7, 0, Convert.ToByte(model.V2_Wide_MIC));
            byte[] bt4 = DataConvertUtil.NumToDoubleBytes(model.V2_Wide_tx, false);
            total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, bt4, bt4.Length, 149);
            total[151] = ZentaRo.Utils.DataConvertUtil.SetBits(total[151], 7, 0, Convert.ToByte(model.V2_Wide_CTC));
            total[152] = ZentaRo.Utils.DataConvertUtil.SetBits(total[152], 7, 0, Convert.ToByte(model.V2_Wide_CDC));

            //U1频率数据  MIC-Tx-CTC-CDC
            total[153] = ZentaRo.Utils.DataConvertUtil.SetBits(total[153], 7, 0, Convert.ToByte(model.U1_Narrow_MIC));
            // U1 narrow tx fills bytes 154 to 155. The U1 band repeats the same ten-byte pattern
            // starting at 153.
            byte[] bt5 = DataConvertUtil.NumToDoubleBytes(model.U1_Narrow_tx, false);
            total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, bt5, bt5.Length, 154);
            total[156] = ZentaRo.Utils.DataConvertUtil.SetBits(total[156], 7, 0, Convert.ToByte(model.U1_Narrow_CTC));
            total[157] = ZentaRo.Utils.DataConvertUtil.SetBits(total[157], 7, 0, Convert.ToByte(model.U1_Narrow_CDC));

            total[158] = ZentaRo.Utils.DataConvertUtil.SetBits(total[158], 7, 0, Convert.ToByte(model.U1_Wide_MIC));
            byte[] bt6 = DataConvertUtil.NumToDoubleBytes(model.U1_Wide_tx, false);
            // U1 wide tx fills bytes 159 to 160, after MIC at 158, and CDC at 162 ends the band
            // data.
            total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, bt6, bt6.Length, 159);
            total[161] = ZentaRo.Utils.DataConvertUtil.SetBits(total[161], 7, 0, Convert.ToByte(model.U1_Wide_CTC));
            total[162] = ZentaRo.Utils.DataConvertUtil.SetBits(total[162], 7, 0, Convert.ToByte(model.U1_Wide_CDC));

            //调校数据的0x4D 0x4E 0x4F 0x50
            byte[] flag4 = System.Text.Encoding.ASCII.GetBytes("MNOP");
            // MNOP takes bytes 163 to 166, right after the last U1 byte at 162.
            total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, flag4, flag4.Length, 163);
            //小信号接收电压
            string voltageStr = DataConvertUtil.Int10ToInt2(model.Voltage, 16);
            // The digits after the first eight of the Voltage string form the low byte at 167. For
            // a sixteen-digit string such as "0000000100101100", byte 167 becomes 44 and byte 168
            // becomes 1. This method has no catch, so a string shorter than eight characters
            // throws to the caller.
            total[167] = ZentaRo.Utils.DataConvertUtil.SetBits(total[167], 7, 0, Convert.ToByte(Convert.ToInt32(voltageStr.Substring(8), 2)));
            // The first eight digits form the high byte at 168, so the value is stored low byte
            // first, as in the B5 packet.
            total[168] = ZentaRo.Utils.DataConvertUtil.SetBits(total[168], 7, 0, Convert.ToByte(Convert.ToInt32(voltageStr.Substring(0, 8), 2)));


            //调校数据的0x51 0x52 0x53 0x54
            byte[] flag5 = System.Text.Encoding.ASCII.GetBytes("QRST");
            // QRST takes bytes 169 to 172, and VOX_Threshold follows it.
            total = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(total, flag5, flag5.Length, 169);
            //声控起控电压
            string VOXStr = DataConvertUtil.Int10ToInt2(model.VOX_Threshold, 16);
            // VOX_Threshold is split like Voltage: the digits after the first eight go to byte 173
            // and the first eight to byte 174. Byte 174 is the last one this method writes.
            total[173] = ZentaRo.Utils.DataConvertUtil.SetBits(total[173], 7, 0, Convert.ToByte(Convert.ToInt32(VOXStr.Substring(8), 2)));
            total[174] = ZentaRo.Utils.DataConvertUtil.SetBits(total[174], 7, 0, Convert.ToByte(Convert.ToInt32(VOXStr.Substring(0, 8), 2)));
            // The returned array always has 186 bytes; bytes 175 to 185 are left at zero.
            return total;
        }
        #endregion
    }
}
