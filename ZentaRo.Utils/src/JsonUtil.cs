/*
 * Newtonsoft.Json wrappers that serialise and deserialise with the date format "yyyy-MM-dd
 * HH:mm:ss". When allowCircularRef is true they build settings that ignore reference loops
 * instead.
 */
using Newtonsoft.Json;

namespace ZentaRo.Utils
{
    public static class JsonUtil
    {
        /// <summary>
        /// One settings instance shared by every default-path call; changing it changes them all.
        /// </summary>
        private static JsonSerializerSettings options = new JsonSerializerSettings()
        {
            DateFormatString = "yyyy-MM-dd HH:mm:ss",
        };

        public static string ToJson(this object obj, bool allowCircularRef = false)
        {
            var result = "{}";
            if (allowCircularRef)
            {
                // 允许循环引用的序列化设置
                var settings = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    DateFormatString = "yyyy-MM-dd HH:mm:ss"
                };
                // Ignore skips a property that points back to an object already being written,
                // where the default settings throw JsonSerializationException on such a loop.
                result = JsonConvert.SerializeObject(obj, settings); 
            }
            else
            {
                result = JsonConvert.SerializeObject(obj, options);
            }

            return result;
        }

        public static T JsonToObj<T>(this string json, bool allowCircularRef = false)
        {
            // Null json makes DeserializeObject throw ArgumentNullException; the text "null"
            // yields default(T).
            T ?deserializeObject = default;
            if (allowCircularRef)
            {
                // 允许循环引用的序列化设置
                var settings = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    DateFormatString = "yyyy-MM-dd HH:mm:ss"
                };
                deserializeObject = JsonConvert.DeserializeObject<T>(json, settings);
            }
            else
            {
                deserializeObject = JsonConvert.DeserializeObject<T>(json, options);
            }


            return deserializeObject;
        }
    }
}
