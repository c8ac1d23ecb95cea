/*
 * Builds a 100 by 100 demo spreadsheet in OnInitialized, with validators, typed cells, number
 * formats, a merge, a SUM formula, background and conditional formats, and custom headings. All of
 * this setup runs inside one update batch with command history paused. Four handlers insert or
 * remove a single row or column at the active selection, and Theme follows IsDarkMode.
 */
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.DataStructures.Geometry;
using BlazorDatasheet.Formula.Core;
using Mxl.Web.Global;
using ZentaRo.Services;
using System;
using System.Collections.Generic;

namespace ZentaRo.Pages
{
    [Microsoft.AspNetCore.Components.Route("/Test")]
    public partial class Test : ProComponentBase
    {
        Sheet Sheet;
        BlazorDatasheet.Datasheet _datasheet;
        [Microsoft.AspNetCore.Components.Inject] UtilService UtilSer { get; set; }
        [Microsoft.AspNetCore.Components.Inject] AvaloniaFileService FileService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] Masa.Blazor.IPopupService PopupService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] Mxl.Web.Services.IDispatchService<Model.VM.VMMsgData> DispatchService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] Microsoft.AspNetCore.Components.NavigationManager NavMan { get; set; }
        [Microsoft.AspNetCore.Components.Inject] ISessionStorageService SessionStorageSer { get; set; }
        [Microsoft.AspNetCore.Components.Inject] ILocalStorageService LocalStorageSer { get; set; }
        string Theme => IsDarkMode ? "dark" : "default";
        bool IsDarkMode { get; set; }

        /// <summary>
        /// Inserts one row at the index of the selection's top-left row. With row 3 selected, the
        /// new row lands at index 3 and the old row 3 moves down.
        /// </summary>
        void InsertRowAfterSelection()
        {
            // Without an active region there is no index to use, so the handler returns and the
            // sheet is left unchanged.
            if (Sheet.Selection.ActiveRegion == null)
                return;
            Sheet.Rows.InsertRowAt(Sheet.Selection.ActiveRegion.TopLeft.row, 1);
        }


        void InsertColAfterSelection()
        {
            if (Sheet.Selection.ActiveRegion == null)
                return;
            Sheet.Columns.InsertAt(Sheet.Selection.ActiveRegion.TopLeft.col, 1);
        }

        void RemoveCol()
        {
            if (Sheet.Selection.ActiveRegion == null)
                return;
            // Only the leftmost column of a multi-column selection is removed.
            Sheet.Columns.RemoveAt(Sheet.Selection.ActiveRegion.Left, 1);
        }

        void RemoveRow()
        {
            if (Sheet.Selection.ActiveRegion == null)
                return;
            // Only the top row of a multi-row selection is removed.
            Sheet.Rows.RemoveAt(Sheet.Selection.ActiveRegion.Top, 1);
        }
        protected override void OnInitialized()
        {
            // One validator instance is shared by cells (1,3) and (4,4). Its first source entry,
            // "Option 1", seeds the select cell.
            var selectValidator = new BlazorDatasheet.Core.Validation.SourceValidator(new List<string> { "Option 1", "Option 2" }, false);
            // Indices are zero-based row and column. Column index 1 is spreadsheet column B, which
            // is what the SUM range below relies on.
            Sheet = new Sheet(100, 100);

            // The batch and the history pause must both be closed at the end of this method, so
            // the setup is not recorded as undoable edits.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();
            
            Sheet.Validators.Add(4, 0, new BlazorDatasheet.Core.Validation.NumberValidator(true));
            Sheet.Validators.Add(1, 3, selectValidator);

            Sheet.Cells[0, 0].Value = "Blazor datasheet";

            Sheet.Cells[3, 3].Value = "Date/Time:";
            Sheet.Cells[3, 4].Type = "datetime";
            Sheet.Cells[3, 4].Value = DateTime.Now;

            Sheet.Cells[4, 3].Value = "Select:";
            Sheet.Cells[4, 4].Type = "select";
            Sheet.Cells[4, 4].Value = selectValidator.ValidationSource[0];
            Sheet.Validators.Add(4, 4, selectValidator);

            Sheet.Cells[0, 3].Type = "number";
            // N5 shows five decimal places, so 201.2567884 displays as 201.25679.
            Sheet.Cells[0, 3].Format = new BlazorDatasheet.Core.Formats.CellFormat { StringFormat = "N5" };
            Sheet.Cells[0, 3].Value = 201.2567884;

            Sheet.Cells[5, 3].Value = "Bool:";
            Sheet.Cells[5, 4].Type = "boolean";
            Sheet.Cells[5, 4].Value = false;

            Sheet.Cells.Merge(new Region(14, 15, 4, 5));

            // Rows 1 to 4 of column B get 2, 4, 6 and 8, so the formula B2:B5 gives 20.
            for (int i = 1; i < 5; i++)
                Sheet.Cells[i, 1].Value = i * 2;                  // input values
            Sheet.Cells[5, 0].Value = "Sum:";
            Sheet.Cells[5, 1].Formula = "=SUM(B2:B5)";

            Sheet.SetFormat(new Region(8, 10, 0, 4), new BlazorDatasheet.Core.Formats.CellFormat { BackgroundColor = "#c8d9ed" });
            // Right-aligns column 3 in rows 3 to 5, where the "Date/Time:", "Select:" and "Bool:"
            // labels sit.
            Sheet.SetFormat(new Region(3, 5, 3, 3), new BlazorDatasheet.Core.Formats.CellFormat { TextAlign = "right" });

            // Fills rows 14 to 17 and columns 0 to 3 with row plus column, giving values from 14
            // to 20 for the number scale below to color.
            for (int i = 14; i <= 17; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    Sheet.Cells[i, j].Value = i + j;
                }
            }

            Sheet.ConditionalFormats.Apply(new Region(14, 17, 0, 4),
                new BlazorDatasheet.Core.Formats.DefaultConditionalFormats.NumberScaleConditionalFormat(System.Drawing.Color.Aqua, System.Drawing.Color.Chocolate));

            Sheet.Rows.SetHeadings(7, 7, "Custom Row");
            Sheet.Columns.SetHeadings(5, 5, "Custom Col");

            // Closes the batch and resumes history, matching the two calls that opened the setup.
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();
        }
    }
}
