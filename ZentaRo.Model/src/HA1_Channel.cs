/*
 * Holds one channel's settings as properties, except the sheet name, which is a public field;
 * unset values start at 0 or false.
 */
namespace ZentaRo.Model.Spec
{
    public class HA1_Channel
    {
        public string ChannelSheetName = string.Empty;
        public int BandWidth { get; set; }
        public int ChannelPower { get; set; }
        public int TailElimination { get; set; }
        /// <summary>
        /// ReceiveSquelchMode and LaunchTime are the only properties with non-zero defaults, 4 and
        /// 36.
        /// </summary>
        public int ReceiveSquelchMode { get; set; } = 4;
        public int LaunchTime { get; set; } = 36;
        public decimal ReciverFre { get; set; }
        public decimal LaunchFre { get; set; }
        public int LaunchPermissions { get; set; }
        /// <summary>
        /// Despite its Is prefix this is an int, not a bool like the three flags after it.
        /// </summary>
        public int IsOffline_ReversalEnable { get; set; }
        public bool IsScrambleEnable { get; set; }//ScramblerEnable
        public bool IsCompandingEnable { get; set; }//Companding
        public bool IsVoxEnable { get; set; }
        public int Auto_Scan { get; set; }
        public int Scan_System { get; set; }
        public int Emer_System { get; set; }
        public int DTMF_System { get; set; }
    }
}
