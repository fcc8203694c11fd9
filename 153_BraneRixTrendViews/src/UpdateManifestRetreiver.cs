using System;

namespace BraneRix.UI.Core
{
	// A plain stand-in for the firmware-update server lookup (the retriever is in
	// no part). It reaches no server and finds no manifest: null, with the caller's exception left as it is.
	public static class UpdateManifestRetreiver
	{
		public static UpdateVersionManifest GetUpdatesManifest(string deviceName, ref Exception caughtException)
		{
			return null;
		}
	}
}
