/*
 * Adapts the RT68Cps base to the RT668 radio by setting its type name and supplying RT668 info,
 * settings and channel types. It both reads these from a JSON object and builds defaults for a new
 * configuration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;

namespace CpsHelper.Spec;

public class RT668Cps : RT68Cps
{
    public RT668Cps()
    {
        RadioType = "RT668";
    }

    #region STATIC
    
    protected override Hashtable ThisTable(JObject jsonObjectStream)
    {
        var hashtable = new Hashtable();
        // Each GetItem result is reassigned to hashtable, so the three keys accumulate in one
        // table.
        hashtable = CommUtil.GetItem<RT668_Info>(hashtable, "ParaInfo", jsonObjectStream);
        hashtable = CommUtil.GetItem<RT668_Settings>(hashtable, "SettingsData", jsonObjectStream);
        // Channels are read as the base RT68_Channel list, unlike the RT668_Channel defaults
        // below.
        hashtable = CommUtil.GetItem<List<RT68_Channel>>(hashtable, "ChannelData", jsonObjectStream);
        return hashtable;
    }

    protected override RT68_Info ThisInfo()
    {
        return new RT668_Info();
    }

    protected override RT68_Settings ThisSettings()
    {
        return new RT668_Settings();
    }

    protected override List<RT68_Channel> ThisChannels()
    {
        var ret = new List<RT68_Channel>();
        for (int i = 0; i < 16; i++)
        {
            // Decimal keeps the 12.5 kHz steps exact in the strings: channel 0 is 446.00625 and
            // channel 15 is 446.19375.
            var freq = 446.00625m + i * 0.0125m;
            var item = new RT668_Channel()
            {
                ChannelSheetIndex = i,
                ChNum = i,
                ReciverFre = (double)freq,
                ReciverFreStr = freq.ToString(CultureInfo.InvariantCulture),
                ReciverValueIndex = "114.8",
                ReciverValueIndexStr = "114.8",
                LaunchFre = (double)freq,
                LaunchFreStr = freq.ToString(CultureInfo.InvariantCulture),
                LaunchValueIndex = "114.8",
                LaunchValueIndexStr = "114.8"
            };
            
            // Channels 8–15 switch both receive and transmit codes from 114.8 to D026N; channels
            // 0–7 keep 114.8.
            if (i >= 8)
            {
                item.ReciverValueIndex = "D026N";
                item.ReciverValueIndexStr = "D026N";
                item.LaunchValueIndex = "D026N";
                item.LaunchValueIndexStr = "D026N";
            }
            
            ret.Add(item);
        }
        return ret;
    }

    #endregion
}
