/*
 * Holds one FM frequency row. It pairs a nullable double with its string form and a scan-add
 * selection with its name, and adds an error message and an edit flag.
 */
using System;

namespace ZentaRo.Model.Spec
{
    public class NR40_FMFreq
    {
        public String Index { get; set; }

        public int DataSheetIndex { get; set; }

        public String FrequencyStr { get; set; }

        public Double? Frequency { get; set; }

        public Boolean ChAvild { get; set; }

        public int? ScanAdd { get; set; }

        public String ScanAddName { get; set; }

        public string ErrorMsg { get; set; }

        public Boolean IsEdit { get; set; }
        
    }
}
