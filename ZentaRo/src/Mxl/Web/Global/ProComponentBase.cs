using Microsoft.AspNetCore.Components;

namespace Mxl.Web.Global
{
    /// <summary>
    /// Base of the app's pages and dialogs: T(key) gives the text of a translation key in the
    /// current language (the key itself when no table holds it). MainLayout cascades
    /// "CultureName", so a language switch renders the pages again in the new language.
    /// </summary>
    public abstract class ProComponentBase : ComponentBase
    {
        [Inject]
        private BlazorComponent.I18n.I18n I18n { get; set; }

        [CascadingParameter(Name = "CultureName")]
        private string CultureName { get; set; }

        public string T(string key)
        {
            return I18n.T(key);
        }

        /// <summary>The lowest number no entry holds: a new list entry's slot in the Cps's layout.</summary>
        protected static int Free(IEnumerable<int?> used) => Enumerable.Range(0, int.MaxValue).First(n => !used.Contains(n));

        /// <summary>
        /// The option's position, or the stored value when FindIndex found none (-1), so no -1 is
        /// stored for text that matches no option.
        /// </summary>
        protected static int? KeepIndex(int found, int? current) => found >= 0 ? found : current;
    }
}
