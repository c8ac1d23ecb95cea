// Stand-in for BlazorDatasheet's sheet model (BlazorDatasheet.Core.Data), not served: the cells
// (value, type, format, formula, merges), row/column headings and widths, validators, history,
// the editor and the selection, as the pages use them. Datasheet shows a Sheet and writes the
// user's edits into it; the page's AfterCellEdit/ButtonClick/Editor callbacks hear of them.
using BlazorDatasheet.Core.Commands;
using BlazorDatasheet.Core.Edit;
using BlazorDatasheet.Core.Formats;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.DataStructures.Geometry;
using BlazorDatasheet.Formula.Core;

namespace BlazorDatasheet.Core.Data
{
    public class Sheet
    {
        private int _batch;
        private bool _dirty;

        /// <param name="afterCellEdit">Called after the user changed a cell: (row, col, new value).</param>
        /// <param name="buttonClick">Called when the button of a "button" cell is clicked: (row, col).</param>
        public Sheet(int numRows, int numCols, Func<int, int, CellValue, Task> afterCellEdit = null, Func<int, int, Task> buttonClick = null)
        {
            NumRows = numRows;
            NumCols = numCols;
            AfterCellEdit = afterCellEdit;
            ButtonClick = buttonClick;
            Cells = new CellStore(this);
            Rows = new RowInfoStore(this);
            Columns = new ColumnInfoStore(this);
            Validators = new ValidationStore(NotifyChanged);
            Commands = new CommandManager(this);
            Editor = new Editor(this);
            Selection = new Selection(this);
            ConditionalFormats = new ConditionalFormatManager(this);
        }

        public int NumRows { get; private set; }
        public int NumCols { get; private set; }
        public CellStore Cells { get; }
        public RowInfoStore Rows { get; }
        public ColumnInfoStore Columns { get; }
        public ValidationStore Validators { get; }
        public CommandManager Commands { get; }
        public Editor Editor { get; }
        public Selection Selection { get; }
        public ConditionalFormatManager ConditionalFormats { get; }
        public Func<int, int, CellValue, Task> AfterCellEdit { get; set; }
        public Func<int, int, Task> ButtonClick { get; set; }

        /// <summary>Raised when anything shown changed (once per batch).</summary>
        public event EventHandler Changed;

        /// <summary>Holds change notifications until the matching EndBatchUpdates.</summary>
        public void BatchUpdates()
        {
            _batch++;
        }

        public void EndBatchUpdates()
        {
            if (_batch > 0)
            {
                _batch--;
            }
            if (_batch == 0 && _dirty)
            {
                NotifyChanged();
            }
        }

        /// <summary>Lays format over the formats of the cells in region (the properties it sets).</summary>
        public void SetFormat(IRegion region, CellFormat format)
        {
            BatchUpdates();
            for (var r = region.Top; r <= region.Bottom; r++)
            {
                for (var c = region.Left; c <= region.Right; c++)
                {
                    var cell = Cells[r, c];
                    cell.Format = (cell.Format ?? new CellFormat()).With(format);
                }
            }
            EndBatchUpdates();
        }

