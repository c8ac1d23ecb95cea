/*
 * Blazor page at /RA88/Scan that edits the radio's scan settings, which are kept in the shared
 * RA88Cps.RA88_Table. On initialization it builds the hang-time options, loads the scan settings
 * stored under nameof(RA88_ScanData) into Model, and turns the channel list stored under
 * nameof(RA88_ChannelData) into transmit-channel options and a checkbox list. BuildRenderTree lays
 * out labelled rows whose selects and number input write straight back into Model, plus a drawer
 * for picking the scanned channels. Saving the drawer runs SetValue, which copies the checked
 * channel indices into Model.Channels, recounts them and writes Model back into the table.
 * Throughout, a channel's zero-based index is its Id and the value stored in Model.Channels, while
 * its display name uses index + 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using static ZentaRo.Model.Spec.DataKeyName;
using ZentaRo.Model.VM;
using ZentaRo.Pages.RA88;
using ZentaRo.Services;
using ZentaRo.Utils;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using CpsHelper;
using Avalonia;

namespace ZentaRo.Pages.RA88
{
    [Microsoft.AspNetCore.Components.Route("/RA88/Scan")]
    public class Scan : ProComponentBase
    {
        /// <summary>
        /// Although declared as a parameter, OnInitializedAsync replaces this list, so whatever a
        /// parent passes in is discarded; each entry carries a channel index, display name and
        /// checkbox state.
        /// </summary>
        [Parameter] public List<ScanChannelType> ChannelList { get; set; }

        #region 界面元素

        #region 输入框 和 核对框

        /// <summary>
        /// Starts as an empty settings object and is replaced in OnInitializedAsync by the object
        /// read from the table; every editor on the page binds to its properties.
        /// </summary>
        private ZentaRo.Model.Spec.RA88_Scan Model = new ZentaRo.Model.Spec.RA88_Scan();

        /// <summary>
        /// Each option's Id is the enum value cast to int, which is what the select writes into
        /// Model; Name is a localization key that is passed through T when the select renders.
        /// </summary>
        private List<ComBoboxType> DesignatedTransmissionChannelList = new List<ComBoboxType>()

        {
            new ComBoboxType()
            {

                Name = "DesignatedTransmissionChannel_Selected",
                Id = (int)DesignatedTransmissionChannel.Selected 
            },
            new ComBoboxType()
            {

                Name = "DesignatedTransmissionChannel_LastActiveChannel",
                Id = (int)DesignatedTransmissionChannel.LastActiveChannel
            },
            new ComBoboxType()
            {

                Name = "DesignatedTransmissionChannel_DesignatedChannel",
                Id = (int)DesignatedTransmissionChannel.DesignatedChannel
            }
        };
        private List<ComBoboxType> ScanModeList = new List<ComBoboxType>()

        {
            new ComBoboxType()
            {

                Name = "ScanMode_Carrier",
                Id = (int)ScanMode.Carrier
            },
            new ComBoboxType()
            {

                Name = "ScanMode_Time",
                Id = (int)ScanMode.Time
            }
        };
        private List<ComBoboxType> ScanConditionList = new List<ComBoboxType>()

        {
            new ComBoboxType()
            {

           
                Name = "ScanMode_CTC/CDC",
                Id = (int)ScanConditions.CTC_CDC
            },
            new ComBoboxType()
            {

              
                Name = "ScanMode_CTC/CDCEnable",
                Id = (int)ScanConditions.CTC_CDCEnable
            }
        };
        /// <summary>
        /// Filled in OnInitializedAsync with 16 entries, Ids 0 to 15.
        /// </summary>
        private List<ComBoboxType> ScanHangTimeList = new List<ComBoboxType>();


        /// <summary>
        /// Rebuilt in OnInitializedAsync with one entry per stored channel, whose Id is the channel
        /// index.
        /// </summary>
        private List<ComBoboxType> TransmitChannelList = new List<ComBoboxType>();


        #endregion


        #endregion  

        #region 依赖注入变量  

        [Microsoft.AspNetCore.Components.Inject] UtilService UtilSer { get; set; }
        [Microsoft.AspNetCore.Components.Inject] AvaloniaFileService  FileService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IPopupService PopupService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IDispatchService<VMMsgData> DispatchService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] NavigationManager NavMan { get; set; }
        [Microsoft.AspNetCore.Components.Inject] ISessionStorageService SessionStorageSer { get; set; }
        [Microsoft.AspNetCore.Components.Inject] ILocalStorageService LocalStorageSer { get; set; }

        #endregion

        #region 界面布局

        /// <summary>
        /// Renders one MxContainer holding seven label/editor rows. Each select row receives the
        /// current Model value, a setter lambda and a getter expression, so a change in the select
        /// is written straight back into Model. The last two rows take custom editors instead of a
        /// select.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxContainer>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(container =>
            {
                // Callbacks are created with this page as receiver, so after a selection the
                // setter runs and the page re-renders with the new Model value.
                BuildSelectRow(container, "DesignatedTransmissionChannel", "justify-content: flex-end;white-space:nowrap", DesignatedTransmissionChannelList,
                    Model.SpecifyTransmitChannel, value => Model.SpecifyTransmitChannel = value, () => Model.SpecifyTransmitChannel);
                BuildSelectRow(container, "ScanMode", "justify-content: flex-end;", ScanModeList,
                    Model.ScanMode, value => Model.ScanMode = value, () => Model.ScanMode);
                BuildSelectRow(container, "ToneMode", "justify-content: flex-end;", ScanConditionList,
                    Model.ScanStayConditions, value => Model.ScanStayConditions = value, () => Model.ScanStayConditions);
                BuildSelectRow(container, "ScanHangTime", "justify-content: flex-end;", ScanHangTimeList,
                    Model.HangTime, value => Model.HangTime = value, () => Model.HangTime);
                BuildSelectRow(container, "TransmitChannel", "justify-content: flex-end;", TransmitChannelList,
                    Model.TransmitChannel, value => Model.TransmitChannel = value, () => Model.TransmitChannel);
                // ChannelsNum can be typed here, but SetValue overwrites it with the number of
                // checked channels whenever the drawer is saved.
                BuildRow(container, "ChannelsNum", "justify-content: flex-end;", BuildChannelsNumInput);
                BuildRow(container, "ScanChannelList", "justify-content: flex-end;", BuildScanChannelDrawer);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// 一行：左侧标题，右侧编辑控件
        /// </summary>
        private void BuildRow(RenderTreeBuilder builder, string titleKey, string titleStyle, RenderFragment editor)
        {
            // Rows align to the end and split into two columns of 6 on the 12-column grid: the
            // left one holds the localized title, the right one holds the editor fragment passed
            // in by the caller.
            builder.OpenComponent<MxRow>(10);
            builder.AddComponentParameter(11, "Align", (StringEnum<AlignTypes>)AlignTypes.End);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(13);
                row.AddComponentParameter(14, "Md", (StringNumber)6);
                row.AddComponentParameter(15, "Sm", (StringNumber)6);
                row.AddAttribute(16, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(17);
                    col.AddComponentParameter(18, "Style", titleStyle);
                    col.AddAttribute(19, "ChildContent", (RenderFragment)(sub => sub.AddContent(20, T(titleKey))));
                    col.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MxCol>(21);
                row.AddComponentParameter(22, "Md", (StringNumber)6);
                row.AddComponentParameter(23, "Sm", (StringNumber)6);
                row.AddAttribute(24, "ChildContent", editor);
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps BuildRow with an outlined MxSelect of fixed 220px width. value is captured at
        /// render time, setValue receives the new selection, and valueExpression identifies the
        /// bound property for the component's form support; int? allows an unset (null) selection.
        /// </summary>
        private void BuildSelectRow(RenderTreeBuilder builder, string key, string titleStyle, IList<ComBoboxType> items,
            int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            BuildRow(builder, key, titleStyle, editor =>
            {
                editor.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(30);
                editor.AddComponentParameter(31, "Items", items);
                editor.AddComponentParameter(32, "Outlined", true);
                editor.AddComponentParameter(33, "Style", "max-width:220px;min-width:220px;");
                editor.AddComponentParameter(34, "Label", T(key));
                // Items show the localized Name but store their Id; for example, picking
                // "ScanMode_Time" stores (int)ScanMode.Time into Model.ScanMode.
                editor.AddComponentParameter(35, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                editor.AddComponentParameter(36, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                editor.AddComponentParameter(37, "Value", value);
                editor.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                editor.AddComponentParameter(39, "ValueExpression", valueExpression);
                editor.CloseComponent();
            });
        }

        /// <summary>
        /// Outlined numeric input bound two-way to Model.ChannelsNum as a decimal.
        /// </summary>
        private void BuildChannelsNumInput(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxInput<decimal>>(40);
            builder.AddComponentParameter(41, "Outlined", true);
            builder.AddComponentParameter(42, "Type", "number");
            builder.AddComponentParameter(43, "Style", "max-width:220px;min-width:220px;");
            builder.AddComponentParameter(44, "Value", Model.ChannelsNum);
            builder.AddComponentParameter(45, "ValueChanged", EventCallback.Factory.Create<decimal>(this, new Action<decimal>(value => Model.ChannelsNum = value)));
            builder.AddComponentParameter(46, "ValueExpression", (Expression<Func<decimal>>)(() => Model.ChannelsNum));
            builder.CloseComponent();
        }

        /// <summary>
        /// Drawer, 500 wide, opened by an "Edit" button, containing one checkbox per entry of
        /// ChannelList. A checkbox toggle writes only channel.Status; Model.Channels changes only
        /// when the drawer's save button fires OnSave, which calls SetValue. Toggles made without
        /// saving stay in ChannelList.
        /// </summary>
        private void BuildScanChannelDrawer(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxDrawer>(50);
            builder.AddComponentParameter(51, "Title", T("ScanChannelList"));
            builder.AddComponentParameter(52, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, new Action(SetValue)));
            builder.AddComponentParameter(53, "SaveProps", new Action<ModalButtonProps>(prop =>
            {
                prop.Color = "primary";
                prop.Depressed = true;
            }));
            builder.AddComponentParameter(54, "Width", (StringNumber)500);
            builder.AddAttribute(55, "ActivatorContent", (RenderFragment<ActivatorProps>)(context => activator =>
            {
                activator.OpenComponent<MxButton>(56);
                // Spreading the activator attributes onto the button attaches the drawer's open
                // handler to it.
                activator.AddMultipleAttributes(57, context.Attrs);
                activator.AddAttribute(58, "ChildContent", (RenderFragment)(button => button.AddContent(59, T("Edit"))));
                activator.CloseComponent();
            }));
            builder.AddAttribute(60, "ChildContent", (RenderFragment)(drawer =>
            {
                drawer.OpenComponent<MxRow>(61);
                drawer.AddComponentParameter(62, "Align", (StringEnum<AlignTypes>)AlignTypes.End);
                drawer.AddAttribute(63, "ChildContent", (RenderFragment)(row =>
                {
                    // Each iteration's channel variable is a fresh capture, so every checkbox
                    // lambda below binds to its own list entry.
                    foreach (var channel in ChannelList)
                    {
                        row.OpenComponent<MxCol>(64);
                        row.AddComponentParameter(65, "Md", (StringNumber)6);
                        row.AddComponentParameter(66, "Sm", (StringNumber)6);
                        row.AddAttribute(67, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(68);
                            col.AddComponentParameter(69, "Style", "overflow:visible");
                            col.AddAttribute(70, "ChildContent", (RenderFragment)(sub =>
                            {
                                sub.OpenComponent<MxCheckbox<bool?>>(71);
                                sub.AddComponentParameter(72, "OnChange", EventCallback.Factory.Create<bool?>(this, new Func<Task>(() => CheckChange(channel))));
                                // Value, ValueChanged and ValueExpression together bind the
                                // checkbox to channel.Status; a null Status is treated as
                                // unchecked when saving.
                                sub.AddComponentParameter(73, "Value", channel.Status);
                                sub.AddComponentParameter(74, "ValueChanged", EventCallback.Factory.Create<bool?>(this, new Action<bool?>(value => channel.Status = value)));
                                sub.AddComponentParameter(75, "ValueExpression", (Expression<Func<bool?>>)(() => channel.Status));
                                sub.AddAttribute(76, "LabelContent", (RenderFragment)(label => label.AddContent(77, channel.Name)));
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
        }

        #endregion

       
        /// <summary>
        /// Runs synchronously and then returns the base task; it fills all option lists and Model
        /// before the first render.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // Clearing first keeps a repeated initialization from doubling the list.
            ScanHangTimeList.Clear();
            //设置扫描默认挂起时间
            for (int i = 0; i < 16; i++)
            {
                {
                    // Index i maps to label i+1 seconds, so stored HangTime 0 means "1s" and 15
                    // means "16s".
                    ScanHangTimeList.Add(new ComBoboxType()
                    {
                        Name = $"{(i+1)}s",
                        Id = i
                    });
                }
            }
            //1.先获取扫描设置
            var scanData = CpsHelper.Spec.RA88Cps.RA88_Table[nameof(RA88_ScanData)] as ZentaRo.Model.Spec.RA88_Scan;

            // The as cast yields null when the table value is missing or of another type, in which
            // case a fresh empty settings object is used.
            if (scanData!=null)
            {
                 Model=scanData;
            }else
            {
                 Model = new ZentaRo.Model.Spec.RA88_Scan();
            }

            // Both lists are rebuilt from scratch, replacing any earlier content.
            TransmitChannelList = new List<ComBoboxType>();
            ChannelList = new List<ScanChannelType>();

            //2.获取信道列表
            var channels =CpsHelper.Spec.RA88Cps.RA88_Table[nameof(RA88_ChannelData)] as List< ZentaRo.Model.Spec.RA88_Channel>;
            if (channels!=null)
            {
                // For each stored channel index i, the channel counts as scanned if Model.Channels
                // contains i. Example: three channels and Channels = {0, 2} give checkboxes
                // "Channel1" checked, "Channel2" unchecked and "Channel3" checked, with Ids 0, 1
                // and 2.
                for (int i = 0; i < channels.Count; i++)
                {
                    bool exist = false;
                    //查找信道是否存在扫描列表
                    if (Model!=null&&Model.Channels!=null && Model.Channels.Count>0&&Model.Channels.Any(x=>x==i))
                    {
                        exist = true;
                    }else
                    {
                        exist = false;
                    }

                    // Transmit options use the same zero-based index as Id, so
                    // Model.TransmitChannel stores an index rather than the displayed number.
                    TransmitChannelList.Add(new ComBoboxType()
                    {
                        Name = $"{T("Channel")}{i+1}",
                        Id = i
                    });
                    //3. 根据信道列表和扫描设置 取 信道+状态列表
                    ChannelList.Add(new ScanChannelType()
                    {
                        Id = i,
                        Name = $"{T("Channel")}{i+1}",
                        Status = exist
                    });
                }
            }


            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Rebuilds Model.Channels from the checked entries in ChannelList order, so the stored
        /// indices come out ascending; for example, checking Channel2 and Channel4 gives Channels
        /// {1, 3} and ChannelsNum 2. It then saves to the table and re-renders so the count input
        /// shows the new total.
        /// </summary>
        private void SetValue()
        {
            // Only an explicit true counts; false and null are both left out.
            var newList = ChannelList.Where(x => x.Status == true).ToList();
            this.Model.Channels.Clear();

            foreach (var channel in newList)
            {
                // A null entry would be stored as index 0.
                this.Model.Channels.Add(channel?.Id ?? 0);
            }

            this.Model.ChannelsNum = newList.Count;
            SaveConfig();
            StateHasChanged();
        }

        private async Task CheckChange(ScanChannelType channel)
        {


            await Task.CompletedTask;
        }

        #region 调用Api函数

        #region 保存

        /// <summary>
        /// 保存配置
        /// </summary>
        private bool SaveConfig()
        {
            // Replaces the entry under nameof(RA88_ScanData) by removing it and adding this.Model
            // under the same key. Any exception is logged as text and reported with an error
            // snackbar, and the method returns false; on success it shows a success snackbar and
            // returns true.
            try
            {
                CpsHelper.Spec.RA88Cps.RA88_Table.Remove(nameof(RA88_ScanData));
                CpsHelper.Spec.RA88Cps.RA88_Table.Add(nameof(RA88_ScanData), this.Model);

                // The snackbar task is not awaited, so the method returns as soon as the message
                // is queued.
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

        #endregion

        #endregion

        #region 弹窗消息

        /// <summary>
        /// Queues a localized snackbar that the user cannot close; type chooses its success or
        /// error styling.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, closeable: false);
        }

        #endregion
    }
}
