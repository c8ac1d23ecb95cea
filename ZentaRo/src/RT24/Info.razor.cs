/*
 * Serves the routed Blazor page /RT24/Info, a card with a translated FrequencyRange label and two
 * number inputs separated by a dash that edit FrequencyStart and FrequencyEnd on an RT24_Para
 * model. BuildRenderTree assembles the MxCard, MxRow, MxCol, MxSubheader and MxTextField tree by
 * hand with fixed sequence numbers. OnInitializedAsync runs first, creating the rule list used by
 * both inputs and a default model if the Model parameter is null. Changes typed into the inputs
 * reach the model through ValueChanged callbacks, which trigger a re-render of this component.
 */
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using BlazorComponent;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace ZentaRo.Pages.RT24
{
    [Route("/RT24/Info")]
    public class Info : ProComponentBase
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
        /// Bound by the parent when supplied; otherwise OnInitializedAsync creates one, and
        /// rendering relies on that because it reads FrequencyStart and FrequencyEnd directly.
        /// </summary>
        [Parameter]
        public RT24_Para Model { get; set; }

        /// <summary>
        /// Two-rule list passed to both inputs; a rule yields true when the value is accepted or a
        /// translated message when it is not.
        /// </summary>
        IEnumerable<Func<decimal?, StringBoolean>> rules;

        /// <summary>
        /// Each literal sequence number identifies one position in this method so the renderer can
        /// diff successive renders; renumbering frames or deriving numbers in code would break that
        /// matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(cardText =>
                {
                    cardText.OpenComponent<MxRow>(4);
                    cardText.AddComponentParameter(5, "Dense", true);
                    cardText.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(7);
                        // Md is a StringNumber parameter, and parameters set through the builder
                        // must already have that type, hence the explicit conversion from 4.
                        row.AddComponentParameter(8, "Md", (StringNumber)4);
                        row.AddAttribute(9, "ChildContent", (RenderFragment)(labelCol =>
                        {
                            labelCol.OpenComponent<MxSubheader>(10);
                            labelCol.AddComponentParameter(11, "Style", "justify-content: flex-end;");
                            labelCol.AddAttribute(12, "ChildContent", (RenderFragment)(header =>
                            {
                                header.AddContent(13, T("FrequencyRange"));
                            }));
                            labelCol.CloseComponent();
                        }));
                        row.CloseComponent();
                        // Whitespace-only markup between components, affecting layout spacing but
                        // not state.
                        row.AddMarkupContent(14, "\r\n                ");
                        row.OpenComponent<MxCol>(15);
                        row.AddComponentParameter(16, "Md", (StringNumber)6);
                        row.AddAttribute(17, "ChildContent", (RenderFragment)(inputCol =>
                        {
                            inputCol.OpenElement(18, "div");
                            inputCol.AddAttribute(19, "style", "display:flex;align-items:center");

                            // Start-frequency input, typed decimal? so clearing it gives null for
                            // the rules to report.
                            inputCol.OpenComponent<MxTextField<decimal?>>(20);
                            inputCol.AddComponentParameter(21, "Label", "");
                            inputCol.AddComponentParameter(22, "Type", "number");
                            inputCol.AddComponentParameter(23, "Rules", rules);
                            inputCol.AddComponentParameter(24, "Dense", true);
                            inputCol.AddComponentParameter(25, "SingleLine", true);
                            inputCol.AddComponentParameter(26, "Outlined", true);
                            inputCol.AddComponentParameter(27, "Style", "max-width:120px;");
                            // The current model value is pushed in on every render, and the
                            // callback below carries user edits back out.
                            inputCol.AddComponentParameter(28, "Value", Model.FrequencyStart);
                            inputCol.AddComponentParameter(29, "ValueChanged",
                                EventCallback.Factory.Create<decimal?>(this, (decimal? value) => Model.FrequencyStart = value));
                            // Identifies Model.FrequencyStart as the bound property for the
                            // input's validation bookkeeping.
                            inputCol.AddComponentParameter(30, "ValueExpression",
                                (Expression<Func<decimal?>>)(() => Model.FrequencyStart));
                            inputCol.CloseComponent();

                            inputCol.AddMarkupContent(31, "\r\n                     ");
                            inputCol.OpenComponent<MxSubheader>(32);
                            inputCol.AddAttribute(33, "ChildContent", (RenderFragment)(separator =>
                            {
                                // A dash rendered between the two inputs to present them as a
                                // range.
                                separator.AddMarkupContent(34, "—");
                            }));
                            inputCol.CloseComponent();
                            inputCol.AddMarkupContent(35, "\r\n                     ");

                            // End-frequency input, configured like the start input but reading and
                            // writing FrequencyEnd.
                            inputCol.OpenComponent<MxTextField<decimal?>>(36);
                            inputCol.AddComponentParameter(37, "Label", "");
                            inputCol.AddComponentParameter(38, "Type", "number");
                            inputCol.AddComponentParameter(39, "Rules", rules);
                            inputCol.AddComponentParameter(40, "Dense", true);
                            inputCol.AddComponentParameter(41, "SingleLine", true);
                            inputCol.AddComponentParameter(42, "Outlined", true);
                            inputCol.AddComponentParameter(43, "Style", "max-width:120px");
                            inputCol.AddComponentParameter(44, "Value", Model.FrequencyEnd);
                            inputCol.AddComponentParameter(45, "ValueChanged",
                                EventCallback.Factory.Create<decimal?>(this, (decimal? value) => Model.FrequencyEnd = value));
                            inputCol.AddComponentParameter(46, "ValueExpression",
                                (Expression<Func<decimal?>>)(() => Model.FrequencyEnd));
                            inputCol.CloseComponent();

                            inputCol.CloseElement();
                        }));
                        row.CloseComponent();
                    }));
                    cardText.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected async override Task OnInitializedAsync()
        {
            // Example: 250 passes both rules; 42 passes the null check but gets the Min3characters
            // message; an empty field is null, so the null check fails and so does the second
            // rule, because comparing null with 100 is false.
            rules = [
                value => value != null ?  true : T("Required"),
                value => value >= 100 ? true:  T("Min3characters")
                ];
            // Done before awaiting the base method so that a render triggered while that task is
            // pending still finds a model and rules.
            if (Model == null)
            {
                Model = new RT24_Para();
            }

            await base.OnInitializedAsync();
        }
    }
}
