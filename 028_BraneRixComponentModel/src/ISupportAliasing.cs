
namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Implements aliasing from one type of signal to another.
	/// </summary>
	/// <remarks>For example the ASD device has a poor contact derived signal that is aliased to the EMS device
	/// based on signal aliasing. This allows us to setup marker definitions for the EMS device that are also
	/// supported by the ASD device.</remarks>
	public interface ISupportAliasing
	{
		/// <summary>
		/// Sets signal types id:s that a marker can support. 
		/// </summary>
		SignalType[] SignalTypes { set; }
	}
}
