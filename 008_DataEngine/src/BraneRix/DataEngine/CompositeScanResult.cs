/*
 * Merges several scan results that describe the same recording into one IScanResult, keeping the
 * children in insertion order in a private list. Most members answer by walking that list: flags
 * report true if any child does, loggers come from the first child that has one, and file lists
 * are concatenated. Info uses the highest-version loaded native child as its base when that child
 * has a read date, and folds in audio, video, folder, RecID and device data from the other
 * children; otherwise it falls back to a non-native child's info. LoadRecording creates empty
 * containers, lets every child fill them through LoadData, then wraps them with the merged Info
 * and Files.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BraneRix.ComponentModel;
using BraneRix.ScoringEngine;

namespace BraneRix.DataEngine
{
	public class CompositeScanResult : IScanResult, IEnumerable<IScanResult>
	{
		/// <summary>
		/// Children in the order they were added; every aggregate member below iterates this list,
		/// so this order decides which child wins wherever the first match is used.
		/// </summary>
		private List<IScanResult> List = new List<IScanResult>();
	
		///////////////////////////////////////////////////////////////
		public CompositeScanResult(IEnumerable<IScanResult> results)
		{
			foreach(IScanResult result in results)
				AddResult(result);
		}
	
		///////////////////////////////////////////////////////////////
		private string m_ScoringOwner = string.Empty;
		/// <summary>
		/// Passed to the Scorings that LoadRecording creates; it starts as an empty string.
		/// </summary>
		public string ScoringOwner
		{
			get { return m_ScoringOwner; }
			set { m_ScoringOwner = value; }
		}
	
		///////////////////////////////////////////////////////////////
		public void AddResult(IScanResult result)
		{
			List.Add(result);
		}
	
		///////////////////////////////////////////////////////////////
		public string ScanType
		{
			get
			{
				// Joins Info.Type of the non-native children with ", " and skips native ones, so
				// children of types EDF, native and EVT give "EDF, EVT", and a list with only
				// native children gives an empty string.
				string types = string.Empty;
				bool isFirst = true;
				foreach(IScanResult result in List)
				{
					if (result.IsNativeFormat == false)
					{
						if(isFirst == false)
							types += ", ";

						types += result.Info.Type;
						isFirst = false;
					}
				}
				return types;
			}
		}
	
		///////////////////////////////////////////////////////////////
		public ILoadLogger LoadLogger
		{
			get 
			{ 
				// The getter returns the first non-null child logger, while the setter pushes the
				// same logger into every current child; a child added later with AddResult does
				// not get it until the setter runs again.
				foreach (IScanResult result in List)
				{
					if (result.LoadLogger != null)
						return result.LoadLogger;
				}
				return null;
			}
			set 
			{ 
				foreach (IScanResult result in List)
				{
					result.LoadLogger = value;
				}
			}
		}
		///////////////////////////////////////////////////////////////
		public ILogger Logger
		{
			get 
			{ 
				foreach (IScanResult result in List)
				{
					if (result.Logger != null)
						return result.Logger;
				}
				return null;
			}
			set 
			{ 
				foreach (IScanResult result in List)
				{
					result.Logger = value;
				}
			}
		}
		///////////////////////////////////////////////////////////////
		public IRecordingInfo Info
		{
			get 
			{
				// The last loaded non-native child in list order; it supplies the RecID and the
				// fallback Info.
				IScanResult result = null;
			
				// The loaded native child with the highest Version; when two versions are equal
				// the earlier child is kept, because the comparison is strict.
				IScanResult nativeResult = null;
			
				string resultType = string.Empty;
	
				// The audio and video flags are collected only from loaded non-native children.
				bool hasAudio = false;
				bool hasVideo = false;
				bool isFolderBased = false;

				foreach (IScanResult res in List)
				{
					if(res.IsInfoLoaded)
					{
						if (res.IsNativeFormat == true)
						{
							if( nativeResult == null || res.Version > nativeResult.Version)
							{
								nativeResult = res;
							}
						}
						else
						{
							result = res;

							if (res.Info.HasAudio == true)
								hasAudio = true;

							if (res.Info.HasVideo == true)
								hasVideo = true;
						}
					}

					// Unlike the flags above, the folder flag and the type list read every child,
					// whether or not its info is loaded.
					if (res.Info.IsFolderBased == true)
						isFolderBased = true;

					if (res.IsNativeFormat == false)
						resultType += res.ScanType + ";";
				}

				// Strips the separator at the ends, so scan types A and B give "A;B;" and then
				// "A;B".
				resultType = resultType.Trim(new char[] { ';' });

				/// In some cases, we have EDF-file that contains .evt-annotation.
				/// We use the data from the EDF-file because it contains the correct recording-time.
				/// The recording time in the .evt file was changed, since for some studies the actual
				/// end-time was not known.
				///
				if (nativeResult != null)
				{
					// Without a read date the native child is ignored, and the non-native fallback
					// below is used.
					if(nativeResult.Info.LastReadDate != null)
					{
						// The changes are written into the object returned by the native child's
						// Info, and the cast requires that object to be a RecordingInfo; anything
						// else throws InvalidCastException.
						IRecordingInfo nativeInfo = nativeResult.Info;
						nativeInfo.HasAudio = hasAudio;
						nativeInfo.HasVideo = hasVideo;
						((RecordingInfo)nativeInfo).IsFolderBased = isFolderBased;

						//testattu .edf:llä ja .evt:llä =>
						// edf ei  sisällä RecID-numeroa mutta evt sisältää, joka on näkyvissä recordingissa vain lo
						if (result != null && string.IsNullOrEmpty(result.Info.RecID) == false)
							nativeInfo.RecID = result.Info.RecID;

						// When the native info has no device serial, it gets a copy of the device
						// info from the first child whose serial is set.
						if (string.IsNullOrEmpty(nativeInfo.DeviceInfo.Serial) == true)
						{
							foreach (IScanResult res in List)
							{
								if (res.Info != null && string.IsNullOrEmpty(res.Info.DeviceInfo.Serial) == false)
								{
									nativeInfo.DeviceInfo = new DeviceInfo(res.Info.DeviceInfo);
									break;
								}
							}
						}

						// The returned type is the joined list of non-native scan types, not the
						// native child's own type.
						nativeInfo.Type = resultType;
						return nativeInfo;
					}
				}
			
				// With no loaded non-native child, this returns the first non-null Info in list
				// order, which may belong to a native child, or null for an empty list.
				if (result == null)
				{
					foreach (IScanResult res in List)
					{
						if (res.Info != null)
							return res.Info;
					}
					return null;
				}
				else
				{
					// A missing RecID is filled from the first child that has one, changing the
					// chosen child's Info in place.
					if (string.IsNullOrEmpty(result.Info.RecID) == true)
					{
						foreach (IScanResult res in List)
						{
							if (string.IsNullOrEmpty(res.Info.RecID) == false)
							{
								result.Info.RecID = res.Info.RecID;
								break;
							}
						}
					}
					return result.Info;
				}
			}
		}
		///////////////////////////////////////////////////////////////
		public void LoadData( ref ISignals signals, ref ScoringsTemp scorings, 
							  ref IMediaChannels mediaChannels, ref IDeviceEvents deviceEvents)
		{
			LoadData(LoadOptions.Everything, ref signals, ref scorings, 
					 ref mediaChannels, ref deviceEvents);
		}
		///////////////////////////////////////////////////////////////
		public void LoadData( LoadOptions options, ref ISignals signals, ref ScoringsTemp scorings, 
							  ref IMediaChannels mediaChannels, ref IDeviceEvents deviceEvents)
		{
			// Each child loads into the same ref containers in list order, so later children add
			// to, or may replace, what earlier ones produced; the composite's LoadLogger is copied
			// into each child first.
			foreach (IScanResult result in List)
			{
				result.LoadLogger = LoadLogger;
				result.LoadData(options, ref signals, ref scorings, 
						 ref mediaChannels, ref deviceEvents);
			}
		}
		///////////////////////////////////////////////////////////////
		public IRecording LoadRecording()
		{
			return LoadRecording(LoadOptions.Everything);
		}
		///////////////////////////////////////////////////////////////
		public IRecording LoadRecording(LoadOptions options)
		{
			// The same device events object is handed both to the Scorings and to LoadData.
			IDeviceEvents deviceEvents = new WritableDeviceEvents();
		
			ISignals signals = new Signals();
			ScoringsTemp scorings = new ScoringsTemp(new Scorings(deviceEvents, this.Logger, this.m_ScoringOwner));
			IMediaChannels mediaChannels = new MediaChannels(this.Logger);
			LoadData(options, ref signals, ref scorings, ref mediaChannels, ref deviceEvents);
		
			// Info is read only after every child has loaded; Files concatenates the files of all
			// children, duplicates included.
			IRecording recording = new Recording(this.Info, signals, scorings.Source, mediaChannels, this.Files);
			return recording;
		}
		///////////////////////////////////////////////////////////////
		public string[] Files
		{
			get
			{
				List<string> files = new List<string>();
				foreach (IScanResult result in List)
					files.AddRange(result.Files);
				return files.ToArray();
			}
		}
		///////////////////////////////////////////////////////////////
		public string[] DataFiles
		{
			get
			{
				List<string> files = new List<string>();
				foreach (IScanResult result in List)
					files.AddRange(result.DataFiles);
				return files.ToArray();
			}
		}
		///////////////////////////////////////////////////////////////
		public bool IsNativeFormat
		{
			// A composite never counts as native, so when it is nested in another composite it is
			// treated like a non-native child.
			get { return false; }
		}
		///////////////////////////////////////////////////////////////
		public Version Version
		{
			// A fixed version for the composite, independent of the versions of its children.
			get { return new Version(2,0,0); }
		}
		///////////////////////////////////////////////////////////////
		public bool IsInfoLoaded
		{
			get 
			{
				foreach (IScanResult result in List)
				{
					if (result.IsInfoLoaded == true)
						return true;
				}
				return false;
			}
		}
		///////////////////////////////////////////////////////////////
		public bool IsFolderBased
		{
			get 
			{
				foreach (IScanResult result in List)
				{
					if (result.IsFolderBased == true)
						return true;
				}
				return false;
			}
		}
		///////////////////////////////////////////////////////////////
		public RecordingTemplate GetRecordingTemplate()
		{
			// The template comes from the first non-native child; the result is null when there is
			// none.
			foreach (IScanResult result in List)
			{
				if (result.IsNativeFormat == false)
					return result.GetRecordingTemplate();
			}
			return null;
		}
		///////////////////////////////////////////////////////////////
		public IEnumerator<IScanResult> GetEnumerator()
		{
			return List.GetEnumerator();
		}
		///////////////////////////////////////////////////////////////
		IEnumerator IEnumerable.GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}
}
