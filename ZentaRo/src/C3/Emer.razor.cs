/*
 * Backs an emergency alarm settings page. On initialization it builds the option lists for its
 * drop-downs and binds Model to the first alarm record kept in the shared
 * RDTP_RRCP_ReadAndWrite.hashTable under "C3_EmerData". The revert-channel choices come from the
 * "C3_ChannelData" entry, and that entry is read before the alarm's AlarmRevertCh is checked
 * against it. Each built list is cleared before it is filled, so a repeated initialization does
 * not duplicate entries. ShowMsgInfo passes messages to the popup service as snackbars.
 */
using CpsHelper.Comm;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Threading.Tasks;

namespace ZentaRo.Pages.C3;

public partial class Emer : Mxl.Web.Global.ProComponentBase
{
    /// <summary>
    /// 数据对象
    /// </summary>
    public C3_Emer? Model { get; set; }
    [Inject]
    private UtilService UtilSer { get; set; }

    [Inject]
    private AvaloniaFileService FileService { get; set; }

    [Inject]
    private IPopupService PopupService { get; set; }

    [Inject]
    private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }

    [Inject]
    private NavigationManager NavMan { get; set; }


    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; }
    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; }



    /// <summary>
    /// These lists are filled in OnInitializedAsync, while the three below have fixed Ids starting
    /// at 0.
    /// </summary>
    List<ComBoboxType> EmerTimeList = new List<ComBoboxType>();
    List<ComBoboxType> EmerCycleTimeList = new List<ComBoboxType>();
    List<ComBoboxType> AlarmRevertChList = new List<ComBoboxType>();

    List<ComBoboxType> AlarmTypeList = new List<ComBoboxType>()
    {
        new ComBoboxType(){ Name = "AlarmType_CurrentChannel" ,Id = 0},
        new ComBoboxType(){ Name = "AlarmType_DesignatedChannel" ,Id = 1},
        new ComBoboxType(){ Name = "AlarmType_GroupCallChannel" ,Id = 2},
    };
    List<ComBoboxType> AlarmModeList = new List<ComBoboxType>()
    {
        new ComBoboxType(){ Name = "AlarmMode_Local" ,Id = 0},
         new ComBoboxType(){ Name =  "AlarmMode_Distant"  ,Id = 1},

    };
    List<ComBoboxType> AlarmToneModeList = new List<ComBoboxType>()
    {
        new ComBoboxType(){ Name = "AlarmToneMode_CarrierWave" ,Id = 0},
         new ComBoboxType(){ Name =  "AlarmToneMode_CTCSS_DCS"  ,Id = 1},

    };

    protected override Task OnInitializedAsync()
    {
        EmerTimeList.Clear();
        // Sixteen entries, where Id i shows (i + 1) * 10, so Id 0 is "10" and Id 15 is "160".
        for (var i = 0; i < 16; i++)
        {
            EmerTimeList.Add(new ComBoboxType() { Name = ((i + 1) * 10).ToString(), Id = i });
        }
        EmerCycleTimeList.Clear();
        // Id 0 stands for "Infinite", and Ids 1 to 15 show i * 5, from "5" to "75".
        EmerCycleTimeList.Add(new ComBoboxType() { Name = "Infinite", Id = 0 });
        for (int i = 1; i < 16; i++)
        {
            EmerCycleTimeList.Add(new ComBoboxType() { Name = (i * 5).ToString(), Id = i });
        }

        AlarmRevertChList.Clear();
        // Only channels whose ChannelStatus is true become revert choices, keyed by ChNum rather
        // than by list position. A value that is not a List<C3_Channel> leaves the list empty.
        var cList = (RDTP_RRCP_ReadAndWrite.hashTable["C3_ChannelData"] as List<C3_Channel>);
        if (cList != null)
        {
            for (int i = 0; i < cList.Count; i++)
            {
                if (cList.Count > i && cList[i].ChannelStatus)
                {
                    AlarmRevertChList.Add(new ComBoboxType()
                    {
                        Name = cList[i].ChannelSheetName,
                        Id = cList[i].ChNum
                    });
                }
            }
        }

        var emerList = RDTP_RRCP_ReadAndWrite.hashTable["C3_EmerData"] as List<C3_Emer>;
        // An empty list (a radio with no alarm stored) gets a fresh default model, as a missing
        // one does; it is stored as the list's one alarm, so the edits reach Write.
        if (emerList != null && emerList.Count > 0)
        {
            // Model is the list's element itself, so edits made on the page stay in the shared
            // table.
            Model = emerList.FirstOrDefault();
           
        }
        else
        {
            Model = new C3_Emer();
            RDTP_RRCP_ReadAndWrite.hashTable["C3_EmerData"] = new List<C3_Emer> { Model };
        }
        // AlarmRevertCh is kept if it equals an offered channel number. Otherwise it takes the
        // first offered channel, or 0 when none is offered. For example, a stored 7 with offered
        // channels 2 and 5 becomes 2.
        Model.AlarmRevertCh = (Model.AlarmRevertCh != null && AlarmRevertChList != null && AlarmRevertChList.Any(l => l.Id.HasValue && l.Id.Equals(Model.AlarmRevertCh))) ? Model.AlarmRevertCh : ((AlarmRevertChList != null && AlarmRevertChList.Count > 0) ? AlarmRevertChList.First().Id : 0);
        return base.OnInitializedAsync();
    }


    /// <summary>
    /// Queues a snackbar with the given text and alert type.
    /// </summary>
    private Task ShowMsgInfo(string content,AlertTypes type) => PopupService.EnqueueSnackbarAsync(content,type);
}
