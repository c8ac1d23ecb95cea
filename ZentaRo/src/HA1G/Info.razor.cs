/*
 * Shows and edits a set of HA1G device parameters: a frequency range, three text fields and a
 * sale-area choice, all built by hand through RenderTreeBuilder. OnInitializedAsync takes the
 * parameter and settings objects from the shared HA1G_Table, or creates new ones if they are
 * absent or of another type. It then folds the settings' SpreadSpectrumMode and Region into one
 * Region choice and builds the validation rules for the frequency fields. BuildRenderTree wraps
 * each label and field in BuildRow, and every field binds straight to Model or Region through
 * ValueChanged callbacks. SaveConfig reverses the Region mapping, writes both objects back to the
 * table and reports the outcome in a snackbar.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Hosting;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Linq.Expressions;
using System.Security.Cryptography;
using Toolbelt.Blazor.HotKeys2;

namespace ZentaRo.Pages.HA1G
{
    [Route("/HA1G/Info")]
    public class Info : ProComponentBase
    {
        /// <summary>
        /// Shared by both frequency fields. It is assigned in OnInitializedAsync before that
        /// method's only await, so it is set by the time the first render reads it.
        /// </summary>
        private IEnumerable<Func<decimal?, StringBoolean>> Rules { get; set; }

        [Parameter]
        public HA1G_Para Model { get; set; }

        public HA1G_Settings SettingsModel { get; set; }

        /// <summary>
        /// Single sale-area choice whose value matches the Id of a SaleAreaList entry. It is
        /// derived from, and written back to, SpreadSpectrumMode and Region on SettingsModel.
        /// </summary>
        public int? Region { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxContainer>(0);
            // Each row gets its own outer sequence number (2 to 6), and BuildRow opens a region
            // for it, so the rows can reuse the same inner numbers.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
            {
                BuildRow(content, 2, "FrequencyRange", field => BuildFieldHeader(field, BuildFrequencyRange));
                BuildRow(content, 3, "MachineCode", field => BuildFieldHeader(field, header =>
                    BuildTextField(header, Model.MachineCode, value => Model.MachineCode = value, () => Model.MachineCode, true)));
                BuildRow(content, 4, "SerialNumber", field => BuildFieldHeader(field, header =>
                    BuildTextField(header, Model.SerialNumber, value => Model.SerialNumber = value, () => Model.SerialNumber, false)));
                BuildRow(content, 5, "FirmwareVersion", field => BuildFieldHeader(field, header =>
                    BuildTextField(header, Model.FirmwareVersion, value => Model.FirmwareVersion = value, () => Model.FirmwareVersion, false)));
                BuildRow(content, 6, "SaleArea", BuildSaleAreaField);
            }));
            builder.CloseComponent();
        }

        private void BuildRow(RenderTreeBuilder builder, int sequence, string labelKey, RenderFragment field)
        {
            // A region starts a fresh sequence space, so the fixed numbers 0 to 5 used inside stay
            // distinct per row when Blazor diffs the tree.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(0);
                row.AddComponentParameter(1, "Md", (StringNumber)4);
                row.AddAttribute(2, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(0);
                    col.AddComponentParameter(1, "Style", "justify-content: flex-end;");
                    // labelKey is a localization key, so the label shows the translated text.
                    col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(labelKey))));
                    col.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MxCol>(3);
                row.AddComponentParameter(4, "Md", (StringNumber)6);
                // The caller's field fragment fills the 6-wide column to the right of the 4-wide
                // label column.
                row.AddAttribute(5, "ChildContent", field);
                row.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private static void BuildFieldHeader(RenderTreeBuilder builder, RenderFragment content)
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddComponentParameter(1, "Style", "overflow:visible");
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        }

        private void BuildFrequencyRange(RenderTreeBuilder builder)
        {
            BuildFrequencyField(builder, 0, "max-width:200px;", Model.FrequencyStart, value => Model.FrequencyStart = value, () => Model.FrequencyStart);
            builder.AddMarkupContent(1, " — ");
            BuildFrequencyField(builder, 2, "max-width:200px", Model.FrequencyEnd, value => Model.FrequencyEnd = value, () => Model.FrequencyEnd);
        }

        private void BuildFrequencyField(RenderTreeBuilder builder, int sequence, string style, decimal? value, Action<decimal?> setValue, Expression<Func<decimal?>> valueExpression)
        {
            // A region is needed here because this method is called twice in one parent with the
            // same inner sequence numbers.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxTextField<decimal?>>(0);
            builder.AddComponentParameter(1, "Label", "");
            builder.AddComponentParameter(2, "Type", "number");
            builder.AddComponentParameter(3, "Dense", true);
            builder.AddComponentParameter(4, "SingleLine", true);
            // Every rule runs on whichever field is being edited. Rule two compares the value with
            // FrequencyStart and rule three with FrequencyEnd. Example: start 150 and end 140 make
            // the start field fail with StartIsGreaterThanEnd and the end field fail with
            // EndIsLessThanStart.
            builder.AddComponentParameter(5, "Rules", Rules);
            builder.AddComponentParameter(6, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
            {
                // These are only input bounds. A value such as 300 lies inside 136 to 480 but
                // still fails the band rule set in OnInitializedAsync.
                prop.Min = 136;
                prop.Max = 480;
                prop.Step = 1;
            }));
            builder.AddComponentParameter(7, "Outlined", true);
            builder.AddComponentParameter(8, "Style", style);
            builder.AddComponentParameter(9, "Disabled", IsDisabled);
            builder.AddComponentParameter(10, "Value", value);
            // Using this as the receiver makes the component re-render after the setter updates
            // Model.
            builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.AddComponentParameter(12, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void BuildTextField(RenderTreeBuilder builder, string value, Action<string> setValue, Expression<Func<string>> valueExpression, bool outlinedWithLabel)
        {
            builder.OpenComponent<MxTextField<string>>(0);
            // Only the MachineCode field passes true, so it alone is outlined with an empty label.
            if (outlinedWithLabel)
            {
                builder.AddComponentParameter(1, "Label", "");
                builder.AddComponentParameter(2, "Outlined", true);
            }
            builder.AddComponentParameter(3, "Disabled", IsDisabled);
            builder.AddComponentParameter(4, "Value", value);
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.AddComponentParameter(6, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        private void BuildSaleAreaField(RenderTreeBuilder builder)
        {
            // The type arguments are the item type, the item's value type and the bound value
            // type, all nullable ints for the last two.
            builder.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
            builder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)SaleAreaList);
            builder.AddComponentParameter(2, "Label", T("SaleArea"));
            // Item names are localization keys, translated per item.
            builder.AddComponentParameter(3, "ItemText", (Func<ComBoboxType, string>)(item => T(item.Name)));
            builder.AddComponentParameter(4, "Disabled", IsDisabled);
            builder.AddComponentParameter(5, "Outlined", true);
            builder.AddComponentParameter(6, "Style", "max-width:300px;min-width:300px;");
            builder.AddComponentParameter(7, "ItemValue", (Func<ComBoboxType, int?>)(item => item.Id));
            builder.AddComponentParameter(8, "Value", Region);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Region = value));
            builder.AddComponentParameter(10, "ValueExpression", (Expression<Func<int?>>)(() => Region));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // The pattern match fails for a null entry or an entry of another type, and in either
            // case the page falls back to an empty parameter object.
            if (CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_ParaData"] is HA1G_Para data)
            {
                Model = data;
            }
            else
            {
                Model = new HA1G_Para();
            }

            // The as cast yields null on a type mismatch, which the check below replaces with a
            // new settings object.
            SettingsModel = CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_SettingsData"] as HA1G_Settings;
            if (SettingsModel == null)
            {
                SettingsModel = new HA1G_Settings();
            }

            // Mapping: mode 0 gives 0; mode 1 with Region 2 gives 2; mode 1 with any other Region
            // gives 1 (for example Region 5 gives 1); any other mode gives 0.
            if (SettingsModel.SpreadSpectrumMode == 0)
            {
                Region = 0;
            }
            else if (SettingsModel.SpreadSpectrumMode == 1)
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
                    Region = 1;
                }
            }
            else
            {
                Region = 0;
            }

            // For a null value, lifted comparisons are false, so every rule fails, not just
            // Required. For a set value, rule four accepts only 136 to 174 or 400 to 480, so 175
            // is rejected and 174 and 400 are accepted.
            Rules = new List<Func<decimal?, StringBoolean>>()
            {
                value => value.HasValue ? true : T("Required") ,
                value => value >= Model.FrequencyStart && value.HasValue ? true : T("EndIsLessThanStart") ,
                value => value <= Model.FrequencyEnd && value.HasValue ? true : T("StartIsGreaterThanEnd") ,
                value=> ((value >= 136 && value <= 174) || (value >= 400 && value <=480)) ? true : T("InputIsOutofRange"),
            };
            // The base call comes last, so Model, SettingsModel, Region and Rules are all set
            // before it runs.
            await base.OnInitializedAsync();
        }

        [Inject] private HotKeys HotKeys { get; set; }
        [Inject] private AppService AppService { get; set; }
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// Defaults to true, so every field renders disabled until this is changed.
        /// </summary>
        public bool IsDisabled { get; set; } = true;

        private bool SaveConfig()
        {
            try
            {
                // The entry is removed before it is added, so Model replaces the stored object
                // instead of being added a second time under the same key.
                CpsHelper.Spec.HA1GCps.HA1G_Table.Remove("HA1G_ParaData");
                CpsHelper.Spec.HA1GCps.HA1G_Table.Add("HA1G_ParaData", Model);

                // Inverse of the load mapping, except that mode 0 is always saved with Region 1. A
                // null or unknown Region also saves as mode 0 with Region 1, so settings loaded as
                // mode 0 with Region 2 come back as Region 1.
                switch (Region)
                {
                    case 0:
                        SettingsModel.SpreadSpectrumMode = 0;
                        SettingsModel.Region = 1;
                        break;

                    case 1:
                        SettingsModel.SpreadSpectrumMode = 1;
                        SettingsModel.Region = 1;
                        break;

                    case 2:
                        SettingsModel.SpreadSpectrumMode = 1;
                        SettingsModel.Region = 2;
                        break;

                    default:
                        SettingsModel.SpreadSpectrumMode = 0;
                        SettingsModel.Region = 1;
                        break;
                }

                CpsHelper.Spec.HA1GCps.HA1G_Table.Remove("HA1G_SettingsData");
                CpsHelper.Spec.HA1GCps.HA1G_Table.Add("HA1G_SettingsData", SettingsModel);

                // The snackbar task is not awaited, so the method returns true as soon as the
                // message is queued.
                ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                return true;
            }
            catch (Exception err)
            {
                // Any failure in the table updates or the snackbar call is logged, reported with
                // SaveFail and returned as false. Writes made before the failure stay in place.
                LogsUtil.Info(err.ToString());
                ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                return false;
            }
        }

        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // The alert type passed in sets the snackbar's severity, so success and error messages
            // look different.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        /// <summary>
        /// The Ids 0, 1 and 2 are exactly the Region values that OnInitializedAsync produces and
        /// SaveConfig handles explicitly.
        /// </summary>
        private List<ComBoboxType> SaleAreaList = new List<ComBoboxType>()
        {
            new ComBoboxType()
            {
                Name="Region_AllSpreadSpectrum",
                Id=0
            },
            new ComBoboxType()
            {
                Name="Region_US",
                Id=1
            },
            new ComBoboxType()
            {
                Name="Region_EU",
                Id=2
            },
        };
    }
}
