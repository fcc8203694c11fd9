using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.DataManagement.DeviceSupport
{
    /// <summary>
    /// The one list of video recording profiles: Application creates it over the media profile provider
    /// at start (CreateInstance); device pages and recording types read it through Instance.
    /// </summary>
    public class MediaProfileManager
    {
        private readonly IMediaProfileProvider _provider;

        private MediaProfileManager(IMediaProfileProvider provider)
        {
            _provider = provider;
        }

        public static MediaProfileManager Instance { get; private set; }

        public static void CreateInstance(IMediaProfileProvider provider)
        {
            Instance = new MediaProfileManager(provider);
        }

        public MediaProfile[] GetMediaProfiles() => _provider.GetMediaProfiles().ToArray();
    }
}
