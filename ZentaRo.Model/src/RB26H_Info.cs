/*
 * Holds device parameters with defaults: a frequency range as doubles plus matching five-decimal
 * strings, a machine code, mode and type integers, and five named ranges.
 */
using System;
using System.Collections.Generic;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// RB26H 游戏机参数 设置
    /// </summary>
    public class RB26H_Info
    {
        public String DataVer;
        public String SoftVer;
        /// <summary>
        /// Each double and its string are separate properties, so changing one does not update the
        /// other.
        /// </summary>
        public double? FrequencyStart { get; set; } = 462.5625;
        public string FrequencyStartStr { get; set; } = "462.56250";
        public double? FrequencyEnd { get; set; } = 467.725;
        public string FrequencyEndStr { get; set; } = "467.72500";
        public string MachineCode { get; set; } = "RB48 Plus";
        // 对应 Excel 列名 "DigitalMode"
        public int? DigitalMode = 0;
        // 对应 Excel 列名 "AnalogMode"
        public int? AnalogMode = 0;
        /// <summary>
        /// FreqType and FreqTypeValue both default to 2, the same value as the Id of the 400M-480M
        /// entry.
        /// </summary>
        public int? FreqType { get; set; } = 2;
        public int? FreqTypeValue { get; set; } = 2;
        // 对应 Excel 列名 "SaleArea"
        public int? SaleArea { get; set; }
        // 对应 Excel 列名 "FirmwareVersion"
        public string FirmwareVersion { get; set; }
        /// <summary>
        /// frequencyRanges starts null, unlike FreqList.
        /// </summary>
        public List<FrequencyRange> frequencyRanges { get; set; }
        /// <summary>
        /// FreqList is a field initializer, so each instance builds its own five entries, whose Ids
        /// equal their positions.
        /// </summary>
        public List<FrequencyRange> FreqList = new()
        {
            new FrequencyRange { Id = 0, Name = "136M-174M", Min = 136.000, Max = 174.000 },
            new FrequencyRange { Id = 1, Name = "400M-470M", Min = 400.000, Max = 470.000 },
            new FrequencyRange { Id = 2, Name = "400M-480M", Min = 400.000, Max = 480.000 },
            new FrequencyRange { Id = 3, Name = "400M-520M", Min = 400.000, Max = 520.000 },
            new FrequencyRange { Id = 4, Name = "350M-390M", Min = 350.000, Max = 390.000 },
        };
    }
}
