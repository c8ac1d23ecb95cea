/*
 * Shows an RB58 device's product information as a read-only panel, with the product image on the
 * left and labeled rows for frequency range, machine code, software version and hardware version
 * on the right. Data lives in the shared static table CpsHelper.Spec.RB58Cps.RB58_Table.
 * OnInitializedAsync loads the parameter and settings objects from that table and fills in sale
 * area, machine code and frequency bounds. SaveConfig writes Model back and, for new programming,
 * puts the region's template channel lists into the active channel keys. The markup is built by
 * hand with RenderTreeBuilder through small layout helpers.
 */
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Toolbelt.Blazor.HotKeys2;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ServiceProvider = System.IServiceProvider;
using Microsoft.JSInterop;

namespace ZentaRo.Pages.RB58
{
    /// <summary>
    /// Model is a [Parameter], but OnInitializedAsync assigns it in both of its branches, so a
    /// value passed in by a parent component is replaced before the first render.
    /// </summary>
    [Route("/RB58/Info")]
    public class Info : ProComponentBase
    {
        /// <summary>
        /// Only the hardware version input reads this flag. With the default of true, every input
        /// on the page renders disabled, because the other inputs pass true directly.
        /// </summary>
        public bool IsDisabled { get; set; } = true;
        //Receive parameters
        [Parameter]
        public RB58_Para Model { get; set; }
        //Picture url
        private string ProductImage { get; set; }
        /// <summary>
        /// The Ids follow the SaleArea values that SaveConfig switches on: 1 leads to the US branch
        /// and 2 to the EU branch. That branch also accepts 3, which this list does not offer.
        /// </summary>
        private List<ComBoboxType> SaleAreaList = new List<ComBoboxType>()
        {
            new ComBoboxType(){ Name = "Region_US", Id =1},
            new ComBoboxType(){ Name = "Region_EU", Id = 2}
        };


        //RB58_Settings
        public RB58_Settings SettingsModel { get; set; }

        /// <summary>
        /// Form validation rules
        /// </summary>
        private IEnumerable<Func<decimal?, StringBoolean>> rules { get; set; }

