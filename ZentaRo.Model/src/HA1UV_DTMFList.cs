/*
 * Groups the DTMF sheets with settings shared by all of them, all as public fields. The sheet
 * count starts at one, the flags start off, the nullable codes start at 0 and the ID strings start
 * empty.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_DTMFList
    {
        public int DTMFSheetCount = 1;
        public List<HA1UV_DTMF> DTMFSheetList = new List<HA1UV_DTMF>();
        public bool IsShowANIEnable;
        public bool IsSideToneEnable;
        public int? AutoResetTime = 0;
        public int? DigitDelay = 0;
        public int? StunMode = 0;
        public int? PTTIDType = 0;
        public string CallID = string.Empty;
        public string StunID = string.Empty;
        public string ReviveID = string.Empty;
        public string BOT = string.Empty;
        public string EOT = string.Empty;

    }
}
