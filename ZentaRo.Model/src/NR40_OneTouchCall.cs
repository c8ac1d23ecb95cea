using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// One one-touch call slot. The Column prefix names match the table columns they fill.
    /// </summary>
    public class NR40_OneTouchCall
    {
        /// <summary>
        /// 列表索引
        /// </summary>
        public int ColumnSheetIndex { get; set; }
        /// <summary>
        /// 按键类型
        /// </summary>
        public int? ColumnKeyType { get; set; }

        /// <summary>
        /// 呼叫模式
        /// </summary>
        public int? ColumnCallMode { get; set; }

        /// <summary>
        /// 呼叫类型
        /// </summary>
        public int? ColumnCallType { get; set; }

        /// <summary>
        /// 快捷短信
        /// </summary>
        public int? ColumnQuickText { get; set; }

        /// <summary>
        /// 快捷菜单
        /// </summary>
        public int? ColumnMenu { get; set; }

        /// <summary>
        /// 呼叫列表
        /// </summary>
        public int? CallList { get; set; }


        /// <summary>
        /// Contact names for this slot; null until assigned.
        /// </summary>
        public List<string> ContaceNameList { get; set; }
    }
}
