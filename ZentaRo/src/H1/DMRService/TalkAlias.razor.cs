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
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorComponent;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.DMRService
{
    [Microsoft.AspNetCore.Components.Route("/H1/TalkAlias")]
    public class TalkAlias : ProComponentBase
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
        /// Starts as an empty settings object so the first render has something to bind to.
        /// OnInitializedAsync swaps it for the loaded table entry when one exists, so edits then go
        /// straight into the loaded settings.
        /// </summary>
        public ZentaRo.Model.Spec.H1_TalkAlias Model = new ZentaRo.Model.Spec.H1_TalkAlias();


        /// <summary>
        /// The Id values are what get written into the model. Keep them as they are if the labels
        /// are reordered or renamed.
        /// </summary>
        private List<ComBoboxType> IsOpenList = new List<ComBoboxType>
        {
            new ComBoboxType() { Name = "关闭", Id = 0 } ,new ComBoboxType() { Name = "开启", Id = 1 },
        };

        /// <summary>
        /// Id 0 turns receive-side alias display off. Ids 1 and 2 pick whether the stored contact
        /// name or the received alias is shown first.
        /// </summary>
        private List<ComBoboxType> RxAliasList = new List<ComBoboxType>
        {
            new ComBoboxType() { Name = "关闭", Id =0 } ,
            new ComBoboxType() { Name = "联系人优先", Id = 1 },
            new ComBoboxType() { Name = "对讲别名优先", Id = 2 }
        };

        /// <summary>
        /// The names are passed through T() like the other labels. Only the Id is stored in
        /// Model.AliasFomat.
        /// </summary>
        private List<ComBoboxType> AliasFomatList = new List<ComBoboxType>
        {
            new ComBoboxType() { Name = "IOS8", Id = 0 } ,
            new ComBoboxType() { Name = "IOS7", Id = 1 },
            new ComBoboxType() { Name = "Unicode", Id =2 }
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T("14300"))));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                {
                    RenderRow(text, 0, "14301", 1, RenderTalkAliasSwitch);
                    // Each row gets its own block of sequence numbers, and RenderRow uses sequence
                    // to sequence+2. The 0, 10 and 20 starts leave room so the rows never collide
                    // in the diff.
                    RenderRow(text, 10, "RXAliasShowType", 4,
                        col => RenderAliasSelect(col, RxAliasList, Model.RxAlias, v => Model.RxAlias = v, () => Model.RxAlias));
                    RenderRow(text, 20, "TxAliasShowType", 4,
                        col => RenderAliasSelect(col, AliasFomatList, Model.AliasFomat, v => Model.AliasFomat = v, () => Model.AliasFomat));
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders a label column (Md 2) beside an input column of width inputMd. Both stack full
        /// width at Sm. The title is a translation key and is passed through T().
        /// </summary>
        private void RenderRow(RenderTreeBuilder builder, int sequence, string title, int inputMd, RenderFragment input)
        {
            builder.OpenComponent<MxRow>(sequence);
            builder.AddComponentParameter(sequence + 1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(0);
                row.AddComponentParameter(1, "Md", (StringNumber)2);
                row.AddComponentParameter(2, "Sm", (StringNumber)12);
                row.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(0);
                    col.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                    col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(title))));
                    col.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MxCol>(4);
                row.AddComponentParameter(5, "Md", (StringNumber)inputMd);
                row.AddComponentParameter(6, "Sm", (StringNumber)12);
                row.AddAttribute(7, "ChildContent", input);
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderTalkAliasSwitch(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxSwitch<bool>>(0);
            builder.AddComponentParameter(1, "Color", "blue darken-4");
            builder.AddComponentParameter(2, "Value", Model.TalkAlias);
            builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, v => Model.TalkAlias = v));
            builder.AddComponentParameter(4, "ValueExpression", (Expression<Func<bool>>)(() => Model.TalkAlias));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders a nullable-int select, so a null model value shows with nothing selected. The
        /// caller passes the current value, a setter and an expression for the same property so
        /// that two-way binding works.
        /// </summary>
        private void RenderAliasSelect(RenderTreeBuilder builder, List<ComBoboxType> items, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
            builder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
            builder.AddComponentParameter(2, "Outlined", true);
            builder.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
            // The empty label keeps the select label-free, because the row's subheader already
            // names the field.
            builder.AddComponentParameter(4, "Label", "");
            builder.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
            builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            builder.AddComponentParameter(7, "Value", value);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        protected override Task OnInitializedAsync()
        {
            ZentaRo.Model.Spec.H1_TalkAlias FuncCtrl_Spec = null;
            // Only the shared H1_Table is checked, and only under this key. If the table is null,
            // the key is missing or the entry is another type, the page keeps its blank model.
            if (H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_TalkAlias"))
            {
                FuncCtrl_Spec = H1Cps.H1_Table["H1_TalkAlias"] as ZentaRo.Model.Spec.H1_TalkAlias;
            }
            if (FuncCtrl_Spec != null)
            {
                // The loaded object is kept by reference, so changes made on this page show up in
                // the shared table without a separate save step.
                this.Model = FuncCtrl_Spec;
            }
            return base.OnInitializedAsync();
        }
    }
}
