/*
 * Lists, exports and imports file format mapping categories for the application's settings
 * import/export framework. GetExportableItems builds a tree from the application's live
 * categories, and Export writes the checked ones, with their mappings, to an external data store
 * through MappingsLocalSettingsProvider. GetImportableItems reads that store back and lists its
 * distinct category IDs. Import loads the application's mappings, adds each checked category and
 * copies in the items that carry its ID. Every method logs a failure and rethrows it.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;

using log4net;

namespace Lorvitor.FileFormatSettingsImportExportPlugin
{
    public class ImportExportPlugin : ImportExportSettingsPlugin
    {
        /// <summary>
        /// One logger is shared by all instances of the plugin.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(ImportExportPlugin));

        public override string ID
        {
            get { return "a278eb15-509b-4489-bb34-ce244f6c3072"; }
        }

        public override string Name
        {
            get { return "File Format Mapping"; }
        }

        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            try
            {
                // The root node only groups the categories and is not exportable itself; it uses
                // the same ID as the import tree built in GetImportableItems.
                SettingsExportNode rootNode = new SettingsExportNode()
                {
                    Exportable = false,
                    ID = "b1e9214a-be07-42cf-bd62-7a7cedd53288",
                    Label = Strings.FileFormatMapping
                };

                foreach (IMappingCategory category in application.Mappings.Categories)
                {
                    // The category ID is passed as both of the first two arguments, so the ID also
                    // serves as the node's visible text.
                    rootNode.AddChild(category.ID, category.ID, false);
                }

                return rootNode;
            }

            catch (Exception ex)
            {
                log.Error("Could not get the exportable items of the file format mapping category", ex);

                // A bare throw keeps the original stack trace, so the caller sees the exception
                // that was logged.
                throw;
            }
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            try
            {
                SettingsExportNode rootNode = new SettingsExportNode()
                {
                    Exportable = false,
                    ID = "b1e9214a-be07-42cf-bd62-7a7cedd53288",
                    Label = Strings.FileFormatMapping                    
                };

                // Distinct collapses the many items of one category into one node, so a header
                // plus three mappings for category X gives a single child X.
                foreach (string category in MappingsLocalSettingsProvider.GetMappingsFromExternal(importDatabase).Select(item => item.Category).Distinct())
                {
                    rootNode.AddChild(category, category, false);
                }

                return rootNode;
            }

            catch (Exception ex)
            {
                log.Error("Could not get the importable items of the file format mapping category", ex);

                throw;
            }
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            try
            {
                List<MappingItem> result = new List<MappingItem>();
                // Export walks only the checked child nodes, like Import.
                nodes.Children.Where(node => node.Checked).ToList().ForEach(category =>
                {
                    IMappingCategory mappingCategory = application.Mappings.FindCategory(category.ID);

                    // Each exported category is preceded by a header item with empty fields that
                    // carries only the category ID, so the store keeps categories that have no mappings.
                    result.Add(
                        new MappingItem { SourceType = string.Empty, Label = string.Empty, DestinationType = string.Empty, Location = string.Empty, Category = mappingCategory.ID });

                    result.AddRange(mappingCategory.Mappings);
                });

                // All checked categories are collected first and then written in a single call.
                MappingsLocalSettingsProvider.SaveMappingsToExternal(exportDatabase, result);
            }
            catch (Exception ex)
            {
                log.Error("Could not export the settings of the file format mapping category", ex);

                throw;
            }
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            try
            {
                IMappingManager mappings = application.Mappings;

                // The existing mappings are loaded before any imported category is added to them.
                mappings.Load();

                // The external store is read once, and the result is filtered again for each
                // checked category.
                IList<MappingItem> loadedItems = MappingsLocalSettingsProvider.GetMappingsFromExternal(importDatabase);

                foreach (SettingsExportNode category in nodes.Children.Where(node => node.Checked))
                {
                    IMappingCategory mappingCategory = mappings.AddCategory(category.ID);

                    loadedItems.Where(i => i.Category == category.ID).ToList().ForEach(i => mappingCategory.AddMapping(i));

                    // Save runs inside the loop, so categories imported before a later failure are
                    // already saved when the exception is rethrown.
                    mappings.Save();
                }
            }
            catch (Exception ex)
            {
                log.Error("Could not import the settings of the file format mapping category", ex);

                throw;
            }
        }
    }
}
