/*
 * Renders a page with a card holding one row for each entry in a fixed label list, drawn straight
 * through RenderTreeBuilder calls. BuildRenderTree opens the card and its text area, then hands
 * that inner builder to BuildRow once per label, in list order. Each row pairs a right-aligned
 * subheader showing the label with an empty flex container beside it. The Model parameter is
 * filled with a new instance during initialization when the parent passes none.
 */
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
using System.Threading.Tasks;

namespace ZentaRo.Pages.HA1
{
    [Route("/HA1/Scan")]
    public class Scan : ProComponentBase
    {
        /// <summary>
        /// Row order on screen follows this array's order, so the nine entries yield nine rows;
        /// each entry is a key passed through T, not display text.
        /// </summary>
        private static readonly string[] RowLabels =
        {
            "ScanSheetName",
            "ScanCondition",
            "DesignatedTransmissionChannel",
            "IsTalkback",
            "ScanHangTime",
            "TransmitChannel",
            "PriorityChannel1",
            "PriorityChannel2",
            "ScanMode"
        };

        [Parameter] public HA1_ScanList Model { get; set; }

        protected override Task OnInitializedAsync()
        {
            // ??= keeps any parameter value already supplied and only creates a default, so later
            // code can read Model without a null check.
            Model ??= new HA1_ScanList();

            return base.OnInitializedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so the renderer's diff can match frames from one
            // render to the next.
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardText>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    // Each call reuses the same sequence numbers inside BuildRow, which works
                    // because BuildRow wraps its frames in a region.
                    foreach (var label in RowLabels)
                    {
                        BuildRow(textBuilder, label);
                    }
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildRow(RenderTreeBuilder builder, string labelKey)
        {
            // The region gives the row's inner frames their own sequence numbering, so each
            // repeated row can restart at 0 without clashing with its siblings.
            builder.OpenRegion(4);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Dense", true);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<MxCol>(0);
                rowBuilder.AddComponentParameter(1, "Md", (StringNumber)4);
                rowBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    colBuilder.OpenComponent<MxSubheader>(0);
                    // Flex-end pushes the label to the right edge of its column, next to the value
                    // column.
                    colBuilder.AddComponentParameter(1, "Style", "justify-content: flex-end;");
                    colBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(headerBuilder =>
                    {
                        headerBuilder.AddContent(0, T(labelKey));
                    }));
                    colBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();

                rowBuilder.OpenComponent<MxCol>(3);
                rowBuilder.AddComponentParameter(4, "Md", (StringNumber)6);
                rowBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    // The value column holds only this empty flex div, so rows show labels with no
                    // input beside them.
                    colBuilder.AddMarkupContent(0, "<div style=\"display:flex\"></div>");
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        [Inject]
        UtilService UtilSer { get; set; }
        [Inject]
        AvaloniaFileService FileService { get; set; }
        [Inject]
        IPopupService PopupService { get; set; }
        [Inject]
        IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        NavigationManager NavMan { get; set; }
        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }
    }
}
