/*
 * Edits the RT81S roam entries stored in the shared RDTP_RRCP_ReadAndWrite.hashTable under
 * "RT81S_RoamData". Initialization takes that list, and the first render builds the RSSI threshold
 * options and the roam channel choices from "HD2_ChannelData", then normalizes each row's display
 * names and channel list. Clicking a row puts it in edit mode, and EditItem opens a drawer of
 * channel checkboxes laid out in pairs. CheckChange keeps between 1 and 16 channels checked, and
 * SetChannelValue copies the checked IDs into the current row before SaveConfig writes the list
 * back into the hashtable.
 */
using Avalonia.Media;
using BlazorComponent;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using System.Diagnostics.Contracts;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZentaRo.Pages.RT81S
{
    [Route("/RT81S/RoamList")]
    public partial class RoamList : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; } = default!;

        [Inject]
        private AvaloniaFileService FileService { get; set; } = default!;

        [Inject]
        private IPopupService PopupService { get; set; } = default!;

        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; } = default!;

        [Inject]
        private NavigationManager NavMan { get; set; } = default!;

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; } = default!;

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; } = default!;

        /// <summary>
        /// Rows shown on the page; after OnInitializedAsync this is the list object taken from the
        /// hashtable when one exists, so editing a row changes that stored list.
        /// </summary>
        private List<RT81S_Roam> List_Model = new List<RT81S_Roam>();

        private RT81S_Roam CurrentItem { get; set; }
        private bool showDrawer = default!;
        public List<CHType> RoamChannels { get; set; } = default!;
        public List<(CHType?, CHType?)> RoamChannelList { get; set; } = default!;
        /// <summary>
        /// Filled only on first render; until then RSSIThresholdOnChange finds no list and sets an
        /// empty name.
        /// </summary>
        private List<ComBoboxType> RSSIThresholdList = default!;
        protected override async Task OnInitializedAsync()
        {


            // The stored entry is used only if the key exists and the value is a List<RT81S_Roam>;
            // otherwise the empty list from the field initializer stays.
            if (RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey("RT81S_RoamData"))
            {
                var roamList = RDTP_RRCP_ReadAndWrite.hashTable["RT81S_RoamData"] as List<RT81S_Roam>;
                if (roamList != null)
                {
                    List_Model = roamList;
                }
            }

            if (List_Model == null)
            {
                List_Model = new List<RT81S_Roam>();
            }
            await base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                RSSIThresholdList = new List<ComBoboxType>();
                // Builds 41 options where Id is an offset from -120, so Id 0 shows "-120" and Id
                // 40 shows "-80".
                for (int i = 0; i <= 40; i++)
                {
                    RSSIThresholdList.Add(new ComBoboxType() { Name = $"{i - 120}", Id = i });
                }

                RoamChannels = new List<CHType>();
                var hD2_Channel = RDTP_RRCP_ReadAndWrite.hashTable["HD2_ChannelData"] as List<HD2_Channel>;
                if (hD2_Channel != null)
                {
                    // Only non-VFO channels with a receive frequency can be roam channels; if none
                    // qualify, RoamChannels stays empty.
                    if (hD2_Channel.Any(l => !l.IsVFOCH && l.ReciverFre != null))
                    {
                        RoamChannels = hD2_Channel.Where(l => !l.IsVFOCH && l.ReciverFre != null).Select(l => { return new CHType() { Id = l.ChNum, Name = l.ChannelSheetName }; }).ToList();
                    }
                }
                // Must run after RoamChannels and RSSIThresholdList are built, since FormatterItem
                // reads both.
                List_Model.ForEach(l =>
                {
                    FormatterItem(l);
                });
                await InvokeAsync(StateHasChanged);
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        private void FormatterItem(RT81S_Roam model)
        {
            // These handlers contain no awaits, so they finish synchronously and discarding the
            // tasks loses nothing.
            _ = RSSIThresholdOnChange(model);
            _ = ActiveSiteRoamOnChange(model);
            _ = ReturnToSelectedCHOnChange(model);
            _ = FollowAllMasterSiteConfigOnChange(model);

            if (RoamChannels != null && RoamChannels.Count > 0)
            {
                // Drops channel IDs that are not roam channels, falling back to the first roam
                // channel if none remain. With roam IDs {1,3}, {3,99} becomes {3} and {99} becomes
                // {1}.
                if (model.ChannelList != null && model.ChannelList.Any(l => RoamChannels.Any(k => k.Id.Equals(l))))
                {
                    model.ChannelList = model.ChannelList.FindAll(l => RoamChannels.Any(k => k.Id.Equals(l)));
                }
                else
                {
                    model.ChannelList = new List<int>() { RoamChannels.First().Id.Value };
                }
            }
            else
            {
                // With no roam channels available, every row's channel list is emptied.
                model.ChannelList = new List<int>();
            }


        }

        private async Task EditItem(RT81S_Roam model)
        {
            try
            {
                // Switches CurrentItem to this row, ending editing of any other current row.
                if (CurrentItem != model)
                {
                    if (CurrentItem != null)
                    {
                        CurrentItem.IsEdit = false;
                    }
                    CurrentItem = model;
                }

                if (RoamChannels != null)
                {
                    // RoamChannels is shared by all rows, so every Status flag is reset here to
                    // mirror only this row's ChannelList.
                    for (int i = 0; i < this.RoamChannels.Count; i++)
                    {
                        var scanCh = RoamChannels[i];
                        if (model.ChannelList != null && model.ChannelList.Any(x => x == scanCh.Id))
                        {
                            scanCh.Status = true;
                        }
                        else
                        {
                            scanCh.Status = false;
                        }

                    }

                    RoamChannelList = new List<(CHType?, CHType?)>();
                    // Groups channels two per entry for a two-column layout; 5 channels give
                    // (0,1), (2,3), (4,null).
                    for (int i = 0; i < this.RoamChannels.Count; i += 2)
                    {
                        RoamChannelList.Add((RoamChannels[i], i + 1 >= (RoamChannels.Count) ? null : RoamChannels[i + 1]));
                    }
                    showDrawer = true;
                    await InvokeAsync(StateHasChanged);



                }
                else
                {
                    // Without roam channels the drawer opens with no channel pairs rebuilt.
                    showDrawer = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }

            await Task.CompletedTask;

        }

        private async Task CheckChange(CHType model)
        {
            // Runs after the checkbox has already toggled Status, so an out-of-range count is
            // undone by flipping this channel back; checking a 17th channel unchecks it, and
            // unchecking the last one rechecks it.
            var cuntNum = RoamChannels.Count(x => x.Status);
            if (cuntNum > 16)
            {
                model.Status = false;
                await ShowMsgInfo(T("ChannelCountIsLessThan16"), AlertTypes.Error);
            }
            else if (cuntNum == 0)
            {
                model.Status = true;
                await ShowMsgInfo(T("KeepLastOneChannel"), AlertTypes.Error);
            }

            await Task.CompletedTask;
        }

        private async Task SetChannelValue()
        {
            if (CurrentItem != null)
            {

                // The Where is deferred and is evaluated by the ToList below, after Clear.
                var tempSel = RoamChannels.Where(x => x.Status);

                CurrentItem.ChannelList.Clear();
                CurrentItem.ChannelList = tempSel.Select(l => { return l.Id.Value; }).ToList();
                // ChCount is kept equal to the number of selected channels.
                CurrentItem.ChCount = CurrentItem.ChannelList.Count;

                // The row was already changed in place, so a failed save still leaves the new
                // channels in List_Model.
                if (SaveConfig())
                {
                    await ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                }
                else
                {
                    await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                }
            }
            else
            {
                await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            }
            await InvokeAsync(StateHasChanged);
        }


        private async Task AliasOnInput(RT81S_Roam model)
        {
            if (!string.IsNullOrEmpty(model.Alias))
            {
                // Applied on every input so the alias stays within what CommUtil.GetAsciiStr
                // returns for a length of 12.
                model.Alias = CommUtil.GetAsciiStr(model.Alias, 12);
            }
        }

        private async Task AliasOnBlur(RT81S_Roam model)
        {
        }

        private async Task RSSIThresholdOnChange(RT81S_Roam model)
        {
            // Looks up the label whose Id equals the stored threshold, so 20 shows "-100"; an
            // unmatched value or a missing list gives "".
            model.RSSIThresholdName = RSSIThresholdList != null && RSSIThresholdList.Any(k => k.Id.HasValue && k.Id.Equals(model.RSSIThreshold)) ? RSSIThresholdList?.Find(k => k.Id.HasValue && k.Id.Equals(model.RSSIThreshold))?.Name : "";
        }

        private async Task ActiveSiteRoamOnChange(RT81S_Roam model)
        {
            // Localized Yes/No text used for display; the same pattern follows for the next two
            // flags.
            model.ActiveSiteRoamName = model.ActiveSiteRoam ? T("Yes") : T("No");
        }

        private async Task ReturnToSelectedCHOnChange(RT81S_Roam model)
        {
            model.ReturnToSelectedCHName = model.ReturnToSelectedCH ? T("Yes") : T("No");
        }

        private async Task FollowAllMasterSiteConfigOnChange(RT81S_Roam model)
        {
            model.FollowAllMasterSiteConfigName = model.FollowAllMasterSiteConfig ? T("Yes") : T("No");
        }


        /// <summary>
        /// Only one row is in edit mode at a time: the previous current row is switched off before
        /// this one is switched on.
        /// </summary>
        private async Task OnClickRow(RT81S_Roam model)
        {
            if (CurrentItem != null)
            {
                CurrentItem.IsEdit = false;
            }
            model.IsEdit = true;
            this.CurrentItem = model;
            StateHasChanged();
        }



        private bool SaveConfig()
        {
            try
            {
                // Removing first lets Add succeed whether or not the key is present; any exception
                // is logged and reported as false.
                RDTP_RRCP_ReadAndWrite.hashTable.Remove("RT81S_RoamData");
                RDTP_RRCP_ReadAndWrite.hashTable.Add("RT81S_RoamData", List_Model);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Every message goes out as a snackbar with a 5000 ms timeout.
            return PopupService.EnqueueSnackbarAsync(content, type, true, 5000);
        }
    }
}
