/*
 * Loads RB58 tuning values and codeplug sections from JSON files. GetRB58File and GetRB58CpsFile
 * run the same steps: they build a configuration root from one JSON file, copy each named key into
 * an RB58_TunerModel through CommUtil.ReadFromJson, and return null if anything throws.
 * ReadJsonFile_RB58Cps instead parses the whole file with Json.NET and deserializes each known
 * top-level section into its model type. It stores each section in a Hashtable under the same name
 * as its JSON key, and a new default instance stands in when a section is absent. Every member is
 * static and no state is kept between calls.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.RB58;
using ZentaRo.Utils;
using System.Collections;

namespace CpsHelper.Spec.RB58
{
    public class RB58Reader
    {
        /// <summary>
        /// Returns a model with every listed key copied from the file at path, or null when the
        /// file cannot be loaded or any single read or conversion throws. Only one model instance
        /// is built per call, and nothing is cached.
        /// </summary>
        public static RB58_TunerModel GetRB58File(string path)
        {
            try
            {
                RB58_TunerModel data = new();
                // Build reads and parses the file at once, so a missing or malformed file throws
                // here and ends in the catch below. Every later read looks up its value by key
                // name, so the JSON property names must match these strings exactly.
                IConfigurationRoot config = new ConfigurationBuilder()
                    .AddJsonFile(path)
                    .Build();

                #region LabeledSwitch数据

                //发射功率Emission
                data.Power_Emission = CommUtil.ReadFromJson(config, "Power_Emission");

                //功率设置POWER A
                data.Power_U1_Power1 = CommUtil.ReadFromJson(config, "Power_U1_Power1");
                // Power_U1_Power1 through Power_U1_Power9 are read one by one with matching key
                // and property names. Adding a step means adding both a model property and a key
                // here.
                data.Power_U1_Power2 = CommUtil.ReadFromJson(config, "Power_U1_Power2");
                data.Power_U1_Power3 = CommUtil.ReadFromJson(config, "Power_U1_Power3");
                data.Power_U1_Power4 = CommUtil.ReadFromJson(config, "Power_U1_Power4");
                data.Power_U1_Power5 = CommUtil.ReadFromJson(config, "Power_U1_Power5");
                data.Power_U1_Power6 = CommUtil.ReadFromJson(config, "Power_U1_Power6");
                data.Power_U1_Power7 = CommUtil.ReadFromJson(config, "Power_U1_Power7");
                data.Power_U1_Power8 = CommUtil.ReadFromJson(config, "Power_U1_Power8");
                data.Power_U1_Power9 = CommUtil.ReadFromJson(config, "Power_U1_Power9");

                //POWER B
                data.Power_U1_Power10 = CommUtil.ReadFromJson(config, "Power_U1_Power10");

                //信道带宽Channel BW
                data.Frequency_BandWidth = CommUtil.ReadFromJson(config, "Frequency_BandWidth");


                #endregion

                #region BlockNumericUpDown数值

                //频道数值=数值*25
                data.U1_Frequency = (decimal)CommUtil.ReadFromJson(config, "U1_Frequency");

                //话筒方式
                data.U1_Narrow_MIC = CommUtil.ReadFromJson(config, "U1_Narrow_MIC");
                // Narrow and wide settings are stored as separate keys with the same four suffixes
                // (MIC, tx, CTC, CDC), so each narrow line has a wide twin that must be kept in
                // step.
                data.U1_Narrow_tx = CommUtil.ReadFromJson(config, "U1_Narrow_tx");
                data.U1_Narrow_CTC = CommUtil.ReadFromJson(config, "U1_Narrow_CTC");
                data.U1_Narrow_CDC = CommUtil.ReadFromJson(config, "U1_Narrow_CDC");
                data.U1_Wide_MIC = CommUtil.ReadFromJson(config, "U1_Wide_MIC");
                data.U1_Wide_tx = CommUtil.ReadFromJson(config, "U1_Wide_tx");
                data.U1_Wide_CTC = CommUtil.ReadFromJson(config, "U1_Wide_CTC");
                data.U1_Wide_CDC = CommUtil.ReadFromJson(config, "U1_Wide_CDC");

                //灵敏度Threshold sensitivity
                data.VOX_Threshold = CommUtil.ReadFromJson(config, "VOX_Threshold");

                #endregion

                #region TextBox 配置信息

                // These keys are read the same way as the switch and numeric values. Their type
                // and any range checks depend on CommUtil.ReadFromJson and the model, not on this
                // method.
                data.Tone_RxGain1 = CommUtil.ReadFromJson(config, "Tone_RxGain1");
                data.Tone_RxGain2 = CommUtil.ReadFromJson(config, "Tone_RxGain2");
                data.Tone_DACGain = CommUtil.ReadFromJson(config, "Tone_DACGain");
                data.Tone_ToneGain = CommUtil.ReadFromJson(config, "Tone_ToneGain");
                data.Tone_Reg = CommUtil.ReadFromJson(config, "Tone_Reg");

                // Voltage and Level are read last in this group. Order does not matter to the
                // result, because each read is independent and any failure abandons the whole
                // model.
                data.Voltage = CommUtil.ReadFromJson(config, "Voltage");
                data.Level = CommUtil.ReadFromJson(config, "Level");

                #endregion

                #region 信噪比配置详情

                // Each block of four reads the NarrowOn, WideOn, NarrowOff and WideOff values for
                // one tuning point named by the key suffix. The model property name and the key
                // string are identical in every line, so renaming one side breaks the match.
                data.NarrowOn_V1_136812500 = CommUtil.ReadFromJson(config, "NarrowOn_V1_136812500");
                data.WideOn_V1_136812500 = CommUtil.ReadFromJson(config, "WideOn_V1_136812500");
                data.NarrowOff_V1_136812500 = CommUtil.ReadFromJson(config, "NarrowOff_V1_136812500");
                data.WideOff_V1_136812500 = CommUtil.ReadFromJson(config, "WideOff_V1_136812500");

                data.NarrowOn_V1_146062500 = CommUtil.ReadFromJson(config, "NarrowOn_V1_146062500");
                data.WideOn_V1_146062500 = CommUtil.ReadFromJson(config, "WideOn_V1_146062500");
                data.NarrowOff_V1_146062500 = CommUtil.ReadFromJson(config, "NarrowOff_V1_146062500");
                data.WideOff_V1_146062500 = CommUtil.ReadFromJson(config, "WideOff_V1_146062500");

                data.NarrowOn_V1_155312500 = CommUtil.ReadFromJson(config, "NarrowOn_V1_155312500");
                data.WideOn_V1_155312500 = CommUtil.ReadFromJson(config, "WideOn_V1_155312500");
                data.NarrowOff_V1_155312500 = CommUtil.ReadFromJson(config, "NarrowOff_V1_155312500");
                data.WideOff_V1_155312500 = CommUtil.ReadFromJson(config, "WideOff_V1_155312500");

                data.NarrowOn_V1_164562500 = CommUtil.ReadFromJson(config, "NarrowOn_V1_164562500");
                data.WideOn_V1_164562500 = CommUtil.ReadFromJson(config, "WideOn_V1_164562500");
                data.NarrowOff_V1_164562500 = CommUtil.ReadFromJson(config, "NarrowOff_V1_164562500");
                data.WideOff_V1_164562500 = CommUtil.ReadFromJson(config, "WideOff_V1_164562500");

                data.NarrowOn_V1_173812500 = CommUtil.ReadFromJson(config, "NarrowOn_V1_173812500");
                data.WideOn_V1_173812500 = CommUtil.ReadFromJson(config, "WideOn_V1_173812500");
                data.NarrowOff_V1_173812500 = CommUtil.ReadFromJson(config, "NarrowOff_V1_173812500");
                data.WideOff_V1_173812500 = CommUtil.ReadFromJson(config, "WideOff_V1_173812500");

                // The U1 blocks follow the same four-value pattern as the V1 blocks above, one
                // block per key suffix.
                data.NarrowOn_U1_400812500 = CommUtil.ReadFromJson(config, "NarrowOn_U1_400812500");
                data.WideOn_U1_400812500 = CommUtil.ReadFromJson(config, "WideOn_U1_400812500");
                data.NarrowOff_U1_400812500 = CommUtil.ReadFromJson(config, "NarrowOff_U1_400812500");
                data.WideOff_U1_400812500 = CommUtil.ReadFromJson(config, "WideOff_U1_400812500");

                data.NarrowOn_U1_418062500 = CommUtil.ReadFromJson(config, "NarrowOn_U1_418062500");
                data.WideOn_U1_418062500 = CommUtil.ReadFromJson(config, "WideOn_U1_418062500");
                data.NarrowOff_U1_418062500 = CommUtil.ReadFromJson(config, "NarrowOff_U1_418062500");
                data.WideOff_U1_418062500 = CommUtil.ReadFromJson(config, "WideOff_U1_418062500");

                data.NarrowOn_U1_435312500 = CommUtil.ReadFromJson(config, "NarrowOn_U1_435312500");
                data.WideOn_U1_435312500 = CommUtil.ReadFromJson(config, "WideOn_U1_435312500");
                data.NarrowOff_U1_435312500 = CommUtil.ReadFromJson(config, "NarrowOff_U1_435312500");
                data.WideOff_U1_435312500 = CommUtil.ReadFromJson(config, "WideOff_U1_435312500");

                data.NarrowOn_U1_452562500 = CommUtil.ReadFromJson(config, "NarrowOn_U1_452562500");
                data.WideOn_U1_452562500 = CommUtil.ReadFromJson(config, "WideOn_U1_452562500");
                data.NarrowOff_U1_452562500 = CommUtil.ReadFromJson(config, "NarrowOff_U1_452562500");
                data.WideOff_U1_452562500 = CommUtil.ReadFromJson(config, "WideOff_U1_452562500");

                data.NarrowOn_U1_469812500 = CommUtil.ReadFromJson(config, "NarrowOn_U1_469812500");
                data.WideOn_U1_469812500 = CommUtil.ReadFromJson(config, "WideOn_U1_469812500");
                data.NarrowOff_U1_469812500 = CommUtil.ReadFromJson(config, "NarrowOff_U1_469812500");
                data.WideOff_U1_469812500 = CommUtil.ReadFromJson(config, "WideOff_U1_469812500");

                #endregion

                // Reached only when every read has succeeded, so a partly filled model is never
                // returned.
                return data;
            }
            catch (Exception ex)
            {
                // Any exception, from a missing file to a failed conversion, becomes null with no
                // detail kept, so callers must check for null before using the model.
                return null;
            }
        }

        /// <summary>
        /// Follows the same steps and reads the same key set as GetRB58File, into the same model
        /// type. A key added to or removed from one method has to be changed in the other for the
        /// two to stay equal.
        /// </summary>
        public static RB58_TunerModel GetRB58CpsFile(string path)
        {
            try
            {
                RB58_TunerModel data = new();
                // As in GetRB58File, the whole file is loaded and parsed when Build runs, so a bad
                // path or bad JSON goes straight to the catch.
                IConfigurationRoot config = new ConfigurationBuilder()
                    .AddJsonFile(path)
                    .Build();

                #region LabeledSwitch数据

                //发射功率Emission
                data.Power_Emission = CommUtil.ReadFromJson(config, "Power_Emission");

                //功率设置POWER A
                data.Power_U1_Power1 = CommUtil.ReadFromJson(config, "Power_U1_Power1");
                // These are the same Power_U1 keys, 1 to 9, as in GetRB58File; Power_U1_Power10 is
                // read separately below.
                data.Power_U1_Power2 = CommUtil.ReadFromJson(config, "Power_U1_Power2");
                data.Power_U1_Power3 = CommUtil.ReadFromJson(config, "Power_U1_Power3");
                data.Power_U1_Power4 = CommUtil.ReadFromJson(config, "Power_U1_Power4");
                data.Power_U1_Power5 = CommUtil.ReadFromJson(config, "Power_U1_Power5");
                data.Power_U1_Power6 = CommUtil.ReadFromJson(config, "Power_U1_Power6");
                data.Power_U1_Power7 = CommUtil.ReadFromJson(config, "Power_U1_Power7");
                data.Power_U1_Power8 = CommUtil.ReadFromJson(config, "Power_U1_Power8");
                data.Power_U1_Power9 = CommUtil.ReadFromJson(config, "Power_U1_Power9");

                //POWER B
                data.Power_U1_Power10 = CommUtil.ReadFromJson(config, "Power_U1_Power10");

                //信道带宽Channel BW
                data.Frequency_BandWidth = CommUtil.ReadFromJson(config, "Frequency_BandWidth");


                #endregion

                #region BlockNumericUpDown数值

                //频道数值=数值*25
                data.U1_Frequency = (decimal)CommUtil.ReadFromJson(config, "U1_Frequency");

                //话筒方式
                data.U1_Narrow_MIC = CommUtil.ReadFromJson(config, "U1_Narrow_MIC");
                // Narrow and wide variants are paired by suffix here exactly as in GetRB58File.
                data.U1_Narrow_tx = CommUtil.ReadFromJson(config, "U1_Narrow_tx");
                data.U1_Narrow_CTC = CommUtil.ReadFromJson(config, "U1_Narrow_CTC");
                data.U1_Narrow_CDC = CommUtil.ReadFromJson(config, "U1_Narrow_CDC");
                data.U1_Wide_MIC = CommUtil.ReadFromJson(config, "U1_Wide_MIC");
                data.U1_Wide_tx = CommUtil.ReadFromJson(config, "U1_Wide_tx");
                data.U1_Wide_CTC = CommUtil.ReadFromJson(config, "U1_Wide_CTC");
                data.U1_Wide_CDC = CommUtil.ReadFromJson(config, "U1_Wide_CDC");

                //灵敏度Threshold sensitivity
                data.VOX_Threshold = CommUtil.ReadFromJson(config, "VOX_Threshold");

                #endregion

                #region TextBox 配置信息

                // These tone values and Voltage and Level are read by key, with the same key names
                // as in GetRB58File.
                data.Tone_RxGain1 = CommUtil.ReadFromJson(config, "Tone_RxGain1");
                data.Tone_RxGain2 = CommUtil.ReadFromJson(config, "Tone_RxGain2");
                data.Tone_DACGain = CommUtil.ReadFromJson(config, "Tone_DACGain");
                data.Tone_ToneGain = CommUtil.ReadFromJson(config, "Tone_ToneGain");
                data.Tone_Reg = CommUtil.ReadFromJson(config, "Tone_Reg");

                data.Voltage = CommUtil.ReadFromJson(config, "Voltage");
                data.Level = CommUtil.ReadFromJson(config, "Level");

                #endregion

                #region 信噪比配置详情

                // These are grouped in fours per tuning point, with key suffixes and property
                // names that match one to one.
                data.NarrowOn_V1_136812500 = CommUtil.ReadFromJson(config, "NarrowOn_V1_136812500");
                data.WideOn_V1_136812500 = CommUtil.ReadFromJson(config, "WideOn_V1_136812500");
                data.NarrowOff_V1_136812500 = CommUtil.ReadFromJson(config, "NarrowOff_V1_136812500");
                data.WideOff_V1_136812500 = CommUtil.ReadFromJson(config, "WideOff_V1_136812500");

                data.NarrowOn_V1_146062500 = CommUtil.ReadFromJson(config, "NarrowOn_V1_146062500");
                data.WideOn_V1_146062500 = CommUtil.ReadFromJson(config, "WideOn_V1_146062500");
                data.NarrowOff_V1_146062500 = CommUtil.ReadFromJson(config, "NarrowOff_V1_146062500");
                data.WideOff_V1_146062500 = CommUtil.ReadFromJson(config, "WideOff_V1_146062500");

                data.NarrowOn_V1_155312500 = CommUtil.ReadFromJson(config, "NarrowOn_V1_155312500");
                data.WideOn_V1_155312500 = CommUtil.ReadFromJson(config, "WideOn_V1_155312500");
                data.NarrowOff_V1_155312500 = CommUtil.ReadFromJson(config, "NarrowOff_V1_155312500");
                data.WideOff_V1_155312500 = CommUtil.ReadFromJson(config, "WideOff_V1_155312500");

                data.NarrowOn_V1_164562500 = CommUtil.ReadFromJson(config, "NarrowOn_V1_164562500");
                data.WideOn_V1_164562500 = CommUtil.ReadFromJson(config, "WideOn_V1_164562500");
                data.NarrowOff_V1_164562500 = CommUtil.ReadFromJson(config, "NarrowOff_V1_164562500");
                data.WideOff_V1_164562500 = CommUtil.ReadFromJson(config, "WideOff_V1_164562500");

                data.NarrowOn_V1_173812500 = CommUtil.ReadFromJson(config, "NarrowOn_V1_173812500");
                data.WideOn_V1_173812500 = CommUtil.ReadFromJson(config, "WideOn_V1_173812500");
                data.NarrowOff_V1_173812500 = CommUtil.ReadFromJson(config, "NarrowOff_V1_173812500");
                data.WideOff_V1_173812500 = CommUtil.ReadFromJson(config, "WideOff_V1_173812500");

                // The U1 groups mirror the V1 groups above, keeping the same four-value layout.
                data.NarrowOn_U1_400812500 = CommUtil.ReadFromJson(config, "NarrowOn_U1_400812500");
                data.WideOn_U1_400812500 = CommUtil.ReadFromJson(config, "WideOn_U1_400812500");
                data.NarrowOff_U1_400812500 = CommUtil.ReadFromJson(config, "NarrowOff_U1_400812500");
                data.WideOff_U1_400812500 = CommUtil.ReadFromJson(config, "WideOff_U1_400812500");

                data.NarrowOn_U1_418062500 = CommUtil.ReadFromJson(config, "NarrowOn_U1_418062500");
                data.WideOn_U1_418062500 = CommUtil.ReadFromJson(config, "WideOn_U1_418062500");
                data.NarrowOff_U1_418062500 = CommUtil.ReadFromJson(config, "NarrowOff_U1_418062500");
                data.WideOff_U1_418062500 = CommUtil.ReadFromJson(config, "WideOff_U1_418062500");

                data.NarrowOn_U1_435312500 = CommUtil.ReadFromJson(config, "NarrowOn_U1_435312500");
                data.WideOn_U1_435312500 = CommUtil.ReadFromJson(config, "WideOn_U1_435312500");
                data.NarrowOff_U1_435312500 = CommUtil.ReadFromJson(config, "NarrowOff_U1_435312500");
                data.WideOff_U1_435312500 = CommUtil.ReadFromJson(config, "WideOff_U1_435312500");

                data.NarrowOn_U1_452562500 = CommUtil.ReadFromJson(config, "NarrowOn_U1_452562500");
                data.WideOn_U1_452562500 = CommUtil.ReadFromJson(config, "WideOn_U1_452562500");
                data.NarrowOff_U1_452562500 = CommUtil.ReadFromJson(config, "NarrowOff_U1_452562500");
                data.WideOff_U1_452562500 = CommUtil.ReadFromJson(config, "WideOff_U1_452562500");

                data.NarrowOn_U1_469812500 = CommUtil.ReadFromJson(config, "NarrowOn_U1_469812500");
                data.WideOn_U1_469812500 = CommUtil.ReadFromJson(config, "WideOn_U1_469812500");
                data.NarrowOff_U1_469812500 = CommUtil.ReadFromJson(config, "NarrowOff_U1_469812500");
                data.WideOff_U1_469812500 = CommUtil.ReadFromJson(config, "WideOff_U1_469812500");

                #endregion

                // The model is returned only after all reads have completed without an exception.
                return data;
            }
            catch (Exception ex)
            {
                // Failure of any kind gives null, so the caller cannot tell a missing file from a
                // single bad value.
                return null;
            }
        }

        /// <summary>
        /// 读取模板
        /// </summary>
        public static Hashtable ReadJsonFile_RB58Cps(string path)
        {
            // A new table is made on every call. Keys are the JSON section names and values are
            // stored as object, so callers must cast each value to the type used for its key
            // below.
            Hashtable hashtable = new Hashtable();
            try
            {
                JObject setjObj = new();
                // File.OpenText throws when the path does not exist, and the catch then turns that
                // into a null return instead of an empty table.
                using (StreamReader file = File.OpenText(path))
                {
                    using (JsonTextReader reader = new (file))
                    {
                        // The cast requires the file's root to be a JSON object; an array or
                        // scalar root throws InvalidCastException and the method returns null.
                        setjObj = (JObject)JToken.ReadFrom(reader);
                    }
                }

                #region 解析机器参数数据

                RB58_Para rB58_ParaData = new();
                // The JObject indexer returns C# null for an absent property, so the default
                // instance stays. An explicit JSON null is a token rather than C# null, so it
                // passes the check, and ToObject then yields null, which is what gets stored.
                JToken rB58_ParaData_jtoken = setjObj["RB58_ParaData"];
                if (rB58_ParaData_jtoken != null)
                {
                    rB58_ParaData = rB58_ParaData_jtoken.ToObject<RB58_Para>();
                }
                // Hashtable.Add throws on a duplicate key, while Remove does nothing when the key
                // is absent. Removing first means Add cannot fail if a key is already present.
                hashtable.Remove("RB58_ParaData");
                hashtable.Add("RB58_ParaData", rB58_ParaData);

                #endregion 解析机器参数数据

                #region 解析基本设置数据

                RB58_Settings rB58_SettingsData = new();
                JToken rB58_SettingsData_jtoken = setjObj["RB58_SettingsData"];
                if (rB58_SettingsData_jtoken != null)
                {
                    // If the section's shape does not fit RB58_Settings, deserialization throws.
                    // The whole method then returns null, and sections already parsed are lost
                    // too.
                    rB58_SettingsData = rB58_SettingsData_jtoken.ToObject<RB58_Settings>();
                }
                hashtable.Remove("RB58_SettingsData");
                hashtable.Add("RB58_SettingsData", rB58_SettingsData);

                #endregion 解析基本设置数据

                #region 34区域数据

                // RB58_ZoneList is used only for this section; the channel-type sections below all
                // share RB58_ChannelList.
                RB58_ZoneList rB58_Zone = new();
                JToken rB58_ZoneData_jtoken = setjObj["RB58_ZoneData"];
                if (rB58_ZoneData_jtoken != null)
                {
                    rB58_Zone = rB58_ZoneData_jtoken.ToObject<RB58_ZoneList>();
                }
                hashtable.Remove("RB58_ZoneData");
                hashtable.Add("RB58_ZoneData", rB58_Zone);

                #endregion

                #region 35区域频段频道参数数据

                // RB58_ChannelList is the target type for eight sections here: channel, US, EU,
                // VFO, group call, US group call, EU group call and the copy. A caller casting by
                // key can therefore use the same type for all of them.
                RB58_ChannelList rB58_ChannelData = new();
                JToken rB58_ChannelData_jtoken = setjObj["RB58_ChannelData"];
                if (rB58_ChannelData_jtoken != null)
                {
                    rB58_ChannelData = rB58_ChannelData_jtoken.ToObject<RB58_ChannelList>();
                }
                hashtable.Remove("RB58_ChannelData");
                hashtable.Add("RB58_ChannelData", rB58_ChannelData);

                #endregion

                #region 37区域非常规US 频段 频道参数数据

                // The US and EU channel sections are parsed independently of the main channel
                // section. One may be present while the other is missing, and the missing one gets
                // an empty default list.
                RB58_ChannelList rB58_USChannelData = new();
                JToken rB58_USChannelData_jtoken = setjObj["RB58_USChannelData"];
                if (rB58_USChannelData_jtoken != null)
                {
                    rB58_USChannelData = rB58_USChannelData_jtoken.ToObject<RB58_ChannelList>();
                }
                hashtable.Remove("RB58_USChannelData");
                hashtable.Add("RB58_USChannelData", rB58_USChannelData);

                #endregion

                #region 38区域非常规EU 频段 频道参数数据

                RB58_ChannelList rB58_EUChannelData = new();
                JToken rB58_EUChannelData_jtoken = setjObj["RB58_EUChannelData"];
                if (rB58_EUChannelData_jtoken != null)
                {
                    rB58_EUChannelData = rB58_EUChannelData_jtoken.ToObject<RB58_ChannelList>();
                }
                hashtable.Remove("RB58_EUChannelData");
                hashtable.Add("RB58_EUChannelData", rB58_EUChannelData);

                #endregion

                #region 39区域VFO 频道参数数据

                // The VFO channels come from their own key and are not merged with the main
                // channel list.
                RB58_ChannelList rB58_VFOChannelData = new();
                JToken rB58_VFOChannelData_jtoken = setjObj["RB58_VFOChannelData"];
                if (rB58_VFOChannelData_jtoken != null)
                {
                    rB58_VFOChannelData = rB58_VFOChannelData_jtoken.ToObject<RB58_ChannelList>();
                }
                hashtable.Remove("RB58_VFOChannelData");
                hashtable.Add("RB58_VFOChannelData", rB58_VFOChannelData);

                #endregion

                #region 44区域通播频道数据

                // The three group-call sections follow the same default-then-replace pattern under
                // their own keys.
                RB58_ChannelList rB58_GroupCallChannelData = new();
                JToken rB58_GroupCallChannelData_jtoken = setjObj["RB58_GroupCallChannelData"];
                if (rB58_GroupCallChannelData_jtoken != null)
                {
                    rB58_GroupCallChannelData = rB58_GroupCallChannelData_jtoken.ToObject<RB58_ChannelList>();
                }
                hashtable.Remove("RB58_GroupCallChannelData");
                hashtable.Add("RB58_GroupCallChannelData", rB58_GroupCallChannelData);

                #endregion 44区域

                #region 45区域非常规 US 通播频道数据

                RB58_ChannelList rB58_USGroupCallChannelData = new();
                JToken rB58_USGroupCallChannelData_jtoken = setjObj["RB58_USGroupCallChannelData"];
                if (rB58_USGroupCallChannelData_jtoken != null)
                {
                    rB58_USGroupCallChannelData = rB58_USGroupCallChannelData_jtoken.ToObject<RB58_ChannelList>();
                }
                hashtable.Remove("RB58_USGroupCallChannelData");
                hashtable.Add("RB58_USGroupCallChannelData", rB58_USGroupCallChannelData);

                #endregion

                #region 46区域非常规 EU 通播频道数据

                RB58_ChannelList rB58_EUGroupCallChannelData = new();
                JToken rB58_EUGroupCallChannelData_jtoken = setjObj["RB58_EUGroupCallChannelData"];
                if (rB58_EUGroupCallChannelData_jtoken != null)
                {
                    rB58_EUGroupCallChannelData = rB58_EUGroupCallChannelData_jtoken.ToObject<RB58_ChannelList>();
                }
                hashtable.Remove("RB58_EUGroupCallChannelData");
                hashtable.Add("RB58_EUGroupCallChannelData", rB58_EUGroupCallChannelData);

                #endregion

                #region 扫描频道配置信息

                // The scan section becomes a single RB58_Scan object, while the VFO scan section
                // below becomes a list type.
                RB58_Scan rB58_ScanData = new();
                JToken rB58_ScanData_jtoken = setjObj["RB58_ScanData"];
                if (rB58_ScanData_jtoken != null)
                {
                    rB58_ScanData = rB58_ScanData_jtoken.ToObject<RB58_Scan>();
                }
                hashtable.Remove("RB58_ScanData");
                hashtable.Add("RB58_ScanData", rB58_ScanData);

                #endregion

                #region VFO扫描参数配置

                RB58_VFOScanList rB58_VFOScanData = new();
                JToken rB58_VFOScanData_jtoken = setjObj["RB58_VFOScanData"];
                if (rB58_VFOScanData_jtoken != null)
                {
                    rB58_VFOScanData = rB58_VFOScanData_jtoken.ToObject<RB58_VFOScanList>();
                }
                hashtable.Remove("RB58_VFOScanData");
                hashtable.Add("RB58_VFOScanData", rB58_VFOScanData);

                #endregion

                #region 应急呼叫Emer设置

                // The emergency section is a single RB58_Emer object and gets a default instance
                // when the key is absent.
                RB58_Emer rB58_EmerData = new();
                JToken rB58_EmerData_jtoken = setjObj["RB58_EmerData"];
                if (rB58_EmerData_jtoken != null)
                {
                    rB58_EmerData = rB58_EmerData_jtoken.ToObject<RB58_Emer>();
                }
                hashtable.Remove("RB58_EmerData");
                hashtable.Add("RB58_EmerData", rB58_EmerData);

                #endregion

                #region NOAA频道

                // NOAA data is deserialized as RB58_NOAAList under the key RB58_NOAAData.
                RB58_NOAAList rB58_NOAAData = new();
                JToken rB58_NOAAData_jtoken = setjObj["RB58_NOAAData"];
                if (rB58_NOAAData_jtoken != null)
                {
                    rB58_NOAAData = rB58_NOAAData_jtoken.ToObject<RB58_NOAAList>();
                }
                hashtable.Remove("RB58_NOAAData");
                hashtable.Add("RB58_NOAAData", rB58_NOAAData);

                #endregion

                #region 拷贝频道数据

                RB58_ChannelList rB58_ChannelCopyData = new();
                // The JSON key is RB58_ChannelDataCopy, with Copy at the end, and the table uses
                // that same string. Looking it up as RB58_ChannelCopyData would find nothing.
                JToken rB58_ChannelCopyData_jtoken = setjObj["RB58_ChannelDataCopy"];
                if (rB58_ChannelCopyData_jtoken != null)
                {
                    rB58_ChannelCopyData = rB58_ChannelCopyData_jtoken.ToObject<RB58_ChannelList>();
                }
                hashtable.Remove("RB58_ChannelDataCopy");
                hashtable.Add("RB58_ChannelDataCopy", rB58_ChannelCopyData);

                #endregion

                // A successful call always returns a table with all fifteen section keys. Each key
                // holds the parsed section, a default instance when the section was absent, or
                // null when the file held an explicit JSON null.
                return hashtable;
            }
            catch (Exception ex)
            {
                // Any failure, whether in reading, the root cast or a single section's
                // deserialization, gives null rather than a partial table, so callers must
                // null-check before looking up keys.
                return null;
            }
        }
    }
}
