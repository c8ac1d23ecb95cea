/*
 * Builds the page's UI as a tree of components: a card with a port picker and refresh button, a
 * file path field with a select button, and a centered write button, followed by a progress dialog
 * and a password modal. Each bound value (Com, FilePath, progDlg, Progress, PwdDialog, WritePwd,
 * IsShowPwd) is read from the component's properties on every render and written back through
 * ValueChanged callbacks. As a result, the code-behind drives the UI by changing those properties
 * and calling StateHasChanged. Clicks route to RefreshPort, SelectFile, Write, OnSavePwd and
 * OnCancelPwd. The select and input go through TypeInference helpers, which receive each attribute
 * paired with its sequence number.
 */
#pragma warning disable 1591

namespace ZentaRo.Pages.NR40.Tool
{
    using System.Net.Http;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using System.IO;
    using ZentaRo.Core;
    using ZentaRo.Model.Common;
    using ZentaRo.Model.VM;
    using ZentaRo.Services;
    using ZentaRo.Utils;
    using global::Microsoft.AspNetCore.Components;
    public partial class BeaconAprsSymBolData : Mxl.Web.Global.ProComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Emits frames in a fixed order: the main card first, then the progress dialog, then the
        /// password modal. Each integer passed to the builder is a sequence number that the
        /// renderer uses to match frames between renders. Each one must stay unique within this
        /// method and tied to its source position, never computed or reused.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // This outer card wraps all three rows. The card invokes its ChildContent lambda when
            // it renders, and __builder2 is the builder handed to that lambda, so nested content
            // must use it rather than the outer builder.
            __builder.OpenComponent<global::Mxl.Web.Components.MxCard>(0);
            __builder.AddAttribute(1, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Mxl.Web.Components.MxCardText>(2);
                __builder2.AddAttribute(3, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // In the first row, the Md widths 3+4+2+3 fill the 12-column grid, so the
                    // empty 3- and 2-wide columns act as spacers around the port picker. Sm 12 on
                    // every column makes each one full width on small screens, stacking them.
                    __builder3.OpenComponent<global::Mxl.Web.Components.MxRow>(4);
                    __builder3.AddComponentParameter(5, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringEnum<global::BlazorComponent.AlignTypes>>(global::BlazorComponent.AlignTypes.Center));
                    __builder3.AddAttribute(6, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // This leading spacer has no ChildContent and contributes only its width.
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxCol>(7);
                        __builder4.AddComponentParameter(8, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(3));
                        __builder4.AddComponentParameter(9, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(12));
                        __builder4.CloseComponent();
                        // Whitespace text between sibling columns, kept so the spacing between
                        // them matches the markup.
                        __builder4.AddMarkupContent(10, "\r\n            ");
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxCol>(11);
                        __builder4.AddComponentParameter(12, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(4));
                        __builder4.AddComponentParameter(13, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(12));
                        // This 4-wide column holds the port select and the refresh button side by
                        // side in a flex row div.
                        __builder4.AddAttribute(14, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenElement(15, "div");
                            __builder5.AddAttribute(16, "class", "d-flex flex-row");
                            // Binds the selected port both ways: Com is passed as Value, the
                            // callback writes the chosen string back into Com, and () => Com is
                            // passed as the ValueExpression. Items come from comList, and each
                            // VMItem supplies its Label as display text and its Value as the
                            // selected value.
                            __Blazor.ZentaRo.Pages.NR40.Tool.BeaconAprsSymBolData.TypeInference.CreateMxSelect_0(__builder5, 17, 18, comList, 19, u => u.Label, 20, u => u.Value, 21, T("Port"), 22, true, 23, Com, 24, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Com = __value, Com)), 25, () => Com);
                            __builder5.AddMarkupContent(26, "\r\n                                    ");
                            // This icon-only green button calls RefreshPort, which clears and
                            // rebuilds comList from the serial ports currently found.
                            __builder5.OpenComponent<global::Masa.Blazor.MButton>(27);
                            __builder5.AddComponentParameter(28, "Icon", (object)(true));
                            __builder5.AddComponentParameter(29, "Color", "green");
                            __builder5.AddComponentParameter(30, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, RefreshPort)));
                            __builder5.AddAttribute(31, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.OpenComponent<global::Mxl.Web.Components.MxIcon>(32);
                                __builder6.AddAttribute(33, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    // The icon is picked by the class-name text passed as content.
                                    __builder7.AddContent(34, "iconfont mx-refresh");
                                }
                                ));
                                __builder6.CloseComponent();
                            }
                            ));
                            __builder5.CloseComponent();
                            __builder5.CloseElement();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(35, "\r\n            ");
                        // The trailing 2- and 3-wide columns complete the 12-wide row, and both
                        // are empty.
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxCol>(36);
                        __builder4.AddComponentParameter(37, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(2));
                        __builder4.AddComponentParameter(38, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(12));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(39, "\r\n            ");
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxCol>(40);
                        __builder4.AddComponentParameter(41, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(3));
                        __builder4.AddComponentParameter(42, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(12));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(43, "\r\n        ");
                    // The second row repeats the 3+4+2+3 layout, with the path field in the 4-wide
                    // column and the select-file button in the 2-wide one.
                    __builder3.OpenComponent<global::Mxl.Web.Components.MxRow>(44);
                    __builder3.AddComponentParameter(45, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringEnum<global::BlazorComponent.AlignTypes>>(global::BlazorComponent.AlignTypes.Center));
                    __builder3.AddAttribute(46, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxCol>(47);
                        __builder4.AddComponentParameter(48, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(3));
                        __builder4.AddComponentParameter(49, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(12));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(50, "\r\n            ");
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxCol>(51);
                        __builder4.AddComponentParameter(52, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(4));
                        __builder4.AddComponentParameter(53, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(12));
                        __builder4.AddAttribute(54, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // Binds FilePath both ways. Typing updates it through the callback,
                            // and SelectFile also sets it, so a picked path appears on the next
                            // render. Write stops with an error while FilePath is null, empty or
                            // whitespace.
                            __Blazor.ZentaRo.Pages.NR40.Tool.BeaconAprsSymBolData.TypeInference.CreateMxInput_1(__builder5, 55, 56, T("binFilePath"), 57, true, 58, FilePath, 59, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => FilePath = __value, FilePath)), 60, () => FilePath);
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(61, "\r\n            ");
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxCol>(62);
                        __builder4.AddComponentParameter(63, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(2));
                        __builder4.AddComponentParameter(64, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(12));
                        __builder4.AddAttribute(65, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::Mxl.Web.Components.MxButton>(66);
                            // The 10px top margin lines the button up with the outlined field
                            // beside it.
                            __builder5.AddComponentParameter(67, "Style", "margin-top:10px");
                            __builder5.AddComponentParameter(68, "Color", "primary");
                            // SelectFile awaits the file picker and leaves FilePath unchanged when
                            // the picker returns null.
                            __builder5.AddComponentParameter(69, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SelectFile)));
                            __builder5.AddAttribute(70, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // The button text uses the same T key that Write shows as its
                                // missing-file error.
                                __builder6.AddContent(71, T("SelectFile"));
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(72, "\r\n            ");
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxCol>(73);
                        __builder4.AddComponentParameter(74, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(3));
                        __builder4.AddComponentParameter(75, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(12));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(76, "\r\n        ");
                    // The third row has no Align. Md widths 5+2+5 = 12 place the single button in
                    // the middle two columns.
                    __builder3.OpenComponent<global::Mxl.Web.Components.MxRow>(77);
                    __builder3.AddAttribute(78, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxCol>(79);
                        __builder4.AddComponentParameter(80, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(5));
                        __builder4.AddComponentParameter(81, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(12));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(82, "\r\n            ");
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxCol>(83);
                        __builder4.AddComponentParameter(84, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(2));
                        __builder4.AddComponentParameter(85, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(12));
                        __builder4.AddAttribute(86, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::Mxl.Web.Components.MxButton>(87);
                            __builder5.AddComponentParameter(88, "Style", "margin-top:10px");
                            __builder5.AddComponentParameter(89, "Color", "primary");
                            // Starts the write flow. Write checks that a port and a file are set,
                            // reads Spec from session storage, opens the progress dialog and runs
                            // Connect on a worker task.
                            __builder5.AddComponentParameter(90, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Write)));
                            __builder5.AddAttribute(91, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // The label text is looked up through T using the key given here.
                                __builder6.AddContent(92, T("11007"));
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(93, "\r\n            ");
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxCol>(94);
                        __builder4.AddComponentParameter(95, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(5));
                        __builder4.AddComponentParameter(96, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(12));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            // The dialog and the modal below are top-level siblings of the card, not nested inside
            // it.
            __builder.AddMarkupContent(97, "\r\n\r\n");
            // The progress dialog has Persistent set. The code-behind closes it by setting progDlg
            // to false when the handshake fails, when the write reports Success or Fail, or when a
            // password prompt is needed.
            __builder.OpenComponent<global::Mxl.Web.Components.MxDialog>(98);
            __builder.AddComponentParameter(99, "Persistent", (object)(true));
            __builder.AddComponentParameter(100, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(300));
            // Read from progDlg on every render. Write sets progDlg to true before Connect starts.
            __builder.AddComponentParameter(101, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(progDlg));
            __builder.AddComponentParameter(102, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => progDlg = __value, progDlg))));
            __builder.AddAttribute(103, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Mxl.Web.Components.MxCard>(104);
                __builder2.AddComponentParameter(105, "Color", "primary");
                __builder2.AddComponentParameter(106, "Dark", (object)(true));
                __builder2.AddAttribute(107, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Mxl.Web.Components.MxCardText>(108);
                    __builder3.AddAttribute(109, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // ProgressTip holds the phase text: it is set to the connecting text
                        // before the handshake and to the writing text once the handshake
                        // succeeds.
                        __builder4.AddContent(110, ProgressTip);
                        __builder4.AddMarkupContent(111, "\r\n            ");
                        // This bar is bound to Progress, which ShowReadProgress sets to a whole
                        // percentage. The CSS pointer-events none stops the bar from reacting to
                        // clicks.
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxProgress>(112);
                        __builder4.AddComponentParameter(113, "Color", "blue-grey");
                        __builder4.AddComponentParameter(114, "Class", "mb-0");
                        __builder4.AddComponentParameter(115, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(20));
                        __builder4.AddComponentParameter(116, "Style", "pointer-events: none;");
                        __builder4.AddComponentParameter(117, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Double>(Progress));
                        __builder4.AddComponentParameter(118, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Double>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Double>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Progress = __value, Progress))));
                        // The bar's content is a template that receives the current value as
                        // context and prints it followed by %, so a value of 39 shows as 39%.
                        __builder4.AddAttribute(119, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment<global::System.Double>)((context) => (__builder5) => {
                            __builder5.OpenElement(120, "strong");
                            __builder5.AddContent(121, $"{context}%");
                            __builder5.CloseElement();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(122, "\r\n\r\n ");
            // This password modal opens only when the device rejects the handshake password while
            // WritePwd is empty. OK runs OnSavePwd, which retries the connection with the entered
            // password. Cancel runs OnCancelPwd, which only closes the modal and re-renders.
            __builder.OpenComponent<global::Mxl.Web.Components.MxModal>(123);
            __builder.AddComponentParameter(124, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(500));
            __builder.AddComponentParameter(125, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(T("Write")));
            __builder.AddComponentParameter(126, "SaveText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("OK"));
            // OnSavePwd and OnCancelPwd take no arguments, so the modal's action args are dropped
            // and only component state is used.
            __builder.AddComponentParameter(127, "OnSave", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Masa.Blazor.Presets.ModalActionEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Masa.Blazor.Presets.ModalActionEventArgs>(this, OnSavePwd)));
            __builder.AddComponentParameter(128, "OnCancel", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Masa.Blazor.Presets.ModalActionEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Masa.Blazor.Presets.ModalActionEventArgs>(this, OnCancelPwd)));
            // PwdDialog is bound both ways, so any close that the modal reports writes false back
            // to it.
            __builder.AddComponentParameter(129, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(PwdDialog));
            __builder.AddComponentParameter(130, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PwdDialog = __value, PwdDialog))));
            __builder.AddAttribute(131, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Mxl.Web.Components.MxCard>(132);
                __builder2.AddComponentParameter(133, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(0));
                __builder2.AddAttribute(134, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Mxl.Web.Components.MxCardText>(135);
                    __builder3.AddAttribute(136, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // The label and field share one centered row: Md 6+6 splits it evenly, and
                        // Sm 4+8 gives the field more room on small screens.
                        __builder4.OpenComponent<global::Mxl.Web.Components.MxRow>(137);
                        __builder4.AddComponentParameter(138, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringEnum<global::BlazorComponent.AlignTypes>>(global::BlazorComponent.AlignTypes.Center));
                        __builder4.AddAttribute(139, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::Mxl.Web.Components.MxCol>(140);
                            __builder5.AddComponentParameter(141, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(6));
                            __builder5.AddComponentParameter(142, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(4));
                            __builder5.AddAttribute(143, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.OpenComponent<global::Mxl.Web.Components.MxSubheader>(144);
                                // Pushes the label toward the field and keeps it on one line.
                                __builder6.AddComponentParameter(145, "Style", "justify-content: flex-end;white-space:nowrap");
                                __builder6.AddAttribute(146, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    __builder7.AddContent(147, T("Pwd_FreqWrite"));
                                }
                                ));
                                __builder6.CloseComponent();
                            }
                            ));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(148, "\r\n                    ");
                            __builder5.OpenComponent<global::Mxl.Web.Components.MxCol>(149);
                            __builder5.AddComponentParameter(150, "Md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(6));
                            __builder5.AddComponentParameter(151, "Sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(8));
                            __builder5.AddAttribute(152, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.OpenComponent<global::Mxl.Web.Components.MxSubheader>(153);
                                __builder6.AddComponentParameter(154, "Style", "overflow:visible");
                                __builder6.AddAttribute(155, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    // This password field is bound to WritePwd, which Connect
                                    // passes through PasswordUtil.GetPwd before the handshake.
                                    __builder7.OpenComponent<global::Mxl.Web.Components.MxTextField<global::System.String>>(156);
                                    // Type and AppendIcon both follow IsShowPwd, and clicking the
                                    // append icon flips it. This switches between hidden and plain
                                    // text and swaps the eye icon to match.
                                    __builder7.AddComponentParameter(157, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(IsShowPwd ? "text" : "password"));
                                    __builder7.AddComponentParameter(158, "Label", "");
                                    // These Rules are built in OnInitializedAsync, and each
                                    // returns true or a message. The value must hold only digits
                                    // and whitespace and be at most 8 characters, and null fails
                                    // both rules. For example, 1234 passes, 12a fails the first
                                    // rule, and 123456789 fails the second.
                                    __builder7.AddComponentParameter(159, "Rules", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<global::System.Func<global::System.String, global::BlazorComponent.StringBoolean>>>(Rules));
                                    __builder7.AddComponentParameter(160, "Dense", (object)(true));
                                    __builder7.AddComponentParameter(161, "SingleLine", (object)(true));
                                    __builder7.AddComponentParameter(162, "OnAppendClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => IsShowPwd = !IsShowPwd)));
                                    __builder7.AddComponentParameter(163, "AppendIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(IsShowPwd ? "iconfont mx-eye-fill" : "iconfont mx-eyeslash-fill"));
                                    __builder7.AddComponentParameter(164, "Outlined", (object)(true));
                                    __builder7.AddComponentParameter(165, "Style", "max-width:200px;min-width:200px;");
                                    __builder7.AddComponentParameter(166, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(WritePwd));
                                    __builder7.AddComponentParameter(167, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => WritePwd = __value, WritePwd))));
                                    __builder7.AddComponentParameter(168, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>>(() => WritePwd));
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                // This inline bar is rendered only while ShowPg is true. EnterPwdHandle sets
                // ShowPg before retrying, and Connect clears it when it reopens the prompt. The
                // bar shares Progress with the dialog bar, so both show the same percentage.
                if (ShowPg)
                {
                    __builder2.OpenComponent<global::Mxl.Web.Components.MxProgress>(169);
                    __builder2.AddComponentParameter(170, "Color", "blue");
                    __builder2.AddComponentParameter(171, "Class", "mb-0");
                    __builder2.AddComponentParameter(172, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::BlazorComponent.StringNumber>(20));
                    // Absolute placement at a fixed top offset overlays the bar at a set spot
                    // instead of adding it to the layout flow. Pointer-events none lets clicks
                    // pass through it.
                    __builder2.AddComponentParameter(173, "Style", "position:absolute;left:0px;top:155px;pointer-events: none;");
                    __builder2.AddComponentParameter(174, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Double>(Progress));
                    __builder2.AddComponentParameter(175, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Double>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Double>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Progress = __value, Progress))));
                    __builder2.AddAttribute(176, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment<global::System.Double>)((context) => (__builder3) => {
                        __builder3.OpenElement(177, "strong");
                        __builder3.AddContent(178, $"{context}%");
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.CloseComponent();
                }
            }
            ));
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
namespace __Blazor.ZentaRo.Pages.NR40.Tool.BeaconAprsSymBolData
{
    /// <summary>
    /// These helpers open components that have generic type parameters. C# infers those parameters
    /// from the arguments, and each value is added with its paired sequence number in the given
    /// order.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// For the port select, TItem is VMItem (from comList), and TItemText and TItemValue are
        /// the result types of the Label and Value lambdas. The bound value stays a string.
        /// </summary>
        public static void CreateMxSelect_0<TItem, TItemText, TItemValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Collections.Generic.IEnumerable<TItem> __arg0, int __seq1, global::System.Func<TItem, TItemText> __arg1, int __seq2, global::System.Func<TItem, TItemValue> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.String __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<global::System.String> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>> __arg7)
        {
        // Opens the select with the inferred types, adds all eight attributes, then closes it.
        // Attributes must be added between the open and the close to belong to this select.
        __builder.OpenComponent<global::Mxl.Web.Components.MxSelect<TItem, TItemText, TItemValue>>(seq);
        __builder.AddAttribute(__seq0, "Items", __arg0);
        __builder.AddAttribute(__seq1, "ItemText", __arg1);
        __builder.AddAttribute(__seq2, "ItemValue", __arg2);
        __builder.AddAttribute(__seq3, "Label", __arg3);
        __builder.AddAttribute(__seq4, "Outlined", __arg4);
        __builder.AddAttribute(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "ValueChanged", __arg6);
        __builder.AddAttribute(__seq7, "ValueExpression", __arg7);
        __builder.CloseComponent();
        }
        /// <summary>
        /// For the path input, TValue is inferred as string from FilePath, which keeps Value,
        /// ValueChanged and ValueExpression on the same type.
        /// </summary>
        public static void CreateMxInput_1<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, TValue __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg4)
        {
        // Same open, attributes, close pattern as the select, with five attributes.
        __builder.OpenComponent<global::Mxl.Web.Components.MxInput<TValue>>(seq);
        __builder.AddAttribute(__seq0, "Label", __arg0);
        __builder.AddAttribute(__seq1, "Outlined", __arg1);
        __builder.AddAttribute(__seq2, "Value", __arg2);
        __builder.AddAttribute(__seq3, "ValueChanged", __arg3);
        __builder.AddAttribute(__seq4, "ValueExpression", __arg4);
        __builder.CloseComponent();
        }
    }
}
