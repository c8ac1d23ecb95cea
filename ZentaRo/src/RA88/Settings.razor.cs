/*
 * Renders a settings form for one RA88_Settings object and binds each control to one of its
 * properties. OnInitializedAsync runs first. It takes Model from RA88Cps.RA88_Table when that
 * entry holds an RA88_Settings, fills the channel and Threshold_Vox lists, and builds the rules
 * for the call tone input. BuildRenderTree then lays out eleven MxRow regions inside an
 * MxContainer, filling them through RenderLabel, RenderSelect and RenderCheckbox, which all place
 * their content with RenderCol. Each control reads the current Model value while rendering and
 * writes back through a setter callback, so the form and Model stay in step through those getters
 * and setters.
 */
using System.Linq.Expressions;
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.RA88;

[Route("/RA88/Settings")]
public class Settings : Mxl.Web.Global.ProComponentBase
{
    /// <summary>
    /// Fixed width given to every select and to the call tone input, so that the controls in all
    /// rows line up.
    /// </summary>
    private const string FieldStyle = "max-width:150px;min-width:150px;";

    [Inject]
    private UtilService UtilSer { get; set; } = null!;

    [Inject]
    private AvaloniaFileService FileService { get; set; } = null!;

    [Inject]
    private IPopupService PopupService { get; set; } = null!;
    
    [Inject]
    private IDispatchService<VMMsgData>  DispatchService { get; set; }= null!;

