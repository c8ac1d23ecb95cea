/*
 * Groups radio-wide NR30S settings as settable properties with no logic. Nullable ints hold option
 * selections, where null means unset. A few start with defaults: sale area 0, squelch 3, battery
 * mode 2, mic gain 1 and voice prompts 0.
 */
using System;

namespace ZentaRo.Model.Spec
{
    public class NR30S_Setting
    {
        public string Password_ReadAndWrite { get; set; }

        public int? SaleArea { get; set; } = 0;

        public int? TimeOut { get; set; }

        public int? WarnMode { get; set; }

        public int? SquelchLevel { get; set; } = 3;

        public int? QTTailMode { get; set; }

        public int? BatteryMode { get; set; } = 2;

        public int? ChannelNum { get; set; }

        public int?  DisplaySet { get; set; }

        public int? WxChannel { get; set; }

        public int?  MenuExit { get; set; }

        public int? ResetTime { get; set; }

        public int? MICGain { get; set; } = 1;

        public int? VoicePrompts { get; set; } = 0;

        public int? CallTone { get; set; }

        public int? PriorityChannel { get; set; }

        public int? KeyLockMode { get; set; }


        


        /// <summary>
        /// The Boolean switches are not nullable, so every one starts false on a new instance, and
        /// there is no unset state to tell apart from off.
        /// </summary>
        public Boolean BatterySave { get; set; }

        public Boolean KeyLock { get; set; }

        public Boolean ChannelLock { get; set; }

        public Boolean NoiseReduce { get; set; }

        public Boolean CTDCSEnable { get; set; }

        public Boolean Beep { get; set; }

        public Boolean WeatherWarn { get; set; }

        public Boolean Offline { get; set; }

        public Boolean QtDisable { get; set; }

        public Boolean TxToneEnable { get; set; }

        public int? GroupChannel { get; set; }

        public Boolean PTTAck { get; set; }

        public int? VoxLevel { get; set; }

        public int? VoxDelayTime { get; set; }

        public Boolean VOXEnable { get; set; }

        /// <summary>
        /// Each programmable key has separate short-press and long-press entries, each held as its
        /// own nullable int.
        /// </summary>
        public int? PF1_Short { get; set; }

        public int? PF1_Long { get; set; }

        public int? PF2_Short { get; set; }

        public int? PF2_Long { get; set; }
        

    }
}
