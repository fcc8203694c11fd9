using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Models.Formats;

namespace Lorvitor.ParameterLibrary.Models
{
	public class MethodFormats
	{
		/// <summary>
		/// The format of the given uid; a null, empty or unknown uid gives null.
		/// </summary>
		internal static MethodFormat Get(string formatUid)
		{
			if (string.IsNullOrEmpty(formatUid))
				return null;

			return new MethodFormats().GetAvailableFormats().FirstOrDefault(format => format.Uid == formatUid);
		}

		/// <summary>
		/// The formats that apply to a method's output: those whose output type covers every flag of
		/// outputType.
		/// </summary>
		public static IEnumerable<MethodFormat> ApplicableTo(MethodOutputType outputType)
		{
			return new MethodFormats().GetAvailableFormats().Where(format => (format.OutputType & outputType) == outputType);
		}

		/// <summary>
		/// Gets the available formats.
		/// </summary>
		/// <returns>
		/// A list of available formats.
		/// </returns>
		private IEnumerable<MethodFormat> GetAvailableFormats()
		{
			// The sequence is lazy, so each enumeration creates new format instances in this
			// order.
			yield return new DefaultFormat();
			yield return new DateAndTimeFormat();
			yield return new DateFormat();
			yield return new TimeFormat();
			yield return new HoursFormat();
			yield return new HoursWithDefaultFormat();
			yield return new MinutesFormat();
			yield return new MinutesWithDefaultFormat();
			yield return new SecondsFormat();
			yield return new SecondsWithDefaultFormat();
			yield return new HoursMinutesFormat();
			yield return new HoursMinutesWithDefaultFormat();
			yield return new PercentageFormat();
			yield return new PercentageWithDefaultFormat();
			yield return new FloatingValueFormat();
			yield return new FloatingValueWithDefaultFormat();
		}
	}
}
