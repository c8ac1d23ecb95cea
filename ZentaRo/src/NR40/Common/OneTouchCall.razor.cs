using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.NR40.List;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.NR40.Common
{
    /// <summary>
    /// The NR40 one-touch calls, the list NR40Cps keeps under "NR40_OneTouchCall" (edited in
    /// place): the H1 page's rows without its contact list type, as NR40 calls only its contacts.
    /// </summary>
    [Route("/NR40/OneTouchCall")]
    public partial class OneTouchCall : ProComponentBase
    {
        public List<NR40_OneTouchCall> List_Model { get; set; } = new();
        private List<ComBoboxType> CallTypeList = new();
        /// <summary>A contact by its place in NR40_DMRContact, from 1.</summary>
        private List<ComBoboxType> ContactList = new();
        /// <summary>A quick text by its place in NR40_QuickTextList, from 0.</summary>
        private List<ComBoboxType> QuickTextList = new();

        protected override Task OnInitializedAsync()
        {
            if (NR40Cps.NR40_Table?["NR40_OneTouchCall"] is List<NR40_OneTouchCall> list)
            {
                List_Model = list;
            }
            CallTypeList.Add(new ComBoboxType { Name = T("语音呼叫"), Id = 0 });
            CallTypeList.Add(new ComBoboxType { Name = T("快捷文本"), Id = 1 });
            ContactList = (NR40Cps.NR40_Table?["NR40_DMRContact"] as List<NR40_DMRContact> ?? new())
                .Select((l, i) => new ComBoboxType { Name = l.CallAlias, Id = i + 1 }).ToList();
            QuickTextList = (NR40Cps.NR40_Table?["NR40_QuickTextList"] as List<NR40_QuickText> ?? new())
                .Select((l, i) => new ComBoboxType { Name = l.QuickText, Id = i }).ToList();
            return base.OnInitializedAsync();
        }
    }
}
