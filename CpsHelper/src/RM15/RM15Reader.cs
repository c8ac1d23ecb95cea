/*
 * Converts an RM15 radio's data between JSON files and in-memory forms, using three independent
 * static methods that share no state. GetRM15File reads a flat JSON tuning file through Microsoft
 * configuration into an RM15_TunerModel, with one CommUtil.ReadFromJson call per property.
 * ReadJsonFile_RM15Cps parses a CPS data file with Newtonsoft.Json and returns its sections in a
 * Hashtable whose keys are the JSON property names. GetTunerByteArys packs a tuning model into a
 * fixed 186-byte frame in which blocks of values follow four-character ASCII markers. A model
 * loaded by GetRM15File is of the type GetTunerByteArys takes, and both report failure by
 * returning null.
 */
using System.Collections;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.RM15;
using ZentaRo.Utils;

namespace CpsHelper.Spec.RM15;

/// <summary>
/// Holds only static methods, so no instance is needed and no call keeps data for a later one.
/// </summary>
public class RM15Reader
{
    /// <summary>
    /// 读取RM15调测文件
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static RM15_TunerModel GetRM15File(string path)
    {
        // Any exception from finding, parsing or reading the file, or from a conversion below,
        // lands in the catch and the whole load returns null, so a caller gets either a model with
        // every property read or no model at all.
        try
        {
            var data = new RM15_TunerModel();
            //To read values from Json file
            var builder = new ConfigurationBuilder().AddJsonFile(path);
            // Build loads and parses the whole file at once, so malformed JSON fails here before
            // any property is set.
            var Config = builder.Build();
            // Every key is looked up as a top-level name in the JSON file, and configuration key
            // lookup ignores case.
            data.Power_Emission = CommUtil.ReadFromJson(Config, "Power_Emission");
            // The fifteen V1 values are read in order 1 to 15, and GetTunerByteArys writes them to
            // bytes 4–18 in the same order, so the numbering here must stay aligned with those
            // offsets.
            data.Power_V1_Power1 = CommUtil.ReadFromJson(Config, "Power_V1_Power1");
            data.Power_V1_Power2 = CommUtil.ReadFromJson(Config, "Power_V1_Power2");
            data.Power_V1_Power3 = CommUtil.ReadFromJson(Config, "Power_V1_Power3");
            data.Power_V1_Power4 = CommUtil.ReadFromJson(Config, "Power_V1_Power4");
            data.Power_V1_Power5 = CommUtil.ReadFromJson(Config, "Power_V1_Power5");
            data.Power_V1_Power6 = CommUtil.ReadFromJson(Config, "Power_V1_Power6");
            data.Power_V1_Power7 = CommUtil.ReadFromJson(Config, "Power_V1_Power7");
            data.Power_V1_Power8 = CommUtil.ReadFromJson(Config, "Power_V1_Power8");
            data.Power_V1_Power9 = CommUtil.ReadFromJson(Config, "Power_V1_Power9");
            data.Power_V1_Power10 =  CommUtil.ReadFromJson(Config, "Power_V1_Power10");
            data.Power_V1_Power11 = CommUtil.ReadFromJson(Config, "Power_V1_Power11");
            data.Power_V1_Power12 = CommUtil.ReadFromJson(Config, "Power_V1_Power12");
            data.Power_V1_Power13 = CommUtil.ReadFromJson(Config, "Power_V1_Power13");
            data.Power_V1_Power14 = CommUtil.ReadFromJson(Config, "Power_V1_Power14");
            data.Power_V1_Power15 = CommUtil.ReadFromJson(Config, "Power_V1_Power15");
            // The fifteen V2 values end up in bytes 19–33 of the tuning frame.
            data.Power_V2_Power1 = CommUtil.ReadFromJson(Config, "Power_V2_Power1");
            data.Power_V2_Power2 = CommUtil.ReadFromJson(Config, "Power_V2_Power2");
            data.Power_V2_Power3 = CommUtil.ReadFromJson(Config, "Power_V2_Power3");
            data.Power_V2_Power4 = CommUtil.ReadFromJson(Config, "Power_V2_Power4");
            data.Power_V2_Power5 = CommUtil.ReadFromJson(Config, "Power_V2_Power5");
            data.Power_V2_Power6 = CommUtil.ReadFromJson(Config, "Power_V2_Power6");
            data.Power_V2_Power7 = CommUtil.ReadFromJson(Config, "Power_V2_Power7");
            data.Power_V2_Power8 = CommUtil.ReadFromJson(Config, "Power_V2_Power8");
            data.Power_V2_Power9 = CommUtil.ReadFromJson(Config, "Power_V2_Power9");
            data.Power_V2_Power10 =  CommUtil.ReadFromJson(Config, "Power_V2_Power10");
            data.Power_V2_Power11 = CommUtil.ReadFromJson(Config, "Power_V2_Power11");
            data.Power_V2_Power12 = CommUtil.ReadFromJson(Config, "Power_V2_Power12");
            data.Power_V2_Power13 = CommUtil.ReadFromJson(Config, "Power_V2_Power13");
            data.Power_V2_Power14 = CommUtil.ReadFromJson(Config, "Power_V2_Power14");
            data.Power_V2_Power15 = CommUtil.ReadFromJson(Config, "Power_V2_Power15");
            // The fifteen U1 values end up in bytes 34–48 of the tuning frame, just before the
            // second marker.
            data.Power_U1_Power1 = CommUtil.ReadFromJson(Config, "Power_U1_Power1");
            data.Power_U1_Power2 = CommUtil.ReadFromJson(Config, "Power_U1_Power2");
            data.Power_U1_Power3 = CommUtil.ReadFromJson(Config, "Power_U1_Power3");
            data.Power_U1_Power4 = CommUtil.ReadFromJson(Config, "Power_U1_Power4");
            data.Power_U1_Power5 = CommUtil.ReadFromJson(Config, "Power_U1_Power5");
            data.Power_U1_Power6 = CommUtil.ReadFromJson(Config, "Power_U1_Power6");
            data.Power_U1_Power7 = CommUtil.ReadFromJson(Config, "Power_U1_Power7");
            data.Power_U1_Power8 = CommUtil.ReadFromJson(Config, "Power_U1_Power8");
            data.Power_U1_Power9 = CommUtil.ReadFromJson(Config, "Power_U1_Power9");
            data.Power_U1_Power10 =  CommUtil.ReadFromJson(Config, "Power_U1_Power10");
            data.Power_U1_Power11 = CommUtil.ReadFromJson(Config, "Power_U1_Power11");
            data.Power_U1_Power12 = CommUtil.ReadFromJson(Config, "Power_U1_Power12");
            data.Power_U1_Power13 = CommUtil.ReadFromJson(Config, "Power_U1_Power13");
            data.Power_U1_Power14 = CommUtil.ReadFromJson(Config, "Power_U1_Power14");
            data.Power_U1_Power15 = CommUtil.ReadFromJson(Config, "Power_U1_Power15");

            // The per-band values below come in V1, V2, U1 order, and each band has a Narrow and a
            // Wide set of MIC, tx, CTC and CDC.
            data.Frequency_BandWidth = CommUtil.ReadFromJson(Config, "Frequency_BandWidth");
            // The frequency fields are the only ones cast to decimal on the way in; the other
            // properties take ReadFromJson's result as it is.
            data.V1_Frequency = (decimal)CommUtil.ReadFromJson(Config, "V1_Frequency");
            // In the frame, these eight values per band become a 5-byte narrow group and a 5-byte
            // wide group starting at byte 130, each laid out as MIC, two bytes of tx, CTC, CDC.
            data.V1_Narrow_MIC = CommUtil.ReadFromJson(Config, "V1_Narrow_MIC");
            data.V1_Narrow_tx = CommUtil.ReadFromJson(Config, "V1_Narrow_tx");
            data.V1_Narrow_CTC = CommUtil.ReadFromJson(Config, "V1_Narrow_CTC");
            data.V1_Narrow_CDC = CommUtil.ReadFromJson(Config, "V1_Narrow_CDC");
            data.V1_Wide_MIC =  CommUtil.ReadFromJson(Config, "V1_Wide_MIC");
            data.V1_Wide_tx = CommUtil.ReadFromJson(Config, "V1_Wide_tx");
            data.V1_Wide_CTC = CommUtil.ReadFromJson(Config, "V1_Wide_CTC");
            data.V1_Wide_CDC = CommUtil.ReadFromJson(Config, "V1_Wide_CDC");
            data.V2_Frequency = (decimal)CommUtil.ReadFromJson(Config, "V2_Frequency");
            data.V2_Narrow_MIC = CommUtil.ReadFromJson(Config, "V2_Narrow_MIC");
            data.V2_Narrow_tx = CommUtil.ReadFromJson(Config, "V2_Narrow_tx");
            data.V2_Narrow_CTC = CommUtil.ReadFromJson(Config, "V2_Narrow_CTC");
            data.V2_Narrow_CDC = CommUtil.ReadFromJson(Config, "V2_Narrow_CDC");
            data.V2_Wide_MIC = CommUtil.ReadFromJson(Config, "V2_Wide_MIC");
            data.V2_Wide_tx = CommUtil.ReadFromJson(Config, "V2_Wide_tx");
            data.V2_Wide_CTC = CommUtil.ReadFromJson(Config, "V2_Wide_CTC");
            data.V2_Wide_CDC = CommUtil.ReadFromJson(Config, "V2_Wide_CDC");
            data.U1_Frequency =  (decimal)CommUtil.ReadFromJson(Config, "U1_Frequency");
            data.U1_Narrow_MIC = CommUtil.ReadFromJson(Config, "U1_Narrow_MIC");
            data.U1_Narrow_tx = CommUtil.ReadFromJson(Config, "U1_Narrow_tx");
            data.U1_Narrow_CTC = CommUtil.ReadFromJson(Config, "U1_Narrow_CTC");
            data.U1_Narrow_CDC = CommUtil.ReadFromJson(Config, "U1_Narrow_CDC");
            data.U1_Wide_MIC = CommUtil.ReadFromJson(Config, "U1_Wide_MIC");
            data.U1_Wide_tx = CommUtil.ReadFromJson(Config, "U1_Wide_tx");
            data.U1_Wide_CTC = CommUtil.ReadFromJson(Config, "U1_Wide_CTC");
            data.U1_Wide_CDC = CommUtil.ReadFromJson(Config, "U1_Wide_CDC");


            // VOX_Threshold is later written as two bytes at 170–171, with the low byte first.
            data.VOX_Threshold = CommUtil.ReadFromJson(Config, "VOX_Threshold");
            data.Tone_RxGain1 = CommUtil.ReadFromJson(Config, "Tone_RxGain1");
            data.Tone_RxGain2 = CommUtil.ReadFromJson(Config, "Tone_RxGain2");
            data.Tone_DACGain = CommUtil.ReadFromJson(Config, "Tone_DACGain");
            data.Tone_ToneGain =  CommUtil.ReadFromJson(Config, "Tone_ToneGain");
            data.Tone_Reg = CommUtil.ReadFromJson(Config, "Tone_Reg");

            // Voltage is written to bytes 164–165 of the frame, and Level to byte 53, just after
            // the second marker.
            data.Voltage = CommUtil.ReadFromJson(Config, "Voltage");
            data.Level = CommUtil.ReadFromJson(Config, "Level");
            // Each frequency point named in the key has four values, NarrowOn, WideOn, NarrowOff
            // and WideOff, in that order. The frame stores them in the same order from byte 54, so
            // the nine V1 points take 54–89, the single V2 point takes 90–93 and the eight U1
            // points take 94–125.
            data.NarrowOn_V1_136000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_V1_136000000");
            data.WideOn_V1_136000000 = CommUtil.ReadFromJson(Config, "WideOn_V1_136000000");
            data.NarrowOff_V1_136000000 = CommUtil.ReadFromJson(Config, "NarrowOff_V1_136000000");
            data.WideOff_V1_136000000 = CommUtil.ReadFromJson(Config, "WideOff_V1_136000000");
            data.NarrowOn_V1_141000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_V1_141000000");
            data.WideOn_V1_141000000 = CommUtil.ReadFromJson(Config, "WideOn_V1_141000000");
            data.NarrowOff_V1_141000000 = CommUtil.ReadFromJson(Config, "NarrowOff_V1_141000000");
            data.WideOff_V1_141000000 = CommUtil.ReadFromJson(Config, "WideOff_V1_141000000");
            data.NarrowOn_V1_146000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_V1_146000000");
            data.WideOn_V1_146000000 = CommUtil.ReadFromJson(Config, "WideOn_V1_146000000");
            data.NarrowOff_V1_146000000 = CommUtil.ReadFromJson(Config, "NarrowOff_V1_146000000");
            data.WideOff_V1_146000000 = CommUtil.ReadFromJson(Config, "WideOff_V1_146000000");
            data.NarrowOn_V1_151000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_V1_151000000");
            data.WideOn_V1_151000000 = CommUtil.ReadFromJson(Config, "WideOn_V1_151000000");
            data.NarrowOff_V1_151000000 = CommUtil.ReadFromJson(Config, "NarrowOff_V1_151000000");
            data.WideOff_V1_151000000 = CommUtil.ReadFromJson(Config, "WideOff_V1_151000000");
            data.NarrowOn_V1_156000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_V1_156000000");
            data.WideOn_V1_156000000 = CommUtil.ReadFromJson(Config, "WideOn_V1_156000000");
            data.NarrowOff_V1_156000000 = CommUtil.ReadFromJson(Config, "NarrowOff_V1_156000000");
            data.WideOff_V1_156000000 = CommUtil.ReadFromJson(Config, "WideOff_V1_156000000");
            data.NarrowOn_V1_161000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_V1_161000000");
            data.WideOn_V1_161000000 = CommUtil.ReadFromJson(Config, "WideOn_V1_161000000");
            data.NarrowOff_V1_161000000 = CommUtil.ReadFromJson(Config, "NarrowOff_V1_161000000");
            data.WideOff_V1_161000000 = CommUtil.ReadFromJson(Config, "WideOff_V1_161000000");
            data.NarrowOn_V1_166000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_V1_166000000");
            data.WideOn_V1_166000000 = CommUtil.ReadFromJson(Config, "WideOn_V1_166000000");
            data.NarrowOff_V1_166000000 = CommUtil.ReadFromJson(Config, "NarrowOff_V1_166000000");
            data.WideOff_V1_166000000 = CommUtil.ReadFromJson(Config, "WideOff_V1_166000000");
            data.NarrowOn_V1_171000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_V1_171000000");
            data.WideOn_V1_171000000 = CommUtil.ReadFromJson(Config, "WideOn_V1_171000000");
            data.NarrowOff_V1_171000000 = CommUtil.ReadFromJson(Config, "NarrowOff_V1_171000000");
            data.WideOff_V1_171000000 = CommUtil.ReadFromJson(Config, "WideOff_V1_171000000");
            data.NarrowOn_V1_174000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_V1_174000000");
            data.WideOn_V1_174000000 = CommUtil.ReadFromJson(Config, "WideOn_V1_174000000");
            data.NarrowOff_V1_174000000 = CommUtil.ReadFromJson(Config, "NarrowOff_V1_174000000");
            data.WideOff_V1_174000000 = CommUtil.ReadFromJson(Config, "WideOff_V1_174000000");
            // The V2 band has a single point, unlike the nine V1 points and the eight U1 points
            // around it.
            data.NarrowOn_V2_223500000 =  CommUtil.ReadFromJson(Config, "NarrowOn_V2_223500000");
            data.WideOn_V2_223500000 = CommUtil.ReadFromJson(Config, "WideOn_V2_223500000");
            data.NarrowOff_V2_223500000 = CommUtil.ReadFromJson(Config, "NarrowOff_V2_223500000");
            data.WideOff_V2_223500000 = CommUtil.ReadFromJson(Config, "WideOff_V2_223500000");
            data.NarrowOn_U1_400000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_U1_400000000");
            data.WideOn_U1_400000000 = CommUtil.ReadFromJson(Config, "WideOn_U1_400000000");
            data.NarrowOff_U1_400000000 = CommUtil.ReadFromJson(Config, "NarrowOff_U1_400000000");
            data.WideOff_U1_400000000 = CommUtil.ReadFromJson(Config, "WideOff_U1_400000000");
            data.NarrowOn_U1_410000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_U1_410000000");
            data.WideOn_U1_410000000 = CommUtil.ReadFromJson(Config, "WideOn_U1_410000000");
            data.NarrowOff_U1_410000000 = CommUtil.ReadFromJson(Config, "NarrowOff_U1_410000000");
            data.WideOff_U1_410000000 = CommUtil.ReadFromJson(Config, "WideOff_U1_410000000");
            data.NarrowOn_U1_420000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_U1_420000000");
            data.WideOn_U1_420000000 = CommUtil.ReadFromJson(Config, "WideOn_U1_420000000");
            data.NarrowOff_U1_420000000 = CommUtil.ReadFromJson(Config, "NarrowOff_U1_420000000");
            data.WideOff_U1_420000000 = CommUtil.ReadFromJson(Config, "WideOff_U1_420000000");
            data.NarrowOn_U1_430000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_U1_430000000");
            data.WideOn_U1_430000000 = CommUtil.ReadFromJson(Config, "WideOn_U1_430000000");
            data.NarrowOff_U1_430000000 = CommUtil.ReadFromJson(Config, "NarrowOff_U1_430000000");
            data.WideOff_U1_430000000 = CommUtil.ReadFromJson(Config, "WideOff_U1_430000000");
            data.NarrowOn_U1_440000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_U1_440000000");
            data.WideOn_U1_440000000 = CommUtil.ReadFromJson(Config, "WideOn_U1_440000000");
            data.NarrowOff_U1_440000000 = CommUtil.ReadFromJson(Config, "NarrowOff_U1_440000000");
            data.WideOff_U1_440000000 = CommUtil.ReadFromJson(Config, "WideOff_U1_440000000");
            data.NarrowOn_U1_450000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_U1_450000000");
            data.WideOn_U1_450000000 = CommUtil.ReadFromJson(Config, "WideOn_U1_450000000");
            data.NarrowOff_U1_450000000 = CommUtil.ReadFromJson(Config, "NarrowOff_U1_450000000");
            data.WideOff_U1_450000000 = CommUtil.ReadFromJson(Config, "WideOff_U1_450000000");
            data.NarrowOn_U1_460000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_U1_460000000");
            data.WideOn_U1_460000000 = CommUtil.ReadFromJson(Config, "WideOn_U1_460000000");
            data.NarrowOff_U1_460000000 = CommUtil.ReadFromJson(Config, "NarrowOff_U1_460000000");
            data.WideOff_U1_460000000 = CommUtil.ReadFromJson(Config, "WideOff_U1_460000000");
            data.NarrowOn_U1_470000000 =  CommUtil.ReadFromJson(Config, "NarrowOn_U1_470000000");
            data.WideOn_U1_470000000 = CommUtil.ReadFromJson(Config, "WideOn_U1_470000000");
            data.NarrowOff_U1_470000000 = CommUtil.ReadFromJson(Config, "NarrowOff_U1_470000000");
            data.WideOff_U1_470000000 = CommUtil.ReadFromJson(Config, "WideOff_U1_470000000");

            // The two ATIS values become single bytes 176 and 177, after the last marker of the
            // frame.
            data.ATIS_Am_1300 = CommUtil.ReadFromJson(Config, "ATIS_Am_1300");
            data.ATIS_Am_2100 = CommUtil.ReadFromJson(Config, "ATIS_Am_2100");
            
            return data;
        }
        catch (Exception)
        {
            // The exception is discarded without logging, unlike in GetTunerByteArys, so a null
            // here gives no hint of which key or step failed.
            return null;
        }
    }
    
