/*
 * Shows a card form for RB58 emergency-alarm settings and saves them into the shared Cps table.
 * OnInitializedAsync builds the option lists, loads the stored alarm record (or a fresh one) into
 * Model, and moves the revert channel onto an existing option. BuildRenderTree then draws one
 * label-plus-autocomplete row per setting through RenderSelectRow, each bound two-way to a Model
 * property, followed by a Save button. Save replaces the table entry with Model and reports the
 * outcome in a snackbar. Loading and storing go through virtual members, so a derived page can
 * point them at another source.
 */
using BlazorComponent;
using Masa.Blazor;
using Mxl.Web.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Linq.Expressions;
using NavigationManager = Microsoft.AspNetCore.Components.NavigationManager;

namespace ZentaRo.Pages.RB58
{
    [Route("/RB58/Emer")]
    public class Emer : ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; } = default!;
        [Inject] private AvaloniaFileService FileService { get; set; } = default!;
        [Inject] private IPopupService PopupService { get; set; } = default!;
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; } = default!;
        [Inject] private NavigationManager NavMan { get; set; } = default!;
        [Inject] private ISessionStorageService SessionStorageSer { get; set; } = default!;
        [Inject] private ILocalStorageService LocalStorageSer { get; set; } = default!;
        /// <summary>
        /// Assigned in OnInitializedAsync before the first render; BuildRenderTree dereferences it
        /// directly, so that assignment must come first.
        /// </summary>
        public RB58_Emer Model { get; set; }
        /// <summary>
        /// Rebuilt in OnInitializedAsync; shared by the duration, MIC time and interval rows.
        /// </summary>
        List<ComBoboxType> EmerTimeList = [];
        List<ComBoboxType> EmerCycleTimeList = [];
        List<ComBoboxType> AlarmRevertChList = [];
        /// <summary>
        /// Each Id is the value written into Model when picked; each Name is a translation key
        /// passed through T when shown.
        /// </summary>
        List<ComBoboxType> AlarmTypeList = new List<ComBoboxType>()
        {
            new ComBoboxType() { Name = "AlarmType_CurrentChannel", Id = 0 },
            new ComBoboxType() { Name = "AlarmType_DesignatedChannel", Id = 1 },
            new ComBoboxType() { Name = "AlarmType_GroupCallChannel", Id = 2 }
        };
        List<ComBoboxType> AlarmModeList = new List<ComBoboxType>()
        {
            new ComBoboxType() { Name = "AlarmMode_Local", Id = 0 },
            new ComBoboxType() { Name = "AlarmMode_Distant", Id = 1 }
        };
        List<ComBoboxType> AlarmToneModeList = new List<ComBoboxType>()
        {
            new ComBoboxType() { Name = "AlarmToneMode_CarrierWave", Id = 0 },
            new ComBoboxType() { Name = "AlarmToneMode_CTCSS_DCS", Id = 1 }
        };

        /// <summary>
        /// Sequence numbers are fixed literals within each builder; the eight select rows take
        /// regions 0–7 and the Save row continues at 8, so the numbers in this builder stay
        /// distinct.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(text =>
                {
                    // The first argument is the region index for the row; it must differ from
                    // every sibling's, because the shared builder tells rows apart by it.
                    RenderSelectRow(text, 0, "AlarmTransmittingChannelType", "AlarmType", AlarmTypeList,
                        Model.AlarmTransmittingChannelType, v => Model.AlarmTransmittingChannelType = v, () => Model.AlarmTransmittingChannelType);
                    RenderSelectRow(text, 1, "AlarmToneMode", "AlarmToneMode", AlarmToneModeList,
                        Model.AlarmToneMode, v => Model.AlarmToneMode = v, () => Model.AlarmToneMode);
                    RenderSelectRow(text, 2, "AlarmMode", "AlarmMode", AlarmModeList,
                        Model.AlarmMode, v => Model.AlarmMode = v, () => Model.AlarmMode);
                    RenderSelectRow(text, 3, "DesignatedTransmissionChannel_DesignatedChannel", "AlarmRevertCh", AlarmRevertChList,
                        Model.AlarmRevertCh, v => Model.AlarmRevertCh = v, () => Model.AlarmRevertCh);
                    RenderSelectRow(text, 4, "AlarmDuration", "AlarmDuration", EmerTimeList,
                        Model.AlarmDuration, v => Model.AlarmDuration = v, () => Model.AlarmDuration);
                    RenderSelectRow(text, 5, "EmerCycle", "AlarmCycle", EmerCycleTimeList,
                        Model.AlarmCycle, v => Model.AlarmCycle = v, () => Model.AlarmCycle);
                    RenderSelectRow(text, 6, "AlarmMICTime", "AlarmMICTime", EmerTimeList,
                        Model.AlarmMICTime, v => Model.AlarmMICTime = v, () => Model.AlarmMICTime);
                    RenderSelectRow(text, 7, "AlarmInterval", "AlarmInterval", EmerTimeList,
                        Model.AlarmInterval, v => Model.AlarmInterval = v, () => Model.AlarmInterval);

                    // The first Md 6 column is left empty, so the Save button sits in the second
                    // half of the row on medium and wider screens.
                    text.OpenComponent<MxRow>(8);
                    text.AddComponentParameter(9, "Align", (StringEnum<AlignTypes>)AlignTypes.End);
                    text.AddAttribute(10, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(0);
                        row.AddComponentParameter(1, "Md", (StringNumber)6);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(2);
                        row.AddComponentParameter(3, "Md", (StringNumber)6);
                        row.AddAttribute(4, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(0);
                            col.AddComponentParameter(1, "Style", "overflow:visible");
                            col.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
                            {
                                header.OpenComponent<MxButton>(0);
                                header.AddComponentParameter(1, "Color", "primary");
                                // The bool that SaveConfig returns is discarded here; success or
                                // failure is shown only by the snackbar.
                                header.AddComponentParameter(2, "OnClick",
                                    EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { SaveConfig(); }));
                                header.AddAttribute(3, "ChildContent", (RenderFragment)(button => button.AddContent(0, T("Save"))));
                                header.CloseComponent();
                            }));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits one row with a translated title (Md 4) beside an outlined autocomplete (Md 6). The
        /// autocomplete shows the items by translated Name and uses Id as the value. value is the
        /// current model value, setValue writes a pick back, and valueExpression names the same
        /// property.
        /// </summary>
        private void RenderSelectRow(RenderTreeBuilder builder, int region, string title, string label, List<ComBoboxType> items,
            int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            // A region gives this row its own sequence-number space, so the literals 0–9 below can
            // repeat on every call without colliding with siblings.
            builder.OpenRegion(region);
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(0);
                row.AddComponentParameter(1, "Md", (StringNumber)4);
                row.AddAttribute(2, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(0);
                    col.AddComponentParameter(1, "Style", "justify-content: flex-end;");
                    col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(title))));
                    col.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MxCol>(3);
                row.AddComponentParameter(4, "Md", (StringNumber)6);
                row.AddAttribute(5, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(0);
                    col.AddComponentParameter(1, "Style", "overflow:visible");
                    col.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
                    {
                        // Type arguments are the item type, the item value type and the bound
                        // value type; all values are nullable ints, matching the model properties.
                        header.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
                        header.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
                        header.AddComponentParameter(2, "Outlined", true);
                        header.AddComponentParameter(3, "Style", "max-width:300px;min-width:300px;");
                        header.AddComponentParameter(4, "Label", T(label));
                        header.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                        header.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                        header.AddComponentParameter(7, "Value", value);
                        // Built with this as receiver, so after setValue updates Model the page
                        // re-renders with the new value.
                        header.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                        // Lets the component identify the bound property, as Blazor input
                        // components expect alongside Value and ValueChanged.
                        header.AddComponentParameter(9, "ValueExpression", valueExpression);
                        header.CloseComponent();
                    }));
                    col.CloseComponent();
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Runs before the first render. All three dynamic lists are cleared first, so a second run
        /// rebuilds them rather than appending duplicates.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            EmerTimeList.Clear();
            // Id i is labelled (i+1)*10: id 0 shows "10" and id 15 shows "160".
            for (int i = 0; i < 16; i++)
            {
                EmerTimeList.Add(new ComBoboxType() { Name = ((i + 1) * 10).ToString(), Id = i });
            }
            EmerCycleTimeList.Clear();
            // Id 0 is the "Infinite" entry; ids 1–15 are labelled i*5, so id 1 shows "5" and id 15
            // shows "75".
            EmerCycleTimeList.Add(new ComBoboxType() { Name = "Infinite", Id = 0 });
            for (var i = 1; i < 16; i++)
            {
                EmerCycleTimeList.Add(new ComBoboxType() { Name = ((i) * 5).ToString(), Id = i });
            }

            AlarmRevertChList.Clear();
            // Only usable channels (RB58's with ChannelStatus set) become revert targets. The list
            // uses each sheet's own index as the id, not its position, so ids can have gaps. If
            // there is no channel table or it has the wrong type, the list stays empty.
            foreach (var channel in UsableChannels)
            {
                AlarmRevertChList.Add(new ComBoboxType()
                {
                    Name = channel.ChannelSheetName,
                    Id = channel.ChannelSheetIndex
                });
            }


            // With no stored record, a new RB58_Emer starts with that type's default values.
            var model = StoredEmer;
            if (model != null)
            {
                Model = model;
            }
            else
            {
                Model = new RB58_Emer();
            }

            // Keeps the stored revert channel only if some option has that Id, otherwise takes the
            // first option's Id, or 0 when there are no options. Example: stored 7 with option ids
            // {0, 2, 5} becomes 0; stored 5 stays 5.
            Model.AlarmRevertCh = Model.AlarmRevertCh != null && AlarmRevertChList != null && AlarmRevertChList.Any(l => l.Id!=null&&l.Id.Equals(Model.AlarmRevertCh))
                ? Model.AlarmRevertCh
                : AlarmRevertChList != null && AlarmRevertChList.Count > 0
                    ? AlarmRevertChList.First().Id
                    : 0;
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// The channels a revert channel can be: RB58's enabled ones. RB58F's page gives its own.
        /// </summary>
        protected virtual List<RB58_Channel> UsableChannels =>
            (CpsHelper.Spec.RB58Cps.RB58_Table["RB58_ChannelData"] as RB58_ChannelList)?.ChannelSheetList.FindAll(x => x.ChannelStatus) ?? new();

        /// <summary>
        /// The alarm the model's Cps reads into its table and writes from it.
        /// </summary>
        protected virtual RB58_Emer? StoredEmer => CpsHelper.Spec.RB58Cps.RB58_Table["RB58_EmerData"] as RB58_Emer;

        /// <summary>
        /// Virtual, like the two properties above, so a derived page can save to the same place it
        /// loads from.
        /// </summary>
        protected virtual void StoreEmer(RB58_Emer model)
        {
            // Removing first means Add never meets an existing key, so the entry ends up holding
            // exactly this model instance.
            CpsHelper.Spec.RB58Cps.RB58_Table.Remove("RB58_EmerData");
            CpsHelper.Spec.RB58Cps.RB58_Table.Add("RB58_EmerData", model);
        }

        /// <summary>
        /// Any exception from StoreEmer is logged in full at Info level and turned into an error
        /// snackbar with a false result. The table is changed only in memory here.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                StoreEmer(Model);
                ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                return false;
            }
        }

        /// <summary>
        /// Queues a snackbar with the given text and alert type; the third argument is false, and
        /// 5000 is its timeout in milliseconds. Callers do not await the returned task.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type) => PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
    }
}