        internal void NotifyChanged()
        {
            if (_batch > 0)
            {
                _dirty = true;
                return;
            }
            _dirty = false;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A value the user gave a cell: turned away when a strict validator fails, else written
        /// (and kept for undo), then the page's AfterCellEdit hears of it.
        /// </summary>
        internal async Task<bool> SetValueFromUserAsync(int row, int col, object value)
        {
            if (!Validators.IsValid(row, col, value, strictOnly: true))
            {
                NotifyChanged();
                return false;
            }
            var cell = Cells[row, col];
            Commands.Record(row, col, cell.Value);
            cell.Value = value;
            await EditedAsync(row, col, value);
            return true;
        }

        internal Task EditedAsync(int row, int col, object value) =>
            AfterCellEdit != null ? AfterCellEdit(row, col, new CellValue(value)) : Task.CompletedTask;

        internal void InsertRows(int at, int count) => Shift(true, at, count);

        internal void RemoveRows(int at, int count) => Shift(true, at, -count);

        internal void InsertCols(int at, int count) => Shift(false, at, count);

        internal void RemoveCols(int at, int count) => Shift(false, at, -count);

        /// <summary>Moves everything at or after index 'at' (rows or columns) by delta; a negative
        /// delta removes -delta rows/columns from 'at' on.</summary>
        private void Shift(bool rows, int at, int delta)
        {
            if (delta == 0)
            {
                return;
            }
            int? Move(int i) => i < at ? i : delta < 0 && i < at - delta ? null : i + delta;
            (int row, int col)? MapCell(int r, int c)
            {
                var moved = Move(rows ? r : c);
                return moved == null ? null : rows ? (moved.Value, c) : (r, moved.Value);
            }
            IRegion MapRegion(IRegion region)
            {
                var (lo, hi) = rows ? (region.Top, region.Bottom) : (region.Left, region.Right);
                var newLo = Move(lo) ?? at;
                var newHi = Move(hi) ?? at - 1;
                if (newHi < newLo)
                {
                    return null;
                }
                return rows ? new Region(newLo, newHi, region.Left, region.Right) : new Region(region.Top, region.Bottom, newLo, newHi);
            }
            Cells.Remap(MapCell, MapRegion);
            Validators.Remap(MapCell);
            ConditionalFormats.Remap(MapRegion);
            if (rows)
            {
                Rows.Remap(Move);
                NumRows = Math.Max(0, NumRows + delta);
            }
            else
            {
                Columns.Remap(Move);
                NumCols = Math.Max(0, NumCols + delta);
            }
            Selection.Clear();
            NotifyChanged();
        }

        internal static Dictionary<(int row, int col), T> Remap<T>(Dictionary<(int row, int col), T> items, Func<int, int, (int row, int col)?> map)
        {
            var moved = new Dictionary<(int row, int col), T>();
            foreach (var (key, item) in items)
            {
                if (map(key.row, key.col) is { } to)
                {
                    moved[to] = item;
                }
            }
            return moved;
        }
    }

    public class Cell
    {
        private readonly Sheet _sheet;
        private object _value;
        private string _type = "text";
        private CellFormat _format;
        private string _formula;

        internal Cell(Sheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>The value; for a cell with a formula, the formula's result.</summary>
        public object Value
        {
            get => _formula != null ? _sheet.Cells.Compute(_formula) : _value;
            set
            {
                _value = value;
                _formula = null;
                _sheet.NotifyChanged();
            }
        }

        /// <summary>"text", "string", "number", "int", "boolean", "select", "button", "datetime".</summary>
        public string Type
        {
            get => _type;
            set
            {
                _type = value;
                _sheet.NotifyChanged();
            }
        }

        public CellFormat Format
        {
            get => _format;
            set
            {
                _format = value;
                _sheet.NotifyChanged();
            }
        }

        /// <summary>A formula such as "=SUM(B2:B5)".</summary>
        public string Formula
        {
            get => _formula;
            set
            {
                _formula = value;
                _sheet.NotifyChanged();
            }
        }
    }

    /// <summary>The cells of a sheet (Sheet.Cells[row, col]) and its merged regions.</summary>
    public class CellStore
    {
        private readonly Sheet _sheet;
        private Dictionary<(int row, int col), Cell> _cells = new();
        private List<IRegion> _merges = new();

        internal CellStore(Sheet sheet)
        {
            _sheet = sheet;
        }

        public Cell this[int row, int col]
        {
            get
            {
                if (!_cells.TryGetValue((row, col), out var cell))
                {
                    _cells[(row, col)] = cell = new Cell(_sheet);
                }
                return cell;
            }
        }

        /// <summary>Shows the cells of region as one cell (the top left one).</summary>
        public void Merge(IRegion region)
        {
            _merges.RemoveAll(m => m.Top <= region.Bottom && region.Top <= m.Bottom && m.Left <= region.Right && region.Left <= m.Right);
            _merges.Add(region);
            _sheet.NotifyChanged();
        }

        /// <summary>The merged region the cell is in, or null.</summary>
        internal IRegion MergeAt(int row, int col) => _merges.FirstOrDefault(m => m.Contains(row, col));

        internal bool Exists(int row, int col) => _cells.ContainsKey((row, col));

        internal object Compute(string formula)
        {
            try
            {
                return BlazorDatasheet.Formula.Core.Interpreter.Evaluator.Evaluate(formula, (r, c) => Exists(r, c) ? this[r, c].Value : null);
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
            {
                return "#ERROR";
            }
        }

        internal void Remap(Func<int, int, (int row, int col)?> map, Func<IRegion, IRegion> mapRegion)
        {
            _cells = Sheet.Remap(_cells, map);
            _merges = _merges.Select(mapRegion).Where(m => m != null).ToList();
        }
    }

