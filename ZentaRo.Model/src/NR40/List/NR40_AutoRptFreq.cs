namespace ZentaRo.Model.Spec.NR40.List
{
    /// <summary>
    /// Row model holding only a sheet position and an alias.
    /// </summary>
    public class NR40_AutoRptFreq
    {
        /// <summary>
        /// This is excel sheet index number
        /// </summary>
        public int DataSheetIndex { get; set; }

        /// <summary>
        /// 别名
        /// </summary>
        public string Alias { get; set; }
    }
}
