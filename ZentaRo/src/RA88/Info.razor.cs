/*
 * Shows a read-only information panel for an RA88 device at /RA88/Info. The panel has a product
 * picture and, beside it, the frequency range, machine code, serial number and firmware version.
 * Initialization sets the image path and makes sure Model is not null. It then replaces Model with
 * the RA88_Para found under "RA88_ParaData" in RA88Cps.RA88_Table, when that entry is one.
 * BuildRenderTree then lays out the container, rows, columns and cards by hand, binding each field
 * to a Model property through Value, ValueChanged and ValueExpression.
 */
using BlazorComponent;
using CpsHelper;
using CpsHelper.Spec;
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
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.Json;
using System.Threading.Tasks;


namespace ZentaRo.Pages.RA88
{
    /// <summary>
    /// Registers the component with the router for /RA88/Info; the template declares no route
    /// parameters, so navigating here supplies no Model and initialization builds or fetches one.
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/RA88/Info")]
    public class Info : ProComponentBase
    {
        /// <summary>
        /// A parent may set this, but OnInitializedAsync overwrites it whenever the table entry is
        /// an RA88_Para, so a passed-in value survives only when that entry is null or of another
        /// type.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter]
        public RA88_Para Model { get; set; }

        /// <summary>
        /// Relative path handed to MImage as Src; it is set once in OnInitializedAsync and not
        /// changed afterwards.
        /// </summary>
        private string ProductImage { get; set; }


        /// <summary>
        /// 错误规则
        /// </summary>
        private IEnumerable<Func<decimal?, StringBoolean>> rules { get; set; } 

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
        /// Runs once before the first render and does only synchronous work; returning the base
        /// task lets the base class's initialization run and be awaited by the framework.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            ProductImage = "img/spec/RA88.png";
            rules = new List<Func<decimal?, StringBoolean>>()
            {
                value => value.HasValue ? true : T("Required"),
                value => value >= 100 ? true : T("Min3characters")
            };

