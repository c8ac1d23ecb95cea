/*
 * Keeps shared, static culture and language settings, plus GetName, which reads the culture before
 * returning a display name.
 */
namespace ZentaRo.Model.Spec.H1.CSVMap
{
    public static class LanguageModel
    {
        

        public static System.Globalization.CultureInfo cultureInfo { get; set; } = null;
        public static string _CurrentLanguage { get; set; } = null;

        public static string GetName(string str)
        {
            // cultureInfo defaults to null, so it must be assigned before this call or reading
            // Name throws; both branches return str unchanged.
            var isEnglish = cultureInfo.Name == "en-US";
            if (isEnglish)
            {
                return str;
                
            }
            else
            {
                return str;

            }

        }
    }
}
