/*
 * Runs a three-step firmware update wizard for a device on a serial port. Step 1 handshakes with
 * the device and switches it into download mode. Step 2 picks a firmware file and sends it over
 * Ymodem. Step 3 sends a final command and shows whether the transfer succeeded. The handlers
 * share the Cps instance, the session-stored port name and Spec, and the `_step` field:
 * ReadyToDownload creates Cps and moves to step 2, and the later handlers rely on that Cps
 * existing and close its port. Callbacks from the device and the transfer update fields and then
 * re-render through InvokeAsync, so they work whichever thread they come from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.RenderTree;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using Mxl.Web.Global;
using CpsHelper.Abstract;
using BlazorComponent;
using ZentaRo.Core;
using Microsoft.Extensions.Logging;

using Microsoft.AspNetCore.Components.Routing;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Web;

namespace ZentaRo.Pages.HA1UV
{
    /// <summary>
    /// The page is reached at /HA1UV/Firmware and takes no route parameters, so all its input comes
    /// from session storage and from user actions.
    /// </summary>
    [Route("/HA1UV/Firmware")]
    public class Firmware : ProComponentBase, IDisposable
    {
        [Inject] private UtilService UtilSer { get; set; } = default!;
        /// <summary>
        /// Opens the file dialog in OpenFilePicker, where a null result is treated as no file
        /// picked.
        /// </summary>
        [Inject] private AvaloniaFileService FileService { get; set; } = default!;
        [Inject] private IPopupService PopupService { get; set; } = default!;
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; } = default!;
        [Inject] private NavigationManager NavMan { get; set; } = default!;
        /// <summary>
        /// Source of the Com, Spec, Pwd_FreqRead and Pwd_FreqWrite entries. The page only reads
        /// these keys and never writes them.
        /// </summary>
        [Inject] private ISessionStorageService SessionStorageSer { get; set; } = default!;
        [Inject] private ILocalStorageService LocalStorageSer { get; set; } = default!;

        /// <summary>
        /// Bound two-way to the info modal. Setting it true after filling ErrorText shows that text
        /// until OK is pressed or the modal closes itself.
        /// </summary>
        private bool dialog;
        private bool overlay;

        /// <summary>
        /// Set by DownloadProgress. The progress bar in step 2 is rendered only while this is true.
        /// </summary>
        private bool ShowProgress { get; set; }
        /// <summary>
        /// Passed to the progress bar as a double and reset to 0 after a successful transfer.
        /// </summary>
        private int ProgressVal { get; set; }
        private string? ErrorText { get; set; }
        /// <summary>
        /// Starts as "1", the value of the UpdateFirmware item, so the select opens on that option.
        /// StartDownload sends "1" unless the user picks another item.
        /// </summary>
        private string UserOption { get; set; } = "1";
        /// <summary>
        /// Text of the step-2 alert. It is set in OnInitializedAsync, GotoFirstStep,
        /// DeviceIsReadyToUpdate and after a successful transfer.
        /// </summary>
        private string AlertText { get; set; } = null!;
        /// <summary>
        /// Set only in GotoFinishStep, right before step 3 is shown.
        /// </summary>
        private string ResultAlert { get; set; } = null!;
        /// <summary>
        /// Filled by OpenFilePicker. StartDownload stops with an error dialog while it is empty or
        /// whitespace.
        /// </summary>
        private string FilePath { get; set; } = null!;

        /// <summary>
        /// Current wizard step, from 1 to 3, passed to the stepper as a one-way Value. Only the
        /// handlers below change it; clicking the stepper itself does not.
        /// </summary>
        private int _step = 1;
        /// <summary>
        /// Gathers every text chunk DeviceFeedback receives and keeps growing for the life of the
        /// page.
        /// </summary>
        private string DebugInfo = string.Empty;
        /// <summary>
        /// Builds the info modal first and then the stepper with its header and three content
        /// panes. The integer in each call is a fixed sequence number that Blazor uses to match
        /// frames between renders, so new frames need numbers that stay unique and keep source
        /// order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<PModal>(0);
            __builder.AddComponentParameter(1, "Title", T("Info"));
            __builder.AddComponentParameter(2, "Width", (StringNumber)500);
            // The Value and ValueChanged pair makes the dialog binding two-way, so when the modal
            // closes itself it writes false back into the dialog field.
            __builder.AddComponentParameter(3, "Value", dialog);
            __builder.AddComponentParameter(4, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => dialog = __value, dialog)));
            __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder2) =>
            {
                __builder2.OpenComponent<Mxl.Web.Components.MxCard>(6);
                __builder2.AddComponentParameter(7, "Elevation", (StringNumber)0);
                __builder2.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder3) =>
                {
                    __builder3.OpenComponent<Mxl.Web.Components.MxCardText>(9);
                    __builder3.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder4) =>
                    {
                        // Shows whatever text the last failing handler set. ErrorText is null
                        // until the first error.
                        __builder4.AddContent(11, ErrorText);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(12, "\r\n            ");
                    __builder3.OpenComponent<Mxl.Web.Components.MxCardActions>(13);
                    __builder3.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder4) =>
                    {
                        __builder4.OpenComponent<Mxl.Web.Components.MxSpacer>(15);
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(16, "\r\n                ");
                        __builder4.OpenComponent<Mxl.Web.Components.MxButton>(17);
                        __builder4.AddComponentParameter(18, "Color", "primary");
                        __builder4.AddComponentParameter(19, "Text", true);
                        __builder4.AddComponentParameter(20, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (Action) (() =>
                        {
                            // OK only hides the modal. ErrorText keeps its old text until the next
                            // error replaces it.
                            dialog = false;
                        })));
                        __builder4.AddAttribute(21, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder5) =>
                        {
                            __builder5.AddContent(22, T("OK"));
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(23, "\r\n");
            __builder.OpenComponent<MStepper>(24);
            // No ValueChanged is passed here, so the stepper always shows the step held in _step.
            __builder.AddComponentParameter(25, "Value", _step);
            __builder.AddAttribute(26, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder2) =>
            {
                __builder2.OpenComponent<MStepperHeader>(27);
                __builder2.AddAttribute(28, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder3) =>
                {
                    __builder3.OpenComponent<MStepperStep>(29);
                    __builder3.AddComponentParameter(30, "Step", 1);
                    // Step 1 shows as complete once _step is 2 or 3, and step 2 once _step is 3.
                    // Step 3 is never marked complete.
                    __builder3.AddComponentParameter(31, "Complete", _step > 1);
                    __builder3.AddAttribute(32, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder4) =>
                    {
                        __builder4.AddContent(33, T("Ready"));
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(34, "\r\n        ");
                    __builder3.OpenComponent<MDivider>(35);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(36, "\r\n        ");
                    __builder3.OpenComponent<MStepperStep>(37);
                    __builder3.AddComponentParameter(38, "Step", 2);
                    __builder3.AddComponentParameter(39, "Complete", _step > 2);
                    __builder3.AddAttribute(40, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder4) =>
                    {
                        __builder4.AddContent(41, T("Download"));
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(42, "\r\n        ");
                    __builder3.OpenComponent<MDivider>(43);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(44, "\r\n        ");
                    __builder3.OpenComponent<MStepperStep>(45);
                    __builder3.AddComponentParameter(46, "Step", 3);
                    __builder3.AddAttribute(47, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder4) =>
                    {
                        __builder4.AddContent(48, T("Restart"));
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(49, "\r\n\r\n    ");
                __builder2.OpenComponent<MStepperItems>(50);
                __builder2.AddAttribute(51, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder3) =>
                {
                    // step 1
                    __builder3.OpenComponent<MStepperContent>(52);
                    __builder3.AddComponentParameter(53, "Step", 1);
                    __builder3.AddAttribute(54, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder4) =>
                    {
                        __builder4.OpenComponent<Masa.Blazor.MCard>(55);
                        __builder4.AddComponentParameter(56, "Class", "mb-12");
                        __builder4.AddComponentParameter(57, "Height", (StringNumber)200);
                        __builder4.AddComponentParameter(58, "Color", @" lighten-1");
                        __builder4.AddComponentParameter(59, "Elevation", (StringNumber)0);
                        __builder4.AddAttribute(60, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder5) =>
                        {
                            __builder5.OpenComponent<Masa.Blazor.MCardText>(61);
                            __builder5.AddComponentParameter(62, "Class", "my-4 text-left ");
                            __builder5.AddAttribute(63, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder6) =>
                            {
                                __builder6.AddContent(64, T("ReadyUpdateInfo"));
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(65, "\r\n            ");
                        __builder4.OpenComponent<Masa.Blazor.MButton>(66);
                        __builder4.AddComponentParameter(67, "Color", "primary");
                        __builder4.AddComponentParameter(68, "Disabled", Step1Disabled);
                        // Calls ReadyToDownload. If the handshake or GotoDownload throws, the
                        // handler ends before _step is set, so the page stays on step 1.
                        __builder4.AddComponentParameter(69, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ReadyToDownload()));
                        __builder4.AddAttribute(70, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder5) =>
                        {
                            __builder5.AddContent(71, T("NextStep"));
                            __builder5.AddMarkupContent(72, "　");
                            __builder5.OpenComponent<Mxl.Web.Components.MxIcon>(73);
                            __builder5.AddComponentParameter(74, "XSmall", true);
                            __builder5.AddAttribute(75, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder6) =>
                            {
                                __builder6.AddContent(76, "fa-solid  fa-chevron-right");
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(77, "\r\n        ");
                    // step 2
                    __builder3.OpenComponent<MStepperContent>(78);
                    __builder3.AddComponentParameter(79, "Step", 2);
                    __builder3.AddAttribute(80, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder4) =>
                    {
                        __builder4.OpenComponent<Masa.Blazor.MCard>(81);
                        __builder4.AddComponentParameter(82, "Class", "mb-12");
                        __builder4.AddComponentParameter(83, "Height", (StringNumber)200);
                        __builder4.AddComponentParameter(84, "Color", @" lighten-1");
                        __builder4.AddComponentParameter(85, "Elevation", (StringNumber)0);
                        __builder4.AddAttribute(86, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder5) =>
                        {
                            __builder5.OpenComponent<MAlert>(87);
                            __builder5.AddComponentParameter(88, "Text", true);
                            __builder5.AddComponentParameter(89, "Outlined", true);
                            // Deep orange until the device reports it is ready or a transfer
                            // succeeds. GotoFirstStep turns it back to deep orange.
                            __builder5.AddComponentParameter(90, "Color", alertColor);
                            __builder5.AddAttribute(91, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder6) =>
                            {
                                __builder6.AddContent(92, AlertText);
                            }));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(93, "\r\n                ");
                            __builder5.OpenComponent<Mxl.Web.Components.MxCardText>(94);
                            __builder5.AddAttribute(95, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder6) =>
                            {
                                __builder6.OpenComponent<Mxl.Web.Components.MxRow>(96);
                                __builder6.AddAttribute(97, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder7) =>
                                {
                                    __builder7.OpenComponent<Mxl.Web.Components.MxCol>(98);
                                    __builder7.AddAttribute(99, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder8) =>
                                    {
                                        // Read-only input bound to FilePath. The user cannot type
                                        // a path, so only OpenFilePicker changes it.
                                        __Blazor.ZentaRo.Pages.HA1UV.Firmware.TypeInference.CreateMxInput_0<global::System.String>(__builder8, 100, 101, T("binFilePath"), 102, true, 103, FilePath
                                        , 104, EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => FilePath = __value, FilePath))
                                        , 105, () => FilePath);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(106, "\r\n                        ");
                                    __builder7.OpenComponent<Mxl.Web.Components.MxCol>(107);
                                    __builder7.AddAttribute(108, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder8) =>
                                    {
                                        __builder8.OpenComponent<Mxl.Web.Components.MxButton>(109);
                                        __builder8.AddComponentParameter(110, "Color", "primary");
                                        __builder8.AddComponentParameter(111, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OpenFilePicker));
                                        __builder8.AddAttribute(112, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder9) =>
                                        {
                                            __builder9.AddContent(113, T("SelectFile"));
                                        }));
                                        __builder8.CloseComponent();
                                    }));
                                    __builder7.CloseComponent();
                                }));
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(114, "\r\n                    ");
                                __builder6.OpenComponent<Mxl.Web.Components.MxRow>(115);
                                __builder6.AddAttribute(116, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder7) =>
                                {
                                    __builder7.OpenComponent<Mxl.Web.Components.MxCol>(117);
                                    __builder7.AddAttribute(118, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder8) =>
                                    {
                                        // Lists UpdateOptions by Label, uses each item's Value,
                                        // and writes the chosen Value into UserOption.
                                        __Blazor.ZentaRo.Pages.HA1UV.Firmware.TypeInference.CreateMxSelect_1<global::ZentaRo.Model.SelectItem, global::System.String, global::System.String>(__builder8, 119, 120, UpdateOptions
                                        , 121, u => u.Label, 122, u => u.Value, 123, UserOption
                                        , 124, EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => UserOption = __value, UserOption))
                                        , 125, () => UserOption);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(126, "\r\n                        ");
                                    __builder7.OpenComponent<Mxl.Web.Components.MxCol>(127);
                                    __builder7.AddAttribute(128, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder8) =>
                                    {
                                        __builder8.OpenComponent<Mxl.Web.Components.MxButton>(129);
                                        __builder8.AddComponentParameter(130, "Color", "primary");
                                        // StartDownload runs synchronously on the click, including
                                        // its two one-second waits, before the transfer moves to a
                                        // background task.
                                        __builder8.AddComponentParameter(131, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, StartDownload));
                                        __builder8.AddAttribute(132, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder9) =>
                                        {
                                            __builder9.AddContent(133, T("Download"));
                                        }));
                                        __builder8.CloseComponent();
                                    }));
                                    __builder7.CloseComponent();
                                }));
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(134, "\r\n                    ");
                                __builder6.OpenComponent<Mxl.Web.Components.MxRow>(135);
                                __builder6.AddAttribute(136, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder7) =>
                                {
                                    __builder7.OpenComponent<Mxl.Web.Components.MxCol>(137);
                                    __builder7.AddAttribute(138, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder8) =>
                                    {
                                        // The bar appears only after the first progress callback
                                        // and goes away when a transfer reports success.
                                        if (ShowProgress)
                                        {
                                            __builder8.OpenComponent<Mxl.Web.Components.MxProgress>(139);
                                            __builder8.AddComponentParameter(140, "Value", (double)ProgressVal);
                                            __builder8.AddComponentParameter(141, "Style", "pointer-events: none;");
                                            __builder8.CloseComponent();
                                        }
                                    }));
                                    __builder7.CloseComponent();
                                }));
                                __builder6.CloseComponent();
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(142, "\r\n            ");
                        __builder4.OpenComponent<Masa.Blazor.MButton>(143);
                        __builder4.AddComponentParameter(144, "Outlined", true);
                        // Back to step 1. This button is only visible on step 2, and _step becomes
                        // 2 only after ReadyToDownload has created Cps, so Cps is set here.
                        __builder4.AddComponentParameter(145, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => GotoFirstStep()));
                        __builder4.AddAttribute(146, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder5) =>
                        {
                            __builder5.OpenComponent<Mxl.Web.Components.MxIcon>(147);
                            __builder5.AddComponentParameter(148, "XSmall", true);
                            __builder5.AddAttribute(149, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder6) =>
                            {
                                __builder6.AddContent(150, "fa-solid fa-chevron-left");
                            }));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(151, "　");
                            __builder5.AddContent(152, T("LastStep"));
                        }));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(153, "\r\n            ");
                        __builder4.OpenComponent<Masa.Blazor.MButton>(154);
                        __builder4.AddComponentParameter(155, "Color", "primary");
                        // Next on step 2 runs GotoFinishStep, which refuses to leave while a
                        // transfer is still running.
                        __builder4.AddComponentParameter(156, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => GotoFinishStep()));
                        __builder4.AddAttribute(157, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder5) =>
                        {
                            __builder5.AddContent(158, T("NextStep"));
                            __builder5.AddMarkupContent(159, "　");
                            __builder5.OpenComponent<Mxl.Web.Components.MxIcon>(160);
                            __builder5.AddComponentParameter(161, "XSmall", true);
                            __builder5.AddAttribute(162, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder6) =>
                            {
                                __builder6.AddContent(163, "fa-solid fa-chevron-right");
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(164, "\r\n        ");
                    // step 3
                    __builder3.OpenComponent<MStepperContent>(165);
                    __builder3.AddComponentParameter(166, "Step", 3);
                    __builder3.AddAttribute(167, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder4) =>
                    {
                        __builder4.OpenComponent<Masa.Blazor.MCard>(168);
                        __builder4.AddComponentParameter(169, "Class", "mb-12");
                        __builder4.AddComponentParameter(170, "Height", (StringNumber)200);
                        __builder4.AddComponentParameter(171, "Color", @"  lighten-1");
                        __builder4.AddComponentParameter(172, "Elevation", (StringNumber)0);
                        __builder4.AddAttribute(173, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder5) =>
                        {
                            __builder5.OpenComponent<MAlert>(174);
                            __builder5.AddComponentParameter(175, "Text", true);
                            __builder5.AddComponentParameter(176, "Outlined", true);
                            // Green or deep orange, depending on the result GotoFinishStep saw.
                            __builder5.AddComponentParameter(177, "Color", ResultAlertColor);
                            __builder5.AddAttribute(178, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder6) =>
                            {
                                __builder6.AddContent(179, ResultAlert);
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(180, "\r\n            ");
                        __builder4.OpenComponent<Masa.Blazor.MButton>(181);
                        __builder4.AddComponentParameter(182, "Color", "primary");
                        // Finish closes the port and returns to step 1, where the next pass
                        // creates a fresh Cps.
                        __builder4.AddComponentParameter(183, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => FinishDownload()));
                        __builder4.AddAttribute(184, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((RenderTreeBuilder __builder5) =>
                        {
                            __builder5.AddContent(185, T("Finish"));
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
        /// <summary>
        /// Starts green, but GotoFinishStep always sets it before step 3 is shown.
        /// </summary>
        private string ResultAlertColor { get; set; } = "green";
        /// <summary>
        /// Initial step-2 alert color. It matches the color GotoFirstStep restores.
        /// </summary>
        private string alertColor = "deep-orange";
        /// <summary>
        /// Port name from session storage, possibly null. StartDownload checks it, while the other
        /// handlers pass it on with the null-forgiving operator.
        /// </summary>
        private string? Com { get; set; }

        /// <summary>
        /// Passed to CpsService.NewCps each time a new Cps is created.
        /// </summary>
        private string? Spec { set; get; }

        private bool Step1Disabled { get; set; }


        /// <summary>
        /// Null until ReadyToDownload first runs. Afterwards it is replaced, never cleared, so
        /// Dispose still sees the last instance.
        /// </summary>
        private ICps? Cps { get; set; }

        /// <summary>
        /// Assigned before the first await in OnInitializedAsync, so it is already set when Blazor
        /// renders while that method is pending.
        /// </summary>
        private IList<SelectItem> UpdateOptions { get; set; } = default!;


        /// <summary>
        /// Fills the option list, reads the port settings, then sets the first alert text.
        /// AlertText is assigned only after both session reads finish, so a render made while they
        /// are pending shows an empty alert.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // 初始化设备参数选项
            UpdateOptions = new List<SelectItem>();
            // Each option's Value is the text StartDownload sends to the device: "1" for
            // UpdateFirmware and "4" for ReturnSystem.
            UpdateOptions.Add(new SelectItem(T("UpdateFirmware"), "1"));
            UpdateOptions.Add(new SelectItem(T("ReturnSystem"), "4"));

            //获取设置
            Com = await SessionStorageSer.GetItem<string>("Com");
            Spec = await SessionStorageSer.GetItem<string>("Spec");

            //页面初始值
            AlertText = T("UpdateFirmwareAlert-HA1UV");
        }

        /// <summary>
        /// Reads both stored passwords and combines them through PasswordUtil.GetPwd with true as
        /// the third argument. It then handshakes on Com and asks the device to enter download
        /// mode. Only after both device calls return does it move to step 2.
        /// </summary>
        private async Task ReadyToDownload()
        {
            var pwd_read = await SessionStorageSer.GetItem<string>("Pwd_FreqRead");
            var pwd_write = await SessionStorageSer.GetItem<string>("Pwd_FreqWrite");
            var pwd = PasswordUtil.GetPwd(pwd_read, pwd_write, true);
            // A new Cps replaces any earlier one (its port closed first) each time step 1 runs, so
            // later steps always use the instance made here.
            Cps?.ClosePort();
            Cps = CpsService.NewCps(Spec);
            // Clears the previous pass's result, so step 3 cannot show a success left over from an
            // earlier transfer.
            transferOk = null;
            Cps.Handshake(Com!, pwd);

            // Passes DeviceIsReadyToUpdate and DeviceFeedback as the callbacks the Cps uses for
            // this request.
            Cps.GotoDownload(Com!, DeviceIsReadyToUpdate, DeviceFeedback);

            _step = 2;
        }
        /// <summary>
        /// Appends the device text and re-renders. InvokeAsync runs StateHasChanged on the
        /// renderer's dispatcher whichever thread the call comes from.
        /// </summary>
        private async Task DeviceFeedback(string text)
        {
            DebugInfo += text;
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Restores the step-1 view and the initial alert and closes the port. Progress, transfer
        /// and transferOk are left as they are until the next step-1 or StartDownload run resets
        /// them.
        /// </summary>
        private async Task GotoFirstStep()
        {
            _step = 1;
            alertColor = "deep-orange";
            AlertText = T("UpdateFirmwareAlert-HA1UV");
            Cps!.ClosePort();
            await Task.CompletedTask;
        }

        /// <summary>
        /// The Next button in step 2. It closes the current port, opens a new Cps on the same port,
        /// and sends "4", the same value as the ReturnSystem option. The success alert is then
        /// shown only if this pass's transfer succeeded, else the failure text. A transfer still
        /// running keeps the page on step 2.
        /// </summary>
        private async Task GotoFinishStep()
        {
            // The pattern is false when transfer is null, so with no transfer ever started the
            // page moves on. transferOk is then null, which gives the failure text.
            if (transfer is { IsCompleted: false })
            {
                ErrorText = T("Firmware download is not finished");
                dialog = true;
                return;
            }
            // Replaces the Cps and opens a new port before sending. The transfer worked on the
            // port itself while the old instance had it closed.
            Cps!.ClosePort();
            Cps = CpsService.NewCps(Spec);
            Cps!.OpenPort(Com!);
            Cps!.SendData("4");

            _step = 3;
            // Anything but true counts as failure. For example, a transfer whose task threw before
            // reporting leaves transferOk null, and step 3 shows "Firmware download failed" in
            // deep orange.
            ResultAlert = transferOk != true ? T("Firmware download failed") : T("SuccessAlert");
            ResultAlertColor = transferOk != true ? "deep-orange" : "green";
            await Task.CompletedTask;
        }

        /// <summary>
        /// Closes the port and returns to step 1. Cps stays assigned, so Dispose later calls
        /// ClosePort on the same instance.
        /// </summary>
        private async Task FinishDownload()
        {
            Cps!.ClosePort();
            _step = 1;
        }

        /// <summary>
        /// 释放串口
        /// </summary>
        void IDisposable.Dispose()
        {
            // The null-conditional covers leaving the page before step 1 ever ran.
            Cps?.ClosePort();
        }

        /// <summary>
        /// Called when the device signals it is ready for a file. It turns the step-2 alert green
        /// and re-renders through the dispatcher.
        /// </summary>
        private async Task DeviceIsReadyToUpdate()
        {
            alertColor = "green";
            AlertText = T("UpdateFirmwareIsReady");
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Last path returned by the file dialog, kept only while it is not null.
        /// </summary>
        private string? selectedFile;
        /// <summary>
        /// Text of the picked file. It is not passed to the transfer, which gets FilePath instead.
        /// </summary>
        private string? fileContent;
        // The running or last transfer, and its result (null until it reports one).
        private Task? transfer;
        private bool? transferOk;

        /// <summary>
        /// Asks the file service for a path. Cancelling leaves FilePath and fileContent as they
        /// were.
        /// </summary>
        private async Task OpenFilePicker()
        {
            selectedFile = await FileService.SelectFile();
            if (selectedFile != null)
            {
                FilePath = selectedFile;
                // Reads the whole file as text. A read error propagates out of the click handler,
                // after FilePath has already been updated.
                fileContent = await File.ReadAllTextAsync(selectedFile);
            }
        }

        /// <summary>
        /// Sends the chosen option on the open port, waits one second, reads the baud rate, and
        /// then checks Com and FilePath. If both are present, it closes the port, waits again, and
        /// starts a Ymodem upload that opens the port itself using the port name and baud rate it
        /// was given.
        /// </summary>
        private void StartDownload()
        {
            Cps!.SendData(UserOption);
            // Blocks the calling thread for one second, so the page does not re-render during the
            // wait.
            Task.Delay(1000).Wait();
            // Read while the Cps still holds the port, because the Ymodem transfer below needs the
            // same rate.
            var BaudRate = Cps!.GetBaudRate();
            //检查有没有连接设备
            if (string.IsNullOrWhiteSpace(Com))
            {
                ErrorText = T("Serial port is not connected");
                dialog = true;
                return;
            }
            //检测有没有选择固件文件
            if (string.IsNullOrWhiteSpace(FilePath))
            {
                ErrorText = T("No firmware to upgrade has been selected");
                dialog = true;
                return;
            }

            // Releases the port before the Ymodem object opens it by name. The one-second wait
            // that follows comes before the upload starts.
            Cps!.ClosePort();
            Task.Delay(1000).Wait();

            // The constructor arguments are used as they stand. Path, port, rate and both
            // callbacks are set before the upload begins.
            var ymodem = new Ymodem(1, 128, null);
            ymodem.Path = FilePath;
            ymodem.PortName = Com;
            ymodem.BaudRate = BaudRate;
            ymodem.DownloadProgress = DownloadProgress;
            ymodem.DownloadResult = DownloadFinish;
            // Reset so that GotoFinishStep reflects only this transfer.
            transferOk = null;

            // Runs the blocking upload on a thread-pool thread so the click handler can return. If
            // YmodemUploadFile throws, the task ends faulted, which counts as completed, and
            // transferOk stays null unless DownloadResult was called first.
            transfer = Task.Run(() =>
            {
                ymodem.YmodemUploadFile();
            });
        }

        /// <summary>
        /// Shows the bar on the first call and updates its value on each call, re-rendering through
        /// the dispatcher because the upload runs off the UI thread.
        /// </summary>
        private async Task DownloadProgress(int prog)
        {
            ShowProgress = true;
            ProgressVal = prog;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Stores the result that GotoFinishStep later reads.
        /// </summary>
        private async Task DownloadFinish(bool status)
        {
            // A false result shows the info dialog, and the progress bar and the step-2 alert stay
            // as they were. Only a true result resets them below.
            transferOk = status;
            if (!status)
            {
                ErrorText = T("Firmware download failed");
                dialog = true;
                await InvokeAsync(StateHasChanged);
                return;
            }
            // Only on success: hides the bar, resets it to 0, and turns the step-2 alert green
            // with the success text.
            ShowProgress = false;
            ProgressVal = 0;
            alertColor = "green";
            AlertText = T("DownloadSuccessAlert");
            await InvokeAsync(StateHasChanged);
        }

    }
}

namespace __Blazor.ZentaRo.Pages.HA1UV.Firmware
{
    /// <summary>
    /// Opens the generic inputs of the page with their type arguments taken from the bound values.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// TValue is inferred from the bound value, which is string for FilePath. The helper passes
        /// the label, the read-only flag, the value, its change callback and the value expression
        /// to MxInput under the given sequence numbers.
        /// </summary>
        public static void CreateMxInput_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, TValue __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg4)
        {
        __builder.OpenComponent<global::Mxl.Web.Components.MxInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "Readonly", __arg1);
        __builder.AddComponentParameter(__seq2, "Value", __arg2);
        __builder.AddComponentParameter(__seq3, "ValueChanged", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueExpression", __arg4);
        __builder.CloseComponent();
        }

        /// <summary>
        /// TItem, TItemValue and TValue are inferred from the item list, the value selector and the
        /// bound value. For this page they are SelectItem, string and string, and each parameter is
        /// passed to MxSelect under its own sequence number.
        /// </summary>
        public static void CreateMxSelect_1<TItem, TItemValue, TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Collections.Generic.IEnumerable<TItem> __arg0, int __seq1, global::System.Func<TItem, global::System.String> __arg1, int __seq2, global::System.Func<TItem, TItemValue> __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        __builder.OpenComponent<global::Mxl.Web.Components.MxSelect<TItem, TItemValue, TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Items", __arg0);
        __builder.AddComponentParameter(__seq1, "ItemText", __arg1);
        __builder.AddComponentParameter(__seq2, "ItemValue", __arg2);
        __builder.AddComponentParameter(__seq3, "Value", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueChanged", __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        __builder.CloseComponent();
        }
    }
}
