/*
 * Represents one virtual recording described by an XML file that points at other recordings in the
 * same directory. The constructor parses the XML straight away for the recording id, start time
 * and subject information. Signal data is read only when LoadData or LoadRecording is called.
 * Loading scans the XML file's directory with the plugins handed in and matches each
 * recordingsource element to a found recording by folder name. It loads that recording into the
 * caller's shared signal, media and device event containers, then tags newly added channels with
 * their source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;
using System.Threading;
using System.Threading.Tasks;

namespace BraneRix.DataEngine.VirtualFileFormat
{
	public class VirtualFileFormatScanResult : IScanResult
	{
		/// <summary>
		/// Built in the constructor from the storage location handed in; Info, Path, RecordingName
		/// and StoragePath all read from it.
		/// </summary>
		private RecordingInfo _info;

		protected bool _isLoaded;
		private ILoadLogger _loadLogger;
		private string _filename;
		private IPlugin[] _plugins;
		private List<IScanResult> _scanResults;
		protected bool _isInfoLoaded;

		public VirtualFileFormatScanResult(string filename, IRecordingStorage location, IPlugin[] plugins)
		{
            _plugins = plugins;
			_filename = filename;
			_scanResults = new List<IScanResult>();
			// Type is this class's constant property, so the info's type is "VirtualFile";
			// LoadSubjectInfo must run after this because it writes into _info.
			_info = new RecordingInfo(location)
			{
				Type = Type,
			};
			// Parsing happens at construction, so an unreadable or malformed file makes the
			// constructor throw, and with it ScanPath.
			LoadSubjectInfo();

		}

		protected void LoadSubjectInfo()
		{
			if (!string.IsNullOrEmpty(_filename))
			{
				XmlDocument xdoc = new XmlDocument();
				// With no resolver, external DTDs or entities referenced by the file are not
				// fetched.
				xdoc.XmlResolver = null;
				xdoc.Load(_filename);

                // Both recid and started are optional child elements; when one is absent the info
                // keeps its default value.
                if (xdoc.DocumentElement["recid"] != null)
                {
                    _info.RecID = xdoc.DocumentElement["recid"].InnerText;
                }

                if (xdoc.DocumentElement["started"] != null)
                {
                    _info.RecordingStart = xdoc.DocumentElement["started"].InnerText.CompactISOAsDateTime();
                }

				XmlNode subjectNode = xdoc.DocumentElement.SelectSingleNode("information");
				if (subjectNode != null)
				{
					SetSubjectInfo(GenerateInfoFromXml(subjectNode));
				}

			}
		}

        public void Close() { }

		protected void SetSubjectInfo(SubjectInfo info)
		{
			// The subject is replaced only when none is set or the existing one has an empty
			// FullName, so a named subject is never overwritten.
			if (_info.SubjectInfo == null || string.IsNullOrEmpty(_info.SubjectInfo.FullName))
			{
				_info.SubjectInfo = info;
			}
		}

		private SubjectInfo GenerateInfoFromXml(XmlNode node)
		{
			SubjectInfo info = SubjectInfo.FromXML(node.OuterXml);

			return info;
		}

		protected void LogAction(string action)
		{
			if (_loadLogger != null)
			{
				_loadLogger.LogAction(action);
			}
		}

		#region IScanResult Members
		public virtual void CopyRecordingTo(string folderName)
		{
		}

		public event EventHandler LoadComplete;

		/// <summary>
		/// Returns a fresh empty array on every call.
		/// </summary>
		public string[] Files
		{
			get
			{
				List<string> files = new List<string>();
				return files.ToArray();
			}
		}

		public string Type
		{
			get 
			{ 
				return "VirtualFile"; 
			}
		}

		// The newer IScanResult's members the old one did not have: a virtual recording holds no data files of its own.
		public string[] DataFiles { get { return Files; } }
		public string ScoringOwner { get; set; } = "";
		public string StoragePath { get { return _info.Storage.StoragePath; } }
		public bool HasALocalDatabase { get { return false; } }
		public bool IsLocked { get; set; }

		public IRecordingInfo Info
		{
			get { return _info; }
		}

		public Task LoadData(ISignals signals, TemporaryScorings scorings, IMediaChannels mediaChannels, IDeviceEvents deviceEvents, CancellationToken cancellationToken)
		{
			return LoadData(LoadOptions.All, signals, scorings, mediaChannels, deviceEvents, cancellationToken);
		}

		public async Task LoadData(LoadOptions options, ISignals signals, TemporaryScorings scorings, IMediaChannels mediaChannels, IDeviceEvents deviceEvents, CancellationToken cancellationToken)
		{
			// After a load completes, later calls return at once without touching the passed
			// containers.
			if (!_isLoaded)
			{
				LogAction("Loading Virtual File Format file for " + Type + " events...");

				await LoadXml(options, signals, scorings, mediaChannels, deviceEvents, cancellationToken);

				// Set only after LoadXml returns without throwing, so a failed load can run again
				// and LoadComplete is raised once per instance.
				_isLoaded = true;

				// fire event letting everyone know that the load is complete
				if (LoadComplete != null)
				{
					LoadComplete(this, EventArgs.Empty);
				}
			}
		}

		private async Task LoadXml(LoadOptions options, ISignals signals, TemporaryScorings scorings, IMediaChannels mediaChannels, IDeviceEvents deviceEvents, CancellationToken cancellationToken)
		{
			XmlDocument xdoc = new XmlDocument();
			xdoc.XmlResolver = null;
			xdoc.Load(_filename);

			// Only direct recordingsource children of the root count; with none, the directory is
			// not scanned at all.
			XmlNodeList sourceNodes = xdoc.DocumentElement.SelectNodes("recordingsource");

			if (sourceNodes.Count > 0)
			{
				CompositeScanner scanner = CompositeScanner.CreateNew(_plugins);
				scanner.AllowStandaloneNatives = false;
				// Only recordings found in the XML file's own directory can be matched below.
				IScanResult[] results = scanner.ScanPath(System.IO.Path.GetDirectoryName(_filename));
				List<IScanResult> resultsList = new List<IScanResult>(results);

				foreach (XmlNode sourceNode in sourceNodes)
				{
					try
					{
						if (sourceNode["filename"] != null && sourceNode["folder"] != null)
						{
							string name = sourceNode["filename"].InnerText;
							string folder = sourceNode["folder"].InnerText;

							// The folder text is compared with each found result's recording name;
							// the first match wins and a source with no match is skipped.
							IScanResult result = resultsList.Find(r => r.Info.Storage.RecordingName == folder);
							if (result != null)
							{
								try
								{
									result.LoadLogger = _loadLogger;
									// Each source gets its own TemporaryScorings built on the
									// shared deviceEvents, so the caller's scorings argument is
									// not handed to the sub-recording.
									var result2 = new TemporaryScorings(new Lorvitor.ScoringEngine.Scorings(deviceEvents, scoringOwner: ""));
									await result.LoadData(options, signals, result2, mediaChannels, deviceEvents, cancellationToken);
																	}
								catch {}
								// signals accumulates across sources, so only channels still
								// lacking a Source get this recording's name: with sources A then
								// B, A's channels are tagged "A" first and keep it when B's
								// channels are tagged "B".
								foreach (ISignal signal in signals)
								{
									if (signal.Info is ChannelTemplate channel)
									{
										if (string.IsNullOrEmpty(channel.Source))
										{
											channel.Source = result.Info.Storage.RecordingName;
										}
									}
								}

							}
						}
					}
					catch { }
				}
			}
		}

		public Task<IRecording> LoadRecording(CancellationToken cancellationToken)
		{	
			return LoadRecording(LoadOptions.All, cancellationToken);
		}

		public async Task<IRecording> LoadRecording(LoadOptions options, CancellationToken cancellationToken)
		{
			// Fresh containers are made on each call and filled by LoadData; the Recording then
			// wraps the signals, the scorings' Source, the media channels and the empty Files
			// array.
			IDeviceEvents deviceEvents = new WritableDeviceEvents();
			ISignals signals = new Signals();
			var scorings = new TemporaryScorings(new Lorvitor.ScoringEngine.Scorings(deviceEvents, scoringOwner: ""));
			IMediaChannels mediaChannels = new MediaChannels();

			await LoadData(options, signals, scorings, mediaChannels, deviceEvents, cancellationToken);
			IRecording recording = new Recording(_info, signals, scorings.Source, mediaChannels, Files);
            
			return recording;
		}

		public string Path
		{
			get { return _info.Storage.Directory; }
		}

		public string RecordingName
		{
			get { return _info.Storage.RecordingName; }
		}

		public string ScanType
		{
			get { return Info.Type; }
		}
		#endregion

		#region IScanResult Members

		public ILoadLogger LoadLogger
		{
			get
			{
				return _loadLogger;
			}
			set
			{
				_loadLogger = value;
			}
		}

		#endregion

        #region IScanResult Members


        public bool IsNativeFormat
        {
            get { return false; }
        }

        #endregion

        #region IScanResult Members


        public Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        #endregion

        #region IScanResult Members


        public bool IsInfoLoaded
        {
            get { return _isInfoLoaded; }
        }

        #endregion

        #region IScanResult Members


        public bool IsFolderBased
        {
            get { return false; }
        }

        #endregion

        #region IScanResult Members


        public RecordingTemplate GetRecordingTemplate()
        {
            RecordingTemplate template = new RecordingTemplate();
            template.HASH = Info.RecID;
            // Files is always empty, so the name comes out as "VFF 1 files".
            template.Name = "VFF " + (this.Files.Length + 1).ToString() + " files";
            template.DeviceType = "VirtualFile";
            // Channels of each entry in _scanResults are appended in list order to the template's
            // channel list.
            foreach (IScanResult result in _scanResults)
            {
                RecordingTemplate t = result.GetRecordingTemplate();
                template.Channels.AddRange(t.Channels);
            }
            return template;
        }

        #endregion
    }
}
