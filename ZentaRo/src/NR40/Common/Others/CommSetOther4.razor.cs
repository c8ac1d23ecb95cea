/*
 * Renders a settings card whose switch and drop-downs edit two models, NR40_CommSetOther and
 * NR40_SetRadio. OnInitializedAsync takes both models from NR40Cps.NR40_Table when the table holds
 * matching entries. BuildRenderTree then lays out two rows through the AddRow, AddCol, Caption and
 * AddSelect helpers. Each control writes its new value straight back into the model property it
 * displays.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using BlazorComponent;
using Mxl.Web.Components;
using Mxl.Web.Global;

using CpsHelper.Spec;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.NR40.Common.Others;

[Route("/NR40/CommSetOther4")]
public class CommSetOther4 : ProComponentBase
{
    [Inject]
    private Services.UtilService UtilSer{ get; set; }

    [Inject]
    private Services.AvaloniaFileService FileService { get; set; }

    [Inject]
    private Masa.Blazor.IPopupService PopupService { get; set; }

    [Inject]
    private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }

    [Inject]
    private NavigationManager NavMan { get; set; }

    [Inject]
    private ZentaRo.Services.ISessionStorageService SessionStorageSer { get; set; }

    [Inject]
    private ZentaRo.Services.ILocalStorageService LocalStorageSer { get; set; }

    /// <summary>
    /// These default instances are what the page edits when OnInitializedAsync finds no matching
    /// table entry.
    /// </summary>
    public NR40_CommSetOther Model = new NR40_CommSetOther();
    public NR40_SetRadio SetRadioModel = new NR40_SetRadio();

    /// <summary>
    /// In every option list, Id is the value stored in the model, and Name is a key passed through
    /// T for display.
    /// </summary>
    List<ComBoboxType> IsOpenList = new()
    {
        new ComBoboxType(){ Name="关闭",Id = 0},
        new ComBoboxType(){ Name="开启",Id = 1},
    };

    List<ComBoboxType> SMSTipsList = new List<ComBoboxType>()
    {
        new ComBoboxType(){Name="无",Id=0},
        new ComBoboxType(){Name="响铃",Id=1},
    };

    /// <summary>
    /// This list has four options with Ids 0 to 3.
    /// </summary>
    List<ComBoboxType> CallRromptList = new List<ComBoboxType>()
    {
        new ComBoboxType(){Name="关闭",Id=0 },
        new ComBoboxType(){Name="数字",Id=1 },
        new ComBoboxType(){Name="模拟",Id=2 },
        new ComBoboxType(){Name="数字和模拟",Id=3 },
    };

    protected override Task OnInitializedAsync()
    {
        // The table is indexed by type name. If the entry is null or of another type, the pattern
        // match fails and the default model is kept.
        if (NR40Cps.NR40_Table[nameof(NR40_CommSetOther)] is NR40_CommSetOther model)
        {
            Model = model;
        }
        if (NR40Cps.NR40_Table[nameof(NR40_SetRadio)] is NR40_SetRadio setRadio) SetRadioModel = setRadio;

        return base.OnInitializedAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        // Each RenderFragment gets its own builder, so sequence numbers inside it start again at
        // 0.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardActions>(0);
            card.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, T("提示音"))));
            card.CloseComponent();

            card.OpenComponent<MxCardText>(2);
            card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
            {
                AddRow(text, 0, row =>
                {
                    // The Md widths in this row add up to 12 (2+1+3+2+4), and the second row also
                    // adds up to 12 (2+4+2+4). This keeps each row on a single 12-unit grid line
                    // at medium size.
                    AddCol(row, 0, 2, Caption("按键音"));
                    AddCol(row, 1, 1, col =>
                    {
                        col.OpenComponent<MxSwitch<bool>>(0);
                        col.AddAttribute(1, "Color", "blue darken-4");
                        col.AddAttribute(2, "BackgroundColor", "#E5E6EB");
                        // Value, ValueChanged and ValueExpression together form the Blazor two-way
                        // binding pattern. The expression tells the component which model property
                        // is bound.
                        col.AddAttribute(3, "Value", SetRadioModel.KeyPressTone);
                        col.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => SetRadioModel.KeyPressTone = value));
                        col.AddAttribute(5, "ValueExpression", (Expression<Func<bool>>)(() => SetRadioModel.KeyPressTone));
                        col.CloseComponent();
                    });
                    // Passing null content leaves an empty column that serves only as horizontal
                    // spacing.
                    AddCol(row, 2, 3, null);
                    AddCol(row, 3, 2, Caption("短信提示"));
                    AddCol(row, 4, 4, col => AddSelect(col, 0, SMSTipsList, Model.SMSTips,
                        value => Model.SMSTips = value, () => Model.SMSTips));
                });

                AddRow(text, 1, row =>
                {
                    AddCol(row, 0, 2, Caption("呼叫提示"));
                    AddCol(row, 1, 4, col => AddSelect(col, 0, SMSTipsList, SetRadioModel.CallPrompt,
                        value => SetRadioModel.CallPrompt = value, () => SetRadioModel.CallPrompt));
                    AddCol(row, 2, 2, Caption("通话提示音"));
                    AddCol(row, 3, 4, col => AddSelect(col, 0, CallRromptList, Model.CallRromptTone,
                        value => Model.CallRromptTone = value, () => Model.CallRromptTone));
                });
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Opening a region gives the caller's sequence number its own scope. The fixed numbers 0 to 2
    /// inside therefore never clash with the caller's numbering.
    /// </summary>
    private static void AddRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxRow>(0);
        // Align is cast to StringEnum because that is the attribute type the row component takes.
        builder.AddAttribute(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Sm is fixed at 12, so on small screens every column takes the full width and the controls
    /// stack vertically.
    /// </summary>
    private static void AddCol(RenderTreeBuilder builder, int sequence, int md, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxCol>(0);
        builder.AddAttribute(1, "Md", (StringNumber)md);
        builder.AddAttribute(2, "Sm", (StringNumber)12);
        // When content is null, no ChildContent attribute is added and the column renders empty.
        if (content != null)
        {
            builder.AddAttribute(3, "ChildContent", content);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Caption returns a deferred fragment, so T(key) is looked up each time the fragment renders,
    /// not when Caption is called.
    /// </summary>
    private RenderFragment Caption(string key) => builder =>
    {
        builder.OpenComponent<MxSubheader>(0);
        // The caption is right-aligned and kept on one line so it sits next to its control.
        builder.AddAttribute(1, "Style", "justify-content: flex-end;white-space:nowrap");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, T(key))));
        builder.CloseComponent();
    };

    /// <summary>
    /// The selected value is an int? that matches an item's Id. setValue is wrapped in an
    /// EventCallback on this component, so a change triggers a re-render.
    /// </summary>
    private void AddSelect(RenderTreeBuilder builder, int sequence, IList<ComBoboxType> items, int? value,
        Action<int?> setValue, Expression<Func<int?>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
        builder.AddAttribute(1, "Items", items);
        builder.AddAttribute(2, "Outlined", true);
        builder.AddAttribute(3, "Style", "max-width:300px;min-width:150px;");
        builder.AddAttribute(4, "Label", "");
        // ItemText translates each option name at display time, while ItemValue hands the raw Id
        // to the bound value.
        builder.AddAttribute(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
        builder.AddAttribute(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
        builder.AddAttribute(7, "Value", value);
        builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
        builder.AddAttribute(9, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
