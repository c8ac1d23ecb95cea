using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.H1.List
{
    /// <summary>
    /// CTG按键
    /// </summary>
    public class H1_UserDefinedTone
    {
        /// <summary>
        /// 自定义信令按键 的索引 1~64
        /// </summary>
        public int DataSheetIndex { get; set; }
        /// <summary>
        /// 自定义信令按键的名称 4不能有空格
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// 前导音频  1
        /// </summary>
        public Nullable<int> Tone1Frequency { get; set; }
        /// <summary>
        /// Each tone is a frequency and duration pair; both are nullable, so an unused slot is null
        /// rather than zero.
        /// </summary>
        public Nullable<int> Tone1Duration { get; set; }
        /// <summary>
        /// 前导音频  2
        /// </summary>
        public Nullable<int> Tone2Frequency { get; set; }
        public Nullable<int> Tone2Duration { get; set; }
        /// <summary>
        /// 前导音频  3
        /// </summary>
        public Nullable<int> Tone3Frequency { get; set; }
        public Nullable<int> Tone3Duration { get; set; }
        /// <summary>
        /// 前导音频  4
        /// </summary>
        public Nullable<int> Tone4Frequency { get; set; }
        public Nullable<int> Tone4Duration { get; set; }
        /// <summary>
        /// 前导音频  5
        /// </summary>
        public Nullable<int> Tone5Frequency { get; set; }
        public Nullable<int> Tone5Duration { get; set; }
        /// <summary>
        /// 前导音频  6
        /// </summary>
        public Nullable<int> Tone6Frequency { get; set; }
        public Nullable<int> Tone6Duration { get; set; }
        /// <summary>
        /// 前导音频  7
        /// </summary>
        public Nullable<int> Tone7Frequency { get; set; }
        public Nullable<int> Tone7Duration { get; set; }
        /// <summary>
        /// 前导音频  8
        /// </summary>
        public Nullable<int> Tone8Frequency { get; set; }
        public Nullable<int> Tone8Duration { get; set; }
        /// <summary>
        /// 前导音频  9
        /// </summary>
        public Nullable<int> Tone9Frequency { get; set; }
        public Nullable<int> Tone9Duration { get; set; }
        /// <summary>
        /// 前导音频  10
        /// </summary>
        public Nullable<int> Tone10Frequency { get; set; }
        public Nullable<int> Tone10Duration { get; set; }
        /// <summary>
        /// 前导音频  11
        /// </summary>
        public Nullable<int> Tone11Frequency { get; set; }
        public Nullable<int> Tone11Duration { get; set; }
        /// <summary>
        /// 前导音频  12
        /// </summary>
        public Nullable<int> Tone12Frequency { get; set; }
        /// <summary>
        /// Tones 13 and 14 are marked reserved but are still carried as settable pairs, so code
        /// that walks every slot must tolerate them.
        /// </summary>
        public Nullable<int> Tone12Duration { get; set; }
        /// <summary>
        /// 前导音频  Reserved
        /// </summary>
        public Nullable<int> Tone13Frequency { get; set; }
        public Nullable<int> Tone13Duration { get; set; }
        /// <summary>
        /// 前导音频  Reserved
        /// </summary>
        public Nullable<int> Tone14Frequency { get; set; }
        public Nullable<int> Tone14Duration { get; set; }


    }
}
