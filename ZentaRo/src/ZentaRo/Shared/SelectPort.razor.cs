/*
 * Shows a dialog for choosing a serial port and keeps the choice in session storage under the key
 * "Com". ShowDlg opens the dialog after rebuilding the port list and loading the earlier choice.
 * Save writes the choice back and closes the dialog; Cancel closes it without writing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Masa.Blazor.Presets;
using ZentaRo.Model.VM;
using ZentaRo.Utils;
using Mxl.Web;
using Mxl.Web.Components;
using Mxl.Web.Services;
using Microsoft.AspNetCore.Components.Forms;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Model;
using ZentaRo.Model.Common;
using ZentaRo.Services;
using Toolbelt.Blazor.HotKeys2;
using File = System.IO.File;

namespace ZentaRo.Shared;

public partial class SelectPort: ProComponentBase
{
    [Inject]
    private UtilService UtilSer { get; set; }

    [Inject]
    private AvaloniaFileService FileService { get; set; }

    [Inject]
    private IPopupService PopupService { get; set; }

    [Inject]
    private IDispatchService<VMMsgData> DispatchService { get; set; }

    [Inject]
    private NavigationManager NavMan { get; set; }

    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; }

    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; }

    /// <summary>
    /// Rebuilt in place by GetPortList, with each port name passed as both VMItem arguments.
    /// </summary>
    private IList<VMItem> comList = new List<VMItem>();
    
    private bool portDialog { get; set; }
    
    private string ComPort { get; set; }

    private SerialOperationStreamUtil serial;
    public async Task ShowDlg()
    {
        GetPortList();
        // Uses the same "Com" key that OnSave writes, so the last saved port is shown again.
        ComPort = await SessionStorageSer.GetItem<string>("Com");
        
        portDialog = true;
        // InvokeAsync lets outside callers of this public method trigger a re-render on the
        // renderer's context.
        await InvokeAsync(StateHasChanged);
    }

    private async Task OnSave()
    {
        await SessionStorageSer.SetItem("Com",ComPort);
        portDialog = false;
        await InvokeAsync(StateHasChanged);
    }

    private async Task OnCancel()
    {
        // ComPort is left unsaved here; the next ShowDlg reloads it from storage.
        portDialog = false;
        await InvokeAsync(StateHasChanged);
    }

    private void RefreshPort()
    {
        GetPortList();
    }

    public void GetPortList()
    {
        // Clearing first stops a refresh from adding duplicate entries.
        comList.Clear();
        if (serial == null)
        {
            serial = new SerialOperationStreamUtil();
        }
        foreach (string port in SerialOperationStreamUtil.SerialCheck())
        {
            comList.Add(new VMItem(port, port));
        }
    }
}
