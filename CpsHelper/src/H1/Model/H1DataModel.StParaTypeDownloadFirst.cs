using CpsHelper.Spec.H1.Enum;

namespace CpsHelper.Spec.H1.Model;

public partial class H1DataModel
{
    /// <summary>
    /// Block type byte of the old "e6f5"/"e5f6" read and write frames. The blocks are the ones
    /// CloneTypeEnum lists, in the same order, so each takes its CloneTypeEnum value (the book
    /// contacts are read as DMRContactlist + 1, Clone_Book_Contact).
    /// </summary>
    public enum StParaTypeDownloadFirst
    {
        /// <summary>
        /// Each value is taken from CloneTypeEnum, so renumbering or reordering that enum changes
        /// the type byte sent in frames. A new block needs a CloneTypeEnum member first.
        /// </summary>
        StParaDownloadFirst_SysConst_Config = CloneTypeEnum.Clone_RadioInfo,
        StParaDownloadFirst_2KitDetectProp = CloneTypeEnum.Clone_2ToneSys,
        StParaDownloadFirst_2KitDetectPROP_AddTone = CloneTypeEnum.Clone_2ToneContact,
        StParaDownloadFirst_2KitDetectPropDTMFTone = CloneTypeEnum.Clone_2ToneFeature,
        StParaDownloadFirst_5KitDetectProp_AddTone = CloneTypeEnum.Clone_5ToneInfo,
        StParaDownloadFirst_2KitDetectionTone_Aliases = CloneTypeEnum.Clone_ToneAlias,
        StParaDownloadFirst_2KitDetectionTone_message = CloneTypeEnum.Clone_ToneInfo,
        StParaDownloadFirst_MDC1200DetProp_MDC1200 = CloneTypeEnum.Clone_MDC1200_Sys,
        StParaDownloadFirst_MDC1200DetProp_MDC1200_AddTone = CloneTypeEnum.Clone_MDC1200_Contact,
        StParaDownload_MDC1200EE_MDC1200Tone = CloneTypeEnum.Clone_MDC1200_CallInfo,
        StParaDownloadFirst_DTMFDetectProp_DTMF = CloneTypeEnum.Clone_DTMF_Sys,
        StParaDownloadFirst_DTMFDetProp_DTMF_AddTypes = CloneTypeEnum.Clone_DTMF_Contact,
        StParaDownloadFirst_WakeUpMDC1200Contactor_Contactor = CloneTypeEnum.Clone_AnalogBook,
        StParaDownloadFirst_CustomizedSetting = CloneTypeEnum.Clone_CommonSet,
        StParaDownloadFirst_UserCustomizedWritingParams = CloneTypeEnum.Clone_OneTouchCall,
        StParaDownloadFirst_FMChannelConfiguration = CloneTypeEnum.Clone_FM_Channel,
        StParaDownloadFirst_WritingParamsdefinedBySelf = CloneTypeEnum.Clone_QuickText,
        StParaDownloadFirst_JobCards = CloneTypeEnum.Clone_WorkerOrder,
        StParaDownloadFirst_FMChannelConfigurationDefine = CloneTypeEnum.Clone_FM_Config,
        StParaDownloadFirst_UserCustomizedSettingDMR = CloneTypeEnum.Clone_DMR_Basic,
        StParaDownloadFirst_LoneWorkerManDownConfiguration = CloneTypeEnum.Clone_LoneWork_ManDown,
        StParaDownloadFirst_EmergencyGroup = CloneTypeEnum.Clone_AnaEmgSys,
        StParaDownloadFirst_DigitalEmergencyConfigure = CloneTypeEnum.Clone_DigEmgSys,
        StParaDownloadFirst_RadioIDlist = CloneTypeEnum.Clone_RadioId,
        StParaDownloadFirst_Roaming = CloneTypeEnum.Clone_RoamList,
        StParaDownloadFirst_RXgroupcall = CloneTypeEnum.Clone_RxGroupList,
        StParaDownloadFirst_Scanlist = CloneTypeEnum.Clone_ScanList,
        StParaDownloadFirst_encryptionInfomation = CloneTypeEnum.Clone_Encrypt,
        /// <summary>
        /// The names do not always say which block they carry. This one carries the channel list
        /// flag, and the next carries the channel info.
        /// </summary>
        StParaDownloadFirst_Channel = CloneTypeEnum.Clone_ChannelListFlag,
        StParaDownloadFirst_ReadMemory = CloneTypeEnum.Clone_ChannelInfo,
        StParaDownloadFirst_CmdZonelist = CloneTypeEnum.Clone_ZoneList,
        StParaDownloadFirst_BandAVFO = CloneTypeEnum.Clone_BandA_VFO,
        StParaDownloadFirst_CmdBandBVFO = CloneTypeEnum.Clone_BandB_VFO,
        StParaDownloadFirst_CustomMenu = CloneTypeEnum.Clone_MenuConvert,
        StParaDownloadFirst_MyContact = CloneTypeEnum.Clone_FavoriteContactList,
        /// <summary>
        /// Its place follows CloneTypeEnum, not the other 2-tone members.
        /// </summary>
        StParaDownloadFirst_2KitDetectPROPTone_Aliases = CloneTypeEnum.Clone_2ToneFeatureAlias,
        StParaDownloadFirst1_DMRContactlist = CloneTypeEnum.Clone_DMR_Contact,
        StParaDownloadFirst_AutoRptFreq = CloneTypeEnum.Clone_AutoRptFreq,
        StParaDownloadFirst_CmdAPRS = CloneTypeEnum.Clone_AprsInfo,
    }
}
