/*
 * Looks a key up in the MarkerTypes resources and returns the translation, or the key itself when
 * none is found.
 */
using Lorvitor.ScoringEngine;

namespace BraneRix.DataEngine
{
    public static class TranslationStringMapper
    {
        public static string MapString(string lookupKey)
        {
            string translation = MarkerTypes.ResourceManager.GetString(lookupKey);
            return !string.IsNullOrEmpty(translation) ? translation : lookupKey;
        }
    }
}
