/*
 * Shows a device's stored video recording settings in a wizard page and writes the edited values
 * back into the same property bag on apply. The Load handler fills the frame rate and size lists,
 * turns stored values into list indices, reads the check boxes, delay and profile id, and then
 * binds the media profiles. OnApply turns the selected indices back into values. The list order in
 * Load must match the index mappings in the helper methods, or saved and reloaded values will
 * disagree. Choosing a profile refreshes the read-only stream details and the estimated file size
 * per hour.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagement.DeviceSupport;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.VideoDevicesUI.Generic
{
   public partial class GenericVideoRecordingPage : WizardPage
   {
      /// <summary>
      /// Set only at the end of the Load handler, so OnApply does nothing if the page was never
      /// loaded and cannot overwrite stored properties with values read from empty lists.
      /// </summary>
      private bool _initialized;
      /// <summary>
      /// Starts false and changes only in the delay text handler, which reports whether the delay
      /// text parses as a number.
      /// </summary>
      private bool _isValid;
      private readonly DeviceInformation _deviceInfo;

      public GenericVideoRecordingPage(DeviceInformation deviceInfo)
      {
         InitializeComponent();
         // Kept by reference: OnApply writes its results straight into this object's Properties.
         _deviceInfo = deviceInfo;
         Title = Strings.VideoRecording;
         Description = Strings.VideoREcordingDescription;
      }

      public override bool IsValid
      {
         get { return _isValid; }
      }

      public override void OnApply()
      {
         if (!_initialized)
         {
            return;
         }

         // A width and height of -1 mean the first list entry, the device's own resolution, and
         // load back as index 0.
         _deviceInfo.Properties["Video.Framerate"] = GetVideoFramerate();
         _deviceInfo.Properties["Video.Height"] = GetVideoHeight();
         _deviceInfo.Properties["Video.Width"] = GetVideoWidth();
         _deviceInfo.Properties["Video.Flip"] = _flipCheckBox.Checked;
         _deviceInfo.Properties["Video.Mirror"] = _mirrorCheckBox.Checked;
         _deviceInfo.Properties["Video.RecordAudio"] = _recordAudioCheckBox.Checked;
         double delay;
         DoubleUtils.TryParseInvariant(_videoDelayTextBox.Text, out delay);
         // The delay is stored in ticks, for example 0.5 seconds becomes 5,000,000.
         _deviceInfo.Properties["Video.Delay"] = (int)TimeSpan.FromSeconds(delay).Ticks;

         // A profile id is stored only when the Windows Media option is checked and a profile is
         // selected. Otherwise an empty id is stored, which Load reads back as user-defined
         // settings.
         var profile = _mediaProfilesComboBox.SelectedItem as MediaProfile;

         if (_windowsMediaRadioButton.Checked && profile != null)
         {
            _deviceInfo.Properties["Video.Profile"] = profile.Id;
         }
         else
         {
            _deviceInfo.Properties["Video.Profile"] = string.Empty;

         }
      }

      private void LorvitorT1TemplatePropetiesPage_Load(object sender, EventArgs e)
      {
         _recordingFramerateComboBox.BeginUpdate();
         _recordingFramerateComboBox.Items.Add("1");
         _recordingFramerateComboBox.Items.Add("2");
         _recordingFramerateComboBox.Items.Add("5");
         _recordingFramerateComboBox.Items.Add("10");
         _recordingFramerateComboBox.Items.Add("20");
         _recordingFramerateComboBox.Items.Add("25");
         _recordingFramerateComboBox.EndUpdate();
         // The list must be filled before the index is set. For example, a stored rate of 10.0
         // gives index 3, which shows "10".
         _recordingFramerateComboBox.SelectedIndex = GetVideoFramesrateIndex();

         _recordingSizeComboBox.BeginUpdate();
         _recordingSizeComboBox.Items.Add(Strings.DeviceResolution);
         _recordingSizeComboBox.Items.Add("320x240 (QVGA)");
         _recordingSizeComboBox.Items.Add("640x480 (VGA)");
         _recordingSizeComboBox.Items.Add("768x576 (PAL)");
         _recordingSizeComboBox.Items.Add("800x600 (SVGA)");
         _recordingSizeComboBox.Items.Add("1280x720 (HD 720)");
         _recordingSizeComboBox.Items.Add("1920x1080 (HD 1080)");
         _recordingSizeComboBox.EndUpdate();
         // A stored height of 576 gives index 3, the PAL entry; a missing height gives the device
         // resolution entry.
         _recordingSizeComboBox.SelectedIndex = GetVideoSizeIndex();

         _flipCheckBox.Checked = _deviceInfo.Properties.GetBool("Video.Flip", false);
         _mirrorCheckBox.Checked = _deviceInfo.Properties.GetBool("Video.Mirror", false);
         _recordAudioCheckBox.Checked = _deviceInfo.Properties.GetBool("Video.RecordAudio", false);
         // Converts the stored ticks back to seconds, for example 5,000,000 ticks shows as 0.5.
         var delay = TimeSpan.FromTicks(_deviceInfo.Properties.GetInt("Video.Delay", 0));
         _videoDelayTextBox.Text = delay.TotalSeconds.ToString();

         var videoProfile = _deviceInfo.Properties.GetString("Video.Profile", string.Empty);

         // Setting these raises CheckedChanged on the user radio button whenever its state
         // changes, which enables one settings group and disables the other.
         _userProfileRadioButton.Checked = string.IsNullOrEmpty(videoProfile);
         _windowsMediaRadioButton.Checked = !string.IsNullOrEmpty(videoProfile);
         InitializeProfiles(videoProfile);

         // Set last, after every control holds its loaded value.
         _initialized = true;

      }

      private void InitializeProfiles(string mediaProfileId)
      {
         
         // Profile ids are compared ignoring case. If several profiles match, the last one wins,
         // and an empty id never matches.
         var profiles = MediaProfileManager.Instance.GetMediaProfiles().ToList();
         MediaProfile matchingProfile = null;
         foreach (var profile in profiles)
         {
            if (!string.IsNullOrEmpty(mediaProfileId) && string.Equals(mediaProfileId, profile.Id, StringComparison.OrdinalIgnoreCase))
            {
               matchingProfile = profile;
            }
         }
         // DisplayMember is set before DataSource so the items show their display names as soon as
         // they are bound.
         _mediaProfilesComboBox.DisplayMember = "DisplayName";
         _mediaProfilesComboBox.DataSource = profiles;
        
         if (matchingProfile != null)
         {
            _mediaProfilesComboBox.SelectedItem = matchingProfile;
         }
         else if (_mediaProfilesComboBox.Items.Count > 0)
         {
            // With no match, the first profile is selected so the detail labels always describe a
            // profile when any exist.
            _mediaProfilesComboBox.SelectedIndex = 0;
         }
      }

      int GetVideoFramesrateIndex()
      {
         // Index 4 is 20 fps. It is used when no double is stored or when the value is not in the
         // list, for example 15, which is then saved as 20 on the next apply.
         int index = 4;
         if (!_deviceInfo.Properties.ValueExists("Video.Framerate", typeof(double)))
         {
            return index;
         }

         var value = (double)_deviceInfo.Properties["Video.Framerate"];

         if (value == 1)
         {
            index = 0;
         }
         else if (value == 2)
         {
            index = 1;
         }
         else if (value == 5)
         {
            index = 2;
         }
         else if (value == 10)
         {
            index = 3;
         }
         else if (value == 25)
         {
            index = 5;
         }
         return index;
      }

      int GetVideoSizeIndex()
      {
         int index = 0;
         // Only the height is read; the list entry implies the width. A missing or unlisted height
         // gives index 0.
         if (!_deviceInfo.Properties.ValueExists("Video.Height", typeof(int)))
         {
            return index;
         }

         var value = (int)_deviceInfo.Properties["Video.Height"];
         switch (value)
         {
            case 240:
               index = 1;
               break;
            case 480:
               index = 2;
               break;
            case 576:
               index = 3;
               break;
            case 600:
               index = 4;
               break;
            case 720:
               index = 5;
               break;
            case 1080:
               index = 6;
               break;
         }


         return index;
      }

      int GetVideoWidth()
      {
         // Index 0 (device resolution) and no selection (-1) both leave -1.
         int width = -1;

         switch (_recordingSizeComboBox.SelectedIndex)
         {
            case 1:
               width = 320;
               break;
            case 2:
               width = 640;
               break;
            case 3:
               width = 768;
               break;
            case 4:
               width = 800;
               break;
            case 5:
               width = 1280;
               break;
            case 6:
               width = 1920;
               break;

         }

         return width;
      }

      int GetVideoHeight()
      {
        int height = -1;

         switch (_recordingSizeComboBox.SelectedIndex)
         {
            case 1:
               height = 240;
               break;
            case 2:
               height = 480;
               break;
            case 3:
               height = 576;
               break;
            case 4:
               height = 600;
               break;
            case 5:
               height = 720;
               break;
            case 6:
               height = 1080;
               break;
         }

         return height;
      }

      double GetVideoFramerate()
      {
         // The default of 20 covers index 4 and also no selection.
         double framerate = 20;
         
         switch (_recordingFramerateComboBox.SelectedIndex)
         {
            case 0:
               framerate = 1;
               break;
            case 1:
               framerate = 2;
               break;
            case 2:
               framerate = 5;
               break;
            case 3:
               framerate = 10;
               break;
            case 5:
               framerate = 25;
               break;

         }

         return framerate;
      }

      private void _videoDelayTextBox_TextChanged(object sender, EventArgs e)
      {
         double result;

         // The error is shown beside label5, and RaiseStatusChanged lets the wizard read IsValid
         // again.
         if (!DoubleUtils.TryParseInvariant(_videoDelayTextBox.Text, out result))
         {
            _errorProvider.SetError(label5, Strings.InvalidNumber);
            _isValid = false;
         }
         else
         {
            _errorProvider.Clear();
            _isValid = true;
         }

         RaiseStatusChanged();
      }

      private void _userProfileRadioButton_CheckedChanged(object sender, EventArgs e)
      {
         // Only the user radio button has this handler. Checking the other button unchecks this
         // one, so this also runs then and switches the groups.
         tableLayoutPanel1.Enabled = _userProfileRadioButton.Checked;
         _mediaProfilesComboBox.Enabled = !_userProfileRadioButton.Checked;
         _videoInfoTable.Enabled = !_userProfileRadioButton.Checked;

      }

      private void _mediaProfilesComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         // Skips a null or non-profile selection, for example while the data source is being
         // bound.
         if (!(_mediaProfilesComboBox.SelectedItem is MediaProfile))
         {
            return;
         }

         var entry = _mediaProfilesComboBox.SelectedItem as MediaProfile;
         var videoStream = entry.GetStream(MediaStream.StreamType.Video) as MediaVideoStream;
         var audioStream = entry.GetStream(MediaStream.StreamType.Audio) as MediaAudioStream;
         UpdateVideoInfo(videoStream);
         UpdateAudoiInfo(audioStream);

         UpdateSizePerHour(entry);
      }

      private void UpdateSizePerHour(MediaProfile entry)
      {
         // A negative bit rate hides the label. Otherwise rates are divided by 8e6 after
         // multiplying by 3600, which turns bits per second into megabytes per hour: 1,000,000
         // gives 450.
         var bitRate = entry.GetBitRate();
         var maxBit = entry.GetMaxBitRate();
         if (bitRate < 0)
         {
            _sizePerHourLabel.Visible = false;
         }
         else
         {
            _sizePerHourLabel.Visible = true;
            // A range is shown only when the average is positive and the maximum is higher. A rate
            // of 0 with a higher maximum shows the single value.
            if ((bitRate > 0) && (maxBit > bitRate))
            {
               _sizePerHourLabel.Text = string.Format(Strings.VideoFileSize2, 3600d * bitRate / 8e6, 3600d * maxBit / 8e6);
            }
            else
            {
               _sizePerHourLabel.Text = string.Format(Strings.VideoFileSize1, 3600d * bitRate / 8e6);
            }
         }
      }

      private void UpdateAudoiInfo(MediaAudioStream audioStream)
      {
         // With no audio stream, only the channel label shows the not-available text and the other
         // fields are cleared.
         if (audioStream == null)
         {
            _audioLabel.Text =Strings.NA;
            _samplingrateLabel.Text = string.Empty;
            _audioCompressionDetailsLabel.Text = string.Empty;
            _audioCompressionLabel.Text = string.Empty;
         }
         else
         {
            _audioLabel.Text = string.Format(Strings.AudioChannelNumber, audioStream.NumberOfChannels);
            _samplingrateLabel.Text = string.Format("{0} {1}", audioStream.SamplesPerSecond,Strings.Hz);
            _audioCompressionLabel.Text = audioStream.GetCompression();
            _audioCompressionDetailsLabel.Text = audioStream.GetCompressionInfo();
         }
      }

      private void UpdateVideoInfo(MediaVideoStream videoStream)
      {
         if (videoStream == null)
         {
            _videoLabel.Text = Strings.NA;
            _framesPerSecondLabel.Text = string.Empty;
            _compressionLabel.Text = string.Empty;
            _compressionInfoLabel.Text = string.Empty;
            _bitRateLabel.Text = string.Empty;
         }
         else
         {
            // A zero width or height shows the camera resolution text instead of a size.
            if ((videoStream.BiHeight == 0) || (videoStream.BiWidth == 0))
            {
               _videoLabel.Text = Strings.Camera_Resolution;
            }
            else
            {
               _videoLabel.Text = string.Format("{0}x{1}", videoStream.BiWidth, videoStream.BiHeight);
            }
            _framesPerSecondLabel.Text = string.Format("{0} fps", videoStream.FramesPerSecond);
            _compressionLabel.Text = videoStream.VBREnabled ? Strings.Variable_bit_rate : Strings.Constant_bit_rate;
            // Variable bit rate shows the quality as a percent. Constant bit rate shows the bit
            // rate in bps.
            _compressionInfoLabel.Text = videoStream.VBREnabled
               ? Strings.Quality_
               : Strings.Bit_rate_;
            _bitRateLabel.Text = videoStream.VBREnabled
               ? string.Format("{0} %", videoStream.VBRQuality)
               : string.Format("{0} bps", videoStream.DWBitRate);
         }
      }
   }
}
