/*
 * Creates online renderers for a device channel or playback renderers, and finds or removes
 * existing ones by channel number or media channel.
 */
namespace BraneRix.ComponentModel
{
    public interface IVideoRenderers
    {
        IVideoRenderer CreateOnlineRenderer(IDevice device, int channelNumber);
        IVideoRenderer CreatePlaybackRenderer();

        IVideoRenderer GetExisting(int channelNumber);
        IVideoRenderer GetExisting(IMediaChannel channel);

        void Remove(int channelNumber);
        void Remove(IMediaChannel channel);
        
        void Clear();
    }
}
