/*
 * Shows an agreement PDF inside one of two modal dialogs and records whether the user accepted it.
 * A parent calls OpenAgreeDialog to show the dialog with an acceptance checkbox, or
 * OpenAgreementDialog to show the same PDF read-only. Each open method sets IsUs first, so the
 * render picks the matching iframe, and then forces a re-render. In the acceptance dialog, OK
 * succeeds only when the checkbox is ticked: OnAgree stores true in local storage under ItemKey,
 * then closes the dialog through OnCancel, which reports IsAgreementChecked to the parent via
 * IsAgreementCheckedChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.Comm
{
    public class RFPA : ProComponentBase
    {
        private const string DialogTitle = "Quaravio Frequency Point Addition Agreement";
        private const string ModalClass = "rfpa-modal-override";
        /// <summary>
        /// Both iframe markups add #toolbar=0 to the PDF URL, which asks the browser's PDF viewer
        /// to hide its toolbar. The rfpa-iframe class is absolutely positioned to fill the
        /// rfpa-pdf-body box defined in Styles.
        /// </summary>
        private const string EuIframe = "<iframe src=\"/Resource/Quaravio频点欧版修改协议.pdf#toolbar=0\" class=\"rfpa-iframe\"></iframe>";
        private const string UsIframe = "<iframe src=\"/Resource/Quaravio频点修改协议.pdf#toolbar=0\" class=\"rfpa-iframe\"></iframe>";

        /// <summary>
        /// Emitted as raw markup at the end of the render tree. Its selectors target ModalClass and
        /// the classes used below, making the dialog a flex column: the PDF area takes the
        /// remaining height while the checkbox footer and the modal's action bar keep their natural
        /// size.
        /// </summary>
        private const string Styles = "<style>\r\n    /* 1. 弹窗卡片整体自适应高度（视口高度的 75%） */\r\n    .rfpa-modal-override .m-card {\r\n        display: flex !important;\r\n        flex-direction: column !important;\r\n        height: 75vh !important;\r\n        min-height: 500px !important;\r\n        max-height: 85vh !important;\r\n    }\r\n\r\n    /* 2. 让弹窗的内容主体（m-card__text）采用 Flex 布局并启用内部滚动，保证按钮不被挤掉 */\r\n    .rfpa-modal-override .m-card__text {\r\n        flex: 1 1 auto !important;\r\n        display: flex !important;\r\n        flex-direction: column !important;\r\n        overflow: hidden !important;\r\n        padding: 12px 24px !important;\r\n    }\r\n\r\n    /* 3. 明确保留并固定底层自带的按钮栏（Cancel / OK） */\r\n    .rfpa-modal-override .m-card__actions {\r\n        flex: 0 0 auto !important;\r\n        background-color: #fff;\r\n    }\r\n\r\n    /* 4. 根容器占满内容区 */\r\n    .rfpa-dialog-root {\r\n        display: flex;\r\n        flex-direction: column;\r\n        height: 100% !important;\r\n        width: 100%;\r\n        box-sizing: border-box;\r\n    }\r\n\r\n    /* 5. PDF 区域自适应 */\r\n    .rfpa-pdf-body {\r\n        flex: 1 1 auto;\r\n        position: relative;\r\n        width: 100%;\r\n        min-height: 200px;\r\n        background-color: #fff;\r\n    }\r\n\r\n    .rfpa-iframe {\r\n        position: absolute;\r\n        top: 0;\r\n        left: 0;\r\n        width: 100%;\r\n        height: 100%;\r\n        border: none;\r\n    }\r\n\r\n    /* 6. 底部勾选区固定在内容底部 */\r\n    .rfpa-footer-fixed {\r\n        flex: 0 0 auto;\r\n        padding-top: 8px;\r\n        background-color: #fff;\r\n    }\r\n\r\n    .checkbox-row {\r\n        display: flex;\r\n        align-items: center;\r\n    }\r\n\r\n    .msg-row {\r\n        min-height: 20px;\r\n        margin-top: 2px;\r\n    }\r\n\r\n    .error-msg {\r\n        color: red;\r\n        font-size: 13px;\r\n        line-height: 18px;\r\n    }\r\n</style>";

        /// <summary>
        /// The tree is built by hand with literal sequence numbers, which Blazor's diffing uses to
        /// match frames between renders. Each number must stay unique and in source order, so a new
        /// frame needs an unused number rather than reuse of an existing one.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Agreement dialog with acceptance checkbox
            builder.OpenComponent<MxModal>(0);
            builder.AddComponentParameter(1, "Title", DialogTitle);
            builder.AddComponentParameter(2, "Persistent", true);
            builder.AddComponentParameter(3, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnAgree));
            builder.AddComponentParameter(4, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
            builder.AddComponentParameter(5, "CancelText", T("Cancel"));
            builder.AddComponentParameter(6, "SaveText", T("OK"));
            builder.AddComponentParameter(7, "Class", ModalClass);
            // Value opens the modal from AgreeDialog, and ValueChanged writes back any change the
            // modal raises, keeping the field in step with the dialog.
            builder.AddComponentParameter(8, "Value", AgreeDialog);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => AgreeDialog = value));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(11, "div");
                content.AddAttribute(12, "class", "rfpa-dialog-root");

                content.OpenElement(13, "div");
                content.AddAttribute(14, "class", "rfpa-pdf-body");
                // The two branches use different sequence numbers, 15 and 16, so switching IsUs is
                // diffed as replacing one markup frame with the other.
                if (!IsUs)
                    content.AddMarkupContent(15, EuIframe);
                else
                    content.AddMarkupContent(16, UsIframe);
                content.CloseElement();

                content.AddMarkupContent(17, "\r\n\r\n            \r\n            ");

                content.OpenElement(18, "div");
                content.AddAttribute(19, "class", "rfpa-footer-fixed");

                content.OpenElement(20, "div");
                content.AddAttribute(21, "class", "checkbox-row");
                content.OpenComponent<MxCheckbox<bool>>(22);
                content.AddComponentParameter(23, "Value", IsAgreeDialogChecked);
                content.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => IsAgreeDialogChecked = value));
                // Supplies the expression that identifies the bound property, which Blazor bound
                // inputs expect alongside Value and ValueChanged.
                content.AddComponentParameter(25, "ValueExpression", (Expression<Func<bool>>)(() => IsAgreeDialogChecked));
                content.AddAttribute(26, "LabelContent", (RenderFragment)(label =>
                {
                    label.OpenElement(27, "span");
                    label.AddAttribute(28, "style", "color:black");
                    label.AddContent(29, T("AgreeQuaravioFreqPointAdditionAgreement") + "《" + T("Quaravio Frequency Point Addition Agreement") + "》");
                    label.CloseElement();
                }));
                content.CloseComponent();
                content.CloseElement();

                content.AddMarkupContent(30, "\r\n\r\n                ");

                content.OpenElement(31, "div");
                content.AddAttribute(32, "class", "msg-row");
                // The warning appears after OK is pressed without the tick, and also as soon as
                // OpenAgreeDialog runs with flag false.
                if (IsShowAgreeMsg)
                {
                    content.OpenElement(33, "span");
                    content.AddAttribute(34, "class", "error-msg");
                    content.AddContent(35, T("ReadAndAcceptAgreementAlert"));
                    content.CloseElement();
                }
                content.CloseElement();

                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(36, "\r\n\r\n");

            // Read-only agreement dialog
            builder.OpenComponent<MxModal>(37);
            // The second modal shows the same PDF with only an OK button; it is bound to
            // AgreementDialog and never changes the acceptance state.
            builder.AddComponentParameter(38, "Title", DialogTitle);
            builder.AddComponentParameter(39, "Persistent", true);
            builder.AddComponentParameter(40, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnSave));
            builder.AddComponentParameter(41, "SaveText", T("OK"));
            builder.AddComponentParameter(42, "Class", ModalClass);
            builder.AddComponentParameter(43, "Value", AgreementDialog);
            builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => AgreementDialog = value));
            builder.AddAttribute(45, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(46, "div");
                content.AddAttribute(47, "class", "rfpa-dialog-root");
                content.OpenElement(48, "div");
                content.AddAttribute(49, "class", "rfpa-pdf-body");
                if (!IsUs)
                    content.AddMarkupContent(50, EuIframe);
                else
                    content.AddMarkupContent(51, UsIframe);
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(52, "\r\n\r\n");
            // The styles are written once per render, after both modals.
            builder.AddMarkupContent(53, Styles);
        }

        /// <summary>
        /// The local storage key that OnAgree writes true under when the user accepts.
        /// </summary>
        [Parameter] public string ItemKey { get; set; }

        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        [Inject]
        private IPopupService PopupService { get; set; }
        /// <summary>
        /// Visibility of the acceptance modal; OpenAgreeDialog sets it and OnCancel clears it.
        /// </summary>
        private bool AgreeDialog { get; set; } = false;
        private bool IsShowAgreeMsg { get; set; } = false;
        /// <summary>
        /// Kept separate from IsAgreementChecked, so ticking the box has no effect until OK runs
        /// OnAgree.
        /// </summary>
        private bool IsAgreeDialogChecked { get; set; } = false;

        /// <summary>
        /// Also assigned inside the component, by OpenAgreeDialog and OnAgree, before it is
        /// reported back through IsAgreementCheckedChanged.
        /// </summary>
        [Parameter]
        public bool IsAgreementChecked { get; set; }
        [Parameter]
        public EventCallback<bool> IsAgreementCheckedChanged { get; set; }

        /// <summary>
        /// Example: the dialog is opened with flag false, and the user ticks the box and presses
        /// OK. The message is hidden, IsAgreementChecked becomes true, true is stored under
        /// ItemKey, and OnCancel closes the dialog and passes true to the parent. Without the tick,
        /// only the warning shows and the dialog stays open.
        /// </summary>
        public async Task OnAgree()
        {
            if (IsAgreeDialogChecked)
            {
                IsShowAgreeMsg = false;
                IsAgreementChecked = true;
                await LocalStorageSer.SetItem<bool>(ItemKey, IsAgreementChecked);
                // Reusing OnCancel closes the dialog and notifies the parent, and only after the
                // storage write has been awaited.
                await OnCancel();
            }
            else
            {
                IsShowAgreeMsg = true;
            }
        }

        /// <summary>
        /// A plain cancel reports whatever IsAgreementChecked already holds. For example, if the
        /// dialog was opened with flag false and the user ticks the box and then cancels, the
        /// parent still receives false and nothing is stored.
        /// </summary>
        public async Task OnCancel()
        {
            IsShowAgreeMsg = false;
            AgreeDialog = false;

            await IsAgreementCheckedChanged.InvokeAsync(IsAgreementChecked);
        }

        /// <summary>
        /// Defaults to false, so EuIframe renders until an open method runs, while both open
        /// methods default isUs to true.
        /// </summary>
        bool IsUs { get; set; } = false;
        /// <summary>
        /// flag seeds both the reported value and the checkbox, and with flag false the warning
        /// shows at once. InvokeAsync(StateHasChanged) queues the re-render on the component's
        /// dispatcher, so a caller holding a component reference can invoke this from outside the
        /// render context.
        /// </summary>
        public async Task OpenAgreeDialog(bool flag, bool isUs = true)
        {
            IsUs = isUs;
            IsAgreementChecked = flag;
            AgreeDialog = true;
            IsShowAgreeMsg = !flag;
            IsAgreeDialogChecked = flag;
            await InvokeAsync(StateHasChanged);

        }

        bool AgreementDialog { get; set; }
        /// <summary>
        /// Sets only IsUs and the read-only dialog's visibility, leaving the acceptance fields and
        /// the stored value untouched.
        /// </summary>
        public async Task OpenAgreementDialog(bool isUs = true)
        {
            IsUs = isUs;
            AgreementDialog = true;
            await InvokeAsync(StateHasChanged);

        }
        /// <summary>
        /// Closes the read-only dialog without storing anything or raising any callback.
        /// </summary>
        void OnSave()
        {
            AgreementDialog = false;
        }

        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        /// <summary>
        /// Used by OnAgree to persist acceptance under ItemKey.
        /// </summary>
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
    }
}
