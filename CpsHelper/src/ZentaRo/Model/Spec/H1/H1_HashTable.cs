/*
 * Holds all H1 settings sections in one object through public get/set properties. Sections that
 * occur once are single objects, and repeated records such as zones, channels, contacts, scan
 * lists and roam entries are lists. Nothing is initialized or validated here, so callers must
 * assign each section before reading it.
 */
using System.Collections.Generic;
using CpsHelper.Spec.H1.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.H1.Menu;

using ZentaRo.Model.Spec.H1.List;

namespace ZentaRo.Model.Spec.H1
{
    public class H1_HashTable
    {
        public H1_RedioInfo H1_RedioInfo { get; set; }
        public H1_SetRadio H1_SetRadio { get; set; }
        public H1_FuncCtrl H1_FuncCtrl { get; set; }
        public H1_KeyOpt H1_KeyOpt { get; set; }
        public List<H1_OneTouchCall> H1_OneTouchCall { get; set; }
        public H1_MicVox H1_MicVox { get; set; }
        public H1_MenuData H1_MenuData { get; set; }
        public H1_SetUI H1_SetUI { get; set; }
        public H1_IndicateUI H1_IndicateUI { get; set; }
        public H1_CommSetOther H1_CommSetOther { get; set; }
        public H1_AprsParams H1_AprsParams { get; set; }
        public H1_AprsDigit H1_AprsDigit { get; set; }
        public H1_AprsSimulate H1_AprsSimulate { get; set; }

        /// <summary>
        /// Zones and channels are separate lists, and nothing in this class links a zone to its
        /// channels.
        /// </summary>
        public List<H1_Zone> H1_ZoneList { get; set; }
        public List<H1_Channel> H1_ChannelList { get; set; }

        public H1_DMRSetting H1_DMRSetting { get; set; }
        public List<H1_EncryptInfo> H1_EncryptInfoList { get; set; }
        public List<H1_RxGroups> H1_RxGroupsList { get; set; }
        public H1_TalkAlias H1_TalkAlias { get; set; }
        public H1_Recode H1_Recode { get; set; }
        public H1_Radio H1_Radio { get; set; }
        public List<H1_DTMFSystem> H1_DTMFSystemList { get; set; }
        public List<H1_DTMFContact> H1_DTMFContactList { get; set; }
        public List<H1_Scan> H1_ScanList { get; set; }
        public H1_SingleWorker H1_SingleWorker { get; set; }            //　单人值守
        public List<H1_DigitalSystem> H1_DigitalSystemList { get; set; }

        public List<H1_QuickText> H1_QuickTextList { get; set; }
        /// <summary>
        /// Favorites use the same element type as the full contact list below but are a separate
        /// list, so this class never copies an entry from one list to the other.
        /// </summary>
        public List<H1_DMRContact> H1_FavoriteContact { get; set; }
        public List<H1_DMRContact> H1_DMRContact { get; set; }
        //20241203 add PowerOption
        public H1_PowerOption H1_PowerOption { get; set; }              //电量显视方式

        public List<H1_RadioID> H1_RadioIDList { get; set; }            //自身ID

        public List<H1_5ToneInfo> H1_Tone5List { get; set; }

        public List<H1_2ToneSystem> H1_Tone2SysList { get; set; }

        public List<H1_Roam> H1_RoamList { get; set; }

        //20250311 add 总号码
        public H1NewDataModel.StGroupNumberInfo? H1_NewTotalNumInfo { get; set; }

        /// <summary>
        /// Nullable, so an unset option (null) stays distinct from an explicit value of 0.
        /// </summary>
        public byte? RadioTypeOption1 { get; set; }
    }
}
