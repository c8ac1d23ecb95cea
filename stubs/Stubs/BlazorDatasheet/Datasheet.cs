// Stand-in for BlazorDatasheet's component (BlazorDatasheet.Datasheet), not served: shows its
// Sheet as an editable HTML table. Click selects (shift+click extends), double-click, Enter, F2 or
// typing edits a cell, Enter/leaving the input accepts (the page's InputBlur when it has one),
// Escape cancels, Delete clears the selection (the page's DeleteRegions when it has one), Ctrl+Z
// undoes. Boolean cells are checkboxes, select cells offer their SourceValidator's choices,
// button cells call the sheet's ButtonClick. Every edit lands in the Sheet and then the page's
// AfterCellEdit hears of it.
using System.Globalization;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Edit;
using BlazorDatasheet.Core.Validation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Stubs;

namespace BlazorDatasheet
{
    public class Datasheet : StubComponentBase, IDisposable
    {
        private const double RowHeadingWidth = 60;
        private Sheet _subscribed;
        private ElementReference _root;
        private ElementReference _editor;
        private bool _focusEditor;
        private bool _focusRoot;
        private int _renderQueued;

        [Parameter] public Sheet Sheet { get; set; }
        /// <summary>"default" or "dark".</summary>
        [Parameter] public string Theme { get; set; } = "default";
        /// <summary>Text of the corner above the row headings.</summary>
        [Parameter] public string IndexHeaderText { get; set; }
        [Parameter] public bool ShowColHeadings { get; set; } = true;
        [Parameter] public bool ShowRowHeadings { get; set; } = true;
        /// <summary>Headings stay in view while the table scrolls.</summary>
        [Parameter] public bool StickyHeadings { get; set; }
        /// <summary>Taken, not used: the whole sheet is always rendered.</summary>
        [Parameter] public int OverflowX { get; set; }

        protected override void OnParametersSet()
        {
            if (_subscribed != Sheet)
            {
                if (_subscribed != null)
                {
                    _subscribed.Changed -= OnSheetChanged;
                }
                _subscribed = Sheet;
                if (Sheet != null)
                {
                    Sheet.Changed += OnSheetChanged;
                }
            }
        }

