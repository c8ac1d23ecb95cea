/*
 * Shows up to six DTMF entries in a two-column spreadsheet at /NR40/QuickDialInfo and writes edits
 * back into a shared table. On initialization the entry list is read from HA1UVCps.HA1UV_Table
 * under "HA1UV_DTMFData". Each row gets select cells with an encoding and a decoding option list,
 * and its values come from the entry whose DTMFSheetIndex equals the row number. Each edit goes
 * from the sheet's AfterEdit callback to SetValue, which updates, adds or removes the matching
 * entry, refreshes DTMFSheetCount and stores the list back under the same key. The option lists
 * are built before the sheet because both the initial cell values and SetValue translate between
 * option text and GroupCode by position.
 */
using System.Text;
using BlazorComponent;
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Interfaces;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.Formula.Core;
using CpsHelper;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using QuickDial = ZentaRo.Model.Spec.HA1UV_DTMF;

namespace ZentaRo.Pages.NR40.DMRService;

[Microsoft.AspNetCore.Components.Route("/NR40/QuickDialInfo")]
public class QuickDialInfo : ProComponentBase
{
    /// <summary>
    /// Any value a caller passes here is replaced in OnInitializedAsync by the list from the shared
    /// table or by a new empty list.
    /// </summary>
    [Parameter]
    public HA1UV_DTMFList List_Model { get; set; }

    /// <summary>
    /// 主题名
    /// </summary>
    private string Theme
    {
        get
        {
            // The result is passed to the Datasheet's Theme parameter on each render.
            if (IsDarkMode) return "dark";
            return "default";
        }
    }

    /// <summary>
    /// 是否深色模式
    /// </summary>
    private bool IsDarkMode { get; set; }

    /// <summary>
    /// 表格
    /// </summary>
    private Sheet Sheet;

    /// <summary>
    /// 表格控件实例
    /// </summary>
    private Datasheet _datasheet;

    /// <summary>
    /// Column 0's options. A picked option's position in this list is the entry's GroupCode.
    /// </summary>
    private SourceValidator encodingValidator;

    /// <summary>
    /// Column 1's options. A picked option's position in this list is the entry's GroupCode.
    /// </summary>
    private SourceValidator decodingValidator;

