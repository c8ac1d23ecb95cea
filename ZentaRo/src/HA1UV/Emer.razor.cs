/*
 * Shows up to eight emergency alarm entries from the shared HA1UV spec table as an editable
 * 8-by-11 datasheet and writes each edit back into that table. OnInitializedAsync loads the entry
 * list, builds dropdown sources from translated labels, and fills every row from stored indices,
 * appending default entries where the list runs short. Each cell edit goes through AfterEdit to
 * SetValue, which turns the cell value back into a stored flag, name or index, then SaveConfig
 * puts the list back under the "HA1UV_EmerData" key. Deleting a selection clears only the name
 * column.
 */
using Avalonia.Media;
using BlazorComponent;
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Formats;
using BlazorDatasheet.Core.Interfaces;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.DataStructures.Geometry;
using BlazorDatasheet.Formula.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static System.Net.Mime.MediaTypeNames;

namespace ZentaRo.Pages.HA1UV;

[Route("/HA1UV/Emer")]
public class Emer : ProComponentBase
{
    /// <summary>
    /// Dropdown source for the revert channel column: the "none" label first, then the names of
    /// enabled channels from channel index 3 onward. SetValue uses it to map a chosen name back to
    /// a stored channel number, so its order must match the one built in OnInitializedAsync.
    /// </summary>
    List<string> AlarmRevertChList = new List<string>();

    private string Theme => IsDarkMode ? "dark" : "default";

    private bool IsDarkMode { get; set; }

    /// <summary>
    /// OnInitializedAsync always replaces whatever value was passed in with a model built from the
    /// spec table.
    /// </summary>
    [Parameter]
    public HA1UV_EmerList List_Model { get; set; }

    //表格内容
    private Sheet? Sheet;

    /// <summary>
    /// Filled by the component reference capture in BuildRenderTree.
    /// </summary>
    private Datasheet _datasheet;

