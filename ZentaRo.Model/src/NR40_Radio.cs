/*
 * Groups a VFO value held as a nullable double plus string, two channel numbers, a monitor flag
 * and a list of NR40_FMFreq rows that starts null.
 */
using System;
using System.Collections.Generic;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    public class NR40_Radio
    {
        public Double? VFOChannel { get; set; }
        
        public String VFOChannelStr { get; set; }
        
        public int? RadioChannel { get; set; }

        public int? RadioMemoryChannel { get; set; }

        public Boolean Radiomonitor { get; set; }

        public List<NR40_FMFreq> FMFreqList { get; set; }



    }
}
