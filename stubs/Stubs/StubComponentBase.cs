// Shared base of the stand-in components in this library (not part of any outside library):
// Class/Style on the outer element, and any parameter a component has no use for is absorbed
// (CaptureUnmatchedValues); the plain HTML attributes and event handlers among them land on the
// outer element.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Stubs
{
    public abstract class StubComponentBase : ComponentBase
    {
        [Parameter] public string Class { get; set; }
        [Parameter] public string Style { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

        /// <summary>Writes the absorbed attributes that an HTML element can carry (text, numbers,
        /// flags, event handlers); other values (fragments, objects) are left out.</summary>
        protected void AddHtmlAttributes(RenderTreeBuilder builder, int sequence)
        {
            if (Attributes == null)
            {
                return;
            }
            foreach (var (name, value) in Attributes)
            {
                if (value is string or bool or int or long or double or decimal || (value is not RenderFragment && name.StartsWith("on", StringComparison.Ordinal)))
                {
                    builder.AddAttribute(sequence, name, value);
                }
            }
        }

        protected static string Join(params string[] names) => string.Join(" ", names.Where(n => !string.IsNullOrWhiteSpace(n)).Select(n => n.Trim()));

        /// <summary>A color is either class names ("primary", "grey lighten-4") or a css color.</summary>
        protected static bool IsCssColor(string color) => color != null && (color.StartsWith('#') || color.StartsWith("rgb", StringComparison.Ordinal));

        protected static string ColorClass(string color) => IsCssColor(color) ? null : color;

        protected static string ColorStyle(string color, string property = "background-color") => IsCssColor(color) ? $"{property}:{color};" : null;
    }
}
