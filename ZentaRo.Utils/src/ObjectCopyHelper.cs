/*
 * Shallow copy of public read-write instance property values from one object to another of the
 * same type, skipping names in an optional list. Each type's property list is reflected once and
 * kept in a static dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZentaRo.Utils
{
    public class ObjectCopyHelper
    {
        /// <summary>
        /// 复制对象属性值，支持排除指定属性
        /// </summary>
        /// <typeparam name="T">对象类型</typeparam>
        /// <param name="target">目标对象</param>
        /// <param name="source">源对象</param>
        /// <param name="exclude">排除的属性名称（可选）</param>
        public static void CopyValues<T>(T target, T source, IEnumerable<string> exclude = null)
        {
            if (target == null || source == null) return;

            var type = typeof(T);
            // The cache is keyed by T, the static type, so properties that exist only on a derived
            // runtime type are not copied.
            if (!_cache.TryGetValue(type, out var props))
            {
                props = [.. type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.CanWrite)];
                _cache[type] = props;
            }

            // Exclusions ignore case: "name" skips a property called Name.
            var excludeSet = exclude != null ? new HashSet<string>(exclude, StringComparer.OrdinalIgnoreCase) : null;

            foreach (var p in props)
            {
                if (excludeSet != null && excludeSet.Contains(p.Name)) continue;
                // References are copied as they are, so target and source then share nested
                // objects and collections.
                var val = p.GetValue(source);
                p.SetValue(target, val);
            }
        }

        private static readonly Dictionary<Type, PropertyInfo[]> _cache = [];
    }
}
