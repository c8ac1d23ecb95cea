/*
 * Holds one alarm sheet row as properties, most of them nullable codes each paired with a Name
 * string that the class does not keep in step. Initializers set the starting codes; AlarmId has
 * none and starts null.
 */
using System.Text.Json.Serialization;

namespace ZentaRo.Model.Spec
{
    public class HA2_Emer
    {
        public string Index { get; set; }

        public int? AlarmNum { get; set; }
        public bool AlarmStatus { get; set; }
        public string AlarmStatusName { get; set; }
        public string EmerSheetName {  get; set; } = string.Empty;
        public int? AlarmSheetIndex { get; set; } = 0;
        public int? AlarmType { get; set; } = 1;
        public string AlarmTypeName {  get; set; }
        public int? AlarmMode { get; set; } = 0;
        public string AlarmModeName {  get; set; }
        /// <summary>
        /// AlarmRevertCh starts at 65535 rather than 0.
        /// </summary>
        public int? AlarmRevertCh { get; set; } = 65535;
        public string AlarmRevertChName {  get; set; }
        public int? AlarmToneMode { get; set; } = 1;
        public string AlarmToneModeName {  get; set; }
        /// <summary>
        /// LocalAlarmTone starts true, while AlarmStatus and IsEdit start false.
        /// </summary>
        public bool LocalAlarmTone { get; set; } = true;
        public string LocalAlarmToneName {  get; set; }
        /// <summary>
        /// BackgroundTx has no initializer and starts null, unlike the codes around it.
        /// </summary>
        public int? BackgroundTx {  get; set; }
        public string BackgroundTxName {  get; set; }
        public int? AlarmDuration { get; set; } = 0;
        public string AlarmDurationName {  get; set; }
        public int? AlarmCycle { get; set; } = 0;
        public string AlarmCycleName {  get; set; }
        public int? AlarmMICTime { get; set; } = 0;
        public string AlarmMICTimeName {  get; set; }
        public int? AlarmInterval { get; set; } = 0;
        public string AlarmIntervalName {  get; set; }
        public byte[] AlarmId { get; set; }        
        public bool IsEdit { get; set; }
        public string ErrorMessage { get; set; }
    }
}
