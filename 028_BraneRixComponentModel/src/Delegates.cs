using RequestSignalEventArgs = Lorvitor.ComponentModel.RequestSignalEventArgs;
namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Defines a method that converts a range to a period.
	/// </summary>
	/// <param name="range">The range.</param>
	/// <returns>The period.</returns>
	public delegate Period RangeToPeriodDelegate(Range range);

	/// <summary>
	/// Defines a method that returns a text representation of an expression.
	/// </summary>
	/// <param name="expression">The expression.</param>
	/// <returns>The text representation.</returns>
	public delegate string RepresenterDelegate(Expression expression);

	/// <summary>
	/// Event handler for signal requests.
	/// </summary>
	/// <param name="sender">Event sender</param>
	/// <param name="e">Request signal event args</param>
	public delegate void RequestSignalEventHandler(object sender, RequestSignalEventArgs e);
}
