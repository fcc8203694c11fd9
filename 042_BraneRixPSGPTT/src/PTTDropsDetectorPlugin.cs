/*
 * Registers the PTT drops detector with the host application. CreateDetector, CreateSettings and
 * CreateUI each return a new PTTDropsDetector, PTTDropsSettings or PTTDropsPropertyPage. The
 * plugin is identified by a fixed ID string. Its name, description and category come from
 * localized resources, and its version is always 1.0.0.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.PSGPTT.Properties;

namespace BraneRix.PSGPTT
{
    public sealed class PTTDropsDetectorPlugin : AppDetectorPlugin
    {
        public override string Category
        {
            get
            {
                return Resources.CategoryPTT;
            }
        }

        public override IDetector CreateDetector()
        {
            return new PTTDropsDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new PTTDropsSettings();
        }

        public override Control CreateUI()
        {
            return new PTTDropsPropertyPage();
        }

        #region IPlugin Members

        public override string ID
        {
            get { return @"BraneRix.PTTDropsDetector"; }
        }

        public override String Name
        {
            get { return Resources.PTTDrops; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override String Description
        {
            get { return Resources.LocatesArousals; }
        }

        #endregion
    }
}
