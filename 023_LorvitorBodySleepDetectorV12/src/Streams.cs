using System.IO;

// Written from its callers: the file reader the body-sleep model hands the model utilities.
namespace Lorvitor.BodySleepDetectorV1_2
{
	internal static class Streams
	{
		/// <summary>
		/// Opens a file under the plugin's own folder (the model files ship beside the plugin); null when there is none,
		/// as the utilities expect of a missing resource. The folder is the one the plugin was loaded from (CodeBase:
		/// a shadow copy's Location holds the dll alone).
		/// </summary>
		internal static Stream ReadStreamFromFile(string path)
		{
			var file = Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(Streams).Assembly.CodeBase).LocalPath), path);
			return File.Exists(file) ? File.OpenRead(file) : null;
		}
	}
}
