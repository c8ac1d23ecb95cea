/*
 * Builds a decode settings form entirely in C# through BuildRenderTree. It lays out a card with
 * labeled inputs on the left, extra options on the right, and a row of three buttons underneath.
 * Each input is two-way bound to a field of Model through AddBinding, which passes the current
 * value, a setter callback and a field expression. The dropdown option lists start empty and are
 * filled once in OnInitializedAsync. Each item's Value is both the stored value and the key passed
 * to T for its display text. Small helpers wrap their output in render-tree regions, so their
 * sequence numbers can restart at zero.
 */
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.NR40.AnalogServices.FiveTone;

[Route("/NR40/Decode")]
public class Decode : ProComponentBase
{
    #region 注入
    [Inject]
    private UtilService UtilSer { get; set; } = null!;
    [Inject]
    private AvaloniaFileService FileService { get; set; } = null!;
    [Inject]
    private Masa.Blazor.IPopupService PopupService { get; set; } = null!;
    [Inject]
    private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; } = null!;
    [Inject]
    private NavigationManager NavMan { get; set; } = null!;
    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; } = null!;
    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; } = null!;

    #endregion

    /// <summary>
    /// Holds the form's state: every setter lambda in the render helpers writes straight into this
    /// instance, and each render reads the current values back from it.
    /// </summary>
    public ZentaRo.Model.Spec.NR40_Decode Model = new();

    #region 参数

    //标准
    List<CTCSS_DCSComBoboxType> Standards = [];
    //选择第一帧
    List<CTCSS_DCSComBoboxType> FirstFrames = [];
    //选择第二帧
    List<CTCSS_DCSComBoboxType> SecondFrames = [];
    //监听
    List<CTCSS_DCSComBoboxType> Monitors = [];
    //遥控
    List<CTCSS_DCSComBoboxType> RemoteControls = [];
    //扫描
    List<CTCSS_DCSComBoboxType> Scans = [];
    //紧急报警
    List<CTCSS_DCSComBoboxType> EmergencyAlarms = [];
    //LED
    List<CTCSS_DCSComBoboxType> LEDs = [];
    //解码回复
    List<CTCSS_DCSComBoboxType> DecodedReplys = [];
    //单独呼叫
    List<CTCSS_DCSComBoboxType> IndividualCalls = [];
    //群呼
    List<CTCSS_DCSComBoboxType> GroupCalls = [];

    /// <summary>
    /// Both Name and Value of each Standards entry are set from these strings. The Standard
    /// dropdown is rendered with translate false, so these strings appear exactly as written.
    /// </summary>
    List<string> StandardItems = [
        "ZVEI1", "ZVEI2", "ZVEI3", "PZVEI", "DZVEI", "PDZVEI", "CCIR1", "CCIR2", "PCCIR", "EEA", "EUIRO SIGNAL", "NATEL", "EIA", "MODAT", "CCITT", "USER DIFINED"
    ];

    #endregion

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The card holds an actions header with a single text, then a body with the settings and
        // options side by side, followed by a full-width row of three buttons.
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardActions>(0);
            card.AddAttribute(1, "ChildContent", Text("13100"));
            card.CloseComponent();
            card.OpenComponent<MxCardText>(2);
            card.AddAttribute(3, "ChildContent", (RenderFragment)(body =>
            {
                RenderRow(body, 0, columns =>
                {
                    // On medium screens, Md 8 plus 4 fills the 12-column row; Sm 12 gives each
                    // column the full width, so they stack on small screens.
                    RenderCol(columns, 0, 8, 12, RenderSettings);
                    RenderCol(columns, 1, 4, 12, RenderOptions);
                });
                RenderRow(body, 1, row => RenderCol(row, 0, 12, 12, col =>
                {
                    RenderButton(col, 0, "11223", OnClose);
                    RenderButton(col, 1, "11224", OnPrint);
                    RenderButton(col, 2, "11225", OnHelp);
                }));
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderSettings(RenderTreeBuilder builder)
    {
        // InformationCode is limited to 1 through 16, while the number fields in RenderOptions
        // allow 1 through 180.
        RenderNumberRow(builder, 0, "13101", 16, Model.InformationCode, v => Model.InformationCode = v, () => Model.InformationCode);
        RenderRow(builder, 1, row =>
        {
            RenderLabel(row, 0, "13102");
            // Built inline instead of through RenderSelectRow because Standards holds literal
            // names that are not passed through T (translate is false).
            RenderCol(row, 1, 7, 12, col => RenderSelect(col, Standards, false, Model.Standard, v => Model.Standard = v, () => Model.Standard));
        });
        // Frame rows split the 7-column input area into a 5-column dropdown and a 2-column
        // read-only text field for the frame data.
        RenderFrameRow(builder, 2, "13103", FirstFrames, Model.FirstFrame, v => Model.FirstFrame = v, () => Model.FirstFrame, Model.FirstFrameData, v => Model.FirstFrameData = v, () => Model.FirstFrameData);
        RenderFrameRow(builder, 3, "13104", SecondFrames, Model.SecondFrame, v => Model.SecondFrame = v, () => Model.SecondFrame, Model.SecondFrameData, v => Model.SecondFrameData = v, () => Model.SecondFrameData);
        RenderSelectRow(builder, 4, "13107", Monitors, Model.Monitor, v => Model.Monitor = v, () => Model.Monitor);
        RenderSelectRow(builder, 5, "13108", RemoteControls, Model.RemoteControl, v => Model.RemoteControl = v, () => Model.RemoteControl);
        RenderSelectRow(builder, 6, "13109", Scans, Model.Scan, v => Model.Scan = v, () => Model.Scan);
        RenderSelectRow(builder, 7, "13110", EmergencyAlarms, Model.EmergencyAlarm, v => Model.EmergencyAlarm = v, () => Model.EmergencyAlarm);
        // Label key 13118 is also used by the IsLED checkbox in RenderOptions, and 13107 by both
        // Monitor and IsMonitor, so each of these pairs shares a caption.
        RenderSelectRow(builder, 8, "13118", LEDs, Model.LED, v => Model.LED = v, () => Model.LED);
        RenderSelectRow(builder, 9, "13111", DecodedReplys, Model.DecodedReply, v => Model.DecodedReply = v, () => Model.DecodedReply);
        RenderSelectRow(builder, 10, "13112", IndividualCalls, Model.IndividualCall, v => Model.IndividualCall = v, () => Model.IndividualCall);
        RenderSelectRow(builder, 11, "13113", GroupCalls, Model.GroupCall, v => Model.GroupCall = v, () => Model.GroupCall);
    }

    private void RenderOptions(RenderTreeBuilder builder)
    {
        RenderNumberRow(builder, 0, "13114", 180, Model.AutoReseTime, v => Model.AutoReseTime = v, () => Model.AutoReseTime);
        RenderRow(builder, 1, row =>
        {
            // Each checkbox column spans 4 of 12 at both Md and Sm, so the three share one row on
            // small screens and up.
            RenderCheckCol(row, 0, "13115", Model.Tip, v => Model.Tip = v, () => Model.Tip);
            RenderCheckCol(row, 1, "13118", Model.IsLED, v => Model.IsLED = v, () => Model.IsLED);
            RenderCheckCol(row, 2, "13107", Model.IsMonitor, v => Model.IsMonitor = v, () => Model.IsMonitor);
        });
        RenderNumberRow(builder, 2, "13116", 180, Model.RecoveryDelayTime, v => Model.RecoveryDelayTime = v, () => Model.RecoveryDelayTime);
        RenderNumberRow(builder, 3, "13117", 180, Model.WaitTime, v => Model.WaitTime = v, () => Model.WaitTime);
        // The two buttons each get their own full-width row, so they stack below the number
        // fields.
        RenderRow(builder, 4, row => RenderCol(row, 0, 12, 12, col => RenderButton(col, 0, "11239", OnUp)));
        RenderRow(builder, 5, row => RenderCol(row, 0, 12, 12, col => RenderButton(col, 0, "11240", OnDown)));
    }

    /// <summary>
    /// Returns a fragment rather than a string so it can be passed directly as ChildContent; T(key)
    /// is evaluated each time the fragment renders.
    /// </summary>
    private RenderFragment Text(string key) => builder => builder.AddContent(0, T(key));

    private static void RenderRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        // Opening a region gives the contents a fresh sequence-number scope, so the nested numbers
        // starting at 0 cannot clash with siblings that also start at 0. The caller's sequence is
        // what tells rows apart.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxRow>(0);
        // Aligns the columns in the row on their text baselines, so each label lines up with the
        // input beside it.
        builder.AddAttribute(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// md and sm are grid spans out of 12 for the medium and small breakpoints; the region serves
    /// the same purpose as in RenderRow.
    /// </summary>
    private static void RenderCol(RenderTreeBuilder builder, int sequence, int md, int sm, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxCol>(0);
        builder.AddAttribute(1, "Md", (StringNumber)md);
        builder.AddAttribute(2, "Sm", (StringNumber)sm);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderLabel(RenderTreeBuilder builder, int sequence, string key)
    {
        // Every label takes 5 of 12 columns on medium screens, leaving 7 for the input beside it.
        // The style right-aligns the caption and keeps it on one line.
        RenderCol(builder, sequence, 5, 12, col =>
        {
            col.OpenComponent<MxSubheader>(0);
            col.AddAttribute(1, "Style", "justify-content: flex-end;white-space:nowrap");
            col.AddAttribute(2, "ChildContent", Text(key));
            col.CloseComponent();
        });
    }

    private void RenderSelectRow(RenderTreeBuilder builder, int sequence, string labelKey, List<CTCSS_DCSComBoboxType> items, string value, Action<string> setter, Expression<Func<string>> field)
    {
        RenderRow(builder, sequence, row =>
        {
            RenderLabel(row, 0, labelKey);
            // translate is true here, so option text comes from T(r.Value), not from the item's
            // Name.
            RenderCol(row, 1, 7, 12, col => RenderSelect(col, items, true, value, setter, field));
        });
    }

    private void RenderFrameRow(RenderTreeBuilder builder, int sequence, string labelKey, List<CTCSS_DCSComBoboxType> items, string value, Action<string> setter, Expression<Func<string>> field, string data, Action<string> dataSetter, Expression<Func<string>> dataField)
    {
        RenderRow(builder, sequence, row =>
        {
            RenderLabel(row, 0, labelKey);
            RenderCol(row, 1, 5, 12, col => RenderSelect(col, items, true, value, setter, field));
            RenderCol(row, 2, 2, 12, col =>
            {
                col.OpenComponent<MxTextField<string>>(0);
                col.AddAttribute(1, "Label", "");
                col.AddAttribute(2, "Type", "string");
                col.AddAttribute(3, "Dense", true);
                col.AddAttribute(4, "SingleLine", true);
                col.AddAttribute(5, "Outlined", true);
                // Disabled, so the frame data is shown but cannot be edited here, although the
                // ValueChanged callback from AddBinding is still attached.
                col.AddAttribute(6, "Disabled", true);
                // The binding occupies sequences 7, 8 and 9, after the six attributes above.
                AddBinding(col, 7, data, dataSetter, dataField);
                col.CloseComponent();
            });
        });
    }

    private void RenderSelect(RenderTreeBuilder builder, List<CTCSS_DCSComBoboxType> items, bool translate, string value, Action<string> setter, Expression<Func<string>> field)
    {
        // No region is opened here because every caller invokes this inside a fresh column
        // fragment, where sequence 0 is free.
        builder.OpenComponent<MxAutocomplete<CTCSS_DCSComBoboxType, string, string>>(0);
        builder.AddAttribute(1, "Items", (IList<CTCSS_DCSComBoboxType>)items);
        builder.AddAttribute(2, "Outlined", true);
        builder.AddAttribute(3, "Style", "max-width:300px;min-width:150px;");
        builder.AddAttribute(4, "Label", "");
        // The displayed text is Value, optionally passed through T, while the bound value is
        // always the raw Value. Model fields therefore hold key strings such as 13121, not the
        // text shown.
        builder.AddAttribute(5, "ItemText", new Func<CTCSS_DCSComBoboxType, string>(r => translate ? T(r.Value) : r.Value));
        builder.AddAttribute(6, "ItemValue", new Func<CTCSS_DCSComBoboxType, string>(r => r.Value));
        AddBinding(builder, 7, value, setter, field);
        builder.CloseComponent();
    }

    private void RenderNumberRow(RenderTreeBuilder builder, int sequence, string labelKey, int max, int value, Action<int> setter, Expression<Func<int>> field)
    {
        RenderRow(builder, sequence, row =>
        {
            RenderLabel(row, 0, labelKey);
            RenderCol(row, 1, 7, 12, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddAttribute(1, "Style", "overflow:visible");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MxTextField<int>>(0);
                    header.AddAttribute(1, "Label", "");
                    header.AddAttribute(2, "Type", "number");
                    header.AddAttribute(3, "Dense", true);
                    header.AddAttribute(4, "SingleLine", true);
                    // The field accepts 1 to max in steps of 1; every number row uses the same
                    // lower bound of 1.
                    header.AddAttribute(5, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
                    {
                        prop.Min = 1;
                        prop.Max = max;
                        prop.Step = 1;
                    }));
                    header.AddAttribute(6, "Outlined", true);
                    header.AddAttribute(7, "Style", "max-width:120px;");
                    AddBinding(header, 8, value, setter, field);
                    header.CloseComponent();
                }));
                col.CloseComponent();
            });
        });
    }

    private void RenderCheckCol(RenderTreeBuilder builder, int sequence, string labelKey, bool value, Action<bool> setter, Expression<Func<bool>> field)
    {
        RenderCol(builder, sequence, 4, 4, col =>
        {
            col.OpenComponent<MxSubheader>(0);
            col.AddAttribute(1, "ChildContent", Text(labelKey));
            col.CloseComponent();
            // The checkbox uses sequence 2 and its binding uses 3 to 5, after the subheader's 0
            // and 1.
            col.OpenComponent<MxCheckbox<bool>>(2);
            AddBinding(col, 3, value, setter, field);
            col.CloseComponent();
        });
    }

    private void RenderButton(RenderTreeBuilder builder, int sequence, string key, Func<Task> onClick)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxButton>(0);
        builder.AddAttribute(1, "Color", "primary");
        // Creating the callback with this as receiver routes the click through this component's
        // event handling. In standard Blazor components, that triggers a re-render after onClick
        // completes.
        builder.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(3, "ChildContent", Text(key));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Emits the usual Blazor trio for two-way binding: Value supplies the current value,
    /// ValueChanged calls setter with the new one, and ValueExpression identifies the bound member
    /// for forms and validation. It uses sequence, sequence+1 and sequence+2, so callers must leave
    /// those three numbers free; for example, a call with 8 fills 8, 9 and 10.
    /// </summary>
    private void AddBinding<TValue>(RenderTreeBuilder builder, int sequence, TValue value, Action<TValue> setter, Expression<Func<TValue>> field)
    {
        builder.AddAttribute(sequence, "Value", value);
        // The setter writes the Model field, and value is only read again when the fragments are
        // rebuilt, so the control shows the new value after the next render.
        builder.AddAttribute(sequence + 1, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setter));
        builder.AddAttribute(sequence + 2, "ValueExpression", field);
    }

    protected override Task OnInitializedAsync()
    {
        // OnInitializedAsync runs once per component instance, which is why appending to these
        // field lists here does not add duplicate entries across renders.
        foreach (var item in StandardItems)
        {
            Standards.Add(new CTCSS_DCSComBoboxType { Name = item, Value = item });
        }

        //选择第一帧
        FirstFrames.Add(new CTCSS_DCSComBoboxType { Name = "无", Value = "13119" });
        FirstFrames.Add(new CTCSS_DCSComBoboxType { Name = "五音", Value = "13120" });

        //选择第二帧
        SecondFrames.Add(new CTCSS_DCSComBoboxType { Name = "无", Value = "13119" });
        SecondFrames.Add(new CTCSS_DCSComBoboxType { Name = "五音", Value = "13120" });

        //监听
        Monitors.Add(new CTCSS_DCSComBoboxType { Name = "无效", Value = "13121" });
        Monitors.Add(new CTCSS_DCSComBoboxType { Name = "关闭", Value = "13122" });
        Monitors.Add(new CTCSS_DCSComBoboxType { Name = "打开", Value = "13123" });

        //遥控
        RemoteControls.Add(new CTCSS_DCSComBoboxType { Name = "无效", Value = "13121" });
        // Several lists reuse the same Value keys: 13121 appears in most lists, and 13127 and
        // 13128 appear in both Scans and EmergencyAlarms. A stored value therefore has meaning
        // only together with the Model field that holds it.
        RemoteControls.Add(new CTCSS_DCSComBoboxType { Name = "遥晕", Value = "13124" });
        RemoteControls.Add(new CTCSS_DCSComBoboxType { Name = "唤醒", Value = "13125" });
        RemoteControls.Add(new CTCSS_DCSComBoboxType { Name = "遥毙", Value = "13126" });

        //扫描
        Scans.Add(new CTCSS_DCSComBoboxType { Name = "无效", Value = "13121" });
        Scans.Add(new CTCSS_DCSComBoboxType { Name = "开始", Value = "13127" });
        Scans.Add(new CTCSS_DCSComBoboxType { Name = "停止", Value = "13128" });

        //紧急报警
        EmergencyAlarms.Add(new CTCSS_DCSComBoboxType { Name = "无效", Value = "13121" });
        EmergencyAlarms.Add(new CTCSS_DCSComBoboxType { Name = "开始", Value = "13127" });
        EmergencyAlarms.Add(new CTCSS_DCSComBoboxType { Name = "停止", Value = "13128" });

        //LED
        LEDs.Add(new CTCSS_DCSComBoboxType { Name = "无效", Value = "13121" });
        LEDs.Add(new CTCSS_DCSComBoboxType { Name = "关闭", Value = "13122" });
        LEDs.Add(new CTCSS_DCSComBoboxType { Name = "闪烁", Value = "13129" });

        //解码回复
        DecodedReplys.Add(new CTCSS_DCSComBoboxType { Name = "无效", Value = "13121" });

        //单独呼叫
        IndividualCalls.Add(new CTCSS_DCSComBoboxType { Name = "关", Value = "13017" });

        //群呼
        GroupCalls.Add(new CTCSS_DCSComBoboxType { Name = "关", Value = "13017" });

        // The entries are added synchronously before the base task is returned, so the dropdowns
        // already have their items at the first render.
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Each handler below wraps its body in try/catch and logs any exception text through
    /// Utils.LogsUtil.Info. An error is recorded this way instead of propagating out of the click
    /// callback.
    /// </summary>
    private async Task OnClose()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception ex)
        {
            Utils.LogsUtil.Info(ex.ToString());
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
            Utils.LogsUtil.Info(ex.ToString());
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
            Utils.LogsUtil.Info(ex.ToString());
        }
    }
    private async Task OnUp()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception ex)
        {
            Utils.LogsUtil.Info(ex.ToString());
        }
    }
    private async Task OnDown()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception ex)
        {
            Utils.LogsUtil.Info(ex.ToString());
        }
    }

}
