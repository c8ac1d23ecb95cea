using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.H1.List
{
    /// <summary>
    /// 通讯录列表
    /// </summary>
    public class H1_RxGroups
    {
        /// <summary>
        /// 列表序号：1 ~ 250
        /// </summary>
        public string? Index { get; set; }
        /// <summary>
        /// 列表序号：1 ~ 250
        /// </summary>
        public int RxGroupsSheetIndex { get; set; }
        /// <summary>
        /// 系统字母选择的别名
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// 通信组中成员个数
        /// </summary>
        public int RXPeopleCount { get; set; }
        /// <summary>
        /// 选择的通讯录成员列表
        /// </summary>
        public List<int> RXPeopleList { get; set; }
        /// <summary>
        /// 导入是生成的成员格式字符
        /// </summary>
        public string RXPeopleListMember { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }
        /// <summary>
        /// 导入时的标记
        /// </summary>
        public bool IsEdit { get; set; }
    }
}
