/*
 * Shows a two-tone contact grid on the "/H1/2ToneContact" page and keeps the "HA1UV_DTMFData"
 * entry of CpsHelper.Spec.HA1UVCps.HA1UV_Table in step with edits made in that grid.
 * OnInitializedAsync loads the list from the table, or creates a new one, then builds the Sheet
 * with headings and widths and fills its cells inside a batch. Every cell edit runs AfterEdit and
 * then SetValue. SetValue finds the list entry whose DTMFSheetIndex equals the edited row, then
 * updates one field, or adds or removes an entry, and finally writes the list back into the table.
 * CellText, CellInt and CellBool read neighbouring cells for those updates.
 */
using BlazorComponent;
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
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
using System.Text.Json;

namespace ZentaRo.Pages.H1.AnalogServices.TwoTone
{
    [Route("/H1/2ToneContact")]
    public class _2ToneContact : ProComponentBase
    {
        /// <summary>
        /// Built in OnInitializedAsync and handed to the Datasheet. SetValue and the Cell helpers
        /// read cell values back from it. It is null until initialization has assigned it.
        /// </summary>
        private Sheet Sheet;
        /// <summary>
        /// Assigned by the component reference capture in BuildRenderTree once the Datasheet has
        /// rendered.
        /// </summary>
        private Datasheet _datasheet;

        /// <summary>
        /// IsDarkMode starts false and is private, so the grid gets the "default" theme unless this
        /// class changes the flag.
        /// </summary>
        private string Theme => IsDarkMode ? "dark" : "default";
        private bool IsDarkMode { get; set; } = false;

        /// <summary>
        /// Whatever a parent passes here is replaced in OnInitializedAsync by the table entry or by
        /// a new list.
        /// </summary>
        [Parameter] public ZentaRo.Model.Spec.HA1UV_DTMFList? List_Model { get; set; }
        #region  Inject
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
        #endregion