    [Inject]
    private NavigationManager NavMan { get; set; } = null!;

    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; }= null!;

    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; } = null!;


    /// <summary>
    /// Starts as a fresh default and is replaced in OnInitializedAsync by the RA88_Settings held in
    /// RA88Cps.RA88_Table, when there is one. Every control in the form reads and writes this
    /// object.
    /// </summary>
    private RA88_Settings Model { get; set; } = new ();

    //开机信道
    private List<ComBoboxType> PowerOnChannelList { get; set; } = new();

    /// <summary>
    /// Filled in OnInitializedAsync. The WxChannel select stores the entry's Id, not its name.
    /// </summary>
    private List<ComBoboxType> NoAAChannelList { get; set; } = new();

    //接收静噪等级
    private List<int> SquelchLevelList = new()
    {
        0, 1, 2, 3, 4, 5, 6, 7, 8, 9
    };

    /// <summary>
    /// Stays empty until OnInitializedAsync replaces it with the six Threshold_Vox entries.
    /// </summary>
    private List<ComBoboxType> ThresholdVoxList = [];

    /// <summary>
    /// Names are passed through T by the select that shows them, while the stored value is the Id,
    /// so choosing "2(1:2)" sets BatteryMode to 2.
    /// </summary>
    private List<ComBoboxType> BatteryModeList = new()
    {
        new ComBoboxType { Name = "ValueType_OFF", Id = 0 },
        new ComBoboxType { Name = "1(1:1)", Id = 1 },
        new ComBoboxType { Name = "2(1:2)", Id = 2 },
        new ComBoboxType { Name = "3(1:4)", Id = 3 }
    };

    /// <summary>
    /// Ids start at 6, not 0, and the stored value is the Id rather than the shown number: choosing
    /// "40" stores 6 in BatteryDelayTime and "85" stores 15.
    /// </summary>
    private List<ComBoboxType> BatteryDelayTimeList = new()
    {
        new ComBoboxType { Name = "40", Id = 6 },
        new ComBoboxType { Name = "45", Id = 7 },
        new ComBoboxType { Name = "50", Id = 8 },
        new ComBoboxType { Name = "55", Id = 9 },
        new ComBoboxType { Name = "60", Id = 10 },
        new ComBoboxType { Name = "65", Id = 11 },
        new ComBoboxType { Name = "70", Id = 12 },
        new ComBoboxType { Name = "75", Id = 13 },
        new ComBoboxType { Name = "80", Id = 14 },
        new ComBoboxType { Name = "85", Id = 15 },
    };

    /// <summary>
    /// Only the first and last names need T to read as words. Choosing "20s" stores 3 in
    /// BacklightTime, and the open entry stores 5.
    /// </summary>
    private List<ComBoboxType> BacklightTimeList = new()
    {
        new ComBoboxType { Name = "BacklightTime_Close", Id = 0 },
        new ComBoboxType { Name = "10s", Id = 1 },
        new ComBoboxType { Name = "15s", Id = 2 },
        new ComBoboxType { Name = "20s", Id = 3 },
        new ComBoboxType { Name = "30s", Id = 4 },
        new ComBoboxType { Name = "BacklightTime_Open", Id = 5 },
    };

    /// <summary>
    /// Id 0 is the off entry, and Ids 1 to 8 store the same number that is shown.
    /// </summary>
    private List<ComBoboxType> VolumeList = new()
    {
        new ComBoboxType { Name = "ValueType_OFF", Id = 0 },
        new ComBoboxType { Name = "1", Id = 1 },
        new ComBoboxType { Name = "2", Id = 2 },
        new ComBoboxType { Name = "3", Id = 3 },
        new ComBoboxType { Name = "4", Id = 4 },
        new ComBoboxType { Name = "5", Id = 5 },
        new ComBoboxType { Name = "6", Id = 6 },
        new ComBoboxType { Name = "7", Id = 7 },
        new ComBoboxType { Name = "8", Id = 8 }
    };

    /// <summary>
    /// There is no Id 0 here: "500" stores 1 and "3000" stores 6 in VoxDelayTime. The select shows
    /// these names without T.
    /// </summary>
    private List<ComBoboxType> DelayTime_VoxList = new()
    {
        new ComBoboxType { Name = "500", Id = 1 },
        new ComBoboxType { Name = "1000", Id = 2 },
        new ComBoboxType { Name = "1500", Id = 3 },
        new ComBoboxType { Name = "2000", Id = 4 },
        new ComBoboxType { Name = "2500", Id = 5 },
        new ComBoboxType { Name = "3000", Id = 6 }
    };

    private List<ComBoboxType> MICList = new()
    {
        new ComBoboxType { Name = "MIC_Low", Id = 0 },
        new ComBoboxType { Name = "MIC_Standard", Id = 1 },
        new ComBoboxType { Name = "MIC_Strengthen", Id = 2 }
    };

    //警报类型
    private List<ComBoboxType> AlarmTypeList = new()
    {
        new ComBoboxType { Name = "AlarmMode_Local", Id = 0 },
        new ComBoboxType { Name = "AlarmMode_Distant", Id = 1 }
    };

    /// <summary>
    /// Null until OnInitializedAsync assigns it; it is then handed to the call tone input as its
    /// Rules.
    /// </summary>
    private IEnumerable<Func<int?, StringBoolean>?> CallToneIndexRules { get; set; }

    private IEnumerable<Func<int?, StringBoolean>?> ChannelIndexRules { get; set; }

    private IEnumerable<Func<int?, StringBoolean>?> WxChannelRules { get; set; }

    private IEnumerable<Func<int?, StringBoolean>?> Threshold_VoxRules { get; set; }

    /// <summary>
    /// Builds the markup in code: one MxContainer whose ChildContent adds rows through RenderRow
    /// with outer sequence numbers 0 to 10. Each helper opens its own region, so the small sequence
    /// numbers used inside the helpers restart per region and don't clash between rows or columns.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxContainer>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(container =>
        {
            RenderRow(container, 0, row =>
            {
                RenderLabel(row, 0, T("开机信道"));
                // Option Ids run from 0 to 29 while names read Channel1 to Channel30, so picking
                // the first channel stores ChannelIndex 0.
                RenderSelect(row, 1, PowerOnChannelList, T("开机信道"), r => T(r.Name),
                    () => Model.ChannelIndex, v => Model.ChannelIndex = v, () => Model.ChannelIndex);
                RenderLabel(row, 2, T("当前NOAA信道"));
                RenderSelect(row, 3, NoAAChannelList, T("当前NOAA信道"), r => T(r.Name),
                    () => Model.WxChannel, v => Model.WxChannel = v, () => Model.WxChannel);
            });

            RenderRow(container, 1, row =>
            {
                RenderLabel(row, 0, T("CallToneIndex"));
                // Written inline rather than through RenderSelect because this value is a typed
                // number checked by rules, not a choice from a list.
                RenderCol(row, 1, true, col =>
                {
                    col.OpenComponent<MxInput<int?>>(0);
                    col.AddComponentParameter(1, "Label", "");
                    col.AddComponentParameter(2, "Type", "number");
                    col.AddComponentParameter(3, "Rules", CallToneIndexRules);
                    col.AddComponentParameter(4, "Dense", true);
                    col.AddComponentParameter(5, "SingleLine", true);
                    // Sets the input's numeric range to 1 to 10 in steps of 1, the same range
                    // CallToneIndexRules checks.
                    col.AddComponentParameter(6, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
                    {
                        prop.Min = 1;
                        prop.Max = 10;
                        prop.Step = 1;
                    }));
                    col.AddComponentParameter(7, "Outlined", true);
                    col.AddComponentParameter(8, "Style", FieldStyle);
                    col.AddComponentParameter(9, "Value", Model.CallToneIndex);
                    // The callback is created with this page as receiver, so the page re-renders
                    // after the value changes. ValueExpression names the bound property for the
                    // input.
                    col.AddComponentParameter(10, "ValueChanged",
                        EventCallback.Factory.Create<int?>(this, v => Model.CallToneIndex = v));
                    col.AddComponentParameter(11, "ValueExpression", (Expression<Func<int?>>)(() => Model.CallToneIndex));
                    col.CloseComponent();
                });
                RenderLabel(row, 2, T("Volume"));
                RenderSelect(row, 3, VolumeList, T("Volume"), r => T(r.Name),
                    () => Model.Volume, v => Model.Volume = v, () => Model.Volume);
            });

            RenderRow(container, 2, row =>
            {
                RenderLabel(row, 0, T("接收静噪等级"));
                RenderCol(row, 1, true, col =>
                {
                    // Kept separate from RenderSelect because the items are plain ints rather than
                    // ComBoboxType. ItemValue returns the item itself, so choosing 7 stores
                    // SquelchLevel 7.
                    col.OpenComponent<MxSelect<int, int, int>>(0);
                    col.AddComponentParameter(1, "Items", (IList<int>)SquelchLevelList);
                    col.AddComponentParameter(2, "Label", T("SquelchLevel"));
                    col.AddComponentParameter(3, "ItemText", (Func<int, string>)(r => r.ToString()));
                    col.AddComponentParameter(4, "Outlined", true);
                    col.AddComponentParameter(5, "Style", FieldStyle);
                    col.AddComponentParameter(6, "ItemValue", (Func<int, int>)(r => r));
                    col.AddComponentParameter(7, "Value", Model.SquelchLevel);
                    col.AddComponentParameter(8, "ValueChanged",
                        EventCallback.Factory.Create<int>(this, v => Model.SquelchLevel = v));
                    col.AddComponentParameter(9, "ValueExpression", (Expression<Func<int>>)(() => Model.SquelchLevel));
                    col.CloseComponent();
                });
                RenderLabel(row, 2, T("BatteryMode"));
                RenderSelect(row, 3, BatteryModeList, T("BatteryMode"), r => T(r.Name),
                    () => Model.BatteryMode, v => Model.BatteryMode = v, () => Model.BatteryMode);
            });

            RenderRow(container, 3, row =>
            {
                RenderLabel(row, 0, T("BatteryDelayTime"));
                RenderSelect(row, 1, BatteryDelayTimeList, T("BatteryDelayTime"), r => T(r.Name),
                    () => Model.BatteryDelayTime, v => Model.BatteryDelayTime = v, () => Model.BatteryDelayTime);
                RenderLabel(row, 2, T("BacklightTime"));
                RenderSelect(row, 3, BacklightTimeList, T("BacklightTime"), r => T(r.Name),
                    () => Model.BacklightTime, v => Model.BacklightTime = v, () => Model.BacklightTime);
            });

            RenderRow(container, 4, row =>
            {
                RenderLabel(row, 0, T("Threshold_Vox"));
                // Shows Name directly, without T. The numeric names need none, and the off entry's
                // name was already passed through T when ThresholdVoxList was built.
                RenderSelect(row, 1, ThresholdVoxList, T("Threshold_Vox"), r => r.Name,
                    () => Model.Threshold_Vox, v => Model.Threshold_Vox = v, () => Model.Threshold_Vox);
                RenderLabel(row, 2, T("DelayTime_Vox"));
                RenderSelect(row, 3, DelayTime_VoxList, T("DelayTime_Vox"), r => r.Name,
                    () => Model.VoxDelayTime, v => Model.VoxDelayTime = v, () => Model.VoxDelayTime);
            });

            RenderRow(container, 5, row =>
            {
                RenderLabel(row, 0, T("MIC"));
                RenderSelect(row, 1, MICList, T("MIC"), r => T(r.Name),
                    () => Model.MIC, v => Model.MIC = v, () => Model.MIC);
                // withSm false leaves these two columns without an Sm size, unlike every other
                // label and control on the page.
                RenderLabel(row, 2, T("AlarmType"), false);
                RenderSelect(row, 3, AlarmTypeList, T("AlarmType"), r => T(r.Name),
                    () => Model.AlarmType, v => Model.AlarmType = v, () => Model.AlarmType, false);
            });

            RenderRow(container, 6, row =>
            {
                RenderLabel(row, 0, T("IsLowBatteryReminder"));
                RenderCheckbox(row, 1, () => Model.IsLowBatteryReminder, v => Model.IsLowBatteryReminder = v,
                    () => Model.IsLowBatteryReminder);
                RenderLabel(row, 2, T("IsTouchTone"));
                RenderCheckbox(row, 3, () => Model.IsTouchTone, v => Model.IsTouchTone = v,
                    () => Model.IsTouchTone);
            });

            RenderRow(container, 7, row =>
            {
                RenderLabel(row, 0, T("IsTransmissionEndTone"));
                RenderCheckbox(row, 1, () => Model.IsTransmissionEndTone, v => Model.IsTransmissionEndTone = v,
                    () => Model.IsTransmissionEndTone);
                RenderLabel(row, 2, T("IsVoicePrompts"));
                RenderCheckbox(row, 3, () => Model.IsVoicePrompts, v => Model.IsVoicePrompts = v,
                    () => Model.IsVoicePrompts);
            });

            RenderRow(container, 8, row =>
            {
                RenderLabel(row, 0, T("RogerBeep"));
                RenderCheckbox(row, 1, () => Model.IsRogerBeep, v => Model.IsRogerBeep = v,
                    () => Model.IsRogerBeep);
                RenderLabel(row, 2, T("IsWx_Scan"));
                RenderCheckbox(row, 3, () => Model.IsWx_Scan, v => Model.IsWx_Scan = v,
                    () => Model.IsWx_Scan);
            });

            RenderRow(container, 9, row =>
            {
                RenderLabel(row, 0, T("IsSubToneSwitch"));
                RenderCheckbox(row, 1, () => Model.IsSubTone, v => Model.IsSubTone = v,
                    () => Model.IsSubTone);
                RenderLabel(row, 2, T("IsNR"));
                RenderCheckbox(row, 3, () => Model.IsNR, v => Model.IsNR = v,
                    () => Model.IsNR);
            });

            // Called with null content, so RenderRow adds an MxRow without ChildContent.
            RenderRow(container, 10, null);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps the row in a region opened at the caller's sequence, so the fixed numbers inside stay
    /// distinct per row. Align is Baseline for every row. When content is null, the ChildContent
    /// attribute is skipped and the row renders with no children.
    /// </summary>
    private static void RenderRow(RenderTreeBuilder builder, int sequence, RenderFragment? content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        if (content is not null)
            builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Every column gets Md 3, so a filled row of four columns adds up to 12; Sm 6 is added only
    /// when withSm is true. The region lets the content passed in start its own sequence numbers at
    /// 0.
    /// </summary>
    private static void RenderCol(RenderTreeBuilder builder, int sequence, bool withSm, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxCol>(0);
        builder.AddComponentParameter(1, "Md", (StringNumber)3);
        if (withSm)
            builder.AddComponentParameter(2, "Sm", (StringNumber)6);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Puts the text in an MxSubheader whose justify-content is flex-end, which pushes the label
    /// toward the control that follows it. withSm is passed straight on to RenderCol.
    /// </summary>
    private static void RenderLabel(RenderTreeBuilder builder, int sequence, string text, bool withSm = true)
    {
        RenderCol(builder, sequence, withSm, col =>
        {
            col.OpenComponent<MxSubheader>(0);
            col.AddComponentParameter(1, "Style", "justify-content: flex-end;");
            col.AddAttribute(2, "ChildContent", (RenderFragment)(sub => sub.AddContent(0, text)));
            col.CloseComponent();
        });
    }

    /// <summary>
    /// Shared builder for every ComBoboxType dropdown. Items are shown through itemText but bound
    /// by Id via ItemValue, so Model receives the Id. getValue is called while rendering, so the
    /// select shows whatever Model holds at that render. setValue is wrapped in an EventCallback on
    /// this page, so a choice re-renders it, and valueExpression names the bound property.
    /// </summary>
    private void RenderSelect(RenderTreeBuilder builder, int sequence, IList<ComBoboxType> items, string label,
        Func<ComBoboxType, string> itemText, Func<int?> getValue, Action<int?> setValue,
        Expression<Func<int?>> valueExpression, bool withSm = true)
    {
        RenderCol(builder, sequence, withSm, col =>
        {
            col.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
            col.AddComponentParameter(1, "Items", items);
            col.AddComponentParameter(2, "Label", label);
            col.AddComponentParameter(3, "ItemText", itemText);
            col.AddComponentParameter(4, "Outlined", true);
            col.AddComponentParameter(5, "Style", FieldStyle);
            col.AddComponentParameter(6, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
            col.AddComponentParameter(7, "Value", getValue());
            col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            col.AddComponentParameter(9, "ValueExpression", valueExpression);
            col.CloseComponent();
        });
    }

    /// <summary>
    /// Places an MxCheckbox&lt;bool&gt; inside an MxSubheader with visible overflow and always uses
    /// the Sm size. Binding works as in RenderSelect: getValue is read at render time, and changes
    /// go through setValue on an EventCallback tied to this page.
    /// </summary>
    private void RenderCheckbox(RenderTreeBuilder builder, int sequence, Func<bool> getValue, Action<bool> setValue,
        Expression<Func<bool>> valueExpression)
    {
        RenderCol(builder, sequence, true, col =>
        {
            col.OpenComponent<MxSubheader>(0);
            col.AddComponentParameter(1, "Style", "overflow:visible");
            col.AddAttribute(2, "ChildContent", (RenderFragment)(sub =>
            {
                sub.OpenComponent<MxCheckbox<bool>>(0);
                sub.AddComponentParameter(1, "Value", getValue());
                sub.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
                sub.AddComponentParameter(3, "ValueExpression", valueExpression);
                sub.CloseComponent();
            }));
            col.CloseComponent();
        });
    }

    /// <summary>
    /// All of the setup runs synchronously before the await on the base method, so Model, the
    /// channel lists, the rules and ThresholdVoxList are in place before control reaches that
    /// await.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // If the table entry is not an RA88_Settings, the default Model created at the field is
        // kept.
        if (CpsHelper.Spec.RA88Cps.RA88_Table["RA88_SettingsData"] is RA88_Settings _model) Model = _model;

        //开机信道
        PowerOnChannelList.Clear();
        // Thirty entries with Id i, shown as T("Channel") followed by i + 1. For example, Id 4 is
        // shown with 5.
        for (var i = 0; i < 30; i++)
            PowerOnChannelList.Add(new ComBoboxType { Name = $"{T("Channel")}{i + 1}", Id = i });

        NoAAChannelList.Clear();
        // Eleven entries with Ids 0 to 10, shown as NOAA1 to NOAA11.
        for (var i = 0; i < 11; i++)
            NoAAChannelList.Add(new ComBoboxType { Name = $"NOAA{i + 1}", Id = i });

        // Each rule returns true or a message. A null value fails the first rule, and because
        // comparisons with null are false it also fails the other two. A value of 0 fails only the
        // second rule, and 11 fails only the third.
        CallToneIndexRules = new List<Func<int?, StringBoolean>?>
        {
            value => value is not null ? true : T("Required"),
            value => value >= 1 ? true : T("InputIsMoreThan") + "0",
            value => value <= 10 ? true : T("InputIsLessThan") + "11"
        };

        ChannelIndexRules = new List<Func<int?, StringBoolean>?>
        {
            value => value is not null ? true : T("Required"),
            value => value >= 1 ? true : T("InputIsMoreThan") + "0",
            value => value <= 30 ? true : T("InputIsLessThan") + "31"
        };

        WxChannelRules = new List<Func<int?, StringBoolean>?>
        {
            value => value is not null ? true : T("Required"),
            value => value >= 1 ? true : T("InputIsMoreThan") + "0",
            value => value <= 11 ? true : T("InputIsLessThan") + "12"
        };

        Threshold_VoxRules = new List<Func<int?, StringBoolean>?>
        {
            value => value is not null ? true : T("Required"),
            value => value >= 0 ? true : T("InputIsMoreThan") + "-1",
            value => value <= 8 ? true : T("InputIsLessThan") + "9"
        };

        // Ids 0 to 5. The list is built here rather than at the field so that T can run on the off
        // entry's name.
        ThresholdVoxList = new List<ComBoboxType>
        {
            new() { Name = T("ValueType_OFF"), Id = 0 },
            new() { Name = "1", Id = 1 },
            new() { Name = "2", Id = 2 },
            new() { Name = "3", Id = 3 },
            new() { Name = "4", Id = 4 },
            new() { Name = "5", Id = 5 }
        };

        await base.OnInitializedAsync();
    }
}
