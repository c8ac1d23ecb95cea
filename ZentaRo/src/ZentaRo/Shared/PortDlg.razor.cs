/*
 * Provides a dialog whose visibility depends only on the private dialog flag. ShowPort sets the
 * flag and re-renders. The AboutDlg subclass offers the same opening step under the name
 * ShowAbout.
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
using ZentaRo.Model;
using ZentaRo.Model.Enum;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Shared
{
    public partial class PortDlg : ProComponentBase
    {
        #region 组件参数
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService        FileService { get; set; }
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
        #endregion
        #region 外部交互

        /// <summary>
        /// 显示关于界面
        /// </summary>
        public void ShowPort()
        {
            dialog = true;
            // StateHasChanged is called directly rather than through InvokeAsync. ShowPort
            // therefore has to be called on the renderer's synchronization context.
            StateHasChanged();
        }
        #endregion
    }

    /// <summary>
    /// The About dialog is this markup; MainLayout opens it with ShowAbout.
    /// </summary>
    public class AboutDlg : PortDlg
    {
        public void ShowAbout()
        {
            // Delegating to ShowPort means both names open the same inherited dialog flag.
            ShowPort();
        }
    }
}
