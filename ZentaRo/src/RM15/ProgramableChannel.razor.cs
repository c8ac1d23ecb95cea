/*
 * Blazor page at /RM15/ProgramableChannel that shows the RM15 channel groups held in
 * RM15Cps.RM15_Table and lets one row at a time be edited. Each receive and transmit frequency is
 * kept twice, as text for the input box and as a decimal. While the user types, the input handlers
 * only reformat the text. On blur, the text is parsed, clamped to its range and written back to
 * both fields with five decimals. Receive blur also pulls the transmit value along, so it relies
 * on the transmit decimal already matching that field's last blur.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using CpsHelper.Spec;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZentaRo.Pages.RM15
{
    [Route("/RM15/ProgramableChannel")]
    public partial class ProgramableChannel : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; }

        /// <summary>
        /// Avalonia文件服
        /// </summary>
        [Inject]
        private AvaloniaFileService FileService { get; set; }

        /// <summary>
        /// Used only by ShowMsgInfo to queue snackbar messages.
        /// </summary>
        [Inject]
        private IPopupService PopupService { get; set; }

        /// <summary>
        /// 数据交互服务
        /// </summary>
        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }
        /// <summary>
        /// 导航服
        /// </summary>
        [Inject]
        private NavigationManager NavMan { get; set; }

        /// <summary>
        /// 会话存储服
        /// </summary>
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }

        /// <summary>
        /// 本地存储服
        /// </summary>
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }

      

        /// <summary>
        /// 通道数据
        /// </summary>
        private List<RM15_CHGroup> List_Model = new List<RM15_CHGroup>();

        /// <summary>
        /// 开关量
        /// </summary>
        private List<ComBoboxType> onOffList { get; set; }

        /// <summary>
        /// 当前通道数据
        /// </summary>
        private RM15_CHGroup ChannelCurrentItem { get; set; }


        /// <summary>
        /// 数据初始化
        /// </summary>
        /// <returns></returns>
        protected override Task OnInitializedAsync()
        {
            // Option list for on/off selectors, with Id 0 for off and Id 1 for on; the labels pass
            // through T.
            this.onOffList = new List<ComBoboxType>() {
                new ComBoboxType() { Name=T("关"), Id = 0 },
                new ComBoboxType() {Name=T("开"), Id = 1 }
            };
            // The pattern match fails on a missing or null entry or a value of another type, and
            // List_Model then stays the empty list created with the field.
            if (RM15Cps.RM15_Table["RM15_ProChannelData"] is List<RM15_CHGroup> list)
            {
                // List_Model and the table entry now refer to the same list object, so edits made
                // on this page change the groups stored in the table.
                this.List_Model = list;
                this.List_Model.ForEach(l =>
                {
                    // Every row starts out of edit mode; OnClickRow relies on this so that at most
                    // one row is ever flagged as editing.
                    l.IsEdit = false;
                });
            }
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// 接收频率输入
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private async Task ReciverFreOnInput(RM15_CHGroup model)
        {
            var val = model.ReciverFreStr;
            // CommUtil.GetNumStr receives the raw text and 5, and its result replaces the text.
            // ReciverFre keeps its old value until blur.
            model.ReciverFreStr = CommUtil.GetNumStr(val, 5);
            return;
        }

        /// <summary>
        /// 接收频率输入改变
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private async Task ReciverFreOnBlur(RM15_CHGroup model)
        {
            // The receive range is 156.05000 to 163.27500. Empty or unparsable text falls to the
            // lower bound. For example, 170 gives "163.27500", "abc" gives "156.05000", and 158.1
            // gives "158.10000" through F5. Parsing and formatting use the current culture.
            if (!string.IsNullOrEmpty(model.ReciverFreStr))
            {
                if (decimal.TryParse(model.ReciverFreStr, out decimal val))
                {
                    if (val < 156.05000m)
                    {
                        model.ReciverFreStr = "156.05000";
                        model.ReciverFre = 156.05000m;
                    }
                    else if (val > 163.275m)
                    {
                        model.ReciverFreStr = "163.27500";
                        model.ReciverFre = 163.275m;
                    }
                    else
                    {
                        model.ReciverFre = val;
                        model.ReciverFreStr = $"{val:F5}";
                    }
                }
                else
                {
                    model.ReciverFreStr = "156.05000";
                    model.ReciverFre = 156.05000m;
                }
            }
            else
            {
                model.ReciverFreStr = "156.05000";
                model.ReciverFre = 156.05000m;
            }
            // An empty transmit field is filled from receive, and transmit is raised to the
            // receive value whenever it would sit below it, but never above 157.425, the transmit
            // upper bound. For example, receive 160.6 gives transmit 157.425, while receive 156.8
            // gives transmit 156.8. The comparison is of the decimals, so LaunchFre must already
            // hold the value parsed at the transmit field's last blur.
            if (string.IsNullOrEmpty(model.LaunchFreStr) || model.LaunchFre < model.ReciverFre)
            {
                if (model.ReciverFre > 157.425m)
                {
                    model.LaunchFreStr = "157.42500";
                    model.LaunchFre = 157.425m;
                }
                else
                {
                    model.LaunchFreStr = model.ReciverFreStr;
                    model.LaunchFre = model.ReciverFre;
                }
            }
            return;
        }

        /// <summary>
        /// 发射频率输入
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private async Task LaunchFreOnInput(RM15_CHGroup model)
        {
            var val = model.LaunchFreStr;
            // Same text-only reformatting as the receive field. LaunchFre changes only at blur.
            model.LaunchFreStr = CommUtil.GetNumStr(val, 5);
            return;
        }

        /// <summary>
        /// 发射频率输入改变
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private async Task LaunchFreOnBlur(RM15_CHGroup model)
        {
            // The transmit range is 156.02500 to 157.42500, and empty or unparsable text falls to
            // 156.02500. For example, 157.5 gives "157.42500" and 156.1 gives "156.10000". This
            // handler never touches the receive fields, so transmit can stay below receive until
            // the receive field is blurred again.
            if (!string.IsNullOrEmpty(model.LaunchFreStr))
            {
                if (decimal.TryParse(model.LaunchFreStr, out decimal val))
                {
                    if (val < 156.025m)
                    {
                        model.LaunchFreStr = "156.02500";
                        model.LaunchFre = 156.025m;
                    }
                    else if (val > 157.425m)
                    {
                        model.LaunchFreStr = "157.42500";
                        model.LaunchFre = 157.425m;
                    }
                    else
                    {
                        model.LaunchFre = val;
                        model.LaunchFreStr = $"{val:F5}";
                    }
                }
                else
                {
                    model.LaunchFreStr = "156.02500";
                    model.LaunchFre = 156.025m;
                }
            }
            else
            {
                model.LaunchFreStr = "156.02500";
                model.LaunchFre = 156.025m;
            }
            return;
        }


        /// <summary>
        /// 点击行
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private async Task OnClickRow(RM15_CHGroup model)
        {
            // Clears the flag on the row that was being edited before marking the new one.
            // Clicking the row already in edit mode sets its flag false and then true again, so it
            // stays in edit mode.
            if (ChannelCurrentItem != null)
                ChannelCurrentItem.IsEdit = false;
            model.IsEdit = true;
            ChannelCurrentItem = model;
            // Asks the component to re-render so the row switch appears at once.
            StateHasChanged();
            return;
        }


        /// <summary>
        /// Queues a snackbar with the given text and alert type. The call passes false and 5000 as
        /// its last two arguments to Masa.Blazor's EnqueueSnackbarAsync.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }
}
