namespace ZentaRo.Pages
{
    /// <summary>
    /// Translation keys of the pages: each member gives its own name, the key that T() translates
    /// (HA1G Settings puts them in its option lists; HA1G Emer, as LanguageResource, and SYVENEX
    /// Settings, as TK, take nameof).
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// Each value equals its member name. Renaming a member changes the key that T() looks up,
        /// and translations stored under the old name stop matching.
        /// </summary>
        public static string AlarmCycle => nameof(AlarmCycle);
        public static string AlarmDuration => nameof(AlarmDuration);
        public static string AlarmInterval => nameof(AlarmInterval);
        public static string AlarmMICTime => nameof(AlarmMICTime);
        public static string AlarmMode => nameof(AlarmMode);
        public static string AlarmMode_Alarm => nameof(AlarmMode_Alarm);
        public static string AlarmMode_Call => nameof(AlarmMode_Call);
        public static string AlarmMode_Distant => nameof(AlarmMode_Distant);
        public static string AlarmMode_Local => nameof(AlarmMode_Local);
        public static string AlarmRevertCh => nameof(AlarmRevertCh);
        public static string AlarmRevertCh_None => nameof(AlarmRevertCh_None);
        public static string AlarmToneMode => nameof(AlarmToneMode);
        public static string AlarmToneMode_CTCSS_DCS => nameof(AlarmToneMode_CTCSS_DCS);
        public static string AlarmToneMode_CarrierWave => nameof(AlarmToneMode_CarrierWave);
        public static string AlarmType => nameof(AlarmType);
        public static string AlarmType_Regular => nameof(AlarmType_Regular);
        public static string AlarmType_Silent => nameof(AlarmType_Silent);
        public static string AlarmType_Siren => nameof(AlarmType_Siren);
        public static string BacklightTime_Close => nameof(BacklightTime_Close);
        public static string BacklightTime_Open => nameof(BacklightTime_Open);
        public static string BandSelection_BandA => nameof(BandSelection_BandA);
        public static string BandSelection_BandB => nameof(BandSelection_BandB);
        public static string ChannelDisplay_Channel => nameof(ChannelDisplay_Channel);
        public static string ChannelDisplay_Name => nameof(ChannelDisplay_Name);
        public static string ChannelType_Channel => nameof(ChannelType_Channel);
        public static string ChannelType_VFOFre => nameof(ChannelType_VFOFre);
        public static string EmerSheetName => nameof(EmerSheetName);
        public static string Infinite => nameof(Infinite);
        public static string LocalAlarmTone => nameof(LocalAlarmTone);
        public static string MIC_Low => nameof(MIC_Low);
        public static string MIC_Normal => nameof(MIC_Normal);
        public static string MIC_Strengthen => nameof(MIC_Strengthen);
        /// <summary>
        /// This names Id 0 of the menu exit delay list in HA1UV Settings.
        /// </summary>
        public static string MenuExitDelayTime_None => nameof(MenuExitDelayTime_None);
        public static string PowerOn_DesignatedChannel => nameof(PowerOn_DesignatedChannel);
        public static string PowerOn_LastActiveChannel => nameof(PowerOn_LastActiveChannel);
        public static string SaveFail => nameof(SaveFail);
        public static string SaveSuccessfully => nameof(SaveSuccessfully);
        public static string SpecifyChannel_AllChannel => nameof(SpecifyChannel_AllChannel);
        /// <summary>
        /// This names the zone Id 4095 entry, which offers every enabled channel.
        /// </summary>
        public static string SpecifyZone_AllZone => nameof(SpecifyZone_AllZone);
        public static string Status => nameof(Status);
        public static string StunMode_StunRx => nameof(StunMode_StunRx);
        public static string StunMode_StunTx => nameof(StunMode_StunTx);
        public static string StunMode_StunWakeUp => nameof(StunMode_StunWakeUp);
        public static string Tk_AlogMonitor => nameof(Tk_AlogMonitor);
        public static string Tk_EmergencyStart => nameof(Tk_EmergencyStart);
        public static string Tk_EmergencyStop => nameof(Tk_EmergencyStop);
        /// <summary>
        /// In HA1UV Settings this key appears in SkList2 as Id 12, and not in SkList1.
        /// </summary>
        public static string Tk_KEY_SIDE_PTT => nameof(Tk_KEY_SIDE_PTT);
        public static string Tk_KEY_SIGNAL_CALL => nameof(Tk_KEY_SIGNAL_CALL);
        public static string Tk_NoSet => nameof(Tk_NoSet);
        public static string Tk_PowerSwitch => nameof(Tk_PowerSwitch);
        public static string Tk_Radio => nameof(Tk_Radio);
        public static string Tk_Scan => nameof(Tk_Scan);
        public static string Tk_Squelch => nameof(Tk_Squelch);
        /// <summary>
        /// This names Id 0 of the battery mode list in HA1UV Settings.
        /// </summary>
        public static string ValueType_Close => nameof(ValueType_Close);
    }
}
