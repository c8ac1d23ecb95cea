/*
 * Defines a page at /HA1/Area that renders a card with two labelled rows. The rows use the keys
 * "AreaSheetName" and "ChannelList", and each row is built by SectionRow. Each row shows the label
 * text, passed through T, right-aligned in a narrow column, beside a wider column that holds only
 * an empty flex container. The Model parameter is replaced with a new HA1_AreaList during
 * initialization when no value was supplied.
 */
using Avalonia.Controls.Shapes;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.HA1
{
    [Route("/HA1/Area")]
    public class Area : ProComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            // The card's body is passed as a RenderFragment under "ChildContent", so its frames
            // are built in a nested builder and its sequence numbers restart at 0.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(text =>
                {
                    // Each call builds a new fragment, so the two rows share the same structure
                    // and differ only in their title key.
                    text.AddContent(0, SectionRow("AreaSheetName"));
                    text.AddContent(1, SectionRow("ChannelList"));
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns a deferred fragment and captures titleKey, which T resolves only when the row
        /// renders.
        /// </summary>
        private RenderFragment SectionRow(string titleKey) => row =>
        {
            row.OpenComponent<MxRow>(0);
            row.AddComponentParameter(1, "Dense", true);
            row.AddAttribute(2, "ChildContent", (RenderFragment)(cols =>
            {
                cols.OpenComponent<MxCol>(0);
                cols.AddComponentParameter(1, "Md", (StringNumber)4);
                cols.AddAttribute(2, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(0);
                    col.AddComponentParameter(1, "Style", "justify-content: flex-end;");
                    col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(titleKey))));
                    col.CloseComponent();
                }));
                cols.CloseComponent();

                // The sequence number continues at 3 rather than restarting, so the second
                // column's frames stay distinct from the first column's 0–2 within the same
                // fragment.
                cols.OpenComponent<MxCol>(3);
                cols.AddComponentParameter(4, "Md", (StringNumber)6);
                cols.AddAttribute(5, "ChildContent", (RenderFragment)(col => col.AddMarkupContent(0, "<div style=\"display:flex\"></div>")));
                cols.CloseComponent();
            }));
            row.CloseComponent();
        };

        [Parameter]
        public HA1_AreaList Model { get; set; }
        protected override Task OnInitializedAsync()
        {
            // Guarantees a non-null Model after initialization.
            if (Model == null)
            {
                Model = new HA1_AreaList();
            }
            return base.OnInitializedAsync();
        }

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

    }
}
