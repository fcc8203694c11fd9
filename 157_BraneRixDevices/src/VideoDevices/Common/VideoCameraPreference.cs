/*
 * Describes one camera model: its type, identity, stream URL, default login, images, aspect
 * ratios, source and capability flags. Each concrete subclass decides through SupportsType which
 * camera type strings it answers for.
 */
namespace BraneRix.Devices.VideoDevices.Common {
    using System.Drawing;

    /// <summary>
    /// Abstract only because of SupportsType. Every other member is a settable auto-property with
    /// no checks, so null or empty values are stored exactly as given.
    /// </summary>
    internal abstract class VideoCameraPreference {
        /// <summary>
        /// Each subclass returns true for the type strings it matches, which links a preference to
        /// a camera type.
        /// </summary>
        public abstract bool SupportsType(string type);

        public string CameraType {
            get;
            set;
        } // Property CameraType

        public string CameraID {
            get;
            set;
        } // Property CameraID

        public string CameraName {
            get;
            set;
        } // Property CameraName

        public string MediaStreamUrl {
            get;
            set;
        } // Property MediaStreamUrl

        public string DefaultUser {
            get;
            set;
        } // Property DefaultUser

        public string DefaultPassword {
            get;
            set;
        } // Property DefaultPassword

        public Image LargeImage {
            get;
            set;
        } // Property LargeImage

        public Image MediumImage {
            get;
            set;
        } // Property MediumImage

        public Image SmallImage {
            get;
            set;
        } // Property SmallImage

        public VideoAspect AspectRatios {
            get;
            set;
        } // Property AspectRatios

        public VideoCameraSource CameraSource {
            get;
            set;
        } // Property CameraSource

        public bool RequiresAuthentication {
            get;
            set;
        } // Property RequiresAuthentication

        public bool SupportsAudio {
            get;
            set;
        } // Property SupportsAudio
    } // class VideoCameraPreference
} // namespace BraneRix.Devices.VideoDevices.Common
