using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

using BraneRix.ComponentModel;
using BraneRix.DataEngine;

namespace BraneRix.DataEngine.VirtualFileFormat
{
	/// <summary>
	/// Scan result for one XML descriptor that combines several recordings from its folder into one
	/// virtual recording; its info comes from the descriptor, its data from the listed recordings.
	/// </summary>
	public class VirtualFileFormatScanResult : IScanResult
	{
		private RecordingInfo _info;

		protected bool _isLoaded;
		private ILoadLogger _loadLogger;
		private string _filename;
		private IPlugin[] _plugins;
		private List<IScanResult> _scanResults;
		protected bool _isInfoLoaded;

		public VirtualFileFormatScanResult(string filename, RecordingLocation location, IPlugin[] plugins)
		{
            _plugins = plugins;
			_filename = filename;
			_scanResults = new List<IScanResult>();
			_info = new RecordingInfo(location)
			{
				Type = Type,
			};
			// Header fields are read eagerly so scanning alone exposes id, start time and subject;
			// signals wait for LoadData.
			LoadSubjectInfo();

		}

		protected void LoadSubjectInfo()
		{
			if (!string.IsNullOrEmpty(_filename))
			{
				XmlDocument xdoc = new XmlDocument();
				// With no resolver, external entities and DTDs named in the descriptor are never
				// fetched.
				xdoc.XmlResolver = null;
				xdoc.Load(_filename);

                // Each header element is optional; a missing one leaves the default from
                // RecordingInfo in place.
                if (xdoc.DocumentElement["recid"] != null)
                {
                    _info.RecID = xdoc.DocumentElement["recid"].InnerText;
                }

                if (xdoc.DocumentElement["started"] != null)
                {
                    _info.RecordingStart = Utilities.CompactISOTimeToTime(xdoc.DocumentElement["started"].InnerText);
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
			// Subject details already present with a full name are kept; the descriptor only fills
			// an empty or nameless subject.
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

		public IRecordingDownload RecordingDownload
		{
			get { return null; }
		}

		public event EventHandler LoadComplete;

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

		public IRecordingInfo Info
		{
			get { return _info; }
		}

		public void LoadData(ref ISignals signals, ref IScorings scorings, ref IMediaChannels mediaChannels, ref List<DeviceEvent> deviceEvents)
		{
			LoadData(LoadOptions.All, ref signals, ref scorings, ref mediaChannels, ref deviceEvents);
		}

		public void LoadData(LoadOptions options, ref ISignals signals, ref IScorings scorings, ref IMediaChannels mediaChannels, ref List<DeviceEvent> deviceEvents)
		{
			// Loading runs once per instance; later calls return without touching the passed
			// collections.
			if (!_isLoaded)
			{
				LogAction("Loading Virtual File Format file for " + Type + " events...");

				LoadXml(options, signals, scorings, mediaChannels, deviceEvents);

				_isLoaded = true;

				// fire event letting everyone know that the load is complete
				if (LoadComplete != null)
				{
					LoadComplete(this, EventArgs.Empty);
				}
			}
		}

		private void LoadXml(LoadOptions options, ISignals signals, IScorings scorings, IMediaChannels mediaChannels, List<DeviceEvent> deviceEvents)
		{
			XmlDocument xdoc = new XmlDocument();
			xdoc.XmlResolver = null;
			xdoc.Load(_filename);

			// Only direct children named recordingsource are read, in document order, so later
			// sources append after earlier ones.
			XmlNodeList sourceNodes = xdoc.DocumentElement.SelectNodes("recordingsource");

			if (sourceNodes.Count > 0)
			{
				CompositeScanner scanner = CompositeScanner.CreateNew(_plugins);
				// Natives are not scanned on their own here, so a source must be found as a
				// regular recording in the same folder.
				scanner.AllowStandaloneNatives = false;
				// The descriptor's own folder is scanned, so every source must live beside the XML
				// file.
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

							// Sources are matched by folder name to a recording name; the filename
							// element must exist but is not used for matching.
							IScanResult result = resultsList.Find(r => r.RecordingName == folder);
							if (result != null)
							{
								try
								{
									result.LoadLogger = _loadLogger;
									// Each source gets a throwaway scorings set, so source
									// scorings never reach the caller's scorings.
									IScorings result2 = new BraneRix.ScoringEngine.Scorings();
									// Signals, media and events from every source accumulate in
									// the shared collections.
									result.LoadData (options, ref signals, ref result2, ref mediaChannels, ref deviceEvents);
																	}
								catch {}
								// Every signal loaded so far is visited, but only those without a
								// source get tagged, so each keeps the name of the first recording
								// that added it.
								foreach (ISignal signal in signals)
								{
									if (signal is Signal)
									{
										if (string.IsNullOrEmpty(((Signal)signal).Source))
										{
											((Signal)signal).Source = result.Info.Location.RecordingName;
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

		public IRecording LoadRecording()
		{	
			return LoadRecording(LoadOptions.All);
		}

		public IRecording LoadRecording(LoadOptions options)
		{
			ISignals signals = new Signals();
			IScorings scorings = new BraneRix.ScoringEngine.Scorings();
			IMediaChannels mediaChannels = new MediaChannels();
			List<DeviceEvent> deviceEvents = new List<DeviceEvent>();

			LoadData(options, ref signals, ref scorings, ref mediaChannels, ref deviceEvents);
			IRecording recording = new Recording(_info, signals, scorings, mediaChannels, deviceEvents, Files);
            
			return recording;
		}

		public string Path
		{
			get { return _info.Location.Directory; }
		}

		public string RecordingName
		{
			get { return _info.Location.RecordingName; }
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
            // Files is always empty, so this name always reads "VFF 1 files".
            template.Name = "VFF " + (this.Files.Length + 1).ToString() + " files";
            template.Type = "VirtualFile";
            // _scanResults is never filled here, so no channels are added.
            foreach (IScanResult result in _scanResults)
            {
                RecordingTemplate t = result.GetRecordingTemplate();
                template.AddChannels(t.Channels);
            }
            return template;
        }

        #endregion
    }
}
