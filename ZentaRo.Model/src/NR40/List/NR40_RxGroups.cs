/*
 * Holds one receive group row: sheet index, alias, a member count, member IDs as both an int list
 * and a string, plus error text and an edit flag.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.NR40.List
{
    /// <summary>
    /// DMR passthrough list
    /// </summary>
    public class NR40_RxGroups
    {
        public string Index { get; set; }
        public int RxGroupsSheetIndex { get; set; }
        public string Alias { get; set; }

        public int RXPeopleCount { get; set; }
        public List<int> RXPeopleList { get; set; }

        public string RXPeopleListMember { get; set; }

        public string ErrorMsg { get; set; }

        public bool IsEdit { get; set; }
    }
}
