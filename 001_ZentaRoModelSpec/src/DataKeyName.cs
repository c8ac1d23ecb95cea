namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Keys of the tables the MV Cps classes fill (MivaVik_ReadAndWrite.hashTable).
    /// </summary>
    public static class DataKeyName
    {
        public const string RA89_BandData = "RA89_BandData";
        public const string RB48Plus_ChannelData = "RB48Plus_ChannelData";
        public const string RB48Plus_SettingData = "RB48Plus_SettingData";
    }
}
