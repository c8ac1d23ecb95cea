/*
 * Keeps a culture and language setting in static properties shared by all callers; GetName reads
 * cultureInfo.Name, so cultureInfo must be set first or the call throws, and it returns its
 * argument unchanged.
 */
using System.Globalization;
using System.Resources;

namespace ZentaRo.Model.Spec.NR40.CSVMap
{
    public static class LanguageModel
    {
        public static CultureInfo cultureInfo { get; set; }
        public static string _CurrentLanguage { get; set; }

        public static string GetName(string str) 
        {
            if (cultureInfo.Name == "") 
            { 
            }
            return str;
        }

    }
}
