/*
 * Loads radio data from JSON files into in-memory models, and builds default programming for a
 * region. GetHA1UVFile reads a fixed set of named calibration values through Microsoft
 * configuration and copies each one into a single HA1UV_TunerModel. ReadJsonFile_HA1UVCps parses a
 * programming file with Newtonsoft, converts each section into a typed list or object, and files
 * the results in a Hashtable under fixed string keys. InitFactoryData fills a Hashtable with
 * hard-coded defaults, using the same keys plus two extra channel keys. The three methods are
 * static and share no state. Both readers report any failure by returning null instead of a partly
 * built result.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace CpsHelper.Spec.HA1UV
{
    /// <summary>
    /// Static helpers that turn the HA1UV calibration file and the HA1UV programming file into
    /// models, and that build factory-default programming for a sales region.
    /// </summary>
    public class HA1UVReader
    {
        /// <summary>       
        /// 从配置文件中获取数据      
        /// </summary> 
        public static HA1UV_TunerModel GetHA1UVFile(string path)
        {
            // Every key is required in effect. Any exception while building or reading the
            // configuration is swallowed and the method returns null, never a partly filled model.
            try
            {
                // The model exists before the file is opened, but it only leaves the method
                // through the final return. AddJsonFile is called without the optional flag, so a
                // missing file makes Build throw and the new instance is dropped in the catch.
                // Reload-on-change is also off by default, so each value is taken from the file
                // exactly once.
                HA1UV_TunerModel model = new HA1UV_TunerModel();
                //获取配置文件
                var configuration = new ConfigurationBuilder()
                  .AddJsonFile(path).Build();
                //根据key读取value
                model.Power_Emission = CommUtil.ReadFromJson(configuration, "Power_Emission");
                // The V1 power keys run from Power1 to Power15. The V2 and U1 blocks below repeat
                // the same fifteen suffixes. Together with Power_Emission, that makes 46 power
                // reads before Frequency_BandWidth.
                model.Power_V1_Power1 = CommUtil.ReadFromJson(configuration, "Power_V1_Power1");
                model.Power_V1_Power2 = CommUtil.ReadFromJson(configuration, "Power_V1_Power2");
                model.Power_V1_Power3 = CommUtil.ReadFromJson(configuration, "Power_V1_Power3");
                model.Power_V1_Power4 = CommUtil.ReadFromJson(configuration, "Power_V1_Power4");
                model.Power_V1_Power5 = CommUtil.ReadFromJson(configuration, "Power_V1_Power5");
                model.Power_V1_Power6 = CommUtil.ReadFromJson(configuration, "Power_V1_Power6");
                model.Power_V1_Power7 = CommUtil.ReadFromJson(configuration, "Power_V1_Power7");
                model.Power_V1_Power8 = CommUtil.ReadFromJson(configuration, "Power_V1_Power8");
                model.Power_V1_Power9 = CommUtil.ReadFromJson(configuration, "Power_V1_Power9");
                model.Power_V1_Power10 = CommUtil.ReadFromJson(configuration, "Power_V1_Power10");
                model.Power_V1_Power11 = CommUtil.ReadFromJson(configuration, "Power_V1_Power11");
                model.Power_V1_Power12 = CommUtil.ReadFromJson(configuration, "Power_V1_Power12");
                model.Power_V1_Power13 = CommUtil.ReadFromJson(configuration, "Power_V1_Power13");
                model.Power_V1_Power14 = CommUtil.ReadFromJson(configuration, "Power_V1_Power14");
                model.Power_V1_Power15 = CommUtil.ReadFromJson(configuration, "Power_V1_Power15");
                // The V2 block mirrors V1 one for one. A new power step has to be added to all
                // three blocks and to HA1UV_TunerModel. A property that is never assigned here
                // keeps whatever value the model gives it on construction.
                model.Power_V2_Power1 = CommUtil.ReadFromJson(configuration, "Power_V2_Power1");
                model.Power_V2_Power2 = CommUtil.ReadFromJson(configuration, "Power_V2_Power2");
                model.Power_V2_Power3 = CommUtil.ReadFromJson(configuration, "Power_V2_Power3");
                model.Power_V2_Power4 = CommUtil.ReadFromJson(configuration, "Power_V2_Power4");
                model.Power_V2_Power5 = CommUtil.ReadFromJson(configuration, "Power_V2_Power5");
                model.Power_V2_Power6 = CommUtil.ReadFromJson(configuration, "Power_V2_Power6");
                model.Power_V2_Power7 = CommUtil.ReadFromJson(configuration, "Power_V2_Power7");
                model.Power_V2_Power8 = CommUtil.ReadFromJson(configuration, "Power_V2_Power8");
                model.Power_V2_Power9 = CommUtil.ReadFromJson(configuration, "Power_V2_Power9");
                model.Power_V2_Power10 = CommUtil.ReadFromJson(configuration, "Power_V2_Power10");
                model.Power_V2_Power11 = CommUtil.ReadFromJson(configuration, "Power_V2_Power11");
                model.Power_V2_Power12 = CommUtil.ReadFromJson(configuration, "Power_V2_Power12");
                model.Power_V2_Power13 = CommUtil.ReadFromJson(configuration, "Power_V2_Power13");
                model.Power_V2_Power14 = CommUtil.ReadFromJson(configuration, "Power_V2_Power14");
                model.Power_V2_Power15 = CommUtil.ReadFromJson(configuration, "Power_V2_Power15");
                // U1 is the third and last power block. Each line spells out the key string
                // separately from the property name, so a typo in a key string still compiles and
                // can only surface when the method runs.
                model.Power_U1_Power1 = CommUtil.ReadFromJson(configuration, "Power_U1_Power1");
                model.Power_U1_Power2 = CommUtil.ReadFromJson(configuration, "Power_U1_Power2");
                model.Power_U1_Power3 = CommUtil.ReadFromJson(configuration, "Power_U1_Power3");
                model.Power_U1_Power4 = CommUtil.ReadFromJson(configuration, "Power_U1_Power4");
                model.Power_U1_Power5 = CommUtil.ReadFromJson(configuration, "Power_U1_Power5");
                model.Power_U1_Power6 = CommUtil.ReadFromJson(configuration, "Power_U1_Power6");
                model.Power_U1_Power7 = CommUtil.ReadFromJson(configuration, "Power_U1_Power7");
                model.Power_U1_Power8 = CommUtil.ReadFromJson(configuration, "Power_U1_Power8");
                model.Power_U1_Power9 = CommUtil.ReadFromJson(configuration, "Power_U1_Power9");
                model.Power_U1_Power10 = CommUtil.ReadFromJson(configuration, "Power_U1_Power10");
                model.Power_U1_Power11 = CommUtil.ReadFromJson(configuration, "Power_U1_Power11");
                model.Power_U1_Power12 = CommUtil.ReadFromJson(configuration, "Power_U1_Power12");
                model.Power_U1_Power13 = CommUtil.ReadFromJson(configuration, "Power_U1_Power13");
                model.Power_U1_Power14 = CommUtil.ReadFromJson(configuration, "Power_U1_Power14");
                model.Power_U1_Power15 = CommUtil.ReadFromJson(configuration, "Power_U1_Power15");
                // Frequency_BandWidth is read once for the whole file, not once per block. The
                // reads do not depend on one another, so their order does not change the result.
                // The first one that throws skips all the rest, and the method returns null.
                model.Frequency_BandWidth = CommUtil.ReadFromJson(configuration, "Frequency_BandWidth");
                // The three band centre frequencies are stored as decimal, while the other values
                // are assigned as read.
                model.V1_Frequency = (decimal)CommUtil.ReadFromJson(configuration, "V1_Frequency");
                // Each block has eight tuning keys after its frequency: MIC, tx, CTC and CDC,
                // first in Narrow form and then in Wide form. The V2 and U1 blocks follow in the
                // same order, which gives 27 reads per set of three blocks when the frequencies
                // are counted.
                model.V1_Narrow_MIC = CommUtil.ReadFromJson(configuration, "V1_Narrow_MIC");
                model.V1_Narrow_tx = CommUtil.ReadFromJson(configuration, "V1_Narrow_tx");
                model.V1_Narrow_CTC = CommUtil.ReadFromJson(configuration, "V1_Narrow_CTC");
                model.V1_Narrow_CDC = CommUtil.ReadFromJson(configuration, "V1_Narrow_CDC");
                model.V1_Wide_MIC = CommUtil.ReadFromJson(configuration, "V1_Wide_MIC");
                model.V1_Wide_tx = CommUtil.ReadFromJson(configuration, "V1_Wide_tx");
                model.V1_Wide_CTC = CommUtil.ReadFromJson(configuration, "V1_Wide_CTC");
                model.V1_Wide_CDC = CommUtil.ReadFromJson(configuration, "V1_Wide_CDC");
                // This uses the same explicit decimal cast as V1_Frequency. If the cast throws for
                // the returned value, the exception reaches the catch and every value already read
                // is lost along with the model.
                model.V2_Frequency = (decimal)CommUtil.ReadFromJson(configuration, "V2_Frequency");
                model.V2_Narrow_MIC = CommUtil.ReadFromJson(configuration, "V2_Narrow_MIC");
                model.V2_Narrow_tx = CommUtil.ReadFromJson(configuration, "V2_Narrow_tx");
                model.V2_Narrow_CTC = CommUtil.ReadFromJson(configuration, "V2_Narrow_CTC");
                model.V2_Narrow_CDC = CommUtil.ReadFromJson(configuration, "V2_Narrow_CDC");
                model.V2_Wide_MIC = CommUtil.ReadFromJson(configuration, "V2_Wide_MIC");
                model.V2_Wide_tx = CommUtil.ReadFromJson(configuration, "V2_Wide_tx");
                model.V2_Wide_CTC = CommUtil.ReadFromJson(configuration, "V2_Wide_CTC");
                model.V2_Wide_CDC = CommUtil.ReadFromJson(configuration, "V2_Wide_CDC");
                // U1_Frequency is the last of the three cast reads. The other 151 reads in this
                // method are assigned without any cast.
                model.U1_Frequency = (decimal)CommUtil.ReadFromJson(configuration, "U1_Frequency");
                model.U1_Narrow_MIC = CommUtil.ReadFromJson(configuration, "U1_Narrow_MIC");
                model.U1_Narrow_tx = CommUtil.ReadFromJson(configuration, "U1_Narrow_tx");
                model.U1_Narrow_CTC = CommUtil.ReadFromJson(configuration, "U1_Narrow_CTC");
                model.U1_Narrow_CDC = CommUtil.ReadFromJson(configuration, "U1_Narrow_CDC");
                model.U1_Wide_MIC = CommUtil.ReadFromJson(configuration, "U1_Wide_MIC");
                model.U1_Wide_tx = CommUtil.ReadFromJson(configuration, "U1_Wide_tx");
                model.U1_Wide_CTC = CommUtil.ReadFromJson(configuration, "U1_Wide_CTC");
                model.U1_Wide_CDC = CommUtil.ReadFromJson(configuration, "U1_Wide_CDC");
                // None of these eight single values, from VOX_Threshold to Level, has a block or a
                // frequency in its key, so each one is read once per file.
                model.VOX_Threshold = CommUtil.ReadFromJson(configuration, "VOX_Threshold");
                // The five Tone keys are read one after another, RxGain1, RxGain2, DACGain,
                // ToneGain and then Reg, and they are the only keys with that prefix.
                model.Tone_RxGain1 = CommUtil.ReadFromJson(configuration, "Tone_RxGain1");
                model.Tone_RxGain2 = CommUtil.ReadFromJson(configuration, "Tone_RxGain2");
                model.Tone_DACGain = CommUtil.ReadFromJson(configuration, "Tone_DACGain");
                model.Tone_ToneGain = CommUtil.ReadFromJson(configuration, "Tone_ToneGain");
                model.Tone_Reg = CommUtil.ReadFromJson(configuration, "Tone_Reg");
                model.Voltage = CommUtil.ReadFromJson(configuration, "Voltage");
                model.Level = CommUtil.ReadFromJson(configuration, "Level");
                // The number in each of these key names is a frequency in hertz: 136000000 is 136
                // MHz. Each frequency has four entries: narrow and wide bandwidth, each with On
                // and Off.
                model.NarrowOn_V1_136000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_V1_136000000");
                // The entries for one frequency are read in the order NarrowOn, WideOn, NarrowOff,
                // WideOff. Adding a calibration frequency takes all four keys and four matching
                // model properties.
                model.WideOn_V1_136000000 = CommUtil.ReadFromJson(configuration, "WideOn_V1_136000000");
                model.NarrowOff_V1_136000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_V1_136000000");
                model.WideOff_V1_136000000 = CommUtil.ReadFromJson(configuration, "WideOff_V1_136000000");
                // The V1 points are 5 MHz apart from 136 to 171 MHz. For example, 141000000 minus
                // 136000000 is 5000000 Hz.
                model.NarrowOn_V1_141000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_V1_141000000");
                model.WideOn_V1_141000000 = CommUtil.ReadFromJson(configuration, "WideOn_V1_141000000");
                model.NarrowOff_V1_141000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_V1_141000000");
                model.WideOff_V1_141000000 = CommUtil.ReadFromJson(configuration, "WideOff_V1_141000000");
                model.NarrowOn_V1_146000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_V1_146000000");
                model.WideOn_V1_146000000 = CommUtil.ReadFromJson(configuration, "WideOn_V1_146000000");
                model.NarrowOff_V1_146000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_V1_146000000");
                model.WideOff_V1_146000000 = CommUtil.ReadFromJson(configuration, "WideOff_V1_146000000");
                model.NarrowOn_V1_151000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_V1_151000000");
                model.WideOn_V1_151000000 = CommUtil.ReadFromJson(configuration, "WideOn_V1_151000000");
                model.NarrowOff_V1_151000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_V1_151000000");
                model.WideOff_V1_151000000 = CommUtil.ReadFromJson(configuration, "WideOff_V1_151000000");
                model.NarrowOn_V1_156000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_V1_156000000");
                model.WideOn_V1_156000000 = CommUtil.ReadFromJson(configuration, "WideOn_V1_156000000");
                model.NarrowOff_V1_156000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_V1_156000000");
                model.WideOff_V1_156000000 = CommUtil.ReadFromJson(configuration, "WideOff_V1_156000000");
                model.NarrowOn_V1_161000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_V1_161000000");
                model.WideOn_V1_161000000 = CommUtil.ReadFromJson(configuration, "WideOn_V1_161000000");
                model.NarrowOff_V1_161000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_V1_161000000");
                model.WideOff_V1_161000000 = CommUtil.ReadFromJson(configuration, "WideOff_V1_161000000");
                model.NarrowOn_V1_166000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_V1_166000000");
                model.WideOn_V1_166000000 = CommUtil.ReadFromJson(configuration, "WideOn_V1_166000000");
                model.NarrowOff_V1_166000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_V1_166000000");
                model.WideOff_V1_166000000 = CommUtil.ReadFromJson(configuration, "WideOff_V1_166000000");
                model.NarrowOn_V1_171000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_V1_171000000");
                model.WideOn_V1_171000000 = CommUtil.ReadFromJson(configuration, "WideOn_V1_171000000");
                model.NarrowOff_V1_171000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_V1_171000000");
                model.WideOff_V1_171000000 = CommUtil.ReadFromJson(configuration, "WideOff_V1_171000000");
                // The last V1 step is smaller: 174000000 minus 171000000 gives 3 MHz instead of
                // the 5 MHz used below it.
                model.NarrowOn_V1_174000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_V1_174000000");
                model.WideOn_V1_174000000 = CommUtil.ReadFromJson(configuration, "WideOn_V1_174000000");
                model.NarrowOff_V1_174000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_V1_174000000");
                model.WideOff_V1_174000000 = CommUtil.ReadFromJson(configuration, "WideOff_V1_174000000");
                // The V2 band has a single calibration point, at 223.5 MHz, while V1 has nine and
                // U1 has eight.
                model.NarrowOn_V2_223500000 = CommUtil.ReadFromJson(configuration, "NarrowOn_V2_223500000");
                model.WideOn_V2_223500000 = CommUtil.ReadFromJson(configuration, "WideOn_V2_223500000");
                model.NarrowOff_V2_223500000 = CommUtil.ReadFromJson(configuration, "NarrowOff_V2_223500000");
                model.WideOff_V2_223500000 = CommUtil.ReadFromJson(configuration, "WideOff_V2_223500000");
                // The U1 points rise from 400 MHz in even 10 MHz steps. For example, 410000000
                // minus 400000000 is 10000000 Hz.
                model.NarrowOn_U1_400000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_U1_400000000");
                model.WideOn_U1_400000000 = CommUtil.ReadFromJson(configuration, "WideOn_U1_400000000");
                model.NarrowOff_U1_400000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_U1_400000000");
                model.WideOff_U1_400000000 = CommUtil.ReadFromJson(configuration, "WideOff_U1_400000000");
                model.NarrowOn_U1_410000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_U1_410000000");
                model.WideOn_U1_410000000 = CommUtil.ReadFromJson(configuration, "WideOn_U1_410000000");
                model.NarrowOff_U1_410000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_U1_410000000");
                model.WideOff_U1_410000000 = CommUtil.ReadFromJson(configuration, "WideOff_U1_410000000");
                model.NarrowOn_U1_420000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_U1_420000000");
                model.WideOn_U1_420000000 = CommUtil.ReadFromJson(configuration, "WideOn_U1_420000000");
                model.NarrowOff_U1_420000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_U1_420000000");
                model.WideOff_U1_420000000 = CommUtil.ReadFromJson(configuration, "WideOff_U1_420000000");
                model.NarrowOn_U1_430000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_U1_430000000");
                model.WideOn_U1_430000000 = CommUtil.ReadFromJson(configuration, "WideOn_U1_430000000");
                model.NarrowOff_U1_430000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_U1_430000000");
                model.WideOff_U1_430000000 = CommUtil.ReadFromJson(configuration, "WideOff_U1_430000000");
                model.NarrowOn_U1_440000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_U1_440000000");
                model.WideOn_U1_440000000 = CommUtil.ReadFromJson(configuration, "WideOn_U1_440000000");
                model.NarrowOff_U1_440000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_U1_440000000");
                model.WideOff_U1_440000000 = CommUtil.ReadFromJson(configuration, "WideOff_U1_440000000");
                model.NarrowOn_U1_450000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_U1_450000000");
                model.WideOn_U1_450000000 = CommUtil.ReadFromJson(configuration, "WideOn_U1_450000000");
                model.NarrowOff_U1_450000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_U1_450000000");
                model.WideOff_U1_450000000 = CommUtil.ReadFromJson(configuration, "WideOff_U1_450000000");
                model.NarrowOn_U1_460000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_U1_460000000");
                model.WideOn_U1_460000000 = CommUtil.ReadFromJson(configuration, "WideOn_U1_460000000");
                model.NarrowOff_U1_460000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_U1_460000000");
                model.WideOff_U1_460000000 = CommUtil.ReadFromJson(configuration, "WideOff_U1_460000000");
                // The 470 MHz point is the highest one read. The file supplies 72 frequency-point
                // values in all: four for each of the 18 points across V1, V2 and U1.
                model.NarrowOn_U1_470000000 = CommUtil.ReadFromJson(configuration, "NarrowOn_U1_470000000");
                model.WideOn_U1_470000000 = CommUtil.ReadFromJson(configuration, "WideOn_U1_470000000");
                model.NarrowOff_U1_470000000 = CommUtil.ReadFromJson(configuration, "NarrowOff_U1_470000000");
                // This is the 154th and final key read into the model.
                model.WideOff_U1_470000000 = CommUtil.ReadFromJson(configuration, "WideOff_U1_470000000");

                // Reaching this line means all calibration keys were read without error.
                return model;
            }
            catch (Exception)
            {
                // Callers must check for null; the cause of the failure is discarded.
                return null;
            }
        }

        /// <summary>
        /// 从软件CPS表中读取数据
        /// </summary>
        public static Hashtable ReadJsonFile_HA1UVCps(string path)
        {
            // Every section key is added even when its section is absent, so a successful read
            // always yields the full key set, apart from whatever GetItem adds.
            Hashtable hApro = new Hashtable();
            // The table created above is not returned on failure, so a caller never sees the keys
            // that were added before an error. GetItem's return value replaces hApro, so the later
            // Add calls go into whichever table GetItem hands back. File.OpenText reads the file
            // as UTF-8 text.
            try
            {
                // Any missing file, malformed JSON or non-object root fails the cast or read below
                // and is caught by the outer handler, so callers must treat a null result as
                // "nothing loaded".
                JObject configuration = new JObject();

                //打开文件  
                using (StreamReader file = File.OpenText(path))
                {
                    // JsonTextReader closes the StreamReader it wraps by default, and the outer
                    // using then disposes that StreamReader again, which is harmless. Both are
                    // released as soon as the root token is read, before any section is converted.
                    using (JsonTextReader reader = new JsonTextReader(file))
                    {
                        // The cast requires the root of the file to be a JSON object; a root array
                        // throws InvalidCastException.
                        configuration = (JObject)JToken.ReadFrom(reader);
                    }
                }

                //读取配置文件
                //基础配置
                hApro = CommUtil.GetItem<HA1UV_Para>(hApro, "HA1UV_ParaData", configuration);
                //基础设置项
                hApro = CommUtil.GetItem<HA1UV_Settings>(hApro, "HA1UV_SettingsData", configuration);
                //Zone
                var model_Zone = new List<HA1UV_Zone>();
                // A missing section gives null from the indexer and leaves the empty list, so an
                // older file without this section still loads.
                var json_Zone = configuration["HA1UV_ZoneData"];
                // A missing property gives null from the indexer. A property written as JSON null
                // gives a null token instead, which passes this check. Converting that token to a
                // list returns null without throwing, so null rather than an empty list is then
                // stored under the key.
                if (json_Zone != null)
                {
                    // When the array conversion throws, it does so before the assignment.
                    // model_Zone therefore still holds the empty list from above when the catch
                    // runs.
                    try
                    {
                        // Zone data is accepted in two shapes: a bare JSON array, or an object
                        // wrapping the array in ZoneSheetList. The array form is tried first, and
                        // its conversion failure triggers the wrapped form.
                        model_Zone = json_Zone.ToObject<List<HA1UV_Zone>>();
                    }
                    catch (Exception)
                    {
                        // If this second conversion also throws, the exception reaches the outer
                        // catch and the whole read returns null rather than a partial table.
                        var zonelist = json_Zone.ToObject<HA1UV_ZoneList>();

                        // A wrapper with no ZoneSheetList leaves the empty list in place, so the
                        // table always holds a non-null zone list under this key.
                        if (zonelist != null && zonelist.ZoneSheetList != null)
                        {
                            // Only ZoneSheetList is kept. Any other properties the wrapper object
                            // carries are dropped along with the wrapper.
                            model_Zone = zonelist.ZoneSheetList;
                        }
                    }
                }

                // Each key is added exactly once. Hashtable.Add throws on a duplicate key, which
                // would end in the outer catch returning null.
                hApro.Add("HA1UV_ZoneData", model_Zone);

                //Channel
                var model_Channel = new List<HA1UV_Channel>();
                // Channel rows follow the same three cases as zones: a missing key, a bare array,
                // or an object holding ChannelSheetList.
                var json_Channel = configuration["HA1UV_ChannelData"];
                if (json_Channel != null)
                {
                    try
                    {
                        // A bare array that converts is stored as it is. An empty array gives an
                        // empty list, the same result as an absent section.
                        model_Channel = json_Channel.ToObject<List<HA1UV_Channel>>();
                    }
                    catch (Exception)
                    {
                        // HA1UV_ChannelList is the wrapper type here, and it is used again for
                        // HA1UV_ChannelDataCopy below.
                        var list = json_Channel.ToObject<HA1UV_ChannelList>();
                        if (list != null && list.ChannelSheetList != null)
                        {
                            model_Channel = list.ChannelSheetList;
                        }
                    }
                }

                // The main channel list and the copy section are converted by separate ToObject
                // calls. They are therefore always distinct list objects, even when the file holds
                // identical data for both.
                hApro.Add("HA1UV_ChannelData", model_Channel);

                //Scan
                var model_Scan = new List<HA1UV_Scan>();
                // Scan rows accept the same two shapes. In the wrapped form the list sits in
                // ScanSheetList inside HA1UV_ScanList.
                var json_Scan = configuration["HA1UV_ScanData"];
                if (json_Scan != null)
                {
                    try
                    {
                        // Any exception here sends control to the wrapper attempt below, whether
                        // the section is an object where an array was expected or a row fails to
                        // convert.
                        model_Scan = json_Scan.ToObject<List<HA1UV_Scan>>();
                    }
                    catch (Exception)
                    {
                        var scanlist = json_Scan.ToObject<HA1UV_ScanList>();
                        if (scanlist != null && scanlist.ScanSheetList != null)
                        {
                            model_Scan = scanlist.ScanSheetList;
                        }
                    }
                }

                // The order of the Add calls has no effect on lookups, because a Hashtable is
                // keyed and keeps no insertion order.
                hApro.Add("HA1UV_ScanData", model_Scan);

                //VFOScan
                var model_VFOScan = new List<HA1UV_VFOScan>();
                var json_VFOScan = configuration["HA1UV_VFOScanData"];
                if (json_VFOScan != null)
                {
                    try
                    {
                        // VFO scan data has no wrapped form. Any conversion failure falls back to
                        // an empty list instead of failing the read.
                        model_VFOScan = json_VFOScan.ToObject<List<HA1UV_VFOScan>>();
                    }
                    catch (Exception)
                    {
                        // Assigning a fresh list makes the empty result explicit. Unlike the
                        // wrapped sections, nothing this section throws can reach the outer catch,
                        // because this catch handles every exception and its only statement
                        // creates a list.
                        model_VFOScan = new List<HA1UV_VFOScan>();
                    }
                }

                hApro.Add("HA1UV_VFOScanData", model_VFOScan);

                //Emer
                var model_Emer = new List<HA1UV_Emer>();
                // Emergency rows try a bare array first, then HA1UV_EmerList with its
                // EmerSheetList.
                var json_Emer = configuration["HA1UV_EmerData"];
                if (json_Emer != null)
                {
                    try
                    {
                        model_Emer = json_Emer.ToObject<List<HA1UV_Emer>>();
                    }
                    catch (Exception)
                    {
                        var emerlist = json_Emer.ToObject<HA1UV_EmerList>();
                        if (emerlist != null && emerlist.EmerSheetList != null)
                        {
                            model_Emer = emerlist.EmerSheetList;
                        }
                    }
                }

                hApro.Add("HA1UV_EmerData", model_Emer);

                //FM
                var model_FM = new List<HA1UV_FM>();
                // FM rows follow the same two shapes, and the wrapper property is FMSheetList.
                var json_FM = configuration["HA1UV_FMData"];
                if (json_FM != null)
                {
                    try
                    {
                        model_FM = json_FM.ToObject<List<HA1UV_FM>>();
                    }
                    catch (Exception)
                    {
                        var FMlist = json_FM.ToObject<HA1UV_FMList>();
                        if (FMlist != null && FMlist.FMSheetList != null)
                        {
                            model_FM = FMlist.FMSheetList;
                        }
                    }
                }

                hApro.Add("HA1UV_FMData", model_FM);

                //DTMF
                var model_DTMFFA = new HA1UV_DTMFList();
                // DTMF is read as a single settings object rather than as rows. The factory path
                // below builds the same HA1UV_DTMFList type with its own DTMFSheetList inside, so
                // both sources store that type under this key.
                var json_DTMF = configuration["HA1UV_DTMFData"];
                if (json_DTMF != null)
                {
                    // Unlike the other sections, DTMF is stored as one HA1UV_DTMFList object
                    // rather than a list of rows. Here a conversion failure is not caught locally
                    // and makes the whole read return null.
                    model_DTMFFA = json_DTMF.ToObject<HA1UV_DTMFList>();
                }

                // When the section is absent, a freshly constructed HA1UV_DTMFList with its
                // default values is stored, never null. A JSON null token, however, can yield null
                // here.
                hApro.Add("HA1UV_DTMFData", model_DTMFFA);

                //NOAA
                var model_NOAA = new List<HA1UV_NOAA>();
                // NOAA rows try a bare array first, then HA1UV_NOAAList with its NOAASheetList.
                // The rows read from the file are stored as they are, with no merge against the
                // twelve factory entries.
                var json_NOAA = configuration["HA1UV_NOAAData"];
                if (json_NOAA != null)
                {
                    try
                    {
                        model_NOAA = json_NOAA.ToObject<List<HA1UV_NOAA>>();
                    }
                    catch (Exception)
                    {
                        // A wrapper that converts but carries an empty NOAASheetList stores that
                        // empty list, which is the same result as an absent section.
                        var NOAAlist = json_NOAA.ToObject<HA1UV_NOAAList>();
                        if (NOAAlist != null && NOAAlist.NOAASheetList != null)
                        {
                            model_NOAA = NOAAlist.NOAASheetList;
                        }
                    }
                }

                hApro.Add("HA1UV_NOAAData", model_NOAA);

                //复制的表格 copy to ...
                var model_Channel_Spilt = new List<HA1UV_Channel>();
                // The copied channel table uses the same two accepted shapes as the main channel
                // table: a bare array or an object wrapping the array in ChannelSheetList.
                var json_Channel_Spilt = configuration["HA1UV_ChannelDataCopy"];
                // The copy section is handled last. If an earlier section throws out to the outer
                // catch, this section is never read.
                if (json_Channel_Spilt != null)
                {
                    try
                    {
                        model_Channel_Spilt = json_Channel_Spilt.ToObject<List<HA1UV_Channel>>();
                    }
                    catch (Exception)
                    {
                        var list = json_Channel_Spilt.ToObject<HA1UV_ChannelList>();
                        if (list != null && list.ChannelSheetList != null)
                        {
                            model_Channel_Spilt = list.ChannelSheetList;
                        }
                    }
                }

                // An absent or unusable copy section still adds an empty list under this key, so
                // readers can count on the key being present.
                hApro.Add("HA1UV_ChannelDataCopy", model_Channel_Spilt);

                // Nine keys are added directly in this method, from HA1UV_ZoneData through
                // HA1UV_ChannelDataCopy. Any further keys come from the two GetItem calls.
                return hApro;
            }
            catch (Exception)
            {
                // Any failure gives null, not a partly filled table, so callers cannot mistake
                // half-loaded data for a complete read.
                return null;
            }
        }


        /// <summary>
        /// 出厂设置
        /// </summary>
        public static Hashtable InitFactoryData(int region = 1)
        {
            // Builds a complete default programming table for one sales region, under the same
            // keys ReadJsonFile_HA1UVCps produces. It also adds HA1UV_USChannelData and
            // HA1UV_EUChannelData, which the file reader never adds.
            Hashtable hApro = new Hashtable();

            //基础配置
            HA1UV_Para para = new HA1UV_Para()
            {
                SaleArea = region,
                MachineCode = "HA1UV-0000000000000000000-PCB-10",
                SerialNumber = "1234567890123456",
                FirmwareVersion = "V1.0",
                DataVer = "0003",
                SofawareVer = "V1.01.13.001",
                CurrentDataVer = 2,
            };


            //基础设置项
            HA1UV_Settings settings = new HA1UV_Settings()
            {
                ChannelDisplay = 0,
                BandA_PowerOn = 0,
                BandB_PowerOn = 0,
                BandA_ChannelType = 0,
                BandB_ChannelType = 0,
                BandSelection = 2,
                BandA_SpecifyZone = 4095,
                BandB_SpecifyZone = 4095,
                BandA_SpecifyChannel = 3,
                BandB_SpecifyChannel = 3,
                BacklightBrightness = 15,
                BacklightTime = 0,
                KeyLockMode = 0,
                IsChannelKnobLock = true,
                IsSideKeyLock = true,
                IsPanelLock = true,
                ShortPress_TK = 29,
                LongPress_TK = 30,
                ShortPress_SK1 = 15,
                LongPress_SK1 = 1,
                ShortPress_SK2 = 3,
                LongPress_SK2 = 2,
                IsTouchTone = true,
                IsTransmissionEndTone = false,
                IsRogerBeep = false,
                IsVoicePrompts = false,
                MIC = 1,
                SpreadSpectrumMode = region == 1 || region == 2 ? 0 : 1,     //会通过判断region修改此配置
                TailElimination = 0,
                TailEliminationSwitch = true,
                Vox_DelayTime = 1,
                Vox_Threshold = 1,
                BatteryMode = 3,
                BatteryDelayTime = 1,
                MenuExitDelayTime = 0,
                Language = 0,
                Region = region,    //会通过判断region修改此配置
                FreStep = 2500,
            };

            // ZoneChannelList holds ChannelSheetIndex values 3 to 6, the channels named CH1 to
            // CH4. ZoneChannelCount must stay equal to the number of entries, here 4.
            List<HA1UV_Zone> zoneSheetList = new List<HA1UV_Zone>()
            {
                new HA1UV_Zone()
                {
                    // ZoneChannelList={...} inside an object initializer is a collection
                    // initializer. It calls Add on the list the HA1UV_Zone instance already holds
                    // instead of assigning a new one, so the property must be non-null after
                    // construction, and the four indexes are appended after anything it already
                    // contains.
                    ZoneSheetIndex=0,
                    ZoneSheetName="Zone-1",
                    ZoneChannelCount=4,
                    ZoneChannelList={3,4,5,6},
                    ZoneSheeStatus=true,
                },
            };

            // Indexes 0 to 2 are the three VF0 entries and indexes 3 to 6 are CH1 to CH4. Zone,
            // scan and priority references below rely on this numbering.
            List<HA1UV_Channel> channelSheetList = new List<HA1UV_Channel>()
            {
                new HA1UV_Channel()
                {
                    // ChannelSheetIndex and ChNum are kept equal in every default channel. Each
                    // frequency string is the decimal value written with five decimal places, e.g.
                    // 435.23 becomes "435.23000".
                    ChannelSheetIndex=0,
                    ChNum=0,
                    ChannelStatus=true,
                    ChannelSheetName="VF0-A",
                    ReciverFre=435.23M,
                    ReciverFreStr="435.23000",
                    LaunchFre=435.23M,
                    LaunchFreStr="435.23000",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=1,
                    ChNum=1,
                    ChannelStatus=true,
                    ChannelSheetName="VF0-B",
                    ReciverFre=439.0750M,
                    ReciverFreStr="439.07500",
                    LaunchFre=439.0750M,
                    LaunchFreStr="439.07500",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=2,
                    ChNum=2,
                    ChannelStatus=true,
                    ChannelSheetName="VF0-C",
                    ReciverFre=439.0750M,
                    ReciverFreStr="439.07500",
                    LaunchFre=439.0750M,
                    LaunchFreStr="439.07500",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=3,
                    ChNum=3,
                    ChannelStatus=true,
                    ChannelSheetName="CH1",
                    ReciverFre=146.8650M,
                    ReciverFreStr="146.86500",
                    LaunchFre=146.8650M,
                    LaunchFreStr="146.86500",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=4,
                    ChNum=4,
                    ChannelStatus=true,
                    ChannelSheetName="CH2",
                    ReciverFre=147.030M,
                    ReciverFreStr="147.03000",
                    LaunchFre=147.030M,
                    LaunchFreStr="147.03000",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=5,
                    ChNum=5,
                    ChannelStatus=true,
                    ChannelSheetName="CH3",
                    ReciverFre=442.2750M,
                    ReciverFreStr="442.27500",
                    LaunchFre=442.2750M,
                    LaunchFreStr="442.27500",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=6,
                    ChNum=6,
                    ChannelStatus=true,
                    ChannelSheetName="CH4",
                    ReciverFre=445.30M,
                    ReciverFreStr="445.30000",
                    LaunchFre=445.30M,
                    LaunchFreStr="445.30000",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
            };
            // Same layout and indexes as the other channel list; only the CH1 to CH4 frequencies
            // differ. The zone and scan indexes 3 to 6 therefore fit either list.
            List<HA1UV_Channel> channelSheetListEu = new List<HA1UV_Channel>()
            {
                new HA1UV_Channel()
                {
                    // Receive and transmit frequencies are equal in every default channel, so none
                    // of them is set up with a split.
                    ChannelSheetIndex=0,
                    ChNum = 0,
                    ChannelStatus=true,
                    ChannelSheetName="VF0-A",
                    ReciverFre=435.23M,
                    ReciverFreStr="435.23000",
                    LaunchFre=435.23M,
                    LaunchFreStr="435.23000",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=1,
                    ChNum=1,
                    ChannelStatus=true,
                    ChannelSheetName="VF0-B",
                    ReciverFre=439.075M,
                    ReciverFreStr="439.07500",
                    LaunchFre=439.075M,
                    LaunchFreStr="439.07500",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=2,
                    ChNum=2,
                    ChannelStatus=true,
                    ChannelSheetName="VF0-C",
                    ReciverFre=439.075M,
                    ReciverFreStr="439.07500",
                    LaunchFre=439.075M,
                    LaunchFreStr="439.07500",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=3,
                    ChNum=3,
                    ChannelStatus=true,
                    ChannelSheetName="CH1",
                    ReciverFre=144.975M,
                    ReciverFreStr="144.97500",
                    LaunchFre=144.975M,
                    LaunchFreStr="144.97500",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=4,
                    ChNum=4,
                    ChannelStatus=true,
                    ChannelSheetName="CH2",
                    ReciverFre=145.75M,
                    ReciverFreStr="145.75000",
                    LaunchFre=145.75M,
                    LaunchFreStr="145.75000",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=5,
                    ChNum=5,
                    ChannelStatus=true,
                    ChannelSheetName="CH3",
                    ReciverFre=430.375M,
                    ReciverFreStr="430.37500",
                    LaunchFre=430.375M,
                    LaunchFreStr="430.37500",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
                new HA1UV_Channel()
                {
                    ChannelSheetIndex=6,
                    ChNum=6,
                    ChannelStatus=true,
                    ChannelSheetName="CH4",
                    ReciverFre=438.65M,
                    ReciverFreStr="438.65000",
                    LaunchFre=438.65M,
                    LaunchFreStr="438.65000",
                    ReciverValueType=0,
                    LaunchValueType=0,
                    BandWidth=1,
                    ChannelPower=2,
                    SquelchLevel=4,
                    TailElimination=0,
                    LaunchTime=36,
                    LaunchPermissions=0,
                    IsOffline_ReversalEnable=0,
                    IsScrambleEnable=false,
                    IsCompandingEnable=false,
                    IsVoxEnable=false,
                    Auto_Scan=0,
                    Scan_System=127,
                    Emer_System=255,
                    DTMF_System=15,
                },
            };
            // Region 2 gets the EU channel set; every other region value, including the default 1,
            // gets the other set. Both full sets are still stored under their own keys further
            // down, whatever the region.
            List<HA1UV_Channel> channelSheetListToNormal = region == 2 ? channelSheetListEu : channelSheetList;
            // Channels={3,4,5,6} is likewise appended to the collection that HA1UV_Scan creates.
            // The scan reuses the four indexes of Zone-1, and the same scan list is built for
            // every region value.
            List<HA1UV_Scan> scanSheetList = new List<HA1UV_Scan>()
            {
                new HA1UV_Scan()
                {
                    // TransmitChannel and PriorityChannel1 point at index 3 (CH1) and
                    // PriorityChannel2 at index 4 (CH2). ChannelsNum must equal the count of
                    // Channels, here 4.
                    ScanSheetIndex=0,
                    ScanSheetName="Scan-1",
                    ScanStatus=true,
                    ScanStayConditions=0,
                    ScanMode=0,
                    SpecifyTransmitChannel=0,
                    TransmitChannel=3,
                    PriorityChannel1=3,
                    PriorityChannel2=4,
                    ChannelsNum=4,
                    Channels={3,4,5,6},
                    HangTime=0,
                    IsTalkback=false,
                },
            };
            // DTMFSheetCount must match the number of entries in DTMFSheetList, here 1.
            var dtmfSheetList = new HA1UV_DTMFList()
            {
                PTTIDType = 0,
                IsSideToneEnable = false,
                StunMode = 1,
                IsShowANIEnable = false,
                DTMFSheetCount = 1,
                DTMFSheetList = new List<HA1UV_DTMF>() {
                    new HA1UV_DTMF()
                    {
                        // DTMFSheetIndex 0 matches the entry's position in the list.
                        DTMFSheetName="System1",
                        DTMFSheetStatus=true,
                        DTMFSheetIndex=0,
                        GroupCode=0,
                        DTMFCodeLength=0,
                        IsDecodingEnable=false,
                        IsEncodingEnable=false,
                    },
                }
            };
            // There is one emergency entry for all regions. Like the single DTMF, FM and scan
            // entries, its index starts at zero.
            List<HA1UV_Emer> emerSheetList = new List<HA1UV_Emer>()
            {
                new HA1UV_Emer()
                {
                    // AlarmSheetIndex 0 matches the entry's position in the list.
                    AlarmSheetIndex=0,
                    AlarmStatus=true,
                    EmerSheetName="Emergency-1",
                    AlarmType=1,
                    AlarmMode=0,
                    LocalAlarmTone=true,
                    AlarmDuration=0,
                    AlarmToneMode=1,
                    AlarmCycle=0,
                    AlarmInterval=0,
                    AlarmMICTime=5,
                },
            };
            // Frequency is given as 88, as a whole number rather than in hertz.
            List<HA1UV_FM> fmSheetList = new List<HA1UV_FM>() {
                new HA1UV_FM
                {
                    // FMSheetIndex 0 matches the entry's position in the list.
                    FMSheetIndex=0,
                    Frequency=88,
                    FMSheetStatus=true,
                }
            };
            // The copy list is deep-cloned from the chosen channel list, so editing the "copy to"
            // table never changes the channel objects stored under HA1UV_ChannelData. A shallow
            // copy would share the same HA1UV_Channel instances.
            List<HA1UV_Channel> channelSheetListToSpilt = channelSheetListToNormal.TryDeepClone();
            // Twelve weather channels with NOAASheetIndex 0 to 11 in list order. The names WX1 to
            // WX12 follow the index plus one, e.g. index 7 is WX8 at 161.65.
            List<HA1UV_NOAA> noaaSheetList = new List<HA1UV_NOAA>()
            {
                new HA1UV_NOAA()
                {
                    // The indexes here run 0 to 11 and must stay unique and in step with list
                    // position.
                    NOAASheetIndex = 0,
                    NOAASheetName="WX1",
                    Frequency=162.55M,
                },
                new HA1UV_NOAA()
                {
                    NOAASheetIndex=1,
                    NOAASheetName="WX2",
                    Frequency=162.4M,
                },
                new HA1UV_NOAA()
                {
                    NOAASheetIndex=2,
                    NOAASheetName="WX3",
                    Frequency=162.475M,
                },
                new HA1UV_NOAA()
                {
                    NOAASheetIndex=3,
                    NOAASheetName="WX4",
                    Frequency=162.425M,
                },
                new HA1UV_NOAA()
                {
                    NOAASheetIndex=4,
                    NOAASheetName="WX5",
                    Frequency=162.45M,
                },
                new HA1UV_NOAA()
                {
                    NOAASheetIndex=5,
                    NOAASheetName="WX6",
                    Frequency=162.5M,
                },
                new HA1UV_NOAA()
                {
                    NOAASheetIndex=6,
                    NOAASheetName="WX7",
                    Frequency=162.525M,
                },
                new HA1UV_NOAA()
                {
                    NOAASheetIndex=7,
                    NOAASheetName="WX8",
                    Frequency=161.65M,
                },
                new HA1UV_NOAA()
                {
                    NOAASheetIndex=8,
                    NOAASheetName="WX9",
                    Frequency=161.75M,
                },
                new HA1UV_NOAA()
                {
                    NOAASheetIndex=9,
                    NOAASheetName="WX10",
                    Frequency=161.775M,
                },
                new HA1UV_NOAA()
                {
                    NOAASheetIndex=10,
                    NOAASheetName="WX11",
                    Frequency=162.0M,
                },
                new HA1UV_NOAA()
                {
                    NOAASheetIndex=11,
                    NOAASheetName="WX12",
                    Frequency=163.275M,
                },
            };

            // The key names must match those used by ReadJsonFile_HA1UVCps, so factory data and
            // loaded files can be handled the same way.
            hApro.Add("HA1UV_ParaData", para);
            // Settings take the region in two ways: Region stores the argument unchanged, and
            // SpreadSpectrumMode was derived from it, so region 2 gives 0 and region 3 gives 1.
            // The value is not range checked. A region of 0 or 7 is accepted, gets
            // SpreadSpectrumMode 1 and gets the non-EU channel set, and para.SaleArea receives the
            // same raw value.
            hApro.Add("HA1UV_SettingsData", settings);
            // The zone list is the same for every region. Its channel indexes 3 to 6 resolve
            // against whichever list is stored under HA1UV_ChannelData on the next line.
            hApro.Add("HA1UV_ZoneData", zoneSheetList);
            // Region 2 stores the EU list here and any other region stores the other list. For
            // example, the default region 1 puts CH1 at 146.865, while region 2 puts CH1 at
            // 144.975.
            hApro.Add("HA1UV_ChannelData", channelSheetListToNormal);
            hApro.Add("HA1UV_ChannelDataCopy", channelSheetListToSpilt);
            // Unlike the file reader, which can store an empty list, the factory path always
            // stores exactly one scan entry here.
            hApro.Add("HA1UV_ScanData", scanSheetList);
            hApro.Add("HA1UV_DTMFData", dtmfSheetList);
            hApro.Add("HA1UV_EmerData", emerSheetList);
            hApro.Add("HA1UV_FMData", fmSheetList);
            // All twelve NOAA entries are stored for every region, including region 2. List order
            // is not frequency order: index 0, WX1, holds 162.55, while index 7, WX8, holds
            // 161.65.
            hApro.Add("HA1UV_NOAAData", noaaSheetList);
            // This stores the same list instance that non-EU regions also store under
            // HA1UV_ChannelData, so for those regions a change through either key shows up in
            // both.
            hApro.Add("HA1UV_USChannelData", channelSheetList);
            // For region 2 this is the same instance as HA1UV_ChannelData; only the
            // HA1UV_ChannelDataCopy entry is detached by cloning.
            hApro.Add("HA1UV_EUChannelData", channelSheetListEu);
            // VFO scan gets one default-constructed entry here, while a file without that section
            // loads as an empty list.
            hApro.Add("HA1UV_VFOScanData", new List<HA1UV_VFOScan>() { new HA1UV_VFOScan() });
            // The returned table has 13 keys. These are the nine that the file reader adds
            // directly, plus HA1UV_ParaData, HA1UV_SettingsData, HA1UV_USChannelData and
            // HA1UV_EUChannelData.
            return hApro;
        }
    }
}
