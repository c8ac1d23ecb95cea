/*
 * Builds a settings card for the NR40_Invert record in code rather than markup. The card holds
 * four label-and-field rows: a checkbox bound to IsInvert, and three seconds pickers bound to
 * EnterSecond, ExitSecond and InvertPreSecond. OnInitializedAsync fills the picker option lists.
 * It then points Model at the NR40_Invert object found under "NR40_Invert" in NR40Cps.NR40_Table,
 * if that entry is one, so every edit writes straight into that shared object. Blazor runs
 * initialization before the first render, so the lists and Model are ready before BuildRenderTree
 * reads them; each field's ValueChanged callback assigns the matching Model property.
 */
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.Emergency
{
    [Route("/NR40/ManDown")]
    public class ManDown : ProComponentBase
    {
        #region 注入服务

        [Inject] private ZentaRo.Services.UtilService UtilSer { get; set; }
        [Inject] private ZentaRo.Services.AvaloniaFileService FileService { get; set; }
        [Inject] private Masa.Blazor.IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<Model.VM.VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ZentaRo.Services.ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ZentaRo.Services.ILocalStorageService LocalStorageSer { get; set; }

        #endregion


        /// <summary>
        /// Starts as a default instance and is kept only if the table lookup in OnInitializedAsync
        /// does not yield an NR40_Invert.
        /// </summary>
        public NR40_Invert Model = new NR40_Invert();
        /// <summary>
        /// Option lists are filled once during initialization and handed to the autocompletes by
        /// reference, so later renders reuse the same items.
        /// </summary>
        private List<ComBoboxType> EnterSeconds = new List<ComBoboxType>();
        private List<ComBoboxType> ExitSeconds = new List<ComBoboxType>();
        private List<ComBoboxType> InvertPreSeconds = new List<ComBoboxType>();

        /// <summary>
        /// Sequence numbers are fixed per source position so the renderer's diff can match frames
        /// between renders. Each nested RenderFragment lambda gets its own builder and numbering.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(3);
                card.AddAttribute(4, "ChildContent", (RenderFragment)(actions => actions.AddContent(5, T("13800"))));
                card.CloseComponent();
                card.AddMarkupContent(6, "\r\n    ");
                card.OpenComponent<MxCardText>(7);
                card.AddAttribute(8, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MxRow>(9);
                    text.AddComponentParameter(10, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(11, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(12);
                        row.AddComponentParameter(13, "Md", (StringNumber)12);
                        row.AddComponentParameter(14, "Sm", (StringNumber)12);
                        row.AddAttribute(15, "ChildContent", (RenderFragment)(col =>
                        {
                            // The setting rows take outer sequences 16, 18, 20 and 22, with the
                            // odd numbers between them used for whitespace markup.
                            // RenderSettingRow wraps its own frames in a region, so their 0–15
                            // numbering does not clash with these.
                            RenderSettingRow(col, 16, "13800", InvertField());
                            col.AddMarkupContent(17, "\r\n                ");
                            // The getter and the expression both name the same property, and the
                            // setter writes it back. Value and validation therefore refer to the
                            // Model current at render time.
                            RenderSettingRow(col, 18, "13801", SecondsField(EnterSeconds, () => Model.EnterSecond, value => Model.EnterSecond = value, () => Model.EnterSecond));
                            col.AddMarkupContent(19, "\r\n                ");
                            RenderSettingRow(col, 20, "13802", SecondsField(ExitSeconds, () => Model.ExitSecond, value => Model.ExitSecond = value, () => Model.ExitSecond));
                            col.AddMarkupContent(21, "\r\n                ");
                            RenderSettingRow(col, 22, "13803", SecondsField(InvertPreSeconds, () => Model.InvertPreSecond, value => Model.InvertPreSecond = value, () => Model.InvertPreSecond));
                        }));
                        row.CloseComponent();
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Places the translated title in a 5-wide column and the field in a 7-wide column on
        /// medium screens (5 + 7 = 12), and stacks both at full width (12) on small screens.
        /// </summary>
        private void RenderSettingRow(RenderTreeBuilder builder, int sequence, string titleKey, RenderFragment field)
        {
            // The region starts a fresh sequence scope at the caller's number. Without it, the
            // inner sequences 0–15 would fall out of order against the caller's 16 and up across
            // repeated calls.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(3);
                row.AddComponentParameter(4, "Md", (StringNumber)5);
                row.AddComponentParameter(5, "Sm", (StringNumber)12);
                row.AddAttribute(6, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(7);
                    col.AddComponentParameter(8, "Style", "justify-content: flex-end;white-space:nowrap");
                    col.AddAttribute(9, "ChildContent", (RenderFragment)(header => header.AddContent(10, T(titleKey))));
                    col.CloseComponent();
                }));
                row.CloseComponent();
                row.AddMarkupContent(11, "\r\n                    ");
                row.OpenComponent<MxCol>(12);
                row.AddComponentParameter(13, "Md", (StringNumber)7);
                row.AddComponentParameter(14, "Sm", (StringNumber)12);
                row.AddAttribute(15, "ChildContent", field);
                row.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The fragment reads Model.IsInvert only when it runs, so it binds whichever object Model
        /// holds after initialization.
        /// </summary>
        private RenderFragment InvertField() => field =>
        {
            field.OpenComponent<MxSubheader>(0);
            field.AddComponentParameter(1, "Style", "overflow:visible");
            field.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenComponent<MxCheckbox<bool>>(3);
                header.AddComponentParameter(4, "Value", Model.IsInvert);
                // Creating the callback with this as receiver makes the component re-render after
                // the new value is assigned.
                header.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Model.IsInvert = value));
                header.AddComponentParameter(6, "ValueExpression", (Expression<Func<bool>>)(() => Model.IsInvert));
                header.CloseComponent();
            }));
            field.CloseComponent();
        };

        /// <summary>
        /// Shared builder for the three seconds pickers. Each ComBoboxType item's Id is the stored
        /// value, and its Name is passed to T for the displayed text.
        /// </summary>
        private RenderFragment SecondsField(List<ComBoboxType> items, Func<int> getValue, Action<int> setValue, Expression<Func<int>> valueExpression) => field =>
        {
            field.OpenComponent<MxAutocomplete<ComBoboxType, int?, int>>(0);
            field.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
            field.AddComponentParameter(2, "Outlined", true);
            field.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
            field.AddComponentParameter(4, "Label", "");
            field.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
            field.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            // getValue is invoked while the fragment renders, so the picker shows the model value
            // as of that render.
            field.AddComponentParameter(7, "Value", getValue());
            field.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
            field.AddComponentParameter(9, "ValueExpression", valueExpression);
            field.CloseComponent();
        };

        protected override Task OnInitializedAsync()
        {
            // Inclusive bounds: 5 through 255 gives 251 options each for enter and exit, and 0
            // through 10 gives 11 options for the pre-invert picker.
            for (var i = 5; i <= 255; i++)
            {
                EnterSeconds.Add(new Model.VM.ComBoboxType { Name = i.ToString(), Id = i });
                ExitSeconds.Add(new Model.VM.ComBoboxType { Name = i.ToString(), Id = i });
            }
            for (var i = 0; i <= 10; i++)
            {
                InvertPreSeconds.Add(new Model.VM.ComBoboxType { Name = i.ToString(), Id = i });
            }

            // The "as" cast yields null when the entry is not an NR40_Invert; the null check then
            // keeps the default Model. When the cast succeeds, Model and the table share one
            // object, so edits made on this page change the table entry itself.
            var model = NR40Cps.NR40_Table["NR40_Invert"] as NR40_Invert;
            if (model != null)
                Model = model;

            return base.OnInitializedAsync();
        }

        private async Task OnClose()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (System.Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }

        private async Task OnPrint()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (System.Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }

        private async Task OnHelp()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (System.Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
    }
}
