using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.LocalSettingsProviders
{
	/// <summary>
	/// The recording types of a settings database other than the program's own: read for import
	/// and upgrade, written for export and upgrade. Stored as RecordingType rows (keyed by Guid).
	/// </summary>
	public class RecordingTypeLocalSettingsProvider
	{
		/// <summary>A null database gives no recording types.</summary>
		public static IList<RecordingType> GetRecordingTypesFromExternal(IData database)
		{
			if (database == null)
			{
				return new List<RecordingType>();
			}
			return database.All<RecordingType>().ConvertTo<RecordingType>().ToList();
		}

		public static void SaveRecordingTypesToExternal(IData database, IEnumerable<RecordingType> recordingTypes)
		{
			database.Write(recordingTypes);
		}

		public static void DeleteRecordingTypeFromExternal(IData database, Guid recordingTypeId)
		{
			database.Delete<RecordingType>("Guid = @guid", recordingTypeId.ToString());
		}
	}
}
