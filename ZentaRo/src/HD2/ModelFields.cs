using System.Globalization;
using System.Reflection;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.HD2
{
    /// <summary>
    /// The fields of an HD2 model class that the HD2 pages show: the named properties, or else
    /// each string, bool or number property that carries a ByteField (what the radio holds) but
    /// the entry numbers (IsIndex), which the Cps gives from the entry's place in its list.
    /// </summary>
    public static class ModelFields
    {
        private static readonly Type[] Simple = [typeof(string), typeof(bool), typeof(int), typeof(double)];

        public static PropertyInfo[] Of(Type type, string[] names) => names != null
            ? names.Select(type.GetProperty).ToArray()
            : type.GetProperties().Where(p => p.CanWrite && p.GetCustomAttributes<ByteFieldAttribute>().Any(f => !f.IsIndex) && Simple.Contains(TypeOf(p))).ToArray();

        /// <summary>The channels a zone or scan can hold: each channel with a frequency (not VFO).</summary>
        public static List<AreaChannelType> Channels() => (CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable["HD2_ChannelData"] as List<HD2_Channel>)?
            .Where(c => !c.IsVFOCH && c.ReciverFre != null).Select(c => new AreaChannelType { Id = c.ChNum, Name = c.ChannelSheetName }).ToList() ?? new();

        /// <summary>
        /// The characters an ASCII text field holds (its byte length); null for others and for a
        /// field of several layouts (an encryption key is ASCII in one, hex in another).
        /// </summary>
        public static int? MaxLength(PropertyInfo p) => p.GetCustomAttributes<ByteFieldAttribute>().ToList() is [{ Encoding: EncodingType.ASCII } field] ? field.ByteLen : null;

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
