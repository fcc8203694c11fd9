/*
 * Mutable holder for a recording setup: lists of devices, templates and media profiles, plus
 * subject, recording type, tags and data exchange.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public class RecordingConfig
	{
		public RecordingConfig()
		{
			DevicesInRecording = new List<DeviceInformation>();
			RecordingTemplates = new List<RecordingTemplate>();
			MediaProfiles = new List<MediaProfile>();
		}

		public List<DeviceInformation> DevicesInRecording { get; private set; }
		public List<RecordingTemplate> RecordingTemplates { get; private set; }
		public List<MediaProfile> MediaProfiles { get; private set; }

		public ISubjectInfo SubjectInfo { get; set; }
		public RecordingType RecordingType { get; set; }
		public String RecordingTags { get; set; }
		public IDataExchange DataExchange { get; set; }

		/// <summary>
		/// Clears and refills the existing list rather than replacing it, so references obtained
		/// earlier from the getter see the new contents; a null sequence throws from AddRange after
		/// the clear.
		/// </summary>
		public void SetDevicesInRecording(IEnumerable<DeviceInformation> devices)
		{
			DevicesInRecording.Clear();
			DevicesInRecording.AddRange(devices);
		}

		public void SetMediaProfiles(IEnumerable<MediaProfile> profiles)
		{
			MediaProfiles.Clear();
			MediaProfiles.AddRange(profiles);
		}

		public void SetRecordingTemplates(IEnumerable<RecordingTemplate> templates)
		{
			RecordingTemplates.Clear();
			RecordingTemplates.AddRange(templates);
		}
	}
}
