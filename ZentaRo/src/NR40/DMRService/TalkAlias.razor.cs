/*
 * Builds, without Razor markup, a settings card for the talk alias fields of an NR40_DMRSetting:
 * one switch and two drop-down lists, each in a labelled row. BuildRenderTree lays out the card
 * and calls RenderRow once per setting. RenderRow wraps a control fragment from
 * RenderTalkAliasSwitch or RenderSelect. Every control reads its value from Model when rendered
 * and writes the user's choice straight back into Model through its ValueChanged callback.
 */
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.NR40.DMRService;

[Route("/NR40/TalkAlias")]
public class TalkAlias : ProComponentBase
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

    /// <inheritdoc/>
    protected override Task OnInitializedAsync()
    {
        // When the loaded table holds an NR40_DMRSetting under this key, the page edits that object
        // directly, so changes land in the current radio settings with no save step. Otherwise the
        // empty default Model stays in place and edits never reach the table.
        if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_DMRSetting"] is NR40_DMRSetting _dmrCalls)
        {
            Model = _dmrCalls;
        }
        return base.OnInitializedAsync();
    }

    public NR40_DMRSetting Model = new NR40_DMRSetting();


    /// <summary>
    /// The option lists hold the integer Id that is stored in Model, and the Name is passed through
    /// T when shown. For example, picking the second RxAliasList entry stores 1 in Model.RxAlias.
    /// </summary>
    List<ComBoboxType> IsOpenList = new()
    {
        new() { Name = "关闭", Id = 0 },
        new() { Name = "开启", Id = 1 },
    };

    List<ComBoboxType> RxAliasList = new()
    {
        new() { Name = "关闭", Id = 0 },
        new() { Name = "联系人优先", Id = 1 },
        new() { Name = "对讲别名优先", Id = 2 },
    };

    List<ComBoboxType> AliasFomatList = new()
    {
           new() { Name = "IOS8", Id = 0 },
        new() { Name = "IOS7", Id = 1 },
        new() { Name = "Unicode", Id = 2 },
    };

    /// <inheritdoc/>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are literals so that each source position keeps the same number on
        // every render, which the renderer's diff depends on.
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardActions>(3);
            card.AddAttribute(4, "ChildContent", (RenderFragment)(actions => actions.AddContent(5, T("14300"))));
            card.CloseComponent();

            card.OpenComponent<MxCardText>(6);
            card.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
            {
                // RenderRow reuses sequence numbers 0 to 14 on every call. Each region gives one
                // call its own numbering scope, so the three sibling rows do not collide when the
                // tree is diffed.
                text.OpenRegion(8);
                RenderRow(text, "14301", RenderTalkAliasSwitch);
                text.CloseRegion();

                text.OpenRegion(9);
                // The getter lambda becomes an Expression<Func<int?>>. RenderSelect uses it both
                // to read the current value and as the ValueExpression.
                RenderRow(text, "RXAliasShowType", col => RenderSelect(col, RxAliasList,
                    () => Model.RxAlias, value => Model.RxAlias = value));
                text.CloseRegion();

                text.OpenRegion(10);
                RenderRow(text, "TxAliasShowType", col => RenderSelect(col, AliasFomatList,
                    () => Model.AliasFomat, value => Model.AliasFomat = value));
                text.CloseRegion();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out a label column two units wide and a control column. With Sm 12, both columns take
    /// the full width on small screens and stack.
    /// </summary>
    private void RenderRow(RenderTreeBuilder builder, string labelKey, RenderFragment control)
    {
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.End);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
        {
            row.OpenComponent<MxCol>(3);
            row.AddComponentParameter(4, "Md", (StringNumber)2);
            row.AddComponentParameter(5, "Sm", (StringNumber)12);
            row.AddAttribute(6, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(7);
                col.AddComponentParameter(8, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddAttribute(9, "ChildContent", (RenderFragment)(sub => sub.AddContent(10, T(labelKey))));
                col.CloseComponent();
            }));
            row.CloseComponent();

            row.OpenComponent<MxCol>(11);
            // Delegate equality compares target and method, so the method group passed for the
            // switch row matches and gets width 1. The select lambdas are different methods and
            // get width 4.
            row.AddComponentParameter(12, "Md", (StringNumber)(control == RenderTalkAliasSwitch ? 1 : 4));
            row.AddComponentParameter(13, "Sm", (StringNumber)12);
            row.AddAttribute(14, "ChildContent", control);
            row.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderTalkAliasSwitch(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxSwitch<bool>>(0);
        builder.AddComponentParameter(1, "Color", "blue darken-4");
        builder.AddComponentParameter(2, "Value", Model.TalkAlias);
        // The callback is created with this as receiver, so a toggle updates Model.TalkAlias and
        // then re-renders this component.
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Model.TalkAlias = value));
        builder.AddComponentParameter(4, "ValueExpression", (Expression<Func<bool>>)(() => Model.TalkAlias));
        builder.CloseComponent();
    }

    private void RenderSelect(RenderTreeBuilder builder, IList<ComBoboxType> items,
        Expression<Func<int?>> valueExpression, Action<int?> setValue)
    {
        builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
        builder.AddComponentParameter(1, "Items", items);
        builder.AddComponentParameter(2, "Outlined", true);
        builder.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
        builder.AddComponentParameter(4, "Label", "");
        builder.AddComponentParameter(5, "ItemText", (Func<ComBoboxType, string>)(r => T(r.Name)));
        builder.AddComponentParameter(6, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
        // The expression is compiled and invoked on every render to read the current value. A
        // change made to Model elsewhere therefore shows up on the next render.
        builder.AddComponentParameter(7, "Value", valueExpression.Compile()());
        // The setter runs when the user picks an item, with that item's Id as chosen by the
        // ItemValue function above.
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
        builder.AddComponentParameter(9, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }
}
