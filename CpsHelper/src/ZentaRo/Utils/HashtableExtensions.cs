using System.Collections;
using Newtonsoft.Json.Linq;

namespace ZentaRo.Utils
{
    /// <summary>
    /// Extension form of CommUtil.GetItem (table.GetItem&lt;T&gt;(key, json)).
    /// </summary>
    public static class HashtableExtensions
    {
        public static Hashtable GetItem<T>(this Hashtable table, string key, JObject jObject)
        {
            return CommUtil.GetItem<T>(table, key, jObject);
        }
    }
}
