/*
 * Plain data holders, each pairing a list of radio setting entries with a separate sheet count,
 * and the DTMF holder also carries shared signalling options. No methods exist, so callers fill
 * and read the public fields directly.
 */
using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1G_ChannelList
    {
        /// <summary>
        /// Starts at 1 while the list starts empty, and no code here keeps the two in step.
        /// </summary>
        public int ChannelSheetCount = 1;
        public List<HA1G_Channel> ChannelSheetList = new List<HA1G_Channel>();
    }
    public class HA1G_DTMFList
    {
        public int DTMFSheetCount = 1;
        public List<HA1G_DTMF> DTMFSheetList = new List<HA1G_DTMF>();
        public bool IsShowANIEnable = false;
        public bool IsSideToneEnable = false;
        /// <summary>
        /// These nullable settings start at 0, not null, so null only appears if a caller assigns
        /// it.
        /// </summary>
        public Nullable<int> AutoResetTime = 0;
        public Nullable<int> DigitDelay = 0;
        public Nullable<int> StunMode = 0;
        public Nullable<int> PTTIDType = 0;
        public string CallID = String.Empty;
        public string StunID = String.Empty;
        public string ReviveID = String.Empty;
        public string BOT = String.Empty;
        public string EOT = String.Empty;
    }
    public class HA1G_EmerList
    {
        public int AlarmSheetCount = 1;
        public List<HA1G_Emer> EmerSheetList = new List<HA1G_Emer>();
    }
    public class HA1G_ScanList
    {
        public int ScanSheetCount = 1;
        public List<HA1G_Scan> ScanSheetList = new List<HA1G_Scan>();
    }
    public class HA1G_ZoneList
    {
        public int AreaSheetCount = 1;
        public List<HA1G_Zone> AreaSheetList= new List<HA1G_Zone>();
    }
}
