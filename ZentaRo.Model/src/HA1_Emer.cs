/*
 * Holds one alarm sheet as public fields; AlarmType starts at 1, AlarmMICTime at 5, and the other
 * numbers at 0, with timing values kept as decimals.
 */
using CsvHelper.Configuration.Attributes;

namespace ZentaRo.Model.Spec
{
    //HA1没有报警显示时间，只有本地告警音开关，没有tx/rx
    public class HA1_Emer
    {       
        public string EmerSheetName = string.Empty;
        public int AlarmType = 1;
        public int AlarmMode;
        public int AlarmRevertCh;
        public int AlarmToneMode;
        public bool LocalAlarmTone;
        public decimal AlarmTime;
        public decimal AlarmCycle;
        public decimal AlarmMICTime = 5;
        public decimal AlarmFiringInterval;
    }
}
