/*
 * Renders a read-only spec page for the RA89 model: a product image beside a card showing the
 * model name and two frequency ranges. The shown values are plain properties filled once in
 * OnInitializedAsync and read again each time the render tree is built. BuildRenderTree lays out
 * the grid and hands the two columns to RenderImageCard and RenderSpecCard. RenderSpecCard uses
 * RenderLabelColumn for each labelled row, and RenderRange, which calls RenderNumberInput, for the
 * start and end fields of each band. Every input is disabled but still wired for two-way binding
 * back to its property.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System.Linq.Expressions;
using StringNumber = BlazorComponent.StringNumber;

namespace ZentaRo.Pages.RA89;

[Route("/RA89/Info/")]
public class Info : ProComponentBase
{
    /// <summary>
    /// Same inline-block layout as NextFieldStyle but with 16px of left padding, so the first box
    /// in a line is set in from the label column while later pieces sit only 5px apart.
    /// </summary>
    const string FirstFieldStyle = "overflow:visible;display: inline-block;padding: 0px 5px 0px 16px;";
    const string NextFieldStyle = "overflow:visible;display: inline-block;padding: 0px 5px;";

    [Inject] private UtilService UtilSer { get; set; } = default!;
    [Inject] private AvaloniaFileService FileService { get; set; } = default!;
    [Inject] private IPopupService PopupService { get; set; } = default!;
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; } = default!;
    [Inject] private NavigationManager NavMan { get; set; } = default!;
    [Inject] private ISessionStorageService SessionStorageSer { get; set; } = default!;
    [Inject] private ILocalStorageService LocalStorageSer { get; set; } = default!;

    /// <summary>
    /// Nullable backing values the inputs show; they stay null until OnInitializedAsync fills them,
    /// and the ValueChanged callbacks write into them.
    /// </summary>
    string? ProductImage { get; set; }
    string? ModelName { get; set; }
    double? VhfStart { get; set; }
    double? VhfEnd { get; set; }
    double? UhfStart { get; set; }
    double? UhfEnd { get; set; }
    /// <summary>
    /// Sets every shown value synchronously before the first render, then returns the base task so
    /// the base class's own initialization still runs; with these values the VHF row shows 136 and
    /// 174 and the UHF row shows 400 and 480.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        ProductImage = "img/spec/RA89.png";
        ModelName = "RA89";
        VhfStart = 136;
        VhfEnd = 174;
        UhfStart = 400;
        UhfEnd = 480;
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Nests container, outer row and inner row, then two columns sized 3 and 9 for the image card
    /// and the spec card. Each ChildContent lambda numbers its frames from 0 because a
    /// RenderFragment is rendered as its own region.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxContainer>(0);
        builder.AddComponentParameter(1, "Fluid", true);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(container =>
        {
            container.OpenComponent<MxRow>(0);
            container.AddAttribute(1, "ChildContent", (RenderFragment)(outerRow =>
            {
                outerRow.OpenComponent<MxRow>(0);
                outerRow.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenComponent<MxCol>(0);
                    row.AddComponentParameter(1, "Cols", (StringNumber)3);
                    // Passed as a method group, so RenderImageCard runs whenever the column
                    // renders its child content and reads ProductImage at that moment.
                    row.AddAttribute(2, "ChildContent", (RenderFragment)RenderImageCard);
                    row.CloseComponent();
                    row.AddMarkupContent(3, " ");
                    row.OpenComponent<MxCol>(4);
                    row.AddComponentParameter(5, "Cols", (StringNumber)9);
                    row.AddAttribute(6, "ChildContent", (RenderFragment)RenderSpecCard);
                    row.CloseComponent();
                }));
                outerRow.CloseComponent();
            }));
            container.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Card with elevation 2 around the product image. AspectRatio 1 keeps the image square, and
    /// the grey class sits behind it.
    /// </summary>
    void RenderImageCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "Elevation", (StringNumber)2);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MImage>(0);
            card.AddComponentParameter(1, "Src", ProductImage);
            card.AddComponentParameter(2, "AspectRatio", (StringNumber)1);
            card.AddComponentParameter(3, "Class", "grey lighten-2");
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Flat card with two rows, the model name first and the frequency ranges second. Each row is a
    /// label cell from RenderLabelColumn followed by a column of width 6 at medium size that holds
    /// the fields.
    /// </summary>
    void RenderSpecCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardText>(0);
            card.AddAttribute(1, "ChildContent", (RenderFragment)(text =>
            {
                text.OpenComponent<MxRow>(0);
                text.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
                {
                    RenderLabelColumn(row, T("Specification"));
                    row.AddMarkupContent(0, " ");
                    row.OpenComponent<MxCol>(1);
                    row.AddComponentParameter(2, "Md", (StringNumber)6);
                    row.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
                    {
                        col.OpenComponent<MxSubheader>(0);
                        col.AddComponentParameter(1, "Style", FirstFieldStyle);
                        col.AddAttribute(2, "ChildContent", (RenderFragment)(field =>
                        {
                            field.OpenComponent<MxInput<string>>(0);
                            field.AddComponentParameter(1, "Label", "");
                            field.AddComponentParameter(2, "Dense", true);
                            field.AddComponentParameter(3, "SingleLine", true);
                            field.AddComponentParameter(4, "Outlined", true);
                            field.AddComponentParameter(5, "Disabled", true);
                            field.AddComponentParameter(6, "Style", "max-width:120px;");
                            // Value, ValueChanged and ValueExpression are the three parameters
                            // that @bind-Value would generate. The callback is created with this
                            // as receiver, so the page re-renders after ModelName is set. The
                            // expression names the property for form field identification, and the
                            // ! only silences the nullable warning.
                            field.AddComponentParameter(7, "Value", ModelName);
                            field.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelName = value));
                            field.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => ModelName!));
                            field.CloseComponent();
                        }));
                        col.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                text.CloseComponent();
                text.AddMarkupContent(2, " ");
                text.OpenComponent<MxRow>(3);
                text.AddComponentParameter(4, "Style", "margin-top: 16px;");
                text.AddAttribute(5, "ChildContent", (RenderFragment)(row =>
                {
                    RenderLabelColumn(row, T("FrequencyRange"));
                    row.AddMarkupContent(0, " ");
                    row.OpenComponent<MxCol>(1);
                    row.AddComponentParameter(2, "Md", (StringNumber)6);
                    row.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
                    {
                        col.OpenElement(0, "div");
                        // Each band gets its own div, so VHF sits above UHF. The current values
                        // are passed as snapshots read during this render, the setter lambdas
                        // assign the property, and the getter lambdas become expressions pointing
                        // at it.
                        RenderRange(col,
                            VhfStart, value => VhfStart = value, () => VhfStart,
                            VhfEnd, value => VhfEnd = value, () => VhfEnd);
                        col.CloseElement();
                        col.AddMarkupContent(1, " ");
                        col.OpenElement(2, "div");
                        col.AddAttribute(3, "Style", "margin-top: 0px;");
                        RenderRange(col,
                            UhfStart, value => UhfStart = value, () => UhfStart,
                            UhfEnd, value => UhfEnd = value, () => UhfEnd);
                        col.CloseElement();
                    }));
                    row.CloseComponent();
                }));
                text.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Right-aligned label cell, width 4 at medium size. It is added straight to the caller's
    /// builder rather than wrapped in a fragment, and it shows whatever text the caller passes.
    /// </summary>
    void RenderLabelColumn(RenderTreeBuilder builder, string label)
    {
        builder.OpenComponent<MxCol>(0);
        builder.AddComponentParameter(1, "Md", (StringNumber)4);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(col =>
        {
            col.OpenComponent<MxSubheader>(0);
            col.AddComponentParameter(1, "Style", "justify-content: flex-end;");
            col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, label)));
            col.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits the start field, a dash separator, then the end field, each inside a subheader; for
    /// VHF this reads 136 — 174. Only the start field uses FirstFieldStyle and its wider left
    /// padding.
    /// </summary>
    void RenderRange(RenderTreeBuilder builder,
        double? start, Action<double?> setStart, Expression<Func<double?>> startExpression,
        double? end, Action<double?> setEnd, Expression<Func<double?>> endExpression)
    {
        builder.OpenComponent<MxSubheader>(0);
        builder.AddComponentParameter(1, "Style", FirstFieldStyle);
        // The lambda captures start, setStart and startExpression, so the input shows the value as
        // it was when RenderRange ran and writes back through the caller's setter.
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(field => RenderNumberInput(field, start, setStart, startExpression)));
        builder.CloseComponent();
        builder.AddMarkupContent(3, " ");
        builder.OpenComponent<MxSubheader>(4);
        builder.AddComponentParameter(5, "Style", NextFieldStyle);
        // The separator is static markup with no binding, so it takes NextFieldStyle only to keep
        // the inline spacing.
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(field => field.AddMarkupContent(0, "—")));
        builder.CloseComponent();
        builder.AddMarkupContent(7, " ");
        builder.OpenComponent<MxSubheader>(8);
        builder.AddComponentParameter(9, "Style", NextFieldStyle);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(field => RenderNumberInput(field, end, setEnd, endExpression)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Shared by all four range fields, VHF and UHF start and end, so a change to the style, width
    /// or Disabled flag here affects every one of them.
    /// </summary>
    void RenderNumberInput(RenderTreeBuilder builder, double? value, Action<double?> setValue, Expression<Func<double?>> valueExpression)
    {
        builder.OpenComponent<MxInput<double?>>(0);
        builder.AddComponentParameter(1, "Label", "");
        builder.AddComponentParameter(2, "Type", "number");
        builder.AddComponentParameter(3, "Dense", true);
        builder.AddComponentParameter(4, "SingleLine", true);
        builder.AddComponentParameter(5, "Outlined", true);
        builder.AddComponentParameter(6, "Disabled", true);
        builder.AddComponentParameter(7, "Style", "max-width:80px;");
        builder.AddComponentParameter(8, "Value", value);
        // Creating the callback with this as receiver makes the component re-render after setValue
        // stores the new value in the bound property.
        builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<double?>(this, setValue));
        builder.AddComponentParameter(10, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }
}
