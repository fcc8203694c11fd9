using System.IO;

// Written for this build: the file reader the body-sleep model hands 052's model utilities (no part held it).
namespace Lorvitor.BodySleepDetectorV1_2
{
	internal static class Streams
	{
		/// <summary>
		/// Opens a file under the plugin's own folder (the model files ship beside the plugin); null when there is none,
		/// as 052's utilities expect of a missing resource.
		/// </summary>
		internal static Stream ReadStreamFromFile(string path)
		{
			var file = Path.Combine(Path.GetDirectoryName(typeof(Streams).Assembly.Location), path);
			return File.Exists(file) ? File.OpenRead(file) : null;
		}
	}
}
