using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;


namespace Lorvitor.DetectorUI.BradyTachyCardia
{
    /// <summary>
    /// Brady Tachy Cardia Detector plugin
    /// </summary>
    public sealed class BradyTachyCardiaAppDetectorPlugin : Lorvitor.Detectors.BradyTachiCardia.BradyTachiCardiaDetectorPlugin, IAppDetectorPlugin
    {
        #region Construction

        /// <summary>
        /// Constructor to create the BradyTachyCardiaAppDetectorPlugin object
        /// </summary>
        public BradyTachyCardiaAppDetectorPlugin()
        {
        }

        #endregion

        #region Methods

		/// <summary>
        /// Creates the User Interface for the plugin
        /// </summary>
        /// <returns>The UI that visualizes the plugin settings</returns>
        public Control CreateUI()
        {
			// A new page is returned on every call; the caller owns it and must dispose it.
			return new BradyTachyCardiaPropertyPage();
        }

        #endregion
    }
}
