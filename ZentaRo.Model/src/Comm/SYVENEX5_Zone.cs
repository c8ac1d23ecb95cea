/*
 * Describes one SYVENEX5 zone: a 14-byte UTF-8 name, a 2-byte channel count and a 128-byte channel
 * block. The other members carry no ByteField and lie outside the byte layout.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec.Comm;

/// <summary>
/// SYVENEX5 zone list
/// </summary>
[ByteModel(0, 1170, 0, 2, 18, 144, 8)]
public class SYVENEX5_Zone
{
    [ByteField(true, 2, 2, 8)] public int? AreaNum { get; set; }

    public int? AreaSheetIndex { get; set; } = 0;

    [ByteField(0, 14, EncodingType.UTF8)] public string? AreaSheetName { get; set; }

    public string? AreaIndex { get; set; }

    [ByteField(14, 2)] public int? AreaChannelCount { set; get; }

    /// <summary>
    /// The channel block runs from byte 16 to byte 143, directly after the count at bytes 14 and
    /// 15.
    /// </summary>
    [ByteField(16, 128, true, 2)] public List<int> AreaChannelList { set; get; } = new List<int>();

    public string? AreaChannels { get; set; }

    public bool AreaSheeStatus = false;
    public bool IsEdit { get; set; }
    public string? ErrorMessage { get; set; }
}
