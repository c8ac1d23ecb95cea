/*
 * Shows a text message in a modal that has only an OK button. ShowStrMsg stores the text and opens
 * the dialog. The OK handler or the modal's own ValueChanged callback closes it again. The dialog
 * flag and StrMsg are the only state the render reads.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Services;
using Mxl.Web.Global;
using ZentaRo.Core;
using ZentaRo.Model;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Shared
{
    public class ShowMsg : ProComponentBase
    {
        /// <summary>
        /// Starts false, so nothing is visible until ShowStrMsg is called.
        /// </summary>
        private bool dialog;

        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] NavigationManager NavMan { get; set; }
        [Inject] ISessionStorageService SessionStorageSer { get; set; }
        [Inject] ILocalStorageService LocalStorageSer { get; set; }
        string StrMsg { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "text-center");
            builder.OpenComponent<PModal>(2);
            builder.AddComponentParameter(3, "Title", T("prompt"));
            builder.AddComponentParameter(4, "SaveText", T("OK"));
            builder.AddComponentParameter(5, "OnSave",
                EventCallback.Factory.Create<ModalActionEventArgs>(this, () => { dialog = false; }));
            builder.AddComponentParameter(6, "Width", (StringNumber)500);
            builder.AddComponentParameter(7, "Value", dialog);
            builder.AddComponentParameter(8, "ValueChanged",
                EventCallback.Factory.Create<bool>(this, (bool value) => { dialog = value; }));
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCard>(0);
                card.AddComponentParameter(1, "Elevation", (StringNumber)0);
                card.AddAttribute(2, "ChildContent", (RenderFragment)(cardText =>
                {
                    cardText.OpenComponent<MxCardText>(0);
                    cardText.AddAttribute(1, "ChildContent", (RenderFragment)(text =>
                    {
                        // AddContent inserts StrMsg as text, so any markup in it is not
                        // interpreted, while the fixed <br> after it is added as markup.
                        text.AddContent(0, StrMsg);
                        text.AddMarkupContent(1, "<br>");
                    }));
                    cardText.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        protected override Task OnInitializedAsync()
        {
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Because the method is async void, callers cannot await it or catch its exceptions. The
        /// fields are set before the render so it shows the new text already open, and InvokeAsync
        /// lets callers outside the renderer's dispatcher trigger it.
        /// </summary>
        public async void ShowStrMsg(string str)
        {
            StrMsg = str;
            dialog = true;

            await InvokeAsync(StateHasChanged);
        }
    }
}
