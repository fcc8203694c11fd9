namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Interface used to access signal's source signals
	/// </summary>
	public interface ISourceSignal
	{
		/// <summary>
		/// Adds a source signal to signal's source list
		/// Algorithm plugins that generate a derived signal call this function
		/// to add the derived signal's source to the source list
		/// </summary>
		/// <param name="signal">source signal to add to the signal's source list</param>
		void Add(ISignal signal);

		/// <summary>
		/// Clears signal's source list
		/// Algorithm plugins that regenerate the derived signal call this function
		/// to clear the derived signal's source list
		/// </summary>
		void Clear();

		/// <summary>
		/// Gets the array of signal's sources (input signals)
		/// </summary>
		ISignal[] Sources { get; }
	}
}
