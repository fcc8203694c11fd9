/*
 * Wraps an XML profile node and reads its streamconfig children into video and audio stream
 * objects at construction, then answers queries about them. Name, description and the raw XML come
 * straight from the node. Bit-rate totals add up the per-stream values plus a fixed overhead.
 * GetProfileFile writes the node's XML to a temporary file for code that needs a path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
	public class MediaProfile
	{
		#region Constructors

		/// <summary>
		/// Id is copied from Name after InitializeProfile. Because _name is already set, Id equals
		/// the given name unless that name is null, in which case the node's name attribute is
		/// used. A blank display name falls back to ToString, which needs the streams to be loaded
		/// first.
		/// </summary>
		public MediaProfile(string path, string name, XmlNode mainNode)
		{
			Path = path;
			DisplayName = name;
		    _name = name;
			InitializeProfile(mainNode);
		    Id = Name;
			if (DisplayName.IsNullOrWhiteSpace())
			{
				DisplayName = ToString();
			}
		}

		/// <summary>
		/// Here Path holds the name rather than a file path, and DisplayName gets no ToString
		/// fallback.
		/// </summary>
		public MediaProfile(Guid id, string name, XmlNode mainNode)
		{
            Id = id.ToString();
		    Path = name;
            _name = name;
		    DisplayName = name;
			InitializeProfile(mainNode);
		}

		#endregion

		private void InitializeProfile(XmlNode mainNode)
		{
			_mediaMainNode = mainNode;
			XmlNodeList streamConfigNodes = _mediaMainNode.SelectNodes("./streamconfig");
			if (streamConfigNodes != null)
				foreach (XmlNode streamConfigNode in streamConfigNodes.OfType<XmlNode>())
				{
					// A streamconfig without majortype parses as Guid.Empty and is skipped, like
					// any type other than video or audio. A majortype that is not a valid GUID
					// makes Guid.Parse throw.
					switch (Guid.Parse(streamConfigNode.GetAttribute("majortype", Guid.Empty.ToString())))
					{
						case var videoType when videoType == MediaStream.Type_Video:
							_mediaStreams.Add(new MediaVideoStream(streamConfigNode));
							break;
						case var audioType when audioType == MediaStream.Type_Audio:
							_mediaStreams.Add(new MediaAudioStream(streamConfigNode));
							break;
					}
				}
		}
        

		public string Id { get; private set; }
		public string Path { get; private set; }

		#region Shorthand

		public string Name => _name ?? GetAttribute(_mediaMainNode, "name");

	    private readonly string _name;

	    public string Description => GetAttribute(_mediaMainNode, "description");

	    public IEnumerable<MediaStream> Streams => _mediaStreams;

	    public string DisplayName { get; private set; }

        public String DeviceSerial { get; set; }

		#endregion

		#region MediaNode XML config

        public string Content => _mediaMainNode.OuterXml;

        private string GetAttribute(XmlNode node, string attributeName)
        {
            if (node.Attributes != null && node.Attributes[attributeName] != null)
            {
                return node.Attributes[attributeName].InnerText;
            }

            return string.Empty;
        }

		#endregion

		#region MediaNode Queries

		public override string ToString()
		{
			string includedStreams = string.Empty;
			foreach (MediaStream mediaStream in Streams)
			{
				if (mediaStream.Type == (MediaStream.StreamType.Video))
					includedStreams += Strings.Video + ",";
				else if (mediaStream.Type == (MediaStream.StreamType.Audio))
					includedStreams += Strings.Label_Audio + ",";
			}

			includedStreams = includedStreams.TrimEnd(',');

			// A profile with one video and one audio stream yields the two localized labels,
			// comma-joined in parentheses, followed by the name.
			if (!string.IsNullOrEmpty(includedStreams))
				return string.Format("({1}) {0}", Name, includedStreams);
			else
				return Name;
		}

		public bool HasStreamType(MediaStream.StreamType streamType)
		{
			foreach (MediaStream mediaStream in Streams)
			{
				if (streamType == mediaStream.Type)
				{
					return true;
				}
			}

			return false;
		}

		public MediaStream GetStream(MediaStream.StreamType streamType)
		{
			var mediaStream = Streams.FirstOrDefault(x => x.Type == streamType);
			return mediaStream;
		}

		/// <summary>
		/// Calculates the rate at which the data will be uploaded.
		/// </summary>
		/// <returns>returns the number of optimal bits per second this profile will produce (-1 if unknown).</returns>
		public Int32 GetBitRate()
		{
			if (_mediaStreams.Count == 0)
			{
				return 0;
			}
			//Add in a fudge factor for overhead.
			Int32 result = 5000;
			foreach (MediaStream mediaStream in _mediaStreams)
			{
				Int32 bitRate = mediaStream.GetBitRate();
				// One stream with an unknown rate makes the whole total unknown. Otherwise,
				// streams of 64000 and 128000 bps give 5000 + 64000 + 128000 = 197000.
				if (bitRate < 0)
				{
					return -1;
				}
				result += bitRate;
			}
			return result;
		}

		/// <summary>
		/// Calculates the rate at which the data will be uploaded.
		/// </summary>
		/// <returns>returns the number of optimal bits per second this profile will produce (-1 if unknown).</returns>
		public Int32 GetMaxBitRate()
		{
			if (_mediaStreams.Count == 0)
			{
				return 0;
			}
			//Add in a fudge factor for overhead.
			Int32 result = 5000;
			foreach (MediaStream mediaStream in _mediaStreams)
			{
				// Works like GetBitRate, except each stream contributes its peak rate when one is
				// set.
				Int32 bitRate = mediaStream.GetMaxBitRate();
				if (bitRate < 0)
				{
					return -1;
				}
				result += bitRate;
			}
			return result;
		}

		#endregion

		#region Fields

		private XmlNode _mediaMainNode;
		private readonly List<MediaStream> _mediaStreams = new List<MediaStream>();
		#endregion

		public string GetProfileFile()
		{
			// The temp file is not deleted here, so the caller owns it. The text is written as
			// UTF-16 little-endian without a byte-order mark.
			string fileName = System.IO.Path.GetTempFileName();
			using (FileStream fs = File.Create(fileName))
			{
				using (var writer = new StreamWriter(fs, new UnicodeEncoding(false, false)))
				{
					writer.WriteLine(Content);
				}
			}
			return fileName;
		}
	}
}
