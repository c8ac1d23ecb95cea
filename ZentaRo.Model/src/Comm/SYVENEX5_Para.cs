/*
 * Maps the SYVENEX5 basic parameter block, 78 bytes per ByteModel, onto properties. These are an
 * ASCII machine code and serial number of 16 bytes each, raw hardware, firmware and software
 * version byte arrays, start and end frequencies as 4-byte values, and a one-byte sale area.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec.Comm;

/// <summary>
/// SYVENEX5 Basic param
/// </summary>
[ByteModel(0, 78)]
public class SYVENEX5_Para
{
    [ByteField(0, 16, EncodingType.ASCII)]
    public string? MachineCode { get; set; } = "Syvenex5";

    [ByteField(32, 2)] public byte[]? HardwareVersion { get; set; }

    [ByteField(68, 2)] public byte[]? FirmwareVersion { get; set; }

    [ByteField(70, 4)] public byte[]? SoftwareVer { get; set; }

    /// <summary>
    /// HardwareVersionStr, FrequencyStart, FrequencyEnd, FirmwareVersionStr, SoftwareVersion and
    /// the two mode fields carry no ByteField, so they sit outside the byte layout beside the
    /// mapped raw values.
    /// </summary>
    public string? HardwareVersionStr { get; set; } = "V1.0";

    [ByteField(34, 16, EncodingType.ASCII)]
    public string? SerialNumber { get; set; } = "";

    [ByteField(50, 4)] public double? Freq_Start { get; set; } = 136;

    public double? FrequencyStart { get; set; } = 136;

    [ByteField(54, 4)] public double? Freq_End { get; set; } = 480;

    public double? FrequencyEnd { get; set; } = 480;

    [ByteField(59, 1)] public int? SaleArea { get; set; } = 1;

    public string? FirmwareVersionStr { get; set; } = "V1.0";
    public string? SoftwareVersion { get; set; }
    public int? DigitalMode = 0;
    public int? AnalogMode = 0;
}
