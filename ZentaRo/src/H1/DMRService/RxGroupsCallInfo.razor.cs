using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;

namespace ZentaRo.Pages.H1.DMRService
{
    /// <summary>
    /// The H1 receive groups, "H1_RxGroupsList" in H1Cps.H1_Table (the NR40 page's list, for H1).
    /// A member is a favourite contact of call type 0, by its DataSheetIndex + 1, as H1Cps writes
    /// it.
    /// </summary>
    [Route("/H1/RxGroupsCallInfo")]
    public partial class RxGroupsCallInfo : CpsListBase<H1_RxGroups>
    {
        [Inject] private IPopupService PopupService { get; set; }

        private List<CheckBoxListType> RXPeopleList = new();
        private H1_RxGroups currentItem;
        private bool showDrawer;

        public RxGroupsCallInfo()
        {
            Table = H1Cps.H1_Table;
            Key = "H1_RxGroupsList";
        }

        private void OnAdd()
        {
            // 32 groups at most, as the NR40 page has it.
            if (List_Model.Count >= 32)
            {
                return;
            }
            List_Model.Add(new H1_RxGroups { RxGroupsSheetIndex = List_Model.Count, Alias = $"{T("RXGroupList")} {List_Model.Count + 1}", RXPeopleList = new List<int>() });
            SaveConfig();
        }

        private void EditItem(H1_RxGroups item)
        {
            currentItem = item;
            RXPeopleList = (Table["H1_FavoriteContact"] as List<H1_DMRContact> ?? new())
                .Where(l => l.CallType == 0)
                .Select(l => new CheckBoxListType { Id = l.DataSheetIndex + 1, Name = l.CallAlias, Status = item.RXPeopleList?.Contains(l.DataSheetIndex + 1) == true })
                .ToList();
            showDrawer = true;
        }

        private void SetRXGroupMemberValue()
        {
            currentItem.RXPeopleList = RXPeopleList.Where(x => x.Status == true).Select(l => l.Id.GetValueOrDefault()).ToList();
            currentItem.RXPeopleCount = currentItem.RXPeopleList.Count;
            SaveConfig();
        }

        /// <summary>A group has 64 members at most: the box checked past that is unchecked again.</summary>
        private async Task CheckChange(CheckBoxListType member)
        {
            if (RXPeopleList.Count(x => x.Status == true) > 64)
            {
                member.Status = false;
                await PopupService.EnqueueSnackbarAsync(T("ChannelCountIsLessThan64"), AlertTypes.Error, false, 5000);
            }
        }
    }
}
