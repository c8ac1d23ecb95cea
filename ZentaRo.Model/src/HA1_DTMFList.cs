/*
 * Pairs a list of DTMF sheets and their indexes, with a count starting at 1, with options shared
 * across sheets; the string options start empty, not null.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1_DTMFList
    {
        public int DTMFSheetCount = 1;
        public List<int> DTMFSheetIndexList = new List<int>();
        //信道数据
        public List<HA1_DTMF> DTMFSheetList= new List<HA1_DTMF>();        
        /// <summary>
        /// Numeric options have no initializer and start at 0.
        /// </summary>
        public int AutoResetTime;
        public int DigitDelay;
        public int StunMode;
        public bool IsShowANIEnable;
        public bool IsSideToneEnable;
        public int PTTIDType;
        public string CallID = string.Empty;
        public string StunID = string.Empty;
        public string ReviveID = string.Empty;
        public string BOT = string.Empty;
        public string EOT = string.Empty;       
    }
}
