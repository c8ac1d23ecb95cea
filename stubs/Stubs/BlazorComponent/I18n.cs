// Stand-in for MASA Blazor's base package translation service (BlazorComponent.I18n), not
// served. Tables come from AddMasaBlazor(...).AddI18n(...) (culture -> key -> text); one I18n per
// browser tab (scoped) holds the current culture. T(key) reads the current table, then the
// fallback culture's table (Locale), else gives the key itself.
using System.Globalization;

namespace BlazorComponent.I18n
{
    public class I18n
    {
        private readonly I18nTables _tables;
        private readonly Locale _locale;

        internal I18n(I18nTables tables, Locale locale)
        {
            _tables = tables;
            _locale = locale;
            var first = locale?.Current ?? _tables.Cultures.FirstOrDefault() ?? CultureInfo.CurrentUICulture.Name;
            Culture = CultureInfo.GetCultureInfo(first);
        }

        public CultureInfo Culture { get; private set; }

        /// <summary>The cultures that have a table, in the order they were added.</summary>
        public IEnumerable<CultureInfo> SupportedCultures => _tables.Cultures.Select(CultureInfo.GetCultureInfo).ToList();

        /// <summary>Raised after SetCulture changed the culture.</summary>
        public event EventHandler<CultureInfo> CultureChanged;

        public void SetCulture(CultureInfo culture)
        {
            if (culture == null || culture.Name == Culture.Name)
            {
                return;
            }
            Culture = culture;
            CultureChanged?.Invoke(this, culture);
        }

        public string T(string key)
        {
            if (key == null)
            {
                return null;
            }
            if (_tables.TryGet(Culture.Name, key, out var text))
            {
                return text;
            }
            if (_locale?.Fallback != null && _tables.TryGet(_locale.Fallback, key, out text))
            {
                return text;
            }
            return key;
        }
    }

    /// <summary>The translation tables of the whole program (one instance).</summary>
    internal class I18nTables
    {
        private readonly List<string> _cultures = new();
        private readonly Dictionary<string, Dictionary<string, string>> _tables = new(StringComparer.OrdinalIgnoreCase);

        public IReadOnlyList<string> Cultures
        {
            get
            {
                lock (_tables)
                {
                    return _cultures.ToList();
                }
            }
        }

        /// <summary>Adds a culture's table; keys already there for that culture are replaced.</summary>
        public void Add(string culture, IDictionary<string, string> table)
        {
            if (culture == null || table == null)
            {
                return;
            }
            lock (_tables)
            {
                if (!_tables.TryGetValue(culture, out var map))
                {
                    _tables[culture] = map = new Dictionary<string, string>();
                    _cultures.Add(culture);
                }
                foreach (var (key, text) in table)
                {
                    map[key] = text;
                }
            }
        }

        public bool TryGet(string culture, string key, out string text)
        {
            lock (_tables)
            {
                text = null;
                return _tables.TryGetValue(culture, out var map) && map.TryGetValue(key, out text);
            }
        }
    }
}
