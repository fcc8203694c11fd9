/*
 * Builds recording, subject, device and technician info objects, plus typed row lists, from the
 * one IData store passed in at construction. Each Get method creates a fresh object and fills it
 * from that same store. The wrapper never disposes the store, so its owner must keep it open while
 * these methods run.
 */
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.DataManagement
{
	public class CoreRecordingDataWrapper
	{
		private readonly IData _data;

		public CoreRecordingDataWrapper(IData data)
		{
			_data = data;
		}

		public IRecordingInfo GetRecordingInfo(IRecordingStorage storage)
		{
			var info = new RecordingInfo(storage);

			info.Load(_data);

			return info;
		}

		public ISubjectInfo GetSubjectInfo()
		{
			var info = new SubjectInfo();
			info.LoadProperties(_data);

			return info;
		}

		public IDeviceInfo GetDeviceInfo()
		{
			var info = new DeviceInfo();
			info.Load(_data);
			return info;
		}

		public ITechnicianInfo GetTechnicianInfo()
		{
			var info = new TechnicianInfo();
			info.Load(_data);
			return info;
		}

		public IEnumerable<DeviceInformation> GetDeviceInfos()
		{
			var infos = _data.All<DeviceInformation>().ConvertTo<DeviceInformation>();

			// The rows are copied into a list when this method is called.
			return infos.ToList();
		}

		// added for RecordingServerInLabScanResult (its caller): reads the type as LocalRecordingDataWrapper does
		public RecordingType GetRecordingType()
		{
			// The table is checked first, so a store without RecordingType rows yields null
			// instead of being queried. Otherwise the result is the first converted row, or null
			// when the table is empty.
			return _data.TableExists<RecordingType>() ? _data.All<RecordingType>().ConvertTo<RecordingType>().FirstOrDefault() : null;
		}

		public IEnumerable<SingleBodySourcePeriodInfo> GetSingleBodySourcePeriodInfos()
		{
			var infos = _data.All<SingleBodySourcePeriodInfo>().ConvertTo<SingleBodySourcePeriodInfo>();

			// Returned without ToList, unlike GetDeviceInfos.
			return infos;
		}
	}
}
