/*
 * Shows HA1G alarm settings as an editable sheet and keeps them in step with the shared
 * configuration table. OnInitializedAsync takes the list stored under "HA1G_EmerData" and builds
 * one dropdown source per select column. It then fills each row from that list or from defaults,
 * padding the list to the row count. Each cell edit comes back through AfterEdit into SetValue,
 * which turns the cell text into the model's stored index or flag and then calls SaveConfig to put
 * the list back under the same key. BuildRenderTree only lays out a Datasheet bound to the Sheet
 * and Theme prepared here.
 */
using BlazorComponent;
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Formats;
using BlazorDatasheet.Core.Interfaces;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.Formula.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sheet = BlazorDatasheet.Core.Data.Sheet;
using LanguageResource = ZentaRo.Pages.Language;

namespace ZentaRo.Pages.HA1G;

/// <summary>
/// The page is reached at the route /HA1G/Emer.
/// </summary>
[Route("/HA1G/Emer")]
public class Emer : ProComponentBase
{
    //注入方式
    [Inject]
    UtilService UtilSer { get; set; } = null!;

    [Inject]
    AvaloniaFileService FileService { get; set; } = null!;

    [Inject]
    IPopupService PopupService { get; set; } = null!;

    [Inject]
    IDispatchService<VMMsgData> DispatchService { get; set; } = null!;

    [Inject]
    NavigationManager NavMan { get; set; } = null!;

    [Inject]
    ISessionStorageService SessionStorageSer { get; set; } = null!;

    [Inject]
    ILocalStorageService LocalStorageSer { get; set; } = null!;

    /// <summary>
    /// Marked as a parameter, but OnInitializedAsync replaces it in both of its branches, so a
    /// value set by a parent is not kept.
    /// </summary>
    [Parameter]
    public HA1G_EmerList List_Model { get; set; } = null!;

    // 成员变量
    private Sheet Sheet = null!;
    /// <summary>
    /// Filled by the component reference capture in BuildRenderTree once the Datasheet has
    /// rendered.
    /// </summary>
    private Datasheet _datasheet=null!;

    /// <summary>
    /// 报警回归信道列表
    /// </summary>
    List<string> AlarmRevertChList = new List<string>();

