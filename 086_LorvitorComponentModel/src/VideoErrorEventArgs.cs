// VideoErrorEventArgs, taken over from BraneRix.ComponentModel's, in the Lorvitor namespace.
namespace Lorvitor.ComponentModel
{
	using System;

	/// <summary>
	/// Event data for an error reported by a video renderer, with a numeric code and a message.
	/// </summary>
	public class VideoErrorEventArgs : EventArgs
	{
		// Fields
		private IVideoRenderer _renderer;
		private string _errorMessage;
		private int _errorCode;

		// Methods
		public VideoErrorEventArgs(IVideoRenderer renderer, int errorCode, string errorMessage)
		{
			// Set once here. The private setters keep the event data read-only for handlers.
			this.ErrorMessage = errorMessage;
			this.ErrorCode = errorCode;
			this.Renderer = renderer;
		}


		// Properties
		public IVideoRenderer Renderer
		{
			get { return this._renderer; }
			private set { this._renderer = value; }
		}

		public string ErrorMessage
		{
			get { return this._errorMessage; }
			private set { this._errorMessage = value; }
		}

		public int ErrorCode
		{
			get { return this._errorCode; }
			private set { this._errorCode = value; }
		}
	}
}
