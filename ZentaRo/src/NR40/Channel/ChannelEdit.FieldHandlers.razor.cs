/*
 * Holds the NR40 channel editor's injected services, its bound lists and the handlers that keep
 * fields of `Model` consistent while the user edits. Each handler changes `Model` directly.
 * `ChTypeOnChange` reloads `BusyLockList` and `BandWidths` from the class's type and bandwidth
 * lists. `AliasOnBlur` checks `channelList` to fill in a blank name or to warn about a duplicate.
 * Messages go out as snackbars through `PopupService` via `ShowMsgInfo`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using ZentaRo.Services;
using Masa.Blazor;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using Mxl.Web.Services;
using Mxl.Web.Global;
using Avalonia.Platform.Storage;
using static ZentaRo.Services.AvaloniaFileService;
using ZentaRo.Utils;
using static CpsHelper.Spec.NR40Cps;
namespace ZentaRo.Pages.NR40.Channel
{
    public partial class ChannelEdit: ProComponentBase
    {

        [Inject]
        private UtilService UtilSer { get; set; }

        [Inject]
        private AvaloniaFileService FileService { get; set; }

        [Inject]
        private IPopupService PopupService { get; set; }

        [Inject] private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }
        #region Model
        [Parameter]
        public NR40_Channel Model { get; set; } = new NR40_Channel();
        private List<ComBoboxType> ChanelRvdList = new List<ComBoboxType>();
        [Parameter]
        public List<ComBoboxType> LocalContactList { get; set; } = new List<ComBoboxType>();
        [Parameter]
        public List<ComBoboxType> ImportContactList { get; set; } = new List<ComBoboxType>();
        [Parameter]
        public List<ComBoboxType> ScramblerList { get; set; } = new List<ComBoboxType>();
        /// <summary>
        /// Replaced by `ChTypeOnChange` with the child list of the selected channel type; keeps its
        /// previous contents when that type has no child list.
        /// </summary>
        private List<ComBoboxType> BusyLockList = new List<ComBoboxType>();
        /// <summary>
        /// Four fixed entries with ids 0 to 3, where id 0 means None; the encode list below holds
        /// the same entries.
        /// </summary>
        private List<ComBoboxType> DecSubToneTypeList = new List<ComBoboxType> {
            new ComBoboxType{Name="None",Id=0},
            new ComBoboxType{Name="11895",Id=1},
            new ComBoboxType{Name="11896",Id=2},
            new ComBoboxType{Name="11897",Id=3},
        };

        private List<ComBoboxType> EncSubToneTypeList = new List<ComBoboxType> {
            new ComBoboxType{Name="None",Id=0},
            new ComBoboxType{Name="11895",Id=1},
            new ComBoboxType{Name="11896",Id=2},
            new ComBoboxType{Name="11897",Id=3},
        };
        public List<ComBoboxType> DecSubTones = new List<ComBoboxType>();
        public List<ComBoboxType> EncSubTones = new List<ComBoboxType>();
        #endregion
        #region \u529f\u80fd\u65b9\u6cd5
        private void ChTypeOnChange()
        {
            if (Model != null)
            {
                // The `Any` check ensures the following `Find` returns a match, so `ls` is not
                // null when its child list is read.
                if (Model.ChType != null && ChTypeList != null && ChTypeList.Any(l => l.Id.Equals(Model.ChType)))
                {
                    var ls = ChTypeList.Find(l => l.Id.Equals(Model.ChType));
                    if (ls.ChildenList != null)
                    {
                        BusyLockList = ls.ChildenList;
                    }
                }
            }
            if (Model != null)
            {
                // Channel type 0 offers every bandwidth; any other type narrows the choices to the
                // id 0 entry and forces `BandWidth` to 0, taking its name from the first entry of
                // `BandWidthList`.
                if (Model.ChType == 0)
                {
                    BandWidths = BandWidthList;
                }
                else
                {
                    BandWidths = BandWidthList?.FindAll(l => l.Id == 0) ?? new List<ComBoboxType>();
                    Model.BandWidth = 0;
                    Model.BandWidthName = BandWidthList?.First().Name ?? "";
                }
            }
        }
        private void TalkAroundOnChange()
        {
            // Keeps `TalkAround` and `Reverse` mutually exclusive; when both are set, `TalkAround`
            // wins and `Reverse` is cleared.
            if (Model != null && Model.TalkAround)
            {
                Model.Reverse = false;
            }
            else if (Model != null && Model.Reverse)
            {
                Model.TalkAround = false;
            }
        }

        private void DTMFIDOnInput()
        {
            // Trims the DTMF ID to its first 10 characters, so "123456789012" becomes
            // "1234567890".
            if (Model != null && Model.DTMFID != null && Model.DTMFID.Length > 10)
            {
                Model.DTMFID = Model.DTMFID.Substring(0, 10);
            }
        }
        /// <summary>
        /// Returns the enqueue task; `AliasOnBlur` calls it without awaiting.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type);
        }
        private async void TXContactNameOnChange()
        {
            // Resolves the display name by matching `Id` against `TXContactName`; the name is set
            // to empty when the list or id is null or nothing matches.
            Model.TXContactNameName = TXContactNameList != null && Model.TXContactName != null && TXContactNameList.Any(l => l.Id.Equals(Model.TXContactName)) ? TXContactNameList.First(l => l.Id.Equals(Model.TXContactName)).Name : "";
        }

        private void ValidateAlias()
        {
            // \u76f4\u63a5\u622a\u53d6\u5b57\u8282\u957f\u5ea6\u4e0d\u8d85\u8fc716\u4e2a\u5b57\u8282
            Model.ChName = CommUtil.SubstringByBytes(Model.ChName, 16);
        }
        /// <summary>
        /// \u5931\u53bb\u7126\u70b9\u672a\u76f8\u540c\u63d0\u793a\u5f39\u7a97
        /// </summary>
        private void AliasOnBlur()
        {
            if (string.IsNullOrEmpty(Model.ChName))
            {
                var index = 0;
                string name = T("ChName");
                // Picks the lowest free index for the localized default name; for example, if
                // "{name} 0" and "{name} 1" exist, the result is "{name} 2". The `index <= Count`
                // bound caps the search.
                while (index <= channelList.Count && channelList.Any(l => l.ChName != null && l.ChName.Equals($"{name} {index}")))
                {
                    index++;
                }
                Model.ChName = $"{name} {index}";
                return;
            }
            // A name counts as a duplicate only when another channel (different `ChNum`) uses it;
            // the name is left unchanged and only an error snackbar is shown.
            if (channelList.Any(l => l.ChName != null && l.ChName.Equals(Model.ChName) && !l.ChNum.Equals(Model.ChNum)))
            {
                ShowMsgInfo(this.T("ChannelNameSameError"), AlertTypes.Error);
                return;
            }
        }

        /// <summary>
        /// Empty handler; blur on this field has no effect.
        /// </summary>
        private async void TOTRekeyTimeOnBlur()
        {
        }
        private async void TOTResetTimeOnBlur()
        {
        }
        #endregion
    }
}
