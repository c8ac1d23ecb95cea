/*
 * Holds one one-touch call entry: a sheet index, a list of ComBoboxType contact choices, and
 * nullable selectors for key type, call mode, call type, quick text, menu and call list.
 */
using ZentaRo.Model.VM;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class H1_OneTouchCall
    {
        public int ColumnSheetIndex { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until a list is assigned.
        /// </summary>
        public List<ComBoboxType> ContactNameList { get; set; }
        public int? ColumnKeyType { get; set; }
        public int? ColumnCallMode { get; set; }
        public int? ColumnCallType { get; set; }
        public int? ColumnQuickText { get; set; }
        public int? ColumnMenu { get; set; }
        public int? CallListType { get; set; }
        public int? CallList { get; set; }
        /// <summary>
        /// A nullable string with no initializer, so it starts null.
        /// </summary>
        public string? CallListName { get; set; }
    }
}
