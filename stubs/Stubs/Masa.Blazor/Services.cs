// Stand-in for MASA Blazor (Masa.Blazor), not served: the registration the program
// calls in ServicesExt, services.AddMasaBlazor(opts => { opts.Locale; opts.ConfigureIcons(...) })
// .AddI18n([(culture, table), ...]). It registers the translation service (BlazorComponent.I18n.I18n)
// and the popup service (IPopupService), one of each per browser tab.
using BlazorComponent;
using BlazorComponent.I18n;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Masa.Blazor
{
    public static class MasaBlazorServiceCollectionExtensions
    {
        public static MasaBlazorBuilder AddMasaBlazor(this IServiceCollection services, Action<MasaBlazorOptions> configure = null)
        {
            var options = new MasaBlazorOptions();
            configure?.Invoke(options);
            var tables = new I18nTables();
            services.AddSingleton(options);
            services.AddSingleton(tables);
            services.TryAddScoped(sp => new BlazorComponent.I18n.I18n(tables, options.Locale));
            services.TryAddScoped<IPopupService, PopupService>();
            return new MasaBlazorBuilder(services, tables);
        }
    }

    public class MasaBlazorBuilder
    {
        private readonly I18nTables _tables;

        internal MasaBlazorBuilder(IServiceCollection services, I18nTables tables)
        {
            Services = services;
            _tables = tables;
        }

        public IServiceCollection Services { get; }

        /// <summary>Adds translation tables: (culture name, key -> text). A null table is skipped.</summary>
        public MasaBlazorBuilder AddI18n(params (string culture, Dictionary<string, string> table)[] locales)
        {
            foreach (var (culture, table) in locales)
            {
                _tables.Add(culture, table);
            }
            return this;
        }
    }

    public class MasaBlazorOptions
    {
        public Locale Locale { get; set; }

        public IconSet IconSet { get; private set; }

        public IconAliases Icons { get; private set; }

        /// <summary>Chooses the icon set; the action gets its aliases to adjust.</summary>
        public void ConfigureIcons(IconSet set, Action<IconAliases> configure = null)
        {
            IconSet = set;
            Icons = new FontAwesome6Aliases();
            configure?.Invoke(Icons);
        }
    }

    public enum IconSet
    {
        FontAwesome6,
    }

    /// <summary>How an icon name becomes the css classes of its element.</summary>
    public abstract class IconAliases
    {
        public Func<string, string> CssFormatter { get; set; }

        public string Format(string icon) => CssFormatter != null ? CssFormatter(icon) : icon;
    }

    public class FontAwesome6Aliases : IconAliases
    {
    }
}
