/*
 * Dialog editor for a user-defined tone record. A caller opens it with OnShowDlg. OnSave passes
 * the bound Model to the parent through OnDataChanged and then closes, while OnCancel closes
 * without notifying.
 */
using Mxl.Web.Global;
using BlazorComponent;
using Masa.Blazor.Presets;
using ZentaRo.Model;
using ZentaRo.Model.Spec.NR40.List;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace ZentaRo.Pages.NR40.Common.UserDefinedTone
{
    /// <summary>
    /// 提示音编辑
    /// </summary>

    public partial class UserDefinedToneEdit : ProComponentBase
    {

        [Parameter]
        public NR40_UserDefinedTone Model { get; set; } = new();
        [Parameter]
        public int PageType { get; set; }
        /// <summary>
        /// Controls whether the dialog is shown. Only OnShowDlg and OnCancel change it, and each
        /// then requests a re-render.
        /// </summary>
        bool dialog { get; set; }

        [Parameter]
        public EventCallback<NR40_UserDefinedTone> OnDataChanged { get; set; }

        public async void OnShowDlg()
        {
            dialog = true;
            // InvokeAsync runs the re-render on the component's dispatcher, so a caller outside
            // its own event handling can open it.
            await InvokeAsync(StateHasChanged);
        }

        private void OnSave()
        {
            // The callback is started but not awaited, so the dialog may close before the parent
            // finishes with Model.
            OnDataChanged.InvokeAsync(Model);
            OnCancel();
        }

        private async void OnCancel()
        {
            dialog = false;
            await InvokeAsync(StateHasChanged);
        }


        [Inject] UtilService UtilSer { get; set; } = default!;
        [Inject] AvaloniaFileService FileService { get; set; } = default!;
        [Inject] Masa.Blazor.IPopupService PopupService { get; set; } = default!;
        [Inject] Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; } = default!;
        [Inject] NavigationManager NavMan { get; set; } = default!;
        [Inject] ISessionStorageService SessionStorageSer { get; set; } = default!;
        [Inject] ILocalStorageService LocalStorageSer { get; set; } = default!;
    }


}
