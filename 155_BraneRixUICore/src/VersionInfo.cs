/*
 * Holds read-only details of a release and picks one of its download URLs from the current clock
 * second.
 */
using System;

namespace BraneRix.UI.Core
{
	public class VersionInfo
	{
		#region Fields

		private Version _version;
		private string _friendlyName;
		private string _infoUrl;
		private string[] _downloadUrls;
		private bool _isFinal;

		#endregion

		#region Public Methods

		public Version Version
		{
			get { return this._version; }
		}

		public string FriendlyName
		{
			get { return this._friendlyName; }
		}

		public string InfoUrl
		{
			get { return this._infoUrl; }
		}

		public string[] DownloadUrls
		{
			// Returns a copy so callers cannot change the stored list.
			get { return (string[])this._downloadUrls.Clone(); }
		}

		public bool IsFinal
		{
			get { return this._isFinal; }
		}

		public string ChooseDownloadUrl()
		{
			DateTime now = DateTime.Now;
			string[] urlAry = DownloadUrls;
			// The second (0 to 59) modulo the URL count picks the entry: three URLs at second 40
			// give index 1.
			int index = Math.Abs(now.Second % urlAry.Length);
			string url = urlAry[index];
			return url;
		}

		public VersionInfo()
		{

		}
		public VersionInfo(Version version, string friendlyName, string infoUrl, string[] downloadUrls, bool isFinal)
		{
			this._version = version;
			this._friendlyName = friendlyName;
			this._infoUrl = infoUrl;
			this._downloadUrls = (string[])downloadUrls.Clone();
			this._isFinal = isFinal;
		}
		#endregion
	}
}
