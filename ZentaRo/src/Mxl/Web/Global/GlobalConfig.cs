using System.Globalization;

namespace Mxl.Web.Global
{
    /// <summary>
    /// The language of one browser tab (scoped): setting Culture switches the translation table
    /// that T(key) reads.
    /// </summary>
    public class GlobalConfig
    {
        private readonly BlazorComponent.I18n.I18n _i18n;

        public GlobalConfig(BlazorComponent.I18n.I18n i18n)
        {
            _i18n = i18n;
        }

        public CultureInfo Culture
        {
            get => _i18n.Culture;
            set => _i18n.SetCulture(value);
        }
    }
}
