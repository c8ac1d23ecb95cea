using System.Globalization;
using System.Reflection;
using ZentaRo.Model.Attribute;

namespace ZentaRo.Pages.HD2
{
    /// <summary>
    /// The fields of an HD2 model class that the HD2 pages show: the named properties, or else
    /// each string, bool or number property that carries a ByteField (what the radio holds).
    /// </summary>
    public static class ModelFields
    {
        private static readonly Type[] Simple = [typeof(string), typeof(bool), typeof(int), typeof(double)];

        public static PropertyInfo[] Of(Type type, string[] names) => names != null
            ? names.Select(type.GetProperty).ToArray()
            : type.GetProperties().Where(p => p.CanWrite && p.IsDefined(typeof(ByteFieldAttribute)) && Simple.Contains(TypeOf(p))).ToArray();

        public static Type TypeOf(PropertyInfo p) => Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;

        /// <summary>
        /// Sets the property from a cell's or input's value; false (the model unchanged) when the
        /// text is no value of the property's type. An empty text clears a number.
        /// </summary>
        public static bool TrySet(object model, PropertyInfo p, object value)
        {
            try
            {
                var type = TypeOf(p);
                p.SetValue(model, value is null || (value is "" && type != typeof(string)) ? null : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
                return true;
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
            {
                return false;
            }
        }
    }
}