    /// <summary>
    /// Builds the markup by hand: a full-width row and column wrapping a scrolling div sized to the
    /// viewport minus 75px, with the Datasheet inside it. The sequence numbers are fixed per call
    /// site so Blazor can diff renders. The reference capture sets _datasheet only after the
    /// component has rendered, so it is null during OnInitializedAsync.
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
                colBuilder.AddAttribute(7, "style", "overflow-y: auto; height: calc(100vh - 75px); overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                colBuilder.OpenComponent<Datasheet>(8);
                colBuilder.AddComponentParameter(9, "Theme", Theme);
                colBuilder.AddComponentParameter(10, "Sheet", Sheet);
                colBuilder.AddComponentParameter(11, "IndexHeaderText", T("Index"));
                colBuilder.AddComponentParameter(12, "ShowColHeadings", true);
                colBuilder.AddComponentParameter(13, "ShowRowHeadings", true);
                colBuilder.AddComponentParameter(14, "StickyHeadings", true);
                colBuilder.AddComponentReferenceCapture(15, reference => _datasheet = (Datasheet)reference);
                colBuilder.CloseComponent();
                colBuilder.CloseElement();
            }));
            rowBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// 网页加载即调用
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        // The order of these 11 entries is the mapping to GroupCode 0 to 10. Inserting or
        // reordering an entry changes which option every stored entry displays.
        encodingValidator = new SourceValidator(new()
        {
            T("12403"),
            T("12404"),
            T("12405"),
            T("12406"),
            T("12407"),
            T("12408"),
            T("12409"),
            T("12410"),
            T("12411"),
            T("12412"),
            T("12413")
        }, false);

        // The same positional rule applies here with five entries, so stored GroupCodes 0 to 4 are
        // the only ones with a decoding option.
        decodingValidator = new SourceValidator(new()
        {
            T("12414"),
            T("12415"),
            T("12416"),
            T("12417"),
            T("12418")
        }, false);

        // This is the same key that SetValue writes back to. Edits made on an earlier visit are
        // therefore shown again when the page is reopened. Any other value type is ignored and an
        // empty list is used instead.
        if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_DTMFData"] is HA1UV_DTMFList tmp)
        {
            List_Model = tmp;
        }
        else
        {
            List_Model = new HA1UV_DTMFList();
        }
       
        // Six rows by two columns, with AfterEdit as the edit callback. All six rows are set up
        // below, and each column gets its own option list.
        Sheet = new Sheet(6,2, AfterEdit, null);
        // Grouping the setup into one batch and pausing history keeps the initial values out of
        // the undo stack. Each pause must be matched by EndBatchUpdates and ResumeHistory further
        // down.
        Sheet.BatchUpdates();
        Sheet.Commands.PauseHistory();
       
        Sheet.Columns.SetHeadings(0, 0, T("12401"));
        Sheet.Columns.SetHeadings( 1, 1, T("12402"));

        Sheet.Columns.SetWidth(0, 0, 400);
        Sheet.Columns.SetWidth(1, 1, 400);
        
        // The bound of 6 matches the row count passed to the Sheet constructor.
        for (int i = 0; i < 6; i++)
        {
            Sheet.Cells[i, 0].Type = "select";
            Sheet.Validators.Add(i, 0, encodingValidator);
            Sheet.Cells[i, 1].Type = "select";
            Sheet.Validators.Add(i, 1, decodingValidator);
            
            // Rows are matched to entries by DTMFSheetIndex, not by list position, so the order of
            // the list does not matter. If two entries share an index, FirstOrDefault shows the
            // first one.
            if(List_Model!=null && List_Model.DTMFSheetList.Count()>0)
            {
                var Model = List_Model.DTMFSheetList.FirstOrDefault(x => x.DTMFSheetIndex == i);
                if (Model != null)
                {
                    // GroupCode indexes both option lists. Encoding has 11 entries but Decoding
                    // has 5, so a GroupCode of 5 to 10 leaves the decoding cell empty.
                    Sheet.Cells[i, 0].Value = encodingValidator.ValidationSource[(int)Model.GroupCode];
                    Sheet.Cells[i, 1].Value = decodingValidator.ValidationSource.ElementAtOrDefault((int)Model.GroupCode);
                }
                else
                {
                    // A row with no entry shows the first option of each list. Nothing is added to
                    // the model until the user edits column 0.
                    Sheet.Cells[i,0].Value = encodingValidator.ValidationSource[0];
                    Sheet.Cells[i, 1].Value = decodingValidator.ValidationSource[0];
                }
            }
            else
            {
		        // This is the same fallback as above, used when the whole list is empty.
		        Sheet.Cells[i,0].Value = encodingValidator.ValidationSource[0];
                Sheet.Cells[i, 1].Value = decodingValidator.ValidationSource[0];
            }
        }
        Sheet.EndBatchUpdates();
        Sheet.Commands.ResumeHistory();
        // All work above is synchronous, so the base method's task is returned directly.
        return base.OnInitializedAsync();
    }
    
    /// <summary>
    /// 当单元格被编辑时
    /// </summary>
    /// <param name="row">行</param>
    /// <param name="col">列</param>
    /// <param name="val">值</param>
    private async Task AfterEdit(int row, int col, CellValue val)
    {
        // SetValue is synchronous. The awaited completed task only gives the callback the
        // Task-returning signature that the Sheet constructor takes.
        SetValue(row, col, val);
        await Task.CompletedTask;
    }

    private void SetValue(int row, int col, CellValue value)
    {
        // A cleared cell arrives with null data and leaves the model unchanged.
        if (value == null || value.Data == null) return;

        // An empty in-memory list is re-read from the shared table before the lookup. Changes
        // stored there since initialization are then picked up.
        if (List_Model == null || List_Model.DTMFSheetList.Count() <= 0)
        {
            if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_DTMFData"] is HA1UV_DTMFList tmp)
            {
                List_Model = tmp;
            }
            else
            {
                List_Model = new HA1UV_DTMFList();
            }
        }

        var _QuickDial = List_Model.DTMFSheetList.FirstOrDefault(x => x.DTMFSheetIndex == row);
        // The position of the value among column 0's options, -1 when it is none of them.
        int picked = encodingValidator.ValidationSource.IndexOf(value.Data?.ToString());

        if (_QuickDial != null)
        {
            // FindIndex uses the same predicate as the lookup above, so id is the position of
            // _QuickDial itself. Writes go through the list indexer at that position.
            int id =
                List_Model.DTMFSheetList.FindIndex((x => x.DTMFSheetIndex == row));
            switch (col)
            {
                case 0:
                    // An encoding option picked in column 0 is stored as the entry's GroupCode, the
                    // value the page shows the row from. A true value rewrites every field of the
                    // entry from the row's cells. A false value removes the entry from the list.
                    if (picked >= 0)
                    {
                        List_Model.DTMFSheetList[id].GroupCode = picked;
                    }
                    else if (Convert.ToBoolean(value.Data))
                    {
                        List_Model.DTMFSheetList[id].DTMFSheetStatus = Convert.ToBoolean(Sheet.Cells[row, 0].Value);
                        List_Model.DTMFSheetList[id].DTMFSheetName = Sheet.Cells[row, 1].Value.ToString();
                        List_Model.DTMFSheetList[id].DTMFCodeLength = Convert.ToInt32(Sheet.Cells[row, 2].Value);
                        List_Model.DTMFSheetList[id].GroupCode = Convert.ToInt32(Sheet.Cells[row, 3].Value);
                        List_Model.DTMFSheetList[id].FastCall1 = Sheet.Cells[row, 4].Value.ToString();
                        List_Model.DTMFSheetList[id].FastCall2 = Sheet.Cells[row, 5].Value.ToString();
                        List_Model.DTMFSheetList[id].FastCall3 = Sheet.Cells[row, 6].Value.ToString();
                        List_Model.DTMFSheetList[id].FastCall4 = Sheet.Cells[row, 7].Value.ToString();
                        List_Model.DTMFSheetList[id].FastCall5 = Sheet.Cells[row, 8].Value.ToString();
                        List_Model.DTMFSheetList[id].FastCall6 = Sheet.Cells[row, 9].Value.ToString();
                        List_Model.DTMFSheetList[id].FastCall7 = Sheet.Cells[row, 10].Value.ToString();
                        List_Model.DTMFSheetList[id].FastCall8 = Sheet.Cells[row, 11].Value.ToString();
                        List_Model.DTMFSheetList[id].FastCall9 = Sheet.Cells[row, 12].Value.ToString();
                        List_Model.DTMFSheetList[id].FastCall10 = Sheet.Cells[row, 13].Value.ToString();
                        List_Model.DTMFSheetList[id].IsEncodingEnable = Convert.ToBoolean(Sheet.Cells[row, 14].Value);
                        List_Model.DTMFSheetList[id].IsDecodingEnable = Convert.ToBoolean(Sheet.Cells[row, 15].Value);
                    }
                    else
                    {
                        List_Model.DTMFSheetList.Remove(_QuickDial);

                    }
                    break;
                case 1:
                    string _RemSMSstr = value.Data.ToString();
                    // A decoding option picked in column 1 is stored as the entry's GroupCode, as in
                    // column 0. Any other value is a name.
                    int decoded = decodingValidator.ValidationSource.IndexOf(_RemSMSstr);
                    if (decoded >= 0)
                    {
                        // GroupCode is shared by both columns. For example, picking the third
                        // decoding option stores 2, and on the next load column 0 shows the third
                        // encoding option as well.
                        List_Model.DTMFSheetList[id].GroupCode = decoded;
                    }
                    else if (_RemSMSstr.All(v => (int)v >= 0 && (int)v <= 0x7f))
                    {
                        List_Model.DTMFSheetList[id].DTMFSheetName = _RemSMSstr;
                    }
                    else
                    {
                        // A name with any non-ASCII character, for example one containing 'é'
                        // (0xE9), is rejected. The cell is reset to the stored name so the sheet
                        // and the model stay in agreement.
                        Sheet.Cells[row, 1].Value = List_Model.DTMFSheetList[id].DTMFSheetName;
                    }
                    break;
                case 2:
                    // Columns 2 and 3 convert the text with Convert.ToInt32, columns 14 and 15
                    // with Convert.ToBoolean, and columns 4 to 13 store the text as is.
                    List_Model.DTMFSheetList[id].DTMFCodeLength = Convert.ToInt32(value.Data);
                    break;
                case 3:
                    List_Model.DTMFSheetList[id].GroupCode = Convert.ToInt32(value.Data);
                    break;
                case 4:
                    List_Model.DTMFSheetList[id].FastCall1 = value.Data.ToString();
                    break;
                case 5:
                    List_Model.DTMFSheetList[id].FastCall2 = value.Data.ToString();
                    break;
                case 6:
                    List_Model.DTMFSheetList[id].FastCall3 = value.Data.ToString();
                    break;
                case 7:
                    List_Model.DTMFSheetList[id].FastCall4 = value.Data.ToString();
                    break;
                case 8:
                    List_Model.DTMFSheetList[id].FastCall5 = value.Data.ToString();
                    break;
                case 9:
                    List_Model.DTMFSheetList[id].FastCall6 = value.Data.ToString();
                    break;
                case 10:
                    List_Model.DTMFSheetList[id].FastCall7 = value.Data.ToString();
                    break;
                case 11:
                    List_Model.DTMFSheetList[id].FastCall8 = value.Data.ToString();
                    break;
                case 12:
                    List_Model.DTMFSheetList[id].FastCall9 = value.Data.ToString();
                    break;
                case 13:
                    List_Model.DTMFSheetList[id].FastCall10 = value.Data.ToString();
                    break;
                case 14:
                    List_Model.DTMFSheetList[id].IsEncodingEnable = Convert.ToBoolean(value.Data);
                    break;
                case 15:
                    List_Model.DTMFSheetList[id].IsDecodingEnable = Convert.ToBoolean(value.Data);
                    break;
            }
        }
        else
        {
            // With no matching entry, only an encoding option or a true value in column 0 creates
            // one. Edits in other columns are dropped until then.
            if (col == 0)
            {
                if (picked >= 0)
                {
                    // The new entry takes its row as DTMFSheetIndex and the chosen position as
                    // GroupCode. All its other fields keep their defaults.
                    List_Model.DTMFSheetList.Add(new QuickDial() { DTMFSheetIndex = row, GroupCode = picked });
                }
                else if (Convert.ToBoolean(value.Data))
                {
                    List_Model.DTMFSheetList.Add(new QuickDial()
                    {
                        DTMFSheetIndex=row,
                        DTMFSheetStatus = Convert.ToBoolean(Sheet.Cells[row, 0].Value),
                        DTMFSheetName = Sheet.Cells[row, 1].Value.ToString(),
                        DTMFCodeLength = Convert.ToInt32(Sheet.Cells[row, 2].Value),
                        GroupCode = Convert.ToInt32(Sheet.Cells[row, 3].Value),
                        FastCall1 = Sheet.Cells[row, 4].Value.ToString(),
                        FastCall2 = Sheet.Cells[row, 5].Value.ToString(),
                        FastCall3 = Sheet.Cells[row, 6].Value.ToString(),
                        FastCall4 = Sheet.Cells[row, 7].Value.ToString(),
                        FastCall5 = Sheet.Cells[row, 8].Value.ToString(),
                        FastCall6 = Sheet.Cells[row, 9].Value.ToString(),
                        FastCall7 = Sheet.Cells[row, 10].Value.ToString(),
                        FastCall8 = Sheet.Cells[row, 11].Value.ToString(),
                        FastCall9 = Sheet.Cells[row, 12].Value.ToString(),
                        FastCall10 = Sheet.Cells[row, 13].Value.ToString(),
                        IsEncodingEnable = Convert.ToBoolean(Sheet.Cells[row, 14].Value),
                        IsDecodingEnable = Convert.ToBoolean(Sheet.Cells[row, 15].Value)
                    });
                }
            }
        }
        
        // The count is updated after every change that gets this far, so it follows adds and
        // removals. For example, the first entry added to an empty list makes it 1.
        List_Model.DTMFSheetCount = List_Model.DTMFSheetList.Count;

        // Removing and then adding puts List_Model under the key that OnInitializedAsync reads.
        // The table then holds the edited list object.
        CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_DTMFData");
        CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_DTMFData", List_Model);
    }

    [Inject] private UtilService UtilSer { get; set; }

    [Inject] private AvaloniaFileService FileService { get; set; }
    
    #region 服务注入
    [Inject] private Masa.Blazor.IPopupService PopupService { get; set; }
    
    /// <summary>
    /// 消息组件服务
    /// </summary>
    [Inject] private Mxl.Web.Services.IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; }

    /// <summary>
    /// 导航服务
    /// </summary>
    [Inject] private NavigationManager NavMan { get; set; }

    /// <summary>
    /// Session存储服务
    /// </summary>
    [Inject] private ISessionStorageService SessionStorageSer { get; set; }

    /// <summary>
    /// Local存储服务
    /// </summary>
    [Inject] private ILocalStorageService LocalStorageSer { get; set; }
    #endregion
}
