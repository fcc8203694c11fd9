/*
 * Gives read-only access to the available media profiles.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface IMediaProfileProvider
    {
        IEnumerable<MediaProfile> GetMediaProfiles();
    }
}