    /// <summary>
    /// 读取RM15 CPS数据文件
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static Hashtable ReadJsonFile_RM15Cps(string path)
    {
        //返回的集合
        Hashtable returnHashtable = new Hashtable();
        // Reads a CPS file whose root is a JSON object and returns a Hashtable mapping each
        // section name to its deserialized value. The table is created before the try, so a
        // failure still returns it, holding only the sections added before the error. Callers can
        // therefore receive a partial or empty table and must check for each key rather than for
        // null.
        try
        {
            //读取文件
            var jsonStr = new JObject();
            // File.OpenText reads the file as UTF-8, and the using blocks close the reader and the
            // file before any section is converted.
            using (var file = File.OpenText(path))
            using (var reader = new JsonTextReader(file))
            {
                // The cast requires the root to be a JSON object; an array or scalar root throws
                // InvalidCastException, and the catch then returns the still-empty table.
                jsonStr = (JObject)JToken.ReadFrom(reader);
            }
            //ControlPara段
            var para = new RM15_Para();
            // The indexer returns null when the property is absent, and in that case the
            // default-constructed instance above is stored, so a missing section still produces
            // its key. An explicit JSON null is a token, so it passes the check and ToObject turns
            // it into a null value in the table.
            var @params = jsonStr["RM15_ParaData"];
            if (@params != null)
            {
                // ToObject maps JSON property names onto RM15_Para's members. A value of the wrong
                // shape throws, and the sections after it are never read.
                para = @params.ToObject<RM15_Para>();
            }

            // Hashtable.Add throws on a duplicate key; each section name is added once. The keys
            // equal the JSON property names, so callers look sections up with the same strings.
            returnHashtable.Add("RM15_ParaData", para);
            
            //Settings段
            var settings = new RM15_Settings();
            // Every later section follows the same pattern: a default empty value when the
            // property is absent, and the deserialized value otherwise.
            var settingP = jsonStr["RM15_SettingsData"];
            if (settingP != null)
            {
                settings = settingP.ToObject<RM15_Settings>();
            }
            returnHashtable.Add("RM15_SettingsData", settings);

            //频道数据
            var channels = new List<RM15_Channel>();
            // The channel list defaults to an empty list, not null, when the property is missing.
            var chs = jsonStr["RM15_ChannelData"];
            if (chs != null)
            {
                channels = chs.ToObject<List<RM15_Channel>>();
            }
            returnHashtable.Add("RM15_ChannelData", channels);
            
            //USA通道数据
            var usachs = new List<RM15_CHGroup>();
            // The USA, INT, CAN and Pro sections all deserialize into lists of RM15_CHGroup and
            // differ only by their key.
            var usachsP = jsonStr["RM15_USAChannelData"];
            if (usachsP != null)
            {
                usachs = usachsP.ToObject<List<RM15_CHGroup>>();
            }
            returnHashtable.Add("RM15_USAChannelData", usachs);
            
            //INT通道数据
            var intchs = new List<RM15_CHGroup>();
            var intchsP = jsonStr["RM15_INTChannelData"];
            if (intchsP != null)
            {
                intchs = intchsP.ToObject<List<RM15_CHGroup>>();
            }
            returnHashtable.Add("RM15_INTChannelData", intchs);
            
            //CAN通道数据
            var canchs = new List<RM15_CHGroup>();
            var canchsP = jsonStr["RM15_CANChannelData"];
            if (canchsP != null)
            {
                canchs = canchsP.ToObject<List<RM15_CHGroup>>();
            }
            returnHashtable.Add("RM15_CANChannelData", canchs);
            
            //PRO通道数据
            var prochs = new List<RM15_CHGroup>();
            // JObject's indexer is case-sensitive, so the file must spell this key with exactly
            // this casing, including the lower-case "ro" in "Pro".
            var prochsP = jsonStr["RM15_ProChannelData"];
            if (prochsP != null)
            {
                prochs = prochsP.ToObject<List<RM15_CHGroup>>();
            }
            returnHashtable.Add("RM15_ProChannelData", prochs);
            
            
            //扫描数据
            var scandata = new List<RM15_Scan>();
            var scandataP = jsonStr["RM15_ScanData"];
            if (scandataP != null)
            {
                scandata = scandataP.ToObject<List<RM15_Scan>>();
            }
            returnHashtable.Add("RM15_ScanData", scandata);
            
            //警告数据
            var emerdata = new List<RM15_Emer>();
            var emerdataP = jsonStr["RM15_EmerData"];
            if (emerdataP != null)
            {
                emerdata = emerdataP.ToObject<List<RM15_Emer>>();
            }
            returnHashtable.Add("RM15_EmerData", emerdata);
            
            //NOAA数据
            var noaadata = new List<RM15_NOAA>();
            var noaadataP = jsonStr["RM15_NOAAData"];
            if (noaadataP != null)
            {
                noaadata = noaadataP.ToObject<List<RM15_NOAA>>();
            }
            returnHashtable.Add("RM15_NOAAData", noaadata);
            
            //FM数据
            var fmdata = new List<RM15_FM>();
            // FM is the last section, so a failure at any earlier section leaves this key out of
            // the returned table.
            var fmdataP = jsonStr["RM15_FMData"];
            if (fmdataP != null)
            {
                fmdata = fmdataP.ToObject<List<RM15_FM>>();
            }
            returnHashtable.Add("RM15_FMData", fmdata);

            return returnHashtable;
        }
        catch (Exception)
        {
            // Returns the partly filled table; the exception itself is neither logged nor passed
            // on.
            return returnHashtable;
        }
    }

