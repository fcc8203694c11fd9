// VideoRendererEventArgs, taken over from BraneRix.ComponentModel's, in the Lorvitor namespace.
namespace Lorvitor.ComponentModel
{
	using System;

	/// <summary>
	/// Event data that pairs a video renderer with the media channel it belongs to.
	/// </summary>
	public class VideoRendererEventArgs : EventArgs
	{
		// Fields
		private IVideoRenderer _renderer;
		private IMediaChannel _mediaChannel;

		// Methods
		public VideoRendererEventArgs(IMediaChannel channel, IVideoRenderer renderer)
		{
			// The parameter order is channel then renderer, which differs from the property order.
			// Both are immutable afterwards.
			this.Renderer = renderer;
			this.MediaChannel = channel;
		}


		// Properties
		public IVideoRenderer Renderer
		{
			get { return this._renderer; }
			private set { this._renderer = value; }
		}

		public IMediaChannel MediaChannel
		{
			get { return this._mediaChannel; }
			private set { this._mediaChannel = value; }
		}
	}
}
