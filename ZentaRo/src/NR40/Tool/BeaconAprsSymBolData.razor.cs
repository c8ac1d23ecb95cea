/*
 * Code-behind of the /NR40/BeaconAprsSymBolData page, which writes a chosen file to a device over
 * a serial port. OnInitializedAsync builds the password rules, restores Com from session storage
 * and fills comList with the found ports. Write validates the inputs, opens the progress dialog
 * and runs Connect on a worker task. Connect handshakes through CpsService and then writes
 * FilePath, with ShowReadProgress receiving progress and the final status. If the password is
 * rejected while none was entered, the modal opens, and its OK runs EnterPwdHandle to retry
 * Connect. Updates made from the worker re-render through InvokeAsync.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Core;
using ZentaRo.Model.Common;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Text.RegularExpressions;

namespace ZentaRo.Pages.NR40.Tool;

[Route("/NR40/BeaconAprsSymBolData")]
public partial class BeaconAprsSymBolData : ProComponentBase
{
    [Inject] UtilService UtilSer { get; set; }
    [Inject] AvaloniaFileService FileService { get; set; }
    [Inject] IPopupService PopupService { get; set; }
    [Inject] IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject] NavigationManager NavMan { get; set; }
    [Inject] ISessionStorageService SessionStorageSer { get; set; }
    [Inject] ILocalStorageService LocalStorageSer { get; set; }
    public string FilePath { get; set; }
    public bool progDlg { get; set; }
    private double Progress { get; set; }
    private string ProgressTip { get; set; }
    private bool PwdDialog { get; set; }
    public bool IsShowPwd { get; set; }

    public string WritePwd { get; set; }
    private bool ShowPg { get; set; }
    public IEnumerable<Func<string, StringBoolean>> Rules { get; set; }
    /// <summary>
    /// 串口
    /// </summary>
    private IList<VMItem> comList = new List<VMItem>();
    public string Com { get; set; }

    private async Task SelectFile()
    {
        string? path = await FileService.SelectFile();
        if (path != null)
        {
            FilePath = path;
        }
    }


    /// <summary>
    /// Both checks return early with an error snackbar, so nothing connects without a port and a
    /// file. The first step inside the task re-renders so that the dialog opened here appears
    /// before the handshake.
    /// </summary>
    private async Task Write()
    {
        if (string.IsNullOrWhiteSpace(Com))
        {
            await ShowMsgInfo(T("SelectPort"), AlertTypes.Error);
            return;
        }

        if (string.IsNullOrWhiteSpace(FilePath))
        {
            await ShowMsgInfo(T("SelectFile"), AlertTypes.Error);
            return;
        }

        // When Spec is missing, a WriteFail message is dispatched instead of connecting.
        string spec = await SessionStorageSer.GetItem<string>("Spec");
        bool isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
        if (!string.IsNullOrEmpty(Com) && !string.IsNullOrEmpty(spec))
        {

            ProgressTip = T("IsConnecting");
            Progress = 0;
            progDlg = true;
            await Task.Run(async () =>
               {
                   await InvokeAsync(() => StateHasChanged());
                   await Connect(Com, spec, isNeedPwd);
               });
        }
        else
        {
            DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.WriteFail) });
        }
    }

    /// <summary>
    /// On success, the tip switches to writing and WriteBytebaseData streams FilePath while
    /// reporting to ShowReadProgress. A rejected password opens the prompt if WritePwd is empty;
    /// otherwise Connect clears WritePwd and reports a password failure. Any other failure closes
    /// the dialog with a connect-fail message.
    /// </summary>
    private async Task Connect(string com, string spec, bool isNeedPwd)
    {
        string wpwd = PasswordUtil.GetPwd(string.Empty, WritePwd, false);
        ReturnResult result = CpsService.HandShake(com, spec, wpwd);
        if (result != null && result.Success)
        {
            //更新UI
            ProgressTip = T("Writing");
            await InvokeAsync(() =>
            {
                StateHasChanged();
            });  
            //写入数据
            await CpsService.WriteBytebaseData(com, spec, FilePath, 96, ShowReadProgress);
        }
        else
        {
            if (result != null && !result.Success && result.Msg.Equals("Handle_IsErrorPwd"))
            {
                if (string.IsNullOrEmpty(WritePwd))
                {
                    //开启密码输入框
                    progDlg = false;
                    ShowPg = false;
                    PwdDialog = true;
                    await InvokeAsync(StateHasChanged);
                }
                else
                {
                    WritePwd = "";
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
                }
            }
            else
            {
                await InvokeAsync(() =>
                {
                    progDlg = false;
                    StateHasChanged();
                });
                await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
            }
        }
    }

    protected override async Task OnInitializedAsync()
    {
        Rules =
            new List<Func<string, StringBoolean>>()
            {
                    value => value != null && Regex.IsMatch(value, @"^(?:[0-9\s]*)$")
                       ? true
                       :T("InputIsNumber"),
                    value => value!=null && value.Length<=8
                      ? true
                      :T("Pwd_IsLessThan8"),
            };
        // Restores the last used port before the port list is filled.
        Com = await SessionStorageSer.GetItem<string>("Com");
        GetPortList();
    }

    private async Task OnSavePwd()
    {
        await EnterPwdHandle();

    }
    private void OnCancelPwd()
    {
        PwdDialog = false;
        StateHasChanged();
    }
    /// <summary>
    /// Shows the modal's own bar and retries Connect under the same Com and Spec checks as Write.
    /// The modal closes only after the retry, including any write, has finished, so the bar tracks
    /// progress in the meantime.
    /// </summary>
    private async Task EnterPwdHandle()
    {
        ShowPg = true;
        Progress = 0;
        ProgressTip = T("IsConnecting");
        await InvokeAsync(() => StateHasChanged());

        string com = Com;
        string spec = await SessionStorageSer.GetItem<string>("Spec");
        bool isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
        if (!string.IsNullOrEmpty(com) && !string.IsNullOrEmpty(spec))
        {
            ProgressTip = T("IsConnecting");
            Progress = 0;
            await Task.Run(async () =>
            {
                await InvokeAsync(() => StateHasChanged());
                await Connect(com, spec, isNeedPwd);
            });
        }
        else
        {
            DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.WriteFail) });
        }
        PwdDialog = false;
        await InvokeAsync(() => StateHasChanged());
    }
    /// <summary>
    /// Clears comList and refills it with each found port name as both label and value, so a
    /// refresh drops ports that are gone.
    /// </summary>
    public void GetPortList()
    {
        comList.Clear();
        if (serial == null)
        {
            serial = new SerialOperationStreamUtil();
        }
        IList<string> clist = SerialOperationStreamUtil.SerialCheck();
        foreach (var item in clist)
        {
            comList.Add(new VMItem(item, item));
        }
    }
    private void RefreshPort()
    {
        GetPortList();
    }

    private Task ShowMsgInfo(string? content, AlertTypes type = AlertTypes.Success)
    {
        return PopupService.EnqueueSnackbarAsync(content, type);
    }
    SerialOperationStreamUtil serial;
    async Task ShowReadProgress(string status, int p, int t)
    {
        // Status values other than Success, Fail and Progress are ignored.
        switch (status)
        {
            case "Success":
                {
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("WriteSuccess"), AlertTypes.Success);
                    DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.ConfigUnloaded) });
                }
                break;
            case "Fail":
                {
                    Progress = 0;
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("WriteFail"), AlertTypes.Error);
                }
                break;
            case "Progress":
                {
                    if (p > 0)
                    {
                        // Converts p of t to a whole percent, rounding to the nearest integer with
                        // midpoints going to even. For example, 37 of 96 gives 38.54, which
                        // becomes 39. A p of 0 is skipped, leaving the bar unchanged.
                        Progress = Math.Ceiling(Math.Round((p / (double)t) * 100));
                        await InvokeAsync(() =>
                        {
                            StateHasChanged();
                        });
                    }
                }
                break;
        }
    }
}
