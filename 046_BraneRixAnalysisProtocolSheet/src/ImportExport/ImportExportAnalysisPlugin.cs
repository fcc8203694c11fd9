/*
 * Exposes analysis protocols to the settings import/export framework as a two-level tree: a
 * non-exportable root with one child per protocol, built from the protocol's name.
 * GetExportableItems lists the application's protocols, and GetImportableItems lists those read
 * from an external database. Export and Import then walk the root's checked children and resolve
 * each one by name against the same source. Import renames any chosen protocol whose name collides
 * with a stored protocol or with an earlier one in the same batch, then saves them all together.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.AnalysisProtocolSheet.ImportExport
{
    public class ImportExportAnalysisPlugin : ImportExportSettingsPlugin
	{

		public override string ID => "TelmeTec.ImportExportAnalysis";

		public override string Name => "Import/Export Analysis";

		/// <summary>
		/// Each child gets the protocol name for both string arguments, and Export and Import later
		/// look protocols up by treating node.ID as that name.
		/// </summary>
		public override SettingsExportNode GetExportableItems(IApplication application)
		{
			SettingsExportNode systemNode = new SettingsExportNode
			{
				Exportable = false,
				ID = "ExportAnalysis",
				Label = Lorvitor.CommonStrings.Strings.Analysis,
			};

			IList<IAnalysisProtocol> protocols = application.AnalysisProtocolManager.Protocols.List();

			foreach (IAnalysisProtocol protocol in protocols)
            {
				systemNode.AddChild(protocol.Name, protocol.Name, false);
            }
			return systemNode;
		}

		public override SettingsExportNode GetImportableItems(IData importDatabase)
		{
			var protocols = AnalysisProtocolLocalSettingsProvider.GetProtocolsFromExternal(importDatabase);

			SettingsExportNode systemNode = new SettingsExportNode
			{
				Exportable = false,
				ID = "ImportAnalysis",
				Label = Lorvitor.CommonStrings.Strings.Analysis,
			};

			foreach(IAnalysisProtocol protocol in protocols)
            {
				systemNode.AddChild(protocol.Name, protocol.Name, false);
            }
			return systemNode;
		}

		public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
		{
			List<IAnalysisProtocol> protocols = new List<IAnalysisProtocol>();

			foreach (SettingsExportNode node in nodes.Children)
			{
				if (node.Checked)
                {
					// A checked node whose protocol can no longer be found is skipped, so the
					// export holds only protocols that still exist.
					IAnalysisProtocol protocol = application.AnalysisProtocolManager.Protocols.Find(node.ID);
					if(protocol != null)
                    {
                       protocols.Add(protocol);
                    }
                }
			}

            AnalysisProtocolLocalSettingsProvider.SaveProtocolsToExternal(exportDatabase, protocols);
        }

		public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
		{
			IList<IAnalysisProtocol> protocols = AnalysisProtocolLocalSettingsProvider.GetProtocolsFromExternal(importDatabase);

            List<IAnalysisProtocol> newProtocolsToImport = new List<IAnalysisProtocol>();
            foreach (SettingsExportNode node in nodes.Children)
			{
				if (node.Checked)
				{
                    // Matching is case-insensitive and takes the first protocol with that name; a
                    // checked node with no match is ignored.
                    var protocol = protocols.FirstOrDefault(x => String.Equals(node.ID, x.Name, StringComparison.OrdinalIgnoreCase));
					if (protocol == null)
						continue;

                    // Renames on clash with an existing protocol or one already named in this batch,
                    // always counting from the bare node name.
                    string validName = GetValidAnalysisName(application, node.ID, node.ID, 0);
                    // Example: the store is empty and the batch already holds "Sleep". validName
                    // starts as "Sleep", clashes, and counter 1 yields "Sleep (1)" if that name is
                    // not stored.
                    for (int counter = 1; newProtocolsToImport.Any(x => String.Equals(x.Name, validName, StringComparison.OrdinalIgnoreCase)); counter++)
                        validName = GetValidAnalysisName(application, $"{node.ID} ({counter})", node.ID, counter);
                    protocol.Name = validName;
					newProtocolsToImport.Add(protocol);
				}
			}

			// Save is called once after the loop and receives the list even when it is empty.
			application.AnalysisProtocolManager.Protocols.Save(newProtocolsToImport);
		}

		/// <summary>
		/// Recurses until Find returns null. The name is tried first as given, then as originalName
		/// plus " (n)" for n = counter+1, counter+2, and so on. Example: with "Sleep" and "Sleep
		/// (1)" stored, a call with ("Sleep", "Sleep", 0) returns "Sleep (2)".
		/// </summary>
		private string GetValidAnalysisName(IApplication application, string name, string originalName, int counter)
		{
			IAnalysisProtocol candidateProtocol = application.AnalysisProtocolManager.Protocols.Find(name);
			if (candidateProtocol == null)
				return name;

			counter++;
			return GetValidAnalysisName(application, $"{originalName} ({counter})", originalName, counter);
		}
	}
}
