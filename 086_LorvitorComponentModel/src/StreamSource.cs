namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Data is 0, so an unset stream source reads as recorded data.
	/// </summary>
	public enum StreamSource
	{
		/// <summary>
		/// Represents a stream that returns actual recorded data.
		/// </summary>
		Data,
		/// <summary>
		/// Represents a stream that returns an id of the channel, and the corresponding state or action taken by the ILorvitorDevice
		/// </summary>
		Command,
		/// <summary>
		/// The data and command streams of a double-channel data pump.
		/// </summary>
		DataProducing, CommandChannel,
		/// <summary>
		/// The streams the network pumps dump: a TxLink 2's controller replies, a TxLink's data.
		/// </summary>
		Controller, TxLink
	}
}
