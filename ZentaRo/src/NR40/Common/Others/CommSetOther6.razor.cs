/*
 * A page at /NR40/CommSetOther6 lets the user edit two nullable integer settings of an
 * NR40_SetRadio model through two dropdowns. On initialisation it replaces the default model with
 * the entry held in NR40Cps.NR40_Table when that entry has the right type. The render tree is
 * built by hand: one card holds a title and two rows produced by BuildSelectRow. Each row wires
 * Value, ValueChanged and ValueExpression to one model property, which forms a two-way binding.
 */
using System.Linq.Expressions;
using Masa.Blazor;
using Mxl.Web.Services;
using Mxl.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Global;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using BlazorComponent;
using CpsHelper.Spec;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;

namespace ZentaRo.Pages.NR40.Common.Others;

[Route("/NR40/CommSetOther6")]
public class CommSetOther6 : ProComponentBase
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

    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; }

    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; }

    /// <summary>
    /// The model starts as a fresh instance, so rendering still has a model when the table entry
    /// fails the type test.
    /// </summary>
    public NR40_SetRadio Model = new();
    protected override Task OnInitializedAsync()
    {
        // A null entry, or one of another type, fails this pattern, and the default model is kept.
        if (NR40Cps.NR40_Table["NR40_SetRadio"] is NR40_SetRadio temp)
        {
            Model = temp;
        }
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Id is the value written to Model.EliminationMode, and Name is passed through T for display.
    /// </summary>
    private List<ComBoboxType> EliminationModeList { get; set; } = new()
    {
        new() { Name = "关闭", Id = 0 },
        new() { Name = "120°", Id = 1 },
        new() { Name = "180°", Id = 2 },
        new() { Name = "240°", Id = 3 },
    };

    private List<ComBoboxType> NoSignalingList { get; set; } = new()
    {
        new() { Name = "关闭", Id = 0 },
        new() { Name = "55.2Hz", Id = 1 },
        new() { Name = "259.2Hz", Id = 2 },
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardActions>(2);
            card.AddAttribute(3, "ChildContent", (RenderFragment)(actions => actions.AddContent(4, T("尾音消除"))));
            card.CloseComponent();

            card.OpenComponent<MxCardText>(5);
            card.AddAttribute(6, "ChildContent", (RenderFragment)(text =>
            {
                // Both BuildSelectRow calls reuse sequence numbers 0 to 30. Wrapping each call in
                // its own region keeps those numbers from clashing when the two rows are diffed.
                text.OpenRegion(7);
                // The last argument widens the trailing spacer column so that the row fills the
                // 12-column grid at Md: 2 + 3 + 4 + 3 = 12.
                BuildSelectRow(text, "CTCSS 尾音消除模式", EliminationModeList, Model.EliminationMode,
                    value => Model.EliminationMode = value, () => Model.EliminationMode, 3);
                text.CloseRegion();

                text.OpenRegion(8);
                // The trailing spacer here is 2, so this row spans 2 + 3 + 4 + 2 = 11 columns at
                // Md.
                BuildSelectRow(text, "无信令尾音消除", NoSignalingList, Model.NoSignaling,
                    value => Model.NoSignaling = value, () => Model.NoSignaling, 2);
                text.CloseRegion();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds one row with four columns: an empty spacer, a right-aligned translated label, the
    /// select bound to the given value, and a trailing spacer of width trailingMd. On small
    /// screens, Sm 12 gives every column the full width.
    /// </summary>
    private void BuildSelectRow(RenderTreeBuilder builder, string label, IList<ComBoboxType> items, int? value,
        Action<int?> setValue, Expression<Func<int?>> valueExpression, int trailingMd)
    {
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
        {
            // This column has no content and only indents the label at Md widths.
            row.OpenComponent<MxCol>(3);
            row.AddComponentParameter(4, "Md", (StringNumber)2);
            row.AddComponentParameter(5, "Sm", (StringNumber)12);
            row.CloseComponent();

            row.OpenComponent<MxCol>(6);
            row.AddComponentParameter(7, "Md", (StringNumber)3);
            row.AddComponentParameter(8, "Sm", (StringNumber)12);
            row.AddAttribute(9, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(10);
                col.AddComponentParameter(11, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddAttribute(12, "ChildContent", (RenderFragment)(header => header.AddContent(13, T(label))));
                col.CloseComponent();
            }));
            row.CloseComponent();

            row.OpenComponent<MxCol>(14);
            row.AddComponentParameter(15, "Md", (StringNumber)4);
            row.AddComponentParameter(16, "Sm", (StringNumber)12);
            row.AddAttribute(17, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(18);
                col.AddComponentParameter(19, "Items", items);
                col.AddComponentParameter(20, "Outlined", true);
                col.AddComponentParameter(21, "Style", "max-width:300px;min-width:150px;");
                // The label is left empty so that the subheader beside the select is the only
                // caption.
                col.AddComponentParameter(22, "Label", "");
                col.AddComponentParameter(23, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                col.AddComponentParameter(24, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                col.AddComponentParameter(25, "Value", value);
                // setValue is the caller's lambda that writes the chosen Id back into the model,
                // with this component as the callback's receiver.
                col.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                // The expression names the bound property, as Blazor input components expect
                // alongside Value and ValueChanged.
                col.AddComponentParameter(27, "ValueExpression", valueExpression);
                col.CloseComponent();
            }));
            row.CloseComponent();

            row.OpenComponent<MxCol>(28);
            row.AddComponentParameter(29, "Md", (StringNumber)trailingMd);
            row.AddComponentParameter(30, "Sm", (StringNumber)12);
            row.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
