/*
 * Format entry for DateTime outputs under the epoch label; its text conversion returns null for
 * every value.
 */
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class EpochTimeFormat : MethodFormat
	{
		public EpochTimeFormat() :
			base("EpochTime", Strings.Epoch, Strings.FormatEpochTime, MethodOutputType.DateTime)
		{
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			return null;
		}
	}
}
