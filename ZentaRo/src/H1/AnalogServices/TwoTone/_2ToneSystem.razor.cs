/*
 * Builds the two-tone system settings page as a routed Blazor component whose render tree is
 * written by hand rather than in markup. BuildRenderTree lays out two cards of rows and columns
 * through small helpers, and each helper opens its own RenderFragment, so sequence numbers restart
 * at 0 inside every fragment. Every input gets three things from the shared Model: its current
 * value, a setter lambda for ValueChanged, and an expression for ValueExpression. Edits are
 * written back into Model, and the next render reads them out again. The option lists are fixed,
 * except the patience list, which OnInitializedAsync fills before the base initialisation runs.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using Mxl.Web.Services;

namespace ZentaRo.Pages.H1.AnalogServices.TwoTone
{
    /// <summary>
    /// 两音系统设置
    /// </summary>
    [Route("/H1/2ToneSystem")]
    public class _2ToneSystem : ProComponentBase
    {

        #region 注入服务
        [Inject]
        private UtilService UtilSer { get; set; } = default!;

        [Inject]
        private AvaloniaFileService FileService { get; set; } = default!;

        [Inject]
        private IPopupService PopupService { get; set; } = default!;

        [Inject]
        private IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; } = default!;

        [Inject]
        private NavigationManager NavMan { get; set; } = default!;

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; } = default!;

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; } = default!;
        #endregion


        #region 页面启动

        /// <summary>
        /// 页面启动
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Clearing first keeps the list at exactly 50 entries even if this method runs more
            // than once on the same instance.
            PatienceTimerList.Clear();
            for (int i = 1; i <= 50; i++)
            {
                // Id is the counter i and Name is i in tenths: i = 1 gives "0.1", i = 25 gives
                // "2.5" and i = 50 gives "5.0". The stored LimitedPatienceTimer is therefore ten
                // times the number shown.
                PatienceTimerList.Add(new ComBoboxType() { Name = (i / 10.0).ToString("0.0"), Id = i });
            }
            await base.OnInitializedAsync();
        }

        #endregion

        #region 页面布局

        /// <summary>
        /// The layout is emitted on every render, so the fields always show the current Model
        /// values. Column widths in each row add up to 12, except the interval row, which totals
        /// 11.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This card takes sequence numbers 0 and 1 from builder. The row sequences 0 to 3
            // belong to the card's own body fragment, so they cannot collide with them.
            RenderCard(builder, 0, "基本参数", body =>
            {
                RenderRow(body, 0, row =>
                {
                    RenderLabelCol(row, 0, 3, "系统别名");
                    RenderTextCol(row, 1, 9, Model.SystemAlias, v => Model.SystemAlias = v, () => Model.SystemAlias);
                });
                RenderRow(body, 1, row =>
                {
                    RenderLabelCol(row, 0, 3, "预载波时间[秒]");
                    RenderDecimalCol(row, 1, 3, Model.Pretime, v => Model.Pretime = v, () => Model.Pretime);
                    RenderLabelCol(row, 2, 3, "第一个音持续时间[秒]");
                    RenderDecimalCol(row, 3, 3, Model.stToneDuration1, v => Model.stToneDuration1 = v, () => Model.stToneDuration1);
                });
                RenderRow(body, 2, row =>
                {
                    RenderLabelCol(row, 0, 3, "第二个音持续时间[秒]");
                    RenderDecimalCol(row, 1, 3, Model.ndToneDuration2, v => Model.ndToneDuration2 = v, () => Model.ndToneDuration2);
                    RenderLabelCol(row, 2, 3, "长音持续时间[秒]");
                    RenderDecimalCol(row, 3, 3, Model.LongToneDuration, v => Model.LongToneDuration = v, () => Model.LongToneDuration);
                });
                RenderRow(body, 3, row =>
                {
                    RenderLabelCol(row, 0, 3, "间隔时间[秒]");
                    RenderDecimalCol(row, 1, 8, Model.IntervalTime, v => Model.IntervalTime = v, () => Model.IntervalTime);
                });
            });

            // Sequence 2 rather than 1, because RenderCard also uses sequence + 1 for the card's
            // content attribute.
            RenderCard(builder, 2, "高级参数", body =>
            {
                RenderRow(body, 0, row =>
                {
                    RenderLabelCol(row, 0, 3, "礼貌等待时间[秒]");
                    // RenderSelectCol always uses md 3, so this row totals 3 + 3 + 3 + 3 = 12.
                    // translateText is false because the patience names are plain numbers.
                    RenderSelectCol(row, 1, PatienceTimerList, false, Model.LimitedPatienceTimer, v => Model.LimitedPatienceTimer = v, () => Model.LimitedPatienceTimer);
                    RenderLabelCol(row, 2, 3, "A音频率[Hz]");
                    RenderDecimalCol(row, 3, 3, Model.ATone, v => Model.ATone = v, () => Model.ATone, false);
                });
                RenderRow(body, 1, row =>
                {
                    RenderLabelCol(row, 0, 3, "B音频率[Hz]");
                    RenderDecimalCol(row, 1, 3, Model.BTone, v => Model.BTone = v, () => Model.BTone, false);
                    RenderLabelCol(row, 2, 3, "C音频率[Hz]");
                    RenderDecimalCol(row, 3, 3, Model.CTone, v => Model.CTone = v, () => Model.CTone, false);
                });
                RenderRow(body, 2, row =>
                {
                    RenderLabelCol(row, 0, 3, "D音频率[Hz]");
                    RenderDecimalCol(row, 1, 3, Model.DTone, v => Model.DTone = v, () => Model.DTone, false);
                    // The labelled checkbox spans 6 columns, which fills the row to 3 + 3 + 6 =
                    // 12.
                    RenderCheckboxCol(row, 2, 6, T("空闲回复"), Model.ClearToTranspond, v => Model.ClearToTranspond = v, () => Model.ClearToTranspond);
                });
                RenderRow(body, 3, row =>
                {
                    // This empty spacer is as wide as the "解码 n" labels below it. The three
                    // headers therefore sit over the format select (md 3), the call-type select
                    // (md 3) and the reply checkbox (md 1).
                    RenderCol(row, 0, 2, null);
                    RenderLabelCol(row, 1, 3, "解码格式");
                    RenderLabelCol(row, 2, 3, "呼叫类型");
                    RenderLabelCol(row, 3, 1, "回复");
                });
                RenderRow(body, 4, row =>
                {
                    // Decode rows 1 to 4 share one layout and differ only in their row sequence
                    // and in which Decode n _Format, _CallType and _Transpond members of Model
                    // they bind.
                    RenderLabelCol(row, 0, 2, "解码 1");
                    RenderSelectCol(row, 1, DecodeList, true, Model.Decode1_Format, v => Model.Decode1_Format = v, () => Model.Decode1_Format);
                    RenderSelectCol(row, 2, CallTypeList, true, Model.Decode1_CallType, v => Model.Decode1_CallType = v, () => Model.Decode1_CallType);
                    // No label is passed, so only the box is drawn, and the "回复" header above acts
                    // as its caption.
                    RenderCheckboxCol(row, 3, 1, null, Model.Decode1_Transpond, v => Model.Decode1_Transpond = v, () => Model.Decode1_Transpond);
                });
                RenderRow(body, 5, row =>
                {
                    RenderLabelCol(row, 0, 2, "解码 2");
                    RenderSelectCol(row, 1, DecodeList, true, Model.Decode2_Format, v => Model.Decode2_Format = v, () => Model.Decode2_Format);
                    RenderSelectCol(row, 2, CallTypeList, true, Model.Decode2_CallType, v => Model.Decode2_CallType = v, () => Model.Decode2_CallType);
                    RenderCheckboxCol(row, 3, 1, null, Model.Decode2_Transpond, v => Model.Decode2_Transpond = v, () => Model.Decode2_Transpond);
                });
                RenderRow(body, 6, row =>
                {
                    RenderLabelCol(row, 0, 2, "解码 3");
                    RenderSelectCol(row, 1, DecodeList, true, Model.Decode3_Format, v => Model.Decode3_Format = v, () => Model.Decode3_Format);
                    RenderSelectCol(row, 2, CallTypeList, true, Model.Decode3_CallType, v => Model.Decode3_CallType = v, () => Model.Decode3_CallType);
                    RenderCheckboxCol(row, 3, 1, null, Model.Decode3_Transpond, v => Model.Decode3_Transpond = v, () => Model.Decode3_Transpond);
                });
                RenderRow(body, 7, row =>
                {
                    RenderLabelCol(row, 0, 2, "解码 4");
                    RenderSelectCol(row, 1, DecodeList, true, Model.Decode4_Format, v => Model.Decode4_Format = v, () => Model.Decode4_Format);
                    RenderSelectCol(row, 2, CallTypeList, true, Model.Decode4_CallType, v => Model.Decode4_CallType = v, () => Model.Decode4_CallType);
                    RenderCheckboxCol(row, 3, 1, null, Model.Decode4_Transpond, v => Model.Decode4_Transpond = v, () => Model.Decode4_Transpond);
                });
            });
        }

        #endregion

        #region 数据更新

        /// <summary>
        /// Every setter and expression lambda captures this and reads Model when invoked, so
        /// assigning a new instance here redirects all bindings on the next render.
        /// </summary>
        public H1_2ToneSystem Model = new H1_2ToneSystem();

        private List<ComBoboxType> PatienceTimerList = new List<ComBoboxType>();

        /// <summary>
        /// These are the options for each decode-format select. ItemValue stores the Id into the
        /// matching int? member of Model, and the Names are passed through T when shown.
        /// </summary>
        private List<ComBoboxType> DecodeList = new List<ComBoboxType>()
        {
            new ComBoboxType(){ Name="无",Id=12622 },
            new ComBoboxType(){ Name="A-B",Id=12623 },
            new ComBoboxType(){ Name="A-C",Id=12624},
            new ComBoboxType(){ Name="A-D",Id=12625 },
            new ComBoboxType(){ Name="B-A",Id=12626 },
            new ComBoboxType(){ Name="B-C",Id=12627 },
            new ComBoboxType(){ Name="B-D",Id=12628 },
            new ComBoboxType(){ Name="C-A",Id=12629 },
            new ComBoboxType(){ Name="C-B",Id=12630 },
            new ComBoboxType(){ Name="C-D",Id=12631 },
            new ComBoboxType(){ Name="D-A",Id=12632 },
            new ComBoboxType(){ Name="D-B",Id=12633 },
            new ComBoboxType(){ Name="D-C",Id=12634 },
            new ComBoboxType(){ Name="长音 A",Id=12635 },
            new ComBoboxType(){ Name="长音 B",Id=12636 },
            new ComBoboxType(){ Name="长音 C",Id=12637 },
        };

        /// <summary>
        /// The first entry reuses Id 12622, the same Id as the first entry of DecodeList.
        /// </summary>
        private List<ComBoboxType> CallTypeList = new List<ComBoboxType>()
        {
            new ComBoboxType(){ Name= "无",Id=12622 },
            new ComBoboxType(){ Name= "呼叫提示",Id=12638 },
            new ComBoboxType(){ Name= "语音呼叫提示",Id=12639 },
            new ComBoboxType(){ Name= "选呼",Id=12640 },
        };
        #endregion

        #region 功能函数

        /// <summary>
        /// The card uses two sequence numbers from the caller's builder: sequence for the card and
        /// sequence + 1 for its content, so callers must space cards at least two apart. Inside the
        /// card, the title goes into MxCardActions and the body fragment into MxCardText, using
        /// sequences 0 to 3 local to that fragment.
        /// </summary>
        private void RenderCard(RenderTreeBuilder builder, int sequence, string title, RenderFragment body)
        {
            builder.OpenComponent<MxCard>(sequence);
            builder.AddAttribute(sequence + 1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T(title))));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", body);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Static because it touches no component state. Baseline alignment lines the label text up
        /// with the text inside the neighbouring fields.
        /// </summary>
        private static void RenderRow(RenderTreeBuilder builder, int sequence, RenderFragment columns)
        {
            builder.OpenComponent<MxRow>(sequence);
            builder.AddComponentParameter(0, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(1, "ChildContent", columns);
            builder.CloseComponent();
        }

        /// <summary>
        /// Md sets the column's share of 12 on medium screens and wider, while Sm is always 12, so
        /// each column takes a full line on small screens. A null content adds no ChildContent and
        /// leaves an empty spacer column.
        /// </summary>
        private static void RenderCol(RenderTreeBuilder builder, int sequence, int md, RenderFragment? content)
        {
            builder.OpenComponent<MxCol>(sequence);
            builder.AddComponentParameter(0, "Md", (StringNumber)md);
            builder.AddComponentParameter(1, "Sm", (StringNumber)12);
            if (content != null)
            {
                builder.AddAttribute(2, "ChildContent", content);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// The subheader is right-aligned with no wrapping, so the label sits against the field to
        /// its right. The text is passed through T before display.
        /// </summary>
        private void RenderLabelCol(RenderTreeBuilder builder, int sequence, int md, string text)
        {
            RenderCol(builder, sequence, md, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(text))));
                col.CloseComponent();
            });
        }

        /// <summary>
        /// The field's width is clamped between 150 and 300 px. Value is a snapshot taken at render
        /// time.
        /// </summary>
        private void RenderTextCol(RenderTreeBuilder builder, int sequence, int md, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            RenderCol(builder, sequence, md, col =>
            {
                col.OpenComponent<MxTextField<string>>(0);
                col.AddComponentParameter(1, "Label", "");
                col.AddComponentParameter(2, "Type", "string");
                col.AddComponentParameter(3, "Dense", true);
                col.AddComponentParameter(4, "SingleLine", true);
                col.AddComponentParameter(5, "Outlined", true);
                col.AddComponentParameter(6, "Style", "max-width:300px;min-width:150px;");
                col.AddComponentParameter(7, "Value", value);
                // The callback is created with this as receiver, and setValue writes into Model.
                // The new text shows up once the component renders again and passes the updated
                // value back in.
                col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                // This expression identifies the bound Model member, which Blazor input components
                // expect alongside Value and ValueChanged.
                col.AddComponentParameter(9, "ValueExpression", valueExpression);
                col.CloseComponent();
            });
        }

        /// <summary>
        /// The numeric field sits inside a subheader so its height matches the label columns.
        /// secondsRange is false for the tone frequency fields in Hz, which the seconds range does
        /// not bound.
        /// </summary>
        private void RenderDecimalCol(RenderTreeBuilder builder, int sequence, int md, decimal value, Action<decimal> setValue, Expression<Func<decimal>> valueExpression, bool secondsRange = true)
        {
            RenderCol(builder, sequence, md, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "overflow:visible");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MxTextField<decimal>>(0);
                    header.AddComponentParameter(1, "Label", "");
                    header.AddComponentParameter(2, "Type", "number");
                    header.AddComponentParameter(3, "Dense", true);
                    header.AddComponentParameter(4, "SingleLine", true);
                    // These limits are applied in this helper, so every duration field in seconds
                    // rendered through it shares the same Min, Max and Step.
                    if (secondsRange)
                    {
                        // When secondsRange is false, sequence 5 is simply skipped. The later
                        // parameters keep their fixed numbers, so the render diff stays aligned
                        // between both cases.
                        header.AddComponentParameter(5, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
                        {
                            prop.Min = 2.5m;
                            prop.Max = 5.0m;
                            prop.Step = 0.5m;
                        }));
                    }
                    header.AddComponentParameter(6, "Outlined", true);
                    header.AddComponentParameter(7, "Style", "max-width:120px;");
                    // Value uses the decimal type, so the numeric field needs no conversion
                    // between this component and Model.
                    header.AddComponentParameter(8, "Value", value);
                    header.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<decimal>(this, setValue));
                    header.AddComponentParameter(10, "ValueExpression", valueExpression);
                    header.CloseComponent();
                }));
                col.CloseComponent();
            });
        }

        /// <summary>
        /// Every select is fixed at md 3. Value is the nullable Id of the chosen item, matched
        /// against items through ItemValue.
        /// </summary>
        private void RenderSelectCol(RenderTreeBuilder builder, int sequence, List<ComBoboxType> items, bool translateText, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            RenderCol(builder, sequence, 3, col =>
            {
                col.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
                col.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
                col.AddComponentParameter(2, "Outlined", true);
                col.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
                col.AddComponentParameter(4, "Label", "");
                // ItemText is evaluated per item. When translateText is false, Name is shown
                // unchanged, which the patience list relies on.
                col.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => translateText ? T(r.Name) : r.Name));
                // Selecting an item hands its Id to setValue, so Model stores Ids, not display
                // names. For example, choosing "2.5" in the patience list stores 25.
                col.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                col.AddComponentParameter(7, "Value", value);
                col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                col.AddComponentParameter(9, "ValueExpression", valueExpression);
                col.CloseComponent();
            });
        }

        /// <summary>
        /// The caller chooses the width through md, unlike RenderSelectCol. The value, setter and
        /// expression follow the same binding pattern as the other field helpers.
        /// </summary>
        private void RenderCheckboxCol(RenderTreeBuilder builder, int sequence, int md, string? label, bool value, Action<bool> setValue, Expression<Func<bool>> valueExpression)
        {
            RenderCol(builder, sequence, md, col =>
            {
                col.OpenComponent<MxCheckbox<bool>>(0);
                // Leaving out Label skips sequence 1, while Value, ValueChanged and
                // ValueExpression keep their numbers 2 to 4.
                if (label != null)
                {
                    col.AddComponentParameter(1, "Label", label);
                }
                col.AddComponentParameter(2, "Value", value);
                col.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
                col.AddComponentParameter(4, "ValueExpression", valueExpression);
                col.CloseComponent();
            });
        }

        #endregion
    }
}
