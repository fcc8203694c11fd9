/*
 * Declares report template storage: entries are listed as all, local or global, and an entry
 * resolves to its description or is saved, removed or renamed.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface IReportTemplateSettingsProvider
    {
        List<ReportTemplateEntry> GetReportTemplateEntries();
        List<ReportTemplateEntry> GetLocalReportTemplateEntries();
        List<ReportTemplateEntry> GetGlobalReportTemplateEntries();

        IReportDescription GetReportTemplate(ReportTemplateEntry reportTemplateEntry);
        void Save(IReportDescription reportTemplateEntry, ReportTemplateEntry toUpdate);
        void Remove(ReportTemplateEntry reportTemplateEntry);
        /// <summary>
        /// Renaming may change both the name and the category.
        /// </summary>
        void Rename(ReportTemplateEntry reportTemplateEntry, string newName, string newCategory);
    }
}
