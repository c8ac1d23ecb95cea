using ZentaRo.Model.Attribute;

namespace ZentaRo.Model.Spec
{
    //emergence Alarm
    public class RA88_Emer
    {
        /// <summary>
        /// These two flags are properties, while the alarm values below are public fields with
        /// initializers, so property-only mapping sees just these two.
        /// </summary>
        public bool LocalAlarmTone { get; set; }
        public bool BackgroundTX { get; set; }
        /// <summary>
        /// Alarm sheets start as one sheet at index 0; the MIC time and firing interval both start
        /// at 10.
        /// </summary>
        public int? AlarmSheetCount = 1;  // 对应 Excel 列名 "Alarm Sheet Count" (不固定 C 列)
        public int? AlarmSheetIndex = 0; // 对应 Excel 列名 "Alarm Sheet Index"
        public int? AlarmType = 0;
        public int? AlarmMode = 0;
        public int? AlarmRevertCh = 0;
        public int? AlarmSqlMode = 0;
        public int? AlarmDuration = 0; // 对应 Excel 列名 "Alarm Duration" (不固定 H 列)
        public int? AlarmCycle = 0;   // 对应 Excel 列名 "Alarm Cycle" (不固定 I 列)
        public int? AlarmMICTime = 10;
        public int? AlarmFiringInterval = 10; // 对应 Excel 列名 "Alarm Firing Interval" (不固定 K 列)
    }
}
