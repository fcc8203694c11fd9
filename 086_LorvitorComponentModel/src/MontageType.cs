using System.ComponentModel.DataAnnotations;

namespace Lorvitor.ComponentModel
{
	// Specifies the kinds of montage configurations that Dalbevik supports.
	public enum MontageType
	{
		/// <summary>
		/// Shown as Referential through the Display short name, not under the member name.
		/// </summary>
		[Display(ShortName = "Referential")]
		MonopolarReferencial, //Displays single-sided EEG only.
	}
}
