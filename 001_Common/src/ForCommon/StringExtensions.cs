/*
 * Returns the alternative when the string is null, empty or whitespace, and the original string
 * otherwise; for example, "  ".IfNullOrWhiteSpace("n/a") gives "n/a".
 */
namespace Common.ForCommon
{
    public static class StringExtensions
    {
        public static string IfNullOrWhiteSpace(this string s, string alternative)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return alternative;
            }

            return s;
        }
    }
}
