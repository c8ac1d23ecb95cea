namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Keys of the tables the Cps classes fill (MivaVik_ReadAndWrite.hashTable, RA88Cps.RA88_Table).
    /// </summary>
    public static class DataKeyName
    {
        public const string RA88_ChannelData = "RA88_ChannelData";
        public const string RA88_ScanData = "RA88_ScanData";
        public const string RA89_BandData = "RA89_BandData";
        public const string RB48Plus_ChannelData = "RB48Plus_ChannelData";
        public const string RB48Plus_SettingData = "RB48Plus_SettingData";
    }
}
