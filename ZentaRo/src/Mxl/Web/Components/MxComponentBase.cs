using System.Globalization;
using BlazorComponent;
using Microsoft.AspNetCore.Components;

namespace Mxl.Web.Components
{
    /// <summary>
    /// Base of the app's Mx* wrapper components: they render plain HTML with the class names of the
    /// UI library (css/app.css styles them). A parameter a component doesn't use is absorbed into
    /// Attributes; what of it an HTML element can carry lands on its outer element.
    /// </summary>
    public abstract class MxComponentBase : ComponentBase
    {
        [Parameter] public string Class { get; set; }
        [Parameter] public string Style { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public IDictionary<string, object> Attributes { get; set; }

        /// <summary>
        /// The absorbed parameters an HTML element can carry: text, numbers, flags and event
        /// handlers (a menu's onclick); fragments and other objects are left out.
        /// </summary>
        protected IDictionary<string, object> HtmlAttributes => Attributes?
            .Where(a => a.Value is string or bool or int or long or double or decimal || (a.Value is not RenderFragment && a.Key.StartsWith("on", StringComparison.Ordinal)))
            .ToDictionary(a => a.Key, a => a.Value);

        /// <summary>
        /// A number is a size in px; other text ("50%", "auto") is taken as it is.
        /// </summary>
        protected static string Px(StringNumber value)
        {
            var text = $"{value}";
            if (text.Length == 0)
            {
                return null;
            }
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? text + "px" : text;
        }

        /// <summary>
        /// A color is either class names ("primary", "grey lighten-4") or a css color ("#EBF3FF").
        /// </summary>
        protected static string ColorClass(string color) => IsCssColor(color) ? null : color;

        protected static string ColorStyle(string color, string property = "background-color") => IsCssColor(color) ? $"{property}:{color};" : null;

        private static bool IsCssColor(string color) => color != null && (color.StartsWith('#') || color.StartsWith("rgb"));

        protected static string Classes(params string[] names) => string.Join(" ", names.Where(n => !string.IsNullOrWhiteSpace(n)));
    }
}
