/*
 * Provides a Blazor page for editing one alarm/emergency record kept in the shared
 * SYVENEXCps.SYVENEX_Table under "SYVENEX_EmerData". OnInitializedAsync loads that record, or
 * creates a default one, and fills the option lists. The revert-channel options come from the
 * "SYVENEX_ChannelData" entry. BuildRenderTree draws a card with eight labelled dropdowns, each
 * bound to one nullable int property of Model through BuildSelectRow, and a Save button.
 * SaveConfig writes list back into the table under the same key and reports the result in a
 * snackbar.
 */
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.SYVENEX
{
    [Route("/SYVENEX/Emer")]
    public class Emer : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; } = null!;
        [Inject]
        private AvaloniaFileService FileService { get; set; } = null!;
        [Inject]
        private IPopupService PopupService { get; set; } = null!;
        [Inject]
        private IDispatchService<VMMsgData>? DispatchService { get; set; }
        [Inject]
        private NavigationManager NavMan { get; set; } = null!;
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; } = null!;
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; } = null!;

        #region 变量

        /// <summary>
        /// The record that the eight dropdowns read and write. OnInitializedAsync replaces it with
        /// the first entry of list.
        /// </summary>
        private SYVENEX_Emer Model = new SYVENEX_Emer();
        /// <summary>
        /// The collection SaveConfig stores under "SYVENEX_EmerData". Model is taken from it, or
        /// added to it, during initialisation.
        /// </summary>
        private List<SYVENEX_Emer> list = new List<SYVENEX_Emer>();

        /// <summary>
        /// These Names are translation keys, because the rows using this list and the next two pass
        /// translateItems as true. Id is the value written into Model.
        /// </summary>
        private List<ComBoboxType> AlarmTypeList = new List<ComBoboxType>
        {
            new ComBoboxType { Name = "AlarmType_Siren",Id = 0 },
            new ComBoboxType { Name = "AlarmType_Regular" ,Id = 1 },
            new ComBoboxType { Name = "AlarmType_Silent" ,Id = 2 },
            new ComBoboxType { Name = "AlarmType_Silent&w/Voice" ,Id = 3 },
        };
        private List<ComBoboxType> AlarmModeList = new List<ComBoboxType>
        {
            new ComBoboxType { Name = "AlarmMode_Alarm",Id = 0 },
            new ComBoboxType { Name = "AlarmMode_Call" ,Id = 1 },
            new ComBoboxType { Name = "AlarmMode_Alarm&Call" ,Id = 2 },
        };

        private List<ComBoboxType> AlarmToneModeList = new List<ComBoboxType>
        {
            new ComBoboxType { Name = "AlarmToneMode_CarrierWave",Id = 0 },
            new ComBoboxType { Name = "AlarmToneMode_CTCSS_DCS" ,Id = 1 },
        };

        /// <summary>
        /// Starts empty and is rebuilt in OnInitializedAsync from the channel table, with 255
        /// meaning no revert channel.
        /// </summary>
        private List<ComBoboxType> AlarmRevertChList = new List<ComBoboxType>();
        private List<ComBoboxType> AlarmDurationList = new List<ComBoboxType>();

        /// <summary>
        /// These three lists, like AlarmDurationList, are filled at initialisation with literal
        /// labels that are shown without translation.
        /// </summary>
        private List<ComBoboxType> EmerMICTimeList = new List<ComBoboxType>();
        private List<ComBoboxType> EmerIntervalList = new List<ComBoboxType>();
        private List<ComBoboxType> EmerCycleTimeList = new List<ComBoboxType>();
        #endregion

        #region 方法

        /// <summary>
        /// The render tree is written by hand, so sequence numbers are fixed constants per call
        /// site; the diff algorithm matches frames by them. Rows 0–7 come from BuildSelectRow, and
        /// the save row continues at 8–10 on the same builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(text =>
                {
                    // Each row gets the current value, a setter lambda and an expression naming
                    // the same property. The first four rows translate item names; the last four
                    // show them as stored.
                    BuildSelectRow(text, 0, "AlarmType", AlarmTypeList, true, Model.AlarmType,
                        v => Model.AlarmType = v, () => Model.AlarmType);
                    BuildSelectRow(text, 1, "AlarmMode", AlarmModeList, true, Model.AlarmMode,
                        v => Model.AlarmMode = v, () => Model.AlarmMode);
                    BuildSelectRow(text, 2, "报警静噪模式", AlarmToneModeList, true, Model.AlarmSqlMode,
                        v => Model.AlarmSqlMode = v, () => Model.AlarmSqlMode);
                    BuildSelectRow(text, 3, "AlarmRevertCh", AlarmRevertChList, true, Model.AlarmRevertCh,
                        v => Model.AlarmRevertCh = v, () => Model.AlarmRevertCh);
                    BuildSelectRow(text, 4, "AlarmDuration", AlarmDurationList, false, Model.AlarmDuration,
                        v => Model.AlarmDuration = v, () => Model.AlarmDuration);
                    BuildSelectRow(text, 5, "AlarmCycle", EmerCycleTimeList, false, Model.AlarmCycle,
                        v => Model.AlarmCycle = v, () => Model.AlarmCycle);
                    BuildSelectRow(text, 6, "ReceiveSecond", EmerIntervalList, false, Model.AlarmFiringInterval,
                        v => Model.AlarmFiringInterval = v, () => Model.AlarmFiringInterval);
                    BuildSelectRow(text, 7, "AlarmMICTime", EmerMICTimeList, false, Model.AlarmMICTime,
                        v => Model.AlarmMICTime = v, () => Model.AlarmMICTime);

                    //保存按钮
                    text.OpenComponent<MxRow>(8);
                    text.AddAttribute(9, "Align", (StringEnum<AlignTypes>)AlignTypes.End);
                    text.AddAttribute(10, "ChildContent", (RenderFragment)(row =>
                    {
                        // An empty half-width column that pushes the Save button into the right
                        // half of the row.
                        row.OpenComponent<MxCol>(0);
                        row.AddAttribute(1, "Md", (StringNumber)6);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(2);
                        row.AddAttribute(3, "Md", (StringNumber)6);
                        row.AddAttribute(4, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(0);
                            col.AddAttribute(1, "Style", "overflow:visible");
                            col.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
                            {
                                header.OpenComponent<MxButton>(0);
                                header.AddAttribute(1, "Color", "primary");
                                // SaveConfig's bool result is discarded here; success or failure
                                // is only shown through the snackbar.
                                header.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { SaveConfig(); }));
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

        //标题加下拉框的一行
        private void BuildSelectRow(RenderTreeBuilder builder, int sequence, string label, List<ComBoboxType> items, bool translateItems,
            int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression)
        {
            // The region gives each row its own sequence space, so the fixed numbers 0–9 used
            // inside do not collide between the eight rows.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "Dense", true);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(0);
                row.AddAttribute(1, "Md", (StringNumber)4);
                row.AddAttribute(2, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(0);
                    col.AddAttribute(1, "Style", "justify-content: flex-end;");
                    col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(label))));
                    col.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MxCol>(3);
                row.AddAttribute(4, "Md", (StringNumber)6);
                row.AddAttribute(5, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(0);
                    col.AddAttribute(1, "Style", "overflow:visible");
                    col.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
                    {
                        // Type arguments are the item type, the item value type and the bound
                        // value type; all values are nullable ints.
                        header.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
                        header.AddAttribute(1, "Items", (IList<ComBoboxType>)items);
                        header.AddAttribute(2, "Outlined", true);
                        header.AddAttribute(3, "Style", "max-width:300px;min-width:300px;");
                        header.AddAttribute(4, "Label", T(label));
                        // translateItems chooses the display text. For example, "AlarmType_Siren"
                        // goes through T, while "20s" from the duration list is shown unchanged.
                        header.AddAttribute(5, "ItemText", new Func<ComBoboxType, string>(r => translateItems ? T(r.Name) : r.Name));
                        header.AddAttribute(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                        // Value, ValueChanged and ValueExpression form the usual two-way binding
                        // triple. A selection calls valueChanged, which writes the Model property.
                        // Because the callback's receiver is this component, it re-renders, and
                        // the next render passes the new value.
                        header.AddAttribute(7, "Value", value);
                        header.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
                        header.AddAttribute(9, "ValueExpression", valueExpression);
                        header.CloseComponent();
                    }));
                    col.CloseComponent();
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        protected override async Task OnInitializedAsync()
        {
            var _list= CpsHelper.Spec.SYVENEXCps.SYVENEX_Table["SYVENEX_EmerData"];
            // The stored entry is used only if it is a non-empty List<SYVENEX_Emer>. A null entry,
            // a value of another type or an empty list all lead to a fresh one-item list holding a
            // default record.
            if (_list!=null && _list is List<SYVENEX_Emer> list1 && list1.Count>0)
            {
                list=list1;
                Model= list.First();
            }
            else
            {
                this.list=new();
                this.Model=new SYVENEX_Emer();
                this.list.Add(this.Model);
            }

            // Clearing before filling means a second pass still yields 16 entries, not 32.
            AlarmDurationList.Clear();
            for (int i = 0; i < 16; i++)
            {
                // Id i stands for (i+1)*10 seconds, so Id 0 is shown as "10s" and Id 15 as "160s".
                AlarmDurationList.Add(new ComBoboxType { Name = $"{(i + 1) * 10}s", Id = i });
            }

            EmerCycleTimeList.Clear();
            // Id 0 is "Infinite", and Ids 1–15 are labelled i*5, so Id 3 shows "15" and Id 15
            // shows "75". That gives 16 entries in all.
            EmerCycleTimeList.Add(new ComBoboxType {Name= "Infinite",Id= 0 });
            for (int i = 1; i <= 15; i++)
            {
                EmerCycleTimeList.Add(new ComBoboxType { Name = (i*5).ToString(), Id = i});
            }
            
            EmerMICTimeList.Clear();
            for (int i = 0; i < 16; i++)
            {
                // Same Id-to-label mapping as the duration list: Id i shows (i+1)*10 seconds.
                EmerMICTimeList.Add(new ComBoboxType { Name = $"{(i + 1) * 10}s", Id = i });
            }

            EmerIntervalList.Clear();
            for (int i = 0; i < 16; i++)
            {
                // The firing-interval list follows the same 16-entry mapping, from "10s" to
                // "160s".
                EmerIntervalList.Add(new ComBoboxType { Name = $"{(i + 1) * 10}s", Id = i });
            }

            // The list is replaced rather than cleared, so "None" with Id 255 is always its first
            // entry, ahead of any channels.
            AlarmRevertChList = new List<ComBoboxType>
            {
                new() { Name = "AlarmRevertCh_None", Id = 255 }
            };
            var _channelList = CpsHelper.Spec.SYVENEXCps.SYVENEX_Table["SYVENEX_ChannelData"];
            // If the channel entry is not a List<SYVENEX_Channel>, only "None" is offered.
            if (_channelList is List<SYVENEX_Channel> list2)
            {
                for (int i = 0; i < list2.Count; i++)
                {
                    var item = list2[i];
                    // Channels are shown one-based but stored by ChNum. For example, ChNum 0
                    // appears as "1" and is saved as 0. Order follows the channel list.
                    AlarmRevertChList.Add(new() { Name = $"{item.ChNum+1}", Id = item.ChNum });
                }
            }
            await base.OnInitializedAsync();
        }
        //保存
        private bool SaveConfig()
        {
            try
            {
                // Removing the key first means Add does not run into an existing "SYVENEX_EmerData"
                // key when the page is saved more than once.
                CpsHelper.Spec.SYVENEXCps.SYVENEX_Table.Remove("SYVENEX_EmerData");
                // Stores the page's list under the key, so later reads of "SYVENEX_EmerData",
                // including this page's next initialisation, find it.
                CpsHelper.Spec.SYVENEXCps.SYVENEX_Table.Add("SYVENEX_EmerData", list);
              
                // The snackbar task is not awaited, so SaveConfig returns true once the message
                // has been queued.
                ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the table update is logged at Info level in full. The user
                // then gets an error snackbar, and the method returns false.
                LogsUtil.Info($"{ex}");
                ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                return false;
            }
        }
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Returns the enqueue task so that callers could await it; both calls in SaveConfig do
            // not.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
        #endregion
    }
}
