/*
 * Derived-signal plugin that exposes its properties and builds an edit control from the given
 * powerband descriptions.
 */
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public interface ICustomDerivedSignalPlugin : IDerivedSignalPlugin, IPlugin
	{
		// Current values stored in IDerivedSignalTemplateManager.CustomDerivedSignal
		PropertyBag Properties { get; }

		Control CreateEditControl(PowerbandDescription[] powerbands);
	}
}
