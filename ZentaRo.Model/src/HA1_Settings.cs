/*
 * Holds general radio settings as non-nullable int and bool properties, so no member can be null;
 * initializers give most of them their starting value.
 */
using CsvHelper.Configuration.Attributes;
using System.Data.Common;

namespace ZentaRo.Model.Spec;

public class HA1_Settings
{
    public int Band { get; set; } = 1;
    public int PowerSavingMode { get; set; } = 1;
    /// <summary>
    /// The power-on selections, MenuExitDelayTime, NOAAChannel and ChannelDisplay have no
    /// initializer and start at 0.
    /// </summary>
    public int BandA_PowerOn { get; set; }
    public int AreaA_PowerOn { get; set; }
    public int BandB_PowerOn { get; set; }
    public int BandC_PowerOn { get; set; }
    public bool IsTouchTone { get; set; } = true;
    public int MenuExitDelayTime { get; set; }
    public int PowerSavingDelayTime { get; set; } = 1;
    public int MIC { get; set; } = 1;
    public bool IsTransmissionTone { get; set; } = false;
    public bool IsTransmissionEndTone { get; set; } = false;
    public int StunMode { get; set; } = 0;
    public int Vox_Threshold { get; set; } = 0;
    public int Vox_DelayTime { get; set; } = 1;
    public int Language { get; set; } = 0;
    public int BacklightBrightness { get; set; } = 11;
    public int FreStep { get; set; } = 1;
    public int BacklightTime { get; set; } = 0;
    public int CallTone { get; set; } = 0;
    public int NOAAChannel { get; set; }
    public int ChannelDisplay { get; set; }


}
