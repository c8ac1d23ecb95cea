/*
 * Holds microphone, speaker and Bluetooth link options. Both gains start at 8, both link times
 * start at 0, and every flag starts false.
 */
namespace ZentaRo.Model.Spec
{
    public class H1_MicVox
    {
        public int? MIC_gain { get; set; } = 8;
        public int? Spk_gain { get; set; } = 8;
        public bool BluetoothSwitch { get; set; }
        public bool LocalMIC { get; set; }
        public int? LinkHoldingTime { get; set; } = 0;
        public int? LinkLatencyTime { get; set; } = 0;
        public bool LocalSpk { get; set; }
        public bool PTT_Hold { get; set; }
    }
}
