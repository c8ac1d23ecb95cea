/*
 * Shows a product image beside a card holding receive and transmit frequency ranges and a software
 * version field, as a routable Blazor page. The page builds its render tree by hand from nested
 * RenderFragment lambdas rather than from Razor markup. OnInitializedAsync runs before the first
 * render, and it sets the image path, builds a list of numeric validation rules, and chooses the
 * Model object that every input binds to. That object is either the RM15_Para passed in as a
 * parameter, a new RM15_Para, or the entry stored under "RM15_ParaData" in
 * CpsHelper.Spec.RM15Cps.RM15_Table, and the stored entry wins when present. Each input reads one
 * Model property and writes it back through a ValueChanged callback, so edits land directly on
 * that shared object.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.RM15
{
    /// <summary>
    /// Registers the component at "/RM15/Info". The route has no parameters, so all displayed data
    /// comes from the Model parameter or from the shared table entry.
    /// </summary>
    [Route("/RM15/Info")]
    public class Info : ProComponentBase
    {
        /// <summary>
        /// Builds the same tree on every render, reading Model each time, so a changed property
        /// shows up on the next render. Each OpenComponent must be matched by a CloseComponent
        /// inside the same fragment. The sequence numbers are fixed per source position so that the
        /// renderer's diff can match frames between renders. They must stay literal constants and
        /// not be computed or reused.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxContainer>(0);
            builder.AddComponentParameter(1, "Fluid", true);
            // The ChildContent fragment is not run here. It runs later, when MxContainer renders
            // its own content, so the lambdas read this.Model at that time rather than at the
            // moment this method runs.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(container =>
            {
                container.OpenComponent<MxRow>(3);
                container.AddAttribute(4, "ChildContent", (RenderFragment)(outerRow =>
                {
                    // A second MxRow sits directly inside the first. This inner row holds both the
                    // image column and the form column.
                    outerRow.OpenComponent<MxRow>(5);
                    outerRow.AddAttribute(6, "ChildContent", (RenderFragment)(innerRow =>
                    {
                        innerRow.OpenComponent<MxCol>(7);
                        // The explicit cast matters because AddComponentParameter takes an object.
                        // A bare int would reach the component unconverted and fail to match a
                        // StringNumber parameter. The same applies to every Cols, Md and Elevation
                        // value below.
                        innerRow.AddComponentParameter(8, "Cols", (StringNumber)3);
                        innerRow.AddAttribute(9, "ChildContent", (RenderFragment)(imageCol =>
                        {
                            imageCol.OpenComponent<MxCard>(10);
                            imageCol.AddComponentParameter(11, "Elevation", (StringNumber)2);
                            imageCol.AddAttribute(12, "ChildContent", (RenderFragment)(imageCard =>
                            {
                                imageCard.OpenComponent<Masa.Blazor.MImage>(13);
                                // ProductImage is assigned in OnInitializedAsync, which completes
                                // before this fragment first runs, so the image gets its path on
                                // the first render.
                                imageCard.AddComponentParameter(14, "Src", ProductImage);
                                // An AspectRatio of 1 keeps the image area square, whatever the
                                // column width.
                                imageCard.AddComponentParameter(15, "AspectRatio", (StringNumber)1);
                                imageCard.AddComponentParameter(16, "Class", "grey lighten-2");
                                imageCard.CloseComponent();
                            }));
                            imageCol.CloseComponent();
                        }));
                        innerRow.CloseComponent();

                        innerRow.OpenComponent<MxCol>(18);
                        // The form column gets 9 grid units against the image column's 3.
                        innerRow.AddComponentParameter(19, "Cols", (StringNumber)9);
                        innerRow.AddAttribute(20, "ChildContent", (RenderFragment)(formCol =>
                        {
                            formCol.OpenComponent<MxCard>(21);
                            // Elevation 0 keeps the form card flat, while the image card uses 2.
                            formCol.AddComponentParameter(22, "Elevation", (StringNumber)0);
                            formCol.AddAttribute(23, "ChildContent", (RenderFragment)(formCard =>
                            {
                                formCard.OpenComponent<MxCardText>(24);
                                formCard.AddAttribute(25, "ChildContent", (RenderFragment)(cardText =>
                                {
                                    // Receive frequency range
                                    cardText.OpenComponent<MxRow>(26);
                                    // Each field row uses the same pattern: a label column of Md 4
                                    // and a value column of Md 6.
                                    cardText.AddAttribute(27, "ChildContent", (RenderFragment)(rxRow =>
                                    {
                                        rxRow.OpenComponent<MxCol>(28);
                                        rxRow.AddComponentParameter(29, "Md", (StringNumber)4);
                                        rxRow.AddAttribute(30, "ChildContent", (RenderFragment)(rxLabelCol =>
                                        {
                                            rxLabelCol.OpenComponent<MxSubheader>(31);
                                            // The flex-end justification pushes the label text
                                            // toward the value column on its right.
                                            rxLabelCol.AddComponentParameter(32, "Style", "justify-content: flex-end;");
                                            rxLabelCol.AddAttribute(33, "ChildContent", (RenderFragment)(label =>
                                            {
                                                label.AddContent(34, T("RxFreq"));
                                            }));
                                            rxLabelCol.CloseComponent();
                                        }));
                                        rxRow.CloseComponent();

                                        rxRow.OpenComponent<MxCol>(36);
                                        rxRow.AddComponentParameter(37, "Md", (StringNumber)6);
                                        rxRow.AddAttribute(38, "ChildContent", (RenderFragment)(rxValueCol =>
                                        {
                                            rxValueCol.OpenComponent<MxSubheader>(39);
                                            // All three subheaders in this column are
                                            // inline-block, which puts the start input, the dash
                                            // and the end input on one line. Only the first one
                                            // carries the extra 16px left padding.
                                            rxValueCol.AddComponentParameter(40, "Style", "overflow:visible;display: inline-block;padding: 0px 5px 0px 16px;");
                                            rxValueCol.AddAttribute(41, "ChildContent", (RenderFragment)(startCell =>
                                            {
                                                // The generic argument decimal? must match the types
                                                // used by Value, ValueChanged and ValueExpression
                                                // below, otherwise the parameters do not line up. A
                                                // null property is passed through as null.
                                                startCell.OpenComponent<MxInput<decimal?>>(42);
                                                startCell.AddComponentParameter(43, "Label", "");
                                                startCell.AddComponentParameter(44, "Type", "number");
                                                startCell.AddComponentParameter(45, "Dense", true);
                                                startCell.AddComponentParameter(46, "SingleLine", true);
                                                startCell.AddComponentParameter(47, "Outlined", true);
                                                // Disabled inputs cannot be typed into, so the
                                                // frequency range is only displayed even though a
                                                // ValueChanged callback is wired.
                                                startCell.AddComponentParameter(48, "Disabled", true);
                                                startCell.AddComponentParameter(49, "Style", "max-width:120px;");
                                                // Value is read from Model on every render.
                                                // Replacing Model, or changing RXFreStart elsewhere,
                                                // therefore changes what this input shows on the
                                                // next render.
                                                startCell.AddComponentParameter(50, "Value", this.Model.RXFreStart);
                                                startCell.AddComponentParameter(51, "ValueChanged",
                                                    EventCallback.Factory.Create<decimal?>(this, value => { this.Model.RXFreStart = value; }));
                                                // ValueExpression names the bound property
                                                // (Model.RXFreStart) so that form and validation
                                                // code can identify the field. It has to point at
                                                // the same property that Value and ValueChanged use.
                                                startCell.AddComponentParameter(52, "ValueExpression",
                                                    (Expression<Func<decimal?>>)(() => this.Model.RXFreStart));
                                                startCell.CloseComponent();
                                            }));
                                            rxValueCol.CloseComponent();

                                            rxValueCol.OpenComponent<MxSubheader>(54);
                                            rxValueCol.AddComponentParameter(55, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
                                            rxValueCol.AddAttribute(56, "ChildContent", (RenderFragment)(dash =>
                                            {
                                                // AddMarkupContent inserts the string as raw markup
                                                // rather than as encoded text. Here it is a single
                                                // dash character placed between the two inputs.
                                                dash.AddMarkupContent(57, "—");
                                            }));
                                            rxValueCol.CloseComponent();

                                            rxValueCol.OpenComponent<MxSubheader>(59);
                                            rxValueCol.AddComponentParameter(60, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
                                            rxValueCol.AddAttribute(61, "ChildContent", (RenderFragment)(endCell =>
                                            {
                                                endCell.OpenComponent<MxInput<decimal?>>(62);
                                                endCell.AddComponentParameter(63, "Label", "");
                                                endCell.AddComponentParameter(64, "Type", "number");
                                                endCell.AddComponentParameter(65, "Dense", true);
                                                endCell.AddComponentParameter(66, "SingleLine", true);
                                                endCell.AddComponentParameter(67, "Outlined", true);
                                                endCell.AddComponentParameter(68, "Disabled", true);
                                                endCell.AddComponentParameter(69, "Style", "max-width:120px;");
                                                // The end of the receive range binds to RXFreEnd in
                                                // the same way, with its own Value, ValueChanged and
                                                // ValueExpression set.
                                                endCell.AddComponentParameter(70, "Value", this.Model.RXFreEnd);
                                                endCell.AddComponentParameter(71, "ValueChanged",
                                                    EventCallback.Factory.Create<decimal?>(this, value => { this.Model.RXFreEnd = value; }));
                                                endCell.AddComponentParameter(72, "ValueExpression",
                                                    (Expression<Func<decimal?>>)(() => this.Model.RXFreEnd));
                                                endCell.CloseComponent();
                                            }));
                                            rxValueCol.CloseComponent();
                                        }));
                                        rxRow.CloseComponent();
                                    }));
                                    cardText.CloseComponent();

                                    // Transmit frequency range
                                    cardText.OpenComponent<MxRow>(74);
                                    // The transmit row mirrors the receive row. It differs only in
                                    // its sequence numbers, the "TxFreq" label key and the bound
                                    // properties TXFreStart and TXFreEnd, so a layout change made
                                    // to one row has to be repeated in the other.
                                    cardText.AddAttribute(75, "ChildContent", (RenderFragment)(txRow =>
                                    {
                                        txRow.OpenComponent<MxCol>(76);
                                        txRow.AddComponentParameter(77, "Md", (StringNumber)4);
                                        txRow.AddAttribute(78, "ChildContent", (RenderFragment)(txLabelCol =>
                                        {
                                            txLabelCol.OpenComponent<MxSubheader>(79);
                                            txLabelCol.AddComponentParameter(80, "Style", "justify-content: flex-end;");
                                            txLabelCol.AddAttribute(81, "ChildContent", (RenderFragment)(label =>
                                            {
                                                label.AddContent(82, T("TxFreq"));
                                            }));
                                            txLabelCol.CloseComponent();
                                        }));
                                        txRow.CloseComponent();

                                        txRow.OpenComponent<MxCol>(84);
                                        txRow.AddComponentParameter(85, "Md", (StringNumber)6);
                                        txRow.AddAttribute(86, "ChildContent", (RenderFragment)(txValueCol =>
                                        {
                                            txValueCol.OpenComponent<MxSubheader>(87);
                                            txValueCol.AddComponentParameter(88, "Style", "overflow:visible;display: inline-block;padding: 0px 5px 0px 16px;");
                                            txValueCol.AddAttribute(89, "ChildContent", (RenderFragment)(startCell =>
                                            {
                                                startCell.OpenComponent<MxInput<decimal?>>(90);
                                                startCell.AddComponentParameter(91, "Label", "");
                                                startCell.AddComponentParameter(92, "Type", "number");
                                                startCell.AddComponentParameter(93, "Dense", true);
                                                startCell.AddComponentParameter(94, "SingleLine", true);
                                                startCell.AddComponentParameter(95, "Outlined", true);
                                                startCell.AddComponentParameter(96, "Disabled", true);
                                                startCell.AddComponentParameter(97, "Style", "max-width:120px;");
                                                // Binds the start of the transmit range to
                                                // TXFreStart. The input is disabled, like the
                                                // receive inputs.
                                                startCell.AddComponentParameter(98, "Value", this.Model.TXFreStart);
                                                startCell.AddComponentParameter(99, "ValueChanged",
                                                    EventCallback.Factory.Create<decimal?>(this, value => { this.Model.TXFreStart = value; }));
                                                startCell.AddComponentParameter(100, "ValueExpression",
                                                    (Expression<Func<decimal?>>)(() => this.Model.TXFreStart));
                                                startCell.CloseComponent();
                                            }));
                                            txValueCol.CloseComponent();

                                            txValueCol.OpenComponent<MxSubheader>(102);
                                            txValueCol.AddComponentParameter(103, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
                                            txValueCol.AddAttribute(104, "ChildContent", (RenderFragment)(dash =>
                                            {
                                                dash.AddMarkupContent(105, "—");
                                            }));
                                            txValueCol.CloseComponent();

                                            txValueCol.OpenComponent<MxSubheader>(107);
                                            txValueCol.AddComponentParameter(108, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
                                            txValueCol.AddAttribute(109, "ChildContent", (RenderFragment)(endCell =>
                                            {
                                                endCell.OpenComponent<MxInput<decimal?>>(110);
                                                endCell.AddComponentParameter(111, "Label", "");
                                                endCell.AddComponentParameter(112, "Type", "number");
                                                endCell.AddComponentParameter(113, "Dense", true);
                                                endCell.AddComponentParameter(114, "SingleLine", true);
                                                endCell.AddComponentParameter(115, "Outlined", true);
                                                endCell.AddComponentParameter(116, "Disabled", true);
                                                endCell.AddComponentParameter(117, "Style", "max-width:120px;");
                                                // Binds the end of the transmit range to TXFreEnd.
                                                endCell.AddComponentParameter(118, "Value", this.Model.TXFreEnd);
                                                endCell.AddComponentParameter(119, "ValueChanged",
                                                    EventCallback.Factory.Create<decimal?>(this, value => { this.Model.TXFreEnd = value; }));
                                                endCell.AddComponentParameter(120, "ValueExpression",
                                                    (Expression<Func<decimal?>>)(() => this.Model.TXFreEnd));
                                                endCell.CloseComponent();
                                            }));
                                            txValueCol.CloseComponent();
                                        }));
                                        txRow.CloseComponent();
                                    }));
                                    cardText.CloseComponent();

                                    // Software version
                                    cardText.OpenComponent<MxRow>(122);
                                    // The version row is the only field on the page without
                                    // Disabled. Its input sets none of Type, Outlined or
                                    // SingleLine, so MxInput's own defaults apply.
                                    cardText.AddAttribute(123, "ChildContent", (RenderFragment)(versionRow =>
                                    {
                                        versionRow.OpenComponent<MxCol>(124);
                                        versionRow.AddComponentParameter(125, "Md", (StringNumber)4);
                                        versionRow.AddAttribute(126, "ChildContent", (RenderFragment)(versionLabelCol =>
                                        {
                                            versionLabelCol.OpenComponent<MxSubheader>(127);
                                            versionLabelCol.AddComponentParameter(128, "Style", "justify-content: flex-end;");
                                            versionLabelCol.AddAttribute(129, "ChildContent", (RenderFragment)(label =>
                                            {
                                                label.AddContent(130, T("SoftwareVersion"));
                                            }));
                                            versionLabelCol.CloseComponent();
                                        }));
                                        versionRow.CloseComponent();

                                        versionRow.OpenComponent<MxCol>(132);
                                        versionRow.AddComponentParameter(133, "Md", (StringNumber)6);
                                        versionRow.AddAttribute(134, "ChildContent", (RenderFragment)(versionValueCol =>
                                        {
                                            versionValueCol.OpenComponent<MxSubheader>(135);
                                            versionValueCol.AddComponentParameter(136, "Style", "overflow:visible");
                                            versionValueCol.AddAttribute(137, "ChildContent", (RenderFragment)(versionCell =>
                                            {
                                                // A string input, so its Value, ValueChanged and
                                                // ValueExpression are all string-typed.
                                                versionCell.OpenComponent<MxInput<string>>(138);
                                                versionCell.AddComponentParameter(139, "Dense", true);
                                                versionCell.AddComponentParameter(140, "Value", this.Model.SoftVer);
                                                versionCell.AddComponentParameter(141, "ValueChanged",
                                                    EventCallback.Factory.Create<string>(this, value => { this.Model.SoftVer = value; }));
                                                versionCell.AddComponentParameter(142, "ValueExpression",
                                                    (Expression<Func<string>>)(() => this.Model.SoftVer));
                                                versionCell.CloseComponent();
                                            }));
                                            versionValueCol.CloseComponent();
                                        }));
                                        versionRow.CloseComponent();
                                    }));
                                    cardText.CloseComponent();
                                }));
                                formCard.CloseComponent();
                            }));
                            formCol.CloseComponent();
                        }));
                        innerRow.CloseComponent();
                    }));
                    outerRow.CloseComponent();
                }));
                container.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// This can be supplied by a parent component. OnInitializedAsync may replace it with the
        /// table entry, and BuildRenderTree dereferences it, so it must not be null when rendering
        /// starts.
        /// </summary>
        [Parameter]
        public RM15_Para Model { get; set; }
        /// <summary>
        /// This is a plain private property rather than a parameter, so only OnInitializedAsync
        /// sets it.
        /// </summary>
        private string ProductImage { get; set; }

        /// <summary>
        /// Validators for a decimal? value. Each returns true when the value passes, or otherwise
        /// the result of T for a message key, converted to StringBoolean.
        /// </summary>
        IEnumerable<Func<decimal?, StringBoolean>> rules { get; set; }

        /// <summary>
        /// Runs before the first render. BuildRenderTree depends on both Model and ProductImage,
        /// and this is the method that prepares them.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            ProductImage = "img/spec/RM15.png";
            // Both branches of each conditional convert to StringBoolean, the lambda's return
            // type. Worked cases: a null value fails the first rule with T("Required"). In the
            // second rule a null value makes the lifted comparison null >= 100 false, so it
            // returns T("Min3characters"). A value of 99.5 also gets T("Min3characters"), while
            // 150 passes both rules.
            rules = new List<Func<decimal?, StringBoolean>>()
            {
                (value) => value.HasValue ? true : T("Required"),
                (value) => value >= 100 ? true : T("Min3characters"),
            };

            // Guarantees a non-null Model even when no parent passed one, so the property reads in
            // BuildRenderTree cannot hit null. Because ?? is applied to a value declared as
            // RM15_Para, RM15_Para must be a reference type.
            Model = Model ?? new RM15_Para();
            // The pattern match succeeds only when the stored entry is an RM15_Para. If the entry
            // is null or of another type, the Model chosen on the line above stays in place.
            if (CpsHelper.Spec.RM15Cps.RM15_Table["RM15_ParaData"] is RM15_Para rm15p)
            {
                // Takes the table's instance itself rather than a copy. The bindings therefore
                // read and write the same object that the table holds.
                Model = rm15p;
            }

            // Returning the base task keeps whatever initialization ProComponentBase performs.
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Properties marked [Inject] are filled by the dependency injection container when the
        /// component is created, before OnInitializedAsync runs.
        /// </summary>
        [Inject]
        UtilService UtilSer { get; set; }
        [Inject]
        AvaloniaFileService FileService { get; set; }
        [Inject]
        Masa.Blazor.IPopupService PopupService { get; set; }
        /// <summary>
        /// The service is generic over VMMsgData, so it handles messages of that type.
        /// </summary>
        [Inject]
        Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        NavigationManager NavMan { get; set; }
        /// <summary>
        /// Injected the same way as the services above, so it is also available by the time
        /// OnInitializedAsync runs.
        /// </summary>
        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }

        /// <summary>
        /// Injected the same way as the session storage service above.
        /// </summary>
        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }
    }
}
