// Stand-in for MASA Blazor's base package (BlazorComponent.I18n), not served: reads an i18n JSON
// table into key -> text, nested objects giving dotted keys.
using System.Text.Json;

namespace BlazorComponent.I18n
{
    public static class I18nReader
    {
        public static Dictionary<string, string> Read(string json)
        {
            var map = new Dictionary<string, string>();
            using var doc = JsonDocument.Parse(json);
            Flatten(doc.RootElement, null, map);
            return map;
        }

        private static void Flatten(JsonElement e, string prefix, Dictionary<string, string> map)
        {
            if (e.ValueKind == JsonValueKind.Object)
            {
                foreach (var p in e.EnumerateObject())
                {
                    Flatten(p.Value, prefix == null ? p.Name : prefix + "." + p.Name, map);
                }
            }
            else if (prefix != null)
            {
                map[prefix] = e.ValueKind == JsonValueKind.String ? e.GetString() : e.ToString();
            }
        }
    }
}
