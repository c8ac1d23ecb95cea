/*
 * A Blazor page for editing the RB58 scan record held in the shared RB58Cps table. On
 * initialization it builds the drop-down lists from the usable channels and takes the stored scan,
 * or a new one. Any channel selection that matches no list entry is reset to that list's first
 * entry, and the selected channels are counted. The channel drawer then runs in order:
 * ScanChannelOnClick ticks ChannelList from Model.Channels, CheckChange keeps at most 64 ticks,
 * and SetValue copies the ticks back into Model.Channels and stores the scan. The three virtual
 * members pick the channels and the storage, so a derived page can run the same flow on other
 * data.
 */
using CpsHelper.Spec;
using BlazorComponent;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using ZentaRo.Utils;
using ZentaRo.Model.VM;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Timers;
using Mxl.Web.Services;

namespace ZentaRo.Pages.RB58;

public partial class Scan : ProComponentBase
{
    #region 注入

    /// <summary>
    /// Util接口
    /// </summary>
    [Inject]
    UtilService UtilSer { get; set; }


    [Inject]
    AvaloniaFileService FileService { get; set; }


    [Inject]
    IPopupService PopupService { get; set; }

    [Inject]
    private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject]
    NavigationManager NavMan { get; set; }

    [Inject]
    ISessionStorageService SessionStorageSer { get; set; }

    [Inject]
    ILocalStorageService LocalStorageSer { get; set; }

    #endregion  

    #region 变量声明
    /// <summary>
    /// The record the form binds to; OnInitializedAsync sets it and SaveConfig stores it.
    /// </summary>
    public RB58_Scan Model { get; set; }

    /// <summary>
    /// 扫描延留时间
    /// </summary>
    List<ComBoboxType> ScanHangTimeList = new List<ComBoboxType>();

    /// <summary>
    /// 发射信道
    /// </summary>
    List<ComBoboxType> TransmitChannelList = new List<ComBoboxType>();

    /// <summary>
    /// 优先信道
    /// </summary>
    List<ComBoboxType> PriorityChannelList = new List<ComBoboxType>();

    /// <summary>
    /// 指定发射信道
    /// </summary>
    List<ComBoboxType> DesignatedTransmissionChannelList = new List<ComBoboxType>()
    {
        new ComBoboxType(){ Name = "DesignatedTransmissionChannel_Selected", Id = 0 },
        new ComBoboxType(){ Name = "DesignatedTransmissionChannel_LastActiveChannel", Id = 1 },
        new ComBoboxType(){ Name = "DesignatedTransmissionChannel_DesignatedChannel", Id = 2 }
    };

    /// <summary>
    /// 扫描模式
    /// </summary>
    private List<ComBoboxType> ScanModeList = new List<ComBoboxType>()
    {
        new ComBoboxType(){ Name = "ScanMode_Carrier", Id = 0 },
        new ComBoboxType(){ Name = "ScanMode_Time", Id = 1 },
        new ComBoboxType(){ Name = "ScanMode_Search", Id = 2 }
    };

    /// <summary>
    /// 扫描停留条件
    /// </summary>
    private List<ComBoboxType> ScanConditionList = new List<ComBoboxType>()
    {
        new ComBoboxType(){ Name = "ScanCondition_Carrier", Id = 0 },
        new ComBoboxType(){ Name = "ScanCondition_CTC/CDC", Id = 1 }
    };

    /// <summary>
    /// OnInitializedAsync replaces any value passed in. The drawer's ticks live only here until
    /// SetValue copies them into Model.Channels.
    /// </summary>
    [Parameter]
    public List<ScanChannelType> ChannelList { get; set; }

    /// <summary>
    /// Set to true by ScanChannelOnClick to open the channel drawer.
    /// </summary>
    private bool showDrawer { get; set; }


    #endregion

    #region 初始化

    protected override Task OnInitializedAsync()
    {
        ScanHangTimeList.Clear();
        // Sixteen hang-time options, each shown one higher than its Id: Id 0 shows "1" and Id 15
        // shows "16".
        for (int i = 0; i < 16; i++)
        {
            ScanHangTimeList.Add(new ComBoboxType() { Name = (i + 1).ToString(), Id = i });
        }

        TransmitChannelList.Clear();
        // A missing or wrongly typed channel table gives no channels here; every later channel
        // list then stays empty instead of throwing.
        List<RB58_Channel> channels = UsableChannels;
        foreach (RB58_Channel channel in channels)
        {
            TransmitChannelList.Add(new ComBoboxType()
                    {
                        Name = channel.ChannelSheetName,
                        Id = channel.ChannelSheetIndex
                    });
        }


        PriorityChannelList.Clear();
        // The AlarmRevertCh_None entry is added first, so it is the value the priority channels
        // fall back to below.
        PriorityChannelList.Add(new ComBoboxType()
        {
            Name = "AlarmRevertCh_None",
            Id = 65535
        });

        foreach (RB58_Channel channel in channels)
        {
            PriorityChannelList.Add(new ComBoboxType()
            {
                Name = channel.ChannelSheetName,
                Id = channel.ChannelSheetIndex
            });
        }

        // When a scan record exists, Model is that same object from the table, so edits on the
        // page change the table before Save is pressed (ListScan's pages edit a copy that Save
        // stores).
        RB58_Scan spec = StoredScan;
        if (spec != null)
        {
            Model = spec;
        }
        else
        {
            Model = new RB58_Scan();
        }

        // A stored TransmitChannel that is not the Id of a usable channel becomes the first
        // channel's index, or 0 when there are no channels. For example, a stored 7 with usable
        // channels indexed 0 and 3 becomes 0.
        Model.TransmitChannel = Model.TransmitChannel != null && TransmitChannelList != null && TransmitChannelList.Any(l => l.Id != null && l.Id.Equals(Model.TransmitChannel))
            ? Model.TransmitChannel : TransmitChannelList != null && TransmitChannelList.Count > 0 ? TransmitChannelList.First().Id : 0;

        // Because PriorityChannelList always starts with the none entry, an unmatched priority
        // channel falls back to 65535, and the trailing 0 branch is not reached.
        Model.PriorityChannel1 = Model.PriorityChannel1 != null && PriorityChannelList != null && PriorityChannelList.Any(l => l.Id != null && l.Id.Equals(Model.PriorityChannel1))
            ? Model.PriorityChannel1 : PriorityChannelList != null && PriorityChannelList.Count > 0 ? PriorityChannelList.First().Id : 0;

        Model.PriorityChannel2 = Model.PriorityChannel2 != null && PriorityChannelList != null && PriorityChannelList.Any(l => l.Id != null && l.Id.Equals(Model.PriorityChannel2))
            ? Model.PriorityChannel2 : PriorityChannelList != null && PriorityChannelList.Count > 0 ? PriorityChannelList.First().Id : 0;

        // Rebuilt on each initialization with every Status false; the real ticks are applied when
        // the drawer opens.
        ChannelList = new List<ScanChannelType>();
        if (channels.Count > 0)
        {
            var col = channels;
            for (int i = 0; i < col.Count(); i++)
            {
                bool value = false;
                ChannelList.Add(new ScanChannelType()
                {
                    Id = col[i].ChannelSheetIndex,
                    Name = col[i].ChannelSheetName,
                    Status = value
                });
            }
        }

        // Counts only the stored channels that still match a usable channel. For example, Channels
        // {1, 2, 9} with usable channels 1 and 2 gives 2. Channels itself keeps all three values.
        if (Model != null && Model.Channels != null && Model.Channels.Count > 0 && ChannelList != null && ChannelList.Any(x => Model.Channels.Any(l => l.Equals(x.Id))))
        {
            Model.ChannelsNum = ChannelList.Count(x => Model.Channels.Any(l => l.Equals(x.Id)));
        }
        else
        {
            Model.ChannelsNum = 0;
        }

        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Re-reads the ticks from Model.Channels each time the drawer opens, so ticks changed earlier
    /// but never confirmed are discarded.
    /// </summary>
    private async void ScanChannelOnClick()
    {
        showDrawer = true;
        foreach (var item in ChannelList)
        {
            if (Model != null && Model.Channels.Count > 0 && Model.Channels.Any(x => x == item.Id))
            {
                item.Status = true;
            }
            else
            {
                item.Status = false;
            }
        }
    }

    /// <summary>
    /// Replaces Model.Channels with the ticked Ids in ChannelList order, so ChannelsNum then equals
    /// the number of ticks. It then stores the scan, and SaveConfig reports success or failure.
    /// </summary>
    private async void SetValue()
    {
        if (Model != null)
        {
            var col = ChannelList.Where(x => x.Status == true).ToList();
            Model.Channels.Clear();
            foreach (var item in col)
            {
                Model.Channels.Add(Convert.ToInt32(item.Id));
            }

            Model.ChannelsNum = Model.Channels.Count;
            SaveConfig();
        }
        else
        {
            await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
        }
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Runs after a tick changes. If more than 64 entries are ticked, the tick just set on id is
    /// removed again. For example, ticking a 65th channel raises the count to 65, and that channel
    /// is unticked.
    /// </summary>
    private async Task CheckChange(int? id)
    {
        if (ChannelList.Where(x => x.Status == true).ToList().Count > 64)
        {
            var itemToUpdate = ChannelList.FirstOrDefault(x => x.Id == id);
            if (itemToUpdate != null)
            {
                itemToUpdate.Status = false;
            }
            await ShowMsgInfo(T("ChannelCountIsLessThan64"), AlertTypes.Error);
        }

        await Task.CompletedTask;
    }

    /// <summary>
    /// The channels a scan can take: RB58's enabled ones. The other models' pages give their own.
    /// </summary>
    protected virtual List<RB58_Channel> UsableChannels =>
        (CpsHelper.Spec.RB58Cps.RB58_Table["RB58_ChannelData"] as RB58_ChannelList)?.ChannelSheetList.FindAll(x => x.ChannelStatus) ?? new();

    /// <summary>
    /// The scan the model's Cps reads into its table and writes from it.
    /// </summary>
    protected virtual RB58_Scan StoredScan => CpsHelper.Spec.RB58Cps.RB58_Table["RB58_ScanData"] as RB58_Scan;

    /// <summary>
    /// Removes the key and then adds it, so any earlier scan entry is replaced by model.
    /// </summary>
    protected virtual void StoreScan(RB58_Scan model)
    {
        CpsHelper.Spec.RB58Cps.RB58_Table.Remove("RB58_ScanData");
        CpsHelper.Spec.RB58Cps.RB58_Table.Add("RB58_ScanData", model);
    }

    /// <summary>
    /// 保存设置
    /// </summary>
    private bool SaveConfig()
    {

        // An exception from StoreScan is logged and reported, and the method returns false. The
        // snackbar tasks are not awaited, so it returns without waiting for the message.
        try
        {

            StoreScan(this.Model);
            ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
            return true;
        }
        catch (Exception e)
        {
            //记录日志
            LogsUtil.Info(e.ToString());
            ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            return false;
        }
    }

    #endregion

    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        // Queues a snackbar of the given alert type that stays for 5000 milliseconds.
        return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
    }
}
