/*
 * Loads a radio's channel and settings data and its tuning and calibration data from JSON files
 * into in-memory objects. ReadJsonFile_SYVENEX5Cps parses the whole file into one JObject, then
 * pulls each named section into a Hashtable through CommUtil.GetItem, keyed by section name. If
 * anything throws, it drops what was read and puts an empty object or list under the same ten
 * keys. ReadTunerJsonFileByFilePath reads flat top-level keys through
 * Microsoft.Extensions.Configuration into one SYVENEX5_TunerModel, logging any failure and
 * returning whatever was set before it. The two methods share no state and need no particular call
 * order.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.Comm;
using ZentaRo.Utils;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;

namespace CpsHelper.Spec.SYVENEX5
{
    /// <summary>
    /// Holds only static methods and no fields, so calls from different places do not affect each
    /// other.
    /// </summary>
    public class SYVENEX5ReadUtil
    {
        /// <summary>
        /// Returns a Hashtable whose values callers must cast back to the types used below, looked
        /// up by the exact key strings. The try and catch branches use the same ten keys, so a
        /// caller finds every key on both the success path and the failure path.
        /// </summary>
        public static Hashtable ReadJsonFile_SYVENEX5Cps(string filePath)
        {    //假如数据取错了，则返回默认值
            // Created before the try so the catch block can clear and refill this same instance,
            // and the method never returns null.
            Hashtable resTable = new Hashtable();
            try
            {
                // This empty JObject is replaced at the cast below. If the file's root is a JSON
                // array or a plain value, the cast throws InvalidCastException and control goes to
                // the defaults in the catch.
                JObject jsonobj = new JObject();
                // A missing file makes File.OpenText throw here, and a null path throws
                // ArgumentNullException. Both lead to the default table. The nested using blocks
                // close the file before any section is read, even when parsing fails.
                using (StreamReader file = File.OpenText(filePath))
                {
                    using (JsonTextReader reader = new JsonTextReader(file))
                    {
                        jsonobj = (JObject)JToken.ReadFrom(reader);
                    }
                }

                // GetItem receives the table and returns it, and each result is assigned back, so
                // the same table passes through all ten calls. The type argument gives the shape
                // of the section: single objects for parameter and setting data, lists for the
                // rest. An exception in any call sends control to the catch, which discards the
                // sections already added. The result is all of the file's data or all defaults,
                // never a mix.
                resTable = CommUtil.GetItem<SYVENEX5_Para>(resTable, "SYVENEX5_ParaData", jsonobj);
                resTable = CommUtil.GetItem<SYVENEX5_Setting>(resTable, "SYVENEX5_SettingData", jsonobj);
                // From here on each section is read as a List of records, and the matching default
                // in the catch is an empty list of the same element type.
                resTable = CommUtil.GetItem<List<SYVENEX5_Zone>>(resTable, "SYVENEX5_ZoneData", jsonobj);
                resTable = CommUtil.GetItem<List<SYVENEX5_Channel>>(resTable, "SYVENEX5_ChannelData", jsonobj);
                resTable = CommUtil.GetItem<List<SYVENEX5_Scan>>(resTable, "SYVENEX5_ScanData", jsonobj);
                resTable = CommUtil.GetItem<List<SYVENEX5_VFOScan>>(resTable, "SYVENEX5_VFOScanData", jsonobj);
                // The key says Emer while the element type is SYVENEX5_Alarm. Callers must use
                // this key string, not the type name, to find the section.
                resTable = CommUtil.GetItem<List<SYVENEX5_Alarm>>(resTable, "SYVENEX5_EmerData", jsonobj);
                resTable = CommUtil.GetItem<List<SYVENEX5_NOAA>>(resTable, "SYVENEX5_NOAAData", jsonobj);
                // The US and EU channel sets reuse SYVENEX5_Channel. They are separate sections
                // under their own keys, not filtered views of SYVENEX5_ChannelData.
                resTable = CommUtil.GetItem<List<SYVENEX5_Channel>>(resTable, "SYVENEX5_USChannelData", jsonobj);
                // Last section read. If a new section is added here, a matching default entry must
                // be added in the catch, or the key will exist only when the file is read without
                // error.
                resTable = CommUtil.GetItem<List<SYVENEX5_Channel>>(resTable, "SYVENEX5_EUChannelData", jsonobj);
            }
            catch (Exception)
            {
                // Clear is needed because Hashtable.Add throws ArgumentException on a key that
                // already exists. Without it, any section added before the failure would make the
                // first matching Add below throw out of the method.
                resTable.Clear();
                // Single-object sections fall back to newly constructed instances, so their values
                // are whatever the constructors set.
                resTable.Add("SYVENEX5_ParaData", new SYVENEX5_Para());
                resTable.Add("SYVENEX5_SettingData", new SYVENEX5_Setting());
                // List sections fall back to empty lists rather than null, so callers can iterate
                // and count them without a null check.
                resTable.Add("SYVENEX5_ZoneData", new List<SYVENEX5_Zone>());
                resTable.Add("SYVENEX5_ChannelData", new List<SYVENEX5_Channel>());
                resTable.Add("SYVENEX5_ScanData", new List<SYVENEX5_Scan>());
                resTable.Add("SYVENEX5_EmerData", new List<SYVENEX5_Alarm>());
                // The order differs from the try block, which does not matter: Hashtable has no
                // order, and only the key strings and value types must match.
                resTable.Add("SYVENEX5_VFOScanData", new List<SYVENEX5_VFOScan>());
                resTable.Add("SYVENEX5_NOAAData", new List<SYVENEX5_NOAA>());
                resTable.Add("SYVENEX5_USChannelData", new List<SYVENEX5_Channel>());
                resTable.Add("SYVENEX5_EUChannelData", new List<SYVENEX5_Channel>());
            }

            // On success the table holds what GetItem produced for each key. On failure it holds
            // exactly the ten defaults.
            return resTable;
        }

        /// <summary>
        /// Reads tuning and calibration values into a new SYVENEX5_TunerModel. The model is created
        /// before the try, so the return value is never null even when the file cannot be read.
        /// </summary>
        public static SYVENEX5_TunerModel ReadTunerJsonFileByFilePath(string filePath)
        {
            // Any property not reached before an exception keeps the value the constructor gave
            // it.
            SYVENEX5_TunerModel model = new SYVENEX5_TunerModel();
            try
            {
                // AddJsonFile without the optional flag makes Build throw FileNotFoundException
                // for a missing file, and malformed JSON also throws here. Either way no property
                // is read. Configuration lookups are case-insensitive, and these flat names match
                // only top-level JSON properties, not nested ones.
                IConfigurationRoot config = new ConfigurationBuilder()
                                .AddJsonFile(filePath)
                                .Build();
                // Each property is assigned from the key with the same name. The assignments run
                // in order, so an exception partway through leaves earlier properties filled and
                // later ones at their constructor values.
                model.Power_Emission = CommUtil.ReadFromJson(config, "Power_Emission");
                // The V1, V2 and U1 prefixes each have fifteen numbered Power keys with identical
                // suffixes. Adding a level means adding a model property and a key for each
                // prefix.
                model.Power_V1_Power1 = CommUtil.ReadFromJson(config, "Power_V1_Power1");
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
                model.Power_V2_Power1 = CommUtil.ReadFromJson(config, "Power_V2_Power1");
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
                model.Power_U1_Power1 = CommUtil.ReadFromJson(config, "Power_U1_Power1");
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

                // Each of the three prefixes has a Frequency key and the Narrow and Wide variants
                // of MIC, tx, CTC and CDC, nine keys per prefix.
                model.Frequency_BandWidth = CommUtil.ReadFromJson(config, "Frequency_BandWidth");
                model.V1_Frequency = CommUtil.ReadFromJson(config, "V1_Frequency");
                model.V1_Narrow_MIC = CommUtil.ReadFromJson(config, "V1_Narrow_MIC");
                model.V1_Narrow_tx = CommUtil.ReadFromJson(config, "V1_Narrow_tx");
                model.V1_Narrow_CTC = CommUtil.ReadFromJson(config, "V1_Narrow_CTC");
                model.V1_Narrow_CDC = CommUtil.ReadFromJson(config, "V1_Narrow_CDC");
                model.V1_Wide_MIC = CommUtil.ReadFromJson(config, "V1_Wide_MIC");
                model.V1_Wide_tx = CommUtil.ReadFromJson(config, "V1_Wide_tx");
                model.V1_Wide_CTC = CommUtil.ReadFromJson(config, "V1_Wide_CTC");
                model.V1_Wide_CDC = CommUtil.ReadFromJson(config, "V1_Wide_CDC");
                model.V2_Frequency = CommUtil.ReadFromJson(config, "V2_Frequency");
                model.V2_Narrow_MIC = CommUtil.ReadFromJson(config, "V2_Narrow_MIC");
                model.V2_Narrow_tx = CommUtil.ReadFromJson(config, "V2_Narrow_tx");
                model.V2_Narrow_CTC = CommUtil.ReadFromJson(config, "V2_Narrow_CTC");
                model.V2_Narrow_CDC = CommUtil.ReadFromJson(config, "V2_Narrow_CDC");
                model.V2_Wide_MIC = CommUtil.ReadFromJson(config, "V2_Wide_MIC");
                model.V2_Wide_tx = CommUtil.ReadFromJson(config, "V2_Wide_tx");
                model.V2_Wide_CTC = CommUtil.ReadFromJson(config, "V2_Wide_CTC");
                model.V2_Wide_CDC = CommUtil.ReadFromJson(config, "V2_Wide_CDC");
                model.U1_Frequency = CommUtil.ReadFromJson(config, "U1_Frequency");
                model.U1_Narrow_MIC = CommUtil.ReadFromJson(config, "U1_Narrow_MIC");
                model.U1_Narrow_tx = CommUtil.ReadFromJson(config, "U1_Narrow_tx");
                model.U1_Narrow_CTC = CommUtil.ReadFromJson(config, "U1_Narrow_CTC");
                model.U1_Narrow_CDC = CommUtil.ReadFromJson(config, "U1_Narrow_CDC");
                model.U1_Wide_MIC = CommUtil.ReadFromJson(config, "U1_Wide_MIC");
                model.U1_Wide_tx = CommUtil.ReadFromJson(config, "U1_Wide_tx");
                model.U1_Wide_CTC = CommUtil.ReadFromJson(config, "U1_Wide_CTC");
                model.U1_Wide_CDC = CommUtil.ReadFromJson(config, "U1_Wide_CDC");
                // The VOX threshold and five Tone values are single keys, not repeated per prefix.
                model.VOX_Threshold = CommUtil.ReadFromJson(config, "VOX_Threshold");
                model.Tone_RxGain1 = CommUtil.ReadFromJson(config, "Tone_RxGain1");
                model.Tone_RxGain2 = CommUtil.ReadFromJson(config, "Tone_RxGain2");
                model.Tone_DACGain = CommUtil.ReadFromJson(config, "Tone_DACGain");
                model.Tone_ToneGain = CommUtil.ReadFromJson(config, "Tone_ToneGain");
                model.Tone_Reg = CommUtil.ReadFromJson(config, "Tone_Reg");

                // The two single-value keys follow, before the per-point groups.
                model.Voltage = CommUtil.ReadFromJson(config, "Voltage");
                model.Level = CommUtil.ReadFromJson(config, "Level");
                // Each V1 point has four keys, NarrowOn, WideOn, NarrowOff and WideOff. The
                // numeric suffixes run from 136000000 to 171000000 in steps of 5000000, then
                // 174000000, which makes nine points and thirty-six keys. The suffix must match
                // the JSON key exactly: "NarrowOn_V1_141000000" fills NarrowOn_V1_141000000.
                model.NarrowOn_V1_136000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_136000000");
                model.WideOn_V1_136000000 = CommUtil.ReadFromJson(config, "WideOn_V1_136000000");
                model.NarrowOff_V1_136000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_136000000");
                model.WideOff_V1_136000000 = CommUtil.ReadFromJson(config, "WideOff_V1_136000000");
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
                model.NarrowOn_V1_174000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_174000000");
                model.WideOn_V1_174000000 = CommUtil.ReadFromJson(config, "WideOn_V1_174000000");
                model.NarrowOff_V1_174000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_174000000");
                model.WideOff_V1_174000000 = CommUtil.ReadFromJson(config, "WideOff_V1_174000000");

                // V2 has only the single suffix 223500000, so only four keys.
                model.NarrowOn_V2_223500000 = CommUtil.ReadFromJson(config, "NarrowOn_V2_223500000");
                model.WideOn_V2_223500000 = CommUtil.ReadFromJson(config, "WideOn_V2_223500000");
                model.NarrowOff_V2_223500000 = CommUtil.ReadFromJson(config, "NarrowOff_V2_223500000");
                model.WideOff_V2_223500000 = CommUtil.ReadFromJson(config, "WideOff_V2_223500000");

                // U1 has eight points, with suffixes from 400000000 to 470000000 in steps of
                // 10000000, each with the same four On and Off keys.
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
                model.NarrowOn_U1_470000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_470000000");
                model.WideOn_U1_470000000 = CommUtil.ReadFromJson(config, "WideOn_U1_470000000");
                model.NarrowOff_U1_470000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_470000000");
                model.WideOff_U1_470000000 = CommUtil.ReadFromJson(config, "WideOff_U1_470000000");
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller always gets a model
                // back. A failed read looks the same as a file whose values match the constructor
                // defaults, and only the log shows the difference.
                LogsUtil.Error("SYVENEX5ReadUtil->ReadTunerJsonFileByFilePath" + ex.ToString());
            }
            // Returns the same instance created at the start, filled as far as the reads got.
            return model;
        }
    }
}
