/*
 * Event handler signature for sampling-rate changes, passing the sender and a
 * SamplingRateChangeEventArgs.
 */
namespace Lorvitor.ComponentModel
{
	public delegate void SamplingRateChangeHandler(object sender, SamplingRateChangeEventArgs e);
}
