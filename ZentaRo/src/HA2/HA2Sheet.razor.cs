using System.Collections;
using System.Reflection;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Validation;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.HA2
{
    public partial class HA2Sheet<TItem> : ProComponentBase
    {
        /// <summary>
        /// The table's own list: an edit goes into its entry at once.
        /// </summary>
        [Parameter] public List<TItem> Items { get; set; }

        /// <summary>
        /// The option list of a field (untranslated; a value is the position of its option).
        /// </summary>
        [Parameter] public Dictionary<string, IList> Options { get; set; }

        /// <summary>
        /// As HD2's ListTable: while the list holds fewer than Max entries (what HA2Cps reads and
        /// writes of it), an empty row ends the sheet, and an edit in it adds New(list) there.
        /// </summary>
        [Parameter] public int Max { get; set; }
        [Parameter] public Func<List<TItem>, TItem> New { get; set; }

        /// <summary>As HD2's ListTable: a List&lt;int&gt; member (zone or scan channels) picked among Choices.</summary>
        [Parameter] public string Members { get; set; }
        [Parameter] public Func<List<AreaChannelType>> Choices { get; set; }

        ZentaRo.Pages.HD2.MembersDrawer Drawer;
        Sheet Sheet;
        List<PropertyInfo> Columns;
        List<List<string>> Texts;

        protected override void OnParametersSet()
        {
            Columns = HA2Fields.Of(typeof(TItem));
            Texts = Columns.Select(p => Options != null && Options.TryGetValue(p.Name, out var list) ? list.Cast<object>().Select(o => T(o.ToString())).ToList() : null).ToList();
            Sheet = new Sheet(Items.Count < Max ? Items.Count + 1 : Items.Count, Columns.Count + (Members != null ? 1 : 0), AfterEdit, ButtonClick);
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();
            for (int c = 0; c < Columns.Count; c++)
            {
                Sheet.Columns.SetHeadings(c, c, T(Columns[c].Name));
                Sheet.Columns.SetWidth(c, c, 120);
            }
            if (Members != null)
            {
                Sheet.Columns.SetHeadings(Columns.Count, Columns.Count, T(Members));
            }
            for (int r = 0; r < Sheet.NumRows; r++)
            {
                ShowRow(r);
            }
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();
        }

        /// <summary>Shows the row's entry; the row after the list shows empty.</summary>
        private void ShowRow(int r)
        {
            for (int c = 0; c < Columns.Count; c++)
            {
                if (HA2Fields.IsBool(Columns[c]))
                {
                    Sheet.Cells[r, c].Type = "boolean";
                    Sheet.Cells[r, c].Value = r < Items.Count && Columns[c].GetValue(Items[r]) is true;
                    continue;
                }
                if (Texts[c] != null)
                {
                    Sheet.Cells[r, c].Type = "select";
                    Sheet.Validators.Add(r, c, new SourceValidator(Texts[c], false));
                }
                Sheet.Cells[r, c].Value = r < Items.Count ? HA2Fields.Text(Columns[c], Items[r], Texts[c]) : null;
            }
            if (Members != null)
            {
                Sheet.Cells[r, Columns.Count].Type = "button";
                Sheet.Cells[r, Columns.Count].Value = T("Edit");
            }
        }

        /// <summary>
        /// 編輯表格之後的委託
        /// </summary>
        private Task AfterEdit(int row, int col, BlazorDatasheet.Formula.Core.CellValue val)
        {
            var added = row == Items.Count;
            if (added)
            {
                Items.Add(New(Items));
            }
            if (HA2Fields.IsBool(Columns[col]))
            {
                Columns[col].SetValue(Items[row], val.Data is true);
            }
            else
            {
                HA2Fields.SetText(Columns[col], Items[row], Texts[col], val.Data?.ToString());
            }
            if (added)
            {
                Added(row);
            }
            return Task.CompletedTask;
        }

        /// <summary>As HD2's ListTable: the button of the empty row adds the entry first.</summary>
        private Task ButtonClick(int row, int col)
        {
            if (row == Items.Count)
            {
                Items.Add(New(Items));
                Added(row);
            }
            return Drawer.Open(Items[row]);
        }

        /// <summary>The new entry's row shows what it holds, and a new empty row follows it.</summary>
        private void Added(int row)
        {
            ShowRow(row);
            if (Items.Count < Max)
            {
                Sheet.Rows.InsertRowAt(Items.Count);
                ShowRow(Items.Count);
            }
        }
    }
}
