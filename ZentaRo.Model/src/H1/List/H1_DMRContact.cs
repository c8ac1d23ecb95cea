namespace ZentaRo.Model.Spec.H1.List
{
    /// <summary>
    /// A digital contact. DataSheetIndex sets the storage order, and Index is a separate string.
    /// </summary>
    public class H1_DMRContact
    {
        public string Index { get; set; }
        public int DataSheetIndex { get; set; } // 表格索引，存储顺序
        /// <summary>
        /// 呼叫别名
        /// </summary>
        public string CallAlias { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public int? SerialNumber { get; set; } 
        /// <summary>
        /// 呼叫类型
        /// </summary>
        public int? CallType { get; set; }
        public string CallTypeName { get; set; }
        /// <summary>
        /// Reversed and Reversed1 are kept as-is and have no meaning given in this class.
        /// </summary>
        public int? Reversed { get; set; }
        /// <summary>
        /// ID码
        /// </summary>
        public int? ContactID { get; set; }
        /// <summary>
        /// ContactIDStr is the text form of ContactID and is not kept in sync with it by this
        /// class.
        /// </summary>
        public string ContactIDStr { get; set; }
        public int? Reversed1 { get; set; }
        /// <summary>
        /// 城市别名
        /// </summary>
        public string CityAlias { get; set; }
        /// <summary>
        /// CallSign
        /// </summary>
        public string CallSign { get; set; }
        /// <summary>
        /// 省/州
        /// </summary>
        public string ProvStateAlias { get; set; }
        /// <summary>
        /// 国家
        /// </summary>
        public string CountryAlias { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }
        /// <summary>
        /// ErrorMsg and IsEdit are editing state. Status is a bool? and stays null until set.
        /// </summary>
        public string ErrorMsg { get; set; }
        public bool? Status { get; set; }
        public bool IsEdit { get; set; }
    }
}
