/*
 * Writes a Windows Media profile XML to a temp file, loads it through MediaProfile and checks the
 * stream values it reads. The second test then checks the names VideoUtilities gives to video
 * files.
 */
using System;
using System.IO;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.DEBUG;
using BraneRix.WMediaEditor;
using Xunit;

namespace Tests
{
    // The video helpers: the Windows Media profile reader (WMediaEditor) and VideoUtilities' file naming and
    // index loading. The import wizard: VideoImportWizardTests.
    public class VideoImportTests
    {
        /// <summary>
        /// The profile has three stream configs: video, audio, and a third whose major type the
        /// reader does not recognise. The video's buffer window, the audio's bitratemax and the
        /// frame timing all figure in the assertions.
        /// </summary>
        private const string Profile =
            "<profile version=\"589824\" name=\"Video 300k\" description=\"test profile\">" +
            "<streamconfig majortype=\"{73646976-0000-0010-8000-00AA00389B71}\" streamnumber=\"2\" streamname=\"Video\" bitrate=\"300000\" bufferwindow=\"5000\">" +
            "<videomediaprops maxkeyframespacing=\"80000000\" quality=\"75\"/>" +
            "<wmmediatype><videoinfoheader dwbitrate=\"300000\" avgtimeperframe=\"333333\"><bitmapinfoheader biwidth=\"640\" biheight=\"480\"/></videoinfoheader></wmmediatype>" +
            "</streamconfig>" +
            "<streamconfig majortype=\"{73647561-0000-0010-8000-00AA00389B71}\" streamnumber=\"1\" streamname=\"Audio\" bitrate=\"64000\" bitratemax=\"96000\">" +
            "<wmmediatype><waveformatex nChannels=\"2\" nSamplesPerSec=\"44100\" wBitsPerSample=\"16\"/></wmmediatype>" +
            "</streamconfig>" +
            "<streamconfig majortype=\"{00000000-0000-0000-0000-000000000001}\" streamnumber=\"3\" bitrate=\"1\"/>" +
            "</profile>";

        [Fact]
        public void ProfileReadsStreamsAndSumsBitRates()
        {
            var path = Path.Combine(Path.GetTempPath(), "video-profile-test.prx");
            File.WriteAllText(path, Profile);
            var profile = MediaProfile.Load(path);

            Assert.Equal("Video 300k", profile.Name);
            // the unknown stream type is dropped
            Assert.Equal(2, profile.Streams.Count());
            // The totals add 5000 to the two stream bitrates, 300000 and 64000; the max total
            // swaps the audio's bitratemax 96000 in place of 64000.
            Assert.Equal(5000 + 300000 + 64000, profile.GetBitRate());
            Assert.Equal(5000 + 300000 + 96000, profile.GetMaxBitRate());
            var video = (MediaVideoStream)profile.GetStream(MediaStream.StreamType.Video);
            Assert.Equal(640, video.BiWidth);
            Assert.False(video.UseCameraResolution);
            // maxkeyframespacing is read in 100-nanosecond ticks, and 80000000 ticks are 8
            // seconds.
            Assert.Equal(TimeSpan.FromSeconds(8), video.MaxKeyFrameSpacing);
            // avgtimeperframe 333333 ticks gives 10000000 / 333333, about 30.00003 frames per
            // second, which equals 30 at two decimals.
            Assert.Equal(30.0, video.FramesPerSecond, 2);
            var audio = (MediaAudioStream)profile.GetStream(MediaStream.StreamType.Audio);
            Assert.Equal(2, audio.NumberOfChannels);
            Assert.Equal("Stereo", VideoUtilities.GetAudioString(audio.NumberOfChannels));
            Assert.Equal("4 channels", VideoUtilities.GetAudioString(4));
            // A missing file makes Load return null instead of throwing.
            Assert.Null(MediaProfile.Load(path + ".missing"));
        }

        [Fact]
        public void VideoFileNamesFollowChannelAndPartCount()
        {
            var channel = new MediaChannel(MediaType.Video, 1);
            // The name is Video_, then the channel number in two digits and the part count in
            // three: channel 1 with 0 parts gives Video_01_000.wmv, and one added part gives 001.
            Assert.Equal(Path.Combine("rec", "Video_01_000.wmv"), VideoUtilities.GetVideoFileName("rec", channel));
            channel.Parts.Add(new MediaPart("a.wmv", new DateTime(2020, 1, 2, 22, 0, 0), TimeSpan.FromHours(1), null));
            Assert.Equal(Path.Combine("rec", "Video_01_001.wmv"), VideoUtilities.GetVideoFileName("rec", channel));
        }
    }
}