    /// <summary>
    /// 页面布局
    /// </summary>
    /// <param name="builder"></param>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers 0 to 15 are fixed literals so Blazor's renderer can match each
        // frame between renders; they must stay unique and must not be computed at run time.
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Style", "");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
        {
            rowBuilder.OpenComponent<MxCol>(3);
            rowBuilder.AddComponentParameter(4, "Cols", (StringNumber)12);
            rowBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(colBuilder =>
            {
                colBuilder.OpenElement(6, "div");
                // The div scrolls both ways and fills the viewport height minus 75 pixels, so the
                // sheet scrolls inside it rather than with the page.
                colBuilder.AddAttribute(7, "style", "overflow-y: auto; height: calc(100vh - 75px); overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                colBuilder.OpenComponent<Datasheet>(8);
                colBuilder.AddComponentParameter(9, "Theme", Theme);
                colBuilder.AddComponentParameter(10, "Sheet", Sheet);
                colBuilder.AddComponentParameter(11, "IndexHeaderText", T("Index"));
                colBuilder.AddComponentParameter(12, "ShowColHeadings", true);
                colBuilder.AddComponentParameter(13, "ShowRowHeadings", true);
                colBuilder.AddComponentParameter(14, "StickyHeadings", true);
                // Stores the rendered Datasheet instance into _datasheet each time the reference
                // is captured.
                colBuilder.AddComponentReferenceCapture(15, value => _datasheet = (Datasheet)value);
                colBuilder.CloseComponent();
                colBuilder.CloseElement();
            }));
            rowBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// All setup runs synchronously before the returned task, so the Sheet already exists when
    /// BuildRenderTree first passes it to the Datasheet.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        // Reuses the list already stored under "HA1G_EmerData", so edits on this page change the
        // same object other pages read. A fresh list is created only when that entry is not a
        // List<HA1G_Emer>.
        if (CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_EmerData"] is List<HA1G_Emer> List)
        {
            // AlarmSheetCount takes the stored count before padding; if the list has fewer than
            // eight entries, the loop below appends defaults and the count is refreshed only when
            // SetValue runs.
            List_Model = new HA1G_EmerList { EmerSheetList = List, AlarmSheetCount = List.Count };
        }
        else
        {
            List_Model = new HA1G_EmerList();
        }

        #region 定义验证数据源
        // Each SourceValidator's list is both the dropdown content and the table from which a
        // stored index picks the shown text, so entry order must match the stored index values.
        // For example, an AlarmType of 3 shows the fourth entry.
        SourceValidator AlarmType = new SourceValidator(new List<string>()
        {
            T(nameof(LanguageResource.AlarmType_Siren)),
            T(nameof(LanguageResource.AlarmType_Regular)),
            T(nameof(LanguageResource.AlarmType_Silent)),
            T("AlarmType_Silent&w/Voice"),
        }, false);
        SourceValidator AlarmMode = new SourceValidator(new List<string>()
        {
            T(nameof(LanguageResource.AlarmMode_Alarm)),
            T(nameof(LanguageResource.AlarmMode_Call)),
            T("AlarmMode_Alarm&Call"),
        }, false);
        // The "none" entry goes in first so stored index 0 means no revert channel; enabled
        // channels follow from index 1.
        AlarmRevertChList.Add(T(nameof(LanguageResource.AlarmRevertCh_None)));
         // 更新CH源数据
        if(CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_ChannelData"] is List<HA1G_Channel> chlist)
        {
            // Channel entries before index 3 are never offered, and the guard inside skips the
            // pass where i equals Count. For example, with six channels where entries 3 and 5 are
            // enabled, the list becomes none, name 3, name 5, and a stored AlarmRevertCh of 2
            // shows entry 5's name.
            for (int i = 3; i <= chlist.Count;i++)
            {
                if(chlist.Count>i&& chlist[i].ChannelStatus)
                {
                    AlarmRevertChList.Add(chlist[i].ChannelSheetName);
                }
            }
        }
        SourceValidator AlarmRevertCh = new SourceValidator(AlarmRevertChList, false);
        SourceValidator AlarmToneMode=new SourceValidator(new List<string>()
        {
            T(nameof(LanguageResource.AlarmToneMode_CarrierWave)),
            T(nameof(LanguageResource.AlarmToneMode_CTCSS_DCS))
        }, false);
        // Sixteen entries, so a stored AlarmCycle must stay within 0 to 15: 0 shows the infinite
        // text and 2 shows "10".
        SourceValidator AlarmCycle = new SourceValidator(new List<string>()
        {
            T(nameof(LanguageResource.Infinite)),
            "5",
            "10",
            "15",
            "20",
            "25",
            "30",
            "35",
            "40",
            "45",
            "50",
            "55",
            "60",
            "65",
            "70",
            "75",
        }, false);

        // Shared by the duration, interval and MIC time columns. With sixteen entries, each of
        // those stored indexes must be 0 to 15, and index 2 shows "30".
        SourceValidator AlarmTime = new SourceValidator(new List<string>()
        {
             "10",
            "20",
            "30",
            "40",
            "50",
            "60",
            "70",
            "80",
            "90",
            "100",
            "110",
            "120",
            "130",
            "140",
            "150",
            "160",
        }, false);
        #endregion

        // The row count comes first and the column count second: the loop below walks NumRows (8
        // here) and the headings cover columns 0 to 10. AfterEdit is handed in here, and it is the
        // path by which edits reach SetValue.
        this.Sheet = new Sheet(8, 11, AfterEdit, null);

        // BatchUpdates groups all changes until EndBatchUpdates into one update instead of one per
        // cell.
        this.Sheet.BatchUpdates();
            this.Sheet.Commands.PauseHistory(); // 防止create sheet可撤销
            #region 初始化列数据
            // SetHeadings takes a start and an end column, and each call here names a single
            // column.
            this.Sheet.Columns.SetHeadings(0, 0, T(nameof(LanguageResource.Status)));
            this.Sheet.Columns.SetHeadings(1, 1, T(nameof(LanguageResource.EmerSheetName)));
            this.Sheet.Columns.SetHeadings(2, 2, T(nameof(LanguageResource.AlarmType)));
            this.Sheet.Columns.SetHeadings(3, 3, T(nameof(LanguageResource.AlarmMode)));
            this.Sheet.Columns.SetHeadings(4, 4, T(nameof(LanguageResource.AlarmRevertCh)));
            this.Sheet.Columns.SetHeadings(5, 5, T(nameof(LanguageResource.LocalAlarmTone)));
            this.Sheet.Columns.SetHeadings(6, 6, T(nameof(LanguageResource.AlarmToneMode)));
            this.Sheet.Columns.SetHeadings(7, 7, T(nameof(LanguageResource.AlarmCycle)));
            this.Sheet.Columns.SetHeadings(8, 8, T(nameof(LanguageResource.AlarmDuration)));
            this.Sheet.Columns.SetHeadings(9, 9, T(nameof(LanguageResource.AlarmInterval)));
            this.Sheet.Columns.SetHeadings(10, 10, T(nameof(LanguageResource.AlarmMICTime)));

            this.Sheet.Columns.SetWidth(0, 0, 100);
            this.Sheet.Columns.SetWidth(1, 1, 200);
            this.Sheet.Columns.SetWidth(2, 2, 200);
            this.Sheet.Columns.SetWidth(3, 3, 200);
            this.Sheet.Columns.SetWidth(4, 4, 200);
            this.Sheet.Columns.SetWidth(5, 5, 100);
            this.Sheet.Columns.SetWidth(6, 6, 200);
            this.Sheet.Columns.SetWidth(7, 7, 200);
            this.Sheet.Columns.SetWidth(8, 8, 200);
            this.Sheet.Columns.SetWidth(9, 9, 200);
            this.Sheet.Columns.SetWidth(10, 10, 200);
            #endregion
            // Every row gets its cell types and validators first. It then takes values from the
            // model when an entry exists for that row, or defaults otherwise.
            for (int i = 0; i < this.Sheet.NumRows; i++)
            {
                #region Sheet数据
                this.Sheet.Cells[i, 0].Value = "Bool:";
                this.Sheet.Cells[i, 0].Type = "boolean";
                this.Sheet.Cells[i, 1].Type = "string";
                this.Sheet.Cells[i, 1].Format = new CellFormat() { MaxLength = 12 };
                // The pattern accepts one or more characters with codes 0x00 to 0xFF, so an empty
                // name or one with a character outside that range, such as CJK text, fails
                // validation.
                this.Sheet.Validators.Add(i, 1, new RegexValidator("^[\\x00-\\xff]+$", false));
                this.Sheet.Cells[i, 2].Type = "select";
                this.Sheet.Validators.Add(i, 2, AlarmType);
                this.Sheet.Cells[i, 3].Type = "select";
                this.Sheet.Validators.Add(i, 3, AlarmMode);
                this.Sheet.Cells[i, 4].Type = "select";
                this.Sheet.Validators.Add(i, 4, AlarmRevertCh);
                this.Sheet.Cells[i, 5].Value = "Bool:";
                this.Sheet.Cells[i, 5].Type = "boolean";
                this.Sheet.Cells[i, 6].Type = "select";
                this.Sheet.Validators.Add(i, 6, AlarmToneMode);
                this.Sheet.Cells[i, 7].Type = "select";
                this.Sheet.Validators.Add(i, 7, AlarmCycle);
                this.Sheet.Cells[i, 8].Type = "select";
                this.Sheet.Validators.Add(i, 8, AlarmTime);
                this.Sheet.Cells[i, 9].Type = "select";
                this.Sheet.Validators.Add(i, 9, AlarmTime);
                this.Sheet.Cells[i, 10].Type = "select";
                this.Sheet.Validators.Add(i, 10, AlarmTime);
                #endregion
                // Rows past the end of the stored list fall to the else branch. For example, a
                // stored list of three fills rows 0 to 2 here, and rows 3 to 7 get defaults.
                if (List_Model != null && List_Model.EmerSheetList.Count() > i)
                {
                    #region Sheet数据
                    // The index is reset to the row position for every loaded entry, whatever its
                    // status.
                    List_Model.EmerSheetList[i].AlarmSheetIndex = i;
                    this.Sheet.Cells[i, 0].Value = List_Model.EmerSheetList[i].AlarmStatus;
                    this.Sheet.Cells[i, 1].Value = List_Model.EmerSheetList[i].EmerSheetName;
                    // Stored values are cast and used directly as positions in the dropdown lists,
                    // so a value out of range throws here during initialization.
                    this.Sheet.Cells[i, 2].Value = AlarmType.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmType];
                    this.Sheet.Cells[i, 3].Value = AlarmMode.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmMode];
                    // The revert list is rebuilt from the current channel table, so a stored
                    // AlarmRevertCh larger than the number of enabled channels from index 3 on
                    // throws here.
                    this.Sheet.Cells[i, 4].Value = AlarmRevertCh.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmRevertCh];
                    this.Sheet.Cells[i, 5].Value = List_Model.EmerSheetList[i].LocalAlarmTone;
                    this.Sheet.Cells[i, 6].Value = AlarmToneMode.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmToneMode];
                    this.Sheet.Cells[i, 7].Value = AlarmCycle.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmCycle];
                    this.Sheet.Cells[i, 8].Value = AlarmTime.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmDuration];
                    this.Sheet.Cells[i, 9].Value = AlarmTime.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmInterval];
                    this.Sheet.Cells[i, 10].Value = AlarmTime.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmMICTime];
                    #endregion
                }
                else
                {
                    #region Sheet数据
                    this.Sheet.Cells[i, 0].Value = false;
                    this.Sheet.Cells[i, 1].Value = string.Empty;
                    this.Sheet.Cells[i, 2].Value = AlarmType.ValidationSource[0];
                    this.Sheet.Cells[i, 3].Value = AlarmMode.ValidationSource[0];
                    this.Sheet.Cells[i, 4].Value = AlarmRevertCh.ValidationSource[0];
                    this.Sheet.Cells[i, 5].Value = false;
                    this.Sheet.Cells[i, 6].Value = AlarmToneMode.ValidationSource[0];
                    this.Sheet.Cells[i, 7].Value = AlarmCycle.ValidationSource[0];
                    this.Sheet.Cells[i, 8].Value = AlarmTime.ValidationSource[0];
                    this.Sheet.Cells[i, 9].Value = AlarmTime.ValidationSource[0];
                    this.Sheet.Cells[i, 10].Value = AlarmTime.ValidationSource[0];
                    #endregion
                    //赋初始值
                    List_Model.EmerSheetList.Add(new HA1G_Emer()
                    {
                        AlarmSheetIndex = i,
                        AlarmStatus = false,
                        EmerSheetName = string.Empty,
                        AlarmType = 0,
                        AlarmMode = 0,
                        AlarmRevertCh = 0,
                        LocalAlarmTone = false,
                        AlarmToneMode = 0,
                        AlarmCycle = 0,
                        AlarmDuration = 0,
                        AlarmInterval = 0,
                        AlarmMICTime = 0
                    });
                }

            }
            // Closes the batch opened before the loop; history resumes only after it, so edits
            // from here on are recorded.
            this.Sheet.EndBatchUpdates();
            this.Sheet.Commands.ResumeHistory();
            return base.OnInitializedAsync();
    }

    /// <summary>
    /// 编辑时同步值
    /// </summary>
    /// <param name="row"></param>
    /// <param name="col"></param>
    /// <param name="val"></param>
    /// <returns></returns>
    private async Task AfterEdit(int row, int col, CellValue val)
    {
        // Only forwards to SetValue; awaiting a completed task just gives the method the async
        // signature the sheet callback uses.
        SetValue(row, col, val);
        await Task.CompletedTask;
    }

    /// <summary>
    /// 同步sheet值到list
    /// </summary>
    /// <param name="row"></param>
    /// <param name="col"></param>
    /// <param name="value"></param>
    private void SetValue(int row, int col, CellValue value)
    {
        // A null value or null Data changes nothing and triggers no save.
        if (value != null && value.Data != null)
        {
            // Same reload as in OnInitializedAsync, used when the model holds no entries. Indexing
            // by row below needs at least row + 1 entries, which holds after initialization padded
            // the list to eight.
            if (List_Model == null || List_Model.EmerSheetList.Count() <= 0)
            {
                if (CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_EmerData"] is List<HA1G_Emer> List)
                {
                    List_Model = new HA1G_EmerList { EmerSheetList = List, AlarmSheetCount = List.Count };
                }
                else
                {
                    List_Model = new HA1G_EmerList();
                }
            }
            switch (col)
            {
                case 0:
                    {
                        // Convert.ToBoolean accepts a bool or the strings "True" and "False" in
                        // any letter case; other text throws FormatException.
                        bool status = Convert.ToBoolean(value.Data);
                        // A checked row records its own row as AlarmSheetIndex and an unchecked
                        // one records 0. For example, checking row 5 stores 5 and unchecking it
                        // stores 0, the same value row 0 gets when checked.
                        if (status)
                        {
                            List_Model.EmerSheetList[row].AlarmStatus = status;
                            List_Model.EmerSheetList[row].AlarmSheetIndex = row;
                        }
                        else
                        {
                            List_Model.EmerSheetList[row].AlarmStatus = status;
                            List_Model.EmerSheetList[row].AlarmSheetIndex = 0;
                        }
                    }
                    break;
                case 1:
                    // The cell text is stored as given, with no length or pattern check here.
                    List_Model.EmerSheetList[row].EmerSheetName = value.Data.ToString()!;
                    break;
                case 2:
                    // The displayed text is turned back into an index by translating each array
                    // entry and comparing. FindIndex returns -1 if nothing matches, and then the
                    // stored index is kept.
                    List_Model.EmerSheetList[row].AlarmType = KeepIndex(HA1G_Array.AlarmTypeArray.FindIndex(x => T(x) == value.Data.ToString()), List_Model.EmerSheetList[row].AlarmType);
                    break;
                case 3:
                    List_Model.EmerSheetList[row].AlarmMode = KeepIndex(HA1G_Array.AlarmModeArray.FindIndex(x => T(x) == value.Data.ToString()), List_Model.EmerSheetList[row].AlarmMode);
                    break;
                case 4:
                    List_Model.EmerSheetList[row].AlarmRevertCh = KeepIndex(AlarmRevertChList.FindIndex(x => T(x) == value.Data.ToString()), List_Model.EmerSheetList[row].AlarmRevertCh);
                    break;
                case 5:
                    List_Model.EmerSheetList[row].LocalAlarmTone = Convert.ToBoolean(value.Data);
                    break;
                case 6:
                    List_Model.EmerSheetList[row].AlarmToneMode = KeepIndex(HA1G_Array.AlarmToneModeArray.FindIndex(x => T(x) == value.Data.ToString()), List_Model.EmerSheetList[row].AlarmToneMode);
                    break;
                case 7:
                    // Matched as text, comparing the cell's string with T applied to each
                    // AlarmCycleArray entry; columns 8 to 10 compare numbers instead.
                    List_Model.EmerSheetList[row].AlarmCycle = KeepIndex(HA1G_Array.AlarmCycleArray.FindIndex(x => T(x) == value.Data.ToString()), List_Model.EmerSheetList[row].AlarmCycle);
                    break;
                case 8:
                    // The cell text is converted to an int and matched against AlarmTimeArray, so
                    // "30" stores the position where that array holds 30. Text that is not a
                    // number makes Convert.ToInt32 throw FormatException.
                    List_Model.EmerSheetList[row].AlarmDuration = KeepIndex(HA1G_Array.AlarmTimeArray.FindIndex(x => x == Convert.ToInt32(value.Data)), List_Model.EmerSheetList[row].AlarmDuration);
                    break;
                case 9:
                    List_Model.EmerSheetList[row].AlarmInterval = KeepIndex(HA1G_Array.AlarmTimeArray.FindIndex(x => x == Convert.ToInt32(value.Data)), List_Model.EmerSheetList[row].AlarmInterval);
                    break;
                case 10:
                    List_Model.EmerSheetList[row].AlarmMICTime = KeepIndex(HA1G_Array.AlarmTimeArray.FindIndex(x => x == Convert.ToInt32(value.Data)), List_Model.EmerSheetList[row].AlarmMICTime);
                    break;
                default:
                    break;
            }
            // The count follows the list length, which after initialization is at least eight, not
            // the number of checked rows.
            List_Model.AlarmSheetCount = List_Model.EmerSheetList.Count;
            // SaveConfig's result is discarded, so a failed save shows only in the log.
            _ = SaveConfig();
        }
    }

    #region 成员方法
    /// <summary>
    /// 将当前报警设置保存到配置表
    /// </summary>
    /// <returns>是否保存成功</returns>
    private bool SaveConfig()
    {
        // Removing the key just before Add means Add is not given a key that is already present.
        // The list stored is the object this page edits.
        try
        {
            // 更新配置表中的报警设置
            CpsHelper.Spec.HA1GCps.HA1G_Table.Remove("HA1G_EmerData");
            CpsHelper.Spec.HA1GCps.HA1G_Table.Add("HA1G_EmerData", List_Model.EmerSheetList);
            return true;
        }
        catch (Exception e)
        {
            // Any exception is logged and turned into false, so it does not reach the edit
            // handler.
            LogsUtil.Info(e.ToString());
            return false;
        }
    }

    /// <summary>
    /// 信息提示
    /// </summary>
    /// <param name="content"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    Task ShowMsgInfo(string content, AlertTypes type)
    {
        // Queues a snackbar with the given text and alert type.
        return PopupService.EnqueueSnackbarAsync(content, type);
    }

    /// <summary>
    /// 根据深浅色动态返回主题名称
    /// </summary>
    string Theme => (IsDarkMode ? "dark" : "default");

    /// <summary>
    /// Decides Theme: true gives "dark" and false gives "default".
    /// </summary>
    bool IsDarkMode { get; set; }
    #endregion
}