        /// <summary>The sheet changed (maybe off the renderer's thread): one render for a burst.</summary>
        private void OnSheetChanged(object sender, EventArgs e)
        {
            if (Interlocked.Exchange(ref _renderQueued, 1) == 0)
            {
                _ = InvokeAsync(() =>
                {
                    _renderQueued = 0;
                    StateHasChanged();
                });
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (_focusEditor && Sheet?.Editor.IsEditing == true)
            {
                _focusEditor = false;
                await _editor.FocusAsync();
            }
            else if (_focusRoot)
            {
                _focusRoot = false;
                await _root.FocusAsync();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Sheet == null)
            {
                return;
            }
            var sheet = Sheet;
            var width = Enumerable.Range(0, sheet.NumCols).Sum(sheet.Columns.Width) + (ShowRowHeadings ? RowHeadingWidth : 0);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("ds-sheet", "ds-theme-" + (Theme ?? "default"), StickyHeadings ? "ds-sticky" : null, Class));
            builder.AddAttribute(2, "style", Style);
            builder.AddAttribute(3, "tabindex", "0");
            builder.AddAttribute(4, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDown));
            AddHtmlAttributes(builder, 6);
            builder.AddElementReferenceCapture(7, r => _root = r);
            builder.OpenElement(8, "table");
            builder.AddAttribute(9, "class", "ds-table");
            builder.AddAttribute(10, "style", FormattableString.Invariant($"width:{width}px;"));
            builder.OpenElement(11, "colgroup");
            if (ShowRowHeadings)
            {
                builder.OpenElement(12, "col");
                builder.AddAttribute(13, "style", FormattableString.Invariant($"width:{RowHeadingWidth}px"));
                builder.CloseElement();
            }
            for (var c = 0; c < sheet.NumCols; c++)
            {
                builder.OpenElement(14, "col");
                builder.AddAttribute(15, "style", FormattableString.Invariant($"width:{sheet.Columns.Width(c)}px"));
                builder.CloseElement();
            }
            builder.CloseElement();
            if (ShowColHeadings)
            {
                builder.OpenElement(16, "thead");
                builder.OpenElement(17, "tr");
                if (ShowRowHeadings)
                {
                    builder.OpenElement(18, "th");
                    builder.AddAttribute(19, "class", "ds-corner");
                    builder.AddContent(20, IndexHeaderText);
                    builder.CloseElement();
                }
                for (var c = 0; c < sheet.NumCols; c++)
                {
                    builder.OpenElement(21, "th");
                    builder.AddAttribute(22, "class", "ds-col-heading");
                    builder.AddContent(23, sheet.Columns.Heading(c));
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(24, "tbody");
            for (var r = 0; r < sheet.NumRows; r++)
            {
                builder.OpenElement(25, "tr");
                if (ShowRowHeadings)
                {
                    builder.OpenElement(26, "th");
                    builder.AddAttribute(27, "class", "ds-row-heading");
                    builder.AddContent(28, sheet.Rows.Heading(r));
                    builder.CloseElement();
                }
                for (var c = 0; c < sheet.NumCols; c++)
                {
                    BuildCell(builder, sheet, r, c);
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildCell(RenderTreeBuilder builder, Sheet sheet, int row, int col)
        {
            var merge = sheet.Cells.MergeAt(row, col);
            if (merge != null && (merge.Top != row || merge.Left != col))
            {
                return;
            }
            var cell = sheet.Cells.Exists(row, col) ? sheet.Cells[row, col] : null;
            var type = cell?.Type ?? "text";
            var value = cell?.Value;
            var format = cell?.Format;
            var readOnly = format?.IsReadOnly == true;
            var active = sheet.Selection.ActiveCell is { } a && a.row == row && a.col == col;
            var editing = sheet.Editor.IsEditing && sheet.Editor.EditRow == row && sheet.Editor.EditCol == col;
            var validators = sheet.Validators.Get(row, col);
            var invalid = validators.Count > 0 && !sheet.Validators.IsValid(row, col, value, strictOnly: false);
            var background = format?.BackgroundColor ?? sheet.ConditionalFormats.Background(row, col);

            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "class", Join("ds-cell", "ds-type-" + type, sheet.Selection.Contains(row, col) ? "ds-selected" : null,
                active ? "ds-active" : null, readOnly ? "ds-readonly" : null, invalid ? "ds-invalid" : null));
            builder.AddAttribute(2, "style", (format?.TextAlign != null ? $"text-align:{format.TextAlign};" : null) + (background != null ? $"background:{background};" : null));
            if (merge != null)
            {
                builder.AddAttribute(3, "rowspan", merge.Bottom - merge.Top + 1);
                builder.AddAttribute(4, "colspan", merge.Right - merge.Left + 1);
            }
            if (invalid)
            {
                builder.AddAttribute(5, "title", string.Join("; ", validators.Select(v => v.Message)));
            }
            builder.AddAttribute(6, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, e => MouseDown(row, col, e)));
            builder.AddAttribute(7, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => BeginEdit(row, col, null)));

            if (editing && Editable(type, false))
            {
                builder.OpenElement(9, "input");
                builder.AddAttribute(10, "class", "ds-editor");
                builder.AddAttribute(11, "value", sheet.Editor.EditValue);
                if (format?.MaxLength is int max)
                {
                    builder.AddAttribute(12, "maxlength", max);
                }
                builder.AddAttribute(13, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => sheet.Editor.EditValue = e.Value?.ToString()));
                builder.AddAttribute(14, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => EditorKey(sheet, e)));
                builder.AddEventStopPropagationAttribute(15, "onkeydown", true);
                builder.AddAttribute(16, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, () => EditorBlur(sheet, row, col)));
                builder.AddElementReferenceCapture(17, r => _editor = r);
                builder.CloseElement();
            }
            else if (type == "boolean")
            {
                builder.OpenElement(18, "input");
                builder.AddAttribute(19, "type", "checkbox");
                builder.AddAttribute(20, "checked", ToBool(value));
                builder.AddAttribute(21, "disabled", readOnly);
                builder.AddAttribute(22, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => sheet.SetValueFromUserAsync(row, col, e.Value is bool b && b)));
                builder.CloseElement();
            }
            else if (type == "button")
            {
                builder.OpenElement(23, "button");
                builder.AddAttribute(24, "type", "button");
                builder.AddAttribute(25, "class", "ds-button");
                builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => sheet.ButtonClick?.Invoke(row, col) ?? Task.CompletedTask));
                builder.AddContent(27, Display(value, format));
                builder.CloseElement();
            }
            else if (type == "select" && active && !readOnly)
            {
                var text = Editor.Text(value);
                builder.OpenElement(28, "select");
                builder.AddAttribute(29, "class", "ds-select");
                builder.AddAttribute(30, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => sheet.SetValueFromUserAsync(row, col, e.Value?.ToString())));
                builder.AddAttribute(31, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, () => { }));
                builder.AddEventStopPropagationAttribute(32, "onkeydown", true);
                var choices = validators.OfType<SourceValidator>().SelectMany(v => v.ValidationSource).Distinct().ToList();
                if (!choices.Contains(text))
                {
                    choices.Insert(0, text);
                }
                foreach (var choice in choices)
                {
                    builder.OpenElement(33, "option");
                    builder.AddAttribute(34, "value", choice);
                    builder.AddAttribute(35, "selected", choice == text);
                    builder.AddContent(36, choice);
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            else
            {
                builder.AddContent(37, Display(value, format));
            }
            builder.CloseElement();
        }

        private static bool Editable(string type, bool readOnly) => !readOnly && type is not ("boolean" or "button" or "select");

        private static bool ToBool(object value) => value switch
        {
            bool b => b,
            string s => bool.TryParse(s, out var b) && b,
            _ => false,
        };

        private static string Display(object value, Core.Formats.CellFormat format)
        {
            if (format?.StringFormat is string f)
            {
                if (value is IFormattable number and not DateTime)
                {
                    return number.ToString(f, CultureInfo.InvariantCulture);
                }
                if (value is string s && decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out var d))
                {
                    return d.ToString(f, CultureInfo.InvariantCulture);
                }
            }
            return Editor.Text(value);
        }

        private async Task MouseDown(int row, int col, MouseEventArgs e)
        {
            if (e.Button != 0)
            {
                return;
            }
            var sheet = Sheet;
            if (sheet.Editor.IsEditing)
            {
                if (sheet.Editor.EditRow == row && sheet.Editor.EditCol == col)
                {
                    return;
                }
                await sheet.Editor.LeaveAsync();
            }
            if (e.ShiftKey)
            {
                sheet.Selection.ExtendTo(row, col);
            }
            else
            {
                sheet.Selection.Set(row, col);
            }
        }

        private void BeginEdit(int row, int col, string text)
        {
            var sheet = Sheet;
            var cell = sheet.Cells.Exists(row, col) ? sheet.Cells[row, col] : null;
            if (!Editable(cell?.Type ?? "text", cell?.Format?.IsReadOnly == true))
            {
                return;
            }
            sheet.Selection.Set(row, col);
            sheet.Editor.BeginEdit(row, col, text);
            _focusEditor = true;
        }

        private async Task EditorKey(Sheet sheet, KeyboardEventArgs e)
        {
            switch (e.Key)
            {
                case "Enter":
                    var (row, col) = (sheet.Editor.EditRow, sheet.Editor.EditCol);
                    await sheet.Editor.LeaveAsync();
                    if (!sheet.Editor.IsEditing && row + 1 < sheet.NumRows)
                    {
                        sheet.Selection.Set(row + 1, col);
                    }
                    _focusRoot = true;
                    break;
                case "Escape":
                    sheet.Editor.CancelEdit();
                    _focusRoot = true;
                    break;
            }
        }

        private async Task EditorBlur(Sheet sheet, int row, int col)
        {
            if (sheet.Editor.IsEditing && sheet.Editor.EditRow == row && sheet.Editor.EditCol == col)
            {
                await sheet.Editor.LeaveAsync();
            }
        }

        private async Task OnKeyDown(KeyboardEventArgs e)
        {
            var sheet = Sheet;
            if (sheet == null || sheet.Editor.IsEditing)
            {
                return;
            }
            // Only undo is bound here. The library's Datasheet also handles redo, copy and paste.
            if ((e.CtrlKey || e.MetaKey) && e.Key is "z" or "Z")
            {
                await sheet.Commands.UndoAsync();
                return;
            }
            if (sheet.Selection.ActiveCell is not { } at)
            {
                return;
            }
            switch (e.Key)
            {
                case "Delete":
                case "Backspace":
                    await DeleteSelection(sheet);
                    return;
                case "Enter":
                case "F2":
                    BeginEdit(at.row, at.col, null);
                    return;
                case "ArrowUp":
                    Move(sheet, at.row - 1, at.col);
                    return;
                case "ArrowDown":
                    Move(sheet, at.row + 1, at.col);
                    return;
                case "ArrowLeft":
                    Move(sheet, at.row, at.col - 1);
                    return;
                case "ArrowRight":
                    Move(sheet, at.row, at.col + 1);
                    return;
            }
            if (e.Key is { Length: 1 } && !e.CtrlKey && !e.MetaKey && !e.AltKey)
            {
                BeginEdit(at.row, at.col, e.Key);
            }
        }

        private static void Move(Sheet sheet, int row, int col)
        {
            if (row >= 0 && col >= 0 && row < sheet.NumRows && col < sheet.NumCols)
            {
                sheet.Selection.Set(row, col);
            }
        }

        /// <summary>Delete: the page's DeleteRegions when it has one, else the selected cells that
        /// can be edited become empty.</summary>
        private static async Task DeleteSelection(Sheet sheet)
        {
            var regions = sheet.Selection.Regions.ToList();
            if (sheet.Editor.DeleteRegions != null)
            {
                await sheet.Editor.DeleteRegions(regions);
                return;
            }
            foreach (var region in regions)
            {
                for (var r = region.Top; r <= region.Bottom; r++)
                {
                    for (var c = region.Left; c <= region.Right; c++)
                    {
                        if (!sheet.Cells.Exists(r, c))
                        {
                            continue;
                        }
                        var cell = sheet.Cells[r, c];
                        if (cell.Value != null && Editable(cell.Type, cell.Format?.IsReadOnly == true))
                        {
                            await sheet.SetValueFromUserAsync(r, c, null);
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            if (_subscribed != null)
            {
                _subscribed.Changed -= OnSheetChanged;
            }
        }
    }
}
