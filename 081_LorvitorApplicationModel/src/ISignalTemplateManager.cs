/*
 * Registers signal templates under a string signal type, retrieves one by SignalType value, and
 * loads templates.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel {
	public interface ISignalTemplateManager {
		void Add(string signalType, SignalTemplate item);
		SignalTemplate GetTemplate(SignalType signalType);
		void Load();
	}
}
