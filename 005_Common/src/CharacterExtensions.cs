namespace Common
{
    public static class CharacterExtensions
    {
        /// <summary>
        /// The character at the index, or '\0' when the index is outside the string.
        /// </summary>
        public static char GetAtIndex(this string str, int index) =>
            str != null && index >= 0 && index < str.Length ? str[index] : default;
    }
}
