/*
 * A device settings page for HA1UV that shows a product image beside a form of frequency range,
 * identity text fields and a sale-area picker. On init it reads its parameter and settings objects
 * from the shared HA1UV table, falling back to new instances, and turns the settings'
 * spread-spectrum mode and region into a single sale-area value. The form binds straight to that
 * object and value through change callbacks. SaveConfig writes them back into the table, turning
 * the sale-area value back into mode and region, and can swap the channel entry for a regional
 * list. It then reports success or failure in a snackbar.
 */
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
namespace ZentaRo.Pages.HA1UV
{
    [Route("/HA1UV/Info")]
    public class Info : Mxl.Web.Global.ProComponentBase
    {
        /// <summary>
        /// Path of the picture shown in the left column, set in OnInitializedAsync before the first
        /// render.
        /// </summary>
        private string ProductImage { get; set; }
        /// <summary>
        /// Validation rules shared by both frequency fields; they read Model at validation time, so
        /// each bound checks against the other field's current value.
        /// </summary>
        private IEnumerable<Func<decimal?, StringBoolean>> Rules { get; set; }
        /// <summary>
        /// Whatever value is supplied here is replaced in OnInitializedAsync by the table entry or
        /// a fresh instance.
        /// </summary>
        [Parameter]
        public HA1UV_Para Model { get; set; }
        public HA1UV_Settings SettingsModel { get; set; }

        /// <summary>
        /// Sale-area selection: 0 for all spread spectrum, 1 for US, 2 for EU, matching the Ids in
        /// SaleAreaList; null falls to the default branch when saving.
        /// </summary>
        public int? Region { get; set; }

