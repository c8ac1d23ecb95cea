/*
 * Shows the DTMF sheets held in the shared HA1G_Table as an editable grid of 4 rows and 16
 * columns, and writes each edit straight back into that table. OnInitializedAsync takes the list
 * stored under "HA1G_DTMFData" and pads it to four entries. It copies each entry into one grid
 * row, turning the stored code-length and group-code indices into the text of the matching select
 * options. The grid is built with AfterEdit as its callback, so each edited cell goes through
 * SetValue. SetValue maps the column to one field of the entry at the same row index, then calls
 * SaveConfig to put the list back under the same key. BuildRenderTree only lays out the grid and
 * keeps a reference to it.
 */
using BlazorComponent;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Formats;
using BlazorDatasheet.Core.Events;
using BlazorDatasheet.Core.Interfaces;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.DataStructures.Geometry;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using ZentaRo.Utils;
using Spec = CpsHelper.Spec;
using ZentaRo.Model.VM;
using Masa.Blazor;

namespace ZentaRo.Pages.HA1G
{
    [Route("/HA1G/DTMF/DTMFList")]
    public class DTMFList : Mxl.Web.Global.ProComponentBase
    {
        /// <summary>
        /// Maps IsDarkMode to the theme name passed to the datasheet: true gives "dark", false
        /// gives "default".
        /// </summary>
        string Theme => IsDarkMode ? "dark" : "default";

        bool IsDarkMode { get; set; }

        /// <summary>
        /// Whatever a parent supplies is replaced in OnInitializedAsync. After that, the index in
        /// DTMFSheetList matches the grid row index.
        /// </summary>
        [Parameter]
        public HA1G_DTMFList List_Model { get; set; }

        /// <summary>
        /// Created in OnInitializedAsync and handed to the datasheet component on every render.
        /// </summary>
        Sheet Sheet;
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree once the datasheet component instance
        /// exists.
        /// </summary>
        BlazorDatasheet.Datasheet _datasheet;

