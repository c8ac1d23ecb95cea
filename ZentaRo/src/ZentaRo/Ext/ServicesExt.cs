/*
 * Registers the app's services with the dependency injection container, then sets up Masa Blazor
 * with Font Awesome 6 icons and translation tables for ten cultures. Concrete services are
 * registered by their own type, storage services behind interfaces, and dispatch services as an
 * open generic. The method returns the same collection it extends, so startup code can chain
 * further registrations after it.
 */
using CpsHelper.Abstract;
using Microsoft.Extensions.DependencyInjection;
using Masa.Blazor;
using Mxl.Web;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Ext
{

    public static class ServicesExt
    {
        public static IServiceCollection AddAppServices(this IServiceCollection services)
        {
            services.AddScoped<CookieStorage>();
            services.AddScoped<GlobalConfig>();

            // One AppService is shared by every scope; the services below are scoped and created
            // once per scope.
            services.AddSingleton<AppService>();
            services.AddScoped<PortService>();
            services.AddScoped<DataService>();
            services.AddScoped<LangService>();
            services.AddScoped<UtilService>();
            services.AddScoped<AvaloniaFileService>();

            // Consumers must request these by interface; asking for the concrete
            // LocalStorageService or SessionStorageService type would not resolve through these
            // registrations.
            services.AddScoped<ILocalStorageService, LocalStorageService>();
            services.AddScoped<ISessionStorageService, SessionStorageService>();

            // Open generic registration: any IDispatchService<T> resolves to
            // DefaultDispatchService<T> with the same T.
            services.AddScoped(typeof(IDispatchService<>), typeof(DefaultDispatchService<>));

            // The formatter returns the icon name unchanged, so an alias such as "fa-home" reaches
            // the CSS class as "fa-home". It is only read when copied into the alias settings
            // below.
            var iconfont = new FontAwesome6Aliases
            {
                CssFormatter = icon =>
                {
                    return icon;
                }
            };

            // Each culture's translation table is loaded from embedded resources through
            // EmbededUtil. A culture not listed in AddI18n has no table.
            services.AddMasaBlazor(opts =>
            {
                opts.Locale = new BlazorComponent.Locale("en-US", "zh-CN");
                opts.ConfigureIcons(IconSet.FontAwesome6, aliases =>
                {
                    // This assignment makes the Font Awesome 6 icon set use the pass-through
                    // formatter defined above.
                    aliases.CssFormatter = iconfont.CssFormatter;
                });

            })
            .AddI18n([
           ("zh-CN",  EmbededUtil.GetSpecifiedLocale("zh-CN")),
                   ("en-US",EmbededUtil.GetSpecifiedLocale( "en-US")),
                     ("zh-TW", EmbededUtil.GetSpecifiedLocale("zh-TW")),
                   ( "it-IT", EmbededUtil.GetSpecifiedLocale( "it-IT")),
                   ("ru-RU", EmbededUtil.GetSpecifiedLocale("ru-RU")),
                   ("fr-FR", EmbededUtil.GetSpecifiedLocale("fr-FR")),
                    ("es-ES", EmbededUtil.GetSpecifiedLocale("es-ES")),
                   ("ja-JP", EmbededUtil.GetSpecifiedLocale("ja-JP")),
                 ("pt-PT", EmbededUtil.GetSpecifiedLocale("pt-PT")),
                    ("de-DE", EmbededUtil.GetSpecifiedLocale("de-DE")),

                 ]);

            // Returning the same instance is what lets AddAppServices sit in a fluent builder
            // chain.
            return services;
        }
    }
}
