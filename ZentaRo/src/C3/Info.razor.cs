/*
 * A Blazor page at /C3/Info that builds its markup in code: a product image card beside an info
 * card listing the frequency range, machine code, software version and hardware version. On
 * initialization it takes a C3_Para and a C3_Settings from the shared
 * RDTP_RRCP_ReadAndWrite.hashTable, or creates defaults, fixes the frequency range to 400–470 and
 * derives MachineCode from SaleArea. The inputs bind two-way to Model properties through
 * ValueChanged callbacks and value expressions. SaveConfig writes the model back to the hashtable
 * and updates the settings region. When the session is flagged factory-new, it also copies the US
 * or EU channel template into "C3_ChannelData", then reports the outcome in a snackbar.
 */
using BlazorComponent;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Mxl.Web;
using Mxl.Web.Components;
using Mxl.Web.Global;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.C3
{
    [Route("/C3/Info")]
    public class Info : ProComponentBase
    {
        /// <summary>
        /// Only the hardware version input reads this flag, and nothing in this class changes it,
        /// so that field renders disabled unless it is set from outside.
        /// </summary>
        public bool IsDisabled { get; set; } = true;

        /// <summary>
        /// The Ids match SaleArea values handled in SaveConfig: 1 selects the US channel table and
        /// 2 the EU one.
        /// </summary>
        private List<ComBoboxType> SaleAreaList = new List<ComBoboxType>() { new ComBoboxType() { Name = "Region_US", Id = 1 }, new ComBoboxType() { Name = "Region_EU", Id = 2 } };

        /// <summary>
        /// Although this is a parameter, both branches of OnInitializedAsync assign Model, so any
        /// value passed in by a parent is replaced.
        /// </summary>
        [Parameter]
        public C3_Para Model { get; set; }
        private string ProductImage { get; set; }
        /// <summary>
        /// Comes from the hashtable entry "C3_SettingsData" when that entry is a C3_Settings,
        /// otherwise a new instance; SaveConfig changes its SpreadSpectrumMode and Region.
        /// </summary>
        public C3_Settings SettingsModel { get; set; }

        /// <summary>
        /// Each rule returns true when the value passes, otherwise a localized message. For
        /// example, null yields "Required", 50 yields "Min3characters" and 120 passes both rules.
        /// </summary>
        private IEnumerable<Func<decimal?, StringBoolean>>
            rules
        { get; set; }

        /// <summary>
        /// The nesting is container, row, inner row, then two columns of 3 and 9 grid units, which
        /// together fill a 12-column row.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxContainer>(0);
            builder.AddAttribute(1, "Fluid", true);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(container =>
            {
                container.OpenComponent<MxRow>(3);
                container.AddAttribute(4, "ChildContent", (RenderFragment)(outerRow =>
                {
                    outerRow.OpenComponent<MxRow>(5);
                    outerRow.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(7);
                        row.AddAttribute(8, "Cols", (StringNumber)3);
                        // The method group is cast to RenderFragment, so RenderProductImage writes
                        // into the column's own child builder.
                        row.AddAttribute(9, "ChildContent", (RenderFragment)RenderProductImage);
                        row.CloseComponent();
                        row.OpenComponent<MxCol>(10);
                        row.AddAttribute(11, "Cols", (StringNumber)9);
                        row.AddAttribute(12, "ChildContent", (RenderFragment)RenderInfoCard);
                        row.CloseComponent();
                    }));
                    outerRow.CloseComponent();
                }));
                container.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The image has an aspect ratio of 1, so it renders square, and the grey class colours the
        /// area behind it.
        /// </summary>
        private void RenderProductImage(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "Elevation", (StringNumber)2);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MImage>(3);
                card.AddAttribute(4, "Src", ProductImage);
                card.AddAttribute(5, "AspectRatio", (StringNumber)1);
                card.AddAttribute(6, "Class", "grey lighten-2");
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Each info row gets its own sequence number from 5 to 8. RenderInfoRow opens a region for
        /// it, so the rows can reuse the same inner sequence numbers.
        /// </summary>
        private void RenderInfoCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(3);
                card.AddAttribute(4, "ChildContent", (RenderFragment)(text =>
                {
                    RenderInfoRow(text, 5, "FrequencyRange", RenderFrequencyRange);
                    // MachineCode is always disabled and outlined, and SoftwareVersion is always
                    // disabled but not outlined. The row labelled HardwareVersion binds
                    // Model.FirmwareVersion and follows IsDisabled.
                    RenderInfoRow(text, 6, "MachineCode",
                        RenderTextInput(Model.MachineCode, value => Model.MachineCode = value, () => Model.MachineCode, true, true));
                    RenderInfoRow(text, 7, "SoftwareVersion",
                        RenderTextInput(Model.SoftwareVersion, value => Model.SoftwareVersion = value, () => Model.SoftwareVersion, true, false));
                    RenderInfoRow(text, 8, "HardwareVersion",
                        RenderTextInput(Model.FirmwareVersion, value => Model.FirmwareVersion = value, () => Model.FirmwareVersion, IsDisabled, false));
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// OpenRegion gives each call its own sequence space, so the fixed numbers 0–11 inside do
        /// not clash between rows. Only the outer sequence passed in must differ. The label column
        /// is 4 units wide at Md and the value column 6.
        /// </summary>
        private void RenderInfoRow(RenderTreeBuilder builder, int sequence, string labelKey, RenderFragment valueContent)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(2);
                row.AddAttribute(3, "Md", (StringNumber)4);
                row.AddAttribute(4, "ChildContent", (RenderFragment)(labelCol =>
                {
                    labelCol.OpenComponent<MxSubheader>(5);
                    labelCol.AddAttribute(6, "Style", "justify-content: flex-end;");
                    // The label key is localized through T each time the row renders.
                    labelCol.AddAttribute(7, "ChildContent", (RenderFragment)(subheader => subheader.AddContent(8, T(labelKey))));
                    labelCol.CloseComponent();
                }));
                row.CloseComponent();
                row.OpenComponent<MxCol>(9);
                row.AddAttribute(10, "Md", (StringNumber)6);
                row.AddAttribute(11, "ChildContent", valueContent);
                row.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Three inline-block subheaders place the start input, an em dash and the end input on one
        /// line. overflow:visible lets the outlined inputs draw past the subheader box.
        /// </summary>
        private void RenderFrequencyRange(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddAttribute(1, "Style", "overflow:visible;display: inline-block;padding: 0px 5px 0px 16px;");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(subheader =>
                RenderFrequencyInput(subheader, Model.FrequencyStart, value => Model.FrequencyStart = value, () => Model.FrequencyStart)));
            builder.CloseComponent();
            builder.OpenComponent<MxSubheader>(3);
            builder.AddAttribute(4, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(subheader => subheader.AddMarkupContent(6, "—")));
            builder.CloseComponent();
            builder.OpenComponent<MxSubheader>(7);
            builder.AddAttribute(8, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(subheader =>
                RenderFrequencyInput(subheader, Model.FrequencyEnd, value => Model.FrequencyEnd = value, () => Model.FrequencyEnd)));
            builder.CloseComponent();
        }

        /// <summary>
        /// The numeric input is always disabled, so the range is display-only. It shows the 400 and
        /// 470 values that OnInitializedAsync writes into the model.
        /// </summary>
        private void RenderFrequencyInput(RenderTreeBuilder builder, decimal? value, Action<decimal?> setValue, Expression<Func<decimal?>> valueExpression)
        {
            builder.OpenComponent<MxInput<decimal?>>(0);
            builder.AddAttribute(1, "Label", "");
            builder.AddAttribute(2, "Type", "number");
            builder.AddAttribute(3, "Dense", true);
            builder.AddAttribute(4, "SingleLine", true);
            builder.AddAttribute(5, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
            {
                prop.Min = 400;
                prop.Max = 470;
                // A step of 0.0001 allows four decimal places, for example 433.9200.
                prop.Step = 0.0001m;
            }));
            builder.AddAttribute(6, "Outlined", true);
            builder.AddAttribute(7, "Disabled", true);
            builder.AddAttribute(8, "Value", value);
            // Passing this as the callback receiver makes the component re-render after setValue
            // updates the model.
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, setValue));
            builder.AddAttribute(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// The returned fragment captures the value passed in. RenderInfoCard builds a new fragment
        /// on each render, so the field shows the current model value.
        /// </summary>
        private RenderFragment RenderTextInput(string value, Action<string> setValue, Expression<Func<string>> valueExpression, bool disabled, bool outlined)
        {
            return builder =>
            {
                builder.OpenComponent<MxSubheader>(0);
                builder.AddAttribute(1, "Style", "overflow:visible");
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(subheader =>
                {
                    subheader.OpenComponent<MxInput<string>>(3);
                    // Label and Outlined are emitted only for outlined fields. Their sequence
                    // numbers 4 and 5 are simply skipped otherwise, which keeps the later numbers
                    // stable.
                    if (outlined)
                    {
                        subheader.AddAttribute(4, "Label", "");
                        subheader.AddAttribute(5, "Outlined", true);
                    }
                    subheader.AddAttribute(6, "Disabled", disabled);
                    subheader.AddAttribute(7, "Value", value);
                    subheader.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                    subheader.AddAttribute(9, "ValueExpression", valueExpression);
                    subheader.CloseComponent();
                }));
                builder.CloseComponent();
            };
        }

        protected override async Task OnInitializedAsync()
        {
            // The frequency bounds match the Min and Max set on the frequency inputs.
            int start = 400, end = 470;
            ProductImage = "img/spec/C3.png";
            rules = new List<Func<decimal?, StringBoolean>>
            {
                value => value != null ? true : T("Required"),
                value => (value != null && value >= 100) ? true :
                         T("Min3characters")
            };
            // When the stored entry is a C3_Para, it becomes the model. Otherwise a new model with
            // SaleArea 1 and MachineCode "C3" is used.
            if (RDTP_RRCP_ReadAndWrite.hashTable["C3_ParaData"] is C3_Para data)
            {
                Model = data;
                Model.FrequencyStart = start;
                Model.FrequencyEnd = end;

                // Values outside 2–3 are normalized to area 1 with code "C3". For example, null,
                // 0, 1 and 5 all give SaleArea 1 and "C3", while 2 and 3 keep their area and give
                // "C63".
                if (Model.SaleArea is null or <= 1 or > 3)
                {
                    Model.SaleArea = 1;
                    Model.MachineCode = "C3";
                }
                else if (Model.SaleArea == 2 || Model.SaleArea == 3)
                    Model.MachineCode = "C63";
            }
            else
                Model = new C3_Para() { SaleArea = 1, MachineCode = "C3" };
            if (RDTP_RRCP_ReadAndWrite.hashTable["C3_SettingsData"] is C3_Settings tmpSet)
                SettingsModel = tmpSet;
            else
                SettingsModel = new C3_Settings();

            // The base initialization runs only after Model and SettingsModel are set.
            await base.OnInitializedAsync();

        }
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }

        /// <summary>
        /// This uses the same mapping as initialization but leaves SaleArea unchanged. For example,
        /// SaleArea 0 yields "C3" and stays 0.
        /// </summary>
        private async void SaleAreaOnChange()
        {
            if (Model.SaleArea is null or <= 1 or > 3) Model.MachineCode = "C3";
            else if (Model.SaleArea == 2 || Model.SaleArea == 3) Model.MachineCode = "C63";

        }

        private async void SaveConfig()
        {
            try
            {
                // Removing the key first replaces any earlier entry before Add stores the current
                // model.
                RDTP_RRCP_ReadAndWrite.hashTable.Remove("C3_ParaData");
                RDTP_RRCP_ReadAndWrite.hashTable.Add("C3_ParaData", Model);
                // Only a stored true triggers a channel table load. A null or false flag leaves
                // "C3_ChannelData" as it is.
                var isFactoryNew = await  SessionStorageSer.GetItem<bool?>("IsFactoryNewCps");
                if (Model != null)
                {
                    if (Model.SaleArea != null)
                    {
                        // Area 1 sets Region 1 and code "C3". Areas 2 and 3 copy the area into
                        // Region and set "C63". Both cases reset SpreadSpectrumMode to 0, and any
                        // other area leaves the settings and the code untouched.
                        switch (Model.SaleArea)
                        {
                            case 1:
                                SettingsModel.SpreadSpectrumMode = 0;
                                SettingsModel.Region = 1;
                                Model.MachineCode = "C3";
                                // Load US Channel Table
                                if (isFactoryNew is true && RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey("C3_USChannelData"))
                                {
                                    if (RDTP_RRCP_ReadAndWrite.hashTable["C3_USChannelData"] is List<C3_Channel> cl)
                                    {
                                        RDTP_RRCP_ReadAndWrite.hashTable.Remove("C3_ChannelData");
                                        // The current channel table is replaced with the
                                        // TryDeepClone result of the US template list.
                                        RDTP_RRCP_ReadAndWrite.hashTable.Add("C3_ChannelData", DeepClonerExtensions.TryDeepClone(cl));
                                    }
                                }
                                break;
                            case 2:
                            case 3:
                                SettingsModel.SpreadSpectrumMode = 0;
                                SettingsModel.Region = Model.SaleArea;
                                Model.MachineCode = "C63";
                                // Load EU Channel Table
                                if (isFactoryNew is true && RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey("C3_EUChannelData"))
                                {
                                    if (RDTP_RRCP_ReadAndWrite.hashTable["C3_EUChannelData"] is List<C3_Channel> cl)
                                    {
                                        RDTP_RRCP_ReadAndWrite.hashTable.Remove("C3_ChannelData");
                                        // The current channel table is replaced with the
                                        // TryDeepClone result of the EU template list.
                                        RDTP_RRCP_ReadAndWrite.hashTable.Add("C3_ChannelData", DeepClonerExtensions.TryDeepClone(cl));
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                    }
                }
                // The success message appears only after all updates complete. An exception at any
                // point skips it, but hashtable and settings changes made before the exception
                // remain.
                await ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
            }

            catch (System.Exception ex)
            {
                // The full exception text is logged before the localized failure message is shown.
                LogsUtil.Info(ex.ToString());
                await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            }
        }

        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private Mxl.Web.Services.IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        /// <summary>
        /// SaveConfig reads the "IsFactoryNewCps" flag from session storage through this service.
        /// </summary>
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// The snackbar is queued with a timeout of 5000 milliseconds.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }
}
