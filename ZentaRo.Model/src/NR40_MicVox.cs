/*
 * Stores microphone, speaker and link settings: four switches that start false, both gains
 * starting at 8, and two link times starting at 0.
 */
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    public class NR40_MicVox
    {
        public bool BluetoothSwitch { get; set; }
        public bool LocalMIC { get; set; } = false;
        public bool LocalSpk { get; set; } = false;
        public bool PTT_Hold { get; set; } = false;

        public int? MIC_gain { get; set; } = 8;

        public int? Spk_gain { get; set; } = 8;
        public int? LinkHoldingTime { get; set; } = 0;
        public int? LinkLatencyTime { get; set; } = 0;
    }
}