        #region Layout
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxContainer>(0);
            builder.AddComponentParameter(1, "Fluid", true);
            // Sequence numbers restart at 0 inside each nested fragment because each lambda writes
            // to its own builder.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(outer =>
            {
                outer.OpenComponent<MxRow>(0);
                outer.AddAttribute(1, "ChildContent", (RenderFragment)(inner =>
                {
                    inner.OpenComponent<MxRow>(0);
                    inner.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<MxCol>(0);
                        // Image and form split the twelve-column grid 3 to 9.
                        columns.AddComponentParameter(1, "Cols", (StringNumber)3);
                        columns.AddAttribute(2, "ChildContent", (RenderFragment)RenderProductImage);
                        columns.CloseComponent();
                        columns.OpenComponent<MxCol>(3);
                        columns.AddComponentParameter(4, "Cols", (StringNumber)9);
                        columns.AddAttribute(5, "ChildContent", (RenderFragment)RenderForm);
                        columns.CloseComponent();
                    }));
                    inner.CloseComponent();
                }));
                outer.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderProductImage(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)2);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MImage>(0);
                card.AddComponentParameter(1, "Src", ProductImage);
                card.AddComponentParameter(2, "AspectRatio", (StringNumber)1);
                card.AddComponentParameter(3, "Class", "grey lighten-2");
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxContainer>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(form =>
            {
                // Each row uses three sequence slots (sequence, +1, +2), so rows passed 0, 3, 6, 9
                // and 12 never overlap.
                RenderRow(form, 0, "FrequencyRange", field =>
                {
                    // The first field uses sequences 0 to 11 and the second starts at 30, with the
                    // dash at 20 between them, so the two frequency inputs keep distinct,
                    // increasing sequence numbers.
                    RenderFrequencyField(field, 0, Model.FrequencyStart, value => Model.FrequencyStart = value, () => Model.FrequencyStart);
                    field.AddMarkupContent(20, " — ");
                    RenderFrequencyField(field, 30, Model.FrequencyEnd, value => Model.FrequencyEnd = value, () => Model.FrequencyEnd);
                });
                RenderRow(form, 3, "MachineCode", TextField(Model.MachineCode, value => Model.MachineCode = value, () => Model.MachineCode, true));
                RenderRow(form, 6, "SerialNumber", TextField(Model.SerialNumber, value => Model.SerialNumber = value, () => Model.SerialNumber));
                RenderRow(form, 9, "FirmwareVersion", TextField(Model.FirmwareVersion, value => Model.FirmwareVersion = value, () => Model.FirmwareVersion));
                RenderRow(form, 12, "SaleArea", RenderSaleArea);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Lays out one form line: a right-aligned title in a four-column cell, with the key passed
        /// through T, and the supplied field fragment in a six-column cell beside it.
        /// </summary>
        private void RenderRow(RenderTreeBuilder builder, int sequence, string titleKey, RenderFragment field)
        {
            builder.OpenComponent<MxRow>(sequence);
            builder.AddComponentParameter(sequence + 1, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(0);
                row.AddComponentParameter(1, "Md", (StringNumber)4);
                row.AddAttribute(2, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(0);
                    col.AddComponentParameter(1, "Style", "justify-content: flex-end;");
                    col.AddAttribute(2, "ChildContent", (RenderFragment)(title => title.AddContent(0, T(titleKey))));
                    col.CloseComponent();
                }));
                row.CloseComponent();
                row.OpenComponent<MxCol>(3);
                row.AddComponentParameter(4, "Md", (StringNumber)6);
                row.AddAttribute(5, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(0);
                    col.AddComponentParameter(1, "Style", "overflow:visible");
                    col.AddAttribute(2, "ChildContent", field);
                    col.CloseComponent();
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The value is copied into the field and changes flow back only through setValue;
        /// valueExpression lets the field take part in form validation.
        /// </summary>
        private void RenderFrequencyField(RenderTreeBuilder builder, int sequence, decimal? value, Action<decimal?> setValue, Expression<Func<decimal?>> valueExpression)
        {
            builder.OpenComponent<MxTextField<decimal?>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", "");
            builder.AddComponentParameter(sequence + 2, "Type", "number");
            builder.AddComponentParameter(sequence + 3, "Dense", true);
            builder.AddComponentParameter(sequence + 4, "SingleLine", true);
            builder.AddComponentParameter(sequence + 5, "Rules", Rules);
            // The spinner allows any whole number from 136 to 480, but the last rule still rejects
            // the gap from 174 to 400, so a stepped value of 300 shows InputIsOutofRange.
            builder.AddComponentParameter(sequence + 6, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
            {
                prop.Min = 136;
                prop.Max = 480;
                prop.Step = 1;
            }));
            builder.AddComponentParameter(sequence + 7, "Outlined", true);
            builder.AddComponentParameter(sequence + 8, "Disabled", IsDisabled);
            builder.AddComponentParameter(sequence + 9, "Value", value);
            builder.AddComponentParameter(sequence + 10, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, setValue));
            builder.AddComponentParameter(sequence + 11, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns a fragment instead of writing directly, so RenderRow can place it; value is
        /// captured when RenderForm runs, which happens on each render, so the field shows the
        /// current model value.
        /// </summary>
        private RenderFragment TextField(string value, Action<string> setValue, Expression<Func<string>> valueExpression, bool outlined = false) => builder =>
        {
            builder.OpenComponent<MxTextField<string>>(0);
            // Only the machine-code field gets the outlined look; sequences 1 and 2 are simply
            // skipped otherwise, which is allowed because numbers need only increase.
            if (outlined)
            {
                builder.AddComponentParameter(1, "Label", "");
                builder.AddComponentParameter(2, "Outlined", true);
            }
            builder.AddComponentParameter(3, "Disabled", IsDisabled);
            builder.AddComponentParameter(4, "Value", value);
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(6, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// Picking an entry changes only Region; SettingsModel is not touched until SaveConfig
        /// runs.
        /// </summary>
        private void RenderSaleArea(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
            builder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)SaleAreaList);
            builder.AddComponentParameter(2, "Label", T("SaleArea"));
            // Item names are keys, passed through T for display.
            builder.AddComponentParameter(3, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
            builder.AddComponentParameter(4, "Disabled", IsDisabled);
            builder.AddComponentParameter(5, "Outlined", true);
            builder.AddComponentParameter(6, "Style", "width:auto;");
            builder.AddComponentParameter(7, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            builder.AddComponentParameter(8, "Value", Region);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Region = value; }));
            builder.AddComponentParameter(10, "ValueExpression", (Expression<Func<int?>>)(() => Region));
            builder.CloseComponent();
        }
        #endregion

        #region Functions
        protected override async Task OnInitializedAsync()
        {
            ProductImage = "img/spec/HA1UV.png";
            // A missing or differently typed entry fails the pattern match, leaving a fresh
            // parameter object to edit.
            if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_ParaData"] is HA1UV_Para Model_Ret)
            {
                Model = Model_Ret;
            }
            else
            {
                Model = new HA1UV_Para();
            }

            // Mode and region are folded into one Region value: mode 1 gives 0; mode 0 with region
            // 2 gives 2; mode 0 with any other region gives 1; any other mode gives 0.
            SettingsModel = CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_SettingsData"] as HA1UV_Settings;
            if (SettingsModel == null)
            {
                SettingsModel = new HA1UV_Settings();
            }

            //已经判断null
            if (SettingsModel.SpreadSpectrumMode == 1)
            {
                Region = 0;
            }
            else if (SettingsModel.SpreadSpectrumMode == 0)
            {
                if (SettingsModel.Region == 1)
                {
                    Region = 1;
                }
                else if (SettingsModel.Region == 2)
                {
                    Region = 2;
                }
                else
                {
                    // A region of 0 or 3 under mode 0 still shows as US.
                    Region = 1;
                }
            }
            else
            {
                Region = 0;
            }

            // Each frequency field runs all four rules. For example, with start 150 and end 140,
            // the start field fails the third rule with StartIsGreaterThanEnd and the end field
            // fails the second with EndIsLessThanStart. A null value fails the first and, through
            // lifted comparisons that yield false, the rest as well.
            Rules = new List<Func<decimal?, StringBoolean>>
            {
                value => value.HasValue ? true : T("Required"),
                value =>
                    (value.HasValue && value >= Model.FrequencyStart) ? true : T("EndIsLessThanStart"),
                value =>
                    (value.HasValue && value <= Model.FrequencyEnd) ? true : T("StartIsGreaterThanEnd"),
                value =>
                    (value >= 136 && value <= 174) ||
                    (value >= 400 && value <= 480)
                    ? true : T("InputIsOutofRange"),
            };
            await base.OnInitializedAsync();
        }
        /// <summary>
        /// Stores the edited model and settings back into the shared table. Steps run in order
        /// inside one try, so entries written before a failure stay in the table; any exception is
        /// logged and reported as SaveFail.
        /// </summary>
        private async void SaveConfig()
        {
            try
            {
                // Removing first keeps Add from meeting an existing key, so the entry is replaced
                // instead.
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_ParaData");
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_ParaData", Model);

                // The session flag decides whether the channel entry is swapped for a regional
                // list; null or false keeps the current channel data.
                var IsFactoryNewCps = await SessionStorageSer.GetItem<bool?>("IsFactoryNewCps");//HA1UV 特殊 频段转换
                // This is the inverse of the mapping in OnInitializedAsync: 0 gives mode 1 and
                // region 1, 1 gives mode 0 and region 1, and 2 gives mode 0 and region 2. A null
                // Region takes the default branch, which also gives mode 1 and region 1.
                switch (Region)
                {
                    case 0:
                        SettingsModel.SpreadSpectrumMode = 1;
                        SettingsModel.Region = 1;
                        if (IsFactoryNewCps == true)
                        {
                            var channelList = CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_ChannelData"] as HA1UV_ChannelList;
                            // The channel entry is replaced only when the US list entry is present
                            // as a List<HA1UV_Channel>; the table then holds that list itself
                            // under the channel key.
                            if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_USChannelData"] is List<HA1UV_Channel> channelList2)
                            {
                                channelList = new HA1UV_ChannelList
                                {
                                    ChannelSheetCount = channelList2.Count,
                                    ChannelSheetList = channelList2
                                };
                                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_ChannelData");
                                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_ChannelData", channelList.ChannelSheetList);
                            }
                        }
                        break;
                    case 1:
                        SettingsModel.SpreadSpectrumMode = 0;
                        SettingsModel.Region = 1;
                        if (IsFactoryNewCps == true)
                        {
                            var channelList = CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_ChannelData"] as HA1UV_ChannelList;
                            // Same swap as case 0, using the US list.
                            if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_USChannelData"] is List<HA1UV_Channel> channelList3)
                            {
                                channelList = new HA1UV_ChannelList
                                {
                                    ChannelSheetCount = channelList3.Count,
                                    ChannelSheetList = channelList3
                                };
                                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_ChannelData");
                                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_ChannelData", channelList.ChannelSheetList);
                            }
                        }
                        break;
                    case 2:
                        SettingsModel.SpreadSpectrumMode = 0;
                        SettingsModel.Region = 2;
                        if (IsFactoryNewCps == true)
                        {
                            var channelList = CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_ChannelData"] as HA1UV_ChannelList;
                            // Region 2 takes its channels from the EU list instead.
                            if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_EUChannelData"] is List<HA1UV_Channel> channelList4)
                            {
                                channelList = new HA1UV_ChannelList
                                {
                                    ChannelSheetCount = channelList4.Count,
                                    ChannelSheetList = channelList4
                                };
                                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_ChannelData");
                                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_ChannelData", channelList.ChannelSheetList);
                            }
                        }
                        break;
                    // No channel swap happens here, even when the flag is set.
                    default:
                        SettingsModel.SpreadSpectrumMode = 1;
                        SettingsModel.Region = 1;
                        break;

                }
                // Settings are written after the switch so the stored object carries the newly
                // chosen mode and region.
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_SettingsData");
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_SettingsData", SettingsModel);

                // The snackbar task is not awaited, so the save finishes without waiting for the
                // message.
                _ = ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                _ = ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            }
        }
        /// <summary>
        /// Queues a snackbar message of the given type, with 5000 passed as its display time.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
        /// <summary>
        /// Starts true, so every input is disabled unless this is set to false.
        /// </summary>
        public bool IsDisabled { get; set; } = true;
        /// <summary>
        /// Ids must stay 0, 1 and 2 to match the Region values handled in OnInitializedAsync and
        /// SaveConfig; names are keys passed through T.
        /// </summary>
        List<ComBoboxType> SaleAreaList = new()
        {
            new () { Name="Region_AllSpreadSpectrum",Id=0},
            new () { Name="Region_US",Id=1},
            new () { Name="Region_EU",Id=2}
        };
        #region privae
        [Inject] private Toolbelt.Blazor.HotKeys2.HotKeys HotKeys { get; set; }
        [Inject] private AppService AppService { get; set; }
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        /// <summary>
        /// Shows the save result messages through ShowMsgInfo.
        /// </summary>
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        /// <summary>
        /// Supplies the IsFactoryNewCps flag read during SaveConfig.
        /// </summary>
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
        #endregion
        #endregion
    }
}
