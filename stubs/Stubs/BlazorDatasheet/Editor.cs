// Stand-ins for BlazorDatasheet's editor (BlazorDatasheet.Core.Edit) and history
// (BlazorDatasheet.Core.Commands), not served. The editor holds the text being typed into a cell;
// AcceptEdit writes it into the cell (as the cell's type: number, int, date or text) unless the
// page rewrote that cell meanwhile. The page may take over leaving the input (InputBlur) and
// deleting selected cells (DeleteRegions). History keeps the user's edits for undo (Ctrl+Z)
// except while paused.
using System.Globalization;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.DataStructures.Geometry;
using BlazorDatasheet.Formula.Core;

namespace BlazorDatasheet.Core.Edit
{
    public class Editor
    {
        private readonly Sheet _sheet;
        private object _startValue;

        internal Editor(Sheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>Called instead of clearing when the user deletes the selected regions.</summary>
        public Func<IReadOnlyList<IRegion>, Task> DeleteRegions { get; set; }

        /// <summary>Called when the user leaves the cell being edited, with the typed value; the
        /// page ends the edit (AcceptEdit). Without it, leaving accepts the edit.</summary>
        public Func<int, int, CellValue, Task> InputBlur { get; set; }

        public bool IsEditing { get; private set; }
        public int EditRow { get; private set; }
        public int EditCol { get; private set; }

        /// <summary>The text in the editor.</summary>
        public string EditValue { get; set; }

        /// <summary>Writes the edited value into the cell and tells the page (AfterCellEdit).</summary>
        public void AcceptEdit()
        {
            _ = AcceptEditAsync();
        }

        internal void BeginEdit(int row, int col, string text = null)
        {
            var cell = _sheet.Cells[row, col];
            IsEditing = true;
            EditRow = row;
            EditCol = col;
            _startValue = cell.Value;
            EditValue = text ?? (cell.Formula ?? Text(cell.Value));
            _sheet.NotifyChanged();
        }

        internal void CancelEdit()
        {
            IsEditing = false;
            _sheet.NotifyChanged();
        }

        /// <summary>The editor's text as a value of the cell's type.</summary>
        internal CellValue Current() => new(Parse(_sheet.Cells[EditRow, EditCol].Type, EditValue));

        /// <summary>Leaving the input: the page's InputBlur if it has one, else accept.</summary>
        internal Task LeaveAsync() => InputBlur != null && IsEditing ? InputBlur(EditRow, EditCol, Current()) : AcceptEditAsync();

        internal async Task AcceptEditAsync()
        {
            if (!IsEditing)
            {
                return;
            }
            IsEditing = false;
            var (row, col) = (EditRow, EditCol);
            var cell = _sheet.Cells[row, col];
            if (!Equals(cell.Value, _startValue))
            {
                // the page rewrote the cell while it was being edited: its value stays
                _sheet.NotifyChanged();
                await _sheet.EditedAsync(row, col, cell.Value);
                return;
            }
            var text = EditValue ?? "";
            if (cell.Type == "text" && text.StartsWith('=') && text.Length > 1)
            {
                _sheet.Commands.Record(row, col, cell.Value);
                cell.Formula = text;
                await _sheet.EditedAsync(row, col, cell.Value);
                return;
            }
            await _sheet.SetValueFromUserAsync(row, col, Parse(cell.Type, text));
        }

        internal static object Parse(string type, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return type is "number" or "int" or "datetime" ? null : text;
            }
            switch (type)
            {
                case "number":
                    return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : text;
                case "int":
                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : text;
                case "datetime":
                    return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var t) ? t : text;
                default:
                    return text;
            }
        }

        internal static string Text(object value) => value switch
        {
            null => "",
            DateTime t => t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString(),
        };
    }
}

namespace BlazorDatasheet.Core.Commands
{
    public class CommandManager
    {
        private readonly Sheet _sheet;
        private readonly Stack<(int row, int col, object value)> _undo = new();
        private bool _paused;

        internal CommandManager(Sheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>Changes made until ResumeHistory are not kept for undo.</summary>
        public void PauseHistory()
        {
            _paused = true;
        }

        public void ResumeHistory()
        {
            _paused = false;
        }

        internal void Record(int row, int col, object oldValue)
        {
            if (!_paused)
            {
                _undo.Push((row, col, oldValue));
            }
        }

        /// <summary>Puts back the value the last kept edit replaced; the page hears of it.</summary>
        internal async Task UndoAsync()
        {
            if (_undo.Count == 0)
            {
                return;
            }
            var (row, col, value) = _undo.Pop();
            _sheet.Cells[row, col].Value = value;
            await _sheet.EditedAsync(row, col, value);
        }
    }
}
