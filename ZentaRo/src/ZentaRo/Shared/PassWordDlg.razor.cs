/*
 * Provides a dialog for entering a numeric password of at most eight characters and keeping it in
 * session storage. ShowPassWord opens the dialog by setting the private dialog flag and
 * re-rendering. OnSave writes the model's value to session storage, closes the dialog and then
 * runs one of two callbacks. OnInitializedAsync must run first, because it creates both the
 * validation rules and the Password model that the other methods read. RefreshData reloads the
 * value from storage, and PwdVer cuts it down to the length the rules allow.
 */
using Avalonia.Platform.Storage;
using BlazorComponent;
using BlazorComponent.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Hosting;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Global;
using Mxl.Web.Services;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.RegularExpressions;
using ZentaRo.Model;
using ZentaRo.Model.Enum;
using ZentaRo.Model.Password;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Shared
{
    public partial class PassWordDlg : ProComponentBase
    {
        #region 参数
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        [Inject]
        private Masa.Blazor.IPopupService PopupService { get; set; }
        [Inject]
        IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        NavigationManager NavMan { get; set; }
        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }
        private bool dialog = false;

        private bool showPwd { get; set; } = false;
        private bool show2 { get; set; } = false;
        private bool show3 { get; set; } = false;
        /// <summary>
        /// Each rule returns true when the input is valid, and otherwise the translated error text
        /// from T.
        /// </summary>
        private IEnumerable<Func<string, StringBoolean>> Rules { get; set; }

        public Password Model { get; set; }
        public Func<Task> AfterOnSaveFunc { get; set; }

        public Action<bool> AfterOnSave { get; set; }

        /// <summary>
        /// OnSave passes this flag to AfterOnSave. Nothing shown here changes it from its default
        /// of true.
        /// </summary>
        public bool IsRead { get; set; } = true;
        #endregion
        #region 事件

        /// <summary>
        /// 显示密码界面
        /// </summary>
        public async void ShowPassWord()
        {
            dialog = true;
            // Going through InvokeAsync lets the dialog be opened from code running outside the
            // renderer's synchronization context. Because the method is async void, the caller
            // cannot await it.
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// 保存密码信息
        /// </summary>
        private async Task OnSave()
        {
            await SaveConfig();

            // The dialog closes whatever SaveConfig returns. On failure, the error snackbar has
            // already been queued.
            dialog = false;
            await InvokeAsync(StateHasChanged);
            // Only one callback runs, and AfterOnSave takes precedence. AfterOnSaveFunc is started
            // but its task is not awaited.
            if (AfterOnSave != null)
                AfterOnSave(IsRead);
            else if (AfterOnSaveFunc != null)
                AfterOnSaveFunc();
        }

        /// <summary>
        /// 取消保存
        /// </summary>
        private void OnCancel()
        {
            dialog = false;
        }
        #endregion
        #region 初始化
        protected override Task OnInitializedAsync()
        {
            // The first rule accepts only digits and whitespace, so "12 34" and an empty string
            // pass but "12a" fails. The second rule rejects "123456789" because it has nine
            // characters. A null value fails both rules.
            Rules = new List<Func<string, StringBoolean>>()
            {
                value => value!=null && Regex.IsMatch(value,@"^(?:[0-9\s]*)$")? true: T("InputIsNumber"),
                value =>value!=null && value.Length<=8 ? true : T("Pwd_IsLessThan8"),
            };
            // Creating the model here means Model is non-null once initialization has run. Any
            // Model assigned earlier is replaced.
            Model = new Password();
            return base.OnInitializedAsync();
        }
        #endregion
        #region 数据操作
        private async Task RefreshData()
        {
            Model.Pwd_FreqRead= await SessionStorageSer.GetItem<string>("Pwd_FreqRead");
            await InvokeAsync(StateHasChanged);
        }
        #endregion

        #region 数据保存
        private async Task<bool> SaveConfig()
        {


            try
            {
                await SessionStorageSer.SetItem("Pwd_FreqRead", this.Model.Pwd_FreqRead);
                await SessionStorageSer.SetItem("Pwd_FreqWrite", this.Model.Pwd_FreqRead);

                return true;
            }
            catch (Exception ex)
            {
                // Any storage exception is logged, reported through a translated snackbar and
                // turned into a false result.
                LogsUtil.Info( ex.ToString());
                ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                return false;
            }
        }
        #endregion
        #region 内部函数


        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type);
        }

        private void PwdVer()
        {
            // This applies the same eight-character limit as the second rule. For example,
            // "123456789" becomes "12345678", while null and shorter values are left unchanged.
            if (Model.Pwd_FreqRead != null && Model.Pwd_FreqRead.Length > 8)
            {
                Model.Pwd_FreqRead = Model.Pwd_FreqRead.Substring(0, 8);
            }
        }
        #endregion
    }

}
