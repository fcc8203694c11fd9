
namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Display text comes from each EnumDescription key. Min is 0, so an unset comparison reads as
	/// Min.
	/// </summary>
	public enum ValueCompare
	{
		/// <summary>
		/// Given channel greater than min given value.
		/// </summary>
		[EnumDescription("VALUE_COMPARE_MIN", typeof(NsrStrings))]
		Min,

		/// <summary>
		/// Given channel less than max given value.
		/// </summary>
		[EnumDescription("VALUE_COMPARE_MAX", typeof(NsrStrings))]
		Max,

		/// <summary>
		/// Given channel compared against average.
		/// </summary>
		[EnumDescription("VALUE_COMPARE_AVG", typeof(NsrStrings))]
		Average,

		/// <summary>
		/// Given channel peak to peak compared.
		/// </summary>
		[EnumDescription("VALUE_COMPARE_PEAK_TO_PEAK", typeof(NsrStrings))]
		PeakToPeak
	}
}
