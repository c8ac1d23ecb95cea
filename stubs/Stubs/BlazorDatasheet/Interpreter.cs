// Stand-in for BlazorDatasheet's formula interpreter (BlazorDatasheet.Formula.Core.Interpreter),
// not served: evaluates the formulas and validation expressions the pages write: numbers, text in
// quotes, cell references (B2), SUM(range/values), + - * /, comparisons (= <> < <= > >=), AND, OR,
// parentheses. The result is a double, a bool or a string.
using System.Globalization;

namespace BlazorDatasheet.Formula.Core.Interpreter
{
    internal sealed class Evaluator
    {
        private readonly string _text;
        private readonly Func<int, int, object> _cell;
        private int _pos;

        private Evaluator(string text, Func<int, int, object> cell)
        {
            _text = text;
            _cell = cell;
        }

        /// <summary>Evaluates text (a leading '=' is skipped); cell gives the value at (row, col).</summary>
        public static object Evaluate(string text, Func<int, int, object> cell)
        {
            var e = new Evaluator(text.TrimStart().TrimStart('='), cell);
            var value = e.Or();
            e.Skip();
            if (e._pos < e._text.Length)
            {
                throw new FormatException($"Unexpected '{e._text[e._pos]}' in {text}");
            }
            return value;
        }

        private object Or()
        {
            var left = And();
            while (Word("OR"))
            {
                var right = And();
                left = Bool(left) | Bool(right);
            }
            return left;
        }

        private object And()
        {
            var left = Compare();
            while (Word("AND"))
            {
                var right = Compare();
                left = Bool(left) & Bool(right);
            }
            return left;
        }

        private object Compare()
        {
            var left = Add();
            foreach (var op in new[] { ">=", "<=", "<>", "!=", "==", "=", ">", "<" })
            {
                if (Symbol(op))
                {
                    var right = Add();
                    var c = left is string || right is string
                        ? string.Compare(Text(left), Text(right), StringComparison.OrdinalIgnoreCase)
                        : Number(left).CompareTo(Number(right));
                    return op switch
                    {
                        ">=" => c >= 0,
                        "<=" => c <= 0,
                        "<>" or "!=" => c != 0,
                        "=" or "==" => c == 0,
                        ">" => c > 0,
                        _ => c < 0,
                    };
                }
            }
            return left;
        }

        private object Add()
        {
            var left = Multiply();
            while (true)
            {
                if (Symbol("+"))
                {
                    left = Number(left) + Number(Multiply());
                }
                else if (Symbol("-"))
                {
                    left = Number(left) - Number(Multiply());
                }
                else
                {
                    return left;
                }
            }
        }

        private object Multiply()
        {
            var left = Unary();
            while (true)
            {
                if (Symbol("*"))
                {
                    left = Number(left) * Number(Unary());
                }
                else if (Symbol("/"))
                {
                    left = Number(left) / Number(Unary());
                }
                else
                {
                    return left;
                }
            }
        }

        private object Unary() => Symbol("-") ? -Number(Unary()) : Primary();

        private object Primary()
        {
            Skip();
            if (Symbol("("))
            {
                var inner = Or();
                Expect(")");
                return inner;
            }
            if (_pos < _text.Length && _text[_pos] == '"')
            {
                var end = _text.IndexOf('"', _pos + 1);
                if (end < 0)
                {
                    throw new FormatException("Unclosed text in " + _text);
                }
                var s = _text.Substring(_pos + 1, end - _pos - 1);
                _pos = end + 1;
                return s;
            }
            if (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.'))
            {
                var start = _pos;
                while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.'))
                {
                    _pos++;
                }
                return double.Parse(_text.AsSpan(start, _pos - start), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            var name = Name();
            if (name.Length == 0)
            {
                throw new FormatException("Expected a value in " + _text);
            }
            if (Symbol("("))
            {
                var values = new List<object>();
                if (!Symbol(")"))
                {
                    do
                    {
                        values.AddRange(Argument());
                    }
                    while (Symbol(","));
                    Expect(")");
                }
                // Only SUM is known here, and any other function name throws. BlazorDatasheet's
                // interpreter supplies many built-in functions.
                return name.ToUpperInvariant() switch
                {
                    "SUM" => values.Where(v => v != null && v is not string).Sum(Number),
                    _ => throw new FormatException("Unknown function " + name),
                };
            }
            if (name.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (name.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            var (row, col) = Reference(name);
            return Value(_cell(row, col));
        }

        /// <summary>A function argument: a range (B2:B5) gives all its cells.</summary>
        private IEnumerable<object> Argument()
        {
            Skip();
            var save = _pos;
            var name = Name();
            if (name.Length > 0 && Symbol(":"))
            {
                var (r1, c1) = Reference(name);
                Skip();
                var (r2, c2) = Reference(Name());
                var cells = new List<object>();
                for (var r = Math.Min(r1, r2); r <= Math.Max(r1, r2); r++)
                {
                    for (var c = Math.Min(c1, c2); c <= Math.Max(c1, c2); c++)
                    {
                        cells.Add(Value(_cell(r, c)));
                    }
                }
                return cells;
            }
            _pos = save;
            return new[] { Or() };
        }

        /// <summary>
        /// A reference is read as letters then digits. An absolute reference such as $B$2, which
        /// BlazorDatasheet accepts, fails here because Name() stops at '$'.
        /// </summary>
        private static (int row, int col) Reference(string name)
        {
            var i = 0;
            var col = 0;
            while (i < name.Length && char.IsLetter(name[i]))
            {
                col = col * 26 + (char.ToUpperInvariant(name[i]) - 'A' + 1);
                i++;
            }
            if (i == 0 || i == name.Length || !int.TryParse(name.AsSpan(i), out var row))
            {
                throw new FormatException("Not a cell reference: " + name);
            }
            return (row - 1, col - 1);
        }

        private static object Value(object v) => v switch
        {
            null => null,
            bool or string => v,
            DateTime d => d.ToOADate(),
            IConvertible => Convert.ToDouble(v, CultureInfo.InvariantCulture),
            _ => v.ToString(),
        };

        private static double Number(object v) => v switch
        {
            null => 0,
            bool b => b ? 1 : 0,
            string s => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture),
            _ => Convert.ToDouble(v, CultureInfo.InvariantCulture),
        };

        private static bool Bool(object v) => v is bool b ? b : Number(v) != 0;

        private static string Text(object v) => Convert.ToString(v, CultureInfo.InvariantCulture) ?? "";

        private string Name()
        {
            Skip();
            var start = _pos;
            while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_'))
            {
                _pos++;
            }
            return _text.Substring(start, _pos - start);
        }

        private bool Word(string word)
        {
            Skip();
            if (string.Compare(_text, _pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                && (_pos + word.Length == _text.Length || !char.IsLetterOrDigit(_text[_pos + word.Length])))
            {
                _pos += word.Length;
                return true;
            }
            return false;
        }

        private bool Symbol(string symbol)
        {
            Skip();
            if (string.CompareOrdinal(_text, _pos, symbol, 0, symbol.Length) == 0)
            {
                _pos += symbol.Length;
                return true;
            }
            return false;
        }

        private void Expect(string symbol)
        {
            if (!Symbol(symbol))
            {
                throw new FormatException($"Expected '{symbol}' in {_text}");
            }
        }

        private void Skip()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
            {
                _pos++;
            }
        }
    }
}
