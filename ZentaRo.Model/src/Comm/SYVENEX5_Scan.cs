/*
 * Describes one SYVENEX5 scan list entry as a 156-byte record. It holds a 14-byte UTF-8 name, two
 * packed setting bytes, a member count, transmit and priority channels, the scan mode and a
 * 128-byte member block. The Name strings, IsEdit, ErrorMessage and ScanStatus have no ByteField
 * and stay outside the layout.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec.Comm;

/// <summary>
/// SYVENEX5 scan list
/// </summary>
[ByteModel(0, 156, 0, 2, 4, 152, 1)]
public class SYVENEX5_Scan
{
    [ByteField(true, 2, 2, 1)] public int? ScanNum { get; set; }

    public int? ScanSheetIndex { get; set; } = 0;

    [ByteField(0, 14, EncodingType.UTF8)] public string? ScanSheetName { get; set; } = string.Empty;

    public string? Index { get; set; }

    public bool ScanStatus = false;

    /// <summary>
    /// Byte 14 is split into nibbles: SpecifyTransmitChannel takes bits 4 to 7 and
    /// ScanStayConditions bits 0 to 3, so each holds 0 to 15.
    /// </summary>
    [ByteField(14, 1, 4, 4, EncodingType.UTF8)]
    public int? SpecifyTransmitChannel { get; set; } = 0;

    public string? ScanStatusName { get; set; }

    public string? SpecifyTransmitChannelName { get; set; }

    [ByteField(14, 1, 0, 4, EncodingType.UTF8)]
    public int? ScanStayConditions { get; set; } = 0;

    public string? ScanStayConditionsName { get; set; }

    /// <summary>
    /// Byte 15 holds HangTime in bits 4 to 7 and IsTalkback at bit 3, and bits 0 to 2 are not
    /// mapped.
    /// </summary>
    [ByteField(15, 1, 4, 4, EncodingType.UTF8)]
    public int? HangTime { get; set; } = 0;

    public string? HangTimeName { get; set; }

    [ByteField(15, 1, 3, 1, EncodingType.UTF8)]
    public bool IsTalkback { get; set; }

    public string? IsTalkbackName { get; set; }

    [ByteField(16, 1)] public int ChannelsNum { get; set; }

    [ByteField(24, 128, true, 2)] public List<int> Channels { get; set; } = new List<int>();

    public string? ChannelMembers { get; set; }

    [ByteField(17, 2)] public int? TransmitChannel { get; set; } = 0;

    public string? TransmitChannelName { get; set; }

    /// <summary>
    /// Both priority channels default to 65535, which sets every bit of their two bytes.
    /// </summary>
    [ByteField(19, 2)] public int? PriorityChannel1 { get; set; } = 65535;

    public string? PriorityChannel1Name { get; set; }

    [ByteField(21, 2)] public int? PriorityChannel2 { get; set; } = 65535;

    public string? PriorityChannel2Name { get; set; }

    [ByteField(23, 1)] public int? ScanMode { get; set; } = 0;
    public string? ScanModeName { get; set; }

    public bool IsEdit { get; set; }
    public int? ScanList { get; set; }
    public string? ErrorMessage { get; set; }
}
