/*
 * Renders a settings card for the H1_SetRadio model with a header and four labeled rows: two
 * selects, one autocomplete and one switch. Each control is bound two-way to a Model property.
 * BuildRenderTree builds each row through SettingRow, which lays out four columns via AddColumn.
 * The caption comes from SubheaderLabel and the control from ChoiceField or SwitchField. Each
 * control gets Value, ValueChanged and ValueExpression, so user changes are written straight into
 * Model. OnInitializedAsync swaps Model for the shared entry, which happens before the first
 * render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System.Linq.Expressions;
using AlignTypes = BlazorComponent.AlignTypes;
using StringNumber = BlazorComponent.StringNumber;

namespace ZentaRo.Pages.H1.Common.Others;
[Route("/H1/CommSetOther2")]
public class CommSetOther2 : ProComponentBase
{
    [Inject]
    private UtilService UtilSer { get; set; }
    [Inject]
    private AvaloniaFileService FileService { get; set; }
    [Inject]
    private IPopupService PopupService { get; set; }
    [Inject]
    private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject]
    private NavigationManager NavMan { get; set; }
    [Inject] private ISessionStorageService SessionStorageSer { get; set; }
    [Inject] private ILocalStorageService LocalStorageSer { get; set; }
    /// <summary>
    /// Starts as an empty model so the bindings have a target even when OnInitializedAsync finds no
    /// stored entry.
    /// </summary>
    public H1_SetRadio Model = new H1_SetRadio();

    /// <summary>
    /// In each option list, Id is the value stored in the model and Name is the text shown, after
    /// passing through T.
    /// </summary>
    private List<ComBoboxType> IsOpenList = new List<ComBoboxType> { new ComBoboxType() { Name="关闭", Id=0 }, new ComBoboxType() { Name="开启", Id=1 } };
    /// <summary>
    /// This one list feeds both the channel A and channel B display-mode selects.
    /// </summary>
    private List<ComBoboxType> DisplayModeList = new List<ComBoboxType> { new ComBoboxType() { Name="ChannelNumber", Id=0 }, new ComBoboxType() { Name="Fre", Id=1 }, new ComBoboxType() { Name="Alias", Id=2 }, new ComBoboxType() { Name="FreqAlias", Id=3 } };
    private List<ComBoboxType> StorageList = new List<ComBoboxType> { new ComBoboxType() { Name="存储" , Id=0}, new ComBoboxType() { Name="全频", Id=1 } };
    private List<ComBoboxType> AreaList = new List<ComBoboxType> { new ComBoboxType() { Name="区域1", Id=0 }, new ComBoboxType() { Name="区域2", Id=1 } };    
    private List<ComBoboxType> MainChannelList = new List<ComBoboxType> { new ComBoboxType() { Name="Band A", Id=0 }, new ComBoboxType() { Name="Band B", Id=1 } };

    /// <summary>
    /// Sequence numbers are fixed per call site, so the renderer's diff matches the same frames
    /// across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardActions>(2);
            card.AddAttribute(3, "ChildContent", (RenderFragment)(actions => actions.AddContent(4, T("对讲机模式"))));
            card.CloseComponent();
            card.OpenComponent<MxCardText>(5);
            card.AddAttribute(6, "ChildContent", (RenderFragment)(text =>
            {
                // On md screens each row's widths sum to 12. Here that is 2 spacer + 3 label + 4
                // control + 3 trailing; the switch row uses 2 + 3 + 1 + 6.
                text.AddContent(7, SettingRow("信道A显示模式", 4, 3,
                    ChoiceField<MxSelect<ComBoboxType, int?, int?>>(DisplayModeList, Model.DisplayAMode, v => Model.DisplayAMode = v, () => Model.DisplayAMode)));
                text.AddContent(8, SettingRow("信道B显示模式", 4, 3,
                    ChoiceField<MxSelect<ComBoboxType, int?, int?>>(DisplayModeList, Model.DisplayBMode, v => Model.DisplayBMode = v, () => Model.DisplayBMode)));
                text.AddContent(9, SettingRow("主信道选择", 4, 3,
                    ChoiceField<MxAutocomplete<ComBoboxType, int?, int?>>(MainChannelList, Model.MainChannel, v => Model.MainChannel = v, () => Model.MainChannel)));
                text.AddContent(10, SettingRow("副信道模式", 1, 6,
                    SwitchField(Model.SubChannel, v => Model.SubChannel = v, () => Model.SubChannel)));
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each row wraps a fixed 2-wide spacer, a 3-wide label, the control and a trailing spacer in
    /// one MxRow.
    /// </summary>
    private RenderFragment SettingRow(string label, int controlWidth, int trailingWidth, RenderFragment control) => row =>
    {
        row.OpenComponent<MxRow>(0);
        // Baseline alignment lines up the label text with the text inside the control.
        row.AddComponentParameter(1, "Align", (BlazorComponent.StringEnum<AlignTypes>)AlignTypes.Baseline);
        row.AddAttribute(2, "ChildContent", (RenderFragment)(cols =>
        {
            AddColumn(cols, 3, 2, null);
            AddColumn(cols, 4, 3, SubheaderLabel(label));
            AddColumn(cols, 5, controlWidth, control);
            AddColumn(cols, 6, trailingWidth, null);
        }));
        row.CloseComponent();
    };

    /// <summary>
    /// OpenRegion gives each column its own sequence scope, so the inner numbers 0–3 don't collide
    /// across the four calls on one builder.
    /// </summary>
    private static void AddColumn(RenderTreeBuilder builder, int sequence, int md, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxCol>(0);
        builder.AddComponentParameter(1, "Md", (StringNumber)md);
        // Sm 12 makes each column full width on small screens, which stacks the label above the
        // control.
        builder.AddComponentParameter(2, "Sm", (StringNumber)12);
        // A null fragment leaves the column as an empty spacer.
        if (content != null)
        {
            builder.AddAttribute(3, "ChildContent", content);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private RenderFragment SubheaderLabel(string text) => b =>
    {
        b.OpenComponent<MxSubheader>(0);
        b.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
        b.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(3, T(text))));
        b.CloseComponent();
    };

    /// <summary>
    /// TField must accept these parameter names, as both MxSelect and MxAutocomplete are used here.
    /// The value is captured when the fragment is built, and BuildRenderTree rebuilds it on each
    /// render, so it reflects the current Model.
    /// </summary>
    private RenderFragment ChoiceField<TField>(IList<ComBoboxType> items, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression) where TField : IComponent => b =>
    {
        b.OpenComponent<TField>(0);
        b.AddComponentParameter(1, "Items", items);
        b.AddComponentParameter(2, "Outlined", true);
        b.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
        b.AddComponentParameter(4, "Label", "");
        b.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
        b.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
        b.AddComponentParameter(7, "Value", value);
        // Creating the callback with this as receiver re-renders the component after the setter
        // runs.
        b.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create(this, setValue));
        // ValueExpression identifies the bound property, as Blazor's @bind would supply it.
        b.AddComponentParameter(9, "ValueExpression", valueExpression);
        b.CloseComponent();
    };

    /// <summary>
    /// Same binding pattern as ChoiceField, but for a bool.
    /// </summary>
    private RenderFragment SwitchField(bool value, Action<bool> setValue, Expression<Func<bool>> valueExpression) => b =>
    {
        b.OpenComponent<MxSwitch<bool>>(0);
        b.AddComponentParameter(1, "Color", "blue darken-4");
        b.AddComponentParameter(2, "TrackColor", "#E5E6EB");
        b.AddComponentParameter(3, "Value", value);
        b.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create(this, setValue));
        b.AddComponentParameter(5, "ValueExpression", valueExpression);
        b.CloseComponent();
    };

    protected override Task OnInitializedAsync()
    {
        // Takes the shared H1_SetRadio entry by reference, so edits on this page change the
        // loaded configuration itself; a missing table, missing key or entry of another type
        // leaves the default empty model.
        var data = CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_SetRadio") ? CpsHelper.Spec.H1Cps.H1_Table["H1_SetRadio"] as H1_SetRadio : null;
        // The as-cast yields null for a wrong type, so this single check covers all three fallback
        // cases.
        if (data != null)
        {
            Model = data;
        }
        return base.OnInitializedAsync();
    }

}
