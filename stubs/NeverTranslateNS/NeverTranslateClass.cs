// Replacement for the shared translation-marker library: marks strings that must never be translated.
namespace NeverTranslateNS
{
    /// <summary>
    /// Marks literal strings that translators must leave alone.
    /// </summary>
    public static class NeverTranslateClass
    {
        /// <summary>
        /// Returns the text unchanged; the call only marks it as not for translation.
        /// </summary>
        public static string NeverTranslate(string text)
        {
            return text;
        }
    }
}
