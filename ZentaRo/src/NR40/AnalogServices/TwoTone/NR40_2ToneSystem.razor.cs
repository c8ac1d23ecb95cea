/*
 * Renders an editing form for a two-tone system's settings, all built in code through
 * RenderTreeBuilder rather than markup. BuildRenderTree lays out two cards from small fragment
 * factories (Card, Row, Col, LabelCol), and each input factory gets three things for one Model
 * property: its current value, a setter lambda and an expression. Edits come back through
 * EventCallbacks bound to this component, which write into Model and trigger a re-render, so Model
 * is the state all inputs share. Selection fields store the Id of the chosen ComBoboxType, not its
 * text. OnInitializedAsync fills PatienceTimerList, which Blazor runs before the first render
 * reads it.
 */
using BlazorComponent;
using BlazorDatasheet.DataStructures.Geometry;
using CpsHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.AnalogServices.TwoTone
{
    /// <summary>
    /// The component has no markup of its own; everything at this route comes from the
    /// BuildRenderTree override below.
    /// </summary>
    [Route("/NR40/2ToneSystem")]
    public class _2ToneSystem : Mxl.Web.Global.ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }



        /// <summary>
        /// 双音系统实例
        /// </summary>
        public NR40_2ToneSystem Model = new NR40_2ToneSystem();
        /// <summary>
        /// 限制呼叫等待时间类型
        /// </summary>
        private List<ComBoboxType> PatienceTimerList = new List<ComBoboxType>();
        /// <summary>
        /// Options for the four Decode*_Format fields; names are shown through T, and the chosen Id
        /// is stored. The first entry uses the same Id 12622 as the first entry of CallTypeList.
        /// </summary>
        private List<ComBoboxType> DecodeList = new List<ComBoboxType>()
        {
            new ComBoboxType(){Name = "无",Id=12622},
            new(){Name="A-B",Id=12623},
            new(){Name="A-C",Id=12624},
            new(){Name="A-D",Id=12625},
            new(){Name="B-A",Id=12626},
            new(){Name="B-C",Id=12627},
            new(){Name="B-D",Id=12628},
            new(){Name="C-A",Id=12629},
            new(){Name="C-B",Id=12630},
            new(){Name="C-D",Id=12631},
            new(){Name="D-A",Id=12632},
            new(){Name="D-B",Id=12633},
            new(){Name="D-C",Id=12634},
            new(){Name="长音 A",Id=12635},
            new(){Name="长音 B",Id=12636},
            new(){Name="长音 C",Id=12637},
        };
        /// <summary>
        /// Options for the four Decode*_CallType fields, also shown translated, with the Id stored
        /// on selection.
        /// </summary>
        private List<ComBoboxType> CallTypeList = new List<ComBoboxType>()
        {
            new ComBoboxType(){Name = "无",Id=12622},
            new(){Name="呼叫提示",Id=12638},
            new(){Name="语音呼叫提示",Id=12639},
            new(){Name="选呼",Id=12640},
        };

        /// <summary>
        /// flex-end pushes each label against the input to its right, and nowrap keeps long labels
        /// on one line.
        /// </summary>
        private const string LabelStyle = "justify-content: flex-end;white-space:nowrap";
        /// <summary>
        /// Width bounds shared by the alias text field and every autocomplete.
        /// </summary>
        private const string ListStyle = "max-width:300px;min-width:150px;";

        /// <summary>
        /// One shared range for the duration fields: values from 2.5 to 5.0 in steps of 0.5, e.g.
        /// 2.5, 3.0, … 5.0 gives six choices. The tone frequency fields in Hz are not bound by it.
        /// </summary>
        private static readonly Action<TextFieldNumberProperty> NumberRange = prop =>
        {
            prop.Min = 2.5m;
            prop.Max = 5.0m;
            prop.Step = 0.5m;
        };

        /// <summary>
        /// Builds 50 entries where Id is i and Name is i/10, so Id 1 shows "0.1" and Id 25 shows
        /// "2.5"; Model therefore stores tenths as an Id. Clearing first means a repeated call
        /// replaces the list instead of appending a second copy. ToString follows the current
        /// culture, so the decimal separator can differ.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            PatienceTimerList.Clear();
            for (int i = 1; i <= 50; i++)
            {
                // The cast to decimal comes before dividing; plain int division would turn 1..9
                // into 0.
                PatienceTimerList.Add(new ComBoboxType() { Name = (((decimal)i)/10).ToString(), Id = i });
            }
            return base.OnInitializedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Model values such as Model.Pretime are read here on every render, so after a setter
            // runs and the component re-renders, each field gets the updated value. Sequence
            // numbers 0 and 1 keep the two cards apart when Blazor diffs.
            builder.AddContent(0, Card("基本参数",
                Row(LabelCol(3, "系统别名"),
                    Col(9, TextFieldString(Model.SystemAlias, v => Model.SystemAlias = v, () => Model.SystemAlias))),
                Row(LabelCol(3, "预载波时间[秒]"),
                    DecimalCol(3, Model.Pretime, v => Model.Pretime = v, () => Model.Pretime),
                    LabelCol(3, "第一个音持续时间[秒]"),
                    DecimalCol(3, Model.stToneDuration1, v => Model.stToneDuration1 = v, () => Model.stToneDuration1)),
                Row(LabelCol(3, "第二个音持续时间[秒]"),
                    DecimalCol(3, Model.ndToneDuration2, v => Model.ndToneDuration2 = v, () => Model.ndToneDuration2),
                    LabelCol(3, "长音持续时间[秒]"),
                    DecimalCol(3, Model.LongToneDuration, v => Model.LongToneDuration = v, () => Model.LongToneDuration)),
                Row(LabelCol(3, "间隔时间[秒]"),
                    DecimalCol(8, Model.IntervalTime, v => Model.IntervalTime = v, () => Model.IntervalTime))));

            // In the decode block, the header row starts with an empty 2-wide column so its 3/3/1
            // labels sit above the format, call type and reply columns of the four decode rows,
            // which use the same 2+3+3+1 widths.
            builder.AddContent(1, Card("高级参数",
                Row(LabelCol(3, "礼貌等待时间[秒]"),
                    Col(3, Autocomplete(PatienceTimerList, false, Model.LimitedPatienceTimer, v => Model.LimitedPatienceTimer = v, () => Model.LimitedPatienceTimer)),
                    LabelCol(3, "A音频率[Hz]"),
                    DecimalCol(3, Model.ATone, v => Model.ATone = v, () => Model.ATone, null)),
                Row(LabelCol(3, "B音频率[Hz]"),
                    DecimalCol(3, Model.BTone, v => Model.BTone = v, () => Model.BTone, null),
                    LabelCol(3, "C音频率[Hz]"),
                    DecimalCol(3, Model.CTone, v => Model.CTone = v, () => Model.CTone, null)),
                Row(LabelCol(3, "D音频率[Hz]"),
                    DecimalCol(3, Model.DTone, v => Model.DTone = v, () => Model.DTone, null),
                    Col(6, Checkbox(T("空闲回复"), Model.ClearToTranspond, v => Model.ClearToTranspond = v, () => Model.ClearToTranspond))),
                Row(Col(2),
                    LabelCol(3, "解码格式"),
                    LabelCol(3, "呼叫类型"),
                    LabelCol(1, "回复")),
                Row(LabelCol(2, "解码 1"),
                    Col(3, Autocomplete(DecodeList, true, Model.Decode1_Format, v => Model.Decode1_Format = v, () => Model.Decode1_Format)),
                    Col(3, Autocomplete(CallTypeList, true, Model.Decode1_CallType, v => Model.Decode1_CallType = v, () => Model.Decode1_CallType)),
                    Col(1, Checkbox(null, Model.Decode1_Transpond, v => Model.Decode1_Transpond = v, () => Model.Decode1_Transpond))),
                Row(LabelCol(2, "解码 2"),
                    Col(3, Autocomplete(DecodeList, true, Model.Decode2_Format, v => Model.Decode2_Format = v, () => Model.Decode2_Format)),
                    Col(3, Autocomplete(CallTypeList, true, Model.Decode2_CallType, v => Model.Decode2_CallType = v, () => Model.Decode2_CallType)),
                    Col(1, Checkbox(null, Model.Decode2_Transpond, v => Model.Decode2_Transpond = v, () => Model.Decode2_Transpond))),
                Row(LabelCol(2, "解码 3"),
                    Col(3, Autocomplete(DecodeList, true, Model.Decode3_Format, v => Model.Decode3_Format = v, () => Model.Decode3_Format)),
                    Col(3, Autocomplete(CallTypeList, true, Model.Decode3_CallType, v => Model.Decode3_CallType = v, () => Model.Decode3_CallType)),
                    Col(1, Checkbox(null, Model.Decode3_Transpond, v => Model.Decode3_Transpond = v, () => Model.Decode3_Transpond))),
                Row(LabelCol(2, "解码 4"),
                    Col(3, Autocomplete(DecodeList, true, Model.Decode4_Format, v => Model.Decode4_Format = v, () => Model.Decode4_Format)),
                    Col(3, Autocomplete(CallTypeList, true, Model.Decode4_CallType, v => Model.Decode4_CallType = v, () => Model.Decode4_CallType)),
                    Col(1, Checkbox(null, Model.Decode4_Transpond, v => Model.Decode4_Transpond = v, () => Model.Decode4_Transpond)))));
        }

        /// <summary>
        /// 带标题的卡片
        /// </summary>
        private RenderFragment Card(string title, params RenderFragment[] rows) => builder =>
        {
            // The translated title goes into MxCardActions, and the rows are rendered into
            // MxCardText in the order they were passed.
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardActions>(0);
                cardBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(actionsBuilder => actionsBuilder.AddContent(0, T(title))));
                cardBuilder.CloseComponent();
                cardBuilder.OpenComponent<MxCardText>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    foreach (var row in rows)
                    {
                        textBuilder.AddContent(0, row);
                    }
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Baseline alignment lines up label text with the text inside the inputs on the same row.
        /// </summary>
        private static RenderFragment Row(params RenderFragment[] cols) => builder =>
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                foreach (var col in cols)
                {
                    rowBuilder.AddContent(0, col);
                }
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Md sets the width out of 12 grid units on medium and larger screens, and Sm 12 gives
        /// each column the full width on small screens, so columns stack there. With null content
        /// the column stays empty and works as a spacer, as in the decode header row.
        /// </summary>
        private static RenderFragment Col(int md, RenderFragment content = null) => builder =>
        {
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)md);
            builder.AddComponentParameter(2, "Sm", (StringNumber)12);
            if (content != null)
            {
                builder.AddAttribute(3, "ChildContent", content);
            }
            builder.CloseComponent();
        };

        /// <summary>
        /// Wraps content in a subheader so labels and inputs share its vertical sizing; the caller
        /// supplies the style.
        /// </summary>
        private static RenderFragment Subheader(string style, RenderFragment content) => builder =>
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddComponentParameter(1, "Style", style);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        };

        /// <summary>
        /// T is called when the fragment is created, not inside the render lambda, so the label is
        /// translated once per BuildRenderTree pass.
        /// </summary>
        private RenderFragment LabelCol(int md, string text)
        {
            string label = T(text);
            return Col(md, Subheader(LabelStyle, builder => builder.AddContent(0, label)));
        }

        /// <summary>
        /// The four-argument form applies NumberRange by default; a field that needs no limits
        /// calls the five-argument form with null, as the frequency fields do.
        /// </summary>
        private RenderFragment DecimalCol(int md, decimal value, Action<decimal> setter, Expression<Func<decimal>> expression)
            => DecimalCol(md, value, setter, expression, NumberRange);

        /// <summary>
        /// "overflow:visible" on the wrapper lets the outlined field draw beyond the subheader box.
        /// Value, ValueChanged and ValueExpression together form Blazor's two-way binding;
        /// ValueExpression names the bound Model property for the input component.
        /// </summary>
        private RenderFragment DecimalCol(int md, decimal value, Action<decimal> setter, Expression<Func<decimal>> expression, Action<TextFieldNumberProperty> numberProps)
        {
            return Col(md, Subheader("overflow:visible", builder =>
            {
                builder.OpenComponent<MxTextField<decimal>>(0);
                builder.AddComponentParameter(1, "Label", "");
                builder.AddComponentParameter(2, "Type", "number");
                builder.AddComponentParameter(3, "Dense", true);
                builder.AddComponentParameter(4, "SingleLine", true);
                // With null, NumberProps is not set at all, so the component keeps its own default
                // and no min, max or step applies.
                if (numberProps != null)
                {
                    builder.AddComponentParameter(5, "NumberProps", numberProps);
                }
                builder.AddComponentParameter(6, "Outlined", true);
                builder.AddComponentParameter(7, "Style", "max-width:120px;");
                builder.AddComponentParameter(8, "Value", value);
                // Creating the callback with this as receiver makes the component re-render after
                // the setter writes into Model.
                builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<decimal>(this, setter));
                builder.AddComponentParameter(10, "ValueExpression", expression);
                builder.CloseComponent();
            }));
        }

        /// <summary>
        /// Same binding pattern as DecimalCol, but for a string, with ListStyle widths and no
        /// numeric limits; it is used only for SystemAlias.
        /// </summary>
        private RenderFragment TextFieldString(string value, Action<string> setter, Expression<Func<string>> expression) => builder =>
        {
            builder.OpenComponent<MxTextField<string>>(0);
            builder.AddComponentParameter(1, "Label", "");
            builder.AddComponentParameter(2, "Type", "string");
            builder.AddComponentParameter(3, "Dense", true);
            builder.AddComponentParameter(4, "SingleLine", true);
            builder.AddComponentParameter(5, "Outlined", true);
            builder.AddComponentParameter(6, "Style", ListStyle);
            builder.AddComponentParameter(7, "Value", value);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setter));
            builder.AddComponentParameter(9, "ValueExpression", expression);
            builder.CloseComponent();
        };

        /// <summary>
        /// translate decides whether item names go through T. The numeric patience names are passed
        /// as they are, while the decode and call type names are translated.
        /// </summary>
        private RenderFragment Autocomplete(List<ComBoboxType> items, bool translate, int? value, Action<int?> setter, Expression<Func<int?>> expression) => builder =>
        {
            Func<ComBoboxType, string> itemText = translate
                ? (ComBoboxType r) => T(r.Name)
                : (ComBoboxType r) => r.Name;

            builder.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
            builder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
            builder.AddComponentParameter(2, "Outlined", true);
            builder.AddComponentParameter(3, "Style", ListStyle);
            builder.AddComponentParameter(4, "Label", "");
            builder.AddComponentParameter(5, "ItemText", itemText);
            // Mapping each item to its Id means Value, the setter and the Model field all deal in
            // Ids; a null value shows no selection.
            builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            builder.AddComponentParameter(7, "Value", value);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setter));
            builder.AddComponentParameter(9, "ValueExpression", expression);
            builder.CloseComponent();
        };

        /// <summary>
        /// A null label leaves the Label parameter unset, so the decode-row checkboxes show no text
        /// and rely on the reply column header above them.
        /// </summary>
        private RenderFragment Checkbox(string label, bool value, Action<bool> setter, Expression<Func<bool>> expression) => builder =>
        {
            builder.OpenComponent<MxCheckbox<bool>>(0);
            if (label != null)
            {
                builder.AddComponentParameter(1, "Label", label);
            }
            builder.AddComponentParameter(2, "Value", value);
            builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, setter));
            builder.AddComponentParameter(4, "ValueExpression", expression);
            builder.CloseComponent();
        };
    }
}
