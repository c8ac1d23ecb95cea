using BlazorComponent;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.Formula.Core;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Utils;

namespace ZentaRo.Pages.RB58;

/// <summary>
/// The state, loading and saving of the channel sheet (as RB58 VFOChannel does for its two rows):
/// the 256 rows are filled in Channel.razor.cs and each edit goes through Channel.CellEdit.razor.cs.
/// </summary>
public partial class Channel : ProComponentBase
{
    // The positions 0 of the option lists the default channel takes.
    private enum TypeCodeEn { TypeCode_Standard }
    private enum StratagyTailEn { StratagyTail_180Millisecond }
    private enum LaunchPermission { LaunchPermission_Always }
    private enum IsOffline_ReversalEnableTxt { Off }

    [Inject]
    private IPopupService PopupService { get; set; }

    //  页面模型
    public RB58_ChannelList List_Model { get; set; }

    //  系统配置参数
    public RB58_Settings Settings { get; set; }

    //  List of standard CTCSS_DCS options
    private List<CTCSS_DCSComBoboxType> StandardIndexArray = new List<CTCSS_DCSComBoboxType>();

    //  电子表格上下文
    private Sheet Sheet;

    //  加载动画
    private bool ShowLoading { get; set; }

    // The cell last edited.
    private int currentRow;
    private int currentCol;

    /// <summary>
    /// 验证规则
    /// </summary>
    private ExpressionValidator exVer = new ExpressionValidator("({0} >= 400) AND {0} <= 470", false, [400, 470], true);

    protected override async Task OnInitializedAsync()
    {
        // The first render shows only the spinner; the sheet is filled in OnAfterRenderAsync.
        ShowLoading = true;

        // Without channel data List_Model stays null, and the first render builds 256 default
        // channels.
        List_Model = CpsHelper.Spec.RB58Cps.RB58_Table["RB58_ChannelData"] as RB58_ChannelList;

        // Settings supply the custom tone and code entries (Id 261–272) of the squelch lists.
        Settings = CpsHelper.Spec.RB58Cps.RB58_Table["RB58_SettingsData"] as RB58_Settings ?? new RB58_Settings();

        // One row per channel, 15 columns matching headings 0 to 14.
        Sheet = new Sheet(256, 15, AfterEdit);
    }

    //  编辑回调事件
    private async Task AfterEdit(int row, int col, CellValue val)
    {
        Sheet_OnCellValueChanged(val, row, col);
        await Task.CompletedTask;
    }

    // Runs after every render, once the first-render fill is done.
    private Task BaseOnAfterRenderAsync(bool firstRender) => base.OnAfterRenderAsync(firstRender);

    /// <summary>
    /// 保存配置
    /// </summary>
    private bool SaveConfig()
    {
        try
        {
            CpsHelper.Spec.RB58Cps.RB58_Table.Remove("RB58_ChannelData");
            CpsHelper.Spec.RB58Cps.RB58_Table.Add("RB58_ChannelData", List_Model);
            return true;
        }
        catch (Exception ex)
        {
            LogsUtil.Info(ex.ToString());
            return false;
        }
    }

    private Task ShowMsgInfo(string content, AlertTypes type) => PopupService.EnqueueSnackbarAsync(content, type);
}
