/*
 * Lets the settings import/export feature copy workspace layouts, called perspectives, between the
 * layout manager and an external data store. Tree children are keyed by the perspective Guid as
 * text; Export parses that text back to fetch each checked layout, and Import matches it against
 * the stored layouts. On import, a layout whose node label clashes with an existing one is renamed
 * with a numbered suffix and given a new Guid before being saved with its sheet data.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.SignalSheets.ImportExport
{
    public class ImportExportWorkspaceLayoutsPlugin : ImportExportSettingsPlugin
    {
        public override string ID
        {
            get
            {
                return "TelmeTec.ImportExportWorkspaceLayout";
            }
        }

        public override string Name
        {
            get
            {
                return "Import/Export Workspace Layout";
            }
        }

        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            SettingsExportNode rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ExportWorkspaceLayout",
                Label = Strings.Workspace_Layouts
            };

            foreach (WorkspacePerspective perspective in application.WorkspaceLayoutManager.GetPerspectives())
            {
                // The Guid string becomes the node ID, which Export later turns back into a Guid
                // with Guid.Parse.
                SettingsExportNode exportableLayout = rootNode.AddChild(perspective.ID.ToString(), perspective.Label, false);
            }

            return rootNode;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            // Reads the stored perspectives together with their sheet data, though only the
            // perspective ID and label are shown here.
            IList<WorkspacePerspectiveDTO> perspectives = WorkspaceLayoutLocalSettingsProvider.GetPerspectivesFromExternal(importDatabase);

            SettingsExportNode rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ImportWorkspaceLayout",
                Label = Strings.Workspace_Layouts
            };

            foreach (WorkspacePerspectiveDTO perspective in perspectives)
            {
                SettingsExportNode exportableLayout = rootNode.AddChild(perspective.Perspective.ID.ToString(), perspective.Perspective.Label, false);
            }

            return rootNode;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            List<WorkspacePerspectiveDTO> perspectives = new List<WorkspacePerspectiveDTO>();

            foreach (SettingsExportNode node in nodes.Children)
            {
                if (node.Checked)
                {
                    // Layouts no longer present in the manager are skipped without notice.
                    WorkspacePerspective perspective = application.WorkspaceLayoutManager.Get(Guid.Parse(node.ID));

                    if (perspective != null)
                        perspectives.Add(new WorkspacePerspectiveDTO(perspective));
                }
            }

            WorkspaceLayoutLocalSettingsProvider.SavePerspectivesToExternal(exportDatabase, perspectives);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            IList<WorkspacePerspectiveDTO> perspectivesToImport = WorkspaceLayoutLocalSettingsProvider.GetPerspectivesFromExternal(importDatabase);

            foreach (SettingsExportNode node in nodes.Children)
            {
                if (node.Checked)
                {
                    // The comparison ignores case, so an ID written in any letter case still
                    // matches the Guid's text.
                    WorkspacePerspectiveDTO importablePerspective = perspectivesToImport.FirstOrDefault(x => string.Equals(node.ID, x.Perspective.ID.ToString(), StringComparison.OrdinalIgnoreCase));

                    if (importablePerspective != null)
                    {
                        // The node label, not the stored perspective label, is the name checked
                        // for clashes.
                        string validLayoutName = GetValidLayoutName(application, node.Label, node.Label, 0);

                        if (!string.Equals(validLayoutName, node.Label, StringComparison.OrdinalIgnoreCase))
                        {

                            // A renamed import gets a new Guid and copies only IsLocked from the
                            // stored perspective, so it does not reuse the stored ID. Its sheet
                            // data is still the imported blob.
                            WorkspacePerspective tempPerspective = new WorkspacePerspective(Guid.NewGuid(), validLayoutName)
                            {
                                IsLocked = importablePerspective.Perspective.IsLocked,
                            };

                            importablePerspective.Perspective = tempPerspective;
                        }

                        application.WorkspaceLayoutManager.Save(importablePerspective.Perspective, importablePerspective.SheetsBlob);
                    }
                }
            }
        }

        /// <summary>
        /// Returns name if no layout label matches it ignoring case; otherwise it retries with
        /// originalName and the next counter. With Main and Main (1) taken, Main gives Main (2).
        /// The layout list is fetched again on each call.
        /// </summary>
        private string GetValidLayoutName(IApplication application, string name, string originalName, int counter)
        {
            WorkspacePerspective perspective = application.WorkspaceLayoutManager.GetPerspectives().FirstOrDefault(x => string.Equals(name, x.Label, StringComparison.OrdinalIgnoreCase));

            if (perspective == null)
            {
                return name;
            }

            counter += 1;

            return GetValidLayoutName(application, $"{originalName} ({counter})", originalName, counter);
        }
    }
}
