namespace BraneRix.SignalProcessing.Filter.Designer
{
	/// <summary>
	/// Builds the filter described by FilterSpecs.
	/// </summary>
	public interface IFilterDesigner
	{
		/// <summary>
		/// This method creates the filter as specified by the actual settings
		/// </summary>
		/// <returns>IFilterSpec interface</returns>
		IFilterSpecs Create();

		/// <summary>
		/// The filter specifications for the the filter
		/// </summary>
		IFilterSpecs FilterSpecs
		{
			get;
		}
	}
}
