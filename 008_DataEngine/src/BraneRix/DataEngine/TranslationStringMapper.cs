/*
 * Returns the localized string for a key, or the key itself when the lookup gives null or empty.
 */
namespace BraneRix.DataEngine
{
	using BraneRix.CommonStrings;

	public static class TranslationStringMapper
	{
		public static string MapString(string lookupKey)
		{
			string mappedValue = LocalizationHelper.GetStrings().GetString(lookupKey);
			if (!string.IsNullOrEmpty(mappedValue))
			{
				return mappedValue;
			}

			return lookupKey;
		}
	}
}
