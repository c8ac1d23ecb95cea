/*
 * Renders a card with three labelled dropdowns that edit the ResponseTime, RemindTime and
 * ResponseOperation fields of an NR40_SingleWorker model. OnInitializedAsync fills the two numeric
 * option lists and takes the model from the spec table before the first render. BuildRenderTree
 * then nests card, row and column, and calls BuildFieldRow for each label and field pair.
 * BuildComboField supplies the input fragment. Each input writes its value back into Model through
 * a setter lambda, and the next render passes the new value in again.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

using Mxl.Web.Global;

namespace ZentaRo.Pages.NR40.Emergency
{
    [Route("/NR40/LoneWorker")]
    public class LoneWorker : ProComponentBase
    {

        [Inject]
        private UtilService UtilSer { get; set; } = null;

        [Inject]
        private AvaloniaFileService FileService { get; set; } = null;

        [Inject]
        private IPopupService PopupService { get; set; } = null;

        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; } = null;

        [Inject]
        private NavigationManager NavMan { get; set; } = null;

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; } = null;

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; } = null;

        /// <summary>
        /// Replaced in OnInitializedAsync by the spec table entry when that entry is an
        /// NR40_SingleWorker; otherwise this default instance is what the form edits.
        /// </summary>
        public NR40_SingleWorker Model = new NR40_SingleWorker();

        /// <summary>
        /// Holds 255 options once OnInitializedAsync has run, and is empty before then.
        /// </summary>
        private List<ComBoboxType> ResponseTimes = new List<ComBoboxType>();

        /// <summary>
        /// Holds 256 options, Id 0 to 255, once OnInitializedAsync has run.
        /// </summary>
        private List<ComBoboxType> RemindTimes = new List<ComBoboxType>();

        /// <summary>
        /// Static, so every instance shares one list; Ids 0 and 1 are the values written to
        /// Model.ResponseOperation, and the names go through T when displayed.
        /// </summary>
        private static List<ComBoboxType> ResponseOperations = new List<ComBoboxType>() { new ComBoboxType() { Name = "按键", Id = 0 }, new ComBoboxType() { Name = "语音发射", Id = 1 } };

        /// <summary>
        /// Sequence numbers are fixed literals per call site so Blazor's diff can match frames
        /// between renders; changing them shifts which frames are reused.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(3);
                card.AddAttribute(4, "ChildContent", (RenderFragment)(title => title.AddContent(5, T("13700"))));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(6);
                card.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MxRow>(8);
                    text.AddComponentParameter(9, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(10, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(11);
                        row.AddComponentParameter(12, "Md", (StringNumber)12);
                        row.AddComponentParameter(13, "Sm", (StringNumber)12);
                        row.AddAttribute(14, "ChildContent", (RenderFragment)(column =>
                        {
                            // Each field gets the model's current value at render time plus a
                            // setter, and BuildRenderTree reruns after a change, so the value
                            // shown stays current; sequences 15, 16 and 17 keep the three regions
                            // apart.
                            BuildFieldRow(column, 15, "13701",
                                BuildComboField<MxAutocomplete<ComBoboxType, int?, int>>(ResponseTimes, Model.ResponseTime, value => Model.ResponseTime = value, () => Model.ResponseTime));
                            BuildFieldRow(column, 16, "13702",
                                BuildComboField<MxAutocomplete<ComBoboxType, int?, int>>(RemindTimes, Model.RemindTime, value => Model.RemindTime = value, () => Model.RemindTime));
                            BuildFieldRow(column, 17, "13703",
                                BuildComboField<MxSelect<ComBoboxType, int?, int>>(ResponseOperations, Model.ResponseOperation, value => Model.ResponseOperation = value, () => Model.ResponseOperation));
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
        /// OpenRegion gives the inner sequence numbers 0 to 14 their own scope, so they can repeat
        /// on every call without clashing with the caller's 15, 16 and 17.
        /// </summary>
        private void BuildFieldRow(RenderTreeBuilder builder, int sequence, string labelKey, RenderFragment field)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(3);
                // The label's Md 5 and the field's Md 7 fill a 12-column row, while Sm 12 on both
                // stacks the label above the field on narrow screens.
                row.AddComponentParameter(4, "Md", (StringNumber)5);
                row.AddComponentParameter(5, "Sm", (StringNumber)12);
                row.AddAttribute(6, "ChildContent", (RenderFragment)(label =>
                {
                    label.OpenComponent<MxSubheader>(7);
                    label.AddComponentParameter(8, "Style", "justify-content: flex-end;white-space:nowrap");
                    label.AddAttribute(9, "ChildContent", (RenderFragment)(caption => caption.AddContent(10, T(labelKey))));
                    label.CloseComponent();
                }));
                row.CloseComponent();
                row.OpenComponent<MxCol>(11);
                row.AddComponentParameter(12, "Md", (StringNumber)7);
                row.AddComponentParameter(13, "Sm", (StringNumber)12);
                // The field fragment runs in its own builder scope, which is why BuildComboField
                // can number its frames from 0 again.
                row.AddAttribute(14, "ChildContent", field);
                row.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Parameters are passed by name, so TComponent must declare Items, Outlined, Style, Label,
        /// ItemText, ItemValue, Value, ValueChanged and ValueExpression; the compiler does not
        /// check this, and a missing one fails only at runtime.
        /// </summary>
        private RenderFragment BuildComboField<TComponent>(List<ComBoboxType> items, int value, Action<int> setValue, Expression<Func<int>> valueExpression)
            where TComponent : IComponent
        {
            return field =>
            {
                field.OpenComponent<TComponent>(0);
                field.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
                field.AddComponentParameter(2, "Outlined", true);
                field.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
                field.AddComponentParameter(4, "Label", "");
                // The shown text is the item Name run through T, so a time option named "5" is
                // displayed as T("5").
                field.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                field.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                // This is the int captured when the fragment was built, not a live link to the
                // model.
                field.AddComponentParameter(7, "Value", value);
                // The callback is created with this component as receiver and runs setValue, which
                // writes the chosen value into Model.
                field.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
                field.AddComponentParameter(9, "ValueExpression", valueExpression);
                field.CloseComponent();
            };
        }

        protected override Task OnInitializedAsync()
        {
            // The loop runs 256 times, i = 0 to 255. At i = 0 it adds response "1" with Id 0 and
            // remind "0" with Id 0. At i = 254 it adds response "255" with Id 254. At i = 255 it
            // adds only remind "255" with Id 255. A response Id is therefore one less than its
            // label, while a remind Id equals its label.
            for (int i = 0; i <= 255; i++)
            {
                if (i < 255)
                {
                    // 有个坑，在ComBobxType中index是Name,需要修改name不是时间值
                    ResponseTimes.Add(new ComBoboxType { Name = (i + 1).ToString(), Id = i });
                }
                RemindTimes.Add(new ComBoboxType { Name = i.ToString(), Id = i });
            }

            // Only a table value of type NR40_SingleWorker replaces Model; a value of any other
            // type leaves the default instance in place.
            if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_SingleWorker"] is NR40_SingleWorker r1)
            {
                Model = r1;
            }

            // All setup above is synchronous, so both lists and the model are ready before the
            // first render.
            return base.OnInitializedAsync();
        }

        private async Task OnClose()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception ex)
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
            catch (Exception ex)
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
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
    }
}
