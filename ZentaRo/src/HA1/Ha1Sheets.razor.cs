/*
 * Two routed page components render the same read-only card layout with different first labels.
 * Each card holds two dense rows, and each row pairs a subheader column carrying a text label with
 * a wider column that holds an empty flex div. FM shows the text from T for "FMSheetName" and then
 * "Fre", while NOAA shows "NOAASheetName" and then "Fre". Before the first render, each component
 * makes sure its Model parameter holds an object, creating an empty list of the matching type when
 * none was passed in.
 */
using System.Threading.Tasks;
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

namespace ZentaRo.Pages.HA1 {
    /// <summary>
    /// Reached by navigating to /HA1/FM; the router creates this component directly, so Model is
    /// only set if parameters are supplied some other way.
    /// </summary>
    [Route("/HA1/FM")]
    public class FM : ProComponentBase {
        /// <summary>
        /// Filled by the component's parent or the router when given; otherwise OnInitializedAsync
        /// replaces the null with a new empty HA1_FMList.
        /// </summary>
        [Parameter] public HA1_FMList Model { get; set; }

        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// Builds the markup by hand with RenderTreeBuilder. Every Open call must be matched by a
        /// Close call in the same builder, in nesting order, and attributes must be added right
        /// after their Open and before any content. The integer passed to each call is a fixed
        /// sequence number that Blazor uses to match frames between renders, so the numbers must
        /// stay literal constants and must not be reused for a different element.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenComponent<MxCard>(0);
            // Child content is passed as a RenderFragment lambda, which receives its own builder;
            // the nested card, text, rows and columns are built inside these lambdas.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card => {
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(text => {
                    text.OpenComponent<MxRow>(4);
                    text.AddComponentParameter(5, "Dense", true);
                    text.AddAttribute(6, "ChildContent", (RenderFragment)(row => {
                        row.OpenComponent<MxCol>(7);
                        // The int literal is converted to StringNumber because the Md parameter
                        // takes that type rather than a plain int.
                        row.AddComponentParameter(8, "Md", (StringNumber)4);
                        row.AddAttribute(9, "ChildContent", (RenderFragment)(col => {
                            col.OpenComponent<MxSubheader>(10);
                            // Asks for the label to sit at the end of the subheader's flex line
                            // instead of the start.
                            col.AddComponentParameter(11, "Style", "justify-content: flex-end;");
                            // The header text is whatever T returns for the key "FMSheetName",
                            // added as plain text content.
                            col.AddAttribute(12, "ChildContent", (RenderFragment)(header => header.AddContent(13, T("FMSheetName"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        // Adds literal whitespace between the two columns, which ends up as a text
                        // node in the output.
                        row.AddMarkupContent(14, "\r\n                ");
                        row.OpenComponent<MxCol>(15);
                        row.AddComponentParameter(16, "Md", (StringNumber)6);
                        // The second column contains only an empty div styled display:flex, so it
                        // takes up layout space with no visible content.
                        row.AddAttribute(17, "ChildContent", (RenderFragment)(col => col.AddMarkupContent(18, "<div style=\"display:flex\"></div>")));
                        row.CloseComponent();
                    }));
                    text.CloseComponent();
                    text.AddMarkupContent(19, "\r\n            ");
                    // The second row repeats the first row's shape; its sequence numbers continue
                    // from 20 so every frame in this method keeps a distinct number.
                    text.OpenComponent<MxRow>(20);
                    text.AddComponentParameter(21, "Dense", true);
                    text.AddAttribute(22, "ChildContent", (RenderFragment)(row => {
                        row.OpenComponent<MxCol>(23);
                        row.AddComponentParameter(24, "Md", (StringNumber)4);
                        row.AddAttribute(25, "ChildContent", (RenderFragment)(col => {
                            col.OpenComponent<MxSubheader>(26);
                            col.AddComponentParameter(27, "Style", "justify-content: flex-end;");
                            // The label in the second row comes from T for the key "Fre" and is
                            // the same in both components.
                            col.AddAttribute(28, "ChildContent", (RenderFragment)(header => header.AddContent(29, T("Fre"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(30, "\r\n                ");
                        row.OpenComponent<MxCol>(31);
                        row.AddComponentParameter(32, "Md", (StringNumber)6);
                        row.AddAttribute(33, "ChildContent", (RenderFragment)(col => col.AddMarkupContent(34, "<div style=\"display:flex\"></div>")));
                        row.CloseComponent();
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs once, before the first render, so later rendering and handlers see a non-null
        /// Model. A Model that was already supplied is kept as it is.
        /// </summary>
        protected override Task OnInitializedAsync() {
            if (Model == null) {
                Model = new HA1_FMList();
            }
            return base.OnInitializedAsync();
        }
    }

    /// <summary>
    /// Reached by navigating to /HA1/NOAA; apart from the route, the first label key and the Model
    /// type, the layout and startup logic match FM.
    /// </summary>
    [Route("/HA1/NOAA")]
    public class NOAA : ProComponentBase {
        /// <summary>
        /// Defaults to a new empty HA1_NOAAList during initialization when nothing was supplied.
        /// </summary>
        [Parameter] public HA1_NOAAList Model { get; set; }

        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card => {
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(text => {
                    text.OpenComponent<MxRow>(4);
                    text.AddComponentParameter(5, "Dense", true);
                    text.AddAttribute(6, "ChildContent", (RenderFragment)(row => {
                        row.OpenComponent<MxCol>(7);
                        row.AddComponentParameter(8, "Md", (StringNumber)4);
                        row.AddAttribute(9, "ChildContent", (RenderFragment)(col => {
                            col.OpenComponent<MxSubheader>(10);
                            col.AddComponentParameter(11, "Style", "justify-content: flex-end;");
                            // The first row's header uses the key "NOAASheetName", which is the
                            // only visible text that differs from FM.
                            col.AddAttribute(12, "ChildContent", (RenderFragment)(header => header.AddContent(13, T("NOAASheetName"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(14, "\r\n                ");
                        row.OpenComponent<MxCol>(15);
                        row.AddComponentParameter(16, "Md", (StringNumber)6);
                        row.AddAttribute(17, "ChildContent", (RenderFragment)(col => col.AddMarkupContent(18, "<div style=\"display:flex\"></div>")));
                        row.CloseComponent();
                    }));
                    text.CloseComponent();
                    text.AddMarkupContent(19, "\r\n            ");
                    text.OpenComponent<MxRow>(20);
                    text.AddComponentParameter(21, "Dense", true);
                    text.AddAttribute(22, "ChildContent", (RenderFragment)(row => {
                        row.OpenComponent<MxCol>(23);
                        row.AddComponentParameter(24, "Md", (StringNumber)4);
                        row.AddAttribute(25, "ChildContent", (RenderFragment)(col => {
                            col.OpenComponent<MxSubheader>(26);
                            col.AddComponentParameter(27, "Style", "justify-content: flex-end;");
                            col.AddAttribute(28, "ChildContent", (RenderFragment)(header => header.AddContent(29, T("Fre"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(30, "\r\n                ");
                        row.OpenComponent<MxCol>(31);
                        row.AddComponentParameter(32, "Md", (StringNumber)6);
                        row.AddAttribute(33, "ChildContent", (RenderFragment)(col => col.AddMarkupContent(34, "<div style=\"display:flex\"></div>")));
                        row.CloseComponent();
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Same null check as FM: it creates an empty HA1_NOAAList only when no Model arrived, then
        /// calls the base initialization.
        /// </summary>
        protected override Task OnInitializedAsync() {
            if (Model == null) {
                Model = new HA1_NOAAList();
            }
            return base.OnInitializedAsync();
        }
    }
}
