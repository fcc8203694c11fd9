/*
 * Moves camera recording settings between a RecordingTemplate's property bag and the page's
 * controls. On Load the page sets defaults, then, if the context has a template, reads the Video.*
 * properties into the combo boxes and check boxes, turning stored numbers into list positions with
 * GetResolutionIndex and GetFramerateIndex, and fills the profile list from .prx files. OnApply,
 * which OnKillActive also runs, writes the controls back and turns list positions into width,
 * height and frame rate. Picking a profile fills the info table and the size-per-hour label, and
 * the two radio buttons decide which group of controls is enabled.
 */
using System;
using System.Text;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.WMediaEditor;
using System.IO;
using BraneRix.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.VideoDevicesUI.Common
{
    internal partial class CameraDevicePropertiesPage : WizardPage
    {
        /// <summary>
        /// Holds the title, description, image, template and audio support that the constructor,
        /// Load and OnApply all read.
        /// </summary>
        private CameraPropertiesContext _context = null;


        public CameraDevicePropertiesPage(CameraPropertiesContext cameraContext)
        {
            // Must run first, because the controls used below do not exist until it has run.
            InitializeComponent();
            _context = cameraContext;
            this.Title = _context.CameraTitle;
            _descriptionLabel.Text = _context.CameraDescription;
            _cameraPictureBox.Image = _context.CameraImage;
        }

        public override void OnKillActive()
        {
            // Saves the page into the template whenever the user leaves it, so choices survive
            // moving between pages.
            OnApply();
        }



        public override void OnApply()
        {
            // With no template nothing is written and the controls' values are lost.
            RecordingTemplate template = _context.Template;
            if (template != null)
            {
                // Resolution and frame rate are stored as numbers taken from the selected list
                // positions, not from the item text.
                template.Properties["Video.Height"] = GetVideoHeight();
                template.Properties["Video.Width"] = GetVideoWidth();
                template.Properties["Video.Framerate"] = GetSamplingRate();
                template.Properties["Video.GenerateActivitySignal"] = _generateSignalCheckBox.Checked;

                template.Properties["Video.RecordAudio"] = _recordAudioCheckBox.Checked;

                template.Properties["Video.Flip"] = _flipCheckBox.Checked;
                template.Properties["Video.Mirror"] = _mirrorCheckBox.Checked;

                MediaProfile profile = _mediaProfilesComboBox.SelectedItem as MediaProfile;

                // Only the profile's file name is stored. An empty string means user-defined
                // settings, which Load reads back by checking the user profile radio button.
                if (_windowsMediaRadioButton.Checked && profile != null)
                {
                    string fileName = Path.GetFileName(profile.Path);
                    template.Properties["Video.Profile"] = fileName;
                }
                else
                {
                    template.Properties["Video.Profile"] = string.Empty;
                }
            }
        }


        /// <summary>
        /// Maps a list position to a frame rate: 0→1, 1→4, 2→7, 4→30. Position 3, no selection (-1)
        /// or any other value gives 15. GetFramerateIndex holds the reverse table, so change both
        /// together.
        /// </summary>
        private double GetSamplingRate()
        {
            int result = 15;
            switch (_frameRateCheckBox.SelectedIndex)
            {
                case 0: result = 1; break;
                case 1: result = 4; break;
                case 2: result = 7; break;
                case 4: result = 30; break;
            }
            return result;
        }

        private object GetVideoWidth()
        {
            // Position 3 or no selection gives 640 wide. Positions 5 and 6 both give 1280, so only
            // the height tells them apart.
            int result = 640;
            switch (_resolutionCheckBox.SelectedIndex)
            {
                case 0: result = 176; break;
                case 1: result = 320; break;
                case 2: result = 480; break;
                case 4: result = 800; break;
                case 5: result = 1280; break;
                case 6: result = 1280; break;
            }
            return result;
        }

        private object GetVideoHeight()
        {
            // Must match GetVideoWidth position for position. For example, position 1 yields
            // 320×171 and position 6 yields 1280×800. GetResolutionIndex reverses this table using
            // height alone.
            int result = 360;
            switch (_resolutionCheckBox.SelectedIndex)
            {
                case 0: result = 144; break;
                case 1: result = 171; break;
                case 2: result = 270; break;
                case 4: result = 450; break;
                case 5: result = 720; break;
                case 6: result = 800; break;
            }
            return result;
        }

        private void GenericVideoDeviceSelectionPage_Load(object sender, EventArgs e)
        {
           // Defaults are set before the template check, so with no template the page shows
           // position 3 (15 fps, 640×360) with the signal box on.
           _frameRateCheckBox.SelectedIndex = 3;
            _resolutionCheckBox.SelectedIndex = 3;
            _generateSignalCheckBox.Checked = true;

            RecordingTemplate template = _context.Template;

            // Visibility is set before the early return, so it applies even when there is no
            // template.
            _recordAudioCheckBox.Visible = _context.SupportsAudio;

            if (template == null)
            {
                return; 
            }

            // The resolution is restored only when both values are stored as int. Otherwise
            // position 3 stays.
            if (template.Properties.ValueExists("Video.Width", typeof(int)) &&
                template.Properties.ValueExists("Video.Height", typeof(int)))
            {
                int height = (int)template.Properties["Video.Height"];
                int width = (int)template.Properties["Video.Width"];

                _resolutionCheckBox.SelectedIndex = GetResolutionIndex(height, width);
            }

            // A missing frame rate gives -1, which GetFramerateIndex maps to position 3, that is
            // 15 fps.
            double framerate = template.Properties.GetDouble("Video.Framerate", -1);
            _frameRateCheckBox.SelectedIndex = GetFramerateIndex(framerate);
            // Once a template exists, a missing property turns the signal box off, replacing the
            // default set above.
            _generateSignalCheckBox.Checked = template.Properties.GetBool("Video.GenerateActivitySignal", false);
            _recordAudioCheckBox.Checked = template.Properties.GetBool("Video.RecordAudio", false);
            _flipCheckBox.Checked = template.Properties.GetBool("Video.Flip", false);
            _mirrorCheckBox.Checked = template.Properties.GetBool("Video.Mirror", false);

            string mediaProfile = template.Properties.GetString("Video.Profile", string.Empty);
            // Exactly one radio button ends up checked. Setting Checked raises CheckedChanged,
            // which enables the matching group.
            _windowsMediaRadioButton.Checked = !string.IsNullOrEmpty(mediaProfile);
            _userProfileRadioButton.Checked = string.IsNullOrEmpty(mediaProfile);

            if (!_context.SupportsAudio)
            {
                // Overrides a stored true when the camera has no audio, so OnApply will write
                // false.
                _recordAudioCheckBox.Checked = false;
            }

            // Runs last, after the radio buttons are set. Loading a profile selection here fills
            // the info table.
            InitializeProfiles(mediaProfile);

        }

        private void InitializeProfiles(string mediaProfile)
        {
            // Each .prx file that loads is offered, except profiles with an audio stream when the
            // camera has no audio. The stored file name is read again from the template, which is
            // non-null here because Load returns early otherwise.
            string[] profilePaths = Directory.GetFiles(PathInfo.VideoProfilePath, "*.prx");
            MediaProfile selectedProfile = null;
            
            string selectedFileName =  _context.Template.Properties.GetString("Video.Profile", string.Empty);


            foreach (string profilePath in profilePaths)
            {
                try
                {
                    string fileName = Path.GetFileName(profilePath);
                    MediaProfile profile = MediaProfile.Load(profilePath);
                    if (profile != null)
                    {
                        if (!_context.SupportsAudio && profile.HasStreamType(MediaStream.StreamType.Audio))
                        {
                            continue; //  this profile is only for media with audio
                        }

                        _mediaProfilesComboBox.Items.Add(profile);

                        // Matches by file name, ignoring case, because OnApply stores only the
                        // file name, not the full path.
                        if (!string.IsNullOrEmpty(selectedFileName) && string.Equals(selectedFileName, Path.GetFileName(fileName),
                            StringComparison.OrdinalIgnoreCase))
                        {
                            selectedProfile = profile;
                        }

                    }
                }
                catch
                {

                }
            }

            // Setting the selection raises SelectedIndexChanged, which fills the labels. If no
            // stored profile matches, the first one is chosen. With an empty list nothing is
            // selected and the labels keep their designer text.
            if (selectedProfile != null)
            {
                _mediaProfilesComboBox.SelectedItem = selectedProfile;
            }
            else if (_mediaProfilesComboBox.Items.Count > 0)
            {
                _mediaProfilesComboBox.SelectedIndex = 0;
            }
        }

        private int GetFramerateIndex(double framerate)
        {
            double roundedValue = Math.Round(framerate);
            int result = 3;
            // Compares exact values, so 29.97 falls through to position 3, and so does -1.
            if (framerate == 1)
            {
                result = 0;
            }
            else if (framerate == 4)
            {
                result = 1;
            }
            else if (framerate == 7)
            {
                result = 2;
            }
            else if (framerate == 30)
            {
                result = 4;
            }

            return result;
        }

        /// <summary>
        /// Only the height decides the position and the width is ignored. For example, 1280×720
        /// gives 5 and 1280×800 gives 6. Height 360 or any unlisted height gives 3.
        /// </summary>
        private int GetResolutionIndex(int height, int width)
        {
            int result = 3;
            if (height == 144)
            {
                result = 0;
            }
            else if (height == 171)
            {
                result = 1;
            }
            else if (height == 270)
            {
                result = 2;
            }
            else if (height == 450)
            {
                result = 4;
            }
            else if (height == 720)
            {
                result = 5;
            }
            else if (height == 800)
            {
                result = 6;
            }
            return result;
        }

        private void _mediaProfilesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_mediaProfilesComboBox.SelectedItem is MediaProfile)
            {
                MediaProfile profile = _mediaProfilesComboBox.SelectedItem as MediaProfile;

                // A profile may lack either stream. The two update methods below then show "not
                // available" for that side.
                MediaVideoStream stream = profile.GetStream(BraneRix.WMediaEditor.
                    MediaStream.StreamType.Video) as MediaVideoStream;

                MediaAudioStream audioStream = profile.GetStream(BraneRix.WMediaEditor.
                    MediaStream.StreamType.Audio) as MediaAudioStream;
 
                UpdateVideoInfo(stream);
                UpdateAudoiInfo(audioStream);

                UpdateSizePerHour(profile);
            }
        }

        private void UpdateSizePerHour(MediaProfile entry)
        {
            int movieBitRate = entry.GetBitRate(); 
            int maxBitRate = entry.GetMaxBitRate(); 

            // A negative bit rate hides the label.
            if (movieBitRate < 0)
            {
                _sizePerHourLabel.Visible = false;
            }
            else
            {
                _sizePerHourLabel.Visible = true;

                // Shows a range when the maximum exceeds a positive average, otherwise a single
                // figure. Each figure is 3600 × rate / 8 / 1,000,000, so a rate of 1,000,000 gives
                // 450.
                if (movieBitRate > 0 && maxBitRate > movieBitRate)
                {
                    _sizePerHourLabel.Text = string.Format(Strings.VideoFileSize2, 3600D * movieBitRate / (8 * 1000000D), 3600D * maxBitRate / (8 * 1000000D));
                }
                else
                {
                    _sizePerHourLabel.Text = string.Format(Strings.VideoFileSize1, 3600D * movieBitRate / (8 * 1000000D));
                }
            }
        }

        private void UpdateAudoiInfo(MediaAudioStream audioStream)
        {
            // With no audio stream, shows "not available" and blanks the other three audio labels
            // so no old profile's values remain.
            if (audioStream == null)
            {
                _audioLabel.Text = Strings.NotAvailable;
                _samplingrateLabel.Text = string.Empty;
                _audioCompressionDetails.Text = string.Empty;
                _audioCompressionLabel.Text = string.Empty;
            }
            else
            {


                _audioLabel.Text = string.Format(Strings.AudioChannelNumber, audioStream.NumberOfChannels);
                _samplingrateLabel.Text = string.Format("{0} {1}", audioStream.SamplesPerSecond, Strings.Hz);
                _audioCompressionLabel.Text = audioStream.GetCompression();
                _audioCompressionDetails.Text = audioStream.GetCompressionInfo();
            }
        }

        private void UpdateVideoInfo(MediaVideoStream videoStream)
        {
            if (videoStream == null)
            {
                _videoLabel.Text = Strings.NotAvailable;
                _framesPerSecondLabel.Text = string.Empty;
                _compressionLabel.Text = string.Empty;
                _bitRateLabel.Text = string.Empty;
            }
            else
            {
                // A zero dimension shows the generic camera-resolution text instead of a
                // width×height pair.
                if (videoStream.BiHeight == 0 || videoStream.BiWidth == 0)
                {
                    _videoLabel.Text = Strings.Camera_Resolution;

                }
                else
                {
                    _videoLabel.Text = string.Format("{0}x{1}", videoStream.BiWidth, videoStream.BiHeight);
                }
                _framesPerSecondLabel.Text = string.Format("{0} fps", videoStream.FramesPerSecond);
                _compressionLabel.Text = videoStream.GetCompression();
                _bitRateLabel.Text = videoStream.GetCompressionInfo();
            }
        }

        /// <summary>
        /// Both radio buttons use this handler. Since they sit in the same container and exclude
        /// each other, reading the user profile button alone is enough. Manual settings and profile
        /// controls are never enabled together.
        /// </summary>
        private void _userProfileRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            tableLayoutPanel1.Enabled = _userProfileRadioButton.Checked;
            _mediaProfilesComboBox.Enabled = !_userProfileRadioButton.Checked;
            _videoInfoTable.Enabled = !_userProfileRadioButton.Checked;
        }
    }
}
