// Stand-in for small types of MASA Blazor's base package (BlazorComponent), not served: the
// enums with the members the pages name, the number-input limits, the props a menu/drawer
// activator gets, and the locale pair given to AddMasaBlazor.
namespace BlazorComponent
{
    public enum AlignTypes
    {
        Baseline,
        Center,
        End,
    }

    public enum AlertTypes
    {
        Success,
        Info,
        Warning,
        Error,
    }

    public enum JustifyTypes
    {
        Center,
        End,
    }

    /// <summary>Limits of a number input (min/max/step attributes).</summary>
    public class TextFieldNumberProperty
    {
        public decimal? Min { get; set; }
        public decimal? Max { get; set; }
        public decimal? Step { get; set; }
    }

    /// <summary>What an activator fragment puts on the element that opens its menu/drawer.</summary>
    public class ActivatorProps
    {
        public ActivatorProps(IDictionary<string, object> attrs)
        {
            Attrs = attrs;
        }

        public IDictionary<string, object> Attrs { get; set; }
    }

    /// <summary>The current language and the one whose table is read when a key is missing.</summary>
    public class Locale
    {
        public Locale(string current, string fallback = null)
        {
            Current = current;
            Fallback = fallback;
        }

        public string Current { get; set; }
        public string Fallback { get; set; }
    }
}
