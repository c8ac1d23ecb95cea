/*
 * Provides a routed Blazor page that edits the settings in two shared tables, `NR40_CommSetOther`
 * and `NR40_SetRadio`, through a card of labelled dropdown and autocomplete fields. During
 * initialization the page takes the two models from `NR40Cps.NR40_Table` and fills the numeric and
 * zone option lists. `BuildRenderTree` then builds the markup by hand. `FormRow`, `FormCol`,
 * `Subheader` and `ComboField` each return a `RenderFragment`, and these nest a row of label and
 * field columns around one bound input per setting. Each field writes its selection straight back
 * to a model property through a setter lambda.
 */
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.Common.Others
{
    [Route("/NR40/CommSetOther8")]
    public class CommSetOther8:Mxl.Web.Global.ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
        public NR40_CommSetOther Model = new NR40_CommSetOther();
        public NR40_SetRadio SetRadioModel = new NR40_SetRadio();
        /// <summary>
        /// 时间列表
        /// </summary>
        private List<ComBoboxType> HoldingTimeList = new List<ComBoboxType>();

        //是否开启
        private List<ComBoboxType> IsOpenList = new List<ComBoboxType>() {
            new ComBoboxType(){Name="关闭",Id=0},
            new ComBoboxType(){Name="开启",Id=1},
        };
        //区域
        private List<ComBoboxType> AreaList = new List<ComBoboxType>() {
            new ComBoboxType(){Name="区域1",Id=0},
            new ComBoboxType(){Name="区域2",Id=1},
        };
        //语言
        private List<ComBoboxType> LanguageList = new List<ComBoboxType>() {
            new ComBoboxType(){Name="中文",Id=0},
            new ComBoboxType(){Name="英语",Id=1},
        };
        //单频脉冲
        private List<ComBoboxType> SinglePulseList = new List<ComBoboxType>() {
            new ComBoboxType(){Name="1000 Hz",Id=0},
            new ComBoboxType(){Name="1450 Hz",Id=1},
            new ComBoboxType(){Name="1750 Hz",Id=2},
            new ComBoboxType(){Name="2100 Hz",Id=3},
        };
        //步进频率
        private List<ComBoboxType> StepFrequencyList = new List<ComBoboxType>() {
            new ComBoboxType(){Name="2.5 KHz",Id=0},
            new ComBoboxType(){Name="5 KHz",Id=1},
            new ComBoboxType(){Name="6.25 KHz",Id=2},
            new ComBoboxType(){Name="10 KHz",Id=3},
            new ComBoboxType(){Name="12.5 KHz",Id=4},
            new ComBoboxType(){Name="15 KHz",Id=5},
            new ComBoboxType(){Name="20 KHz",Id=6},
            new ComBoboxType(){Name="25 KHz",Id=7},
            new ComBoboxType(){Name="50 KHz",Id=8},
            new ComBoboxType(){Name="100 KHz",Id=9}
        };
        //定时静音
        private List<ComBoboxType> TimedSilenceList = new List<ComBoboxType>();
        //工作模式
        private List<ComBoboxType> WorkModeList = new List<ComBoboxType>() {
            new ComBoboxType(){Name="业余模式",Id=0},
            new ComBoboxType(){Name="专业模式",Id=1},
        };
        protected override Task OnInitializedAsync()
        {
            // When the table holds an entry of the expected type, it replaces the default
            // instance, so the fields edit that entry. If the key's value has another type, the
            // freshly constructed default stays in place.
            if(NR40Cps.NR40_Table["NR40_CommSetOther"] is NR40_CommSetOther commSetOther) { Model = commSetOther; }
            if(NR40Cps.NR40_Table["NR40_SetRadio"] is NR40_SetRadio setRadio) { SetRadioModel = setRadio; }
            #region 保留时间
            // Clearing first keeps the list at 31 entries, seconds 0 to 30 with Id equal to the
            // number, even if initialization runs again on this instance.
            HoldingTimeList.Clear();
            for(int i=0;i<=30 ; i++)
            {
                HoldingTimeList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }
            #endregion

            #region 定时静音
            TimedSilenceList.Clear();
            // Minutes start at 1, not 0, giving 256 entries where Id matches the displayed value,
            // for example Id 15 shows "15".
            for (int i = 1; i <= 256; i++)
            {
                TimedSilenceList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }
            #endregion

            #region 优先区域
            // The zone list replaces the two fixed area entries only when it exists and is
            // non-empty. Otherwise "区域1" and "区域2" with Ids 0 and 1 remain.
            if (NR40Cps.NR40_Table["NR40_ZoneList"] is List<NR40_Zone> ZoneList && ZoneList.Count > 0)
            {
                AreaList.Clear();
                // Id is the zero-based zone index, so `PriorityArea_A` stores a position in the
                // zone list rather than an alias. For example, the third zone gives Id 2.
                for (int i = 0; i < ZoneList.Count; i++)
                {
                    AreaList.Add(new ComBoboxType()
                    {
                        Name = ZoneList[i].ZoneAlias,
                        Id = i
                    });
                }
            }
            #endregion
                // No asynchronous work is done, so the base task is returned directly.
                return base.OnInitializedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers restart at 0 inside each lambda because every `RenderFragment` has
            // its own sequence space. They only need to be unique and stable within one builder.
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T("其他功能"))));
                card.CloseComponent();
                // `MxCardText` uses sequence 2 to follow the actions block's 0 and 1 in the same
                // card builder.
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                {
                    //语言 / 步进频率
                    text.AddContent(0, FormRow(
                        ("语言", ComboField<MxSelect<ComBoboxType, int?, int?>>(LanguageList, Model.Language, v => Model.Language = v, () => Model.Language)),
                        ("步进频率", ComboField<MxSelect<ComBoboxType, int?, int?>>(StepFrequencyList, SetRadioModel.StepFrequency, v => SetRadioModel.StepFrequency = v, () => SetRadioModel.StepFrequency))));
                    //单脉冲频率 / 保持时间
                    text.AddContent(1, FormRow(
                        ("单脉冲频率", ComboField<MxSelect<ComBoboxType, int?, int?>>(SinglePulseList, SetRadioModel.SinglePulse, v => SetRadioModel.SinglePulse = v, () => SetRadioModel.SinglePulse)),
                        ("模拟通话保持时间[秒]", ComboField<MxAutocomplete<ComBoboxType, int?, int?>>(HoldingTimeList, Model.HoldingTime, v => Model.HoldingTime = v, () => Model.HoldingTime))));
                    //优先区域 / 定时静音
                    text.AddContent(2, FormRow(
                        ("优先区域 A", ComboField<MxAutocomplete<ComBoboxType, int?, int?>>(AreaList, Model.PriorityArea_A, v => Model.PriorityArea_A = v, () => Model.PriorityArea_A)),
                        ("定时静音时间[分钟]", ComboField<MxAutocomplete<ComBoboxType, int?, int?>>(TimedSilenceList, Model.TimedSilence, v => Model.TimedSilence = v, () => Model.TimedSilence))));
                    //工作模式
                    text.AddContent(3, FormRow(
                        ("字体", ComboField<MxSelect<ComBoboxType, int?, int?>>(WorkModeList, Model.WorkMode, v => Model.WorkMode = v, () => Model.WorkMode))));
                }));
                card.CloseComponent();
            }));
            // Every `OpenComponent` must be paired with a `CloseComponent` in the same builder, or
            // the render tree is malformed.
            builder.CloseComponent();
        }

        /// <summary>
        /// 一行：每项为标题列 + 输入列
        /// </summary>
        private RenderFragment FormRow(params (string Label, RenderFragment Field)[] cells) => row =>
        {
            row.OpenComponent<MxRow>(0);
            // Baseline alignment lines the subheader text up with the text inside the outlined
            // inputs.
            row.AddAttribute(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            row.AddAttribute(2, "ChildContent", (RenderFragment)(cols =>
            {
                // Each cell takes two sequence slots, a label column and a field column. Two cells
                // therefore use sequences 0, 1, 2 and 3 with no collision.
                for (int i = 0; i < cells.Length; i++)
                {
                    // A label width of 2 plus a field width of 4 makes 6 of 12 grid columns per
                    // cell. Two cells fill a medium-width row, and a single-cell row fills half of
                    // it.
                    cols.AddContent(i * 2, FormCol(2, Subheader(cells[i].Label)));
                    cols.AddContent(i * 2 + 1, FormCol(4, cells[i].Field));
                }
            }));
            row.CloseComponent();
        };

        private static RenderFragment FormCol(int md, RenderFragment content) => col =>
        {
            col.OpenComponent<MxCol>(0);
            // On small screens `Sm` is 12, so each label and each field takes a full line and
            // stacks vertically.
            col.AddAttribute(1, "Md", (StringNumber)md);
            col.AddAttribute(2, "Sm", (StringNumber)12);
            col.AddAttribute(3, "ChildContent", content);
            col.CloseComponent();
        };

        /// <summary>
        /// The label goes through `T` before display, the same way the field item names do.
        /// </summary>
        private RenderFragment Subheader(string label) => header =>
        {
            header.OpenComponent<MxSubheader>(0);
            // The label is pushed to the right edge next to its field and kept on a single line.
            header.AddAttribute(1, "Style", "justify-content: flex-end;white-space:nowrap");
            header.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, T(label))));
            header.CloseComponent();
        };

        /// <summary>
        /// 下拉选择框
        /// </summary>
        private RenderFragment ComboField<TComponent>(IList<ComBoboxType> items, int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression) where TComponent : Microsoft.AspNetCore.Components.IComponent => field =>
        {
            // `TComponent` decides whether a plain select or an autocomplete is rendered. Both
            // receive the same attribute set, so the attribute names must exist on each component
            // type used.
            field.OpenComponent<TComponent>(0);
            field.AddAttribute(1, "Items", items);
            field.AddAttribute(2, "Outlined", true);
            field.AddAttribute(3, "Style", "max-width:300px;min-width:150px;");
            field.AddAttribute(4, "Label", "");
            // Option names are passed through `T` each time an item is displayed, while the bound
            // value stays the numeric Id.
            field.AddAttribute(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
            field.AddAttribute(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            // The value is read when the fragment is built. Each re-render builds the fragment
            // again, so it picks up the model's latest value.
            field.AddAttribute(7, "Value", value);
            // Creating the callback with `this` as receiver makes the page re-render after the
            // setter lambda updates the model.
            field.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            // Blazor input components use the expression to identify the bound property, for
            // example for field identification in validation.
            field.AddAttribute(9, "ValueExpression", valueExpression);
            field.CloseComponent();
        };
    }
}
