/*
 * Exposes the desaturation detector to the host. Each create call returns a new detector, a new
 * settings object or a new DesaturationDetectorPropertyPage. The properties report a fixed ID, the
 * oximeter category, a name, a description and version 1.0.0.
 */
using System;
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
namespace BraneRix.PSGDetectors
{
    public class DesaturationDetectorPlugin : AppDetectorPlugin
    {
          public DesaturationDetectorPlugin()
          {
          }

         

          public override string Category
          {
              get { return Strings.CategoryOximeter; }
          }

          public override IDetector CreateDetector()
          {
              return new DesaturationDetector();
          }
        
        public override DetectorSettings CreateSettings()
        {
            return new DesaturationDetectorSettings();
        }

        public override System.Windows.Forms.Control CreateUI()
        {
            // The new page holds no settings until the host assigns its DataSource; until then its
            // Apply and UpdateUI return at once.
            return new DesaturationDetectorPropertyPage();
        }

        public override string ID
        {
          get { return "3d625e69-7de9-40a5-8c56-20976dcb1f82"; }
        }

        public override string Name
        {
            get { return Strings.DesaturationDetector; }
        }

        public override System.Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override string Description
        {
            get
            {
                return Strings.DesaturationDetectorDescription;
            }
        }
    }
}
