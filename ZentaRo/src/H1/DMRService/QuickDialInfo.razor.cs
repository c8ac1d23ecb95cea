/*
 * A Blazor page that shows a six-row, two-column grid of select cells and keeps the
 * "HA1UV_DTMFData" list in the shared HA1UV table in step with it. OnInitializedAsync loads that
 * list, or an empty one, builds the grid with one option list per column, and fills each row from
 * the entry whose DTMFSheetIndex equals the row number, using the entry's GroupCode as a position
 * in those options. Each edit goes from the sheet to AfterEdit and then to SetValue. SetValue
 * finds or creates the entry for the row, changes it by column, updates the count and writes
 * List_Model back under the same key.
 */
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Interfaces;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.DataStructures.Util;
using BlazorDatasheet.Formula.Core;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZentaRo.Pages.H1.DMRService
{
    /// <summary>
    /// H1 DMR数据界面
    /// </summary>
    [Route("/H1/QuickDialInfo")]
    public partial class QuickDialInfo: ProComponentBase
    {
        /// <summary>
        /// UtilSer
        /// </summary>
        [Inject]
        private UtilService UtilSer { get; set; }
        /// <summary>
        /// FileService
        /// </summary>
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        /// <summary>
        /// PopupService
        /// </summary>
        [Inject]
        private IPopupService PopupService { get; set; }
        /// <summary>
        /// DispatchService
        /// </summary>
        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }
        /// <summary>
        /// NavMan
        /// </summary>
        [Inject]
        private NavigationManager NavMan { get; set; }
        /// <summary>
        /// SessionStorageSer
        /// </summary>
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        /// <summary>
        /// LocalStorageSer
        /// </summary>
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// 当前主题
        /// </summary>
        private string Theme
        {
            get
            {
                // Maps IsDarkMode to a theme name: true gives "dark" and false gives "default".
                if (IsDarkMode)
                    return "dark";
                else
                    return "default";
            }
        }
        /// <summary>
        /// 是不是黑暗模式
        /// </summary>
        private bool IsDarkMode { get; set; } = false;
        /// <summary>
        /// Although this is a parameter, OnInitializedAsync always overwrites it with the table
        /// entry or a new list, so any value a parent passes in is replaced before the grid is
        /// built.
        /// </summary>
        [Parameter]
        public HA1UV_DTMFList List_Model { get; set; }
        /// <summary>
        /// Null until OnInitializedAsync creates it with AfterEdit attached; SetValue also reads
        /// and writes its cells.
        /// </summary>
        Sheet? Sheet;
        Datasheet _datasheet;
        /// <summary>
        /// Column 0's options. A picked option's position in this list is the entry's GroupCode.
        /// </summary>
        SourceValidator encodingValidator;
        /// <summary>
        /// Column 1's options. A picked option's position in this list is the entry's GroupCode.
        /// </summary>
        SourceValidator decodingValidator;
        protected override async Task OnInitializedAsync()
        {
            // The order of these eleven labels fixes the mapping. Position 0 to 10 is the
            // GroupCode that column 0 shows and stores, so inserting or reordering a label changes
            // which option every saved entry points to.
            encodingValidator = new(new List<string> { T("12403"), T("12404"), T("12405"), T("12406"), T("12407"), T("12408"), T("12409"), T("12410"), T("12411"), T("12412"), T("12413") }, false);
            // Only five options, positions 0 to 4, so a GroupCode from 5 to 10 has no matching
            // decoding label.
            decodingValidator = new(new List<string> { T("12414"), T("12415"), T("12416"), T("12417"), T("12418") }, false);
            // If the key holds anything other than an HA1UV_DTMFList, null included, the pattern
            // test fails and the page works on a fresh empty list instead.
            var temp_data = CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_DTMFData"];
            if (temp_data is HA1UV_DTMFList list)
                List_Model = list;
            else
                List_Model = new HA1UV_DTMFList();

            // AfterEdit is handed to the sheet here, and that is the only route by which edits
            // reach SetValue and the shared table.
            Sheet = new Sheet(6, 2, AfterEdit);
            // Batching and paused history stay open while the cells are set up, and are closed
            // together after the loop so that the setup fill is applied as one update.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();
            // Heading ranges are given as a start and an end column, so 0,0 and 1,1 each name a
            // single column.
            Sheet.Columns.SetHeadings(0, 0, T("12401"));
            Sheet.Columns.SetHeadings(1, 1, T("12402"));

            Sheet.Columns.SetWidth(0, 0, 400);
            Sheet.Columns.SetWidth(1, 1, 400);

            // Row m of the grid stands for the entry whose DTMFSheetIndex is m, for m from 0 to 5;
            // entries with other indexes are never shown.
            for (int m = 0; m < 6; m++)
            {
                Sheet.Cells[m, 0].Type = "select";
                Sheet.Validators.Add(m, 0, encodingValidator);
                Sheet.Cells[m, 1].Type = "select";
                Sheet.Validators.Add(m, 1, decodingValidator);
                // With no entries at all, every row falls through to the else branch and shows the
                // first option in both columns.
                if (List_Model != null && List_Model.DTMFSheetList.Count() > 0)
                {
                    // If two entries share an index, only the first in list order is shown.
                    var data = List_Model.DTMFSheetList.FirstOrDefault(x => x.DTMFSheetIndex == m);
                    if (data != null)
                    {
                        // The GroupCode must lie in 0 to 10, because plain indexing throws for
                        // anything outside that range. Column 1 uses ElementAtOrDefault, so it
                        // shows null for codes 5 to 10. For example, GroupCode 3 shows T("12406")
                        // in column 0 and T("12417") in column 1.
                        Sheet.Cells[m, 0].Value = encodingValidator.ValidationSource[(int)data.GroupCode];
                        Sheet.Cells[m, 1].Value = decodingValidator.ValidationSource.ElementAtOrDefault((int)data.GroupCode);
                    }
                    else
                    {
                        // A row with no entry shows the first options, but no entry is created for
                        // it until that row is edited.
                        Sheet.Cells[m, 0].Value = encodingValidator.ValidationSource[0];
                        Sheet.Cells[m, 1].Value = decodingValidator.ValidationSource[0];
                    }
                }
                else
                {
                    Sheet.Cells[m, 0].Value = encodingValidator.ValidationSource[0];
                    Sheet.Cells[m, 1].Value = decodingValidator.ValidationSource[0];
                }
            }

            // Closes the batch and resumes history in the reverse order from which they were
            // opened, so later user edits are handled normally.
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Forwards the edit at once to SetValue. The await only satisfies the async signature,
        /// since SetValue does all its work synchronously.
        /// </summary>
        private async Task AfterEdit(int row, int col, CellValue? val)
        {
            SetValue(row, col, val);
            await Task.CompletedTask;
        }
        /// <summary>
        /// 根据列号和行号来设置值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="value"></param>
        private void SetValue(int row, int col, CellValue value)
        {
            // An edit with a null value or null Data changes nothing, and the table is not written
            // back either.
            if (value != null && value.Data != null)
            {
                // An empty in-memory list is replaced by whatever is under the key at that moment,
                // or by a new list, before the row is looked up.
                if (List_Model == null || List_Model.DTMFSheetList.Count() <= 0)
                {
                    var temp_data = CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_DTMFData"];
                    if (temp_data is HA1UV_DTMFList list)
                        List_Model = list;
                    else
                        List_Model = new HA1UV_DTMFList();
                }

                // The entry for the edited row, found by DTMFSheetIndex and not by list position,
                // because entries can be missing, removed or added out of order.
                var temp = List_Model.DTMFSheetList.FirstOrDefault(x => x.DTMFSheetIndex == row);
                // The position of the value among column 0's options, -1 when it is none of them.
                int picked = encodingValidator.ValidationSource.IndexOf(value.Data.ToString());
                if (temp != null)
                {
                    // FindIndex gives the position of the same first match as temp, and every
                    // write in the switch goes through that position.
                    var ls_model_index = List_Model.DTMFSheetList.FindIndex(x => x.DTMFSheetIndex == row);
                    // Each case writes the edited value into one field of the matched entry,
                    // chosen by column number.
                    switch (col)
                    {
                        case 0:
                            {
                                // An encoding option picked in column 0 is stored as the entry's
                                // GroupCode, the value the page shows the row from. A value that
                                // converts to true in column 0 rewrites the whole entry from the
                                // sheet's cells. A value that converts to false removes the entry
                                // from the list, so that row no longer appears in the saved data.
                                if (picked >= 0)
                                {
                                    List_Model.DTMFSheetList[ls_model_index].GroupCode = picked;
                                }
                                else if (Convert.ToBoolean(value.Data))
                                {
                                    List_Model.DTMFSheetList[ls_model_index].DTMFSheetStatus = Convert.ToBoolean(Sheet.Cells[row, 0].Value);
                                    List_Model.DTMFSheetList[ls_model_index].DTMFSheetName = Sheet.Cells[row, 1].Value.ToString();
                                    List_Model.DTMFSheetList[ls_model_index].DTMFCodeLength = Convert.ToInt32(Sheet.Cells[row, 2].Value);
                                    List_Model.DTMFSheetList[ls_model_index].GroupCode = Convert.ToInt32(Sheet.Cells[row, 3].Value);
                                    List_Model.DTMFSheetList[ls_model_index].FastCall1 = Sheet.Cells[row, 4].Value.ToString();
                                    List_Model.DTMFSheetList[ls_model_index].FastCall2 = Sheet.Cells[row, 5].Value.ToString();
                                    List_Model.DTMFSheetList[ls_model_index].FastCall3 = Sheet.Cells[row, 6].Value.ToString();
                                    List_Model.DTMFSheetList[ls_model_index].FastCall4 = Sheet.Cells[row, 7].Value.ToString();
                                    List_Model.DTMFSheetList[ls_model_index].FastCall5 = Sheet.Cells[row, 8].Value.ToString();
                                    List_Model.DTMFSheetList[ls_model_index].FastCall6 = Sheet.Cells[row, 9].Value.ToString();
                                    List_Model.DTMFSheetList[ls_model_index].FastCall7 = Sheet.Cells[row, 10].Value.ToString();
                                    List_Model.DTMFSheetList[ls_model_index].FastCall8 = Sheet.Cells[row, 11].Value.ToString();
                                    List_Model.DTMFSheetList[ls_model_index].FastCall9 = Sheet.Cells[row, 12].Value.ToString();
                                    List_Model.DTMFSheetList[ls_model_index].FastCall10 = Sheet.Cells[row, 13].Value.ToString();
                                    List_Model.DTMFSheetList[ls_model_index].IsEncodingEnable = Convert.ToBoolean(Sheet.Cells[row, 14].Value);
                                    List_Model.DTMFSheetList[ls_model_index].IsDecodingEnable = Convert.ToBoolean(Sheet.Cells[row, 15].Value);
                                }
                                else
                                {
                                    List_Model.DTMFSheetList.Remove(temp);
                                }
                            }
                            break;
                        case 1:
                            {
                                // The value's text is both the thing searched for among the
                                // decoding options and the candidate name.
                                var name = value.Data.ToString();
                                // A decoding option picked in column 1 is stored as the entry's
                                // GroupCode, as in column 0. Any other value is a name.
                                int decoded = decodingValidator.ValidationSource.IndexOf(name);
                                // Columns 0 and 1 write the same GroupCode field, so the later
                                // edit wins. For example, picking the eighth encoding option
                                // stores 7, and then picking the second decoding option leaves 1.
                                if (decoded >= 0)
                                {
                                    List_Model.DTMFSheetList[ls_model_index].GroupCode = decoded;
                                }
                                else if (name.All((char v) => { return v <= 127; }))
                                {
                                    List_Model.DTMFSheetList[ls_model_index].DTMFSheetName = name;
                                }
                                else
                                {
                                    // A rejected name is not stored, and the cell is set back to
                                    // the name the entry already holds.
                                    Sheet.Cells[row, 1].Value = List_Model.DTMFSheetList[ls_model_index].DTMFSheetName;
                                }
                            }
                            break;
                        case 2:
                            // Convert.ToInt32 throws on text that does not parse as a number, and
                            // the entry is left unchanged in that case.
                            List_Model.DTMFSheetList[ls_model_index].DTMFCodeLength = Convert.ToInt32(value.Data);
                            break;
                        case 3:
                            // This writes the same GroupCode field that the option picks in
                            // columns 0 and 1 set.
                            List_Model.DTMFSheetList[ls_model_index].GroupCode = Convert.ToInt32(value.Data);
                            break;
                        case 4:
                            // Each fast-call column stores the value's text exactly as given, with
                            // no check on its length or characters.
                            List_Model.DTMFSheetList[ls_model_index].FastCall1 = value.Data.ToString();
                            break;
                        case 5:
                            List_Model.DTMFSheetList[ls_model_index].FastCall2 = value.Data.ToString();
                            break;
                        case 6:
                            List_Model.DTMFSheetList[ls_model_index].FastCall3 = value.Data.ToString();
                            break;
                        case 7:
                            List_Model.DTMFSheetList[ls_model_index].FastCall4 = value.Data.ToString();
                            break;
                        case 8:
                            List_Model.DTMFSheetList[ls_model_index].FastCall5 = value.Data.ToString();
                            break;
                        case 9:
                            List_Model.DTMFSheetList[ls_model_index].FastCall6 = value.Data.ToString();
                            break;
                        case 10:
                            List_Model.DTMFSheetList[ls_model_index].FastCall7 = value.Data.ToString();
                            break;
                        case 11:
                            List_Model.DTMFSheetList[ls_model_index].FastCall8 = value.Data.ToString();
                            break;
                        case 12:
                            List_Model.DTMFSheetList[ls_model_index].FastCall9 = value.Data.ToString();
                            break;
                        case 13:
                            List_Model.DTMFSheetList[ls_model_index].FastCall10 = value.Data.ToString();
                            break;
                        case 14:
                            // Convert.ToBoolean accepts values such as true, false or numbers, and
                            // throws on text that is neither "True" nor "False".
                            List_Model.DTMFSheetList[ls_model_index].IsEncodingEnable = Convert.ToBoolean(value.Data);
                            break;
                        case 15:
                            List_Model.DTMFSheetList[ls_model_index].IsDecodingEnable = Convert.ToBoolean(value.Data);
                            break;
                    }
                }
                else
                {
                    // When no entry exists for this row, an encoding option in column 0 creates one
                    // with that GroupCode, and a true value in column 0 creates one built from the
                    // row's current cells. Edits to other columns on that row are dropped until
                    // the row is switched on.
                    if (col == 0 && picked >= 0)
                    {
                        // The new entry gets only its row index and the picked GroupCode; every
                        // other field keeps its default until a later edit sets it.
                        List_Model.DTMFSheetList.Add(new HA1UV_DTMF { DTMFSheetIndex = row, GroupCode = picked });
                    }
                    else if (col == 0 && (Convert.ToBoolean(value.Data)))
                    {
                        List_Model.DTMFSheetList.Add(new HA1UV_DTMF
                        {
                            DTMFSheetIndex = row,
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
                //设置计数
                List_Model.DTMFSheetCount = List_Model.DTMFSheetList.Count;
                //保存数据
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_DTMFData");
                // The key is removed before Add so that List_Model is stored under it again
                // without a duplicate key. The count is set just before this, so the stored list
                // carries the current number of entries.
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_DTMFData", List_Model);
            }
        }
    }
}
