namespace CpsHelper.Spec.SYVENEX5.Enum;

/// <summary>
/// Keys of the SYVENEX5 sections in the shared table (used by name through ToString()).
/// </summary>
public enum SendOrWriteConstEnum
{
    SYVENEX5_ParaData,
    SYVENEX5_SettingData,
    SYVENEX5_ZoneData,
    SYVENEX5_ChannelData,
    SYVENEX5_USChannelData,
    SYVENEX5_EUChannelData,
    SYVENEX5_ScanData,
    SYVENEX5_VFOScanData,
    SYVENEX5_EmerData,
    SYVENEX5_NOAAData,
    SYVENEX5_CommissioningData,
}
