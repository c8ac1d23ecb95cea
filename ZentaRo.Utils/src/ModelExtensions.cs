/*
 * Display helpers: find an option's name by Id in a ComBoboxType list, turn a bool into a
 * translated Yes or No, and list the properties that carry a given attribute.
 */
using ZentaRo.Model.VM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZentaRo.Utils
{
    public static class ModelExtensions
    {
        public static string GetDisplayName<T>(
            this T? propertyValue,
            IEnumerable<ComBoboxType> sourceList) where T : struct
        {
            if (sourceList == null || !propertyValue.HasValue)
                return string.Empty;

            // Equals works on boxed values, so for numeric and enum types an Id matches only a
            // value of the same type. No match gives an empty string.
            return sourceList.FirstOrDefault(k => k.Id.HasValue && k.Id.Equals(propertyValue))?.Name ?? string.Empty;
        }

        public static string GetBooleanDisplayName(
    this bool value,
    Func<string,string> translator)
        {
            // The translator receives the keys "No" and "Yes".
            if (!value)
                return translator("No");

            return translator("Yes");
        }

        /// <summary>
        /// The public properties of the type that carry the attribute TAttribute.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetPropertiesWithAttribute<TAttribute>(this Type type) where TAttribute : Attribute
        {
            // GetProperties with no flags returns public static properties as well as instance
            // ones.
            return type.GetProperties().Where(p => p.IsDefined(typeof(TAttribute), true));
        }
    }
}
