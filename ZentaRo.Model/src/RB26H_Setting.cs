/*
 * Holds one set of device-wide radio settings as plain auto-properties with no logic, so whatever
 * fills or reads it decides what each value means and its valid range. The nullable ints let a
 * caller tell an unread or unset value (null) apart from zero, while the bool flags can only be
 * true or false and start as false.
 */
namespace ZentaRo.Model.Spec
{
    public class RB26H_Setting
    {
        public string Password_ReadAndWrite { get; set; }
        public int? TimeOut { get; set; }
        /// <summary>
        /// Only these four numeric settings start with a value on construction (3, 2, 1 and 0);
        /// every other nullable int and every string starts as null.
        /// </summary>
        public int? SquelchLevel { get; set; } = 3;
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
        public int? SaleArea { get; set; }
    }
}
