using BlazorComponent;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Services;
using ZentaRo.Core;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.HD2
{
    /// <summary>
    /// The table's address book, which the whole Read and Write leave out: read from and written
    /// to the radio on its own, as H1's ContactInfo does.
    /// </summary>
    public partial class AddressBookContacts
    {
        [Inject] private IPopupService PopupService { get; set; } = default!;
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; } = default!;
        [Inject] private ISessionStorageService SessionStorageSer { get; set; } = default!;

        private bool progDlg;
        private double Progress;
        private string ProgressTip;
        private bool IsRead;

        protected override void OnInitialized()
        {
            // The factory data and a whole read have no address book; the rows added go to the
            // table's list, which Write to radio sends.
            RDTP_RRCP_ReadAndWrite.hashTable["HD2_AddressBookConacts"] ??= new List<HD2_AddrBookContact>();
        }

        private async Task ReadOrWrite(bool isRead)
        {
            IsRead = isRead;
            string com = await SessionStorageSer.GetItem<string>("Com");
            string spec = await SessionStorageSer.GetItem<string>("Spec");
            if (string.IsNullOrEmpty(com) || string.IsNullOrEmpty(spec))
            {
                DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.H1_NoSelectCOM) });
                return;
            }
            // The passwords the toolbar's Read and Write were given, if any.
            string pwd = PasswordUtil.GetPwd(await SessionStorageSer.GetItem<string>("Pwd_FreqRead"), await SessionStorageSer.GetItem<string>("Pwd_FreqWrite"), IsRead);
            ProgressTip = T("IsConnecting");
            Progress = 0;
            progDlg = true;
            // The radio talk runs off the renderer; ShowProgress closes the dialog.
            await Task.Run(async () =>
            {
                await InvokeAsync(StateHasChanged);
                if (!CpsService.HandShake(com, spec, pwd).Success)
                {
                    await InvokeAsync(() => { progDlg = false; StateHasChanged(); });
                    await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
                    return;
                }
                ProgressTip = T(IsRead ? "Reading" : "Writing");
                await InvokeAsync(StateHasChanged);
                if (IsRead) await CpsService.ReadDataByTypeNum(com, spec, 31, ShowProgress);
                else await CpsService.WriteDataByTypeNum(com, spec, 31, ShowProgress);
            });
        }

        private async Task ShowProgress(string status, int p, int t)
        {
            switch (status)
            {
                case "Success":
                    await InvokeAsync(() => { progDlg = false; StateHasChanged(); });
                    await ShowMsgInfo(T(IsRead ? "ReadSuccess" : "WriteSuccess"), AlertTypes.Success);
                    break;
                case "Fail":
                    Progress = 0;
                    await InvokeAsync(() => { progDlg = false; StateHasChanged(); });
                    await ShowMsgInfo(T(IsRead ? "ReadFail" : "WriteFail"), AlertTypes.Error);
                    break;
                case "Progress":
                    if (p > 0)
                    {
                        Progress = Math.Ceiling(Math.Round((double)p / t * 100));
                        await InvokeAsync(StateHasChanged);
                    }
                    break;
            }
        }

        private async Task ShowMsgInfo(string content, AlertTypes type)
        {
            await PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }
}
