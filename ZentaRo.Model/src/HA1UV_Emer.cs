/*
 * Carries one alarm sheet's settings, plus edit and error state. Each nullable alarm code has a
 * string companion that the class never derives from it.
 */
using System;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_Emer
    {
        public string Index { get; set; }
        /// <summary>
        /// The sheet index is nullable and starts at 0, whereas the DTMF and scan sheets use a
        /// plain int index.
        /// </summary>
        public int? AlarmSheetIndex { get; set; } = 0;
        public string EmerSheetName { get; set; } = string.Empty;
        /// <summary>
        /// AlarmNum has no initializer, so it starts null; the other codes start at 0.
        /// </summary>
        public int? AlarmNum { get; set; }
        public bool AlarmStatus { get; set; }
        public int? AlarmType { get; set; } = 0;
        public string AlarmTypeName { get; set; }
        public int? AlarmMode { get; set; } = 0;
        public string AlarmModeName { get; set; }
        public int? AlarmRevertCh { get; set; } = 0;
        public string AlarmRevertChName { get; set; }
        public int? AlarmToneMode { get; set; } = 0;
        public string AlarmToneModeName { get; set; }
        /// <summary>
        /// LocalAlarmTone is a plain bool that starts false, yet it still has a string companion
        /// like the coded values.
        /// </summary>
        public bool LocalAlarmTone { get; set; } 
        public string LocalAlarmToneName { get; set; }
        public int? AlarmDuration { get; set; } = 0;
        public string AlarmDurationName { get; set; }
        public int? AlarmCycle { get; set; } = 0;

        public string AlarmCycleName { get; set; }
        public int? AlarmMICTime { get; set; } = 0;

        public string AlarmMICTimeName { get; set; }
        public int? AlarmInterval { get; set; } = 0;

        public string AlarmIntervalName { get; set; }
        public bool IsEdit { get; set; }
        public string ErrorMessage { get; set;}
    }
}
