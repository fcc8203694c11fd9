/*
 * Adds perspectives and template layouts from the old database to the new one when the new
 * database has nothing matching. A perspective is skipped if any new perspective shares its ID or
 * its label. A template is skipped if its own name is null or empty, or if any new template shares
 * its Guid or its name.
 */
using System;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.LocalSettingsProviders;

namespace TordaTor.UpgradeTasks
{
    /// <summary>
    /// Merges user defined layout information from the oldDb with the defaults
    /// contained in the NewDb.  Existing user layouts that match layouts within the NewDb
    /// are not overwritten. 
    /// </summary>
    internal class DefaultWorkspaceAndSheetLayoutsUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            var temporaryPerspectiveList = WorkspaceLayoutLocalSettingsProvider.GetPerspectivesFromExternal(OldDb);
            var newLocalPerspectives = WorkspaceLayoutLocalSettingsProvider.GetPerspectivesFromExternal(NewDb);

            // Because either key counts as a match, an old entry with a new ID but an existing
            // label is still not copied, and the same holds the other way round.
            WorkspaceLayoutLocalSettingsProvider.SavePerspectivesToExternal(NewDb, temporaryPerspectiveList.Where(tempPersp => 
                !newLocalPerspectives.Any(newPersp => 
                string.Equals(newPersp.Perspective.ID.ToString(), tempPersp.Perspective.ID.ToString(), StringComparison.OrdinalIgnoreCase) 
                    || string.Equals(newPersp.Perspective.Label, tempPersp.Perspective.Label, StringComparison.OrdinalIgnoreCase))).ToList());

            var oldTemplates = OldDb.All<TemplateDescription>().ConvertTo<TemplateDescription>();
            var newTemplates = NewDb.All<TemplateDescription>().ConvertTo<TemplateDescription>();

            foreach (var layout in oldTemplates)
            {
                if (!string.IsNullOrEmpty(layout.Name) && !newTemplates.Any(x => 
                    string.Equals(x.Guid.ToString(), layout.Guid.ToString(), StringComparison.OrdinalIgnoreCase) 
                    || string.Equals(x.Name, layout.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    // Each qualifying template is written on its own, and newTemplates is not
                    // updated, so two old templates with the same name are both written.
                    NewDb.Write(layout);
                }
            }
        }

        public override string Label
        {
            get { return "Default Workspace and Sheet Layouts"; }
        }
    }
}
