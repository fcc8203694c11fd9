using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.SettingsProviders;
using Lorvitor.LocalSettingsProviders.Models;

namespace Lorvitor.LocalSettingsProviders
{
	/// <summary>
	/// Read-only layout provider: it returns only the listed default perspectives from the global
	/// database, and its save and delete methods do nothing.
	/// </summary>
	public class LimitedWorkspaceLayoutLocalSettingsProvider : IWorkspaceLayoutSettingsProvider
	{
		/// <summary>
		///     Used to get a list of the default perspective ids this provider will retrieve and allow interacting with.
		/// </summary>
		private static readonly IEnumerable<Guid> DefaultWorkspacePerspectiveIds = new List<Guid>
		{
			Constants.WorkspacePerspectiveIDs.Respiratory,
			Constants.WorkspacePerspectiveIDs.LorvitorSAS,
			Constants.WorkspacePerspectiveIDs.PSG,
		};

		private readonly IData _globalData;

		public LimitedWorkspaceLayoutLocalSettingsProvider(IData globalData)
		{
			_globalData = globalData;
		}

		public List<WorkspacePerspective> GetPerspectives()
		{
			List<WorkspacePerspective> perspectives = new List<WorkspacePerspective>();

			// Perspectives with any other ID in the global database are left out.
			List<WorkspacePerspectiveDb>? defaultPerspectives = _globalData.All<WorkspacePerspectiveDb>().ConvertTo<WorkspacePerspectiveDb>().
				Where(ws => IsDefaultWorkspacePerspectiveId(ws.ID)).ToList();

			perspectives.AddRange(defaultPerspectives);
			return perspectives;
		}

		public void SavePerspective(Guid workspaceGuid, string label, IEnumerable<Tuple<Guid, string>> sheetInfos, byte[] sheetsBlob,
			IEnumerable<ISheetLink> links)
		{
		}

		public void DeletePerspective(Guid id)
		{
		}

		public object? GetSheetModels(WorkspacePerspective perspective)
		{
			// Returns null when the perspective is not a WorkspacePerspectiveDb.
			return (perspective as WorkspacePerspectiveDb)?.SheetsBlob;
		}

		/// <summary>
		///     Used to indicate whether a workspace perspective id relates to a default workspace type.
		/// </summary>
		/// <param name="id">A workspace perspective id to test.</param>
		/// <returns>A Boolean indicating whether the id is part of the default workspace layouts.</returns>
		private static bool IsDefaultWorkspacePerspectiveId(Guid id)
		{
			return DefaultWorkspacePerspectiveIds.Any(d => d.Equals(id));
		}
	}
}
