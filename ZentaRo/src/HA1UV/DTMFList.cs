/*
 * Shows the four DTMF tables of the HA1UV configuration as an editable grid of 4 rows and 16
 * columns, bound to the HA1UV_DTMFList stored in CpsHelper.Spec.HA1UVCps.HA1UV_Table under
 * "HA1UV_DTMFData". OnInitializedAsync loads that model, or a new one, and builds the sheet with
 * headings, widths, cell types, validators and values, appending default entries for rows the
 * model lacks. Each cell edit flows through AfterEdit into SetValue, which writes the value into
 * the matching model field and then calls SaveConfig to put the model back into the shared table.
 * DeleteRegions clears text cells in both the sheet and the model. Row i always maps to
 * DTMFSheetList[i] and each column to one fixed field, so all three methods must keep the same
 * column layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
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

namespace ZentaRo.Pages.HA1UV;

/// <summary>
/// The page is reachable at this route, and its markup is produced by hand in BuildRenderTree
/// rather than from a Razor template.
/// </summary>
[Route("/HA1UV/DTMF/DTMFList")]
public class DTMFList : ProComponentBase
{
    /// <summary>
    /// Built in OnInitializedAsync, which finishes synchronously before the first render, so
    /// BuildRenderTree hands a populated sheet to the Datasheet component.
    /// </summary>
    private Sheet Sheet;
    /// <summary>
    /// Assigned by the component reference capture in BuildRenderTree once the grid has rendered.
    /// </summary>
    private BlazorDatasheet.Datasheet _datasheet;

    /// <summary>
    /// OnInitializedAsync overwrites this unconditionally, so a value passed in as a parameter is
    /// replaced by the model from the shared table or by a new one.
    /// </summary>
    [Parameter] public HA1UV_DTMFList List_Model { get; set; }
    [Inject] private UtilService? UtilSer { get; set; }
    [Inject] private AvaloniaFileService FileService { get; set; }
    [Inject] private IPopupService PopupService { get; set; }
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; } = null!;
    [Inject] private NavigationManager NavMan { get; set; }
    [Inject] private ISessionStorageService SessionStorageSer { get; set; } = null!;
    [Inject] private ILocalStorageService LocalStorageSer { get; set; } = null!;

    /// <summary>
    /// Resolves to "default" unless IsDarkMode is true, and it is read on each render.
    /// </summary>
    private string Theme => IsDarkMode ? "dark" : "default";

    private bool IsDarkMode { get; set; }

    /// <summary>
    /// The tree nests a row, a 12-column full-width column, a scrolling div and the Datasheet. The
    /// sequence numbers are fixed literals that Blazor uses for diffing, so new attributes need
    /// their own unique, stable numbers.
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
                // Sizing the div to the viewport height minus 75px keeps scrolling inside the grid
                // container, and the sticky headings set below stay visible while it scrolls.
                colBuilder.AddAttribute(7, "style",
                    "overflow-y: auto; height: calc(100vh - 75px); overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                colBuilder.OpenComponent<BlazorDatasheet.Datasheet>(8);
                colBuilder.AddComponentParameter(9, "Theme", Theme);
                colBuilder.AddComponentParameter(10, "Sheet", Sheet);
                colBuilder.AddComponentParameter(11, "IndexHeaderText", T("Index"));
                colBuilder.AddComponentParameter(12, "ShowColHeadings", true);
                colBuilder.AddComponentParameter(13, "ShowRowHeadings", true);
                colBuilder.AddComponentParameter(14, "StickyHeadings", true);
                // The cast is needed because the capture callback receives the component as
                // object.
                colBuilder.AddComponentReferenceCapture(15, value => _datasheet = (BlazorDatasheet.Datasheet)value);
                colBuilder.CloseComponent();
                colBuilder.CloseElement();
            }));
            rowBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Set-up order matters here: the model is resolved first, then the validators are built,
    /// because the row loop uses their source lists both to display stored indices and to choose
    /// defaults.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        // The shared entry is used only if it really is an HA1UV_DTMFList. Otherwise a fresh model
        // is created and filled with default rows further down.
        if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_DTMFData"] is HA1UV_DTMFList cpsData)
        {
            List_Model = cpsData;
        }
        else
        {
            List_Model = new HA1UV_DTMFList();
        }

        // The model stores the code length as a position in this list, not as the number shown, so
        // a stored 3 displays as "80" and a stored 0 as "50". Reordering the list changes the
        // meaning of saved data.
        SourceValidator DTMFCodeLengthValidator = new SourceValidator(
            new List<string>
            {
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
                "170",
                "180",
                "190",
                "200"
            }, false);

        // Position 0 is the translated "None", so a stored GroupCode of 0 means no group code, and
        // 1 to 6 map to A, B, C, D, * and #. For example, 5 shows "*".
        SourceValidator GroupCodeValidator = new SourceValidator(
            new List<string> { T("None"), "A", "B", "C", "D", "*", "#" }, false);


        // The four rows are the four DTMF tables and the 16 columns are their fields. AfterEdit is
        // passed as the edit callback, which is how user edits reach SetValue.
        Sheet = new Sheet(4, 16, AfterEdit, null);
        // The initial writes below are batched and kept out of the undo history, so the user
        // cannot undo the grid back to empty cells. EndBatchUpdates and ResumeHistory at the end
        // must stay paired with these calls.
        Sheet.BatchUpdates();
        Sheet.Commands.PauseHistory();
        // Callback to override delete for columns and rows (not just single cells)
        Sheet.Editor.DeleteRegions = DeleteRegions;

        // The heading order defines the column indices that the switch in SetValue and the
        // branches in DeleteRegions rely on: 0 status, 1 name, 2 code length, 3 group code, 4–13
        // fast calls 1–10, 14 encoding, 15 decoding.
        Sheet.Columns.SetHeadings(0, 0, T("Status")); //状态
        Sheet.Columns.SetHeadings(1, 1, T("DTMFSheetName")); //DTMF表名称
        Sheet.Columns.SetHeadings(2, 2, T("DTMFCodeLength")); //CODE长度
        Sheet.Columns.SetHeadings(3, 3, T("GroupCode")); //组码
        Sheet.Columns.SetHeadings(4, 4, T("FastCall") + "1"); //快捷拨号1-10
        Sheet.Columns.SetHeadings(5, 5, T("FastCall") + "2");
        Sheet.Columns.SetHeadings(6, 6, T("FastCall") + "3");
        Sheet.Columns.SetHeadings(7, 7, T("FastCall") + "4");
        Sheet.Columns.SetHeadings(8, 8, T("FastCall") + "5");
        Sheet.Columns.SetHeadings(9, 9, T("FastCall") + "6");
        Sheet.Columns.SetHeadings(10, 10, T("FastCall") + "7");
        Sheet.Columns.SetHeadings(11, 11, T("FastCall") + "8");
        Sheet.Columns.SetHeadings(12, 12, T("FastCall") + "9");
        Sheet.Columns.SetHeadings(13, 13, T("FastCall") + "10");
        Sheet.Columns.SetHeadings(14, 14, T("IsEncodingEnable")); //电台选择是否允许Encoding编码
        Sheet.Columns.SetHeadings(15, 15, T("IsDecodingEnable")); //电台选择是否允许Encoding解码

        // The name and code length columns are twice as wide as the rest.
        Sheet.Columns.SetWidth(0, 0, 100.0);
        Sheet.Columns.SetWidth(1, 1, 200.0);
        Sheet.Columns.SetWidth(2, 2, 200.0);
        Sheet.Columns.SetWidth(3, 3, 100.0);
        Sheet.Columns.SetWidth(4, 4, 100.0);
        Sheet.Columns.SetWidth(5, 5, 100.0);
        Sheet.Columns.SetWidth(6, 6, 100.0);
        Sheet.Columns.SetWidth(7, 7, 100.0);
        Sheet.Columns.SetWidth(8, 8, 100.0);
        Sheet.Columns.SetWidth(9, 9, 100.0);
        Sheet.Columns.SetWidth(10, 10, 100.0);
        Sheet.Columns.SetWidth(11, 11, 100.0);
        Sheet.Columns.SetWidth(12, 12, 100.0);
        Sheet.Columns.SetWidth(13, 13, 100.0);
        Sheet.Columns.SetWidth(14, 14, 100.0);
        Sheet.Columns.SetWidth(15, 15, 100.0);

        // Each pass first sets the type, format and validator of every cell in row i, then fills
        // values either from the model or from defaults.
        for (int i = 0; i < 4; i++)
        {
            // Columns 0, 14 and 15 are boolean cells. The value written here is replaced by a bool
            // in both branches below.
            Sheet.Cells[i, 0].Value = "Bool:";
            Sheet.Cells[i, 0].Type = "boolean";
            Sheet.Cells[i, 1].Type = "string";
            // Names are limited to 12 characters, and the regex accepts only one or more
            // characters in the range 0x00–0xFF, so an empty name does not match it.
            Sheet.Cells[i, 1].Format = new CellFormat { MaxLength = 12 };
            Sheet.Validators.Add(i, 1, new RegexValidator("^[\\x00-\\xff]+$", false));
            // Select cells take their dropdown options from the SourceValidator added to the same
            // cell.
            Sheet.Cells[i, 2].Type = "select";
            Sheet.Validators.Add(i, 2, DTMFCodeLengthValidator);
            Sheet.Cells[i, 3].Type = "select";
            Sheet.Validators.Add(i, 3, GroupCodeValidator);
            Sheet.Cells[i, 4].Type = "string";
            // Each fast-call cell holds up to 16 characters, limited by the regex to the DTMF
            // keypad symbols 0–9, A–D, # and *, with at least one character.
            Sheet.Cells[i, 4].Format = new CellFormat { MaxLength = 16 };
            Sheet.Validators.Add(i, 4, new RegexValidator("^[0-9A-D\\#\\*]+$", false));
            Sheet.Cells[i, 5].Type = "string";
            Sheet.Cells[i, 5].Format = new CellFormat { MaxLength = 16 };
            Sheet.Validators.Add(i, 5, new RegexValidator("^[0-9A-D\\#\\*]+$", false));
            Sheet.Cells[i, 6].Type = "string";
            Sheet.Cells[i, 6].Format = new CellFormat { MaxLength = 16 };
            Sheet.Validators.Add(i, 6, new RegexValidator("^[0-9A-D\\#\\*]+$", false));
            Sheet.Cells[i, 7].Type = "string";
            Sheet.Cells[i, 7].Format = new CellFormat { MaxLength = 16 };
            Sheet.Validators.Add(i, 7, new RegexValidator("^[0-9A-D\\#\\*]+$", false));
            Sheet.Cells[i, 8].Type = "string";
            Sheet.Cells[i, 8].Format = new CellFormat { MaxLength = 16 };
            Sheet.Validators.Add(i, 8, new RegexValidator("^[0-9A-D\\#\\*]+$", false));
            Sheet.Cells[i, 9].Type = "string";
            Sheet.Cells[i, 9].Format = new CellFormat { MaxLength = 16 };
            Sheet.Validators.Add(i, 9, new RegexValidator("^[0-9A-D\\#\\*]+$", false));
            Sheet.Cells[i, 10].Type = "string";
            Sheet.Cells[i, 10].Format = new CellFormat { MaxLength = 16 };
            Sheet.Validators.Add(i, 10, new RegexValidator("^[0-9A-D\\#\\*]+$", false));
            Sheet.Cells[i, 11].Type = "string";
            Sheet.Cells[i, 11].Format = new CellFormat { MaxLength = 16 };
            Sheet.Validators.Add(i, 11, new RegexValidator("^[0-9A-D\\#\\*]+$", false));
            Sheet.Cells[i, 12].Type = "string";
            Sheet.Cells[i, 12].Format = new CellFormat { MaxLength = 16 };
            Sheet.Validators.Add(i, 12, new RegexValidator("^[0-9A-D\\#\\*]+$", false));
            Sheet.Cells[i, 13].Type = "string";
            Sheet.Cells[i, 13].Format = new CellFormat { MaxLength = 16 };
            Sheet.Validators.Add(i, 13, new RegexValidator("^[0-9A-D\\#\\*]+$", false));
            Sheet.Cells[i, 14].Value = "Bool:";
            Sheet.Cells[i, 14].Type = "boolean";
            Sheet.Cells[i, 15].Value = "Bool:";
            Sheet.Cells[i, 15].Type = "boolean";
            // An existing model entry is loaded into row i, and its DTMFSheetIndex is reset to i
            // whatever its status.
            if (List_Model != null && List_Model.DTMFSheetList.Count() > i)
            {
                List_Model.DTMFSheetList[i].DTMFSheetIndex = i;
                Sheet.Cells[i, 0].Value = List_Model.DTMFSheetList[i].DTMFSheetStatus;
                // An empty or null stored name is shown as "System" plus the one-based row number,
                // for example "System1" for row 0, but the model keeps the empty value until the
                // cell is edited.
                Sheet.Cells[i, 1].Value =
                    string.IsNullOrEmpty(List_Model.DTMFSheetList[i].DTMFSheetName)
                        ? $"System{i + 1}"
                        : List_Model.DTMFSheetList[i].DTMFSheetName;
                // The stored numbers are used directly as list positions. For example,
                // DTMFCodeLength 2 shows "70" and GroupCode 1 shows "A".
                Sheet.Cells[i, 2].Value = DTMFCodeLengthValidator.ValidationSource[
                    (int)List_Model.DTMFSheetList[i].DTMFCodeLength];
                Sheet.Cells[i, 3].Value = GroupCodeValidator.ValidationSource[(int)List_Model.DTMFSheetList[i].GroupCode];
                Sheet.Cells[i, 4].Value = List_Model.DTMFSheetList[i].FastCall1;
                Sheet.Cells[i, 5].Value = List_Model.DTMFSheetList[i].FastCall2;
                Sheet.Cells[i, 6].Value = List_Model.DTMFSheetList[i].FastCall3;
                Sheet.Cells[i, 7].Value = List_Model.DTMFSheetList[i].FastCall4;
                Sheet.Cells[i, 8].Value = List_Model.DTMFSheetList[i].FastCall5;
                Sheet.Cells[i, 9].Value = List_Model.DTMFSheetList[i].FastCall6;
                Sheet.Cells[i, 10].Value = List_Model.DTMFSheetList[i].FastCall7;
                Sheet.Cells[i, 11].Value = List_Model.DTMFSheetList[i].FastCall8;
                Sheet.Cells[i, 12].Value = List_Model.DTMFSheetList[i].FastCall9;
                Sheet.Cells[i, 13].Value = List_Model.DTMFSheetList[i].FastCall10;
                Sheet.Cells[i, 14].Value = List_Model.DTMFSheetList[i].IsEncodingEnable;
                Sheet.Cells[i, 15].Value = List_Model.DTMFSheetList[i].IsDecodingEnable;
            }
            else
            {
                // When the model has fewer than four entries, each missing row gets default cells
                // and a matching new entry. The rows run in ascending order and every earlier row
                // already exists, so the list count equals i here and the appended entry lands at
                // index i.
                Sheet.Cells[i, 0].Value = false;
                Sheet.Cells[i, 1].Value = $"System{i + 1}";
                Sheet.Cells[i, 2].Value = DTMFCodeLengthValidator.ValidationSource[0];
                Sheet.Cells[i, 3].Value = GroupCodeValidator.ValidationSource[0];
                Sheet.Cells[i, 4].Value = string.Empty;
                Sheet.Cells[i, 5].Value = string.Empty;
                Sheet.Cells[i, 6].Value = string.Empty;
                Sheet.Cells[i, 7].Value = string.Empty;
                Sheet.Cells[i, 8].Value = string.Empty;
                Sheet.Cells[i, 9].Value = string.Empty;
                Sheet.Cells[i, 10].Value = string.Empty;
                Sheet.Cells[i, 11].Value = string.Empty;
                Sheet.Cells[i, 12].Value = string.Empty;
                Sheet.Cells[i, 13].Value = string.Empty;
                Sheet.Cells[i, 14].Value = false;
                Sheet.Cells[i, 15].Value = false;
                // The defaults mirror the cells just written: code length position 0 ("50"), group
                // code position 0 ("None"), empty fast calls and every flag off.
                List_Model.DTMFSheetList.Add(new HA1UV_DTMF
                {
                    DTMFSheetIndex = i,
                    DTMFSheetStatus = false,
                    DTMFSheetName = $"System{i + 1}",
                    DTMFCodeLength = 0,
                    GroupCode = 0,
                    FastCall1 = string.Empty,
                    FastCall2 = string.Empty,
                    FastCall3 = string.Empty,
                    FastCall4 = string.Empty,
                    FastCall5 = string.Empty,
                    FastCall6 = string.Empty,
                    FastCall7 = string.Empty,
                    FastCall8 = string.Empty,
                    FastCall9 = string.Empty,
                    FastCall10 = string.Empty,
                    IsEncodingEnable = false,
                    IsDecodingEnable = false
                });
            }
        }


        // This closes the batch and resumes the history opened before the loop, so later user
        // edits are undoable again.
        Sheet.EndBatchUpdates();
        Sheet.Commands.ResumeHistory();
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// This adapts the synchronous SetValue to the Task-returning callback the sheet expects. The
    /// awaited task is already complete, so the method finishes synchronously.
    /// </summary>
    private async Task AfterEdit(int row, int col, CellValue val)
    {
        SetValue(row, col, val);
        await Task.CompletedTask;
    }

    /// <summary>
    /// 处理删除区域
    /// </summary>
    private async Task DeleteRegions(IReadOnlyList<IRegion> region)
    {
        // Region bounds are inclusive on both ends. Only column 1 and columns 4–13 are cleared, in
        // the sheet and in the model, while columns 0, 2, 3, 14 and 15 keep their values. For
        // example, deleting rows 0–1 across columns 3–5 clears FastCall1 and FastCall2 of both
        // rows and leaves their group codes unchanged.
        foreach (var r in region)
        {
            for (int row = r.Start.row; row <= r.End.row; row++)
            {
                for (int col = r.Start.col; col <= r.End.col; col++)
                {
                    if (col == 1)
                    {
                        // The model write below is skipped when the list has no entry for the row,
                        // but the sheet cell is still cleared.
                        Sheet.Cells[row, col].Value = "";
                        if (List_Model != null && List_Model.DTMFSheetList != null &&
                            List_Model.DTMFSheetList.Count > row)
                            List_Model.DTMFSheetList[row].DTMFSheetName = "";
                    }
                    else if (col == 4)
                    {
                        Sheet.Cells[row, col].Value = "";
                        if (List_Model != null && List_Model.DTMFSheetList != null &&
                            List_Model.DTMFSheetList.Count > row)
                            List_Model.DTMFSheetList[row].FastCall1 = "";
                    }
                    else if (col == 5)
                    {
                        Sheet.Cells[row, col].Value = "";
                        if (List_Model != null && List_Model.DTMFSheetList != null &&
                            List_Model.DTMFSheetList.Count > row)
                            List_Model.DTMFSheetList[row].FastCall2 = "";
                    }
                    else if (col == 6)
                    {
                        Sheet.Cells[row, col].Value = "";
                        if (List_Model != null && List_Model.DTMFSheetList != null &&
                            List_Model.DTMFSheetList.Count > row)
                            List_Model.DTMFSheetList[row].FastCall3 = "";
                    }
                    else if (col == 7)
                    {
                        Sheet.Cells[row, col].Value = "";
                        if (List_Model != null && List_Model.DTMFSheetList != null &&
                            List_Model.DTMFSheetList.Count > row)
                            List_Model.DTMFSheetList[row].FastCall4 = "";
                    }
                    else if (col == 8)
                    {
                        Sheet.Cells[row, col].Value = "";
                        if (List_Model != null && List_Model.DTMFSheetList != null &&
                            List_Model.DTMFSheetList.Count > row)
                            List_Model.DTMFSheetList[row].FastCall5 = "";
                    }
                    else if (col == 9)
                    {
                        Sheet.Cells[row, col].Value = "";
                        if (List_Model != null && List_Model.DTMFSheetList != null &&
                            List_Model.DTMFSheetList.Count > row)
                            List_Model.DTMFSheetList[row].FastCall6 = "";
                    }
                    else if (col == 10)
                    {
                        Sheet.Cells[row, col].Value = "";
                        if (List_Model != null && List_Model.DTMFSheetList != null &&
                            List_Model.DTMFSheetList.Count > row)
                            List_Model.DTMFSheetList[row].FastCall7 = "";
                    }
                    else if (col == 11)
                    {
                        Sheet.Cells[row, col].Value = "";
                        if (List_Model != null && List_Model.DTMFSheetList != null &&
                            List_Model.DTMFSheetList.Count > row)
                            List_Model.DTMFSheetList[row].FastCall8 = "";
                    }
                    else if (col == 12)
                    {
                        Sheet.Cells[row, col].Value = "";
                        if (List_Model != null && List_Model.DTMFSheetList != null &&
                            List_Model.DTMFSheetList.Count > row)
                            List_Model.DTMFSheetList[row].FastCall9 = "";
                    }
                    else if (col == 13)
                    {
                        Sheet.Cells[row, col].Value = "";
                        if (List_Model != null && List_Model.DTMFSheetList != null &&
                            List_Model.DTMFSheetList.Count > row)
                            List_Model.DTMFSheetList[row].FastCall10 = "";
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置表格值
    /// </summary>
    /// <param name="row">行索引</param>
    /// <param name="col">列索引</param>
    /// <param name="value">值</param>
    private void SetValue(int row, int col, CellValue value)
    {
        // When the value or its data is null the switch is skipped, but the sheet count is still
        // refreshed and the model is still saved.
        if (value != null && value.Data != null)
        {
            // A missing or empty model is reloaded from the shared table, or recreated, before the
            // row index is used.
            if (List_Model == null || List_Model.DTMFSheetList.Count() <= 0)
            {
                if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_DTMFData"] is HA1UV_DTMFList cpsData)
                {
                    List_Model = cpsData;
                }
                else
                {
                    List_Model = new HA1UV_DTMFList();
                }
            }

            switch (col)
            {
                case 0:
                    // Convert.ToBoolean accepts a bool as is and parses the strings "true" or
                    // "false" regardless of case. Any other string throws FormatException.
                    bool status = Convert.ToBoolean(value.Data);
                    if (status == true)
                    {
                        // Checking the box stores the row number as the index, so enabling row 2
                        // sets DTMFSheetIndex to 2. Clearing it stores 0xFFFF in its place.
                        List_Model.DTMFSheetList[row].DTMFSheetStatus = status;
                        List_Model.DTMFSheetList[row].DTMFSheetIndex = row;
                    }
                    else
                    {
                        List_Model.DTMFSheetList[row].DTMFSheetStatus = status;
                        List_Model.DTMFSheetList[row].DTMFSheetIndex = 0xFFFF;
                    }

                    break;
                case 1:
                    // The text is stored as given; length and character limits are enforced only
                    // by the sheet's format and validators, and this method does not repeat those
                    // checks.
                    List_Model.DTMFSheetList[row].DTMFSheetName = value.Data.ToString();
                    break;
                case 2:
                    // The displayed text is mapped back to a position by translating each entry of
                    // HA1UV_Array.DTMFCodeLengthArray. This works only while that array lists the
                    // same entries in the same order as the validator source. When no entry
                    // matches, the stored value is kept.
                    var d1 = HA1UV_Array.DTMFCodeLengthArray.FindIndex(x => T(x) == value.Data.ToString());
                    if (d1 >= 0)
                        List_Model.DTMFSheetList[row].DTMFCodeLength = d1;
                    break;
                case 3:
                    // This uses the same translate-and-match lookup against
                    // HA1UV_Array.GroupCodeArray, so "None" must translate the same way here as in
                    // the validator. No match keeps the stored value.
                    var d = HA1UV_Array.GroupCodeArray.FindIndex(x => T(x) == value.Data.ToString());
                    if (d >= 0)
                        List_Model.DTMFSheetList[row].GroupCode = d;
                    break;
                // For the fast-call columns, subtracting 3 from the column gives the fast-call
                // number, so column 7 writes FastCall4.
                case 4:
                    List_Model.DTMFSheetList[row].FastCall1 = value.Data.ToString();
                    break;
                case 5:
                    List_Model.DTMFSheetList[row].FastCall2 = value.Data.ToString();
                    break;
                case 6:
                    List_Model.DTMFSheetList[row].FastCall3 = value.Data.ToString();
                    break;
                case 7:
                    List_Model.DTMFSheetList[row].FastCall4 = value.Data.ToString();
                    break;
                case 8:
                    List_Model.DTMFSheetList[row].FastCall5 = value.Data.ToString();
                    break;
                case 9:
                    List_Model.DTMFSheetList[row].FastCall6 = value.Data.ToString();
                    break;
                case 10:
                    List_Model.DTMFSheetList[row].FastCall7 = value.Data.ToString();
                    break;
                case 11:
                    List_Model.DTMFSheetList[row].FastCall8 = value.Data.ToString();
                    break;
                case 12:
                    List_Model.DTMFSheetList[row].FastCall9 = value.Data.ToString();
                    break;
                case 13:
                    List_Model.DTMFSheetList[row].FastCall10 = value.Data.ToString();
                    break;
                case 14:
                    // Both flag columns use the same Convert.ToBoolean rules as the status column.
                    List_Model.DTMFSheetList[row].IsEncodingEnable = Convert.ToBoolean(value.Data);
                    break;
                case 15:
                    List_Model.DTMFSheetList[row].IsDecodingEnable = Convert.ToBoolean(value.Data);
                    break;
            }
        }

        // The count follows the list length, which is four once OnInitializedAsync has run.
        List_Model.DTMFSheetCount = List_Model.DTMFSheetList.Count();

        // Every edit is saved right away and the result of SaveConfig is ignored, so a failed save
        // is only logged.
        SaveConfig();
    }

    /// <summary>
    /// 保存配置
    /// </summary>
    /// <returns></returns>
    private bool SaveConfig()
    {
        try
        {
            CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_DTMFData");
            CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_DTMFData", List_Model);
            return true;
        }
        catch (Exception e)
        {
            // A failure is written through LogsUtil.Info with the full exception text, and the
            // method reports it only by returning false.
            LogsUtil.Info(e.ToString());
            return false;
        }
    }

    /// <summary>
    /// 显示提示信息
    /// </summary>
    /// <param name="content">消息</param>
    /// <param name="type">提示的类型</param>
    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        return PopupService.EnqueueSnackbarAsync(content, type);
    }
}
