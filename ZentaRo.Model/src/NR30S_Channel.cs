/*
 * Carries one NR30S channel row as settable properties with no logic of its own. Most settings
 * appear twice, once as a typed value (a nullable number or a bool) and once as a String
 * companion. Code that fills or reads a row must keep each pair in step, because nothing here
 * links them.
 */
using System;
using ZentaRo.Model.Attribute;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// The attribute arguments are metadata only. They change nothing in this class and matter only
    /// to code that reads the attribute.
    /// </summary>
    [ByteModel(0,480,0,16,30)]
    public class NR30S_Channel
    {
        public int? ChannelSheetIndex { get; set; }

        public String Index { get; set; }

        public Boolean Status { get; set; }

        public int? ChNum { get; set; }
        

        /// <summary>
        /// Frequencies are nullable doubles, so null means no value was set and is distinct from 0.
        /// </summary>
        public double? ReciverFre { get; set; }

        public String ReciverFreStr { get; set; }

        public double? LaunchFre { get; set; }

        public String LaunchFreStr { get; set; }

        public int? BandWidth { get; set; }

        public String BandWidthStr { get; set; }

        public Boolean BandWidthFixed { get; set; }


        public int? ChannelPower { get; set; }

        public String ChannelPowerStr { get; set; }

        public Boolean PowerFixed { get; set; }


        public String ReciverValueIndex { get; set; }

        public String ReciverValueIndexStr { get; set; }

        public String LaunchValueIndex { get; set; }

        public String LaunchValueIndexStr { get; set; }


        public int? Audio { get; set; }

        public String AudioStr { get; set; }

        public Boolean BusyLock { get; set; }

        public String BusyLockStr { get; set; }


        public Boolean Companding { get; set; }

        public String CompandingStr { get; set; }


        public int? ScanAdd { get; set; }

        public String ScanAddStr { get; set; }


        public Boolean SpecCode { get; set; }

        public String SpecCodeStr { get; set; }


        public Boolean ScrambleEnable { get; set; }

        public String ScrambleEnableStr { get; set; }

        public int? Scramble { get; set; }

        public String ScrambleStr { get; set; }


        public int? SweepFreq { get; set; }


        public Boolean IsEdit { get; set; }

    }
}