    /// <summary>Row headings (Sheet.Rows) and inserting/removing rows.</summary>
    public class RowInfoStore
    {
        private readonly Sheet _sheet;
        private Dictionary<int, string> _headings = new();

        internal RowInfoStore(Sheet sheet)
        {
            _sheet = sheet;
        }

        public void SetHeadings(int start, int end, string heading)
        {
            for (var r = start; r <= end; r++)
            {
                _headings[r] = heading;
            }
            _sheet.NotifyChanged();
        }

        public void InsertRowAt(int row, int count = 1) => _sheet.InsertRows(row, count);

        public void RemoveAt(int row, int count = 1) => _sheet.RemoveRows(row, count);

        /// <summary>The heading of the row, else its number from 1.</summary>
        internal string Heading(int row) => _headings.TryGetValue(row, out var h) ? h : (row + 1).ToString();

        internal void Remap(Func<int, int?> move) => _headings = _headings
            .Select(h => (to: move(h.Key), h.Value)).Where(h => h.to != null).ToDictionary(h => h.to.Value, h => h.Value);
    }

    /// <summary>Column headings and widths (Sheet.Columns) and inserting/removing columns.</summary>
    public class ColumnInfoStore
    {
        internal const double DefaultWidth = 105;
        private readonly Sheet _sheet;
        private Dictionary<int, string> _headings = new();
        private Dictionary<int, double> _widths = new();

        internal ColumnInfoStore(Sheet sheet)
        {
            _sheet = sheet;
        }

        public void SetHeadings(int start, int end, string heading)
        {
            for (var c = start; c <= end; c++)
            {
                _headings[c] = heading;
            }
            _sheet.NotifyChanged();
        }

        /// <summary>Width in px of the columns start..end.</summary>
        public void SetWidth(int start, int end, double width)
        {
            for (var c = start; c <= end; c++)
            {
                _widths[c] = width;
            }
            _sheet.NotifyChanged();
        }

        public void InsertAt(int col, int count = 1) => _sheet.InsertCols(col, count);

        public void RemoveAt(int col, int count = 1) => _sheet.RemoveCols(col, count);

        /// <summary>The heading of the column, else its letters (A, B, ... AA).</summary>
        internal string Heading(int col) => _headings.TryGetValue(col, out var h) ? h : Letters(col);

        internal double Width(int col) => _widths.TryGetValue(col, out var w) ? w : DefaultWidth;

        private static string Letters(int col)
        {
            var s = "";
            for (var n = col + 1; n > 0; n = (n - 1) / 26)
            {
                s = (char)('A' + (n - 1) % 26) + s;
            }
            return s;
        }

        internal void Remap(Func<int, int?> move)
        {
            _headings = _headings.Select(h => (to: move(h.Key), h.Value)).Where(h => h.to != null).ToDictionary(h => h.to.Value, h => h.Value);
            _widths = _widths.Select(w => (to: move(w.Key), w.Value)).Where(w => w.to != null).ToDictionary(w => w.to.Value, w => w.Value);
        }
    }

    /// <summary>The selected regions (Sheet.Selection); the last one is the active region.</summary>
    public class Selection
    {
        private readonly Sheet _sheet;
        private readonly List<IRegion> _regions = new();

        internal Selection(Sheet sheet)
        {
            _sheet = sheet;
        }

        public IRegion ActiveRegion => _regions.Count > 0 ? _regions[^1] : null;

        public IReadOnlyList<IRegion> Regions => _regions;

        /// <summary>The cell the active region started from (where typing goes).</summary>
        internal CellPosition? ActiveCell { get; private set; }

        internal void Set(int row, int col)
        {
            _regions.Clear();
            _regions.Add(new Region(row, col));
            ActiveCell = new CellPosition(row, col);
            _sheet.NotifyChanged();
        }

        /// <summary>The active region becomes the rectangle from the active cell to (row, col).</summary>
        internal void ExtendTo(int row, int col)
        {
            if (ActiveCell is not { } from)
            {
                Set(row, col);
                return;
            }
            _regions.Clear();
            _regions.Add(new Region(from.row, row, from.col, col));
            _sheet.NotifyChanged();
        }

        internal bool Contains(int row, int col) => _regions.Any(r => r.Contains(row, col));

        internal void Clear()
        {
            _regions.Clear();
            ActiveCell = null;
        }
    }
}
