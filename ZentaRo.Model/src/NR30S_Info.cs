/*
 * Holds NR30S device info with defaults set at construction: a start and end frequency pair, a
 * machine code, mode and frequency-type values, and a table of five frequency ranges whose Id runs
 * from 0 to 4 in list order.
 */
using System;
using System.Collections.Generic;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    public class NR30S_Info
    {

        public String FirmwareVersion { get; set; }

        public int? SaleArea { get; set; }

        /// <summary>
        /// Each frequency default comes as a number and a matching five-decimal string, e.g.
        /// 462.5625 and "462.56250". Changing one without the other leaves them disagreeing.
        /// </summary>
        public double? FrequencyStart { get; set; } = 462.5625;

        public String FrequencyStartStr { get; set; } = "462.56250";

        public double? FrequencyEnd { get; set; } = 467.725;

        public String FrequencyEndStr { get; set; } = "467.72500";

        public String MachineCode { get; set; } = "NR30S";

        /// <summary>
        /// DataVer, SoftVer, DigitalMode, AnalogMode and FreqList are fields, not properties, so
        /// tooling that works only over properties will not see them.
        /// </summary>
        public string DataVer;

        public string SoftVer;


        /// <summary>
        /// 数字功放
        /// </summary>
        public int? DigitalMode = 0;

        /// <summary>
        /// 模拟功放
        /// </summary>
        public int? AnalogMode = 0;

        /// <summary>
        /// 频率类型
        /// </summary>
        public int? FreqType { get; set; } = 2;

        /// <summary>
        /// 频率对应值
        /// </summary>
        public int? FreqTypeValue { get; set; } = 2;

        /// <summary>
        /// 发射范围
        /// </summary>
        public List<FrequencyRange> FreqList = new List<FrequencyRange>()
        {
            new FrequencyRange(){Id = 0,Name = "136M-174M",Min = 136,Max = 174},
            new FrequencyRange(){Id = 1,Name = "400M-470M",Min = 400,Max = 470},
            new FrequencyRange(){Id = 2,Name = "400M-480M",Min = 400,Max = 480},
            new FrequencyRange(){Id = 3,Name = "400M-520M",Min = 400,Max = 520},
            new FrequencyRange(){Id = 4,Name = "350M-390M",Min = 350,Max = 390},
        };
        
    }
}
