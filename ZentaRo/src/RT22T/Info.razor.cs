/*
 * Code-behind for a Blazor page that shows and edits one radio parameter set kept in a shared hash
 * table under "ParaInfo". Each time parameters are set, LoadData takes the stored model or a new
 * one and sets its frequency range and model name from the sale area. The region and channel-type
 * handlers call SaveConfig, which copies a channel list chosen by region and channel type into
 * "RT22T_ChannelData" and stores the model back. Both paths keep the "SpecName" session key in
 * step with the model name and dispatch a theme refresh when that name changes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.RT22T;

[Route("/RT22T/Info/{currentStr?}")]
public partial class Info : ProComponentBase
{
    /// <summary>
    /// Optional route segment, so the page also matches "/RT22T/Info" with no value.
    /// </summary>
    [Parameter] public string currentStr { get; set; }
    [Inject] private UtilService UtilSer { get; set; }
    [Inject] private AvaloniaFileService FileService { get; set; }
    [Inject] private Masa.Blazor.IPopupService PopupService { get; set; }
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject] private NavigationManager NavMan { get; set; }
    [Inject] private ISessionStorageService SessionStorageSer { get; set; }
    [Inject] private ILocalStorageService LocalStorageSer { get; set; }
    public RT22T_Para Model { get; set; }
    private string ProductImage { get; set; }
    /// <summary>
    /// Options for the sale-area selector; Id 1 is the value that SaveConfig treats as the EU
    /// branch.
    /// </summary>
    private List<ComBoboxType> SaleAreaList = new()
    {
        new() { Name = "FCC", Id = 0 },
        new() { Name = "CE", Id = 1 }
    };

    /// <summary>
    /// Copy of Model.SaleArea taken at load time.
    /// </summary>
    private int? Region { get; set; }

    private bool IsDisabled { get; set; }

    protected override async Task OnInitializedAsync()
    {
        ProductImage = $"img/spec/RT22T.png";
        await base.OnInitializedAsync();
    }

    protected override async Task OnParametersSetAsync()
    {
        // Runs on every parameter change, so navigating here with a new route segment reloads from
        // the shared table.
        LoadData();
    }

    private async Task LoadData()
    {
        if (CpsHelper.Comm.MivaVik_ReadAndWrite_New.hashTable.ContainsKey("ParaInfo"))
        {
            // The "as" cast yields null when the stored object is not an RT22T_Para, which then
            // falls through to a new default model.
            Model = CpsHelper.Comm.MivaVik_ReadAndWrite_New.hashTable["ParaInfo"] as RT22T_Para;
        }

        if (Model == null)
        {
            Model = new RT22T_Para();
        }

        Region = Model.SaleArea;

        // SaleArea 0 or 2 gives RT22T with the first range; any other value, such as 1, gives
        // RT622T.
        if (Model.SaleArea == 0 || Model.SaleArea == 2)
        {
            Model.FrequencyStartStr = "462.56250";
            Model.FrequencyEndStr = "462.72500";
            Model.ModelName = "RT22T";
        }
        else
        {
            Model.FrequencyStartStr = "446.00625";
            Model.FrequencyEndStr = "446.19375";
            Model.ModelName = "RT622T";
        }
        
        var specName = await SessionStorageSer.GetItem<string>("SpecName");

        // Example: a stored "RT22T" with a model of "RT622T" overwrites the key and refreshes the
        // theme; equal names do nothing.
        if (string.IsNullOrEmpty(specName) || !specName.Equals(Model.ModelName))
        {
            await SessionStorageSer.SetItem("SpecName", Model.ModelName);
            DispatchService.Dispatch(new()
            {
                Entry = new(MsgType.RefereshTheme)
            });
        }
    }

    private async void SaleAreaOnChange()
    {
        // Channel type is reset to 1, so a region change starts from the 16-channel list.
        Model.SaleArea = Model.Region;
        Model.CHType = 1;
        SaveConfig();
    }

    private async void CHTypeOnChange()
    {
        SaveConfig();
    }

    private async void SaveConfig()
    {
        try
        {
            if (Model.Region == 1)
            {
                Model.ModelName = "RT622T";
                var channelList =
                    CpsHelper.Comm.MivaVik_ReadAndWrite_New.hashTable["RT22T_EUChannelData"] as
                        List<RT22T_Channel>;
                if (channelList != null)
                {
                    // Remove comes before Add because Add throws when the key already exists,
                    // while Remove on a missing key does nothing.
                    CpsHelper.Comm.MivaVik_ReadAndWrite_New.hashTable.Remove("RT22T_ChannelData");
                    CpsHelper.Comm.MivaVik_ReadAndWrite_New.hashTable.Add("RT22T_ChannelData",
                        channelList.TryDeepClone());
                }
            }
            else
            {
                Model.ModelName = "RT22T";

                string channelDataKeyName = "RT22T_US_22ChannelData";
                // CHType 1 picks the 16-channel list; every other value keeps the 22-channel list.
                if (Model.CHType == 1)
                {
                    //使用16频道
                    channelDataKeyName = "RT22T_US_16ChannelData";
                }

                var channelList =
                    CpsHelper.Comm.MivaVik_ReadAndWrite_New.hashTable[channelDataKeyName] as
                        List<RT22T_Channel>;
                if (channelList != null)
                {
                    CpsHelper.Comm.MivaVik_ReadAndWrite_New.hashTable.Remove("RT22T_ChannelData");
                    CpsHelper.Comm.MivaVik_ReadAndWrite_New.hashTable.Add("RT22T_ChannelData",
                        channelList.TryDeepClone());
                }
            }

            CpsHelper.Comm.MivaVik_ReadAndWrite_New.hashTable.Remove("ParaInfo");
            // The model is stored by reference, so the next LoadData gets back this same instance.
            CpsHelper.Comm.MivaVik_ReadAndWrite_New.hashTable.Add("ParaInfo", Model);
            
            
            // The same check as in LoadData, because ModelName may have just changed above.
            var specName = await SessionStorageSer.GetItem<string>("SpecName");
            if (string.IsNullOrEmpty(specName) || !specName.Equals(Model.ModelName))
            {
                await SessionStorageSer.SetItem("SpecName", Model.ModelName);
                DispatchService.Dispatch(new()
                {
                    Entry = new(MsgType.RefereshTheme)
                });
            }
        }
        catch (Exception e)
        {
            // Any failure, including a missing list key, is logged and shown to the user as a
            // localized error snackbar.
            LogsUtil.Info(e.ToString());
            ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
        }
    }

    private async Task ShowMsgInfo(string content, AlertTypes type)
    {
        await PopupService.EnqueueSnackbarAsync(content, type);
    }
}
