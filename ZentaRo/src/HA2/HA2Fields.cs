using System.Collections;
using System.Globalization;
using System.Reflection;

namespace ZentaRo.Pages.HA2
{
    /// <summary>
    /// The fields an HA2 page shows of its model class: each property the Cps packs (a bool,
    /// number or text with a setter), leaving out the text forms of other fields (XName, XStr
    /// beside X; AreaChannels and ChannelMembers beside the channel lists the sheet's drawer picks,
    /// which the Cps neither reads nor writes) and the edit marks (IsEdit, ErrorMessage, Index). A field with an option list shows the option at the
    /// position of its value.
    /// </summary>
    public static class HA2Fields
    {
        private static readonly Type[] Kinds = { typeof(bool), typeof(int), typeof(decimal), typeof(string) };

        public static List<PropertyInfo> Of(Type type)
        {
            var names = type.GetProperties().Select(p => p.Name).ToHashSet();
            return type.GetProperties()
                .Where(p => p.CanWrite && Kinds.Contains(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType))
                .Where(p => !new[] { "Name", "Str" }.Any(s => p.Name.EndsWith(s) && names.Contains(p.Name[..^s.Length])))
                .Where(p => p.Name is not ("IsEdit" or "ErrorMessage" or "Index" or "AreaChannels" or "ChannelMembers"))
                .ToList();
        }

        public static bool IsBool(PropertyInfo p) => (Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType) == typeof(bool);

        public static bool IsNumber(PropertyInfo p) => !IsBool(p) && p.PropertyType != typeof(string);

        public static string Text(PropertyInfo p, object model, IList options)
        {
            var value = p.GetValue(model);
            return options != null && value is int i && i >= 0 && i < options.Count
                ? options[i].ToString()
                : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets the field from the text shown (an option's text when it has options); a text that
        /// is no value of the field's type leaves it as it was.
        /// </summary>
        public static void SetText(PropertyInfo p, object model, IList options, string text)
        {
            if (options != null)
            {
                var i = options.Cast<object>().Select(o => o.ToString()).ToList().IndexOf(text);
                if (i >= 0) p.SetValue(model, i);
                return;
            }
            var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            if (type == typeof(string)) p.SetValue(model, text);
            else if (string.IsNullOrEmpty(text) && type != p.PropertyType) p.SetValue(model, null);
            else if (type == typeof(int) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n)) p.SetValue(model, n);
            else if (type == typeof(decimal) && decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var d)) p.SetValue(model, d);
            else if (type == typeof(bool) && bool.TryParse(text, out var b)) p.SetValue(model, b);
        }
    }
}
