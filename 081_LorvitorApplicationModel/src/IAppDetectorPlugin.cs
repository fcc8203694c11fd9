/*
 * Detector plugin that also supplies a Windows Forms control as its user interface.
 */
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public interface IAppDetectorPlugin : IDetectorPlugin, IPlugin
	{
		Control CreateUI();
	}
}
