namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Handler signature for signal change events carrying SignalEventArgs.
	/// </summary>
	public delegate void SignalChangeHandler(object sender, SignalEventArgs e);
}