        /// <summary>
        /// Builds a fluid container with a row nested in a row. A 3-column elevated card shows
        /// ProductImage at a 1:1 aspect ratio, and a 9-column card with no elevation holds the rows
        /// from BuildInfoRows. Sequence numbers restart in each lambda because every RenderFragment
        /// writes its own range of frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxContainer>(0);
            builder.AddComponentParameter(1, "Fluid", true);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(container =>
            {
                container.OpenComponent<MxRow>(3);
                container.AddAttribute(4, "ChildContent", (RenderFragment)(outerRow =>
                {
                    outerRow.OpenComponent<MxRow>(5);
                    outerRow.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(7);
                        row.AddComponentParameter(8, "Cols", (StringNumber)3);
                        row.AddAttribute(9, "ChildContent", (RenderFragment)(imageCol =>
                        {
                            imageCol.OpenComponent<MxCard>(10);
                            imageCol.AddComponentParameter(11, "Elevation", (StringNumber)2);
                            imageCol.AddAttribute(12, "ChildContent", (RenderFragment)(card =>
                            {
                                card.OpenComponent<MImage>(13);
                                card.AddComponentParameter(14, "Src", ProductImage);
                                card.AddComponentParameter(15, "AspectRatio", (StringNumber)1);
                                card.AddComponentParameter(16, "Class", "grey lighten-2");
                                card.CloseComponent();
                            }));
                            imageCol.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(17);
                        row.AddComponentParameter(18, "Cols", (StringNumber)9);
                        row.AddAttribute(19, "ChildContent", (RenderFragment)(infoCol =>
                        {
                            infoCol.OpenComponent<MxCard>(20);
                            infoCol.AddComponentParameter(21, "Elevation", (StringNumber)0);
                            infoCol.AddAttribute(22, "ChildContent", (RenderFragment)(card =>
                            {
                                card.OpenComponent<MxCardText>(23);
                                // The method group becomes a RenderFragment that runs on every
                                // render, so the rows always show Model's current values.
                                card.AddAttribute(24, "ChildContent", (RenderFragment)BuildInfoRows);
                                card.CloseComponent();
                            }));
                            infoCol.CloseComponent();
                        }));
                        row.CloseComponent();
                    }));
                    outerRow.CloseComponent();
                }));
                container.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits four labeled rows, so Model must be non-null here, which OnInitializedAsync
        /// ensures. In the frequency row, the start input, a dash and the end input each sit in an
        /// inline-block subheader, which lays the three pieces out on one line.
        /// </summary>
        private void BuildInfoRows(RenderTreeBuilder builder)
        {
            AddLabeledRow(builder, T("FrequencyRange"), content =>
            {
                content.OpenComponent<MxSubheader>(0);
                content.AddComponentParameter(1, "Style", "overflow:visible;display: inline-block;padding: 0px 5px 0px 16px;");
                content.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
                    AddFrequencyInput(header, Model.FrequencyStart, value => Model.FrequencyStart = value, () => Model.FrequencyStart)));
                content.CloseComponent();

                content.OpenComponent<MxSubheader>(3);
                content.AddComponentParameter(4, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
                content.AddAttribute(5, "ChildContent", (RenderFragment)(header => header.AddMarkupContent(6, "—")));
                content.CloseComponent();

                content.OpenComponent<MxSubheader>(7);
                content.AddComponentParameter(8, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
                content.AddAttribute(9, "ChildContent", (RenderFragment)(header =>
                    AddFrequencyInput(header, Model.FrequencyEnd, value => Model.FrequencyEnd = value, () => Model.FrequencyEnd)));
                content.CloseComponent();
            });

            // The machine code is display-only. OnInitializedAsync, SaleAreaOnChange and
            // SaveConfig set it from SaleArea.
            AddLabeledRow(builder, T("MachineCode"), content => AddVisibleSubheader(content, input =>
            {
                input.OpenComponent<MxInput<string>>(0);
                input.AddComponentParameter(1, "Label", "");
                input.AddComponentParameter(2, "Dense", true);
                input.AddComponentParameter(3, "Disabled", true);
                input.AddComponentParameter(4, "Value", Model.MachineCode);
                input.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => Model.MachineCode = value));
                input.AddComponentParameter(6, "ValueExpression", (Expression<Func<string>>)(() => Model.MachineCode));
                input.CloseComponent();
            }));

            AddLabeledRow(builder, T("SoftwareVersion"), content => AddVisibleSubheader(content, input =>
            {
                input.OpenComponent<MxInput<string>>(0);
                input.AddComponentParameter(1, "Disabled", true);
                input.AddComponentParameter(2, "Value", Model.SoftwareVersion);
                input.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => Model.SoftwareVersion = value));
                input.AddComponentParameter(4, "ValueExpression", (Expression<Func<string>>)(() => Model.SoftwareVersion));
                input.CloseComponent();
            }));

