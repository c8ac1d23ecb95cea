// Stand-in for BlazorDatasheet's formats (BlazorDatasheet.Core.Formats), not served: a cell's
// format (max length of its text, number format, read-only, alignment, background) and the
// conditional formats applied to a region (a color scale over the numbers in it).
using System.Drawing;
using System.Globalization;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.DataStructures.Geometry;

namespace BlazorDatasheet.Core.Formats
{
    public class CellFormat
    {
        public int? MaxLength { get; set; }
        /// <summary>.NET format of a number ("N4").</summary>
        public string StringFormat { get; set; }
        public bool? IsReadOnly { get; set; }
        /// <summary>css text-align ("right").</summary>
        public string TextAlign { get; set; }
        /// <summary>css color.</summary>
        public string BackgroundColor { get; set; }

        /// <summary>This format with the properties other sets laid over it.</summary>
        internal CellFormat With(CellFormat other) => other == null ? this : new CellFormat
        {
            MaxLength = other.MaxLength ?? MaxLength,
            StringFormat = other.StringFormat ?? StringFormat,
            IsReadOnly = other.IsReadOnly ?? IsReadOnly,
            TextAlign = other.TextAlign ?? TextAlign,
            BackgroundColor = other.BackgroundColor ?? BackgroundColor,
        };
    }

    /// <summary>A format computed from the numbers of a region.</summary>
    public abstract class ConditionalFormat
    {
        /// <summary>The css background for value, given the smallest and largest number of the
        /// region.</summary>
        internal abstract string Background(double value, double min, double max);
    }

    /// <summary>The conditional formats of a sheet (Sheet.ConditionalFormats).</summary>
    public class ConditionalFormatManager
    {
        private readonly Sheet _sheet;
        private List<(IRegion region, ConditionalFormat format)> _applied = new();

        internal ConditionalFormatManager(Sheet sheet)
        {
            _sheet = sheet;
        }

        public void Apply(IRegion region, ConditionalFormat format)
        {
            _applied.Add((region, format));
            _sheet.NotifyChanged();
        }

        /// <summary>The background the conditional formats give the cell, or null.</summary>
        internal string Background(int row, int col)
        {
            string background = null;
            foreach (var (region, format) in _applied)
            {
                if (!region.Contains(row, col) || Number(_sheet.Cells[row, col].Value) is not double value)
                {
                    continue;
                }
                var numbers = new List<double>();
                for (var r = region.Top; r <= region.Bottom; r++)
                {
                    for (var c = region.Left; c <= region.Right; c++)
                    {
                        if (Number(_sheet.Cells[r, c].Value) is double n)
                        {
                            numbers.Add(n);
                        }
                    }
                }
                background = format.Background(value, numbers.Min(), numbers.Max());
            }
            return background;
        }

        private static double? Number(object value) => value switch
        {
            null or string or bool or DateTime => null,
            IConvertible => Convert.ToDouble(value, CultureInfo.InvariantCulture),
            _ => null,
        };

        internal void Remap(Func<IRegion, IRegion> map) =>
            _applied = _applied.Select(a => (map(a.region), a.format)).Where(a => a.Item1 != null).ToList();
    }
}

namespace BlazorDatasheet.Core.Formats.DefaultConditionalFormats
{
    /// <summary>Backgrounds from one color (smallest number) to another (largest).</summary>
    public class NumberScaleConditionalFormat : ConditionalFormat
    {
        private readonly Color _low;
        private readonly Color _high;

        public NumberScaleConditionalFormat(Color low, Color high)
        {
            _low = low;
            _high = high;
        }

        internal override string Background(double value, double min, double max)
        {
            var t = max > min ? (value - min) / (max - min) : 0;
            int Mix(int a, int b) => (int)Math.Round(a + (b - a) * t);
            return $"rgb({Mix(_low.R, _high.R)},{Mix(_low.G, _high.G)},{Mix(_low.B, _high.B)})";
        }
    }
}
