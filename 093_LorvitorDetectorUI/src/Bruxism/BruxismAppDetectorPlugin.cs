/*
 * Adds a Windows Forms UI to the bruxism detector plugin. Detection comes from the
 * BruxismDetectorPlugin base, and CreateUI returns a new BruxismPropertyPage on every call.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.Bruxism;
using BraneRix.PSGDetectors;
using System.Windows.Forms;

namespace Lorvitor.DetectorUI.Bruxism
{
    public sealed class BruxismAppDetectorPlugin : BruxismDetectorPlugin, IAppDetectorPlugin
    {
        /// <summary>
        /// Initializes a new instance of the BruxismAppDetectorPlugin class.
        /// </summary>
        public BruxismAppDetectorPlugin() { }

        public Control CreateUI()
        {
            return new BruxismPropertyPage();
        }

    }
}
