/*
 * Event handler signature for scoring-opened events, passing the sender and a
 * ScoringOpenedEventArgs.
 */
namespace Lorvitor.ComponentModel
{
	public delegate void ScoringOpenedEventHandler(object sender, ScoringOpenedEventArgs e);
}
