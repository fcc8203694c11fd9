/*
 * Declares storage for workspace layout perspectives.
 */
using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface IWorkspaceLayoutSettingsProvider
    {
        List<WorkspacePerspective> GetPerspectives();
        /// <summary>
        /// A perspective is saved from its workspace Guid, a label, Guid and string pairs per
        /// sheet, a sheets byte blob and sheet links.
        /// </summary>
        void SavePerspective(Guid workspaceGuid, string label, 
                             IEnumerable<Tuple<Guid, string>> sheetInfos, 
                             byte[] sheetsBlob,
                             IEnumerable<ISheetLink> links);
        void DeletePerspective(Guid id);
        object GetSheetModels(WorkspacePerspective perspective);
    }
}
