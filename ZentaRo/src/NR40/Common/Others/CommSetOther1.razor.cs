/*
 * Renders a card of relay and roaming settings. Its selects, autocompletes and switches are
 * two-way bound to an NR40_CommSetOther object, which is taken from the shared NR40Cps table when
 * one is stored there, so edits land directly in that entry. OnInitializedAsync has no await
 * before its last line, so the Model swap and the filling of every option list finish before the
 * first render. The same method also reads the roaming list, a RadioTypeOption1 byte and the
 * frequency ranges of the radio info entry from the table. GetNumStr trims a frequency string to
 * five decimals. ValidateRxNum checks the typed VHF minimum against the first frequency range,
 * moves it to a multiple of 5000 Hz when it is not already on a 6250, 5000 or 2500 Hz step, and
 * writes it back in 10 Hz units.
 */
#pragma warning disable 1591

namespace ZentaRo.Pages.NR40.Common.Others
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using BlazorComponent;
    using ZentaRo.Model.Spec;
    using ZentaRo.Model.VM;
    using ZentaRo.Services;

    /// <summary>
    /// The page answers the "/NR40/CommSetOther1" path. Blazor route matching ignores letter case,
    /// so "/nr40/commsetother1" reaches the same component.
    /// </summary>
    [global::Microsoft.AspNetCore.Components.RouteAttribute("/NR40/CommSetOther1")]
    public class CommSetOther1 : Mxl.Web.Global.ProComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds the card with rows of a label on the left and its control on the right, each
        /// control two-way bound to a Model property. Blazor diffs the render tree by these
        /// sequence numbers, so each must stay constant and unique within this method.
        /// </summary>
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The card is the single root element. It holds a title strip and a text body, and
            // every other element of the page is nested inside them through ChildContent
            // fragments.
            __builder.OpenComponent<Mxl.Web.Components.MxCard>(0);
            // ChildContent is a RenderFragment whose lambda receives its own builder. Everything
            // the card shows is added through that inner builder, not the outer one.
            __builder.AddAttribute(1, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The actions strip only carries the card title. It has no buttons, so nothing on
                // this page saves or resets the Model; changes go straight into whatever object
                // Model points at.
                __builder2.OpenComponent<Mxl.Web.Components.MxCardActions>(2);
                __builder2.AddAttribute(3, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // The title goes through T, so the shown heading follows the current
                    // translation of the "中继功能" key.
                    __builder3.AddContent(4, 
#nullable restore
#line (4,30)-(4,34) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
                T("中继功能")

#line default
#line hidden
#nullable disable
                     );
                }
                ));
                __builder2.CloseComponent();
                // These markup calls add only whitespace text between sibling components. They
                // take sequence numbers like any other frame, so removing one means the numbers
                // after it no longer line up with the diff of the previous render.
                __builder2.AddMarkupContent(5, "\r\n    ");
                // The body holds seven MxRow rows in a fixed order. Each row pairs labels on the
                // left with controls on the right.
                __builder2.OpenComponent<Mxl.Web.Components.MxCardText>(6);
                __builder2.AddAttribute(7, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // The first row carries the two AutoRelay settings. Widths at Md are label 2,
                    // select 4, label 2 and select 4, which together fill 12 columns.
                    __builder3.OpenComponent<Mxl.Web.Components.MxRow>(8);
                    // TypeCheck returns its argument unchanged. It only fixes the expression's
                    // type to StringEnum<AlignTypes>, so AlignTypes.Center is converted to that
                    // wrapper before it reaches the row.
                    __builder3.AddComponentParameter(9, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringEnum<BlazorComponent.AlignTypes>>(
#nullable restore
#line (39,45)-(39,58) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
AlignTypes.Center

#line default
#line hidden
#nullable disable
                    ));
                    // The row's columns are added inside this fragment, so their sequence numbers
                    // belong to the fragment's own builder.
                    __builder3.AddAttribute(10, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // Every label column in this card has the same shape: an MxCol of Md 2 and
                        // Sm 12 holding one MxSubheader with translated text.
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(11);
                        // The width 2 arrives as a StringNumber built from the int. Changing it
                        // here changes only this column, because every column sets its own widths.
                        __builder4.AddComponentParameter(12, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (41,49)-(41,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        // With Sm 12, the column takes the full row width at the small breakpoint,
                        // so on narrow screens each label sits on its own line above its control.
                        __builder4.AddComponentParameter(13, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (41,58)-(41,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(14, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // The subheader renders the label text. It is used here for its
                            // styling, not as a section heading.
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(15);
                            // flex-end pushes the label to the right edge of its column, next to
                            // the control. nowrap keeps long translated labels on one line, so
                            // they can overflow the column instead of wrapping.
                            __builder5.AddComponentParameter(16, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(17, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // The "自动中继 A" key goes through T, and so does every label in this
                                // card.
                                __builder6.AddContent(18, 
#nullable restore
#line (42,81)-(42,88) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("自动中继 A")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(19, "\r\n            ");
                        // Control columns are Md 4, twice the width of the label columns, and they
                        // drop to full width at Sm.
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(20);
                        __builder4.AddComponentParameter(21, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (43,49)-(43,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(22, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (43,58)-(43,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(23, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // Every select binds a nullable int through ItemValue r.Id. A stored
                            // value that matches no Id in the items list shows as an empty
                            // selection.
                            __builder5.OpenComponent<Mxl.Web.Components.MxSelect<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(24);
                            // AutoRelay A offers the three entries of AutoRelayList1, with Ids 0,
                            // 1 and 2. This list is built by the field initializer and is never
                            // replaced, so it is ready before OnInitializedAsync runs.
                            __builder5.AddComponentParameter(25, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (44,51)-(44,68) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
AutoRelayList1

#line default
#line hidden
#nullable disable
                            ));
                            // Outlined draws the select with a border. Every select and
                            // autocomplete in this card passes true.
                            __builder5.AddComponentParameter(26, "Outlined", 
#nullable restore
#line (44,52)-(44,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            // The width limits keep the select between 150 and 300 pixels wide,
                            // whatever width the Md 4 column gives it.
                            __builder5.AddComponentParameter(27, "Style", "max-width:300px;min-width:150px;");
                            // An empty Label leaves the control without floating label text; the
                            // subheader column beside it carries the caption.
                            __builder5.AddComponentParameter(28, "Label", "");
                            // The entry names are translation keys. For example, the entry with Id
                            // 1 shows T("正差频"), not the raw key.
                            __builder5.AddComponentParameter(29, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (46,51)-(46,64) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => T(r.Name)

#line default
#line hidden
#nullable disable
                            ));
                            // The select reports and accepts the entry's Id, not the entry object.
                            // So Model.AutoRelay_A only ever receives 0, 1, 2 or null.
                            __builder5.AddComponentParameter(30, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (47,52)-(47,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // The current value is read from Model on every render. After
                            // OnInitializedAsync has swapped Model, this reads from the object
                            // stored in the table.
                            __builder5.AddComponentParameter(31, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (48,47)-(48,65) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.AutoRelay_A

#line default
#line hidden
#nullable disable
                            ));
                            // CreateInferredEventCallback wraps the setter lambda, with the
                            // current value only guiding type inference. Creating the callback
                            // with this as receiver makes the page re-render after the assignment,
                            // so the new value flows back into Value.
                            __builder5.AddComponentParameter(32, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.AutoRelay_A = __value, Model.AutoRelay_A))));
                            // ValueExpression names the bound property, so the select can identify
                            // its field the same way a @bind-Value pair would. It has to point at
                            // the same member the setter writes.
                            __builder5.AddComponentParameter(33, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (48,47)-(48,65) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.AutoRelay_A

#line default
#line hidden
#nullable disable
                            ));
                            // Closing the select ends its frame range. Every Open call in this
                            // method is matched by a Close call on the same builder.
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(34, "\r\n            ");
                        // The second label column of the first row repeats the layout of the first
                        // one, with its own sequence numbers 35 to 42.
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(35);
                        __builder4.AddComponentParameter(36, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (51,49)-(51,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(37, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (51,58)-(51,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(38, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(39);
                            __builder5.AddComponentParameter(40, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(41, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // Label for the B side. It pairs with the select that writes
                                // Model.AutoRelay_B.
                                __builder6.AddContent(42, 
#nullable restore
#line (52,81)-(52,88) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("自动中继 B")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(43, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(44);
                        __builder4.AddComponentParameter(45, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (53,49)-(53,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(46, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (53,58)-(53,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(47, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // AutoRelay B uses the same AutoRelayList1 as side A. Both selects
                            // read the same list instance but write separate Model properties.
                            __builder5.OpenComponent<Mxl.Web.Components.MxSelect<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(48);
                            __builder5.AddComponentParameter(49, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (54,51)-(54,68) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
AutoRelayList1

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(50, "Outlined", 
#nullable restore
#line (54,69)-(54,77) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(51, "Style", "max-width:300px;min-width:150px;");
                            __builder5.AddComponentParameter(52, "Label", "");
                            __builder5.AddComponentParameter(53, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (56,51)-(56,64) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => T(r.Name)

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(54, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (57,52)-(57,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // AutoRelay_B is read here. A stored value such as 3 matches none of
                            // the Ids 0 to 2 and shows a blank select.
                            __builder5.AddComponentParameter(55, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (58,47)-(58,65) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.AutoRelay_B

#line default
#line hidden
#nullable disable
                            ));
                            // This setter writes AutoRelay_B only. Changing the B select leaves
                            // AutoRelay_A untouched, even though both selects share one item list.
                            __builder5.AddComponentParameter(56, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.AutoRelay_B = __value, Model.AutoRelay_B))));
                            __builder5.AddComponentParameter(57, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (58,47)-(58,65) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.AutoRelay_B

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(58, "\r\n        ");
                    // The second row holds the UHF and VHF AutoRelay selects, laid out 2 + 4 + 2 +
                    // 4, so it also fills 12 columns.
                    __builder3.OpenComponent<Mxl.Web.Components.MxRow>(59);
                    __builder3.AddComponentParameter(60, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringEnum<BlazorComponent.AlignTypes>>(
#nullable restore
#line (63,45)-(63,58) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
AlignTypes.Center

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddAttribute(61, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(62);
                        __builder4.AddComponentParameter(63, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (65,49)-(65,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(64, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (65,58)-(65,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(65, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(66);
                            __builder5.AddComponentParameter(67, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(68, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // The UHF label key includes the bracketed band name, so the
                                // translation must carry the same brackets to show them.
                                __builder6.AddContent(69, 
#nullable restore
#line (66,81)-(66,96) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("自动中继[UHF]")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(70, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(71);
                        __builder4.AddComponentParameter(72, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (67,49)-(67,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(73, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (67,58)-(67,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(74, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSelect<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(75);
                            // AutoRelayList2 is replaced by a new list in OnInitializedAsync.
                            // Because that happens before the first render, this parameter already
                            // sees the three entries with Ids 0, 1 and 2.
                            __builder5.AddComponentParameter(76, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (68,51)-(68,68) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
AutoRelayList2

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(77, "Outlined", 
#nullable restore
#line (68,69)-(68,77) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(78, "Style", "max-width:300px;min-width:150px;");
                            __builder5.AddComponentParameter(79, "Label", "");
                            // The offset lists show Name as it is, without T(), because these
                            // labels are built in OnInitializedAsync.
                            __builder5.AddComponentParameter(80, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (70,51)-(70,95) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Name

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(81, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (70,101)-(70,109) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // AutoRelay_UHF holds 0 for the off entry, 1 for "600.00KHz" and 2 for
                            // "5.00000MHz".
                            __builder5.AddComponentParameter(82, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (71,47)-(71,66) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.AutoRelay_UHF

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(83, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.AutoRelay_UHF = __value, Model.AutoRelay_UHF))));
                            __builder5.AddComponentParameter(84, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (71,47)-(71,66) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.AutoRelay_UHF

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(85, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(86);
                        __builder4.AddComponentParameter(87, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (74,49)-(74,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(88, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (74,58)-(74,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(89, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(90);
                            __builder5.AddComponentParameter(91, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(92, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(93, 
#nullable restore
#line (75,81)-(75,96) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("自动中继[VHF]")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(94, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(95);
                        __builder4.AddComponentParameter(96, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (76,49)-(76,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(97, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (76,58)-(76,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(98, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSelect<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(99);
                            // The VHF select reads the same AutoRelayList2 instance as the UHF
                            // select. Replacing that list in OnInitializedAsync changes the
                            // options of both.
                            __builder5.AddComponentParameter(100, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (77,51)-(77,68) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
AutoRelayList2

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(101, "Outlined", 
#nullable restore
#line (77,69)-(77,77) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(102, "Style", "max-width:300px;min-width:150px;");
                            __builder5.AddComponentParameter(103, "Label", "");
                            __builder5.AddComponentParameter(104, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (79,51)-(79,95) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Name

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(105, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (79,101)-(79,109) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // AutoRelay_VHF uses the same Id scheme as UHF: 0, 1 or 2, with null
                            // or any other number left blank.
                            __builder5.AddComponentParameter(106, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (80,47)-(80,66) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.AutoRelay_VHF

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(107, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.AutoRelay_VHF = __value, Model.AutoRelay_VHF))));
                            __builder5.AddComponentParameter(108, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (80,47)-(80,66) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.AutoRelay_VHF

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(109, "\r\n        ");
                    // The third row adds up as label 2 + switch 1 + spacer 3 + label 2 + select 4
                    // = 12. The spacer keeps the detection time label aligned with the right-hand
                    // labels of the rows above.
                    __builder3.OpenComponent<Mxl.Web.Components.MxRow>(110);
                    __builder3.AddComponentParameter(111, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringEnum<BlazorComponent.AlignTypes>>(
#nullable restore
#line (86,45)-(86,58) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
AlignTypes.Center

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddAttribute(112, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(113);
                        __builder4.AddComponentParameter(114, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (88,49)-(88,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(115, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (88,58)-(88,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(116, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(117);
                            __builder5.AddComponentParameter(118, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(119, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // Caption for the switch that turns timed relay detection on or
                                // off.
                                __builder6.AddContent(120, 
#nullable restore
#line (89,81)-(89,98) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("定时中继检测")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(121, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(122);
                        // The switch column is only 1 wide at Md. That is enough for a toggle but
                        // not for text.
                        __builder4.AddComponentParameter(123, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (90,49)-(90,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
1

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(124, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (90,58)-(90,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(125, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            #nullable restore
#line (91,17)-(97,19) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
                // The helper receives the switch's sequence number 126 and the numbers 127 to 131
                // for its five parameters. Its generic type is inferred from
                // Model.TimedRelayDetection, and the callback is created as EventCallback<bool>.
                __Blazor.ZentaRo.Pages.NR40.Common.Others.CommSetOther1.TypeInference.CreateMxSwitch_0(__builder5, 126, 127, "blue darken-4", 128, "#E5E6EB", 129, 
#nullable restore
#line (93,36)-(93,65) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.TimedRelayDetection

#line default
#line hidden
#nullable disable
                , 130, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
#nullable restore
#line (94,51)-(94,63) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
__value => Model.TimedRelayDetection = __value, Model.TimedRelayDetection

#line default
#line hidden
#nullable disable
                )), 131, 
#nullable restore
#line (95,27)-(95,88) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.TimedRelayDetection

#line default
#line hidden
#nullable disable
                );
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(132, "\r\n            ");
                        // This column has widths but no ChildContent, so it renders empty and only
                        // takes up grid space.
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(133);
                        __builder4.AddComponentParameter(134, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (99,49)-(99,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
3

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(135, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (99,58)-(99,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        // The spacer closes right after its two width parameters. Adding content
                        // to it would need new sequence numbers that are not used elsewhere in the
                        // method.
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(136, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(137);
                        __builder4.AddComponentParameter(138, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (100,49)-(100,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(139, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (100,58)-(100,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(140, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(141);
                            __builder5.AddComponentParameter(142, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(143, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // The "[s]" in the key marks the unit shown to the user. The Ids
                                // of DetectionTimeList equal those seconds.
                                __builder6.AddContent(144, 
#nullable restore
#line (101,81)-(101,96) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("检测时间[s]")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(145, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(146);
                        __builder4.AddComponentParameter(147, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (102,49)-(102,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(148, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (102,58)-(102,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(149, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSelect<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(150);
                            // DetectionTimeList starts empty and is filled in OnInitializedAsync
                            // with the ten values from 5 to 50.
                            __builder5.AddComponentParameter(151, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (103,51)-(103,73) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
DetectionTimeList

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(152, "Outlined", 
#nullable restore
#line (103,74)-(103,82) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(153, "Style", "max-width:300px;min-width:150px;");
                            __builder5.AddComponentParameter(154, "Label", "");
                            __builder5.AddComponentParameter(155, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (105,51)-(105,64) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => T(r.Name)

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(156, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (106,52)-(106,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // DetectionTime holds the seconds directly, so a stored 15 selects the
                            // "15" entry, while 12, being no multiple of 5, shows blank.
                            __builder5.AddComponentParameter(157, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (107,47)-(107,63) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.DetectionTime

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(158, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.DetectionTime = __value, Model.DetectionTime))));
                            __builder5.AddComponentParameter(159, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (107,47)-(107,63) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.DetectionTime

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(160, "\r\n        ");
                    // The fourth row holds the reconnection count and the out-of-range tone, laid
                    // out 2 + 4 + 2 + 4.
                    __builder3.OpenComponent<Mxl.Web.Components.MxRow>(161);
                    __builder3.AddComponentParameter(162, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringEnum<BlazorComponent.AlignTypes>>(
#nullable restore
#line (110,45)-(110,58) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
AlignTypes.Center

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddAttribute(163, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(164);
                        __builder4.AddComponentParameter(165, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (112,49)-(112,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(166, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (112,58)-(112,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(167, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(168);
                            __builder5.AddComponentParameter(169, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(170, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // Caption for the reconnection count select on the left of the
                                // fourth row.
                                __builder6.AddContent(171, 
#nullable restore
#line (113,81)-(113,96) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("中继重连次数")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(172, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(173);
                        __builder4.AddComponentParameter(174, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (114,49)-(114,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(175, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (114,58)-(114,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(176, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSelect<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(177);
                            // ReconnectionList holds only 1, 2 and 3, each with an Id equal to its
                            // count. A stored 0 therefore shows blank.
                            __builder5.AddComponentParameter(178, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (115,51)-(115,70) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
ReconnectionList

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(179, "Outlined", 
#nullable restore
#line (115,71)-(115,79) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(180, "Style", "max-width:300px;min-width:150px;");
                            // Unlike the other selects in this card, this one is given no Label
                            // parameter, so the component's own default label applies.
                            __builder5.AddComponentParameter(181, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (117,51)-(117,64) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => T(r.Name)

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(182, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (118,52)-(118,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // RelayReconnectionTimes receives 1, 2 or 3 from this select, or keeps
                            // whatever was stored if the user never changes it.
                            __builder5.AddComponentParameter(183, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (119,47)-(119,72) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.RelayReconnectionTimes

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(184, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.RelayReconnectionTimes = __value, Model.RelayReconnectionTimes))));
                            __builder5.AddComponentParameter(185, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (119,47)-(119,72) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.RelayReconnectionTimes

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(186, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(187);
                        __builder4.AddComponentParameter(188, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (122,49)-(122,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(189, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (122,58)-(122,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(190, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(191);
                            __builder5.AddComponentParameter(192, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(193, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // Caption for the tone played when the relay is out of range.
                                __builder6.AddContent(194, 
#nullable restore
#line (123,81)-(123,99) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("中继超范围提示音")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(195, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(196);
                        __builder4.AddComponentParameter(197, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (124,49)-(124,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(198, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (124,58)-(124,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(199, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSelect<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(200);
                            // RelayOutRangeToneList is a fixed field list, and its names go
                            // through T when shown.
                            __builder5.AddComponentParameter(201, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (125,51)-(125,74) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
RelayOutRangeToneList

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(202, "Outlined", 
#nullable restore
#line (125,75)-(125,83) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(203, "Style", "max-width:300px;min-width:150px;");
                            __builder5.AddComponentParameter(204, "Label", "");
                            __builder5.AddComponentParameter(205, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (127,51)-(127,64) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => T(r.Name)

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(206, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (128,52)-(128,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // The tone Ids run 1 to 3, so a stored 0 shows no selection, while 1
                            // shows the "关闭" entry.
                            __builder5.AddComponentParameter(207, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (129,47)-(129,71) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.RelayOutRangeTone

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(208, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.RelayOutRangeTone = __value, Model.RelayOutRangeTone))));
                            __builder5.AddComponentParameter(209, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (129,47)-(129,71) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.RelayOutRangeTone

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(210, "\r\n        ");
                    // The fifth row is laid out as label 2 + select 4 + label 2 + switch 1 +
                    // spacer 3 = 12. The switch and spacer sit on the right, opposite to the third
                    // row.
                    __builder3.OpenComponent<Mxl.Web.Components.MxRow>(211);
                    __builder3.AddComponentParameter(212, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringEnum<BlazorComponent.AlignTypes>>(
#nullable restore
#line (132,45)-(132,58) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
AlignTypes.Center

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddAttribute(213, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(214);
                        __builder4.AddComponentParameter(215, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (134,49)-(134,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(216, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (134,58)-(134,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(217, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(218);
                            __builder5.AddComponentParameter(219, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(220, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // Caption for the HeavyEdgeCount select, which takes counts from 1
                                // to 10.
                                __builder6.AddContent(221, 
#nullable restore
#line (135,81)-(135,96) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("中继重边次数")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(222, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(223);
                        __builder4.AddComponentParameter(224, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (136,49)-(136,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(225, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (136,58)-(136,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(226, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSelect<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(227);
                            // HeavyEdgeCountList is filled in OnInitializedAsync with Ids equal to
                            // the shown count.
                            __builder5.AddComponentParameter(228, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (137,51)-(137,73) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
HeavyEdgeCountList

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(229, "Outlined", 
#nullable restore
#line (137,74)-(137,82) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(230, "Style", "max-width:300px;min-width:150px;");
                            __builder5.AddComponentParameter(231, "Label", "");
                            __builder5.AddComponentParameter(232, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (139,51)-(139,64) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => T(r.Name)

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(233, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (140,52)-(140,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // HeavyEdgeCount is read from the Model. A value above 10 matches no
                            // entry and shows blank.
                            __builder5.AddComponentParameter(234, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (141,47)-(141,69) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.HeavyEdgeCount

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(235, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.HeavyEdgeCount = __value, Model.HeavyEdgeCount))));
                            __builder5.AddComponentParameter(236, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (141,47)-(141,69) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.HeavyEdgeCount

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(237, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(238);
                        __builder4.AddComponentParameter(239, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (144,49)-(144,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(240, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (144,58)-(144,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(241, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(242);
                            __builder5.AddComponentParameter(243, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(244, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // Caption for the automatic roaming switch in the same row.
                                __builder6.AddContent(245, 
#nullable restore
#line (145,81)-(145,96) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("自动漫游")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(246, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(247);
                        __builder4.AddComponentParameter(248, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (146,49)-(146,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
1

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(249, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (146,58)-(146,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(250, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            #nullable restore
#line (147,17)-(153,19) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
                // Second switch helper, with sequence numbers 251 to 256, bound to
                // Model.AutoRoaming. It takes the same colour strings as the first switch.
                __Blazor.ZentaRo.Pages.NR40.Common.Others.CommSetOther1.TypeInference.CreateMxSwitch_1(__builder5, 251, 252, "blue darken-4", 253, "#E5E6EB", 254, 
#nullable restore
#line (149,36)-(149,59) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.AutoRoaming

#line default
#line hidden
#nullable disable
                , 255, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
#nullable restore
#line (150,51)-(150,57) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
__value => Model.AutoRoaming = __value, Model.AutoRoaming

#line default
#line hidden
#nullable disable
                )), 256, 
#nullable restore
#line (151,27)-(151,82) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.AutoRoaming

#line default
#line hidden
#nullable disable
                );
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(257, "\r\n            ");
                        // Trailing spacer of width 3. It fills the row to 12 columns after the
                        // 1-wide switch.
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(258);
                        __builder4.AddComponentParameter(259, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (155,49)-(155,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
3

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(260, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (155,58)-(155,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        // The spacer is closed without content, like the one in the third row.
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(261, "\r\n        ");
                    // The sixth row pairs the start condition of timed roaming with the roaming
                    // timer, laid out 2 + 4 + 2 + 4.
                    __builder3.OpenComponent<Mxl.Web.Components.MxRow>(262);
                    __builder3.AddComponentParameter(263, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringEnum<BlazorComponent.AlignTypes>>(
#nullable restore
#line (158,45)-(158,58) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
AlignTypes.Center

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddAttribute(264, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(265);
                        __builder4.AddComponentParameter(266, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (160,49)-(160,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(267, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (160,58)-(160,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(268, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(269);
                            __builder5.AddComponentParameter(270, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(271, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // Caption for the roaming start condition select.
                                __builder6.AddContent(272, 
#nullable restore
#line (161,81)-(161,103) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("定时漫游启动条件")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(273, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(274);
                        __builder4.AddComponentParameter(275, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (162,49)-(162,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(276, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (162,58)-(162,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(277, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSelect<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(278);
                            // StartConditionsList has two entries, with Ids 0 and 1.
                            __builder5.AddComponentParameter(279, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (163,51)-(163,75) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
StartConditionsList

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(280, "Outlined", 
#nullable restore
#line (163,76)-(163,84) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(281, "Style", "max-width:300px;min-width:150px;");
                            __builder5.AddComponentParameter(282, "Label", "");
                            __builder5.AddComponentParameter(283, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (165,51)-(165,64) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => T(r.Name)

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(284, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (166,52)-(166,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // StartConditions is 0 or 1 after a user choice. Other stored numbers
                            // show blank.
                            __builder5.AddComponentParameter(285, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (167,47)-(167,69) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.StartConditions

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(286, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.StartConditions = __value, Model.StartConditions))));
                            __builder5.AddComponentParameter(287, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (167,47)-(167,69) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.StartConditions

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(288, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(289);
                        __builder4.AddComponentParameter(290, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (170,49)-(170,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(291, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (170,58)-(170,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(292, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(293);
                            __builder5.AddComponentParameter(294, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(295, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // The "[m]" in the key marks minutes as the unit of the timer.
                                __builder6.AddContent(296, 
#nullable restore
#line (171,81)-(171,97) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("漫游定时[m]")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(297, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(298);
                        __builder4.AddComponentParameter(299, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (172,49)-(172,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(300, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (172,58)-(172,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(301, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSelect<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(302);
                            // RoamingTimingList is built in OnInitializedAsync with eight entries,
                            // 1 to 8.
                            __builder5.AddComponentParameter(303, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (173,51)-(173,72) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
RoamingTimingList

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(304, "Outlined", 
#nullable restore
#line (173,73)-(173,81) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(305, "Style", "max-width:300px;min-width:150px;");
                            __builder5.AddComponentParameter(306, "Label", "");
                            __builder5.AddComponentParameter(307, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (175,51)-(175,64) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => T(r.Name)

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(308, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (176,52)-(176,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // RoamingTiming holds the minutes directly, so a stored 8 shows "8".
                            __builder5.AddComponentParameter(309, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (177,47)-(177,65) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.RoamingTiming

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(310, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.RoamingTiming = __value, Model.RoamingTiming))));
                            __builder5.AddComponentParameter(311, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (177,47)-(177,65) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.RoamingTiming

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(312, "\r\n        ");
                    // The last row holds the effective wait time and the roaming list choice. Both
                    // use autocompletes, laid out 2 + 4 + 2 + 4.
                    __builder3.OpenComponent<Mxl.Web.Components.MxRow>(313);
                    __builder3.AddComponentParameter(314, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringEnum<BlazorComponent.AlignTypes>>(
#nullable restore
#line (180,45)-(180,58) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
AlignTypes.Center

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddAttribute(315, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(316);
                        __builder4.AddComponentParameter(317, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (182,49)-(182,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(318, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (182,58)-(182,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(319, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(320);
                            __builder5.AddComponentParameter(321, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(322, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // Caption for the wait time; "[s]" in the key marks seconds.
                                __builder6.AddContent(323, 
#nullable restore
#line (183,81)-(183,102) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("漫游有效等待时间[s]")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(324, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(325);
                        __builder4.AddComponentParameter(326, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (184,49)-(184,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(327, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (184,58)-(184,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(328, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // The waiting time is bound to the Id, not the seconds shown. See the
                            // one-higher Ids built in OnInitializedAsync.
                            __builder5.OpenComponent<Mxl.Web.Components.MxAutocomplete<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(329);
                            // An autocomplete is used in place of a select, with the same Items,
                            // ItemText, ItemValue and binding parameters. WaitTimeList has 31
                            // entries, which makes a typed filter useful.
                            __builder5.AddComponentParameter(330, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (185,51)-(185,64) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
WaitTimeList

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(331, "Outlined", 
#nullable restore
#line (185,65)-(185,73) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(332, "Style", "max-width:300px;min-width:150px;");
                            __builder5.AddComponentParameter(333, "Label", "");
                            __builder5.AddComponentParameter(334, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (187,51)-(187,64) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => T(r.Name)

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(335, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (188,52)-(188,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // EffectiveWaitTime receives the chosen entry's Id, from 0 to 30.
                            __builder5.AddComponentParameter(336, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (189,47)-(189,73) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.EffectiveWaitTime

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(337, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.EffectiveWaitTime = __value, Model.EffectiveWaitTime))));
                            __builder5.AddComponentParameter(338, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (189,47)-(189,73) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.EffectiveWaitTime

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(339, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(340);
                        __builder4.AddComponentParameter(341, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (192,49)-(192,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
2

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(342, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (192,58)-(192,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(343, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Mxl.Web.Components.MxSubheader>(344);
                            __builder5.AddComponentParameter(345, "Style", "justify-content: flex-end;white-space:nowrap");
                            __builder5.AddAttribute(346, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // Caption for the autocomplete that chooses one of the stored
                                // roaming lists.
                                __builder6.AddContent(347, 
#nullable restore
#line (193,81)-(193,94) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
T("漫游列表")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(348, "\r\n            ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxCol>(349);
                        __builder4.AddComponentParameter(350, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (194,49)-(194,50) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
4

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddComponentParameter(351, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorComponent.StringNumber>(
#nullable restore
#line (194,58)-(194,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
12

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(352, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // RoamingArea holds the zero-based index into the roaming list from
                            // the radio table.
                            __builder5.OpenComponent<Mxl.Web.Components.MxAutocomplete<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>, global::System.Nullable<int>>>(353);
                            // RoamingAreaList shows either the aliases of the stored roaming lists
                            // or the single placeholder entry.
                            __builder5.AddComponentParameter(354, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IList<global::ZentaRo.Model.VM.ComBoboxType>>(
#nullable restore
#line (195,51)-(195,67) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
RoamingAreaList

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(355, "Outlined", 
#nullable restore
#line (195,68)-(195,76) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
 true

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(356, "Style", "max-width:300px;min-width:150px;");
                            __builder5.AddComponentParameter(357, "Label", "");
                            __builder5.AddComponentParameter(358, "ItemText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, string>>(
#nullable restore
#line (197,51)-(197,64) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => T(r.Name)

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(359, "ItemValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<global::ZentaRo.Model.VM.ComBoboxType, global::System.Nullable<int>>>(
#nullable restore
#line (198,52)-(198,60) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
r => r.Id

#line default
#line hidden
#nullable disable
                            ));
                            // RoamingArea keeps its stored index even if the roaming list has
                            // since shrunk. An index beyond the current count shows blank.
                            __builder5.AddComponentParameter(360, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(
#nullable restore
#line (199,47)-(199,66) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
Model.RoamingArea

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(361, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>(this, __value => Model.RoamingArea = __value, Model.RoamingArea))));
                            __builder5.AddComponentParameter(362, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>(
#nullable restore
#line (199,47)-(199,66) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"
() => Model.RoamingArea

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    // Closing the last row. The card text and the card itself close after it, in
                    // reverse order of opening.
                    __builder3.CloseComponent();
                }
                ));
                // End of the card body; the body holds exactly seven rows.
                __builder2.CloseComponent();
            }
            ));
            // Closes the root card, balancing the OpenComponent at sequence 0.
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
#nullable restore
#line (202,8)-(240,4) 34 "Pages\NR40\Common\Others\CommSetOther1.razor"

    /// <summary>
    /// Frequency ranges of the radio, used only by ValidateRxNum. The property is null until
    /// OnInitializedAsync sets it, so ValidateRxNum needs initialization to have run.
    /// </summary>
    public List<ZentaRo.Model.Spec.NR40_FreqRang> FreqRangList { get; set; }

    /// <summary>
    /// A byte read from the table. Only its lowest bit is tested, in ValidateRxNum; a missing table
    /// value leaves it at 0, so that bit reads as clear.
    /// </summary>
    public byte RadioTypeOption1 { get; set; }


    /// <summary>
    /// Everything before the final await runs synchronously, so the Model swap and all the lists
    /// are in place before Blazor renders the page for the first time.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The table entry replaces the default Model only when it is an NR40_CommSetOther, so the
        // page binds straight to the stored configuration object and edits go into the table entry
        // itself. Otherwise the page keeps the empty Model created by its field initializer.
        if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_CommSetOther"] is NR40_CommSetOther t && t != null) Model = t;


        // Each list is cleared before it is filled, so running initialization again does not add
        // duplicate entries.
        DetectionTimeList.Clear();

        // Detection time runs from 5 to 50 s in steps of 5, giving 10 entries. The Id equals the
        // shown number, for example "15" has Id 15.
        for (int i = 5; i <= 50; i += 5)
        {
            // Ten entries result: 5, 10, 15 and so on up to 50. Each is a new object, so a refill
            // shares no items with an earlier fill.
            DetectionTimeList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
        }

        // Without this Clear, a second run of initialization would show every count twice.
        HeavyEdgeCountList.Clear();

        // Reconnection count runs from 1 to 10, and the Id equals the count.
        for (int i = 1; i <= 10; i++)
        {
            // Ten entries result, with the count from 1 to 10 as both the Name and the Id.
            HeavyEdgeCountList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
        }

        // Cleared for the same reason as the other built lists, before its eight entries are
        // added.
        RoamingTimingList.Clear();

        // Roaming timer runs from 1 to 8 minutes, and the Id equals the minutes.
        for (int i = 1; i <= 8; i++)
        {
            // Eight entries result, "1" to "8", each with the same number as its Id.
            RoamingTimingList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
        }

        // Cleared before the "none" entry is inserted, so that entry always stays first.
        WaitTimeList.Clear();
        // Entry 0 means no waiting time and sits ahead of the numbered entries.
        WaitTimeList.Add(new ComBoboxType() { Name = T("无"), Id = 0 });

        // The list ends with 31 entries: the "无" entry and then 1 to 30.
        for (int i = 1; i <= 30; i++)
        {
            // The stored Id equals the seconds shown, so "1" is stored as 1 and "30" as 30.
            WaitTimeList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
        }
        

        // The roaming list choices are rebuilt only when the table holds a non-empty
        // List<NR40_Roam>. Otherwise the single default entry with Id 0 stays.
        var roaminglist = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_RoamList"] as List<NR40_Roam>;

        // An empty stored list, a null and an entry of another type all keep the placeholder,
        // because the as-cast gives null for a wrong type.
        if (roaminglist != null && roaminglist.Count > 0)
        {
            // Clearing removes the "漫游列表1" placeholder before the stored aliases are added.
            RoamingAreaList.Clear();

            // For a stored list of three roaming lists, the choices get Ids 0, 1 and 2 in table
            // order, each shown under its RoamListAlias.
            for (int i = 0; i < roaminglist.Count; i++)
            {
                // The Id is the zero-based position in the roaming list, so reordering that list
                // changes which entry a stored RoamingArea points to.
                RoamingAreaList.Add(new ComBoboxType() 
                { 
                     Name = roaminglist[i].RoamListAlias
                    ,Id = i
                });
            }
        }

        // The table value is read as an object and checked before unboxing.
        var radioTypeOption1 = CpsHelper.Spec.NR40Cps.NR40_Table["RadioTypeOption1"];

        // When the table holds null here, RadioTypeOption1 keeps its earlier value, which on a
        // fresh page is 0.
        if(radioTypeOption1 is not null)
        {
            // This explicit cast unboxes the table value, so it succeeds only if the value is a
            // boxed byte. Any other boxed type throws InvalidCastException.
            RadioTypeOption1 = (byte)radioTypeOption1;
        }

        // This list is built here instead of in its field initializer so that the "off" label
        // passes through T() when the page initializes. The offset labels are literal text and are
        // not translated.
        AutoRelayList2 = new List<ComBoboxType>()
        {
            new ComBoboxType() { Name = T("关闭"), Id = 0 }
            ,new ComBoboxType() { Name = "600.00KHz", Id = 1 }
            ,new ComBoboxType() { Name = "5.00000MHz", Id = 2 }
        };


        // The as-cast gives null when the entry is missing as null or holds another type, and the
        // else branch below handles both.
        var radioInfo = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_RedioInfo"] as NR40_RedioInfo;

        // FreqRangList is never null after this step, so later code can call Count and
        // FirstOrDefault without a null check.
        if (radioInfo != null && radioInfo.FreqRangList != null)
        {
            // Assigning the list shares it with the table entry. Later changes to the radio's
            // ranges are visible here without another read.
            this.FreqRangList = radioInfo.FreqRangList;
        }
        else 
        {
            // An empty list makes ValidateRxNum skip its range check and restore the text from the
            // stored number.
            this.FreqRangList = new List<NR40_FreqRang>();
        }
        
        // The base initializer runs after this page has loaded its own Model and lists.
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// The Name values in these lists are translation keys. They are passed through T() when
    /// rendered wherever ItemText uses T(r.Name).
    /// </summary>
    private List<ComBoboxType> IsOpenList = new List<ComBoboxType>() { new ComBoboxType() { Name = "关闭", Id = 0 }, new ComBoboxType() { Name = "开启", Id = 1 } };
    /// <summary>
    /// The three AutoRelay A and B choices, with Ids 0 to 2. The names are keys shown through T.
    /// </summary>
    private List<ComBoboxType> AutoRelayList1 = new List<ComBoboxType>() { new ComBoboxType() { Name = "关闭", Id = 0 }, new ComBoboxType() { Name = "正差频", Id = 1 }, new ComBoboxType() { Name = "负差频", Id = 2 } };

    /// <summary>
    /// Starts empty and is replaced as a whole in OnInitializedAsync, not filled in place.
    /// </summary>
    private List<ComBoboxType> AutoRelayList2 = new List<ComBoboxType>() {  };

    /// <summary>
    /// Reconnection counts 1 to 3. There is no 0 entry.
    /// </summary>
    private List<ComBoboxType> ReconnectionList = new List<ComBoboxType>() { new ComBoboxType() { Name = "1", Id = 1 }, new ComBoboxType() { Name = "2", Id = 2 }, new ComBoboxType() { Name = "3", Id = 3 } };
    /// <summary>
    /// The Ids here start at 1, not 0.
    /// </summary>
    private List<ComBoboxType> RelayOutRangeToneList = new List<ComBoboxType>() { new ComBoboxType() { Name = "关闭", Id = 1 }, new ComBoboxType() { Name = "响铃", Id = 2 }, new ComBoboxType() { Name = "语言", Id = 3 } };
    /// <summary>
    /// Two start conditions, with Ids 0 and 1. The names are keys shown through T.
    /// </summary>
    private List<ComBoboxType> StartConditionsList = new List<ComBoboxType>() { new ComBoboxType() { Name = "固定时间", Id = 0 }, new ComBoboxType() { Name = "超范围提醒", Id = 1 } };
    /// <summary>
    /// This placeholder stays as the only choice when the radio table has no roaming list entries.
    /// </summary>
    private List<ComBoboxType> RoamingAreaList = new List<ComBoboxType>() { new ComBoboxType() { Name = "漫游列表1", Id = 0 } };

    /// <summary>
    /// Two choices with Ids 0 and 1.
    /// </summary>
    private List<ComBoboxType> RoamingList = new List<ComBoboxType>()
    {
        new ComBoboxType()
        {
            // Key of the first entry, with Id 0.
            Name = "当前信道",
            Id = 0
        },
         new ComBoboxType()
        {
            Name = "漫游信道",
            Id = 1
        }
    };
    /// <summary>
    /// Filled in OnInitializedAsync with the counts 1 to 10.
    /// </summary>
    private List<ComBoboxType> HeavyEdgeCountList = new List<ComBoboxType>();
    /// <summary>
    /// Filled in OnInitializedAsync with 5 to 50 in steps of 5.
    /// </summary>
    private List<ComBoboxType> DetectionTimeList = new List<ComBoboxType>();
    /// <summary>
    /// Filled in OnInitializedAsync with the minutes 1 to 8.
    /// </summary>
    private List<ComBoboxType> RoamingTimingList = new List<ComBoboxType>();
    /// <summary>
    /// Filled in OnInitializedAsync with "无" and 1 to 30.
    /// </summary>
    private List<ComBoboxType> WaitTimeList = new List<ComBoboxType>();

    /// <summary>
    /// Blazor sets [Inject] properties when it creates the component, before any lifecycle method
    /// runs. A service that is not registered makes component creation throw.
    /// </summary>
    [Inject] private UtilService UtilSer { set; get; }
    [Inject] private AvaloniaFileService FileService { set; get; }
    /// <summary>
    /// The popup service type is written with its full namespace here, while the other services use
    /// the namespaces imported at the top of the file.
    /// </summary>
    [Inject] private Masa.Blazor.IPopupService PopupService { set; get; }
    [Inject] private Mxl.Web.Services.IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { set; get; }
    [Inject] private NavigationManager NavMan { set; get; }
    [Inject] private ISessionStorageService SessionStorageSer { set; get; }
    [Inject] private ILocalStorageService LocalStorageSer { set; get; }
    /// <summary>
    /// The render tree binds every control to this instance. OnInitializedAsync may swap it for the
    /// table's object before the first render.
    /// </summary>
    public ZentaRo.Model.Spec.NR40_CommSetOther Model = new ZentaRo.Model.Spec.NR40_CommSetOther();

    /// <summary>
    /// Strips every character except digits and dots, then keeps at most 5 digits after the first
    /// dot. For example, "145.1234567MHz" becomes "145.1234567", which is cut to its integer length
    /// plus 6 characters, giving "145.12345".
    /// </summary>
    public string GetNumStr(string str)
    {
        // Removing non-numeric characters first means unit suffixes and spaces never reach the
        // length check.
        var digits = System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]", "");
        // Only the first two pieces after splitting are looked at. For "1.2.3456789", arr[1] is
        // "2", so nothing is cut even though later digits run on.
        var arr = digits.Split(".");

        // A string with no dot, such as "145", has a single piece and comes back unchanged.
        if (arr.Length > 1 && arr[1].Length > 5)
        {
            // The substring length is the integer part, plus one for the dot, plus five decimals.
            digits = digits.Substring(0, arr[0].Length + 6);
        }

        // The result may be empty, for example for "MHz", and callers get that empty string. A
        // null argument makes Regex.Replace throw ArgumentNullException before this point.
        return digits;
    }

    /// <summary>
    /// 验证接收频率
    /// </summary>
    private void ValidateRxNum()
    {
        // Holds the parsed value. TryParse follows the current culture, so "145,125" parses as
        // 145.125 only where the comma is the decimal separator.
        double rxNum = 0;
        // An empty value at the end selects the restore branch. Only the fully successful path
        // fills it.
        string value = string.Empty;

        // When the text does not parse as a number, value stays empty and the text is restored
        // from the stored number below.
        if (double.TryParse(Model.MinVal_VHFStr, out rxNum))
        {
            // FirstOrDefault runs before the Count check. On an empty list it gives null, and the
            // check below keeps that null from being used.
            var first = this.FreqRangList.FirstOrDefault();
            // Only the first frequency range is used, and any further ranges in the list are
            // ignored here.
            if (this.FreqRangList.Count > 0)
            {
                // Both ends of the range are inclusive, and the typed number is compared with them
                // directly, so the range values must be in the same unit as the typed text.
                if (first.RXHiFreqRangValue >= rxNum && rxNum >= first.RXLoFreqRangValue)
                {
                    // Only with the lowest bit of RadioTypeOption1 clear is a value produced. With
                    // the bit set, the text falls back to the stored number.
                    if ((RadioTypeOption1 & 0x01) == 0x00)
                    {
                        // Converts MHz to whole Hz. For example, 145.125 gives 145125000.
                        uint rx = (uint)Math.Round(Math.Round(rxNum * 1000000));

                        // A multiple of 5000 is always a multiple of 2500, so in effect only
                        // values on neither the 6250 nor the 2500 Hz step are moved. For example,
                        // 145006250 is a multiple of 6250 and is kept as typed.
                        if (rx % 6250 != 0 && rx % 5000 != 0 && rx % 2500 != 0)
                        {
                            // Math.Round rounds midpoints to even, but a remainder of exactly 2500
                            // cannot reach this line, because such an rx is a multiple of 2500.
                            // For rx 145126000, t is round(29025.2) = 29025.
                            int t = (int)Math.Round(rx / 5000.0);

                            if (rx % 5000 > 10000)
                            {
                                t += 1;
                            }

                            // Continuing the example, 29025 × 5000 gives 145125000, which the
                            // formatting below shows as "145.12500".
                            rx = (uint)(t * 5000);
                        }

                        // The result is formatted in MHz with five decimals and at least two
                        // integer digits. For example, 145125000 Hz gives "145.12500".
                        value = $"{rx / 1000000.0:#00.00000}";
                    }
                }
            }
        }

        // Any path that produced no value restores the text from the stored number. The stored
        // number is in units of 10 Hz, so 14512500 is shown as "145.12500".
        if (string.IsNullOrEmpty(value))
        {
            // A stored 0 shows as "00.00000", because the format keeps two integer digits. Typed
            // text that fails any check is overwritten here, so the field always ends up showing
            // the stored number.
            Model.MinVal_VHFStr = $"{Model.MinVal_VHF / (decimal)100000:#00.00000}";
        }
        else
        {
            // Stores the frequency in units of 10 Hz. For example, "145.12500" is stored as
            // 14512500.
            Model.MinVal_VHF = Convert.ToDecimal(value) * 100000;
        }
    }
#line default
#line hidden
#nullable disable
    }
}

namespace __Blazor.ZentaRo.Pages.NR40.Common.Others.CommSetOther1
{
    #line hidden
    /// <summary>
    /// Static helpers that open a typed MxSwitch from a plain method call, so the switch's type
    /// argument comes from the bound Model property at each call site.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Opens an MxSwitch with its type taken from the bound value, so both the switch and its
        /// ValueChanged callback use the same T as the Model property.
        /// </summary>
        public static void CreateMxSwitch_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4)
        {
        // seq is the caller's number for the switch itself, and __seq0 to __seq4 number its five
        // parameters. All of them come from the render method and must stay unique there.
        __builder.OpenComponent<global::Mxl.Web.Components.MxSwitch<T>>(seq);
        // The first string is the colour of the switch; both call sites pass "blue darken-4".
        __builder.AddComponentParameter(__seq0, "Color", __arg0);
        // The second string goes to BackgroundColor; both call sites pass "#E5E6EB".
        __builder.AddComponentParameter(__seq1, "BackgroundColor", __arg1);
        // The current property value, of type T, is shown by the switch.
        __builder.AddComponentParameter(__seq2, "Value", __arg2);
        // The callback from the call site writes the new value back into Model and re-renders the
        // page.
        __builder.AddComponentParameter(__seq3, "ValueChanged", __arg3);
        // The expression points at the same property as Value, completing the binding trio.
        __builder.AddComponentParameter(__seq4, "ValueExpression", __arg4);
        // Closing here makes the switch the column's only child.
        __builder.CloseComponent();
        }
        /// <summary>
        /// Same body as CreateMxSwitch_0, used for the second switch. A change to one helper does
        /// not affect the other switch.
        /// </summary>
        public static void CreateMxSwitch_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4)
        {
        // Opens the AutoRoaming switch at the caller's sequence number 251.
        __builder.OpenComponent<global::Mxl.Web.Components.MxSwitch<T>>(seq);
        __builder.AddComponentParameter(__seq0, "Color", __arg0);
        __builder.AddComponentParameter(__seq1, "BackgroundColor", __arg1);
        __builder.AddComponentParameter(__seq2, "Value", __arg2);
        __builder.AddComponentParameter(__seq3, "ValueChanged", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueExpression", __arg4);
        __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
