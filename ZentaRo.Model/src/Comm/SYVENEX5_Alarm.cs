/*
 * Describes one alarm entry as a ByteModel-tagged type. Properties with a ByteField attribute are
 * tied to that layout, while Index, AlarmSheetIndex, AlarmStatus, AlarmId, IsEdit, ErrorMessage
 * and each Name string carry no attribute and hold in-memory state only. Several properties share
 * their first two ByteField arguments and differ in the later ones: AlarmType and AlarmMode share
 * (14, 1); AlarmTxChType, AlarmToneMode and LocalAlarm share (17, 1); and the pairs at (18, 1) and
 * (19, 1) follow the same pattern.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec.Comm
{
    [ByteModel(0x00, 0x22, 0x00, 0x02, 0x04, 0x1e, 0x01)]
    public class SYVENEX5_Alarm
    {
        public string Index { get; set; }

        /// <summary>
        /// Unlike the other fields, this attribute starts with a boolean, the same form that
        /// NOAANum uses.
        /// </summary>
        [ByteField(true, 2, 2, 1)]
        public int? AlarmNum { get; set; }

        [ByteField(0, 12, EncodingType.UTF8)]
        public string EmerSheetName { get; set; } = string.Empty;
        public int? AlarmSheetIndex { get; set; } = 0;
        public bool AlarmStatus { get; set; }
        public string? AlarmStatusName { get; set; }

        [ByteField(14, 1, 4, 4, EncodingType.UTF8)]
        public int? AlarmType { get; set; } = 1;

        [ByteField(14, 1, 0, 4, EncodingType.UTF8)]
        public int? AlarmMode { get; set; } = 0;

        /// <summary>
        /// Defaults to 0xFFFF, rather than the 0 or small values that its neighbours start with.
        /// </summary>
        [ByteField(15, 2)]
        public int? AlarmRevertCh { get; set; } = 0xFFFF;

        [ByteField(17, 1, 2, 2, EncodingType.UTF8)]
        public int? AlarmTxChType { get; set; }

        [ByteField(17, 1, 1, 1, EncodingType.UTF8)]
        public int? AlarmToneMode { get; set; } = 1;

        [ByteField(17, 1, 0, 1, EncodingType.UTF8)]
        public int? LocalAlarm { get; set; }

        [ByteField(18, 1, 4, 4, EncodingType.UTF8)]
        public int? AlarmDuration { get; set; } = 0;

        [ByteField(18, 1, 0, 4, EncodingType.UTF8)]
        public int? AlarmCycle { get; set; } = 0;

        [ByteField(19, 1, 4, 4, EncodingType.UTF8)]
        public int? AlarmMICTime { get; set; } = 5;

        [ByteField(19, 1, 0, 4, EncodingType.UTF8)]
        public int? AlarmInterval { get; set; } = 0;

        public string? AlarmTypeName { get; set; }
        public string? AlarmModeName { get; set; }
        public string? AlarmRevertChName { get; set; }
        public string? AlarmTxChTypeName { get; set; }
        public string? AlarmToneModeName { get; set; }
        public string? LocalAlarmName { get; set; }
        public string? AlarmDurationName { get; set; }
        public string? AlarmCycleName { get; set; }
        public string? AlarmMICTimeName { get; set; }
        public string? AlarmIntervalName { get; set; }

        public byte[]? AlarmId { get; set; }

        [ByteField(28, 1)]
        public int? LocationTxTime { get; set; }
        public string LocationTxTimeName { get; set; }
        public bool IsEdit { get; set; } = false;
        public string ErrorMessage { get; set; }
    }
}
