/*
 * Lets the settings import/export framework move report parts (snippets) between the running
 * application and an IData store. GetExportableItems and GetImportableItems each build a
 * non-exportable category node with one child per snippet, and each child is keyed and labelled by
 * the snippet's name. The framework later hands the same tree back with some children checked.
 * Export matches the checked children to live snippets by label and writes them as
 * SnippetDescription records. Import matches them to stored records by name and adds each one
 * under a name that does not clash with snippets already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ReportEngine;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.TXReportingSheets.ImportExport
{
    public class ImportExportReportPartsPlugin : ImportExportSettingsPlugin
    {
        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            // The Snippets collection is bound to the application before any snippet is read,
            // which is the same order Export and Import follow.
            Snippets reportParts = new Snippets();
            reportParts.SetApplication(application);

            SettingsExportNode categoryNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ExportReportParts",
                Label = Strings.ReportParts
            };

            foreach (Snippet snippet in reportParts.GetAllSnippets())
            {
                categoryNode.AddChild(snippet.Label, snippet.Label, false);
            }

            return categoryNode;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            SnippetDescription[] parts = importDatabase.All<SnippetDescription>().ConvertTo<SnippetDescription>();

            SettingsExportNode categoryNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ImportReportParts",
                Label = Strings.ReportParts
            };
            foreach (SnippetDescription part in parts)
            {
                categoryNode.AddChild(part.Name, part.Name, false);
            }
            return categoryNode;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            Snippets allSnippets = new Snippets();
            allSnippets.SetApplication(application);
            
            Snippet[] parts = allSnippets.GetAllSnippets();
            List<SnippetDescription> exportParts = new List<SnippetDescription>();
            Snippet part;

            foreach (SettingsExportNode node in nodes.Children)
            {
                if (node.Checked)
                {
                    // Child IDs were set from snippet labels in GetExportableItems, so the match
                    // is by label and ignores case. A snippet removed after the tree was built
                    // gives null and is skipped.
                    part = parts.FirstOrDefault(x => String.Equals(node.ID, x.Label, StringComparison.OrdinalIgnoreCase));
                    if (part != null)
                    {
                        exportParts.Add(new SnippetDescription(part.Label, part.CategoryLabel, part.Content));
                    }
                }
            }
            exportDatabase.Write(exportParts);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            Snippets allSnippets = new Snippets();
            allSnippets.SetApplication(application);
            SnippetDescription[] parts = importDatabase.All<SnippetDescription>().ConvertTo<SnippetDescription>();
            SnippetDescription part;

            foreach (SettingsExportNode node in nodes.Children)
            {
                if (node.Checked)
                {
                    part = parts.FirstOrDefault(x => String.Equals(node.ID, x.Name, StringComparison.OrdinalIgnoreCase));
                    if (part != null)
                    {
                        // The rename comes before AddSnippet, so a clash with an existing snippet
                        // becomes a numbered name rather than a duplicate. The imported record's
                        // Name is changed in place.
                        part.Name = GetValidSnippetName(allSnippets, node.Label, node.Label, 0);
                        allSnippets.AddSnippet(part.Name, part.Content, part.Category);
                    }
                }
            }
        }

        /// <summary>
        /// Finds a free snippet name by recursion. The snippet list is read again on every call, so
        /// names added earlier in the same import count as taken, and the check ignores case.
        /// Suffixes are always built from originalName, not from the last candidate: with "Header"
        /// and "Header (1)" present, the calls try "Header", then "Header (1)", and return "Header
        /// (2)".
        /// </summary>
        private string GetValidSnippetName(Snippets snippets, string name, string originalName, int counter)
        {
            Snippet existing = snippets.GetAllSnippets().FirstOrDefault(x => String.Equals(name, x.Label, StringComparison.OrdinalIgnoreCase));
            if (existing == null)
            {
                return name;
            }
            counter++;
            return GetValidSnippetName(snippets, String.Format("{0} ({1})", originalName, counter), originalName, counter);
        }

        public override string ID
        {
            get { return "TelmeTec.ImportExportReportParts"; }
        }

        public override string Name
        {
            get { return "Import/Export Report Parts"; }
        }
    }
}
