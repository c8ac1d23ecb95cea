/*
 * Holds one set of device-wide radio settings as plain auto-properties with no logic, so whatever
 * loads, edits or writes it decides what the values mean and their valid ranges. It carries the
 * same members and starting values as RB26H_Setting, plus extra voice, scan, alarm and audio
 * options, so code copying between the two must handle or drop those extras. The nullable ints
 * separate an unset value (null) from zero, while the bool flags cannot be unset and start as
 * false.
 */
namespace ZentaRo.Model.Spec
{
    public class RB48Plus_Setting
    {
        /// <summary>
        /// 密码-读写
        /// </summary>
        public string Password_ReadAndWrite { get; set; }
        public int? TimeOut { get; set; }
        /// <summary>
        /// The starting values here and on the next few lines (3, 2, 1 and 0) match RB26H_Setting;
        /// the other nullable ints and all strings start as null.
        /// </summary>
        public int? SquelchLevel { get; set; } = 3;
        /// <summary>
        /// VoxSwitch is an on/off flag separate from VoxLevel and VoxDelayTime further down, and
        /// nothing here ties them together.
        /// </summary>
        public bool VoxSwitch { get; set; }
        public int? BatteryMode { get; set; } = 2;
        public int? MICGain { get; set; } = 1;
        public int? VoicePrompts { get; set; } = 0;
        public int? WarnMode { get; set; }
        public int? QTTailMode { get; set; }
        public int? ChannelNum { get; set; }
        public bool BatterySave { get; set; }
        public bool KeyLock { get; set; }
        public int? DisplaySet { get; set; }
        public int? WxChannel { get; set; }
        public bool Roger { get; set; }
        public bool Beep { get; set; }
        public bool Scan { get; set; }
        public bool WeatherWarn { get; set; }
        public int? CallTone { get; set; }
        public bool Vibration { get; set; }
        public bool TalkAround { get; set; }
        public bool QtDisable { get; set; }
        public bool ChannelHide { get; set; }
        public bool CopyChannel { get; set; }
        public int? PriorityChannel { get; set; }
        public bool TxToneEnable { get; set; }
        public int? KeyLockMode { get; set; }
        public bool STE { get; set; }
        public int? ResetTime { get; set; }
        public int? GroupChannel { get; set; }
        public string BOT { get; set; }
        public string EOT { get; set; }
        public bool PTTAck { get; set; }
        public int? VoxLevel { get; set; }
        public int? VoxDelayTime { get; set; }
        public int? Sk1_Long { get; set; }
        public int? SK2_Long { get; set; }
        public bool RemoveCTDCS { get; set; }
        public bool LowBatteryWarning { get; set; }
        /// <summary>
        /// 扫描模式
        /// </summary>
        public int? ScanMode { set; get; }
        /// <summary>
        /// 跳频
        /// </summary>
        public bool SweepFreq { set; get; }
        /// <summary>
        /// 专用码
        /// </summary>
        public int? SpecCode { set; get; }
        /// <summary>
        /// 市场区域
        /// </summary>
        public int? SaleArea { set; get; }
        /// <summary>
        /// 发射报警模式
        /// </summary>
        public int? AlarmMode { set; get; }
        /// <summary>
        /// 降噪
        /// </summary>
        public bool ReduceNoise { set; get; }
        /// <summary>
        /// AI 音频
        /// </summary>
        public bool AIAudio { set; get; }
        /// <summary>
        /// ScanInterval, like ScanMode, starts as null, so a freshly built settings object has no
        /// scan values until they are assigned.
        /// </summary>
        public int? ScanInterval { set; get; }
    }
}
