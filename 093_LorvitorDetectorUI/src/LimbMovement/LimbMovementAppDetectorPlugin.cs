/*
 * Exposes the limb movement detector plugin to the application, creating a new
 * LimbMovementPropertyPage as its settings UI on each call.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Detectors.LimbMovement;

namespace Lorvitor.DetectorUI.LimbMovement
{
	public sealed class LimbMovementAppDetectorPlugin : LimbMovementDetectorPlugin, IAppDetectorPlugin
	{
		public LimbMovementAppDetectorPlugin() : base()
		{
		}

		public Control CreateUI()
        {
            return new LimbMovementPropertyPage();
        }
	}
}
