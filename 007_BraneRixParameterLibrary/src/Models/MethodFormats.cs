/*
 * Provides the fixed catalogue of output formats and lookups over it. All creates new format
 * instances on each enumeration, and Get finds one by Uid, returning null for an empty or unknown
 * Uid.
 */
using System.Collections.Generic;
using System.Linq;
using BraneRix.ParameterLibrary.Models.Formats;

namespace BraneRix.ParameterLibrary.Models
{
	public class MethodFormats
	{
		public const string DefaultUid = "13DC8678-ECCA-4BEB-9A4E-79946875369F";

		public static IEnumerable<MethodFormat> All
		{
			get
			{
				yield return new DefaultFormat();

				yield return new DateAndTimeFormat();
				yield return new DateFormat();
				yield return new TimeFormat();
				yield return new HoursFormat();
				yield return new MinutesFormat();
				yield return new SecondsFormat();
				yield return new HoursMinutesFormat();

				yield return new PercentageFormat();
				yield return new FloatingValueFormat();
			}
		}

		public static IEnumerable<MethodFormat> ApplicableTo(MethodOutputType outputType)
		{
			// Keeps a format only when its OutputType flags include every flag requested: a format
			// with flags A|B matches a request for A, but a format with only A fails a request for
			// A|B.
			return All.Where(format => (format.OutputType & outputType) == outputType);
		}

		internal static MethodFormat Get(string formatUid)
		{
			if (string.IsNullOrEmpty(formatUid))
				return null;

			return All.FirstOrDefault(format => format.Uid == formatUid);
		}
	}
}
