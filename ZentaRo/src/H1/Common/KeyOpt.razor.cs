/*
 * Backs a key-options settings component, holding an H1_KeyOpt model, fixed option lists that pair
 * display labels with numeric Ids, and a handler for the default numeric-key selection. On
 * initialization the model is swapped for the H1_KeyOpt object stored in H1Cps.H1_Table, when one
 * exists, so edits land in that shared instance. DefaultNumericKeySelect keeps the manual-dial and
 * speed-dial edit flags in step with the selection, so it needs to run after
 * DefaultNumericKeySelection changes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Avalonia.Controls;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.Common;

public partial class KeyOpt
{
    /// <summary>
    /// Injected properties are set by the Blazor container after construction, so they are still
    /// null inside a constructor or field initializer.
    /// </summary>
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
    /// Starts as a fresh default so the component has a non-null model before OnInitializedAsync
    /// runs; it stays this default when the shared table has no matching entry.
    /// </summary>
    public H1_KeyOpt Model = new H1_KeyOpt();
    string IsManualDialLabel = "手动拨号";

    string IsSpeedDialLabel = "快捷拨号";

    //按键的功能
    List<ComBoboxType> FeaturesList = new List<ComBoboxType>()
            {
                new ComBoboxType(){  Name = "待机界面", Id = 3},
                new ComBoboxType(){  Name = "单独工作", Id = 4},
                new ComBoboxType(){  Name = "倒放", Id = 5},
                new ComBoboxType(){  Name = "对讲机静音", Id = 9},
                new ComBoboxType(){  Name = "功率级别调整", Id = 10},
                new ComBoboxType(){  Name = "监听", Id = 13},
                new ComBoboxType(){  Name = "键盘锁", Id = 14},
                new ComBoboxType(){  Name = "紧急报警关闭", Id = 15},
                new ComBoboxType(){  Name = "紧急报警开启", Id = 16},
                new ComBoboxType(){  Name = "静噪打开关闭", Id = 17},
                new ComBoboxType(){  Name = "区域上调", Id = 22},
                new ComBoboxType(){  Name = "区域下调", Id = 23},
                new ComBoboxType(){  Name = "扰频/加密", Id = 24},
                new ComBoboxType(){  Name = "日间/夜间模式", Id = 25},
                new ComBoboxType(){  Name = "扫描", Id = 26},
                new ComBoboxType(){  Name = "声控", Id = 27},
                new ComBoboxType(){  Name = "脱网", Id = 28},
                new ComBoboxType(){  Name = "无功能", Id = 29},
                new ComBoboxType(){  Name = "信道上调", Id = 30},
                new ComBoboxType(){  Name = "信道下调", Id = 31},
                new ComBoboxType(){  Name = "一键呼叫_1", Id = 32},
                new ComBoboxType(){  Name = "一键呼叫_2", Id = 33},
                new ComBoboxType(){  Name = "一键呼叫_3", Id = 34},
                new ComBoboxType(){  Name = "一键呼叫_4", Id = 35},
                new ComBoboxType(){  Name = "一键呼叫_5", Id = 36},
                new ComBoboxType(){  Name = "倒频", Id = 37},
                new ComBoboxType(){  Name = "同频中转", Id = 38},
                new ComBoboxType(){  Name = "隐蔽模式", Id = 39},
                new ComBoboxType(){  Name = "信道类型切换", Id = 44},
            };

    /// <summary>
    /// Holds the same entries and Ids as FeaturesList, plus one more entry with Id 45.
    /// </summary>
    List<ComBoboxType> FeaturesList1 = new List<ComBoboxType>()
            {
                new ComBoboxType(){  Name = "待机界面", Id = 3},
                new ComBoboxType(){  Name = "单独工作", Id = 4},
                new ComBoboxType(){  Name = "倒放", Id = 5},
                new ComBoboxType(){  Name = "对讲机静音", Id = 9},
                new ComBoboxType(){  Name = "功率级别调整", Id = 10},
                new ComBoboxType(){  Name = "监听", Id = 13},
                new ComBoboxType(){  Name = "键盘锁", Id = 14},
                new ComBoboxType(){  Name = "紧急报警关闭", Id = 15},
                new ComBoboxType(){  Name = "紧急报警开启", Id = 16},
                new ComBoboxType(){  Name = "静噪打开关闭", Id = 17},
                new ComBoboxType(){  Name = "区域上调", Id = 22},
                new ComBoboxType(){  Name = "区域下调", Id = 23},
                new ComBoboxType(){  Name = "扰频/加密", Id = 24},
                new ComBoboxType(){  Name = "日间/夜间模式", Id = 25},
                new ComBoboxType(){  Name = "扫描", Id = 26},
                new ComBoboxType(){  Name = "声控", Id = 27},
                new ComBoboxType(){  Name = "脱网", Id = 28},
                new ComBoboxType(){  Name = "无功能", Id = 29},
                new ComBoboxType(){  Name = "信道上调", Id = 30},
                new ComBoboxType(){  Name = "信道下调", Id = 31},
                new ComBoboxType(){  Name = "一键呼叫_1", Id = 32},
                new ComBoboxType(){  Name = "一键呼叫_2", Id = 33},
                new ComBoboxType(){  Name = "一键呼叫_3", Id = 34},
                new ComBoboxType(){  Name = "一键呼叫_4", Id = 35},
                new ComBoboxType(){  Name = "一键呼叫_5", Id = 36},
                new ComBoboxType(){  Name = "倒频", Id = 37},
                new ComBoboxType(){  Name = "同频中转", Id = 38},
                new ComBoboxType(){  Name = "隐蔽模式", Id = 39},
                new ComBoboxType(){  Name = "信道类型切换", Id = 44},
                new ComBoboxType(){  Name = "第二PTT", Id = 45},
            };

    /// <summary>
    /// Uses its own Id numbering from 0 to 4, so a label does not map to the same number as in the
    /// other lists: "无功能" is Id 0 here but Id 29 in FeaturesList.
    /// </summary>
    List<ComBoboxType> FeaturesList2 = new List<ComBoboxType>()
            {
                new ComBoboxType(){  Name = "无功能", Id = 0},
                new ComBoboxType(){  Name = "信道上调", Id = 1},
                new ComBoboxType(){  Name = "信道下调", Id = 2},
                new ComBoboxType(){  Name = "区域上调", Id = 3},
                new ComBoboxType(){  Name = "区域下调", Id = 4}
            };

    List<ComBoboxType> ChannelSwitchTypeList = new List<ComBoboxType>()
            {
                new ComBoboxType(){  Name = "跨区域切换", Id = 0},
                new ComBoboxType(){  Name = "区域内切换", Id = 1},

            };

    /// <summary>
    /// Id 3 is the value DefaultNumericKeySelect checks to turn on both dial edit flags.
    /// </summary>
    List<ComBoboxType> DefaultNumericKeySelectionList = new List<ComBoboxType>()
            {
                new ComBoboxType(){  Name = "信道索引", Id = 0},
                new ComBoboxType(){  Name = "信道切换拨号", Id = 1},
                new ComBoboxType(){  Name = "一键呼叫/菜单", Id = 2},
                new ComBoboxType(){  Name = "允许", Id = 3},


            };

    List<ComBoboxType> ChannelSwitchDialTypeList = new List<ComBoboxType>()
            {
                new ComBoboxType(){  Name = "信道索引", Id = 0},
                new ComBoboxType(){  Name = "区域和信道", Id = 1},

            };


    /// <summary>
    /// Only reads shared state and never writes it, so a missing or mistyped entry leaves the
    /// default model in place without any error.
    /// </summary>
    protected override Task OnInitializedAsync()
    {

        H1_KeyOpt mm = null;
        // Checks both that the table exists and that it has the key before indexing, because a
        // Dictionary-style indexer throws on a missing key.
        if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_KeyOpt"))
        {
            // The as cast yields null when the stored object is some other type, and that null
            // then falls through to keep the default model.
            mm = H1Cps.H1_Table["H1_KeyOpt"] as H1_KeyOpt;
        }
        if (mm != null)
        {
            // Assigns the same reference held in the table, so later changes to Model are visible
            // through H1Cps.H1_Table as well.
            Model = mm;
        }

        return base.OnInitializedAsync();

    }

    /// <summary>
    /// Sets both edit flags from one value, so they are always equal after a call; a null Model
    /// leaves everything untouched.
    /// </summary>
    public void DefaultNumericKeySelect()
    {
        if (Model != null)
        {
            // Only the value 3 enables editing; null or any other value, such as 2, goes to the
            // else branch and sets both flags to false.
            if (Model.DefaultNumericKeySelection != null && Model.DefaultNumericKeySelection == 3)
            {
                Model.IsEditManualDial = true;
                Model.IsEditSpeedDial = true;
            }
            else
            {
                Model.IsEditManualDial = false;
                Model.IsEditSpeedDial = false;
            }

        }
    }
}
