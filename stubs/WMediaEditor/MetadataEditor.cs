using System;

// Stand-in for Lorvitor.WMediaEditor (a media file's metadata read through the Windows Media Format SDK, WMVCore.dll,
// which is not had here): opening a file's metadata throws PlatformNotSupportedException, as no Windows Media
// Format SDK is here; EBMScanResult then skips the video file.
namespace Lorvitor.WMediaEditor
{
	/// <summary>The attribute names EBMScanResult asks for (Windows Media attribute names).</summary>
	public static class KeyConstants
	{
		public const string VIDEO_CREATION_TIME = "WM/MediaOriginalBroadcastDateTime";
		public const string DURATION = "Duration";
	}

	/// <summary>A media file's metadata attributes.</summary>
	public sealed class MetadataEditor : IDisposable
	{
		public MetadataEditor(string fileName)
		{
			throw new PlatformNotSupportedException("The Windows Media Format SDK (WMVCore.dll) is not here: no metadata of " + fileName);
		}

		public object GetAttributeByName(string name) { return null; }

		public void Dispose() { }
	}
}