            // This row is labeled hardware version but binds to Model.FirmwareVersion. It is the
            // only input whose Disabled state follows IsDisabled.
            AddLabeledRow(builder, T("HardwareVersion"), content => AddVisibleSubheader(content, input =>
            {
                input.OpenComponent<MxInput<string>>(0);
                input.AddComponentParameter(1, "Disabled", IsDisabled);
                input.AddComponentParameter(2, "Value", Model.FirmwareVersion);
                input.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => Model.FirmwareVersion = value));
                input.AddComponentParameter(4, "ValueExpression", (Expression<Func<string>>)(() => Model.FirmwareVersion));
                input.CloseComponent();
            }));
        }

        /// <summary>
        /// Shared layout for one info line: an md-4 column holding the label in a subheader aligned
        /// to the right with justify-content flex-end, then an md-6 column holding the caller's
        /// content. The label is added as text content rather than markup, so it is rendered
        /// encoded. The method is static because it touches no instance state.
        /// </summary>
        private static void AddLabeledRow(RenderTreeBuilder builder, string label, RenderFragment content)
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(2);
                row.AddComponentParameter(3, "Md", (StringNumber)4);
                row.AddAttribute(4, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(5);
                    col.AddComponentParameter(6, "Style", "justify-content: flex-end;");
                    col.AddAttribute(7, "ChildContent", (RenderFragment)(header => header.AddContent(8, label)));
                    col.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MxCol>(9);
                row.AddComponentParameter(10, "Md", (StringNumber)6);
                row.AddAttribute(11, "ChildContent", content);
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps content in a subheader styled overflow:visible. The machine code and version rows
        /// use it to give their inputs the same container.
        /// </summary>
        private static void AddVisibleSubheader(RenderTreeBuilder builder, RenderFragment content)
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddComponentParameter(1, "Style", "overflow:visible");
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds one outlined, disabled number input for a frequency bound. The current value,
        /// setter and expression are passed in so one builder serves both the start and the end.
        /// NumberProps sets min 400, max 470 and step 0.0001, so the preset values 421 (US), 440
        /// (EU) and 470 (end) all fall inside that range.
        /// </summary>
        private void AddFrequencyInput(RenderTreeBuilder builder, double? value, Action<double?> setValue, Expression<Func<double?>> valueExpression)
        {
            builder.OpenComponent<MxInput<double?>>(0);
            builder.AddComponentParameter(1, "Label", "");
            builder.AddComponentParameter(2, "Type", "number");
            builder.AddComponentParameter(3, "Dense", true);
            builder.AddComponentParameter(4, "SingleLine", true);
            builder.AddComponentParameter(5, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
            {
                int min = 400;
                int max = 470;
                prop.Min = min;
                prop.Max = max;
                prop.Step = 0.0001m;
            }));
            builder.AddComponentParameter(6, "Outlined", true);
            builder.AddComponentParameter(7, "Disabled", true);
            builder.AddComponentParameter(8, "Value", value);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<double?>(this, setValue));
            builder.AddComponentParameter(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Prepares all state before the first render. Nothing here awaits, and the method returns
        /// the base task, so Model, SettingsModel and ProductImage are already set when
        /// BuildInfoRows first runs.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            int StartFrequencyUS = 421;
            int StartFrequencyEU = 440;
            int EndFrequency = 470;
            ProductImage = "img/spec/RB58.png";

            // Each rule returns true when it passes or a localized message when it fails, through
            // StringBoolean's conversions. The first rejects an empty value. The second rejects
            // any value below 100, and also null, because a lifted comparison with null is false.
            rules = new List<Func<decimal?, StringBoolean>>
            {
                value =>  value.HasValue ? true : T("Required"),
                value =>value >= 100 ? true : T("Min3characters")
            };
            //read data
            var modelInfo = CpsHelper.Spec.RB58Cps.RB58_Table["RB58_ParaData"] as RB58_Para;
            // The as-cast yields null when the entry is not an RB58_Para, and that case falls
            // through to the default model in the else branch.
            if (modelInfo != null)
            {
                Model = modelInfo;
                // Null, zero, negatives, 1, and anything above 3 all map to the US setup. For
                // example, a stored SaleArea of 5 becomes 1, with MachineCode RB58, FrequencyStart
                // 421 and FrequencyEnd 470.
                if (Model.SaleArea is null or <= 1 or > 3)
                {
                    Model.SaleArea = 1;
                    Model.MachineCode = "RB58";
                    Model.FrequencyStart = StartFrequencyUS;
                    Model.FrequencyEnd = EndFrequency;
                }
                else if (Model.SaleArea is 2 or 3)
                {
                    // Only 2 or 3 reach here. The sale area is kept and gets RB658 with 440–470.
                    // For example, SaleArea 3 stays 3, with FrequencyStart 440 and FrequencyEnd
                    // 470.
                    Model.MachineCode = "RB658";
                    Model.FrequencyStart = StartFrequencyEU;
                    Model.FrequencyEnd = EndFrequency;
                }
            }
            else
            {
                // With no stored parameters, the page falls back to the US area and the RB58 code.
                // The frequency bounds are not assigned here and keep their defaults.
                Model = new() { SaleArea = 1, MachineCode = "RB58" };
            }

            var settings = CpsHelper.Spec.RB58Cps.RB58_Table["RB58_SettingsData"] as RB58_Settings;

            // When the settings entry exists, SettingsModel is that same object, since the as-cast
            // implies a reference type. SaveConfig's changes to Region and SpreadSpectrumMode
            // therefore reach the table. A fresh instance is never added to the table, so in that
            // case those changes stay on this page.
            SettingsModel = settings ?? new RB58_Settings();

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Recomputes the machine code and frequency bounds from the current SaleArea, using the
        /// same mapping as OnInitializedAsync. Unlike initialization, it leaves an out-of-range
        /// SaleArea as it is instead of resetting it to 1. The method contains no await.
        /// </summary>
        private async void SaleAreaOnChange()
        {
            int StartFrequencyUS = 421;
            int StartFrequencyEU = 440;
            int EndFrequency = 470;
            if (Model.SaleArea is null or <= 1 or > 3)
            {
                Model.FrequencyStart = StartFrequencyUS;
                Model.FrequencyEnd = EndFrequency;
                Model.MachineCode = "RB58";
            }
            else if (Model.SaleArea is 2 or 3)
            {
                Model.MachineCode = "RB658";
                Model.FrequencyStart = StartFrequencyEU;
                Model.FrequencyEnd = EndFrequency;
            }

        }

        /// <summary>
        /// Stores Model, reads the new-programming flag, then applies region-specific settings and
        /// model values. For example, with SaleArea 2 and IsFactoryNewCps true: Region becomes 2,
        /// the model gets RB658 with 440–470, and RB58_ChannelData is rebuilt from
        /// RB58_EUChannelData when that template exists.
        /// </summary>
        private async void SaveConfig()
        {
            int StartFrequencyUS = 421;
            int StartFrequencyEU = 440;
            int EndFrequency = 470;
            try
            {
                // Removing before adding replaces any entry under RB58_ParaData, so Add never
                // meets an existing key.
                CpsHelper.Spec.RB58Cps.RB58_Table.Remove("RB58_ParaData");
                // The table holds the Model object itself, so the machine code and frequency
                // values set further down can be read through this entry.
                CpsHelper.Spec.RB58Cps.RB58_Table.Add("RB58_ParaData", Model);

                //Only reset the valid channel for brand new programming
                var isNewCps = await SessionStorageSer.GetItem<bool?>("IsFactoryNewCps");

                // Only a stored true counts as new programming. False or a missing item (null)
                // skips the channel replacement, but settings and model values are still updated.
                if (Model is not null)
                {
                    if (Model.SaleArea is not null)
                    {
                        // A SaleArea outside 1, 2 and 3 matches no case, so nothing changes, yet
                        // the success message still appears.
                        switch (Model.SaleArea)
                        {
                            case 1: //Region_US
                                SettingsModel.SpreadSpectrumMode = 0;
                                // The US branch fixes Region at 1, while the EU branch copies
                                // SaleArea into Region.
                                SettingsModel.Region = 1;
                                Model.MachineCode = "RB58";
                                Model.FrequencyStart = StartFrequencyUS;
                                Model.FrequencyEnd = EndFrequency;

                                // The channel templates are copied only during new programming, so
                                // reprogramming a device keeps the channel lists it already has.
                                if (isNewCps == true)
                                {
                                    if (CpsHelper.Spec.RB58Cps.RB58_Table.ContainsKey("RB58_USChannelData"))
                                    {
                                        var tableList =
                                            CpsHelper.Spec.RB58Cps.RB58_Table["RB58_USChannelData"] as RB58_ChannelList;
                                        // ReSharper disable once PossibleNullReferenceException
                                        if (tableList != null && tableList.ChannelSheetList != null)
                                        {
                                            // The active channel list is rebuilt from the US
                                            // template, with ChannelSheetCount taken from the
                                            // template's entry count. If the template is missing,
                                            // is not an RB58_ChannelList, or has a null sheet
                                            // list, the existing RB58_ChannelData is left
                                            // untouched.
                                            var scanList = new RB58_ChannelList()
                                            {
                                                ChannelSheetCount = tableList.ChannelSheetList.Count,
                                                ChannelSheetList = tableList.ChannelSheetList
                                            };

                                            CpsHelper.Spec.RB58Cps.RB58_Table.Remove("RB58_ChannelData");
                                            CpsHelper.Spec.RB58Cps.RB58_Table.Add("RB58_ChannelData", scanList);
                                        }
                                    }
                                    // Same replacement for group-call channels:
                                    // RB58_USGroupCallChannelData feeds the active key
                                    // RB58_GroupCallChannelData.
                                    if (CpsHelper.Spec.RB58Cps.RB58_Table.ContainsKey("RB58_USGroupCallChannelData"))
                                    {
                                        var tableList =
                                            CpsHelper.Spec.RB58Cps.RB58_Table["RB58_USGroupCallChannelData"] as
                                                RB58_ChannelList;
                                        // ReSharper disable once PossibleNullReferenceException
                                        if (tableList != null && tableList.ChannelSheetList != null)
                                        {
                                            var scanList = new RB58_ChannelList()
                                            {
                                                ChannelSheetCount = tableList.ChannelSheetList.Count,
                                                ChannelSheetList = tableList.ChannelSheetList
                                            };

                                            CpsHelper.Spec.RB58Cps.RB58_Table.Remove("RB58_GroupCallChannelData");
                                            CpsHelper.Spec.RB58Cps.RB58_Table.Add("RB58_GroupCallChannelData", scanList);
                                        }
                                    }
                                }

                                break;
                            case 2 or 3: //Region_EU
                                SettingsModel.SpreadSpectrumMode = 0;
                                // Region takes SaleArea directly, so areas 2 and 3 stay distinct
                                // in the settings even though both map to RB658 and 440–470.
                                SettingsModel.Region = Model.SaleArea;

                                Model.MachineCode = "RB658";
                                Model.FrequencyStart = StartFrequencyEU;
                                Model.FrequencyEnd = EndFrequency;

                                if (isNewCps == true)
                                {
                                    // The EU templates write to the same active keys as the US
                                    // branch, RB58_ChannelData and RB58_GroupCallChannelData. The
                                    // region of the most recent new-programming save therefore
                                    // decides which template is active.
                                    if (CpsHelper.Spec.RB58Cps.RB58_Table.ContainsKey("RB58_EUChannelData"))
                                    {
                                        var tableList =
                                            CpsHelper.Spec.RB58Cps.RB58_Table["RB58_EUChannelData"] as RB58_ChannelList;
                                        // ReSharper disable once PossibleNullReferenceException
                                        if (tableList != null && tableList.ChannelSheetList != null)
                                        {
                                            var scanList = new RB58_ChannelList()
                                            {
                                                ChannelSheetCount = tableList.ChannelSheetList.Count,
                                                ChannelSheetList = tableList.ChannelSheetList
                                            };

                                            CpsHelper.Spec.RB58Cps.RB58_Table.Remove("RB58_ChannelData");
                                            CpsHelper.Spec.RB58Cps.RB58_Table.Add("RB58_ChannelData", scanList);
                                        }
                                    }
                                    if (CpsHelper.Spec.RB58Cps.RB58_Table.ContainsKey("RB58_EUGroupCallChannelData"))
                                    {
                                        var tableList =
                                            CpsHelper.Spec.RB58Cps.RB58_Table["RB58_EUGroupCallChannelData"] as
                                                RB58_ChannelList;
                                        // ReSharper disable once PossibleNullReferenceException
                                        if (tableList != null && tableList.ChannelSheetList != null)
                                        {
                                            var scanList = new RB58_ChannelList()
                                            {
                                                ChannelSheetCount = tableList.ChannelSheetList.Count,
                                                ChannelSheetList = tableList.ChannelSheetList
                                            };

                                            CpsHelper.Spec.RB58Cps.RB58_Table.Remove("RB58_GroupCallChannelData");
                                            CpsHelper.Spec.RB58Cps.RB58_Table.Add("RB58_GroupCallChannelData", scanList);
                                        }
                                    }
                                }

                                break;
                        }
                    }
                }
                // Reached after every switch outcome, including a sale area that matches no case.
                await ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
            }
            catch (Exception e)
            {
                // An exception from the table updates, the session storage read or the settings
                // changes is logged as text, and a failure snackbar is shown. Table entries
                // already replaced before the throw stay replaced.
                LogsUtil.Info(e.ToString());
                await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Queues a localized message of the given alert type on the popup service's snackbar. The
        /// returned task lets callers await the enqueue.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type);
        }

        /// <summary>
        /// These services come from dependency injection. SaveConfig reads the new-programming flag
        /// through SessionStorageSer, and ShowMsgInfo queues messages through PopupService.
        /// </summary>
        [Inject] private HotKeys HotKeys { get; set; }
        [Inject] private AppService AppService { get; set; }
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
    }
}
