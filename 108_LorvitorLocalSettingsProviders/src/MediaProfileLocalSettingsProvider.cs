/*
 * Lists media profiles from the .prx files in one directory, parsing each one as XML. The four
 * known file names get a localized display name. A file that fails to open or parse makes Load
 * return null, and GetMediaProfiles leaves it out.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;
using Lorvitor.CommonStrings;

namespace Lorvitor.LocalSettingsProviders
{
	public class MediaProfileLocalSettingsProvider : IMediaProfileProvider
	{
		/// <summary>
		/// Lookups use the dictionary's default case-sensitive comparer, so "vbr50_audio.prx" gets
		/// no display name.
		/// </summary>
		private static readonly Dictionary<string, string> KnownVideoProfiles = new Dictionary<string, string>
		{
			{"VBR50_Audio.prx", Strings.AudioAndVideoLowQuality},
			{"VBR50_NoAudio.prx", Strings.OnlyVideoLowQuality},
			{"VBR80_Audio.prx", Strings.AudioAndVideoHighQuality},
			{"VBR80_NoAudio.prx", Strings.OnlyVideoHighQuality}
		};

		private string _path;

		public MediaProfileLocalSettingsProvider(string path)
		{
			_path = path;
		}

		public IEnumerable<MediaProfile> GetMediaProfiles()
		{
			// Searches only the top level of _path. A missing directory throws here, outside
			// Load's catch.
			IEnumerable<string> files = Directory.GetFiles(_path, "*.prx");

			List<MediaProfile?> profiles = new List<MediaProfile?>();

			foreach (string file in files)
			{
				profiles.Add(Load(file));
			}

			return profiles.Where(x => x != null).ToArray()!;
		}

		public static MediaProfile? Load(string path)
		{
			FileStream? fileStream = null;
			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external entities and DTDs are not fetched while loading.
				doc.XmlResolver = null;
				fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
				doc.Load(fileStream);
				// Files not listed in KnownVideoProfiles get a null display name.
				string? displayName = GetDisplayName(path);
				return new MediaProfile(path, displayName, doc.DocumentElement);
			}
			catch
			{
				// No logging here because many files from the directory will not be used by this provider and logging is added in the consuming provider
			}
			finally
			{
				// The stream is closed whether loading succeeded or failed.
				fileStream?.Close();
			}

			return null;
		}

		private static string? GetDisplayName(string path)
		{
			string? file = Path.GetFileName(path);

			if (file != null && KnownVideoProfiles.ContainsKey(file))
			{
				return KnownVideoProfiles[file];
			}

			return null;
		}
	}
}
