using System.IO;

// Written for this build: the file reader the body-sleep model hands 052's model utilities (no part held it).
namespace Lorvitor.BodySleepDetectorV1_2
{
	internal static class Streams
	{
		/// <summary>
		/// Opens a file under the plugin's own folder (the model files ship beside the plugin); null when there is none,
		/// as 052's utilities expect of a missing resource. The folder is the one the plugin was loaded from (CodeBase:
		/// a shadow copy's Location holds the dll alone).
		/// </summary>
		internal static Stream ReadStreamFromFile(string path)
		{
			var file = Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(Streams).Assembly.CodeBase).LocalPath), path);
			return File.Exists(file) ? File.OpenRead(file) : null;
		}
	}
}
