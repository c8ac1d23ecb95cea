/*
 * A Blazor page at /H1/Paramater that builds its form in C# through BuildRenderTree rather than
 * Razor markup. OnInitializedAsync fills three option lists before the first render, and the
 * autocomplete fields read them while rendering. Each input binds two ways to one field of the
 * shared Model through a Value, ValueChanged and ValueExpression triple. Small static and instance
 * helpers wrap Masa-style row, column, card, field and button components, and nest through
 * RenderFragment lambdas. All visible text comes from T(key) lookups.
 */
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.AnalogServices.FiveTone;

/// <summary>
/// The class is routable through this attribute alone. Its UI lives in the Layout region below.
/// </summary>
[Route("/H1/Paramater")]
public class Paramater : ProComponentBase
{
    /// <summary>
    /// Every input reads from and writes to this object. It is created inline, so it is never null
    /// on the first render.
    /// </summary>
    public H1_FiveSystemPara Model = new();
    /// <summary>
    /// Each of these holds one entry with Id 1. IdAutocomplete shows Id as the text and returns Id
    /// as the value, so Name and Value are not used for them.
    /// </summary>
    private List<CTCSS_DCSComBoboxType> KeyIds = new();
    private List<CTCSS_DCSComBoboxType> LooseKeyIds = new();
    /// <summary>
    /// These entries set no Id, so Id keeps its default. DecodTypeField picks them by Value
    /// instead.
    /// </summary>
    private List<CTCSS_DCSComBoboxType> DecodTypes = new();