        /// <summary>
        /// Renders one full-width row and column holding a scrolling box with the datasheet. The
        /// sequence numbers are fixed constants, so the renderer can match elements between
        /// renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Mxl.Web.Components.MxRow>(0);
            builder.AddComponentParameter(1, "Style", "");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowContent =>
            {
                rowContent.OpenComponent<Mxl.Web.Components.MxCol>(3);
                rowContent.AddComponentParameter(4, "Cols", (StringNumber)12);
                rowContent.AddAttribute(5, "ChildContent", (RenderFragment)(colContent =>
                {
                    colContent.OpenElement(6, "div");
                    // The box takes the viewport height minus 75px and scrolls both ways, so the
                    // 16 columns stay reachable when they are wider than the page. Sticky headings
                    // keep the labels in view while scrolling.
                    colContent.AddAttribute(7, "style", "overflow-y: auto; height: calc(100vh - 75px); overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");

                    colContent.OpenComponent<BlazorDatasheet.Datasheet>(8);
                    colContent.AddComponentParameter(9, "Theme", Theme);
                    colContent.AddComponentParameter(10, "Sheet", Sheet);
                    colContent.AddComponentParameter(11, "IndexHeaderText", T("Index"));
                    colContent.AddComponentParameter(12, "ShowColHeadings", true);
                    colContent.AddComponentParameter(13, "ShowRowHeadings", true);
                    colContent.AddComponentParameter(14, "StickyHeadings", true);
                    colContent.AddComponentReferenceCapture(15, reference => _datasheet = (BlazorDatasheet.Datasheet)reference);
                    colContent.CloseComponent();

                    colContent.CloseElement();
                }));
                rowContent.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Loads the stored list, then sets the grid's headings, widths, cell types and validators,
        /// and fills the four rows.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // If the table holds a List<HA1G_DTMF> under this key, that same list object is used,
            // so later edits change it in place. Otherwise a new model is started.
            if (Spec.HA1GCps.HA1G_Table["HA1G_DTMFData"] is List<HA1G_DTMF> data_model)
            {
                List_Model = new HA1G_DTMFList { DTMFSheetList = data_model, DTMFSheetCount = data_model.Count };
            }
            else
            {
                List_Model = new HA1G_DTMFList();
            }

            // Options of the code-length select. A stored DTMFCodeLength is an index into this
            // list: 0 shows "30" and 2 shows "50".
            var codeLengthValidator = new SourceValidator(new List<string>() { "30", "40", "50", "60", "70", "80", "90", "100", "110", "120", "130", "140", "150", "160", "170", "180", "190", "200" }, false);
            // Options of the group-code select. GroupCode 0 shows the translated "None", and 5
            // shows "*".
            var groupCodeValidator = new SourceValidator(new List<string>() { T("None"), "A", "B", "C", "D", "*", "#" }, false);

            // Four rows, one per DTMF sheet entry, and sixteen columns. AfterEdit is passed in so
            // that edits reach SetValue.
            Sheet = new Sheet(4, 16, AfterEdit);

            // Batching and paused history wrap the whole setup. The paired EndBatchUpdates and
            // ResumeHistory calls after the loop close them again.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();

            // SetValue's switch relies on this column order: 0 status, 1 name, 2 code length, 3
            // group code, 4 to 13 fast calls 1 to 10, 14 encoding, 15 decoding.
            Sheet.Columns.SetHeadings(0, 0, T("Status"));
            Sheet.Columns.SetHeadings(1, 1, T("DTMFSheetName"));
            Sheet.Columns.SetHeadings(2, 2, T("DTMFCodeLength"));
            Sheet.Columns.SetHeadings(3, 3, T("GroupCode"));
            Sheet.Columns.SetHeadings(4, 4, T("FastCall") + "1");
            Sheet.Columns.SetHeadings(5, 5, T("FastCall") + "2");
            Sheet.Columns.SetHeadings(6, 6, T("FastCall") + "3");
            Sheet.Columns.SetHeadings(7, 7, T("FastCall") + "4");
            Sheet.Columns.SetHeadings(8, 8, T("FastCall") + "5");
            Sheet.Columns.SetHeadings(9, 9, T("FastCall") + "6");
            Sheet.Columns.SetHeadings(10, 10, T("FastCall") + "7");
            Sheet.Columns.SetHeadings(11, 11, T("FastCall") + "8");
            Sheet.Columns.SetHeadings(12, 12, T("FastCall") + "9");
            Sheet.Columns.SetHeadings(13, 13, T("FastCall") + "10");
            Sheet.Columns.SetHeadings(14, 14, T("IsEncodingEnable"));
            Sheet.Columns.SetHeadings(15, 15, T("IsDecodingEnable"));

            Sheet.Columns.SetWidth(0, 0, 100);
            Sheet.Columns.SetWidth(1, 1, 200);
            Sheet.Columns.SetWidth(2, 2, 200);
            Sheet.Columns.SetWidth(3, 3, 100);
            Sheet.Columns.SetWidth(4, 4, 100);
            Sheet.Columns.SetWidth(5, 5, 100);
            Sheet.Columns.SetWidth(6, 6, 100);
            Sheet.Columns.SetWidth(7, 7, 100);
            Sheet.Columns.SetWidth(8, 8, 100);
            Sheet.Columns.SetWidth(9, 9, 100);
            Sheet.Columns.SetWidth(10, 10, 100);
            Sheet.Columns.SetWidth(11, 11, 100);
            Sheet.Columns.SetWidth(12, 12, 100);
            Sheet.Columns.SetWidth(13, 13, 100);
            Sheet.Columns.SetWidth(14, 14, 100);
            Sheet.Columns.SetWidth(15, 15, 100);

            // Fixed at four to match the sheet's row count. Entries past index 3 are not shown,
            // and missing ones are appended below, so after the loop list index i matches grid row
            // i.
            for (int i = 0; i < 4; i++)
            {
                Sheet.Cells[i, 0].Value = "Bool:";
                Sheet.Cells[i, 0].Type = "boolean";

                Sheet.Cells[i, 1].Type = "string";
                Sheet.Cells[i, 1].Format = new CellFormat()
                {
                    MaxLength = 12
                };
                // Name cells accept one or more characters in the range U+0000 to U+00FF, with the
                // format above limiting them to 12.
                Sheet.Validators.Add(i, 1, new RegexValidator("^[\\x00-\\xff]+$"));

                Sheet.Cells[i, 2].Type = "select";
                Sheet.Validators.Add(i, 2, codeLengthValidator);

                Sheet.Cells[i, 3].Type = "select";
                Sheet.Validators.Add(i, 3, groupCodeValidator);

                Sheet.Cells[i, 4].Type = "string";
                Sheet.Cells[i, 4].Format = new CellFormat()
                {
                    MaxLength = 16
                };
                // Fast-call cells accept only digits, A to D, # and *, up to 16 characters. The
                // same pattern and limit repeat for columns 5 to 13.
                Sheet.Validators.Add(i, 4, new RegexValidator("^[0-9A-D\\#\\*]+$"));

                Sheet.Cells[i, 5].Type = "string";
                Sheet.Cells[i, 5].Format = new CellFormat()
                {
                    MaxLength = 16
                };
                Sheet.Validators.Add(i, 5, new RegexValidator("^[0-9A-D\\#\\*]+$"));

                Sheet.Cells[i, 6].Type = "string";
                Sheet.Cells[i, 6].Format = new CellFormat()
                {
                    MaxLength = 16
                };
                Sheet.Validators.Add(i, 6, new RegexValidator("^[0-9A-D\\#\\*]+$"));

                Sheet.Cells[i, 7].Type = "string";
                Sheet.Cells[i, 7].Format = new CellFormat()
                {
                    MaxLength = 16
                };
                Sheet.Validators.Add(i, 7, new RegexValidator("^[0-9A-D\\#\\*]+$"));

                Sheet.Cells[i, 8].Type = "string";
                Sheet.Cells[i, 8].Format = new CellFormat()
                {
                    MaxLength = 16
                };
                Sheet.Validators.Add(i, 8, new RegexValidator("^[0-9A-D\\#\\*]+$"));

                Sheet.Cells[i, 9].Type = "string";
                Sheet.Cells[i, 9].Format = new CellFormat()
                {
                    MaxLength = 16
                };
                Sheet.Validators.Add(i, 9, new RegexValidator("^[0-9A-D\\#\\*]+$"));

                Sheet.Cells[i, 10].Type = "string";
                Sheet.Cells[i, 10].Format = new CellFormat()
                {
                    MaxLength = 16
                };
                Sheet.Validators.Add(i, 10, new RegexValidator("^[0-9A-D\\#\\*]+$"));

                Sheet.Cells[i, 11].Type = "string";
                Sheet.Cells[i, 11].Format = new CellFormat()
                {
                    MaxLength = 16
                };
                Sheet.Validators.Add(i, 11, new RegexValidator("^[0-9A-D\\#\\*]+$"));

                Sheet.Cells[i, 12].Type = "string";
                Sheet.Cells[i, 12].Format = new CellFormat()
                {
                    MaxLength = 16
                };
                Sheet.Validators.Add(i, 12, new RegexValidator("^[0-9A-D\\#\\*]+$"));

                Sheet.Cells[i, 13].Type = "string";
                Sheet.Cells[i, 13].Format = new CellFormat()
                {
                    MaxLength = 16
                };
                Sheet.Validators.Add(i, 13, new RegexValidator("^[0-9A-D\\#\\*]+$"));

                Sheet.Cells[i, 14].Value = "Bool:";
                Sheet.Cells[i, 14].Type = "boolean";

                Sheet.Cells[i, 15].Value = "Bool:";
                Sheet.Cells[i, 15].Type = "boolean";

                // Row i has a stored entry when the list holds more than i items.
                if (List_Model != null && List_Model.DTMFSheetList.Count() > i)
                {
                    // The index is reset to the row number on load whatever the status. SetValue
                    // later sets 0xffff for rows whose status is unchecked.
                    List_Model.DTMFSheetList[i].DTMFSheetIndex = i;

                    Sheet.Cells[i, 0].Value = List_Model.DTMFSheetList[i].DTMFSheetStatus;
                    Sheet.Cells[i, 1].Value = List_Model.DTMFSheetList[i].DTMFSheetName;
                    // The stored value must lie in 0 to 17 to pick one of the 18 options; for
                    // example, 3 gives "60".
                    Sheet.Cells[i, 2].Value = codeLengthValidator.ValidationSource[(int)List_Model.DTMFSheetList[i].DTMFCodeLength];
                    // GroupCode must lie in 0 to 6, matching the seven group-code options.
                    Sheet.Cells[i, 3].Value = groupCodeValidator.ValidationSource[(int)List_Model.DTMFSheetList[i].GroupCode];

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
                    // With no stored entry, the row shows defaults and a matching default entry is
                    // appended, so row i and list index i stay aligned.
                    Sheet.Cells[i, 0].Value = false;
                    Sheet.Cells[i, 1].Value = string.Empty;
                    // Index 0 of each select ("30" and the translated "None") matches the zero
                    // code length and group code of the appended entry.
                    Sheet.Cells[i, 2].Value = codeLengthValidator.ValidationSource[0];
                    Sheet.Cells[i, 3].Value = groupCodeValidator.ValidationSource[0];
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

                    List_Model.DTMFSheetList.Add(
                        new HA1G_DTMF() {
                        DTMFSheetIndex = i,
                        DTMFSheetStatus = false,
                        DTMFSheetName = string.Empty,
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
                        IsDecodingEnable = false });
                }
            }
            // Closes the batch and resumes history before the base initialisation runs.
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();

            await base.OnInitializedAsync();
        }