        /// <summary>
        /// The tree nests a row, a 12-column column, a scrolling div and then the Datasheet. Each
        /// sequence number is a fixed literal, as Blazor's diffing needs them to stay constant for
        /// a given call site.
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
                    // The height leaves 75px of the viewport for content outside the grid. Both
                    // scroll axes let a wide or long sheet stay inside the border.
                    colBuilder.AddAttribute(7, "style", "overflow-y: auto; height: calc(100vh - 75px); overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                    colBuilder.OpenComponent<Datasheet>(8);
                    colBuilder.AddComponentParameter(9, "Theme", Theme);
                    colBuilder.AddComponentParameter(10, "Sheet", Sheet);
                    colBuilder.AddComponentParameter(11, "IndexHeaderText", T("Index"));
                    colBuilder.AddComponentParameter(12, "ShowColHeadings", true);
                    colBuilder.AddComponentParameter(13, "ShowRowHeadings", true);
                    colBuilder.AddComponentParameter(14, "StickyHeadings", true);
                    colBuilder.AddComponentReferenceCapture(15, component => _datasheet = (Datasheet)component);
                    colBuilder.CloseComponent();
                    colBuilder.CloseElement();
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {

            // The list is reused when the stored value is an HA1UV_DTMFList. Any other value leads
            // to a new, empty list.
            if ((CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_DTMFData"]) is HA1UV_DTMFList model)
            {
                List_Model = model;
            }
            else
            {
                List_Model = new HA1UV_DTMFList();
            }

            // Creates 6 rows by 5 columns and routes every cell edit to AfterEdit.
            Sheet = new Sheet(6, 5, afterCellEdit: AfterEdit);

            // Batching and pausing history must come before the setup writes so that they render
            // together and stay out of the undo history. The matching calls come after the loop.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();

            // Each heading call covers one column, with start and end equal.
            Sheet.Columns.SetHeadings(0, 0, T("呼叫别名"));
            Sheet.Columns.SetHeadings(1, 1, T("发码模式"));
            Sheet.Columns.SetHeadings(2, 2, T("两音系统"));
            Sheet.Columns.SetHeadings(3, 3, T("第一个音频率[Hz]"));
            Sheet.Columns.SetHeadings(4, 4, T("第二个音频率[Hz]"));

            Sheet.Columns.SetWidth(0, 0, 100);
            Sheet.Columns.SetWidth(1, 1, 200);
            Sheet.Columns.SetWidth(2, 2, 200);
            Sheet.Columns.SetWidth(3, 3, 200);
            Sheet.Columns.SetWidth(4, 4, 200);


            // Fills rows 0 to 4 only, so the sixth row keeps the sheet's defaults.
            for (int i = 0; i < 5; i++)
            {
                // Each cell gets the "string" type. The "string" value written here is then
                // overwritten with an empty string on every branch below, so all five columns end
                // up empty.
                Sheet.Cells[i, 0].Value = "string";
                Sheet.Cells[i, 0].Type = "string";
                Sheet.Cells[i, 1].Value = "string";
                Sheet.Cells[i, 1].Type = "string";
                Sheet.Cells[i, 2].Value = "string";
                Sheet.Cells[i, 2].Type = "string";
                Sheet.Cells[i, 3].Value = "string";
                Sheet.Cells[i, 3].Type = "string";
                Sheet.Cells[i, 4].Value = "string";
                Sheet.Cells[i, 4].Type = "string";

                if ((List_Model != null && List_Model.DTMFSheetList.Count() > 0))
                {
                    if (List_Model.DTMFSheetList.FirstOrDefault(x => x.DTMFSheetIndex == i) is HA1UV_DTMF dtmfItem)
                    {
                        Sheet.Cells[i, 0].Value = string.Empty;
                        Sheet.Cells[i, 1].Value = string.Empty;
                        Sheet.Cells[i, 2].Value = string.Empty;
                        Sheet.Cells[i, 3].Value = string.Empty;
                        Sheet.Cells[i, 4].Value = string.Empty;
                    }
                    else
                    {
                        Sheet.Cells[i, 0].Value = string.Empty;
                        Sheet.Cells[i, 1].Value = string.Empty;
                        Sheet.Cells[i, 2].Value = string.Empty;
                        Sheet.Cells[i, 3].Value = string.Empty;
                        Sheet.Cells[i, 4].Value = string.Empty;
                    }
                }
                else
                {
                    Sheet.Cells[i, 0].Value = string.Empty;
                    Sheet.Cells[i, 1].Value = string.Empty;
                    Sheet.Cells[i, 2].Value = string.Empty;
                    Sheet.Cells[i, 3].Value = string.Empty;
                    Sheet.Cells[i, 4].Value = string.Empty;
                }

            }

            // Closes the batch and resumes history, pairing with the calls made before the
            // headings.
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();

            await base.OnInitializedAsync();
        }
        /// <summary>
        /// Adapts the sheet's async edit callback to the synchronous SetValue.
        /// </summary>
        private async Task AfterEdit(int row, int col, CellValue val)
        {
            SetValue(row, col, val);
            await Task.CompletedTask;
        }
        /// <summary>
        /// Applies one edited cell to the entry whose DTMFSheetIndex equals the row. The column
        /// picks the field to set. Column 0 also decides whether the entry exists at all.
        /// </summary>
        private void SetValue(int row, int col, CellValue value)
        {
            // An edit with a null value or null Data changes nothing, and the table is not
            // rewritten.
            if (value != null && value.Data != null)
            {
                // Reloads from the table when the list is missing or empty, so edits go to the
                // stored list when one exists.
                if (List_Model == null || List_Model.DTMFSheetList.Count() <= 0)
                {
                    if ((CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_DTMFData"]) is HA1UV_DTMFList model)
                    {
                        List_Model = model;
                    }
                    else
                    {
                        List_Model = new HA1UV_DTMFList();
                    }
                }
                // Entries are matched by DTMFSheetIndex, not by list position. Index is the list
                // position used for the writes. For example, with entries stored for rows 3 and 1,
                // an edit on row 1 finds Index 1.
                if (List_Model.DTMFSheetList.FirstOrDefault(x => x.DTMFSheetIndex == row) is HA1UV_DTMF dtmfItem)
                {
                    int Index = List_Model.DTMFSheetList.FindIndex(x => x.DTMFSheetIndex == row);
                    switch (col)
                    {
                        case 0:
                            // A true value in column 0 refreshes the whole entry from its row. Any
                            // other value removes the entry.
                            if (Convert.ToBoolean(value.Data))
                            {
                                // With the five-column sheet, columns 5 to 15 are past NumCols.
                                // CellText returns "" for them, CellInt returns 0 and CellBool
                                // returns false, so FastCall2 onward and both enable flags are
                                // reset.
                                List_Model.DTMFSheetList[Index].DTMFSheetStatus = Convert.ToBoolean(Sheet.Cells[row, 0].Value);
                                List_Model.DTMFSheetList[Index].DTMFSheetName = CellText(row, 1);
                                List_Model.DTMFSheetList[Index].DTMFCodeLength = CellInt(row, 2);
                                List_Model.DTMFSheetList[Index].GroupCode = CellInt(row, 3);
                                List_Model.DTMFSheetList[Index].FastCall1 = CellText(row, 4);
                                List_Model.DTMFSheetList[Index].FastCall2 = CellText(row, 5);
                                List_Model.DTMFSheetList[Index].FastCall3 = CellText(row, 6);
                                List_Model.DTMFSheetList[Index].FastCall4 = CellText(row, 7);
                                List_Model.DTMFSheetList[Index].FastCall5 = CellText(row, 8);
                                List_Model.DTMFSheetList[Index].FastCall6 = CellText(row, 9);
                                List_Model.DTMFSheetList[Index].FastCall7 = CellText(row, 10);
                                List_Model.DTMFSheetList[Index].FastCall8 = CellText(row, 11);
                                List_Model.DTMFSheetList[Index].FastCall9 = CellText(row, 12);
                                List_Model.DTMFSheetList[Index].FastCall10 = CellText(row, 13);

                                List_Model.DTMFSheetList[Index].IsEncodingEnable = CellBool(row, 14);
                                List_Model.DTMFSheetList[Index].IsDecodingEnable = CellBool(row, 15);
                            }
                            else
                            {
                                List_Model.DTMFSheetList.Remove(dtmfItem);
                            }
                            break;
                        case 1:
                            // The name is kept only if every character is ASCII (code 127 or
                            // below). For example, "abc" is stored, while "é" (code 233) makes the
                            // cell revert to the stored name.
                            var sheetName = value.Data.ToString();
                            if (sheetName.All(v => v <= 127))
                            {
                                List_Model.DTMFSheetList[Index].DTMFSheetName = sheetName;
                            }
                            else
                            {
                                Sheet.Cells[row, 1].Value = List_Model.DTMFSheetList[Index].DTMFSheetName;
                            }

                            break;
                        case 2:
                            // Convert.ToInt32 parses the edited data, so non-numeric text throws
                            // here instead of being stored.
                            List_Model.DTMFSheetList[Index].DTMFCodeLength = Convert.ToInt32(value.Data);
                            break;
                        case 3:
                            List_Model.DTMFSheetList[Index].GroupCode = Convert.ToInt32(value.Data);
                            break;
                        case 4:
                            List_Model.DTMFSheetList[Index].FastCall1 = value.Data.ToString();
                            break;
                        case 5:
                            List_Model.DTMFSheetList[Index].FastCall2 = value.Data.ToString();
                            break;
                        case 6:
                            List_Model.DTMFSheetList[Index].FastCall3 = value.Data.ToString();
                            break;
                        case 7:
                            List_Model.DTMFSheetList[Index].FastCall4 = value.Data.ToString();
                            break;
                        case 8:
                            List_Model.DTMFSheetList[Index].FastCall5 = value.Data.ToString();
                            break;
                        case 9:
                            List_Model.DTMFSheetList[Index].FastCall6 = value.Data.ToString();
                            break;
                        case 10:
                            List_Model.DTMFSheetList[Index].FastCall7 = value.Data.ToString();
                            break;
                        case 11:
                            List_Model.DTMFSheetList[Index].FastCall8 = value.Data.ToString();
                            break;
                        case 12:
                            List_Model.DTMFSheetList[Index].FastCall9 = value.Data.ToString();
                            break;
                        case 13:
                            List_Model.DTMFSheetList[Index].FastCall10 = value.Data.ToString();
                            break;

                        case 14:
                            // Boolean columns take whatever Convert.ToBoolean makes of the data.
                            // For example, the text "True" gives true.
                            List_Model.DTMFSheetList[Index].IsEncodingEnable = Convert.ToBoolean(value.Data);
                            break;
                        case 15:
                            List_Model.DTMFSheetList[Index].IsDecodingEnable = Convert.ToBoolean(value.Data);
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    // When no entry exists for the row, only a true value in column 0 creates one.
                    // Edits in any other column are dropped.
                    if (col == 0)
                    {
                        if (Convert.ToBoolean(value.Data))
                        {
                            // The new entry takes its index from the row and every other field
                            // from the row's cells, read with the same helpers as the refresh in
                            // column 0.
                            List_Model.DTMFSheetList.Add(new HA1UV_DTMF() { DTMFSheetIndex = row, DTMFSheetStatus = Convert.ToBoolean(Sheet.Cells[row, 0].Value), DTMFSheetName = CellText(row, 1), DTMFCodeLength = CellInt(row, 2), GroupCode = CellInt(row, 3), FastCall1 = CellText(row, 4), FastCall2 = CellText(row, 5), FastCall3 = CellText(row, 6), FastCall4 = CellText(row, 7), FastCall5 = CellText(row, 8), FastCall6 = CellText(row, 9), FastCall7 = CellText(row, 10), FastCall8 = CellText(row, 11), FastCall9 = CellText(row, 12), FastCall10 = CellText(row, 13), IsEncodingEnable = CellBool(row, 14), IsDecodingEnable = CellBool(row, 15) });
                        }
                    }
                }
                // Keeps DTMFSheetCount equal to the list length after any add or remove. The entry
                // is then removed from the table before it is added again, so the Add does not
                // meet an existing key.
                List_Model.DTMFSheetCount = List_Model.DTMFSheetList.Count;
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_DTMFData");
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_DTMFData", List_Model);

            }
        }

        /// <summary>
        /// Returns "" for a column past the sheet's width or for a null value. Otherwise it returns
        /// the value's text.
        /// </summary>
        private string CellText(int row, int col)
        {
            if (col >= Sheet.NumCols) return string.Empty;
            return Sheet.Cells[row, col].Value?.ToString() ?? string.Empty;
        }

        private int CellInt(int row, int col)
        {
            // An empty cell gives 0. Otherwise the raw value is converted, so "12" gives 12 and
            // "ab" throws a FormatException.
            return CellText(row, col).Length == 0 ? 0 : Convert.ToInt32(Sheet.Cells[row, col].Value);
        }

        private bool CellBool(int row, int col)
        {
            // An empty cell gives false. Otherwise the raw value is converted, so "true" gives
            // true and "yes" throws a FormatException.
            return CellText(row, col).Length != 0 && Convert.ToBoolean(Sheet.Cells[row, col].Value);
        }
    }
}
