using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec.Comm;

/// <summary>
/// SYVENEX5 VFO scan list
/// </summary>
[ByteModel(0, 30, 0, 2, 6, 12, 2)]
public class SYVENEX5_VFOScan
{
    /// <summary>
    /// Each VFO scan record is 30 bytes; the bit-split fields at the start follow the same layout
    /// as in SYVENEX5_Scan but begin at byte 0.
    /// </summary>
    [ByteField(true, 2, 2, 2)] public int? ScanNum { get; set; }

    public int? ScanSheetIndex { get; set; } = 0;

    public string? Index { get; set; }

    [ByteField(0, 1, 4, 4, EncodingType.UTF8)]
    public int? SpecifyTransmitChannel { get; set; } = 0;

    public string? SpecifyTransmitChannelName { get; set; }

    [ByteField(0, 1, 0, 4, EncodingType.UTF8)]
    public int? ScanStayConditions { get; set; } = 0;

    public string? ScanStayConditionsName { get; set; }

    [ByteField(1, 1, 4, 4, EncodingType.UTF8)]
    public int? HangTime { get; set; } = 0;

    public string? HangTimeName { get; set; }

    [ByteField(1, 1, 3, 1, EncodingType.UTF8)]
    public bool IsTalkback { get; set; }

    public string? IsTalkbackName { get; set; }
    
    /// <summary>
    /// ScanStartCondition is an int but takes only bit 2 of byte 1, next to IsTalkback in bit 3.
    /// </summary>
    [ByteField(1, 1, 2, 1, EncodingType.UTF8)]
    public int? ScanStartCondition { set; get; } = 0;

    [ByteField(2, 1)] public int? ScanMode { get; set; } = 0;

    /// <summary>
    /// The start frequency takes bytes 3 to 6 and the end frequency bytes 7 to 10; the Str copies
    /// default to the same 136 and 480 with five decimals and have no byte position.
    /// </summary>
    [ByteField(3, 4)] public double? VHFFreq_Start { get; set; } = 136;

    public string? VHFFreq_StartStr { get; set; } = "136.00000";

    [ByteField(7, 4)] public double? VHFFreq_End { get; set; } = 480;

    public string? VHFFreq_EndStr { get; set; } = "480.00000";
}
