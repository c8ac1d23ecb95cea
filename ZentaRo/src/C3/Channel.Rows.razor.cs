/*
 * Partial code-behind for a channel table page: it keeps a list of C3_Channel rows, fills each
 * row's display labels from option lists, and edits rows in place. FormatterItem turns a row's
 * coded values into names, and it runs for rows already in the list after the first render and for
 * each new row in OnAdd. The per-field input, blur and change handlers then keep each row's text,
 * numbers and labels in step while the user edits. OnClickRow tracks the single row in edit mode
 * through ChannelCurrentItem. OnAdd and DeleteItem keep the list between 1 and 30 rows and keep
 * ChIndex running 1..n.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Text;

namespace ZentaRo.Pages.C3
{
    public partial class Channel : ProComponentBase
    {
        #region  注入服务  

        /// <summary>  /// 工具服务 /// </summary> 
        [Inject] private UtilService UtilSer { get; set; }

        /// <summary>
        /// 文件上传服务
        /// </summary>
        [Inject] private AvaloniaFileService FileService { get; set; }

        /// <summary>  /// 右下角可关闭的Snackbar /// </summary> 
        [Inject] private IPopupService PopupService { get; set; }

        /// <summary> /// 消息服务 /// </summary> 
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }

        /// <summary>  /// 路由管理器 /// </summary> 
        [Inject] private NavigationManager NavMan { get; set; }

        /// <summary>  /// 会话存储 /// </summary> 
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }

        /// <summary> 浏览器本地存储 </summary>  
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        #endregion

        #region  组件属性参数   

        /// <summary> 数据列表 </summary> 
        List<C3_Channel> List_Model = new List<C3_Channel>();

        /// <summary>
        /// Tone options are matched on their string Value rather than an Id; the one list serves
        /// both the transmit and the receive tone columns.
        /// </summary>
        public List<CTCSS_DCSComBoboxType> CTCSS_DCSList = new List<CTCSS_DCSComBoboxType>();

        #endregion

        #region  生命周期

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            //首次呈现 
            if (firstRender)
            {
                // Labels are filled once, on the render thread, after the first render.
                await InvokeAsync(() =>
                {
                    // With an empty list nothing is formatted and no re-render is asked for.
                    if (List_Model != null && List_Model.Count > 0)
                    {
                        List_Model.ForEach(l =>
                        {
                            FormatterItem(l);
                        });
                        // The labels are set after the first render, so a second render is needed
                        // for them to show.
                        StateHasChanged();
                    }
                });
            }
        }
        #endregion

        #region  数据格式转化

        /// <summary> 列表项目格式化 </summary> 
        void FormatterItem(C3_Channel model)
        {
            model.IsEdit = false;
            // Each label is the Name of the option whose Id equals the row's value; it falls back
            // to "" when the value is null, the option list is null, or no option matches.
            model.BandWidthName = model.BandWidth.HasValue && BandWidthList != null && BandWidthList.Any(k => k.Id.HasValue && k.Id.Equals(model.BandWidth)) ? BandWidthList?.Find(k => k.Id.HasValue && k.Id.Equals(model.BandWidth))?.Name : "";
            model.ChannelPowerName = model.ChannelPower.HasValue && ChannelPowerList != null && ChannelPowerList.Any(k => k.Id.HasValue && k.Id.Equals(model.ChannelPower)) ? ChannelPowerList?.Find(k => k.Id.HasValue && k.Id.Equals(model.ChannelPower))?.Name : "";
            model.TailEliminationName = model.TailElimination.HasValue && TailEliminationList != null && TailEliminationList.Any(k => k.Id.Equals(model.TailElimination)) ? TailEliminationList?.Find(k => k.Id.HasValue && k.Id.Equals(model.TailElimination))?.Name : "";
            model.LaunchTimeName = model.LaunchTime.HasValue && LaunchTimeList != null && LaunchTimeList.Any(k => k.Id.HasValue && k.Id.Equals(model.LaunchTime)) ? LaunchTimeList?.Find(k => k.Id.HasValue && k.Id.Equals(model.LaunchTime))?.Name : "";
            model.LaunchPermissionsName = model.LaunchPermissions.HasValue && LaunchPermissionsList != null && LaunchPermissionsList.Any(k => k.Id.HasValue && k.Id.Equals(model.LaunchPermissions)) ? LaunchPermissionsList?.Find(k => k.Id.HasValue && k.Id.Equals(model.LaunchPermissions))?.Name : "";
            model.LaunchValueIndexName = !string.IsNullOrEmpty(model.LaunchValueIndex) && CTCSS_DCSList != null && CTCSS_DCSList.Any(k => !string.IsNullOrEmpty(k.Value) && k.Value.Equals(model.LaunchValueIndex)) ? CTCSS_DCSList?.Find(k => !string.IsNullOrEmpty(k.Value) && k.Value.Equals(model.LaunchValueIndex))?.Name : "";
            model.ReciverValueIndexName = !string.IsNullOrEmpty(model.ReciverValueIndex) && CTCSS_DCSList != null && CTCSS_DCSList.Any(k => !string.IsNullOrEmpty(k.Value) && k.Value.Equals(model.ReciverValueIndex)) ? CTCSS_DCSList?.Find(k => !string.IsNullOrEmpty(k.Value) && k.Value.Equals(model.ReciverValueIndex))?.Name : "";
            model.IsOffline_ReversalEnableName = model.IsOffline_ReversalEnable.HasValue && IsOffline_ReversalEnableList != null && IsOffline_ReversalEnableList.Any(k => k.Id.HasValue && k.Id.Equals(model.IsOffline_ReversalEnable)) ? IsOffline_ReversalEnableList.Find(k => k.Id.HasValue && k.Id.Equals(model.IsOffline_ReversalEnable)).Name : "";
            // This yes label needs both a Scramble value and the enabled flag, while
            // IsScrambleEnableOnChange looks only at the flag.
            model.IsScrambleEnableName = model.Scramble.HasValue && model.IsScrambleEnable ? T("是") : T("否");
            model.IsCompandingEnableName = model.IsCompandingEnable ? T("是") : T("否");
            model.ScrambleName = model.Scramble.HasValue && ScrambleList != null && ScrambleList.Any(k => k.Id.HasValue && k.Id.Equals(model.Scramble)) ? ScrambleList.Find(k => k.Id.HasValue && k.Id.Equals(model.Scramble)).Name : "";
        }
        #endregion

        #region  操作项目  

        /// <summary>  /// 状态改变 /// </summary>  
        async Task ChannelStatusOnChange(C3_Channel model)
        {

        }

        /// <summary> 名称最多十二个字节 </summary>  
        async Task ChannelSheetNameOnInput(C3_Channel model)
        {
            if (!string.IsNullOrEmpty(model.ChannelSheetName))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(model.ChannelSheetName);
                if (bytes.Length > 12)
                {
                    // Cut to 12 bytes, then step back over UTF-8 continuation bytes (10xxxxxx) so
                    // no character is split. For example, 11 ASCII letters plus one 3-byte
                    // character make 14 bytes; bytes[12] is a continuation byte, so len drops to
                    // 11 and only the letters are kept.
                    int len = 12;
                    while (len > 0 && (bytes[len] & 0xC0) == 0x80) len--;
                    model.ChannelSheetName = Encoding.UTF8.GetString(bytes, 0, len);
                }
            }
        }

        /// <summary>
        /// Empty blur handler; the name is already trimmed on input.
        /// </summary>
        async Task ChannelSheetNameOnBlur(C3_Channel model)
        {

        }

        /// <summary>
        /// Only the text is cleaned here; the number itself is set on blur.
        /// </summary>
        async Task ReciverFreOnInput(C3_Channel model)
        {
            //只允许数字并且小数点后最多5位
            model.ReciverFreStr = CommUtil.GetNumStr(model.ReciverFreStr, 5);
        }

        async Task ReciverFreOnBlur(C3_Channel model)
        {
            //验证范围 400-470
            int minFre = 400, maxFre = 470;
            // The helper takes the minimum, then the maximum, and clamps the value to 400-470.
            model.ReciverFre = CommUtil.GetNumByStrAndMaxAndMin(model.ReciverFreStr, minFre, maxFre);
            // The text is rewritten from the parsed number with five decimals, so 433.5 shows as
            // "433.50000".
            model.ReciverFreStr = string.Format("{0:F5}", model.ReciverFre);

            // A new receive frequency also overwrites the transmit frequency and its text.
            // LaunchFreOnBlur does not copy back the other way.
            model.LaunchFre = model.ReciverFre;
            model.LaunchFreStr = model.ReciverFreStr;
        }

        async Task LaunchFreOnInput(C3_Channel model)
        {
            //只允许数字并且小数点后最多5位
            model.LaunchFreStr = CommUtil.GetNumStr(model.LaunchFreStr, 5);
        }

        async Task LaunchFreOnBlur(C3_Channel model)
        {
            //验证范围 400-470
            int minFre = 400, maxFre = 470;
            // Same 400-470 bounds as the receive frequency, but the receive side is left alone.
            model.LaunchFre = CommUtil.GetNumByStrAndMaxAndMin(model.LaunchFreStr, minFre, maxFre);
            model.LaunchFreStr = string.Format("{0:F5}", model.LaunchFre);
        }

        async Task BandWidthOnChange(C3_Channel model)
        {
            // The change handlers refresh one label after a selection changes. A null selection
            // finds no option, because every match requires Id.HasValue, so it gives "".
            model.BandWidthName = BandWidthList != null && BandWidthList.Any(k => k.Id.HasValue && k.Id.Equals(model.BandWidth)) ? BandWidthList?.Find(k => k.Id.HasValue && k.Id.Equals(model.BandWidth))?.Name : "";
        }

        async Task ChannelPowerOnChange(C3_Channel model)
        {
            model.ChannelPowerName = ChannelPowerList != null && ChannelPowerList.Any(k => k.Id.HasValue && k.Id.Equals(model.ChannelPower)) ? ChannelPowerList?.Find(k => k.Id.HasValue && k.Id.Equals(model.ChannelPower))?.Name : "";
        }

        async Task ReciverValueIndexOnChange(C3_Channel model)
        {
            model.ReciverValueIndexName = CTCSS_DCSList != null && CTCSS_DCSList.Any(k => !string.IsNullOrEmpty(k.Value) && k.Value.Equals(model.ReciverValueIndex)) ? CTCSS_DCSList?.Find(k => !string.IsNullOrEmpty(k.Value) && k.Value.Equals(model.ReciverValueIndex))?.Name : "";
        }

        async Task LaunchValueIndexOnChange(C3_Channel model)
        {
            model.LaunchValueIndexName = CTCSS_DCSList != null && CTCSS_DCSList.Any(k => !string.IsNullOrEmpty(k.Value) && k.Value.Equals(model.LaunchValueIndex)) ? CTCSS_DCSList?.Find(k => !string.IsNullOrEmpty(k.Value) && k.Value.Equals(model.LaunchValueIndex))?.Name : "";
        }

        async Task TailEliminationOnChange(C3_Channel model)
        {
            model.TailEliminationName = TailEliminationList != null && TailEliminationList.Any(k => k.Id.HasValue && k.Id.Equals(model.TailElimination)) ? TailEliminationList?.Find(k => k.Id.HasValue && k.Id.Equals(model.TailElimination))?.Name : "";
        }

        async Task LaunchTimeOnChange(C3_Channel model)
        {
            model.LaunchTimeName = LaunchTimeList != null && LaunchTimeList.Any(k => k.Id.HasValue && k.Id.Equals(model.LaunchTime)) ? LaunchTimeList?.Find(k => k.Id.HasValue && k.Id.Equals(model.LaunchTime))?.Name : "";
        }

        async Task LaunchPermissionsOnChange(C3_Channel model)
        {
            model.LaunchPermissionsName = model.LaunchPermissions.HasValue && LaunchPermissionsList.Any(k => k.Id.HasValue && k.Id.Equals(model.LaunchPermissions)) ? LaunchPermissionsList?.Find(k => k.Id.HasValue && k.Id.Equals(model.LaunchPermissions))?.Name : "";
        }

        async Task IsOffline_ReversalEnableOnChange(C3_Channel model)
        {
            model.IsOffline_ReversalEnableName = model.IsOffline_ReversalEnable.HasValue && IsOffline_ReversalEnableList.Any(k => k.Id.HasValue && k.Id.Equals(model.IsOffline_ReversalEnable)) ? IsOffline_ReversalEnableList?.Find(k => k.Id.HasValue && k.Id.Equals(model.IsOffline_ReversalEnable))?.Name : "";
        }

        async Task IsCompandingEnableOnChange(C3_Channel model)
        {
            // Yes/no labels go through T for localisation, the same as in FormatterItem.
            model.IsCompandingEnableName = model.IsCompandingEnable ? T("是") : T("否");
        }

        async Task IsScrambleEnableOnChange(C3_Channel model)
        {
            model.IsScrambleEnableName = model.IsScrambleEnable ? T("是") : T("否");
        }

        async Task ScrambleOnChange(C3_Channel model)
        {
            model.ScrambleName = model.Scramble.HasValue && ScrambleList.Any(k => k.Id.HasValue && k.Id.Equals(model.Scramble)) ? ScrambleList?.Find(k => k.Id.HasValue && k.Id.Equals(model.Scramble))?.Name : "";
        }

        /// <summary> 增加项目 </summary> 
        async Task OnAdd()
        {
            // A list may hold at most 30 channels.
            if (List_Model.Count >= 30)
            {
                ShowMsgInfo(T("ChannelOutOfRange"), BlazorComponent.AlertTypes.Error);
                return;
            }

            //序号为当前数量加一
            int chnum = (List_Model?.Count ?? 0) + 1;
            //从小号的信道开始，自动插入 
            int ti = 0;
            // Finds the smallest ChNum not yet used, counting from 0. With ChNums {0, 1, 3} the
            // loop stops at 2, and the new row is named "CH-3". Because ti never goes past Count,
            // it ends at Count when 0..Count-1 are all taken.
            while (ti <= List_Model.Count && List_Model.Any(l => l.ChNum.Equals(ti)))
            {
                ti++;
            }

            // ChIndex is the display position, which is always last, while ChNum fills the first
            // gap, so the two can differ.
            C3_Channel item = new C3_Channel
            {
                ChIndex = chnum,
                ChNum = ti,
                ChannelSheetName = $"CH-{ti + 1}",
            };

            // A new row has no frequency unless C3_Channel sets one, so the text fields start
            // empty.
            item.ReciverFreStr = item.ReciverFre.HasValue ? item.ReciverFre.Value.ToString("N5") : "";
            item.LaunchFreStr = item.LaunchFre.HasValue ? item.LaunchFre.Value.ToString("N5") : "";

            // Labels are filled before the row is added, so the new row shows names at once.
            FormatterItem(item);

            List_Model.Add(item);
        }

        /// <summary> 删除项目并重排序号 </summary> 
        async Task DeleteItem(C3_Channel model)
        {
            // The last channel can't be deleted; the list always keeps at least one row.
            if (List_Model.Count == 1)
            {
                ShowMsgInfo(T("ChannelLeastOne"), BlazorComponent.AlertTypes.Error);
                return;
            }

            List_Model.Remove(model);

            // Deleting leaves ChIndex with a gap, so rows are renumbered 1..n in list order; ChNum
            // values are not changed.
            for (int i = 0; i < List_Model.Count; i++)
            {
                List_Model[i].ChIndex = i + 1;
            }
        }

        /// <summary>  /// 单击事件 /// </summary>  
        async Task OnClickRow(C3_Channel model)
        {
            // Only one row is in edit mode at a time: the row edited before is switched off before
            // the clicked row is switched on.
            if (ChannelCurrentItem != null)
            {
                ChannelCurrentItem.IsEdit = false;
            }

            model.IsEdit = true;
            ChannelCurrentItem = model;

            StateHasChanged();
        }

        /// <summary> 消息提示 </summary> 
        Task ShowMsgInfo(string content, BlazorComponent.AlertTypes type)
        {
            // Errors are queued as a snackbar with a 5000 ms timeout.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
        #endregion
    }
}