    /// <summary>
    /// Builds the markup by hand: a row, a 12-wide column, and a scrolling div that holds the
    /// Datasheet. The sequence numbers 0 to 15 are fixed per call site, which Blazor's diffing
    /// relies on.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Style", "");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
        {
            rowBuilder.OpenComponent<MxCol>(3);
            rowBuilder.AddComponentParameter(4, "Cols", (StringNumber)12);
            rowBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(colBuilder =>
            {
                colBuilder.OpenElement(6, "div");
                // The div is the viewport height minus 75px and scrolls both ways, so the 11 wide
                // columns stay reachable.
                colBuilder.AddAttribute(7, "style", "overflow-y: auto; height: calc(100vh - 75px); overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                colBuilder.OpenComponent<Datasheet>(8);
                colBuilder.AddComponentParameter(9, "Theme", Theme);
                colBuilder.AddComponentParameter(10, "Sheet", Sheet);
                colBuilder.AddComponentParameter(11, "IndexHeaderText", T("Index"));
                colBuilder.AddComponentParameter(12, "ShowColHeadings", true);
                colBuilder.AddComponentParameter(13, "ShowRowHeadings", true);
                colBuilder.AddComponentParameter(14, "StickyHeadings", true);
                colBuilder.AddComponentReferenceCapture(15, value => _datasheet = (Datasheet)value);
                colBuilder.CloseComponent();
                colBuilder.CloseElement();
            }));
            rowBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override Task OnInitializedAsync()
    {
        // When the table already holds a list, the model wraps that same list object, so later
        // changes to its entries are changes to the table's entries.
        if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_EmerData"] is List<HA1UV_Emer> list)
        {
            List_Model = new HA1UV_EmerList { EmerSheetList = list, AlarmSheetCount = list.Count };
        }
        else
        {
            List_Model = new HA1UV_EmerList();
        }

        // Each label's position in these source lists is the integer stored in the model: the row
        // fill below indexes ValidationSource by the stored value, so AlarmType 2 shows the third
        // label.
        SourceValidator AlarmTypeValidator = new SourceValidator(new List<string> { T("AlarmType_Siren"), T("AlarmType_Regular"), T("AlarmType_Silent"), T("AlarmType_Silent&w/Voice") });
        SourceValidator AlarmModeValidator = new SourceValidator(new List<string> { T("AlarmMode_Alarm"), T("AlarmMode_Call"), T("AlarmMode_Alarm&Call"), });
        AlarmRevertChList.Add(T("AlarmRevertCh_None"));
        if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_ChannelData"] is List<HA1UV_Channel> channelSheetList)
        {
            // Together with the Count > x check, this visits channel indices 3 through Count - 1.
            // For example, with 10 channels where only 3 and 5 are enabled, the list becomes
            // [none, name of 3, name of 5].
            for (int x = 3; x <= channelSheetList.Count; x++)
            {
                if (channelSheetList.Count > x)
                {
                    if (channelSheetList[x].ChannelStatus)
                    {
                        AlarmRevertChList.Add(channelSheetList[x].ChannelSheetName);
                    }

                }
            }
        }

        SourceValidator aRChValidator = new SourceValidator(AlarmRevertChList);
        SourceValidator AlarmToneModeValidator = new SourceValidator(new List<string> { T("AlarmToneMode_CarrierWave"), T("AlarmToneMode_CTCSS_DCS"), });
        // Cycle index 0 is "Infinite" and index k is 5k, so a stored 3 shows "15". In the time
        // list, index k shows (k + 1) * 10, and duration, interval and MIC time share it.
        SourceValidator AlarmCycleValidator = new SourceValidator(new List<string> { T("Infinite"), "5", "10", "15", "20", "25", "30", "35", "40", "45", "50", "55", "60", "65", "70", "75", });
        SourceValidator AlarmTimeValidator = new SourceValidator(new List<string> { "10", "20", "30", "40", "50", "60", "70", "80", "90", "100", "110", "120", "130", "140", "150", "160" });

        // 8 rows by 11 columns, with AfterEdit passed as the edit callback.
        Sheet = new Sheet(8, 11, AfterEdit);
        // Batching and pausing history around the whole setup groups the initial fill into one
        // update and keeps it out of undo history. Both calls are undone at the end of this
        // method, so any early exit added in between must still reach them.
        Sheet.BatchUpdates();
        Sheet.Commands.PauseHistory();
        // Replaces the editor's delete handling with DeleteRegions, so pressing delete affects
        // only the name column.
        Sheet.Editor.DeleteRegions = DeleteRegions;

        //修改列标题
        Sheet.Columns.SetHeadings(0, 0, T("Status"));
        Sheet.Columns.SetHeadings(1, 1, T("EmerSheetName"));
        Sheet.Columns.SetHeadings(2, 2, T("AlarmType"));
        Sheet.Columns.SetHeadings(3, 3, T("AlarmMode"));
        Sheet.Columns.SetHeadings(4, 4, T("AlarmRevertCh"));
        Sheet.Columns.SetHeadings(5, 5, T("LocalAlarmTone"));
        Sheet.Columns.SetHeadings(6, 6, T("AlarmToneMode"));
        Sheet.Columns.SetHeadings(7, 7, T("AlarmCycle"));
        Sheet.Columns.SetHeadings(8, 8, T("AlarmDuration"));
        Sheet.Columns.SetHeadings(9, 9, T("AlarmInterval"));
        Sheet.Columns.SetHeadings(10, 10, T("AlarmMICTime"));

        Sheet.Columns.SetWidth(0, 0, 100);
        Sheet.Columns.SetWidth(1, 1, 200);
        Sheet.Columns.SetWidth(2, 2, 200);
        Sheet.Columns.SetWidth(3, 3, 200);
        Sheet.Columns.SetWidth(4, 4, 200);
        Sheet.Columns.SetWidth(5, 5, 100);
        Sheet.Columns.SetWidth(6, 6, 200);
        Sheet.Columns.SetWidth(7, 7, 200);
        Sheet.Columns.SetWidth(8, 8, 200);
        Sheet.Columns.SetWidth(9, 9, 200);
        Sheet.Columns.SetWidth(10, 10, 200);


        for (int i = 0; i < 8; i++)
        {
            // This value is overwritten further down in both the stored-entry branch and the
            // default branch.
            Sheet.Cells[i, 0].Value = "Bool:";
            Sheet.Cells[i, 0].Type = "boolean";

            //emername
            Sheet.Cells[i, 1].Type = "string";
            // Names are capped at 12 characters.
            Sheet.Cells[i, 1].Format = new CellFormat()
            {
                MaxLength = 12,
            };
            // The pattern accepts only one or more characters in the 0x00 to 0xFF range, so an
            // empty name or one with wider characters fails validation.
            Sheet.Validators.Add(i, 1, new RegexValidator("^[\\x00-\\xff]+$", false));




            Sheet.Cells[i, 2].Type = "select";
            Sheet.Validators.Add(i, 2, AlarmTypeValidator as IDataValidator);



            Sheet.Cells[i, 3].Type = "select";
            Sheet.Validators.Add(i, 3, AlarmModeValidator as IDataValidator);

            Sheet.Cells[i, 4].Type = "select";
            Sheet.Validators.Add(i, 4, aRChValidator as IDataValidator);


            Sheet.Cells[i, 5].Value = "Bool:";
            Sheet.Cells[i, 5].Type = "boolean";


            Sheet.Cells[i, 6].Type = "select";
            Sheet.Validators.Add(i, 6, AlarmToneModeValidator);

            Sheet.Cells[i, 7].Type = "select";
            Sheet.Validators.Add(i, 7, AlarmCycleValidator);

            Sheet.Cells[i, 8].Type = "select";
            Sheet.Validators.Add(i, 8, AlarmTimeValidator);

            Sheet.Cells[i, 9].Type = "select";
            Sheet.Validators.Add(i, 9, AlarmTimeValidator);

            Sheet.Cells[i, 10].Type = "select";
            Sheet.Validators.Add(i, 10, AlarmTimeValidator);


            // Rows with a stored entry are shown from that entry, and its AlarmSheetIndex is reset
            // to the row number. Stored indices must fall within each source list: only the revert
            // channel below is range-checked, and the others index directly.
            if (List_Model != null && List_Model.EmerSheetList.Count() > i)
            {
                List_Model.EmerSheetList[i].AlarmSheetIndex = i;
                Sheet.Cells[i, 0].Value = List_Model.EmerSheetList[i].AlarmStatus;
                // An empty stored name is shown as "Emergency-n", with n starting at 1, but the
                // model keeps the empty string until the cell is edited.
                Sheet.Cells[i, 1].Value = string.IsNullOrEmpty(List_Model.EmerSheetList[i].EmerSheetName) ? $"Emergency-{i + 1}" : List_Model.EmerSheetList[i].EmerSheetName;
                Sheet.Cells[i, 2].Value = AlarmTypeValidator.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmType];
                Sheet.Cells[i, 3].Value = AlarmModeValidator.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmMode];
                // The stored channel number v maps to list position v - 2. For example, v = 3
                // gives position 1, the first enabled channel. A stored 65535, which SetValue
                // writes for "none", is past the end and falls back to position 0.
                if (List_Model.EmerSheetList[i].AlarmRevertCh - 3 + 1 >= 0 && (List_Model.EmerSheetList[i].AlarmRevertCh - 3 + 1) < aRChValidator.ValidationSource.Count)
                {
                    Sheet.Cells[i, 4].Value = aRChValidator.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmRevertCh - 3 + 1];

                }
                else
                {
                    Sheet.Cells[i, 4].Value = aRChValidator.ValidationSource[0];
                }
                Sheet.Cells[i, 5].Value = List_Model.EmerSheetList[i].LocalAlarmTone;
                Sheet.Cells[i, 6].Value = AlarmToneModeValidator.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmToneMode];
                Sheet.Cells[i, 7].Value = AlarmCycleValidator.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmCycle];
                Sheet.Cells[i, 8].Value = AlarmTimeValidator.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmDuration];
                Sheet.Cells[i, 9].Value = AlarmTimeValidator.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmInterval];
                Sheet.Cells[i, 10].Value = AlarmTimeValidator.ValidationSource[(int)List_Model.EmerSheetList[i].AlarmMICTime];

            }
            else
            {
                Sheet.Cells[i, 0].Value = false;
                Sheet.Cells[i, 1].Value = $"Emergency-{i + 1}";
                Sheet.Cells[i, 2].Value = AlarmTypeValidator.ValidationSource[0];
                Sheet.Cells[i, 3].Value = AlarmModeValidator.ValidationSource[0];
                if (aRChValidator.ValidationSource.Count > 0)
                {
                    Sheet.Cells[i, 4].Value = aRChValidator.ValidationSource[0];
                }
                Sheet.Cells[i, 5].Value = false;
                Sheet.Cells[i, 6].Value = AlarmToneModeValidator.ValidationSource[0];
                Sheet.Cells[i, 7].Value = AlarmCycleValidator.ValidationSource[0];
                Sheet.Cells[i, 8].Value = AlarmTimeValidator.ValidationSource[0];
                Sheet.Cells[i, 9].Value = AlarmTimeValidator.ValidationSource[0];
                Sheet.Cells[i, 10].Value = AlarmTimeValidator.ValidationSource[0];

                // Rows are filled in order, so when this branch runs the list has exactly i
                // entries and the new default lands at position i, matching its row.
                List_Model.EmerSheetList.Add(new HA1UV_Emer()
                {
                    AlarmSheetIndex = i,//警报信息排序
                    AlarmStatus = false,//警报信息启用状态
                    EmerSheetName = $"Emergency-{i + 1}",//警报信息名字
                    AlarmType = 0,//警报类型: "0 警笛鸣叫"
                    AlarmMode = 0,//警报模式: "0 本地警报"
                    AlarmRevertCh = 0,//警报返回信道
                    LocalAlarmTone = false,//本地报警音
                    AlarmToneMode = 0,//警报音模式: "0 亚音载波"
                    AlarmCycle = 0,//警报周期: "0 无限期"
                    AlarmDuration = 0,//警报持续时间
                    AlarmInterval = 0,//警报间隔时间
                    AlarmMICTime = 0,//麦克风计时器预设

                });
            }
        }

        Sheet.EndBatchUpdates();
        Sheet.Commands.ResumeHistory();
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Edit callback passed to the Sheet constructor. It just forwards to SetValue and does no
    /// asynchronous work.
    /// </summary>
    private async Task AfterEdit(int row, int col, CellValue val)
    {
        SetValue(row, col, val);

        await Task.CompletedTask;


    }

    /// <summary>
    /// Walks every selected region with inclusive start and end bounds. It clears the cell and the
    /// model name only in column 1 and leaves all other columns untouched. It does not call
    /// SaveConfig.
    /// </summary>
    private async Task DeleteRegions(IReadOnlyList<IRegion> region)
    {
        foreach (var item in region)
        {
            for (int row = item.Start.row; row <= item.End.row; row++)
            {
                for (int col = item.Start.col; col <= item.End.col; col++)
                {
                    if (col == 1)
                    {
                        Sheet.Cells[row, col].Value = "";
                        // The count check skips rows that have no model entry.
                        if (List_Model != null && List_Model.EmerSheetList != null && List_Model.EmerSheetList.Count > row)
                        {
                            List_Model.EmerSheetList[row].EmerSheetName = "";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies one edited cell to the matching model entry, then stores the whole list. Null values
    /// or null data are ignored. If the model is missing or empty, it is first reloaded from the
    /// table. The column decides which field is set, and row is used directly as the list index.
    /// </summary>
    private void SetValue(int row, int col, CellValue value)
    {
        if (value != null && value.Data != null)
        {
            if (List_Model == null || List_Model.EmerSheetList.Count() <= 0)
            {
                if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_EmerData"] is List<HA1UV_Emer> list)
                {
                    List_Model = new HA1UV_EmerList { EmerSheetList = list, AlarmSheetCount = list.Count };
                }
                else
                {
                    List_Model = new HA1UV_EmerList();
                }
            }
            switch (col)
            {
                case 0:
                    // Enabling a row sets AlarmSheetIndex to the row number, and disabling it sets
                    // AlarmSheetIndex to 0.
                    bool alarmStatus = Convert.ToBoolean(value.Data);
                    if (alarmStatus)
                    {
                        List_Model.EmerSheetList[row].AlarmStatus = alarmStatus;
                        List_Model.EmerSheetList[row].AlarmSheetIndex = row;
                    }
                    else
                    {
                        List_Model.EmerSheetList[row].AlarmStatus = alarmStatus;
                        List_Model.EmerSheetList[row].AlarmSheetIndex = 0;
                    }
                    break;
                case 1:
                    List_Model.EmerSheetList[row].EmerSheetName = value.Data.ToString();
                    break;
                case 2:
                    // Maps the chosen label back to an index by translating each HA1UV_Array
                    // entry. This only works if that array lists the same keys in the same order
                    // as the validator list built above. A label with no match keeps the stored index.
                    List_Model.EmerSheetList[row].AlarmType = KeepIndex(HA1UV_Array.AlarmTypeArray.FindIndex(x => T(x) == value.Data.ToString()), List_Model.EmerSheetList[row].AlarmType);
                    break;
                case 3:
                    List_Model.EmerSheetList[row].AlarmMode = KeepIndex(HA1UV_Array.AlarmModeArray.FindIndex(x => T(x) == value.Data.ToString()), List_Model.EmerSheetList[row].AlarmMode);
                    break;
                case 4:
                    // This is the inverse of the mapping in the row fill. Position 0, the "none"
                    // label, is stored as 65535, and position p is stored as p + 2, so position 1
                    // gives channel 3. A name with no match gives -1 + 2 = 1.
                    if (AlarmRevertChList.FindIndex(x => T(x) == value.Data.ToString()) == 0)
                    {
                        List_Model.EmerSheetList[row].AlarmRevertCh = 65535;
                    }
                    else
                    {
                        List_Model.EmerSheetList[row].AlarmRevertCh = AlarmRevertChList.FindIndex(x => T(x) == value.Data.ToString()) + 3 - 1;
                    }


                    break;
                case 5:
                    List_Model.EmerSheetList[row].LocalAlarmTone = Convert.ToBoolean(value.Data);
                    break;
                case 6:
                    List_Model.EmerSheetList[row].AlarmToneMode = KeepIndex(HA1UV_Array.AlarmToneModeArray.FindIndex(x => T(x) == value.Data.ToString()), List_Model.EmerSheetList[row].AlarmToneMode);
                    break;
                case 7:
                    List_Model.EmerSheetList[row].AlarmCycle = KeepIndex(HA1UV_Array.AlarmCycleArray.FindIndex(x => T(x) == value.Data.ToString()), List_Model.EmerSheetList[row].AlarmCycle);
                    break;
                case 8:
                    // The three time columns match the cell's integer value against AlarmTimeArray
                    // entries rather than against labels. Data that Convert.ToInt32 cannot parse
                    // throws here.
                    List_Model.EmerSheetList[row].AlarmDuration = KeepIndex(HA1UV_Array.AlarmTimeArray.FindIndex(x => x == Convert.ToInt32(value.Data)), List_Model.EmerSheetList[row].AlarmDuration);
                    break;
                case 9:
                    List_Model.EmerSheetList[row].AlarmInterval = KeepIndex(HA1UV_Array.AlarmTimeArray.FindIndex(x => x == Convert.ToInt32(value.Data)), List_Model.EmerSheetList[row].AlarmInterval);
                    break;
                case 10:
                    List_Model.EmerSheetList[row].AlarmMICTime = KeepIndex(HA1UV_Array.AlarmTimeArray.FindIndex(x => x == Convert.ToInt32(value.Data)), List_Model.EmerSheetList[row].AlarmMICTime);
                    break;

            }
            // Runs after every accepted edit, so the table is rewritten on each cell change.
            List_Model.AlarmSheetCount = List_Model.EmerSheetList.Count;
            SaveConfig();
        }
    }
    /// <summary>
    /// Replaces the table entry with Remove followed by Add, storing the model's list object under
    /// the "HA1UV_EmerData" key. Any exception is logged and turned into false. SetValue ignores
    /// the return value.
    /// </summary>
    private bool SaveConfig()
    {
        try
        {
            CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_EmerData");
            CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_EmerData", List_Model.EmerSheetList);
            return true;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
            return false;
        }
    }

    /// <summary>
    /// Queues a snackbar message with the given alert type through PopupService.
    /// </summary>
    private Task ShowMsgInfo(string content, AlertTypes type) => PopupService.EnqueueSnackbarAsync(content, type);

    [Inject] private UtilService UtilSer { get; set; }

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
}