    /// <summary>
    /// 获得调测数据字节数组
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static byte[] GetTunerByteArys(RM15_TunerModel model)
    {
        // Builds the 186-byte tuning frame, with a four-character ASCII marker before each block.
        // The layout is: 0–3 "ABCD", 4–48 power values, 49–52 "EFGH", 53 Level, 54–125
        // frequency-point values, 126–129 "IJKL", 130–159 six 5-byte mode groups, 160–163 "MNOP",
        // 164–165 Voltage, 166–169 "QRST", 170–171 VOX_Threshold, 172–175 "UVWX", 176–177 ATIS
        // values. Bytes 178–185 are never written and stay zero. Any exception is logged and gives
        // null.
        try
        {
            // The array starts zeroed, so any offset not written below is sent as 0, and its
            // length fixes the frame size whatever the model holds.
            byte[] a0 = new byte[186];
            byte[] pre = System.Text.Encoding.ASCII.GetBytes("ABCD");
            // CopyModifyToTotal is given the byte count and the offset of each block it places.
            // Every later write uses the array it returns, which is why the variable moves from s0
            // to s11 along the way.
            byte[] s0 = DataConvertUtil.CopyModifyToTotal(a0, pre, 4, 0);
            
            // Each power value occupies one byte. For an integral property, the cast keeps only
            // the low 8 bits, so 300 would be written as 44 without any error.
            s0[04] = (byte)(model.Power_V1_Power1);
            s0[05] = (byte)(model.Power_V1_Power2);
            s0[06] = (byte)(model.Power_V1_Power3);
            s0[07] = (byte)(model.Power_V1_Power4);
            s0[08] = (byte)(model.Power_V1_Power5);
            s0[09] = (byte)(model.Power_V1_Power6);
            s0[10] = (byte)(model.Power_V1_Power7);
            s0[11] = (byte)(model.Power_V1_Power8);
            s0[12] = (byte)(model.Power_V1_Power9);
            s0[13] = (byte)(model.Power_V1_Power10);
            s0[14] = (byte)(model.Power_V1_Power11);
            s0[15] = (byte)(model.Power_V1_Power12);
            s0[16] = (byte)(model.Power_V1_Power13);
            s0[17] = (byte)(model.Power_V1_Power14);
            s0[18] = (byte)(model.Power_V1_Power15);
            
            // The V2 block fills 19–33, starting right after V1's fifteenth byte at 18.
            s0[19] = (byte)(model.Power_V2_Power1);
            s0[20] = (byte)(model.Power_V2_Power2);
            s0[21] = (byte)(model.Power_V2_Power3);
            s0[22] = (byte)(model.Power_V2_Power4);
            s0[23] = (byte)(model.Power_V2_Power5);
            s0[24] = (byte)(model.Power_V2_Power6);
            s0[25] = (byte)(model.Power_V2_Power7);
            s0[26] = (byte)(model.Power_V2_Power8);
            s0[27] = (byte)(model.Power_V2_Power9);
            s0[28] = (byte)(model.Power_V2_Power10);
            s0[29] = (byte)(model.Power_V2_Power11);
            s0[30] = (byte)(model.Power_V2_Power12);
            s0[31] = (byte)(model.Power_V2_Power13);
            s0[32] = (byte)(model.Power_V2_Power14);
            s0[33] = (byte)(model.Power_V2_Power15);
            
            // The U1 block fills 34–48, ending on the byte before the second marker at 49.
            s0[34] = (byte)(model.Power_U1_Power1);
            s0[35] = (byte)(model.Power_U1_Power2);
            s0[36] = (byte)(model.Power_U1_Power3);
            s0[37] = (byte)(model.Power_U1_Power4);
            s0[38] = (byte)(model.Power_U1_Power5);
            s0[39] = (byte)(model.Power_U1_Power6);
            s0[40] = (byte)(model.Power_U1_Power7);
            s0[41] = (byte)(model.Power_U1_Power8);
            s0[42] = (byte)(model.Power_U1_Power9);
            s0[43] = (byte)(model.Power_U1_Power10);
            s0[44] = (byte)(model.Power_U1_Power11);
            s0[45] = (byte)(model.Power_U1_Power12);
            s0[46] = (byte)(model.Power_U1_Power13);
            s0[47] = (byte)(model.Power_U1_Power14);
            s0[48] = (byte)(model.Power_U1_Power15);
            
            
            // The second marker sits at 49–52, directly after the last power byte, so the power
            // block must stay exactly 45 bytes long.
            byte[] pre1 = System.Text.Encoding.ASCII.GetBytes("EFGH");
            byte[] s1 = DataConvertUtil.CopyModifyToTotal(s0, pre1, 4, 49);
            // Level is the only single value between the marker and the frequency table.
            s1[53] = (byte)(model.Level);
            // Each frequency point takes four bytes in NarrowOn, WideOn, NarrowOff, WideOff order.
            // Point n (counting from 0) starts at 54 + 4n, so the U1 470000000 point, the
            // eighteenth, starts at 54 + 4×17 = 122.
            s1[54] = (byte)(model.NarrowOn_V1_136000000);
            s1[55] = (byte)(model.WideOn_V1_136000000);
            s1[56] = (byte)(model.NarrowOff_V1_136000000);
            s1[57] = (byte)(model.WideOff_V1_136000000);
            s1[58] = (byte)(model.NarrowOn_V1_141000000);
            s1[59] = (byte)(model.WideOn_V1_141000000);
            s1[60] = (byte)(model.NarrowOff_V1_141000000);
            s1[61] = (byte)(model.WideOff_V1_141000000);
            s1[62] = (byte)(model.NarrowOn_V1_146000000);
            s1[63] = (byte)(model.WideOn_V1_146000000);
            s1[64] = (byte)(model.NarrowOff_V1_146000000);
            s1[65] = (byte)(model.WideOff_V1_146000000);
            s1[66] = (byte)(model.NarrowOn_V1_151000000);
            s1[67] = (byte)(model.WideOn_V1_151000000);
            s1[68] = (byte)(model.NarrowOff_V1_151000000);
            s1[69] = (byte)(model.WideOff_V1_151000000);
            s1[70] = (byte)(model.NarrowOn_V1_156000000);
            s1[71] = (byte)(model.WideOn_V1_156000000);
            s1[72] = (byte)(model.NarrowOff_V1_156000000);
            s1[73] = (byte)(model.WideOff_V1_156000000);
            s1[74] = (byte)(model.NarrowOn_V1_161000000);
            s1[75] = (byte)(model.WideOn_V1_161000000);
            s1[76] = (byte)(model.NarrowOff_V1_161000000);
            s1[77] = (byte)(model.WideOff_V1_161000000);
            s1[78] = (byte)(model.NarrowOn_V1_166000000);
            s1[79] = (byte)(model.WideOn_V1_166000000);
            s1[80] = (byte)(model.NarrowOff_V1_166000000);
            s1[81] = (byte)(model.WideOff_V1_166000000);
            s1[82] = (byte)(model.NarrowOn_V1_171000000);
            s1[83] = (byte)(model.WideOn_V1_171000000);
            s1[84] = (byte)(model.NarrowOff_V1_171000000);
            s1[85] = (byte)(model.WideOff_V1_171000000);
            s1[86] = (byte)(model.NarrowOn_V1_174000000);
            s1[87] = (byte)(model.WideOn_V1_174000000);
            s1[88] = (byte)(model.NarrowOff_V1_174000000);
            s1[89] = (byte)(model.WideOff_V1_174000000);
            // The V2 point at 90–93 sits between the nine V1 points and the eight U1 points.
            s1[90] = (byte)(model.NarrowOn_V2_223500000);
            s1[91] = (byte)(model.WideOn_V2_223500000);
            s1[92] = (byte)(model.NarrowOff_V2_223500000);
            s1[93] = (byte)(model.WideOff_V2_223500000);
            s1[94] = (byte)(model.NarrowOn_U1_400000000);
            s1[95] = (byte)(model.WideOn_U1_400000000);
            s1[96] = (byte)(model.NarrowOff_U1_400000000);
            s1[97] = (byte)(model.WideOff_U1_400000000);
            s1[98] = (byte)(model.NarrowOn_U1_410000000);
            s1[99] = (byte)(model.WideOn_U1_410000000);
            s1[100] = (byte)(model.NarrowOff_U1_410000000);
            s1[101] = (byte)(model.WideOff_U1_410000000);
            s1[102] = (byte)(model.NarrowOn_U1_420000000);
            s1[103] = (byte)(model.WideOn_U1_420000000);
            s1[104] = (byte)(model.NarrowOff_U1_420000000);
            s1[105] = (byte)(model.WideOff_U1_420000000);
            s1[106] = (byte)(model.NarrowOn_U1_430000000);
            s1[107] = (byte)(model.WideOn_U1_430000000);
            s1[108] = (byte)(model.NarrowOff_U1_430000000);
            s1[109] = (byte)(model.WideOff_U1_430000000);
            s1[110] = (byte)(model.NarrowOn_U1_440000000);
            s1[111] = (byte)(model.WideOn_U1_440000000);
            s1[112] = (byte)(model.NarrowOff_U1_440000000);
            s1[113] = (byte)(model.WideOff_U1_440000000);
            s1[114] = (byte)(model.NarrowOn_U1_450000000);
            s1[115] = (byte)(model.WideOn_U1_450000000);
            s1[116] = (byte)(model.NarrowOff_U1_450000000);
            s1[117] = (byte)(model.WideOff_U1_450000000);
            s1[118] = (byte)(model.NarrowOn_U1_460000000);
            s1[119] = (byte)(model.WideOn_U1_460000000);
            s1[120] = (byte)(model.NarrowOff_U1_460000000);
            s1[121] = (byte)(model.WideOff_U1_460000000);
            s1[122] = (byte)(model.NarrowOn_U1_470000000);
            s1[123] = (byte)(model.WideOn_U1_470000000);
            s1[124] = (byte)(model.NarrowOff_U1_470000000);
            s1[125] = (byte)(model.WideOff_U1_470000000);
            
            
            // The third marker at 126–129 follows the last frequency byte at 125.
            byte[] pre2 = System.Text.Encoding.ASCII.GetBytes("IJKL");
            byte[] s2 = DataConvertUtil.CopyModifyToTotal(s1, pre2, 4, 126);
            // From here, each band and mode gets a 5-byte group of MIC, two tx bytes, CTC and CDC.
            // Group k starts at 130 + 5k: V1 narrow 130–134, V1 wide 135–139, V2 narrow 140–144,
            // V2 wide 145–149, U1 narrow 150–154 and U1 wide 155–159.
            s2[130] = (byte)(model.V1_Narrow_MIC);
            // tx is the only value in a group wider than one byte. NumToDoubleBytes supplies the
            // two bytes, which are copied to 131–132 so that CTC can follow at 133.
            byte[] tx1 = DataConvertUtil.NumToDoubleBytes(model.V1_Narrow_tx, false);
            byte[] s3 = DataConvertUtil.CopyModifyToTotal(s2, tx1, 2, 131);
            s3[133] = (byte)(model.V1_Narrow_CTC);
            s3[134] = (byte)(model.V1_Narrow_CDC);
            s3[135] = (byte)(model.V1_Wide_MIC);
            byte[] tx2 = DataConvertUtil.NumToDoubleBytes(model.V1_Wide_tx, false);
            byte[] s4 = DataConvertUtil.CopyModifyToTotal(s3, tx2, 2, 136);
            s4[138] = (byte)(model.V1_Wide_CTC);
            s4[139] = (byte)(model.V1_Wide_CDC);
            s4[140] = (byte)(model.V2_Narrow_MIC);
            byte[] tx3 = DataConvertUtil.NumToDoubleBytes(model.V2_Narrow_tx, false);
            byte[] s5 = DataConvertUtil.CopyModifyToTotal(s4, tx3, 2, 141);
            s5[143] = (byte)(model.V2_Narrow_CTC);
            s5[144] = (byte)(model.V2_Narrow_CDC);
            s5[145] = (byte)(model.V2_Wide_MIC);
            byte[] tx4 = DataConvertUtil.NumToDoubleBytes(model.V2_Wide_tx, false);
            byte[] s6 = DataConvertUtil.CopyModifyToTotal(s5, tx4, 2, 146);
            s6[148] = (byte)(model.V2_Wide_CTC);
            s6[149] = (byte)(model.V2_Wide_CDC);
            s6[150] = (byte)(model.U1_Narrow_MIC);
            byte[] tx5 = DataConvertUtil.NumToDoubleBytes(model.U1_Narrow_tx, false);
            byte[] s7 = DataConvertUtil.CopyModifyToTotal(s6, tx5, 2, 151);
            s7[153] = (byte)(model.U1_Narrow_CTC);
            s7[154] = (byte)(model.U1_Narrow_CDC);
            s7[155] = (byte)(model.U1_Wide_MIC);
            byte[] tx6 = DataConvertUtil.NumToDoubleBytes(model.U1_Wide_tx, false);
            byte[] s8 = DataConvertUtil.CopyModifyToTotal(s7, tx6, 2, 156);
            s8[158] = (byte)(model.U1_Wide_CTC);
            s8[159] = (byte)(model.U1_Wide_CDC);
            
            
            // The fourth marker at 160–163 follows the last U1 wide CDC byte at 159.
            byte[] pre3 = System.Text.Encoding.ASCII.GetBytes("MNOP");
            byte[] s9 = DataConvertUtil.CopyModifyToTotal(s8, pre3, 4, 160);
            // The voltage is turned into a binary string and split in two. Reading it as 16 binary
            // digits with the most significant first, Substring(8) is the low byte, stored first
            // at 164, and Substring(0, 8) is the high byte, stored at 165. For 740 the string is
            // 0000001011100100, which gives 228 at 164 and 2 at 165.
            string vol = DataConvertUtil.Int10ToInt2(model.Voltage, 16);
            s9[164] = (byte)Convert.ToInt32(vol.Substring(8), 2);
            s9[165] = (byte)Convert.ToInt32(vol.Substring(0, 8), 2);

            byte[] pre4 = System.Text.Encoding.ASCII.GetBytes("QRST");
            byte[] s10 = DataConvertUtil.CopyModifyToTotal(s9, pre4, 4, 166);
            // VOX_Threshold is split with a shift rather than a string. The cast keeps the low 8
            // bits for 170, and the shift by 8 supplies the next 8 bits for 171, in the same
            // low-byte-first order as Voltage. For 564 (0x234), 170 gets 0x34 (52) and 171 gets
            // 0x02; bits above the sixteenth are dropped.
            s10[170] = (byte)(model.VOX_Threshold);
            s10[171] = (byte)(model.VOX_Threshold>>8);
            
            // The last marker sits at 172–175, and the two ATIS bytes after it at 176–177 are the
            // final values written.
            byte[] pre5 = System.Text.Encoding.ASCII.GetBytes("UVWX");
            byte[] s11 = DataConvertUtil.CopyModifyToTotal(s10, pre5, 4, 172);
            s11[176] = (byte)model.ATIS_Am_1300;
            s11[177] = (byte)model.ATIS_Am_2100;
            
            // The returned array is 186 bytes long, with 178–185 still zero.
            return s11;
        }
        catch (Exception e)
        {
            // Unlike the two readers, this failure is logged with the exception's full text before
            // null is returned, so callers must still check for null before using the frame.
            LogsUtil.Error("RM15调测数据获取失败：" + e.ToString());
            return null;
        }
    }
    
}
