/*
 * Registers the amplitude detector with the host, supplying display text and an image from
 * resources. It also acts as the factory that creates a new detector, settings object or
 * GenericAmplitudeDetectorPage each time the matching method is called.
 */
namespace BraneRix.GenericDetectors
{
    using Lorvitor.ComponentModel;
    using Lorvitor.ApplicationModel;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed class GenericAmplitudeDetectorPlugin : AppDetectorPlugin
    {
        public GenericAmplitudeDetectorPlugin()
        {
        }

        public override string Category
        {
            get
            {
                return ResourceStrings.GetResourceString01();
            }
        }

        public override IDetector CreateDetector()
        {
            // Returns a new instance on every call, so the detectors it creates do not share
            // state.
            return new GenericAmplitudeDetector();
        }

        public override int HelpID
        {
            get
            {
                return 0x6a4;
            }
        }

        public Image Image
        {
            get
            {
                return ResourceStrings.GetResourceBitmap();
            }
        }

        public override DetectorSettings CreateSettings()
        {
            return new GenericAmplitudeDetectorSettings();
        }

        public override Control CreateUI()
        {
            // The page only edits GenericAmplitudeDetectorSettings, the type CreateSettings
            // returns. Any other object given to its DataSource is ignored.
            return new GenericAmplitudeDetectorPage();
        }

        public override string ID
        {
            get
            {
                // A fixed string equal to the class's full name. It is not derived from the type,
                // so it stays the same if the class is renamed or moved.
                return "BraneRix.GenericDetectors.GenericAmplitudeDetectorPlugin";
            }
        }

        public override string Name
        {
            get
            {
                return ResourceStrings.GetResourceString07();
            }
        }

        public override Version Version
        {
            get
            {
                return new Version(2, 0, 0);
            }
        }

        public override string Description
        {
            get
            {
                return ResourceStrings.GetResourceString06();
            }
        }
    }
}
