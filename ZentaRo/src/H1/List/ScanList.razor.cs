using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;

namespace ZentaRo.Pages.H1.List
{
    /// <summary>
    /// The H1 scan lists, "H1_ScanList" in H1Cps.H1_Table (the NR40 page's list, for H1). A
    /// channel is named by its RealChNum + 1; 0 is the selected channel, which every list holds,
    /// and 65535 none (priority) or the last active channel (revert), as H1Cps writes them.
    /// </summary>
    [Route("/H1/ScanList")]
    public partial class ScanList : CpsListBase<H1_Scan>
    {
        private static readonly string[] Columns = { "ScanListAlias", "ScanMode", "Priority1", "Priority2", "RevertChannel", "LookBackTimeA", "LookBackTimeB", "DropoutDelayTime", "TXDwellTime" };

        private List<ComBoboxType> PriorityCHModes = new();
        private List<ComBoboxType> Prioritys = new();
        private List<ComBoboxType> BackPrioritys = new();
        /// <summary>0.5 to 5.0 seconds in tenths, stored as the tenths above 0.5.</summary>
        private List<ComBoboxType> LookBackTimes = Enumerable.Range(0, 46).Select(i => new ComBoboxType { Id = i, Name = (0.5m + 0.1m * i).ToString("N1") }).ToList();
        /// <summary>0.1 to 5.0 seconds, stored as the tenths less one.</summary>
        private List<ComBoboxType> DwellTimes = Enumerable.Range(1, 50).Select(i => new ComBoboxType { Id = i - 1, Name = (0.1m * i).ToString("N1") }).ToList();
        /// <summary>The selected channel and the channels of the H1 channel list.</summary>
        private List<ComBoboxType> Channels = new();

        private List<CheckBoxListType> ScanChannelList = new();
        private H1_Scan currentItem;
        private bool showDrawer;

        public ScanList()
        {
            Table = H1Cps.H1_Table;
            Key = "H1_ScanList";
        }

        protected override Task OnInitializedAsync()
        {
            PriorityCHModes.Add(new ComBoboxType { Name = T("ScanMode_Carrier"), Id = 0 });
            PriorityCHModes.Add(new ComBoboxType { Name = T("ScanMode_Time"), Id = 1 });
            PriorityCHModes.Add(new ComBoboxType { Name = T("ScanMode_Search"), Id = 2 });
            Channels.Add(new ComBoboxType { Name = T("DesignatedTransmissionChannel_Selected"), Id = 0 });
            // The H1 channel list starts with the VFO A and B settings, which are no channels.
            Channels.AddRange((Table?["H1_ChannelList"] as List<H1_Channel> ?? new()).Skip(2)
                .Where(l => l.RealChNum.HasValue)
                .Select(l => new ComBoboxType { Name = $"{l.RealChNum + 1} {l.ChName}", Id = l.RealChNum + 1 }));
            Prioritys.Add(new ComBoboxType { Name = T("none"), Id = 65535 });
            Prioritys.AddRange(Channels);
            BackPrioritys.Add(new ComBoboxType { Name = T("DesignatedTransmissionChannel_LastActiveChannel"), Id = 65535 });
            BackPrioritys.AddRange(Channels);
            return base.OnInitializedAsync();
        }

        private void OnAdd()
        {
            // 32 lists at most, as the NR40 page has it.
            if (List_Model.Count >= 32)
            {
                return;
            }
            List_Model.Add(new H1_Scan
            {
                ScanListAlias = $"{T("ScanList")} {List_Model.Count + 1}",
                ScanSheetIndex = List_Model.Count,
                ScanChannelList = new List<int> { 0 },
                ScanChannelCount = 1,
                PriorityCHMode = 0, PriorityOne = 0, PriorityTwo = 0, BackPriority = 0,
                LookBackTimeA = 0, LookBackTimeB = 0, DropoutDelayTime = 0, TXDwellTime = 0,
            });
            SaveConfig();
        }

        private void EditItem(H1_Scan item)
        {
            currentItem = item;
            // The selected channel (0) is always a member.
            ScanChannelList = Channels.Select(c => new CheckBoxListType { Id = c.Id, Name = c.Name, Status = c.Id == 0 || item.ScanChannelList?.Contains(c.Id ?? -1) == true }).ToList();
            showDrawer = true;
        }

        private void SetScanChannelValue()
        {
            currentItem.ScanChannelList = ScanChannelList.Where(x => x.Status == true).Select(x => x.Id.GetValueOrDefault()).ToList();
            currentItem.ScanChannelCount = currentItem.ScanChannelList.Count;
            SaveConfig();
        }
    }
}
