/*
 * Renders a routed page as a card with one dense row for each key in RowLabelKeys, in array order.
 * Each row has a right-justified subheader column (Md 4) showing T of the key and a column (Md 6)
 * holding an empty flex div. BuildRenderTree walks the key array and hands each row to
 * BuildLabelRow inside its own region. OnInitializedAsync makes sure Model is non-null before the
 * first render.
 */
using BlazorComponent;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using Mxl.Web.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ZentaRo.Pages.HA1
{
    /// <summary>
    /// DTMF 
    /// </summary>
    [Route("/HA1/DTMF")]
    public class DTMF : ProComponentBase
    {
        /// <summary>
        /// The order of these keys is the order of the rows, and each key also becomes the argument
        /// to T for its row's label, so adding a key adds a row.
        /// </summary>
        private static readonly string[] RowLabelKeys =
        {
            "DTMFSheetName",
            "AutoResetTime",
            "DigitDelay",
            "StunMode",
            "IsShowANIEnable",
            "IsSideToneEnable",
            "PTTIDType",
            "CallID",
            "StunID",
            "ReviveID",
            "BOT",
            "EOT"
        };

        [Inject] private UtilService UtilSer { get; set; } = null!;
        [Inject] private AvaloniaFileService FileService { get; set; } = null!;
        [Inject] private IPopupService PopupService { get; set; } = null!;
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; } = null!;
        [Inject] private NavigationManager NavMan { get; set; } = null!;
        [Inject] private ISessionStorageService SessionStorageSer { get; set; } = null!;
        [Inject] private ILocalStorageService LocalStorageSer { get; set; } = null!;

        /// <summary>
        /// Model 
        /// </summary>
        [Parameter] public HA1_DTMFList Model { get; set; } = null!;
        
        protected override Task OnInitializedAsync()
        {
            // Keeps a Model passed in by a parent and only creates an empty one when none was
            // supplied.
            Model ??= new HA1_DTMFList();
            return base.OnInitializedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardText>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    for (var i = 0; i < RowLabelKeys.Length; i++)
                    {
                        // The whitespace markup goes only between rows, so the twelve keys give
                        // eleven separators.
                        if (i > 0)
                        {
                            textBuilder.AddMarkupContent(4, "\r\n            ");
                        }
                        // Each row gets its own region, so BuildLabelRow can restart its sequence
                        // numbers at 0 without clashing with the card's numbers or with other
                        // rows.
                        textBuilder.OpenRegion(5);
                        BuildLabelRow(textBuilder, RowLabelKeys[i]);
                        textBuilder.CloseRegion();
                    }
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildLabelRow(RenderTreeBuilder builder, string labelKey)
        {
            builder.OpenComponent<MxRow>(0);
            // Dense is passed as a typed component parameter rather than a plain attribute.
            builder.AddComponentParameter(1, "Dense", true);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<MxCol>(3);
                rowBuilder.AddComponentParameter(4, "Md", (StringNumber)4);
                rowBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(labelColBuilder =>
                {
                    labelColBuilder.OpenComponent<MxSubheader>(6);
                    // flex-end pushes the label text toward the value column beside it.
                    labelColBuilder.AddComponentParameter(7, "Style", "justify-content: flex-end;");
                    labelColBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(headerBuilder =>
                    {
                        // The label is whatever T returns for the key, fetched again on each
                        // render.
                        headerBuilder.AddContent(9, T(labelKey));
                    }));
                    labelColBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();
                rowBuilder.AddMarkupContent(10, "\r\n                ");
                rowBuilder.OpenComponent<MxCol>(11);
                rowBuilder.AddComponentParameter(12, "Md", (StringNumber)6);
                rowBuilder.AddAttribute(13, "ChildContent", (RenderFragment)(valueColBuilder =>
                {
                    // The value column only holds an empty flex container, so rows show labels
                    // with no values.
                    valueColBuilder.AddMarkupContent(14, "<div style=\"display:flex\"></div>");
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
