/*
 * Registers a home page plugin that builds a recording device page together with its start page
 * tab.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.CommonImages;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.PelmeRel
{
    public class RecordingDevicePagePlugin : HomePagePlugin
    {
        /// <summary>
        /// The ID is a fixed string, so it stays the same whatever the display language.
        /// </summary>
        public override string ID => "RecordingDevicePagePlugin";

        public override string Name => Strings.RecordingDevicePage;

        public override bool CanCreate => true;

        /// <summary>
        /// Each call returns a new page, docked to fill its container.
        /// </summary>
        public override Control CreatePage()
        {
            return new RecordingDevicePage
            {
                Dock = DockStyle.Fill
            };
        }

        /// <summary>
        /// The tab carries normal, selected and hover images, and its key comes from the recording
        /// tab setting.
        /// </summary>
        public override Control CreateTab()
        {
            return new StartPageTab
            {
                Title = Strings.Recording,
                Image = Images.Recording,
                SelectedImage = Images.RecordingSelected,
                HoverImage = Images.RecordingHover,
                Key = Constants.Settings.RecordingTab,
            };
        }
    }
}
