namespace BraneRix.ComponentModel
{
	/// <summary>
	/// OptionDefines and their values
	/// </summary>
	public enum OptionDefines
	{
		/// <summary>
		/// All
		/// </summary>
		All = 1,
		/// <summary>
		/// DerivedSignals3d
		/// </summary>
		DerivedSignals3d = 3,
		/// <summary>
		/// ReportCustomizing
		/// </summary>
		ReportCustomizing = 10,
		/// <summary>
		/// FileFormatEdf
		/// </summary>
		FileFormatEdf = 18,
		/// <summary>
		/// FileFormatBrarovan
		/// </summary>
		FileFormatBrarovan = 19,
		/// <summary>
		/// FIleFormatsAll
		/// </summary>
		FileFormatsAll = 20,
		/// <summary>
		/// PediatricPackage
		/// </summary>
		PediatricPackage = 30,
		/// <summary>
		/// PTTPackage
		/// </summary>
		PTTPackage = 31,
		/// <summary>
		/// Either Pediatric or PTT package is enabled.
		/// </summary>
		PediatricAndPttPackage = 32,
		/// <summary>
		/// BatcProcessing
		/// </summary>
		BatcProcessing = 40
	};
}
