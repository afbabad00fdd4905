using Newtonsoft.Json.Linq;

namespace Common.Json
{
    public static class JsonObjectExtensions
    {
        /// <summary>
        /// True for a JToken, or for a string that parses as JSON.
        /// </summary>
        public static bool IsJson(this object value)
        {
            if (value is JToken) return true;
            if (!(value is string text)) return false;

            text = text.Trim();
            if (text.Length == 0) return false;
            try
            {
                JToken.Parse(text);
                return true;
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                return false;
            }
        }

        /// <summary>
        /// True for a string holding a quoted JSON string, such as "\"abc\"".
        /// </summary>
        public static bool IsJsonString(this object value) =>
            value is string text && text.Trim().StartsWith("\"") && value.IsJson();

        /// <summary>
        /// True for a JSON object or array, held as a JToken or as text.
        /// </summary>
        public static bool IsJsonObject(this object value)
        {
            if (value is JToken token) return token is JContainer;
            return value is string text && (text.Trim().StartsWith("{") || text.Trim().StartsWith("[")) && value.IsJson();
        }
    }
}
