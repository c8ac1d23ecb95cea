using System.Reflection;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Formats;
using BlazorDatasheet.Formula.Core;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.HD2
{
    /// <summary>
    /// One HD2 list of the table (channels, zones, contacts, ...) as a sheet, a row per entry and
    /// a column per field, edited in place on the entries the table holds, which Write and Save
    /// read.
    /// </summary>
    public partial class ListTable<TItem> : ProComponentBase where TItem : new()
    {
        [Parameter] public string Key { get; set; }
        /// <summary>Shown above the sheet as it is (the table key of one of several lists).</summary>
        [Parameter] public string Title { get; set; }
        /// <summary>The property names to show; all ByteField ones when null.</summary>
        [Parameter] public string[] Fields { get; set; }
        /// <summary>The list in the table's value under Key (the value itself by default).</summary>
        [Parameter] public Func<object, List<TItem>> Of { get; set; } = v => v as List<TItem>;
        /// <summary>
        /// Makes the entry that an edit in the empty row after the list adds to the end of the
        /// list (a new TItem by default). That row is there while the list is shorter than the
        /// model's count of entries: TItem's RB48DMaxCount for RB48D, else its MaxCount.
        /// </summary>
        [Parameter] public Func<List<TItem>, TItem> New { get; set; } = _ => new TItem();

        /// <summary>
        /// A List&lt;int&gt; property (zone or scan channels) edited in a drawer of Choices,
        /// opened from a button in the last column.
        /// </summary>
        [Parameter] public string Members { get; set; }
        [Parameter] public Func<List<AreaChannelType>> Choices { get; set; }

        private List<TItem> Items;
        private PropertyInfo[] Columns;
        private Sheet Sheet;
        private int Max;
        private MembersDrawer Drawer;

        protected override void OnParametersSet()
        {
            // Loaded again on each navigation: Read and Open replace the table's lists.
            Items = Of(RDTP_RRCP_ReadAndWrite.hashTable[Key]) ?? new List<TItem>();
            Columns = ModelFields.Of(typeof(TItem), Fields);
            var count = RDTP_RRCP_ReadAndWrite.hashTable["RadioType"] as string == "RB48D" ? typeof(TItem).GetField("RB48DMaxCount") : null;
            Max = (count ?? typeof(TItem).GetField("MaxCount"))?.GetValue(null) as int? ?? 0;
            Sheet = new Sheet(Items.Count < Max ? Items.Count + 1 : Items.Count, Columns.Length + (Members != null ? 1 : 0), AfterEdit, ButtonClick);
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();
            for (int col = 0; col < Columns.Length; col++)
            {
                Sheet.Columns.SetHeadings(col, col, T(Columns[col].Name));
            }
            if (Members != null)
            {
                Sheet.Columns.SetHeadings(Columns.Length, Columns.Length, T(Members));
            }
            for (int row = 0; row < Sheet.NumRows; row++)
            {
                ShowRow(row);
            }
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();
        }

        private void ShowRow(int row)
        {
            for (int col = 0; col < Columns.Length; col++)
            {
                var type = ModelFields.TypeOf(Columns[col]);
                Sheet.Cells[row, col].Type = type == typeof(bool) ? "boolean" : type == typeof(string) ? "string" : "number";
                Sheet.Cells[row, col].Format = new CellFormat { MaxLength = ModelFields.MaxLength(Columns[col]) };
                Sheet.Cells[row, col].Value = row < Items.Count ? Columns[col].GetValue(Items[row]) : null;
            }
            if (Members != null)
            {
                Sheet.Cells[row, Columns.Length].Type = "button";
                Sheet.Cells[row, Columns.Length].Value = T("Edit");
            }
        }

        private Task AfterEdit(int row, int col, CellValue value)
        {
            AddEntryAt(row);
            // A text that is no value of the field's type puts the entry's value back in the cell.
            if (!ModelFields.TrySet(Items[row], Columns[col], value?.Data))
            {
                Sheet.Cells[row, col].Value = Columns[col].GetValue(Items[row]);
            }
            return Task.CompletedTask;
        }

        /// <summary>An edit in the empty row after the list adds an entry there.</summary>
        private void AddEntryAt(int row)
        {
            if (row == Items.Count)
            {
                Items.Add(New(Items));
                if (Items.Count < Max)
                {
                    Sheet.Rows.InsertRowAt(Items.Count);
                    ShowRow(Items.Count);
                }
            }
        }

        private Task ButtonClick(int row, int col)
        {
            AddEntryAt(row);
            return Drawer.Open(Items[row]);
        }
    }
}
