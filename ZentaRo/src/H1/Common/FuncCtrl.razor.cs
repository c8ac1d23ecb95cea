using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorComponent;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.Common
{
    [Microsoft.AspNetCore.Components.Route("/H1/FuncCtrl")]
    public class FuncCtrl : ProComponentBase
    {

        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { set; get; }

        [Inject]
        private IPopupService PopupService { set; get; }
        [Inject]
        private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        private ILocalStorageService LocalStorageSer { set; get; }
        /// <summary>
        /// Not set until OnInitializedAsync, and that method always assigns it. It may be null
        /// before that point.
        /// </summary>
        public ZentaRo.Model.Spec.H1_SetRadio Model { set; get; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T("终端常规功能"))));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MxRow>(0);
                    text.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(0);
                        row.AddComponentParameter(1, "Md", (StringNumber)6);
                        row.AddComponentParameter(2, "Sm", (StringNumber)12);
                        row.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(0);
                            col.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                            col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T("遥毙遥晕"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(4);
                        row.AddComponentParameter(5, "Md", (StringNumber)6);
                        row.AddComponentParameter(6, "Sm", (StringNumber)12);
                        row.AddAttribute(7, "ChildContent", (RenderFragment)(col =>
                        {
                            // The checkbox writes straight into Model.IsActivate. With a loaded
                            // entry this is the shared table object, so the remote kill/stun
                            // switch changes there right away.
                            col.OpenComponent<MxCheckbox<bool>>(0);
                            col.AddComponentParameter(1, "Style", "min-width: 24px; width: 24px;");
                            col.AddComponentParameter(2, "Value", Model.IsActivate);
                            col.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, v => Model.IsActivate = v));
                            col.AddComponentParameter(4, "ValueExpression", (Expression<Func<bool>>)(() => Model.IsActivate));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override Task OnInitializedAsync()
        {
            ZentaRo.Model.Spec.H1_SetRadio FuncCtrl_Spec = null;
            // A null table, a missing key or an entry of the wrong type all leave FuncCtrl_Spec
            // null.
            if (H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_SetRadio"))
            {
                FuncCtrl_Spec = H1Cps.H1_Table["H1_SetRadio"] as ZentaRo.Model.Spec.H1_SetRadio;
            }
            // Falls back to a new default object, so BuildRenderTree never dereferences a null
            // Model. Edits made to the fallback are not added to H1_Table.
            this.Model = FuncCtrl_Spec == null ? new ZentaRo.Model.Spec.H1_SetRadio() : FuncCtrl_Spec;
            return base.OnInitializedAsync();
        }

    }
}
