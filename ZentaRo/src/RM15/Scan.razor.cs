/*
 * Renders and edits the scan settings of one RM15 scan record as a Blazor page whose render tree
 * is built by hand. On initialisation the page picks a record from the shared "RM15_ScanData"
 * table. It also builds the hang-time options and, from "RM15_ChannelData", the transmit-channel
 * options and a checkbox list of channels. BuildRenderTree lays out one label/field row per
 * setting through BuildFieldRow, filled by the SelectField, ChannelsNumField and
 * ChannelDrawerField fragments. Saving the channel drawer copies the ticked channels into Model.
 * The Save button writes list back into the table and reports the result in a snackbar.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.RM15
{
    /// <summary>
    /// 扫描
    /// </summary>
    [Route("/RM15/Scan")]
    public class Scan : ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// 通道数据列表
        /// </summary>
        [Parameter]
        public List<ScanChannelType> ChannelList { get; set; }
        /// <summary>
        /// The scan record being edited; every field fragment reads from and writes to this
        /// instance, and OnInitializedAsync replaces it before the first render.
        /// </summary>
        private RM15_Scan Model = new RM15_Scan();
        /// <summary>
        /// All scan records from the shared table; SaveConfig stores this list back under
        /// "RM15_ScanData".
        /// </summary>
        private List<RM15_Scan> list = new List<RM15_Scan>(); 
        /// <summary>
        /// 指定发射通道列表
        /// </summary>
        private List<ComBoboxType> DesignatedTransmissionChannelList { get; set; } = new List<ComBoboxType>()
        {
            new ComBoboxType(){Name="DesignatedTransmissionChannel_Selected",Id=0},
            new ComBoboxType(){Name="DesignatedTransmissionChannel_LastActiveChannel",Id=1},
            new ComBoboxType(){Name="DesignatedTransmissionChannel_DesignatedChannel",Id=2},
        };
        /// <summary>
        /// 扫描模式
        /// </summary>
        private List<ComBoboxType> ScanModeList { get; set; } = new List<ComBoboxType>()
        {
            new ComBoboxType(){Name="ScanMode_Carrier",Id=0},
            new ComBoboxType(){Name="ScanMode_Time",Id=1},
        };
        /// <summary>
        /// 亚音扫描模式
        /// </summary>
        private List<ComBoboxType> CtdcssModeList { get; set; } = new List<ComBoboxType>()
        {
            new ComBoboxType(){Name="ScanMode_CTC/CDC",Id=0},
            new ComBoboxType(){Name="ScanMode_CTC/CDCEnable",Id=1},
        };
        /// <summary>
        /// 扫描条件
        /// </summary>
        private List<ComBoboxType> ScanConditionList { get; set; } = new List<ComBoboxType>()
        {
            new ComBoboxType(){Name="ScanMode_CTC/CDC",Id=0},
            new ComBoboxType(){Name="ScanMode_CTC/CDCEnable",Id=1},
        };
        /// <summary>
        /// 扫描悬停时间
        /// </summary>
        private List<ComBoboxType> ScanHangTimeList { get; set; } = new List<ComBoboxType>();
        /// <summary>
        /// 发射通道
        /// </summary>
        private List<ComBoboxType> TransmitChannelList { get; set; } = new List<ComBoboxType>();

        /// <summary>
        /// Emits the form rows in a fixed order: designated transmit channel, transmit channel,
        /// scan mode, hang time, tone mode, channel count, channel list, and finally the Save
        /// button.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxContainer>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(container =>
            {
                // Each row sits in its own region so the helper methods can restart their sequence
                // numbers at 0 without clashing with sibling rows when Blazor diffs the tree.
                container.OpenRegion(2);
                BuildFieldRow(container, "DesignatedTransmissionChannel", "justify-content: flex-end;white-space:nowrap",
                    SelectField("DesignatedTransmissionChannel", DesignatedTransmissionChannelList, Model.SpecifyTransmitChannel,
                        v => Model.SpecifyTransmitChannel = v, () => Model.SpecifyTransmitChannel));
                container.CloseRegion();

                container.OpenRegion(3);
                // The transmit channel select is disabled whenever a designated-transmit option is
                // chosen other than Id 2. For example, 0 or 1 disables it, while 2 or no choice at
                // all leaves it enabled.
                BuildFieldRow(container, "TransmitChannel", "justify-content: flex-end;",
                    SelectField("TransmitChannel", TransmitChannelList, Model.TransmitChannel,
                        v => Model.TransmitChannel = v, () => Model.TransmitChannel,
                        Model.SpecifyTransmitChannel.HasValue && Model.SpecifyTransmitChannel != 2));
                container.CloseRegion();

                container.OpenRegion(4);
                BuildFieldRow(container, "ScanMode", "justify-content: flex-end;",
                    SelectField("ScanMode", ScanModeList, Model.ScanMode,
                        v => Model.ScanMode = v, () => Model.ScanMode));
                container.CloseRegion();

                container.OpenRegion(5);
                BuildFieldRow(container, "ScanHangTime", "justify-content: flex-end;",
                    SelectField("ScanHangTime", ScanHangTimeList, Model.HangTime,
                        v => Model.HangTime = v, () => Model.HangTime));
                container.CloseRegion();

                container.OpenRegion(6);
                BuildFieldRow(container, "ToneMode", "justify-content: flex-end;",
                    SelectField("ToneMode", CtdcssModeList, Model.CtdcssMode,
                        v => Model.CtdcssMode = v, () => Model.CtdcssMode));
                container.CloseRegion();

                container.OpenRegion(7);
                BuildFieldRow(container, "ChannelsNum", "justify-content: flex-end;", ChannelsNumField());
                container.CloseRegion();

                container.OpenRegion(8);
                BuildFieldRow(container, "ScanChannelList", "justify-content: flex-end;", ChannelDrawerField());
                container.CloseRegion();

                container.OpenRegion(9);
                BuildSaveRow(container);
                container.CloseRegion();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// 标签列 + 内容列
        /// </summary>
        private void BuildFieldRow(RenderTreeBuilder builder, string labelKey, string labelStyle, RenderFragment field)
        {
            // Builds one baseline-aligned row with two columns, each 6 of 12 grid units at Md and
            // Sm. The left column holds the translated label and the right column holds the
            // supplied field fragment.
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(3);
                row.AddComponentParameter(4, "Md", (StringNumber)6);
                row.AddComponentParameter(5, "Sm", (StringNumber)6);
                row.AddAttribute(6, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(7);
                    col.AddComponentParameter(8, "Style", labelStyle);
                    col.AddAttribute(9, "ChildContent", (RenderFragment)(sub => sub.AddContent(10, T(labelKey))));
                    col.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MxCol>(11);
                row.AddComponentParameter(12, "Md", (StringNumber)6);
                row.AddComponentParameter(13, "Sm", (StringNumber)6);
                row.AddAttribute(14, "ChildContent", field);
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns a fragment for an outlined, fixed-width select over ComBoboxType items. Each
        /// option shows the translation of its Name and uses its Id as the value. Changes go
        /// through setValue into Model, and valueExpression names the bound property for the
        /// input's binding.
        /// </summary>
        private RenderFragment SelectField(string labelKey, List<ComBoboxType> items, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression, bool? disabled = null)
        {
            return builder =>
            {
                builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
                builder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
                builder.AddComponentParameter(2, "Outlined", true);
                builder.AddComponentParameter(3, "Style", "max-width:220px;min-width:220px;");
                builder.AddComponentParameter(4, "Label", T(labelKey));
                builder.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                // The Disabled parameter is only set when a value is given, so callers that pass
                // nothing leave the select at its own default.
                if (disabled.HasValue)
                {
                    builder.AddComponentParameter(7, "Disabled", disabled.Value);
                }
                builder.AddComponentParameter(8, "Value", value);
                builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                builder.AddComponentParameter(10, "ValueExpression", valueExpression);
                builder.CloseComponent();
            };
        }

        /// <summary>
        /// Returns a fragment for a numeric input bound to Model.ChannelsNum; SetValue also
        /// overwrites this number with the count of ticked channels when the drawer is saved.
        /// </summary>
        private RenderFragment ChannelsNumField()
        {
            return builder =>
            {
                builder.OpenComponent<MxInput<decimal>>(0);
                builder.AddComponentParameter(1, "Outlined", true);
                builder.AddComponentParameter(2, "Type", "number");
                builder.AddComponentParameter(3, "Style", "max-width:220px;min-width:220px;");
                builder.AddComponentParameter(4, "Value", Model.ChannelsNum);
                builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<decimal>(this, v => Model.ChannelsNum = v));
                builder.AddComponentParameter(6, "ValueExpression", (Expression<Func<decimal>>)(() => Model.ChannelsNum));
                builder.CloseComponent();
            };
        }

        /// <summary>
        /// Returns a fragment for a 500-wide drawer opened by an "Edit" button, holding one
        /// checkbox per entry of ChannelList. Ticking a box only changes that entry's Status;
        /// Model.Channels is not touched until the drawer's save action calls SetValue.
        /// </summary>
        private RenderFragment ChannelDrawerField()
        {
            return builder =>
            {
                builder.OpenComponent<MxDrawer>(0);
                builder.AddComponentParameter(1, "Title", T("ScanChannelList"));
                builder.AddComponentParameter(2, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, SetValue));
                builder.AddComponentParameter(3, "SaveProps", new Action<ModalButtonProps>(prop =>
                {
                    prop.Color = "primary";
                    prop.Depressed = true;
                }));
                builder.AddComponentParameter(4, "Width", (StringNumber)500);
                builder.AddAttribute(5, "ActivatorContent", (RenderFragment<ActivatorProps>)(context => activator =>
                {
                    activator.OpenComponent<MxButton>(6);
                    // The activator's attributes are spread onto the button so that clicking it
                    // opens the drawer.
                    activator.AddMultipleAttributes(7, context.Attrs);
                    activator.AddAttribute(8, "ChildContent", (RenderFragment)(button => button.AddContent(9, T("Edit"))));
                    activator.CloseComponent();
                }));
                builder.AddAttribute(10, "ChildContent", (RenderFragment)(drawer =>
                {
                    drawer.OpenComponent<MxRow>(11);
                    drawer.AddComponentParameter(12, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    drawer.AddAttribute(13, "ChildContent", (RenderFragment)(row =>
                    {
                        // ChannelList is filled in OnInitializedAsync, which finishes
                        // synchronously before the first render, so the loop has a list to walk.
                        foreach (var channel in ChannelList)
                        {
                            row.OpenComponent<MxCol>(14);
                            row.AddComponentParameter(15, "Md", (StringNumber)6);
                            row.AddComponentParameter(16, "Sm", (StringNumber)6);
                            row.AddAttribute(17, "ChildContent", (RenderFragment)(col =>
                            {
                                col.OpenComponent<MxSubheader>(18);
                                col.AddComponentParameter(19, "Style", "overflow:visible");
                                col.AddAttribute(20, "ChildContent", (RenderFragment)(sub =>
                                {
                                    sub.OpenComponent<MxCheckbox<bool?>>(21);
                                    sub.AddComponentParameter(22, "OnChange", EventCallback.Factory.Create<bool?>(this, () => CheckChange(channel)));
                                    sub.AddComponentParameter(23, "Value", channel.Status);
                                    // Each lambda captures its own loop variable, so every
                                    // checkbox writes Status on its own channel entry.
                                    sub.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<bool?>(this, v => channel.Status = v));
                                    sub.AddComponentParameter(25, "ValueExpression", (Expression<Func<bool?>>)(() => channel.Status));
                                    sub.AddAttribute(26, "LabelContent", (RenderFragment)(label => label.AddContent(27, channel.Name)));
                                    sub.CloseComponent();
                                }));
                                col.CloseComponent();
                            }));
                            row.CloseComponent();
                        }
                    }));
                    drawer.CloseComponent();
                }));
                builder.CloseComponent();
            };
        }

        /// <summary>
        /// Builds the last row, where an empty half-width column pushes the Save button into the
        /// right half to line up with the fields above.
        /// </summary>
        private void BuildSaveRow(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(3);
                row.AddComponentParameter(4, "Md", (StringNumber)6);
                row.CloseComponent();

                row.OpenComponent<MxCol>(5);
                row.AddComponentParameter(6, "Md", (StringNumber)6);
                row.AddAttribute(7, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(8);
                    col.AddComponentParameter(9, "Style", "overflow:visible");
                    col.AddAttribute(10, "ChildContent", (RenderFragment)(sub =>
                    {
                        sub.OpenComponent<MxButton>(11);
                        sub.AddComponentParameter(12, "Color", "primary");
                        // The bool returned by SaveConfig is not used here; the outcome is shown
                        // only through its snackbar.
                        sub.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { SaveConfig(); }));
                        sub.AddAttribute(14, "ChildContent", (RenderFragment)(button => button.AddContent(15, T("Save"))));
                        sub.CloseComponent();
                    }));
                    col.CloseComponent();
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Prepares every option list and picks the record to edit before the page first renders.
        /// The base call is returned, so the task it yields is what completes initialisation.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            ScanHangTimeList.Clear();
            // Builds 16 hang-time options: Id i is labelled with i+1 seconds, so Id 0 shows "1s"
            // and Id 15 shows "16s".
            for (int i = 0;i<16;i++)
            ScanHangTimeList.Add(new ComBoboxType(){
                Name=$"{i+1}s",
                Id=i,
            });
            var Settings = CpsHelper.Spec.RM15Cps.RM15_Table["RM15_SettingsData"] as RM15_Settings;
            var ScanList = CpsHelper.Spec.RM15Cps.RM15_Table["RM15_ScanData"] as List<RM15_Scan>;
            if (ScanList != null && ScanList.Count > 0)
            {
                list = ScanList;
                // CountryCategory is used as an index into the scan records only when it lies
                // between 0 and Count-1. With 3 records, a value of 2 selects list[2], while 5 or
                // null falls back to the first record.
                if (Settings != null && Settings.CountryCategory != null && Settings.CountryCategory >= 0 && Settings.CountryCategory < list.Count)
                {
                    this.Model = list[(int)Settings.CountryCategory];
                }
                else
                    this.Model = list.First();
            }
            else
            {
                // With no scan records in the table, the form edits a fresh record that is not
                // part of list.
                this.Model = new RM15_Scan();
            }

            TransmitChannelList = new List<ComBoboxType>();
            // Any ChannelList passed in as a parameter is replaced here by one rebuilt from the
            // channel table.
            ChannelList = new List<ScanChannelType>();
            var ChannelData = CpsHelper.Spec.RM15Cps.RM15_Table["RM15_ChannelData"] as List<RM15_Channel>;
            if (ChannelData != null)
            {
                for (int i = 0; i < ChannelData.Count; i++)
                {
                    var channelItem = ChannelData[i];
                    bool isSelected = false;
                    // A channel starts ticked when its ChNum appears in the selected record's
                    // Channels; an empty or null Channels leaves every box unticked.
                    if (Model != null && Model.Channels != null && Model.Channels.Count > 0 && Model.Channels.Any(x => x == channelItem.ChNum))
                    {
                        isSelected = true;
                    }
                    else
                    {
                        isSelected = false;
                    }
                    // Option and checkbox names come from the channel's position, while the value
                    // is its ChNum. For example, the third entry with ChNum 7 is shown as
                    // "Channel3" but carries Id 7.
                    TransmitChannelList.Add(new ComBoboxType()
                    {
                        Name = $"{T("Channel")}{i + 1}",
                        Id = channelItem.ChNum,
                    });
                    ChannelList.Add(new ScanChannelType()
                    {
                        Id = channelItem.ChNum,
                        Name = $"{T("Channel")}{i + 1}",
                        Status = isSelected,
                    });
                }
            }
            return base.OnInitializedAsync();
        }
        /// <summary>
        /// Drawer save handler that rebuilds Model.Channels from the checkboxes whose Status is
        /// exactly true; false and null both count as unticked. ChannelsNum then becomes the number
        /// of ticked channels, so ticking 3 of 5 stores those 3 Ids in list order and sets
        /// ChannelsNum to 3.
        /// </summary>
        private void SetValue()
        {
            var selectedChannels = ChannelList.Where(x => x.Status == true).ToList();
            Model.Channels.Clear();
            foreach (var item in selectedChannels)
            {
                // A null entry is stored as channel number 0.
                Model.Channels.Add(item?.Id ?? 0);
            }
            Model.ChannelsNum = selectedChannels.Count;
            // Requests a re-render so the channel-count input shows the new total.
            StateHasChanged();
        }
        private async Task CheckChange(ScanChannelType channel)
        {
            await Task.CompletedTask;
        }
        /// <summary>
        /// Writes list back to the shared table under "RM15_ScanData", then shows a success or
        /// failure snackbar. It returns true or false to match.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {

                // The old entry is removed first so that the following Add never meets the key
                // already present.
                CpsHelper.Spec.RM15Cps.RM15_Table.Remove("RM15_ScanData");
                CpsHelper.Spec.RM15Cps.RM15_Table.Add("RM15_ScanData", list);
                ShowMsgInfo(T("SaveSuccessfully"), BlazorComponent.AlertTypes.Success);
                return true;
            }
            catch (Exception ex)
            {
                // On failure the full exception text is logged before the error message is queued.
                LogsUtil.Info(ex.ToString());
                ShowMsgInfo(T("SaveFail"), BlazorComponent.AlertTypes.Error);
                return false;
            }
        }
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Queues a snackbar with false as the closeable flag and a 5000 ms timeout. Callers do
            // not await the returned task.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }
}