            // Ensures Model is never null even if the lookup below yields nothing, because
            // BuildRenderTree dereferences Model for every field it shows.
            Model ??= new RA88_Para();
            // The as cast yields null instead of throwing when the entry holds null or an object
            // of another type, which leaves the Model from the previous line in place.
            RA88_Para para = RA88Cps.RA88_Table["RA88_ParaData"] as RA88_Para;
            if (para != null)
            {
                // Model now refers to the object the table returned, so the ValueChanged callbacks
                // below write into that object rather than into the one created above.
                Model = para;
            }

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Hand-written equivalent of Razor markup. Every OpenComponent must be matched by a
        /// CloseComponent on the same builder before its lambda returns, or the frame tree is
        /// malformed. The first argument of each call is a sequence number the diff uses to match
        /// frames between renders; they must stay literal constants, and gaps between them do no
        /// harm.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxContainer>(0);
            // Fluid lets the container span the full available width instead of a fixed maximum.
            builder.AddAttribute(1, "Fluid", true);
            // ChildContent is a RenderFragment delegate; its lambda runs when MxContainer renders
            // its content, not at this point, so it reads Model as it stands at that moment.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(containerBuilder =>
            {
                // An outer row wraps an inner row; only the inner one holds the picture and detail
                // columns.
                containerBuilder.OpenComponent<MxRow>(3);
                containerBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(outerRowBuilder =>
                {
                    outerRowBuilder.OpenComponent<MxRow>(5);
                    outerRowBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(rowBuilder =>
                    {
                        rowBuilder.OpenComponent<MxCol>(7);
                        // With the 9 set on the second column below, the widths sum to 12, so the
                        // picture takes a quarter of the row and the details the remaining three
                        // quarters.
                        rowBuilder.AddAttribute(8, "Cols", (StringNumber)3);
                        rowBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(imageColBuilder =>
                        {
                            imageColBuilder.OpenComponent<MxCard>(10);
                            // Elevation 2 gives the picture card a raised shadow, while the detail
                            // card below uses 0 and stays flat.
                            imageColBuilder.AddAttribute(11, "Elevation", (StringNumber)2);
                            imageColBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(imageCardBuilder =>
                            {
                                imageCardBuilder.OpenComponent<MImage>(13);
                                imageCardBuilder.AddAttribute(14, "Src", ProductImage);
                                // An aspect ratio of 1 keeps the picture square whatever width the
                                // 3-wide column gives it.
                                imageCardBuilder.AddAttribute(15, "AspectRatio", (StringNumber)1);
                                // Grey background classes fill the image area.
                                imageCardBuilder.AddAttribute(16, "Class", "grey lighten-2");
                                imageCardBuilder.CloseComponent();
                            }));
                            imageColBuilder.CloseComponent();
                        }));
                        // Closes the picture column before the detail column opens, so the two are
                        // siblings inside the same row.
                        rowBuilder.CloseComponent();

                        rowBuilder.OpenComponent<MxCol>(18);
                        rowBuilder.AddAttribute(19, "Cols", (StringNumber)9);
                        rowBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(infoColBuilder =>
                        {
                            // A flat card holds a single card text block, which stacks the four
                            // label and value rows in order: frequency range, machine code, serial
                            // number, firmware version.
                            infoColBuilder.OpenComponent<MxCard>(21);
                            infoColBuilder.AddAttribute(22, "Elevation", (StringNumber)0);
                            infoColBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(infoCardBuilder =>
                            {
                                infoCardBuilder.OpenComponent<MxCardText>(24);
                                infoCardBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(textBuilder =>
                                {
                                    // Frequency range
                                    textBuilder.OpenComponent<MxRow>(26);
                                    textBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(freqRowBuilder =>
                                    {
                                        freqRowBuilder.OpenComponent<MxCol>(28);
                                        // Each detail row splits as 4 for the label and 6 for the
                                        // value at medium width and up, which uses 10 of the 12
                                        // grid columns.
                                        freqRowBuilder.AddAttribute(29, "Md", (StringNumber)4);
                                        freqRowBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(labelColBuilder =>
                                        {
                                            labelColBuilder.OpenComponent<MxSubheader>(31);
                                            // flex-end pushes the caption to the right edge of its
                                            // column, so it sits next to the value it names.
                                            labelColBuilder.AddAttribute(32, "Style", "justify-content: flex-end;");
                                            labelColBuilder.AddAttribute(33, "ChildContent", (RenderFragment)(labelBuilder =>
                                            {
                                                // The caption is whatever T returns for the key
                                                // "FrequencyRange"; the other rows follow the same
                                                // pattern with their own keys.
                                                labelBuilder.AddContent(34, T("FrequencyRange"));
                                            }));
                                            labelColBuilder.CloseComponent();
                                        }));
                                        freqRowBuilder.CloseComponent();

                                        freqRowBuilder.OpenComponent<MxCol>(36);
                                        freqRowBuilder.AddAttribute(37, "Md", (StringNumber)6);
                                        freqRowBuilder.AddAttribute(38, "ChildContent", (RenderFragment)(valueColBuilder =>
                                        {
                                            valueColBuilder.OpenComponent<MxSubheader>(39);
                                            // inline-block lets the start input, the dash and the
                                            // end input share one line inside the value column;
                                            // overflow visible keeps the outlined border from
                                            // being clipped, and the 16px left padding sets the
                                            // first box off from the label.
                                            valueColBuilder.AddAttribute(40, "Style", "overflow:visible;display: inline-block;padding: 0px 5px 0px 16px;");
                                            valueColBuilder.AddAttribute(41, "ChildContent", (RenderFragment)(startBuilder =>
                                            {
                                                // The type argument must match the decimal? used by
                                                // Value, ValueChanged and ValueExpression below; if
                                                // one differs, the parameters no longer bind.
                                                startBuilder.OpenComponent<MxInput<decimal?>>(42);
                                                startBuilder.AddAttribute(43, "Label", "");
                                                // Type number makes the browser offer a numeric
                                                // input for the start frequency.
                                                startBuilder.AddAttribute(44, "Type", "number");
                                                startBuilder.AddAttribute(45, "Dense", true);
                                                startBuilder.AddAttribute(46, "SingleLine", true);
                                                startBuilder.AddAttribute(47, "Outlined", true);
                                                // With Disabled true the box is display-only; the
                                                // ValueChanged callback only matters if this flag is
                                                // turned off.
                                                startBuilder.AddAttribute(48, "Disabled", true);
                                                // Caps each frequency box at 120px so both boxes and
                                                // the dash fit on one line.
                                                startBuilder.AddAttribute(49, "Style", "max-width:120px;");
                                                // Value is read each time this fragment renders, so
                                                // a later change to Model.FrequencyStart appears on
                                                // the next render.
                                                startBuilder.AddAttribute(50, "Value", Model.FrequencyStart);
                                                // Passing this as the receiver makes the component
                                                // re-render after the callback has assigned the new
                                                // value to Model.
                                                startBuilder.AddAttribute(51, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => Model.FrequencyStart = value));
                                                // ValueExpression names the bound property so form
                                                // validation can attach messages to it; it must
                                                // point at the same property that Value reads.
                                                startBuilder.AddAttribute(52, "ValueExpression", (Expression<Func<decimal?>>)(() => Model.FrequencyStart));
                                                startBuilder.CloseComponent();
                                            }));
                                            valueColBuilder.CloseComponent();

                                            // A separate inline subheader holds only the separator
                                            // between start and end, with symmetric 5px padding.
                                            valueColBuilder.OpenComponent<MxSubheader>(54);
                                            valueColBuilder.AddAttribute(55, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
                                            valueColBuilder.AddAttribute(56, "ChildContent", (RenderFragment)(dashBuilder =>
                                            {
                                                // The dash is added as raw markup rather than
                                                // escaped text; it contains no tags, so both render
                                                // the same.
                                                dashBuilder.AddMarkupContent(57, "—");
                                            }));
                                            valueColBuilder.CloseComponent();

                                            valueColBuilder.OpenComponent<MxSubheader>(59);
                                            valueColBuilder.AddAttribute(60, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
                                            valueColBuilder.AddAttribute(61, "ChildContent", (RenderFragment)(endBuilder =>
                                            {
                                                // Mirrors the start input with FrequencyEnd; its
                                                // sequence numbers 62 to 72 differ from the start
                                                // input's 42 to 52 because they mark a different
                                                // place in the tree.
                                                endBuilder.OpenComponent<MxInput<decimal?>>(62);
                                                endBuilder.AddAttribute(63, "Label", "");
                                                endBuilder.AddAttribute(64, "Type", "number");
                                                endBuilder.AddAttribute(65, "Dense", true);
                                                endBuilder.AddAttribute(66, "SingleLine", true);
                                                endBuilder.AddAttribute(67, "Outlined", true);
                                                endBuilder.AddAttribute(68, "Disabled", true);
                                                endBuilder.AddAttribute(69, "Style", "max-width:120px;");
                                                // The end value is shown exactly as stored; nothing
                                                // here compares it with FrequencyStart.
                                                endBuilder.AddAttribute(70, "Value", Model.FrequencyEnd);
                                                endBuilder.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => Model.FrequencyEnd = value));
                                                endBuilder.AddAttribute(72, "ValueExpression", (Expression<Func<decimal?>>)(() => Model.FrequencyEnd));
                                                endBuilder.CloseComponent();
                                            }));
                                            valueColBuilder.CloseComponent();
                                        }));
                                        // Closes the value column, completing the frequency row
                                        // before the machine code row opens as its sibling.
                                        freqRowBuilder.CloseComponent();
                                    }));
                                    textBuilder.CloseComponent();

                                    // Machine code
                                    textBuilder.OpenComponent<MxRow>(74);
                                    // Same label and value layout as the frequency row, but with a
                                    // single text field in place of the start, dash and end
                                    // inputs.
                                    textBuilder.AddAttribute(75, "ChildContent", (RenderFragment)(machineRowBuilder =>
                                    {
                                        machineRowBuilder.OpenComponent<MxCol>(76);
                                        machineRowBuilder.AddAttribute(77, "Md", (StringNumber)4);
                                        machineRowBuilder.AddAttribute(78, "ChildContent", (RenderFragment)(labelColBuilder =>
                                        {
                                            labelColBuilder.OpenComponent<MxSubheader>(79);
                                            labelColBuilder.AddAttribute(80, "Style", "justify-content: flex-end;");
                                            labelColBuilder.AddAttribute(81, "ChildContent", (RenderFragment)(labelBuilder =>
                                            {
                                                // The caption is whatever T returns for the key
                                                // "MachineCode".
                                                labelBuilder.AddContent(82, T("MachineCode"));
                                            }));
                                            labelColBuilder.CloseComponent();
                                        }));
                                        machineRowBuilder.CloseComponent();

                                        machineRowBuilder.OpenComponent<MxCol>(84);
                                        machineRowBuilder.AddAttribute(85, "Md", (StringNumber)6);
                                        machineRowBuilder.AddAttribute(86, "ChildContent", (RenderFragment)(valueColBuilder =>
                                        {
                                            valueColBuilder.OpenComponent<MxSubheader>(87);
                                            // Only overflow visible is set; with one field there
                                            // is no inline layout to arrange.
                                            valueColBuilder.AddAttribute(88, "Style", "overflow:visible");
                                            valueColBuilder.AddAttribute(89, "ChildContent", (RenderFragment)(fieldBuilder =>
                                            {
                                                // A string text field, so Value, ValueChanged and
                                                // ValueExpression all use string for
                                                // Model.MachineCode.
                                                fieldBuilder.OpenComponent<MxTextField<string>>(90);
                                                fieldBuilder.AddAttribute(91, "Label", "");
                                                fieldBuilder.AddAttribute(92, "Dense", true);
                                                // Dense is set only on this field; the serial number
                                                // and firmware fields keep the component's default
                                                // height.
                                                fieldBuilder.AddAttribute(93, "Disabled", true);
                                                fieldBuilder.AddAttribute(94, "Value", Model.MachineCode);
                                                // As with the frequency inputs, the assignment
                                                // writes into Model and, through the this receiver,
                                                // triggers a re-render.
                                                fieldBuilder.AddAttribute(95, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.MachineCode = value));
                                                fieldBuilder.AddAttribute(96, "ValueExpression", (Expression<Func<string>>)(() => Model.MachineCode));
                                                fieldBuilder.CloseComponent();
                                            }));
                                            valueColBuilder.CloseComponent();
                                        }));
                                        machineRowBuilder.CloseComponent();
                                    }));
                                    textBuilder.CloseComponent();

                                    // Serial number
                                    textBuilder.OpenComponent<MxRow>(98);
                                    textBuilder.AddAttribute(99, "ChildContent", (RenderFragment)(serialRowBuilder =>
                                    {
                                        // Third row, built like the machine code row and bound to
                                        // Model.SerialNumber.
                                        serialRowBuilder.OpenComponent<MxCol>(100);
                                        serialRowBuilder.AddAttribute(101, "Md", (StringNumber)4);
                                        serialRowBuilder.AddAttribute(102, "ChildContent", (RenderFragment)(labelColBuilder =>
                                        {
                                            labelColBuilder.OpenComponent<MxSubheader>(103);
                                            labelColBuilder.AddAttribute(104, "Style", "justify-content: flex-end;");
                                            labelColBuilder.AddAttribute(105, "ChildContent", (RenderFragment)(labelBuilder =>
                                            {
                                                labelBuilder.AddContent(106, T("SerialNumber"));
                                            }));
                                            labelColBuilder.CloseComponent();
                                        }));
                                        serialRowBuilder.CloseComponent();

                                        serialRowBuilder.OpenComponent<MxCol>(108);
                                        serialRowBuilder.AddAttribute(109, "Md", (StringNumber)6);
                                        serialRowBuilder.AddAttribute(110, "ChildContent", (RenderFragment)(valueColBuilder =>
                                        {
                                            valueColBuilder.OpenComponent<MxSubheader>(111);
                                            valueColBuilder.AddAttribute(112, "Style", "overflow:visible");
                                            valueColBuilder.AddAttribute(113, "ChildContent", (RenderFragment)(fieldBuilder =>
                                            {
                                                fieldBuilder.OpenComponent<MxTextField<string>>(114);
                                                // Unlike the machine code field, neither Label nor
                                                // Dense is passed here, so the component's defaults
                                                // apply.
                                                fieldBuilder.AddAttribute(115, "Disabled", true);
                                                // Shows Model.SerialNumber as it is when this
                                                // fragment runs; a null value is handed to the field
                                                // unchanged.
                                                fieldBuilder.AddAttribute(116, "Value", Model.SerialNumber);
                                                fieldBuilder.AddAttribute(117, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.SerialNumber = value));
                                                fieldBuilder.AddAttribute(118, "ValueExpression", (Expression<Func<string>>)(() => Model.SerialNumber));
                                                fieldBuilder.CloseComponent();
                                            }));
                                            valueColBuilder.CloseComponent();
                                        }));
                                        serialRowBuilder.CloseComponent();
                                    }));
                                    textBuilder.CloseComponent();

                                    // Firmware version
                                    textBuilder.OpenComponent<MxRow>(120);
                                    // Fourth and last row; its label key is "FirmwareVersion" but
                                    // the value comes from Model.SoftVer.
                                    textBuilder.AddAttribute(121, "ChildContent", (RenderFragment)(versionRowBuilder =>
                                    {
                                        versionRowBuilder.OpenComponent<MxCol>(122);
                                        versionRowBuilder.AddAttribute(123, "Md", (StringNumber)4);
                                        versionRowBuilder.AddAttribute(124, "ChildContent", (RenderFragment)(labelColBuilder =>
                                        {
                                            labelColBuilder.OpenComponent<MxSubheader>(125);
                                            labelColBuilder.AddAttribute(126, "Style", "justify-content: flex-end;");
                                            labelColBuilder.AddAttribute(127, "ChildContent", (RenderFragment)(labelBuilder =>
                                            {
                                                labelBuilder.AddContent(128, T("FirmwareVersion"));
                                            }));
                                            labelColBuilder.CloseComponent();
                                        }));
                                        versionRowBuilder.CloseComponent();

                                        versionRowBuilder.OpenComponent<MxCol>(130);
                                        versionRowBuilder.AddAttribute(131, "Md", (StringNumber)6);
                                        versionRowBuilder.AddAttribute(132, "ChildContent", (RenderFragment)(valueColBuilder =>
                                        {
                                            valueColBuilder.OpenComponent<MxSubheader>(133);
                                            valueColBuilder.AddAttribute(134, "Style", "overflow:visible");
                                            valueColBuilder.AddAttribute(135, "ChildContent", (RenderFragment)(fieldBuilder =>
                                            {
                                                fieldBuilder.OpenComponent<MxTextField<string>>(136);
                                                // Disabled like every other field in the panel, so
                                                // the user cannot edit the version.
                                                fieldBuilder.AddAttribute(137, "Disabled", true);
                                                // Binds to SoftVer; ValueChanged and ValueExpression
                                                // below must name the same property for the binding
                                                // to stay consistent.
                                                fieldBuilder.AddAttribute(138, "Value", Model.SoftVer);
                                                fieldBuilder.AddAttribute(139, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.SoftVer = value));
                                                fieldBuilder.AddAttribute(140, "ValueExpression", (Expression<Func<string>>)(() => Model.SoftVer));
                                                fieldBuilder.CloseComponent();
                                            }));
                                            valueColBuilder.CloseComponent();
                                        }));
                                        versionRowBuilder.CloseComponent();
                                    }));
                                    // Closes the firmware row, the last child of the card text
                                    // block.
                                    textBuilder.CloseComponent();
                                }));
                                // Closes the card text block; the detail card then closes, and the
                                // column and rows close in reverse order of opening.
                                infoCardBuilder.CloseComponent();
                            }));
                            infoColBuilder.CloseComponent();
                        }));
                        rowBuilder.CloseComponent();
                    }));
                    outerRowBuilder.CloseComponent();
                }));
                containerBuilder.CloseComponent();
            }));
            // Closes the root container, the only component opened directly on the top-level
            // builder.
            builder.CloseComponent();
        }
    }
}
