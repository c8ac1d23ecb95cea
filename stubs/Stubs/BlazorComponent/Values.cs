// Stand-in for the value types of MASA Blazor's base package (BlazorComponent), not served:
// StringNumber (a size: a number or a css text), StringBoolean (a rule's result: true/false or
// an error text) and StringEnum<T> (an enum member or a text). Written from the callers: casts
// and implicit conversions from int/bool/string/enum, text via ToString().
using System.Globalization;

namespace BlazorComponent
{
    public sealed class StringNumber : IEquatable<StringNumber>
    {
        public StringNumber(object value)
        {
            Value = value;
        }

        /// <summary>An int, a double or a string.</summary>
        public object Value { get; }

        public static implicit operator StringNumber(int value) => new(value);

        public static implicit operator StringNumber(double value) => new(value);

        public static implicit operator StringNumber(string value) => value == null ? null : new(value);

        /// <summary>The number as invariant text ("200", "1.5"), or the text itself.</summary>
        public override string ToString() => Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "";

        /// <summary>A css length: a number (or numeric text) gets the unit, other text ("50%",
        /// "auto") stays as it is.</summary>
        public string ToUnit(string unit = "px")
        {
            var text = ToString();
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? text + unit : text;
        }

        public bool Equals(StringNumber other) => other is not null && ToString() == other.ToString();

        public override bool Equals(object obj) => obj is StringNumber other && Equals(other);

        public override int GetHashCode() => ToString().GetHashCode();
    }

    public sealed class StringBoolean
    {
        public StringBoolean(object value)
        {
            Value = value;
        }

        /// <summary>A bool or a string.</summary>
        public object Value { get; }

        public static implicit operator StringBoolean(bool value) => new(value);

        public static implicit operator StringBoolean(string value) => value == null ? null : new(value);

        /// <summary>"True"/"False" for a bool, else the text.</summary>
        public override string ToString() => Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "";
    }

    public sealed class StringEnum<TEnum> where TEnum : struct, Enum
    {
        public StringEnum(object value)
        {
            Value = value;
        }

        /// <summary>A member of TEnum or a string.</summary>
        public object Value { get; }

        public static implicit operator StringEnum<TEnum>(TEnum value) => new(value);

        public static implicit operator StringEnum<TEnum>(string value) => value == null ? null : new(value);

        /// <summary>The member's name ("Baseline") or the text.</summary>
        public override string ToString() => Value?.ToString() ?? "";
    }
}
