/*
 * Lists, saves and deletes recording types by passing each call unchanged to the settings provider
 * given at construction, adding no checks or state.
 */
using System;
using System.Reflection;
using log4net;
using Lorvitor.ComponentModel; 
using Lorvitor.ComponentModel.SettingsProviders;
using System.Collections.Generic;

namespace Lorvitor.DataManagement
{
	public class RecordingTypeManager : IRecordingTypeManager
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The constructor does not check for null, so a null provider fails only on first use.
		/// </summary>
		private readonly IRecordingTypeSettingsProvider _provider;

		public RecordingTypeManager(IRecordingTypeSettingsProvider provider)
		{
			_provider = provider;
		}

		public IEnumerable<RecordingType> GetRecordingTypes()
		{
			return _provider.GetRecordingTypes();
		}

		public void SaveRecordingType(RecordingType recordingType)
		{
			_provider.SaveRecordingType(recordingType);
		}

		public void DeleteRecordingType(Guid recordingTypeId)
		{
			_provider.DeleteRecordingType(recordingTypeId);
		}
	}
}
