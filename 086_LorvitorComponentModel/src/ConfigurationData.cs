/*
 * Holds configuration choices: a preferred recording type plus lists of recording types, recording
 * templates and time zones. The lists are null until they are set.
 */
using System.Collections.Generic;
using System;

namespace Lorvitor.ComponentModel
{
  public class ConfigurationData
  {
    public RecordingType PreferredRecordingType { get; set; }
    public List<RecordingType> RecordingTypes { get; set; }
    public List<RecordingTemplate> RecordingTemplates { get; set; }
    public List<TimeZoneInfo> AvailableTimezones { get; set; }
  }
}
