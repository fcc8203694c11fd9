using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.LocalSettingsProviders
{
	/// <summary>
	/// The recording sensors of a settings database other than the program's own: read for import
	/// and upgrade, written for upgrade. Stored as the Sensor rows.
	/// </summary>
	public class SensorsLocalSettingsProvider
	{
		/// <summary>A null database gives no sensors.</summary>
		public static IList<ISensor> GetSensorsFromExternal(IData database)
		{
			if (database == null)
			{
				return new List<ISensor>();
			}
			return database.All<Sensor>().ConvertTo<Sensor>().Cast<ISensor>().ToList();
		}

		public static void SaveSensorsToExternal(IData database, IList<ISensor> sensors)
		{
			database.Write(sensors.Cast<IDbSerializable>());
		}
	}
}
