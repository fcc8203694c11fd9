using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.LocalSettingsProviders.Models;

namespace Lorvitor.LocalSettingsProviders
{
	/// <summary>
	/// The report parameters (custom parameter descriptions) of a settings database other than the
	/// program's own: read for import and upgrade, written for export and upgrade. Stored as
	/// ParameterDescriptionDb rows, like MappingsLocalSettingsProvider stores MappingItemDb rows.
	/// </summary>
	public class ParameterLocalSettingsProvider
	{
		/// <summary>A null database gives no parameters.</summary>
		public static IList<ParameterDescription> GetParametersFromExternal(IData database)
		{
			if (database == null)
			{
				return new List<ParameterDescription>();
			}
			return database.All<ParameterDescriptionDb>().ConvertTo<ParameterDescriptionDb>().Cast<ParameterDescription>().ToList();
		}

		public static void SaveParametersToExternal(IData database, IEnumerable<ParameterDescription> parameters)
		{
			database.Write(parameters.Select(p => new ParameterDescriptionDb(p)));
		}
	}
}
