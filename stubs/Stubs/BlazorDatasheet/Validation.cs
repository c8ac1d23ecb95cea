// Stand-in for BlazorDatasheet's validation (BlazorDatasheet.Core.Interfaces.IDataValidator and
// BlazorDatasheet.Core.Validation), not served. A validator per cell: a strict one turns an edit
// that fails it away (the cell keeps its value); a non-strict one lets it in and the cell shows as
// invalid. SourceValidator also gives a select cell its choices.
using System.Globalization;
using System.Text.RegularExpressions;
using BlazorDatasheet.Core.Interfaces;
using BlazorDatasheet.Formula.Core;
using BlazorDatasheet.Formula.Core.Interpreter;

namespace BlazorDatasheet.Core.Interfaces
{
    public interface IDataValidator
    {
        /// <summary>A failing value is turned away (true) or let in and marked (false).</summary>
        bool IsStrict { get; }

        string Message { get; }

        bool IsValid(CellValue value);
    }
}

namespace BlazorDatasheet.Core.Validation
{
    /// <summary>The value must be one of ValidationSource (or empty).</summary>
    public class SourceValidator : IDataValidator
    {
        public SourceValidator(List<string> validationSource, bool isStrict = true)
        {
            ValidationSource = validationSource ?? new List<string>();
            IsStrict = isStrict;
        }

        public List<string> ValidationSource { get; set; }
        public bool IsStrict { get; }
        public string Message => string.Join(", ", ValidationSource);

        public bool IsValid(CellValue value)
        {
            var text = Convert.ToString(value?.Data, CultureInfo.InvariantCulture);
            return string.IsNullOrEmpty(text) || ValidationSource.Contains(text);
        }
    }

    /// <summary>The value's text must match the pattern.</summary>
    public class RegexValidator : IDataValidator
    {
        private readonly Regex _regex;

        public RegexValidator(string pattern, bool isStrict = true)
        {
            _regex = new Regex(pattern);
            IsStrict = isStrict;
        }

        public bool IsStrict { get; }
        public string Message => _regex.ToString();

        public bool IsValid(CellValue value) => _regex.IsMatch(Convert.ToString(value?.Data, CultureInfo.InvariantCulture) ?? "");
    }

    /// <summary>The value must be a number (or empty).</summary>
    public class NumberValidator : IDataValidator
    {
        public NumberValidator(bool isStrict)
        {
            IsStrict = isStrict;
        }

        public bool IsStrict { get; }
        public string Message => "Number";

        public bool IsValid(CellValue value) => value?.Data switch
        {
            null => true,
            string s => s.Length == 0 || double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _),
            bool or DateTime => false,
            IConvertible => true,
            _ => false,
        };
    }

    /// <summary>
    /// The expression must be true with {0} standing for the value (a number), e.g.
    /// "({0} >= 400) AND {0} &lt;= 470". limits are the bounds named in the message; with
    /// allowEmpty an empty cell passes.
    /// </summary>
    public class ExpressionValidator : IDataValidator
    {
        private readonly string _expression;
        private readonly double[] _limits;
        private readonly bool _allowEmpty;

        public ExpressionValidator(string expression, bool isStrict = true, double[] limits = null, bool allowEmpty = false)
        {
            _expression = expression;
            IsStrict = isStrict;
            _limits = limits;
            _allowEmpty = allowEmpty;
        }

        public bool IsStrict { get; }

        public string Message => _limits is { Length: > 0 }
            ? string.Join(" - ", _limits.Select(l => l.ToString(CultureInfo.InvariantCulture)))
            : _expression;

        public bool IsValid(CellValue value)
        {
            var text = Convert.ToString(value?.Data, CultureInfo.InvariantCulture);
            if (string.IsNullOrWhiteSpace(text))
            {
                return _allowEmpty;
            }
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {
                return false;
            }
            try
            {
                var result = Evaluator.Evaluate(string.Format(CultureInfo.InvariantCulture, _expression, number), (_, _) => null);
                return result is bool b && b;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }

    /// <summary>The validators of each cell (Sheet.Validators).</summary>
    public class ValidationStore
    {
        private Dictionary<(int row, int col), List<IDataValidator>> _validators = new();
        private readonly Action _changed;

        internal ValidationStore(Action changed)
        {
            _changed = changed;
        }

        public void Add(int row, int col, IDataValidator validator)
        {
            if (validator == null)
            {
                return;
            }
            if (!_validators.TryGetValue((row, col), out var list))
            {
                _validators[(row, col)] = list = new List<IDataValidator>();
            }
            list.Add(validator);
            _changed();
        }

        public IReadOnlyList<IDataValidator> Get(int row, int col) =>
            _validators.TryGetValue((row, col), out var list) ? list : Array.Empty<IDataValidator>();

        /// <summary>False when a validator of the cell (only the strict ones if strictOnly) fails.</summary>
        internal bool IsValid(int row, int col, object data, bool strictOnly)
        {
            var value = new CellValue(data);
            return Get(row, col).All(v => (strictOnly && !v.IsStrict) || v.IsValid(value));
        }

        internal void Remap(Func<int, int, (int row, int col)?> map) => _validators = BlazorDatasheet.Core.Data.Sheet.Remap(_validators, map);
    }
}
