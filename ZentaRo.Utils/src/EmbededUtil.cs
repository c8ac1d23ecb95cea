/*
 * Reads files embedded as manifest resources in the assembly that holds Class1: locale JSON,
 * symbol PNGs and raw streams. The three Get…Res methods scan every resource name with a regex and
 * map the captured part of the name to the resource name, which callers then pass back to
 * GetImgByte or GetSpecifiedLocaleStream. Locale lookup runs GetSpecifiedLocale, then
 * GetSpecifiedLocaleString, then I18nReader.Read, and each parsed dictionary is kept in a static
 * cache shared by every caller in the process.
 */
using BlazorComponent.I18n;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;
using System.Text.RegularExpressions;
using Assets;

namespace ZentaRo.Utils
{
    public class EmbededUtil
    {
        /// <summary>
        /// Every lookup in this class reads from this one assembly; the field is public and
        /// writable, so reassigning it redirects all of them.
        /// </summary>
        public static Assembly assembly = typeof(Class1).GetTypeInfo().Assembly;

        /// <summary>
        /// Parsed locales keyed by locale name; entries are only added, by GetSpecifiedLocale, and
        /// never removed.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> s_localeCaches = [];

        public static Dictionary<string, string> GetRes()
        {
            // The key is the text between "i18n." and ".json", e.g. "Assets.i18n.en-US.json" gives
            // "en-US". The value is the matched text, which is the whole name when it ends in
            // ".json". ToDictionary throws on two names with the same key.
            return assembly.GetManifestResourceNames()
                .Select(s => Regex.Match(s, @"^.*i18n\.(.+)\.json"))
                .Where(s => s.Success)
                .ToDictionary(s => s.Groups[1].Value, s => s.Value);
        }

        public static Dictionary<string,string> GetH1SymbolRes()
        {
            // Same scheme as GetRes, keyed by the text between "img.spec.H1.symbol." and ".png".
            return assembly.GetManifestResourceNames()
                .Select(s => Regex.Match(s, @"^.*img\.spec\.H1\.symbol\.(.+)\.png"))
                .Where(s => s.Success)
                .ToDictionary(s => s.Groups[1].Value, s => s.Value);
        }

        public static Dictionary<string, string> GetAPRSSymbolRes()
        {
            // Same scheme again, keyed by whatever follows "img.spec.APRS." up to ".png".
            return assembly.GetManifestResourceNames()
                .Select(s => Regex.Match(s, @"^.*img\.spec\.APRS\.(.+)\.png"))
                .Where(s => s.Success)
                .ToDictionary(s => s.Groups[1].Value, s => s.Value);
        }


        public static byte[] GetImgByte(string fileName)
        {

            // Takes the full resource name, as found in the values of the Get…Res dictionaries.
            using var ms = assembly.GetManifestResourceStream(fileName);
            if (ms == null)
            {
                // No resource by that name gives null rather than an exception.
                return null;
            }
            // The buffer is sized to the whole resource length.
            var bytes = new byte[ms.Length];
            ms.Read(bytes, 0, (int)ms.Length);
            return bytes;
        }

        /// <summary>
        /// Returns null when the locale is unknown to the reader; a locale that is already
        /// cached is returned from the cache.
        /// </summary>
        public static Dictionary<string, string> GetSpecifiedLocale(string name)
        {
            // A cache hit hands back the same dictionary instance, so a caller that edits it
            // changes what later callers see.
            if (s_localeCaches.TryGetValue(name, out var cached))
            {
                return cached;
            }
            var localeString = GetSpecifiedLocaleString(name);
            // This also catches the empty string that GetSpecifiedLocaleString returns for a name
            // already cached.
            if (string.IsNullOrEmpty(localeString))
            {
                return null;
            }
            var res = I18nReader.Read(localeString);
            s_localeCaches.Add(name, res);
            return res;
        }

        public static string GetSpecifiedLocaleString(string name)
        {
            var resDictionary = GetRes();
            // GetRes above rescans all resource names on each call, even when this branch returns
            // early.
            if (s_localeCaches.TryGetValue(name, out var value))
            {
                // Already cached means an empty string here, not the file text, so direct callers
                // only get text for a locale not yet loaded.
                return string.Empty;
            }
            // A name with no matching i18n resource throws KeyNotFoundException at this indexer.
            var filePath = resDictionary[name];
            using var resStream = assembly.GetManifestResourceStream(filePath);
            if (resStream == null)
            {
                return null;
            }
            using var sr = new StreamReader(resStream);
            return sr.ReadToEnd();
        }

        public static Stream GetSpecifiedLocaleStream(string filePath)
        {
            // Opens any manifest resource by its full name, not only locales; ImageUtil loads
            // sprite sheets through it. Null when absent; the caller owns and disposes the stream.
            return assembly.GetManifestResourceStream(filePath);
        }
    }
}