        /// <summary>
        /// 編輯表格之後的委託
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        private async Task AfterEdit(int row, int col, BlazorDatasheet.Formula.Core.CellValue val)
        {
            // Forwards row, column and new value to SetValue synchronously, then returns an
            // already completed task.
            SetValue(row, col, val);

            await Task.CompletedTask;
        }

        /// <summary>
        /// 編輯表格後給數據模型賦值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="value"></param>
        private void SetValue(int row, int col, BlazorDatasheet.Formula.Core.CellValue value)
        {
            // A null value or null data leaves every field unchanged, but the count is still
            // refreshed and the list still saved below.
            if (value != null && value.Data != null)
            {
                // If the model is missing or empty, it is rebuilt from the table entry before
                // being indexed by row.
                if (List_Model == null || List_Model.DTMFSheetList.Count() <= 0)
                {
                    if (Spec.HA1GCps.HA1G_Table["HA1G_DTMFData"] is List<HA1G_DTMF> data_model)
                    {
                        List_Model = new HA1G_DTMFList { DTMFSheetList = data_model, DTMFSheetCount = data_model.Count };
                    }
                    else
                    {
                        List_Model = new HA1G_DTMFList();
                    }
                }

                // Each column writes one field of the entry at the same row, relying on the
                // alignment set up in OnInitializedAsync.
                switch (col)
                {
                    case 0:
                        // Convert.ToBoolean accepts a bool, a number (non-zero gives true) or a
                        // "true"/"false" string.
                        var b1 = Convert.ToBoolean(value.Data);
                        // Checking the status gives the entry its row number as index, and
                        // unchecking sets 0xffff (65535) instead. For example, unchecking row 2
                        // changes that entry's index from 2 to 65535.
                        if(b1)
                        {
                            List_Model.DTMFSheetList[row].DTMFSheetStatus = b1;
                            List_Model.DTMFSheetList[row].DTMFSheetIndex = row;
                        }
                        else
                        {
                            List_Model.DTMFSheetList[row].DTMFSheetStatus = b1;
                            List_Model.DTMFSheetList[row].DTMFSheetIndex = 0xffff;
                        }
                        break;

                    case 1:
                        List_Model.DTMFSheetList[row].DTMFSheetName = value.Data.ToString();
                        break;

                    case 2:
                        // The cell holds display text, so the stored code length is found by
                        // matching each translated entry of DTMFCodeLengthArray against that text.
                        // FindIndex returns -1 when nothing matches, and then the stored value is
                        // kept.
                        var d1 = HA1G_Array.DTMFCodeLengthArray.FindIndex(x=> T(x) == value.Data.ToString());
                        if (d1 >= 0)
                            List_Model.DTMFSheetList[row].DTMFCodeLength = d1;
                        break;

                    case 3:
                        // Same lookup as for code length: GroupCodeArray entries are translated
                        // and compared with the cell text, and the position found is stored. For
                        // values to round-trip, the translated order of this array must match
                        // groupCodeValidator's list.
                        var d = HA1G_Array.GroupCodeArray.FindIndex(x => T(x) == value.Data.ToString());
                        if (d >= 0)
                            List_Model.DTMFSheetList[row].GroupCode = d;
                        break;

                    case 4:
                        // Columns 4 to 13 map in order to FastCall1 to FastCall10, each stored as
                        // the cell's text.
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
                        // Columns 14 and 15 use the same boolean conversion as the status column.
                        List_Model.DTMFSheetList[row].IsEncodingEnable = Convert.ToBoolean(value.Data);
                        break;

                    case 15:
                        List_Model.DTMFSheetList[row].IsDecodingEnable = Convert.ToBoolean(value.Data);
                        break;
                }
            }
            // The count is refreshed after every call, even when nothing changed, and then the
            // list is stored back.
            List_Model.DTMFSheetCount = List_Model.DTMFSheetList.Count();
            // SetValue does not check the bool result of SaveConfig, so a failed save shows only
            // in the log.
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
                // The entry is removed before being added again, so the key is replaced rather
                // than added a second time.
                Spec.HA1GCps.HA1G_Table.Remove("HA1G_DTMFData");
                Spec.HA1GCps.HA1G_Table.Add("HA1G_DTMFData", List_Model.DTMFSheetList);

                return true;
            }
            catch (Exception e)
            {
                // Any exception is logged through LogsUtil.Info and reported as false instead of
                // being thrown.
                ZentaRo.Utils.LogsUtil.Info(e.ToString());
                return false;
            }
        }

        [Inject]
        private UtilService UtilSer { get; set; }

        [Inject]
        private ZentaRo.Services.AvaloniaFileService FileService { get; set; }

        [Inject]
        private IPopupService PopupService { get; set; }

        [Inject]
        private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject]
        private ZentaRo.Services.ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        private ZentaRo.Services.ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// Queues a snackbar with the given text and alert type through the injected popup service,
        /// and returns the task of that call.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type);
        }
    }
}