    /// <summary>
    /// This runs once per component instance, so the Add calls do not pile up duplicates on
    /// re-render.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        KeyIds.Add(new CTCSS_DCSComBoboxType()
            { Name = $"1", Value = "1", Id = 1 });
        LooseKeyIds.Add(new CTCSS_DCSComBoboxType()
            { Name = $"1", Value = "1", Id = 1 });
        
        // Name is never displayed. DecodTypeField shows T(Value) and stores Value itself, so
        // Model.DecodType ends up holding one of these key strings.
        DecodTypes.Add(new CTCSS_DCSComBoboxType()
        {
            Name = $"解码 1", Value = "13205"
        });
        DecodTypes.Add(new CTCSS_DCSComBoboxType()
        {
            Name = $"解码 2", Value = "13206"
        });
        DecodTypes.Add(new CTCSS_DCSComBoboxType()
        {
            Name = $"解码 3", Value = "13207"
        });
        DecodTypes.Add(new CTCSS_DCSComBoboxType()
        {
            Name = $"解码 4", Value = "13208"
        });
            return base.OnInitializedAsync();
    }

    /// <summary>
    /// OnClose, OnPrint, OnHelp, OnUp and OnDown share this shape. Any exception is logged at info
    /// level and swallowed, so it does not reach the EventCallback that Button wires up.
    /// </summary>
    private async Task OnClose()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
        }
    }

    private async Task OnPrint()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
        }
    }

    private async Task OnHelp()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
        }
    }

    /// <summary>
    /// This is wired to the upper button in the right-hand column.
    /// </summary>
    private async Task OnUp()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
        }
    }

    /// <summary>
    /// This is wired to the lower button in the right-hand column.
    /// </summary>
    private async Task OnDown()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
        }
    }

    #region Layout

    /// <summary>
    /// Helpers reuse the same fixed sequence numbers for sibling calls, so Blazor's diff pairs
    /// those siblings in order. Keep the shape of the tree the same between renders, for example by
    /// not making a Row conditional, so the frames keep lining up.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardActions>(2);
            card.AddAttribute(3, "ChildContent", (RenderFragment)(actions =>
            {
                actions.AddContent(4, T("13200"));
                actions.AddContent(5, " 1 ");
            }));
            card.CloseComponent();
            card.OpenComponent<MxCardText>(6);
            // Main splits into a left column with md 10 and a right column with md 2, which fill
            // the 12-column grid. With sm 12 each, the two columns stack on small screens.
            card.AddAttribute(7, "ChildContent", (RenderFragment)(text => Row(text, main =>
            {
                Col(main, 10, 12, left =>
                {
                    Row(left, row =>
                    {
                        // Label and field use widths of 5 and 7, which sum to a full 12-column
                        // row.
                        LabelCol(row, T("13201"));
                        Col(row, 7, 12, field => Subheader(field, "overflow:visible", ParameterField));
                    });

                    // A null title makes InnerCard skip its MxCardActions header.
                    Row(left, row => Col(row, 12, 12, col => InnerCard(col, null, inner =>
                    {
                        Row(inner, keyRow =>
                        {
                            LabelCol(keyRow, T("13202"));
                            // The current value is read now, while the setter and expression
                            // lambdas read Model later, when the user edits.
                            Col(keyRow, 7, 12, field => IdAutocomplete(field, KeyIds, Model.KeyId,
                                value => Model.KeyId = value, () => Model.KeyId));
                        });
                        Row(inner, looseRow =>
                        {
                            LabelCol(looseRow, T("13203"));
                            Col(looseRow, 7, 12, field => IdAutocomplete(field, LooseKeyIds, Model.LooseKeyId,
                                value => Model.LooseKeyId = value, () => Model.LooseKeyId));
                        });
                    })));

                    // The same key serves as both the card header and the row label.
                    Row(left, row => Col(row, 12, 12, col => InnerCard(col, "13204", inner =>
                        Row(inner, decodRow =>
                        {
                            LabelCol(decodRow, T("13204"));
                            Col(decodRow, 7, 12, DecodTypeField);
                        }))));

                    Row(left, row => Col(row, 12, 12, col => InnerCard(col, "13209", inner =>
                    {
                        Row(inner, headerRow =>
                        {
                            for (var i = 1; i <= 8; i++)
                            {
                                // The value is copied into a per-iteration local because the
                                // lambda runs later, during the child's render. A for loop shares
                                // one i across iterations, so capturing i would make all eight
                                // headers read "9".
                                var number = i.ToString();
                                Col(headerRow, 1, 1, header => Subheader(header, null, sub => sub.AddContent(0, number)));
                            }
                        });
                        Row(inner, checkRow =>
                        {
                            for (var i = 1; i <= 8; i++)
                            {
                                // Positions 4 and 7 get the checkbox inside an overflow:visible
                                // subheader. The other six place it directly in the column.
                                if (i == 4 || i == 7)
                                    Col(checkRow, 1, 1, check => Subheader(check, "overflow:visible", GroupCallCheckbox));
                                else
                                    Col(checkRow, 1, 1, GroupCallCheckbox);
                            }
                        });
                    })));
                });

                Col(main, 2, 12, right =>
                {
                    Row(right, row => Col(row, 12, 12, col => Button(col, OnUp, "11239")));
                    Row(right, row => Col(row, 12, 12, col => Button(col, OnDown, "11240")));
                });

                // Buttons are separated by literal spaces. Sequence numbers 10 and 11 stay clear
                // of the 0 that each Button call uses in the same builder.
                Row(main, row => Col(row, 12, 12, col =>
                {
                    Button(col, OnClose, "11223");
                    col.AddMarkupContent(10, " ");
                    Button(col, OnPrint, "11224");
                    col.AddMarkupContent(11, " ");
                    Button(col, OnHelp, "11225");
                }));
            })));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Baseline alignment lines the text of the labels up with the text inside the inputs.
    /// </summary>
    private static void Row(RenderTreeBuilder builder, RenderFragment content)
    {
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// The ints passed by callers become StringNumber values for the md and sm breakpoint widths.
    /// </summary>
    private static void Col(RenderTreeBuilder builder, StringNumber md, StringNumber sm, RenderFragment content)
    {
        builder.OpenComponent<MxCol>(0);
        builder.AddComponentParameter(1, "Md", md);
        builder.AddComponentParameter(2, "Sm", sm);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// A null style leaves the Style parameter unset, so the component keeps its default.
    /// </summary>
    private static void Subheader(RenderTreeBuilder builder, string? style, RenderFragment content)
    {
        builder.OpenComponent<MxSubheader>(0);
        if (style != null)
            builder.AddComponentParameter(1, "Style", style);
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// The label takes 5 of 12 columns and is right-aligned without wrapping, so it sits flush
    /// against its 7-column field.
    /// </summary>
    private static void LabelCol(RenderTreeBuilder builder, string label)
    {
        Col(builder, 5, 12, col => Subheader(col, "justify-content: flex-end;white-space:nowrap",
            sub => sub.AddContent(0, label)));
    }

    /// <summary>
    /// This is an instance method, unlike Row and Col, because it calls T for the optional title.
    /// </summary>
    private void InnerCard(RenderTreeBuilder builder, string? titleKey, RenderFragment content)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
        {
            if (titleKey != null)
            {
                card.OpenComponent<MxCardActions>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(actions => actions.AddContent(4, T(titleKey))));
                card.CloseComponent();
            }
            card.OpenComponent<MxCardText>(5);
            card.AddAttribute(6, "ChildContent", content);
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void ParameterField(RenderTreeBuilder builder)
    {
        // The type argument int makes the field parse its text into an int for Model.Parameter.
        builder.OpenComponent<MxTextField<int>>(0);
        builder.AddComponentParameter(1, "Label", "");
        builder.AddComponentParameter(2, "Type", "number");
        builder.AddComponentParameter(3, "Dense", true);
        builder.AddComponentParameter(4, "SingleLine", true);
        // The spinner is limited to 1 through 16 in steps of 1.
        builder.AddComponentParameter(5, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
        {
            prop.Min = 1;
            prop.Max = 16;
            prop.Step = 1;
        }));
        builder.AddComponentParameter(6, "Outlined", true);
        builder.AddComponentParameter(7, "Style", "max-width:120px;");
        builder.AddComponentParameter(8, "Value", Model.Parameter);
        builder.AddComponentParameter(9, "ValueChanged",
            EventCallback.Factory.Create<int>(this, value => Model.Parameter = value));
        // ValueExpression gives the field its model identity for validation; without it a bound
        // input cannot name its field.
        builder.AddComponentParameter(10, "ValueExpression", (Expression<Func<int>>)(() => Model.Parameter));
        builder.CloseComponent();
    }

    /// <summary>
    /// The value type is int? while the bound type is int, matching ItemValue's int? return.
    /// Passing this as the callback receiver makes the page re-render after each change, so the
    /// fresh Model value is read again.
    /// </summary>
    private void IdAutocomplete(RenderTreeBuilder builder, List<CTCSS_DCSComBoboxType> items, int value,
        Action<int> setValue, Expression<Func<int>> valueExpression)
    {
        builder.OpenComponent<MxAutocomplete<CTCSS_DCSComBoboxType, int?, int>>(0);
        builder.AddComponentParameter(1, "Items", (IList<CTCSS_DCSComBoboxType>)items);
        builder.AddComponentParameter(2, "Outlined", true);
        builder.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
        builder.AddComponentParameter(4, "Label", "");
        builder.AddComponentParameter(5, "ItemText", new Func<CTCSS_DCSComBoboxType, string>(r => r.Id.ToString()));
        builder.AddComponentParameter(6, "ItemValue", new Func<CTCSS_DCSComBoboxType, int?>(r => r.Id));
        builder.AddComponentParameter(7, "Value", value);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
        builder.AddComponentParameter(9, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }

    private void DecodTypeField(RenderTreeBuilder builder)
    {
        // Both the item value and the bound value are strings, so the selection is stored straight
        // into Model.DecodType.
        builder.OpenComponent<MxAutocomplete<CTCSS_DCSComBoboxType, string, string>>(0);
        builder.AddComponentParameter(1, "Items", (IList<CTCSS_DCSComBoboxType>)DecodTypes);
        builder.AddComponentParameter(2, "Outlined", true);
        builder.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
        builder.AddComponentParameter(4, "Label", "");
        builder.AddComponentParameter(5, "ItemText", new Func<CTCSS_DCSComBoboxType, string>(r => T(r.Value)));
        builder.AddComponentParameter(6, "ItemValue", new Func<CTCSS_DCSComBoboxType, string>(r => r.Value));
        builder.AddComponentParameter(7, "Value", Model.DecodType);
        builder.AddComponentParameter(8, "ValueChanged",
            EventCallback.Factory.Create<string>(this, value => Model.DecodType = value));
        builder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => Model.DecodType));
        builder.CloseComponent();
    }

    private void GroupCallCheckbox(RenderTreeBuilder builder)
    {
        // The checkbox binds Model.GroupCallCode two ways, like the other inputs.
        builder.OpenComponent<MxCheckbox<bool>>(0);
        builder.AddComponentParameter(1, "Value", Model.GroupCallCode);
        builder.AddComponentParameter(2, "ValueChanged",
            EventCallback.Factory.Create<bool>(this, value => Model.GroupCallCode = value));
        builder.AddComponentParameter(3, "ValueExpression", (Expression<Func<bool>>)(() => Model.GroupCallCode));
        builder.CloseComponent();
    }

    private void Button(RenderTreeBuilder builder, Func<Task> onClick, string textKey)
    {
        builder.OpenComponent<MxButton>(0);
        builder.AddComponentParameter(1, "Color", "primary");
        // Creating the callback with this as receiver re-renders the page once the Task from
        // onClick finishes.
        builder.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(4, T(textKey))));
        builder.CloseComponent();
    }

    #endregion

    #region Service

    /// <summary>
    /// The DI container sets these properties before OnInitializedAsync runs.
    /// </summary>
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

    #endregion

}
