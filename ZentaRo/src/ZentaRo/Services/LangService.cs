using ZentaRo.Model;

namespace ZentaRo.Services
{
    /// <summary>
    /// The languages of the Language menu: one per culture that has a translation table
    /// (AddI18n), named in its own language; Code goes to GlobalConfig.Culture.
    /// </summary>
    public class LangService
    {
        private readonly BlazorComponent.I18n.I18n _i18n;

        public LangService(BlazorComponent.I18n.I18n i18n)
        {
            _i18n = i18n;
        }

        public IList<VMLang> GetSupportedLang()
        {
            return _i18n.SupportedCultures.Select(c => new VMLang { Code = c.Name, Name = c.NativeName }).ToList();
        }
    }
}
