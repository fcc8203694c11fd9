using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public interface ICustomDerivedSignalsManager
	{
		// Named plugins for Custom Derived Signals
		ICustomDerivedSignalPlugin[] CustomDerivedSignals { get; }	
		/// <summary>
		/// Looks up a plugin by its id among CustomDerivedSignals.
		/// </summary>
		ICustomDerivedSignalPlugin FindSignal(string id);

		//  calls a signal plugin's CreateSignal function
		ISignal CreateSignal(string id, PropertyBag properties, ISignal source);

		//	Calls a signal plugin's CreateSignal function
		ISignal CreateSignal(ICustomDerivedSignalPlugin info, PropertyBag properties, ISignal source);

		/// <summary>
		/// The new signal is built from all the given source signals under the given type and
		/// label.
		/// </summary>
		ISignal CreateBaselineSignal(string newSignalType, string newLabel, params ISignal[] signals);
		/// <summary>
		/// Builds a signal from the source measured against the reference signal.
		/// </summary>
		ISignal CreateRereferencesSignal(string newLabel, ISignal source, ISignal reference);
	}
}
