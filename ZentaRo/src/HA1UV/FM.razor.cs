/*
 * Shows a routed page with a 32-row, three-column grid of HA1UV_FM entries (status, name,
 * frequency), kept in step with the list stored under the "HA1UV_FMData" key of the shared
 * HA1UV_Table. OnInitializedAsync reads that list and builds the sheet's headings, types, formats
 * and validators. It then fills each row from the entry whose FMSheetIndex equals the row number.
 * Cell edits go through AfterEdit to SetValue, which adds, updates or removes entries and writes
 * the list back under the same key.
 */
using BlazorComponent;
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Formats;
using BlazorDatasheet.Core.Util;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.DataStructures.Geometry;
using BlazorDatasheet.Formula.Core;
using BlazorDatasheet.Render;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Mxl.Web.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ZentaRo.Pages.HA1UV
{
    [Route("/HA1UV/FM")]
    public class FM : Mxl.Web.Global.ProComponentBase
    {
        private Sheet Sheet;
        private Datasheet _datasheet = null!;

        /// <summary>
        /// The render tree is written by hand, so the sequence numbers 0 to 15 must stay constant
        /// and unique, because Blazor's diffing matches frames by them.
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
                    // Fixed height below the page header with both scrollbars, so the 32 rows
                    // scroll inside this box instead of the page.
                    colBuilder.AddAttribute(7, "style", "overflow-y: auto; height: calc(100vh - 75px); overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                    colBuilder.OpenComponent<Datasheet>(8);
                    colBuilder.AddComponentParameter(9, "Theme", Theme);
                    colBuilder.AddComponentParameter(10, "Sheet", Sheet);
                    colBuilder.AddComponentParameter(11, "IndexHeaderText", T("Index"));
                    colBuilder.AddComponentParameter(12, "ShowColHeadings", true);
                    colBuilder.AddComponentParameter(13, "ShowRowHeadings", true);
                    colBuilder.AddComponentParameter(14, "StickyHeadings", true);
                    // The reference capture stores the rendered Datasheet instance in _datasheet
                    // after render.
                    colBuilder.AddComponentReferenceCapture(15, value => _datasheet = (Datasheet)value);
                    colBuilder.CloseComponent();
                    colBuilder.CloseElement();
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// An unset IsDarkMode is false, which gives the "default" theme.
        /// </summary>
        private string Theme => IsDarkMode ? "dark" : "default";

        private bool IsDarkMode { get; set; }

        [Parameter]
        public HA1UV_FMList List_Model { get; set; }

        protected override Task OnInitializedAsync()
        {
            // The type pattern means a stored value that isn't a List<HA1UV_FM> leaves an empty
            // model.
            if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_FMData"] is List<HA1UV_FM> FMSheet)
                this.List_Model = new HA1UV_FMList { FMSheetList = FMSheet, FMSheetCount = FMSheet.Count };
            else
                this.List_Model = new HA1UV_FMList();

            // AfterEdit, given to the sheet here, forwards row, column and value to SetValue.
            Sheet = new Sheet(32, 3, AfterEdit);


            // Batching and pausing history wrap the whole setup, so the 32 rows of initial values
            // never become undo steps. Each call must be paired with EndBatchUpdates and
            // ResumeHistory below.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();

            Sheet.Columns.SetHeadings(0, 0, T("Status"));
            Sheet.Columns.SetHeadings(1, 1, T("FMSheetName"));
            Sheet.Columns.SetHeadings(2, 2, T("Frequency"));

            Sheet.Columns.SetWidth(0, 0, 100);
            Sheet.Columns.SetWidth(1, 1, 200);
            Sheet.Columns.SetWidth(2, 2, 200);

            // Row i corresponds to FMSheetIndex i, so only indexes 0 to 31 can appear on the
            // sheet.
            for (int i = 0; i < 32; i++)
            {
                //是否
                Sheet.Cells[i, 0].Value = "Bool:";
                Sheet.Cells[i, 0].Type = "boolean";
                //名称
                Sheet.Cells[i, 1].Type = "string";
                Sheet.Cells[i, 1].Format = new CellFormat()
                {
                    MaxLength = 12,   // maximum of 12 characters
                    IsReadOnly = true
                }; // read only
                // Accepts one or more characters whose codes are 0x00 to 0xFF, so any wider
                // character fails.
                Sheet.Validators.Add(i, 1, new RegexValidator("^[\\x00-\\xff]+$", false));

                //频率
                Sheet.Cells[i, 2].Type = "number";
                Sheet.Cells[i, 2].Format = new CellFormat
                {
                    StringFormat = "N5" // show five decimal places
                };
                // {0} stands for the cell value. For example, 150 passes through the 136–174
                // range, 300 fails both ranges, and the default 400 passes.
                Sheet.Validators.Add(i, 2, new ExpressionValidator("(({0} >= 400 AND {0} <= 480) OR ({0} >= 136 AND {0} <= 174))", false));
                Sheet.Cells[i, 2].Format = new CellFormat
                {
                    IsReadOnly = true
                };

                if (this.List_Model != null && this.List_Model.FMSheetList.Count() > 0)
                {
                    // Rows without a matching entry fall back to unchecked, an empty name and 400.
                    var entry = this.List_Model.FMSheetList.FirstOrDefault(x => x.FMSheetIndex == i);
                    if (entry != null)
                    {
                        Sheet.Cells[i, 0].Value = entry.FMSheetStatus;
                        Sheet.Cells[i, 1].Value = entry.FMSheetName;
                        Sheet.Cells[i, 2].Value = entry.Frequency;
                    }
                    else
                    {
                        Sheet.Cells[i, 0].Value = false;
                        Sheet.Cells[i, 1].Value = string.Empty;
                        Sheet.Cells[i, 2].Value = 400;
                    }
                }
                else
                {
                    Sheet.Cells[i, 0].Value = false;
                    Sheet.Cells[i, 1].Value = string.Empty;
                    Sheet.Cells[i, 2].Value = 400;
                }
            }

            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();

            return base.OnInitializedAsync();
        }

        private async Task AfterEdit(int row, int col, CellValue val)
        {
            SetValue(row, col, val);
            // Completes synchronously, so SetValue runs in full before the callback's task
            // finishes.
            await Task.CompletedTask;
        }


        private void SetValue(int row, int col, CellValue value)
        {
            // A null value or null data stops here, so clearing a cell leaves the stored entry
            // unchanged.
            if (value is null) return;

            if (value.Data is null) return;

            // An empty or missing model is reloaded from the shared table before the edit is
            // applied.
            if (this.List_Model is null || this.List_Model.FMSheetList.Count() <= 0)
                if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_FMData"] is List<HA1UV_FM> FMSheet)
                    this.List_Model = new HA1UV_FMList { FMSheetList = FMSheet, FMSheetCount = FMSheet.Count };
                else
                    this.List_Model = new HA1UV_FMList();

            HA1UV_FM data = this.List_Model.FMSheetList.FirstOrDefault(x => x.FMSheetIndex == row);
            if (data != null)
            {
                // FindIndex uses the same predicate as FirstOrDefault, so listIndex points at
                // data, the first match if an index repeats.
                var listIndex = this.List_Model.FMSheetList.FindIndex(x => x.FMSheetIndex == row);

                switch (col)
                {
                    case 0:
                        // Unchecking an existing row removes its entry outright. Checking it again
                        // copies all three current cell values into the entry.
                        if (Convert.ToBoolean(value.Data) == false)
                            this.List_Model.FMSheetList.Remove(data);
                        else
                        {
                            this.List_Model.FMSheetList[listIndex].FMSheetStatus = Convert.ToBoolean(Sheet.Cells[row, 0].Value);
                            this.List_Model.FMSheetList[listIndex].FMSheetName = Sheet.Cells[row, 1].Value.ToString();
                            this.List_Model.FMSheetList[listIndex].Frequency = Convert.ToDecimal(Sheet.Cells[row, 2].Value);
                        }
                        break;
                    case 1:
                        this.List_Model.FMSheetList[listIndex].FMSheetName = value.Data.ToString();
                        break;
                    case 2:
                        // Frequency is read from the sheet cell, not from value.
                        this.List_Model.FMSheetList[listIndex].Frequency = Convert.ToDecimal(Sheet.Cells[row, 2].Value);
                        break;
                }
            }
            else
            {
                // Name or frequency edits on a row without an entry are not stored. The row gets
                // an entry only when its status is checked. For example, checking an untouched row
                // 5 adds {FMSheetIndex 5, true, "", 400}.
                if (col == 0)
                {
                    if (Convert.ToBoolean(value.Data) == true)
                        this.List_Model.FMSheetList.Add(new HA1UV_FM()
                        {
                            FMSheetIndex = row,
                            FMSheetStatus = Convert.ToBoolean(Sheet.Cells[row, 0].Value),
                            FMSheetName = Sheet.Cells[row, 1].Value.ToString(),
                            Frequency = Convert.ToDecimal(Sheet.Cells[row, 2].Value),
                        });
                }
            }
            // FMSheetCount is recomputed after every edit so it always equals the list length.
            this.List_Model.FMSheetCount = this.List_Model.FMSheetList.Count;
            // Remove comes before Add so the key is never added twice.
            CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_FMData");
            CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_FMData", this.List_Model.FMSheetList);


        }


        /// <summary>
        /// The framework sets these [Inject] properties before OnInitializedAsync runs. The null!
        /// initializers only satisfy nullable analysis.
        /// </summary>
        [Inject] UtilService UtilSer { get; set; } = null!;
        [Inject] AvaloniaFileService FileService { get; set; } = null!;
        [Inject] Masa.Blazor.IPopupService PopupService { get; set; } = null!;
        [Inject] Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; } = null!;
        [Inject] NavigationManager NavMan { get; set; } = null!;
        [Inject] ISessionStorageService SessionStorageSer { get; set; } = null!;
        [Inject] ILocalStorageService LocalStorageSer { get; set; } = null!;



    }
}
