/*
 * Loads RA88 data from JSON files in two layouts. GetRA88File reads a flat file through
 * Microsoft.Extensions.Configuration and copies each named top-level key, parsed as an integer,
 * into an RA88_TunerModel. ReadJsonFile_RA88Cps parses a file with Newtonsoft.Json and
 * deserializes seven named sections into typed objects, which it stores in a Hashtable under those
 * same names. Both public methods return null when any exception is raised, so a caller cannot
 * tell a missing file from bad content. The private helpers read single values or pull one field
 * out of an array of objects.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace CpsHelper.Spec;

/// <summary>
/// The class has no fields; each call opens and reads its file independently.
/// </summary>
public class RA88Reader
{

    /// <summary>
    /// 讀取檔案
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static RA88_TunerModel GetRA88File(string path)
    {
        // A missing file or invalid JSON throws during Build, and the catch below turns that into
        // a null result.
        try
        {
            RA88_TunerModel model = new RA88_TunerModel();
            // Configuration flattens nested objects into "Parent:Child" keys and matches keys
            // case-insensitively, so only top-level scalar values match the plain names read
            // below.
            IConfigurationRoot configuration = new ConfigurationBuilder().AddJsonFile(path).Build();
            //Power
            model.Power_Emission = ReadFromJson(configuration, "Power_Emission");
            // Every property is assigned from ReadFromJson, so an absent or non-integer key leaves
            // the property at 0. A stored 0 therefore cannot be told apart from a missing value.
            model.Power_Frequency = ReadFromJson(configuration, "Power_Frequency");
            model.Power_Power = ReadFromJson(configuration, "Power_Power");
            model.Power_PWM = ReadFromJson(configuration, "Power_PWM");
            model.Power_Power1 = ReadFromJson(configuration, "Power_Power1");
            model.Power_Power2 = ReadFromJson(configuration, "Power_Power2");
            model.Power_Power3 = ReadFromJson(configuration, "Power_Power3");
            model.Power_Power4 = ReadFromJson(configuration, "Power_Power4");
            model.Power_Power5 = ReadFromJson(configuration, "Power_Power5");
            model.Power_Power6 = ReadFromJson(configuration, "Power_Power6");
            model.Power_Power7 = ReadFromJson(configuration, "Power_Power7");
            model.Power_Power8 = ReadFromJson(configuration, "Power_Power8");
            model.Power_Power9 = ReadFromJson(configuration, "Power_Power9");
            model.Power_Power10 = ReadFromJson(configuration, "Power_Power10");
            model.Power_Power11 = ReadFromJson(configuration, "Power_Power11");
            model.Power_Power12 = ReadFromJson(configuration, "Power_Power12");
            model.Power_Power13 = ReadFromJson(configuration, "Power_Power13");
            model.Power_Power14 = ReadFromJson(configuration, "Power_Power14");
            model.Power_Power15 = ReadFromJson(configuration, "Power_Power15");
            //Frequency
            model.Frequency_BandWidth = ReadFromJson(configuration, "Frequency_BandWidth");
            model.Frequency_Narrow_MIC = ReadFromJson(configuration, "Frequency_Narrow_MIC");
            model.Frequency_Narrow_tx = ReadFromJson(configuration, "Frequency_Narrow_tx");
            model.Frequency_Narrow_CTC = ReadFromJson(configuration, "Frequency_Narrow_CTC");
            model.Frequency_Narrow_CDC = ReadFromJson(configuration, "Frequency_Narrow_CDC");
            model.Frequency_Wide_MIC = ReadFromJson(configuration, "Frequency_Wide_MIC");
            model.Frequency_Wide_tx = ReadFromJson(configuration, "Frequency_Wide_tx");
            model.Frequency_Wide_CTC = ReadFromJson(configuration, "Frequency_Wide_CTC");
            model.Frequency_Wide_CDC = ReadFromJson(configuration, "Frequency_Wide_CDC");
            //VOX
            model.VOX_Threshold = ReadFromJson(configuration, "VOX_Threshold");
            //Tono
            model.Tone_RxGain1 = ReadFromJson(configuration, "Tone_RxGain1");
            model.Tone_RxGain2 = ReadFromJson(configuration, "Tone_RxGain2");
            model.Tone_DACGain = ReadFromJson(configuration, "Tone_DACGain");
            model.Tone_ToneGain = ReadFromJson(configuration, "Tone_ToneGain");
            model.Tone_Reg = ReadFromJson(configuration, "Tone_Reg");
            //Voltage
            model.Voltage = ReadFromJson(configuration, "Voltage");
            //RSSI
            model.NarrowOn_V1_161650000 = ReadFromJson(configuration, "NarrowOn_V1_161650000");
            model.WideOn_V1_161650000 = ReadFromJson(configuration, "WideOn_V1_161650000");
            model.NarrowOff_V1_161650000 = ReadFromJson(configuration, "NarrowOff_V1_161650000");
            model.WideOff_V1_161650000 = ReadFromJson(configuration, "WideOff_V1_161650000");
            model.NarrowOn_V1_162450000 = ReadFromJson(configuration, "NarrowOn_V1_162450000");
            model.WideOn_V1_162450000 = ReadFromJson(configuration, "WideOn_V1_162450000");
            model.NarrowOff_V1_162450000 = ReadFromJson(configuration, "NarrowOff_V1_162450000");
            model.WideOff_V1_162450000 = ReadFromJson(configuration, "WideOff_V1_162450000");
            model.NarrowOn_V1_162550000 = ReadFromJson(configuration, "NarrowOn_V1_162550000");
            model.WideOn_V1_162550000 = ReadFromJson(configuration, "WideOn_V1_162550000");
            model.NarrowOff_V1_162550000 = ReadFromJson(configuration, "NarrowOff_V1_162550000");
            model.WideOff_V1_162550000 = ReadFromJson(configuration, "WideOff_V1_162550000");
            model.NarrowOn_U1_462562500 = ReadFromJson(configuration, "NarrowOn_U1_462562500");
            model.WideOn_U1_462562500 = ReadFromJson(configuration, "WideOn_U1_462562500");
            model.NarrowOff_U1_462562500 = ReadFromJson(configuration, "NarrowOff_U1_462562500");
            model.WideOff_U1_462562500 = ReadFromJson(configuration, "WideOff_U1_462562500");
            model.NarrowOn_U1_462650000 = ReadFromJson(configuration, "NarrowOn_U1_462650000");
            model.WideOn_U1_462650000 = ReadFromJson(configuration, "WideOn_U1_462650000");
            model.NarrowOff_U1_462650000 = ReadFromJson(configuration, "NarrowOff_U1_462650000");
            model.WideOff_U1_462650000 = ReadFromJson(configuration, "WideOff_U1_462650000");
            model.NarrowOn_U1_467562500 = ReadFromJson(configuration, "NarrowOn_U1_467562500");
            model.WideOn_U1_467562500 = ReadFromJson(configuration, "WideOn_U1_467562500");
            model.NarrowOff_U1_467562500 = ReadFromJson(configuration, "NarrowOff_U1_467562500");
            model.WideOff_U1_467562500 = ReadFromJson(configuration, "WideOff_U1_467562500");
            model.NarrowOn_U1_467712500 = ReadFromJson(configuration, "NarrowOn_U1_467712500");
            model.WideOn_U1_467712500 = ReadFromJson(configuration, "WideOn_U1_467712500");
            model.NarrowOff_U1_467712500 = ReadFromJson(configuration, "NarrowOff_U1_467712500");
            model.WideOff_U1_467712500 = ReadFromJson(configuration, "WideOff_U1_467712500");
            model.NarrowOn_U1_462700000 = ReadFromJson(configuration, "NarrowOn_U1_462700000");
            model.WideOn_U1_462700000 = ReadFromJson(configuration, "WideOn_U1_462700000");
            model.NarrowOff_U1_462700000 = ReadFromJson(configuration, "NarrowOff_U1_462700000");
            model.WideOff_U1_462700000 = ReadFromJson(configuration, "WideOff_U1_462700000");
            model.NarrowOn_U1_462725000 = ReadFromJson(configuration, "NarrowOn_U1_462725000");
            model.WideOn_U1_462725000 = ReadFromJson(configuration, "WideOn_U1_462725000");
            model.NarrowOff_U1_462725000 = ReadFromJson(configuration, "NarrowOff_U1_462725000");
            model.WideOff_U1_462725000 = ReadFromJson(configuration, "WideOff_U1_462725000");

            return model;
        }
        catch (Exception)
        {
            // The exception is discarded without logging, so callers must check for null.
            return null;
        }

    }


    /// <summary>
    /// 讀取RA88 _Cps檔案
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static Hashtable ReadJsonFile_RA88Cps(string path)
    {
        // Any failure from opening, parsing or converting the file makes this method return null.
        try
        {
            Hashtable hash = new Hashtable();
            JObject jObject = new JObject();
            // Both the StreamReader and the JsonTextReader are disposed once the whole document
            // has been read into memory.
            using (StreamReader sr = File.OpenText(path))
            {
                using (JsonTextReader reader = new JsonTextReader(sr))
                {
                    // If the root of the file is not a JSON object, this cast throws
                    // InvalidCastException, and the method returns null.
                    jObject = (JObject)JToken.ReadFrom(reader);
                }
            }
            // A default instance is created before the lookup, so the hash always gets this key
            // even when the section is missing. A section present with a JSON null value is
            // converted to null and stored as null.
            RA88_Para para = new RA88_Para();
            if (jObject["RA88_ParaData"] is JToken jtoken_RA88_Para)
            {
                para = jtoken_RA88_Para.ToObject<RA88_Para>();
            }
            // Hashtable.Add throws on a duplicate key. The seven keys used here are all distinct.
            hash.Add("RA88_ParaData", para);
            RA88_Settings settings = new RA88_Settings();
            if (jObject["RA88_SettingsData"] is JToken jtoken_RA88_Settings)
            {
                settings = jtoken_RA88_Settings.ToObject<RA88_Settings>();
            }
            hash.Add("RA88_SettingsData", settings);
            // A missing list section gives an empty list instead of null, so callers can iterate
            // it without a null check.
            List<RA88_Channel> channel = new List<RA88_Channel>();
            if (jObject["RA88_ChannelData"] is JToken jtoken_RA88_Channel)
            {
                channel = jtoken_RA88_Channel.ToObject<List<RA88_Channel>>();
            }
            hash.Add("RA88_ChannelData", channel);
            RA88_Scan scan = new RA88_Scan();
            if (jObject["RA88_ScanData"] is JToken jtoken_RA88_Scan)
            {
                scan = jtoken_RA88_Scan.ToObject<RA88_Scan>();
            }
            hash.Add("RA88_ScanData", scan);
            RA88_Emer emer = new RA88_Emer();
            if (jObject["RA88_EmerData"] is JToken jtoken_RA88_Emer)
            {
                emer = jtoken_RA88_Emer.ToObject<RA88_Emer>();
            }
            hash.Add("RA88_EmerData", emer);
            List<RA88_NOAA> NOAA = new List<RA88_NOAA>();
            if (jObject["RA88_NOAAData"] is JToken jtoken_RA88_NOAA)
            {
                NOAA = jtoken_RA88_NOAA.ToObject<List<RA88_NOAA>>();
            }
            hash.Add("RA88_NOAAData", NOAA);
            List<RA88_Micro> Micro = new List<RA88_Micro>();
            if (jObject["RA88_MicroData"] is JToken jtoken_RA88_MicroData)
            {
                Micro = jtoken_RA88_MicroData.ToObject<List<RA88_Micro>>();
            }
            hash.Add("RA88_MicroData", Micro);
            // Values are stored as object, so callers must look them up by these exact key strings
            // and cast each one to its type.
            return hash;
        }
        catch (Exception ex)
        {
            return null;
        }
    }



    /// <summary>
    /// Returns the parsed integer, or 0 when the key is absent, holds a nested object (Value is
    /// null), or does not parse. For example, "42" gives 42, while "12.5" or "abc" gives 0.
    /// int.TryParse uses the current culture.
    /// </summary>
    private static int ReadFromJson(IConfigurationRoot configuration, string name)
    {
        IConfigurationSection section = configuration.GetSection(name);
        if (section != null && section.Value != null)
        {
            if (int.TryParse(section.Value, out int result))
            {
                return result;
            }
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Returns the raw string value with no conversion, or null when the key is absent or refers to
    /// a nested object.
    /// </summary>
    private static object? ReadObjectFromJson(IConfigurationRoot configuration, string name)
    {
        IConfigurationSection section = configuration.GetSection(name);
        if (section != null && section.Value != null)
        {
            return section.Value;
        }
        return null;
    }

    /// <summary>
    /// The value is serialized and then parsed again, so it must serialize to a JSON array; any
    /// other shape makes the JArray cast throw. Each pass of the loop overwrites result, so the
    /// last element wins. For example, [{"Name":"A"},{"Name":"B"}] with key "Name" gives "B", and
    /// an empty array gives an empty string.
    /// </summary>
    private string ReadInfor(string key, object value)
    {
        string result = string.Empty;
        object jObject = JsonConvert.DeserializeObject(JsonConvert.SerializeObject(value));
        JArray jArray_Home = (JArray)jObject;
        for (int i = 0; i < jArray_Home.Count; i++)
        {
            // Each element is re-parsed from its text, so an element that is not a JSON object
            // makes JObject.Parse throw. An element that lacks the key gives null from the
            // indexer, and the ToString call then throws NullReferenceException.
            JObject jsObject_HomeChItem = JObject.Parse(jArray_Home[i].ToString());
            result = jsObject_HomeChItem[key].ToString();
        }
        return result;
    }


}
