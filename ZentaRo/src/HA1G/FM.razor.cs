/*
 * Shows a 32-row sheet with three columns: status, name and frequency. The sheet is seeded from
 * the list stored under "HA1G_FMData" in HA1GCps.HA1G_Table, and each edit is written back to that
 * list. OnInitializedAsync builds the sheet once and fills rows whose FMSheetIndex matches the row
 * number. After an edit, AfterEdit passes the cell to SetValue. SetValue adds, updates or removes
 * the matching HA1G_FM entry, refreshes the count and stores the list under the same key again.
 */
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Formats;
using BlazorDatasheet.Core.Interfaces;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.Formula.Core;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ZentaRo.Pages.HA1G
{
    [Route("/HA1G/FM")]
    public partial class FM : ProComponentBase
    {
        /// <summary>
        /// Maps IsDarkMode to a theme name: "dark" when it is set, otherwise "default".
        /// </summary>
        private string Theme
        {
            get
            {
                return IsDarkMode ? "dark" : "default";
            }
        }

        private bool IsDarkMode { get; set; } = false;

        /// <summary>
        /// Built once in OnInitializedAsync and read again by SetValue to fetch a row's current
        /// name and frequency.
        /// </summary>
        private Sheet Sheet;
        private Datasheet _datasheet;

        [Parameter]
        public HA1G_FMList List_Model { get; set; }

        protected override Task OnInitializedAsync()
        {
            // The pattern match gives null when the table value is not a List<HA1G_FM>, and an
            // empty HA1G_FMList is used instead. Otherwise the model wraps the same list instance
            // held in the table, so later edits change that list directly.
            var o = HA1GCps.HA1G_Table["HA1G_FMData"] is List<HA1G_FM> oList ? new HA1G_FMList { FMSheetList = oList, FMSheetCount = oList.Count } : null;
            if (o != null)
            {
                List_Model = o;
            }
            else
            {
                List_Model = new HA1G_FMList();
            }

            Sheet = new(32, 3, AfterEdit);
            // Setup writes are grouped and kept out of undo history; EndBatchUpdates and
            // ResumeHistory at the end must pair with these calls.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();
            Sheet.Columns.SetHeadings(0, 0, T("Status"));
            Sheet.Columns.SetHeadings(1, 1, T("FMSheetName"));
            Sheet.Columns.SetHeadings(2, 2, T("Frequency"));
            Sheet.Columns.SetWidth(0, 0, 100);
            Sheet.Columns.SetWidth(1, 1, 200);
            Sheet.Columns.SetWidth(2, 2, 200);

            for (int i = 0; i < 32; i++)
            {
                // This placeholder is overwritten in every branch further down the loop.
                Sheet.Cells[i, 0].Value = "Bool:";
                Sheet.Cells[i, 0].Type = "boolean";
                Sheet.Cells[i, 1].Type = "string";
                Sheet.Cells[i, 1].Format = new CellFormat
                {
                    MaxLength = 12,
                    IsReadOnly = true
                };
                // Names must be one or more characters in the range 0x00 to 0xFF, and the format
                // caps them at 12 characters.
                Sheet.Validators.Add(i, 1, new RegexValidator("^[\\x00-\\xff]+$"));
                Sheet.Cells[i, 2].Type = "number";
                Sheet.Cells[i, 2].Format = new CellFormat
                {
                    StringFormat = "N5"
                };
                // Frequency must lie in 400 to 480 or 136 to 174, both inclusive; for example, 150
                // passes and 300 fails. The default of 400 passes.
                Sheet.Validators.Add(i, 2, new ExpressionValidator($"(({{0}} >= 400 AND {{0}} <= 480) " +
                    $"OR ({{0}} >= 136 AND {{0}} <= 174))"));
                Sheet.Cells[i, 2].Format = new CellFormat
                {
                    IsReadOnly = true,
                };
                // Rows are matched to stored entries by FMSheetIndex, not by list position; rows
                // without an entry get false, an empty name and 400.
                if (List_Model != null && List_Model.FMSheetList.Count() > 0)
                {
                    var m = List_Model.FMSheetList.FirstOrDefault(x => x.FMSheetIndex == i);
                    if (m != null)
                    {
                        Sheet.Cells[i, 0].Value = m.FMSheetStatus;
                        Sheet.Cells[i, 1].Value = m.FMSheetName;
                        Sheet.Cells[i, 2].Value = m.Frequency;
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
            await Task.CompletedTask;
        }

        /// <summary>
        /// Null values are ignored. If the model is missing or empty, it is reloaded from the
        /// table. For a row that already has an entry, ticking the status refreshes all three
        /// fields from the sheet and unticking removes the entry. A name edit takes the new value,
        /// and a frequency edit reads the cell. A row without an entry is stored only when its
        /// status is ticked, so name or frequency edits on an unticked row are lost. Example:
        /// ticking row 5 with "A" and 440 adds {5, true, "A", 440}.
        /// </summary>
        private void SetValue(int row, int col, CellValue value)
        {
            if (value != null && value.Data != null)
            {
                if (List_Model == null || List_Model.FMSheetList.Count() <= 0)
                {
                    var o = HA1GCps.HA1G_Table["HA1G_FMData"] is List<HA1G_FM> oList ? new HA1G_FMList { FMSheetList = oList, FMSheetCount = oList.Count } : null;
                    if (o != null)
                    {
                        List_Model = o;
                    }
                    else
                    {
                        List_Model = new HA1G_FMList();
                    }
                }
                var m = List_Model.FMSheetList.FirstOrDefault(x => x.FMSheetIndex == row);
                if (m != null)
                {
                    // Uses the same predicate as m, so n is the valid position of m.
                    var n = List_Model.FMSheetList.FindIndex(x => x.FMSheetIndex == row);
                    switch (col)
                    {
                        case 0:
                            if (Convert.ToBoolean(value.Data))
                            {
                                List_Model.FMSheetList[n].FMSheetStatus = Convert.ToBoolean(Sheet.Cells[row, 0].Value);
                                List_Model.FMSheetList[n].FMSheetName = Sheet.Cells[row, 1].Value.ToString();
                                List_Model.FMSheetList[n].Frequency = Convert.ToDecimal(Sheet.Cells[row, 2].Value);
                            }
                            else
                            {
                                List_Model.FMSheetList.Remove(m);
                            }
                            break;
                        case 1:
                            List_Model.FMSheetList[n].FMSheetName = value.Data.ToString();
                            break;
                        case 2:
                            List_Model.FMSheetList[n].Frequency = Convert.ToDecimal(Sheet.Cells[row, 2].Value);
                            break;
                    }
                }
                else
                {
                    if (col == 0 && Convert.ToBoolean(value.Data))
                    {
                        List_Model.FMSheetList.Add(new HA1G_FM
                        {
                            FMSheetIndex = row,
                            FMSheetStatus = Convert.ToBoolean(Sheet.Cells[row, 0].Value),
                            FMSheetName = Sheet.Cells[row, 1].Value.ToString(),
                            Frequency =  Convert.ToDecimal(Sheet.Cells[row, 2].Value)
                        });
                    }
                }
                // The key is replaced with the current list, so later loads in OnInitializedAsync
                // or SetValue see these edits.
                List_Model.FMSheetCount = List_Model.FMSheetList.Count;
                HA1GCps.HA1G_Table.Remove("HA1G_FMData");
                HA1GCps.HA1G_Table.Add("HA1G_FMData", List_Model.FMSheetList);
            }
        }
    }
}
