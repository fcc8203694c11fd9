/*
 * Plugs report definitions into the settings import/export framework. The two Get methods list
 * reports by name under a non-exportable category node: one lists the reports in the application's
 * report manager, and the other lists the ReportDescription records in an import store. Export
 * looks up each checked child in the report manager and writes the matches as ReportDescription
 * records. Import adds each checked stored report to the report manager under a name that does not
 * collide with an existing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ReportEngine;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.TXReportingSheets.ImportExport
{
    public class ImportExportReportsPlugin : ImportExportSettingsPlugin
    {
        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            SettingsExportNode categoryNode = new SettingsExportNode
            {
                ID = "ReportExport",
                Label = Strings.ImportExportReportsPlugin_Name_Reports,
                Exportable = false
            };

            foreach (IReportDescription report in application.ReportManager.AllReports)
            {
                categoryNode.AddChild(report.Name, report.Name, false);
            }

            return categoryNode;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            ReportDescription[] reports = importDatabase.All<ReportDescription>().ConvertTo<ReportDescription>();

            SettingsExportNode categoryNode = new SettingsExportNode
            {
                ID = "ReportImport",
                Label = Strings.ImportExportReportsPlugin_Name_Reports,
                Exportable = false
            };

            foreach (ReportDescription report in reports)
            {
                categoryNode.AddChild(report.Name, report.Name, false);
            }

            return categoryNode;
        }

        public override void Export(IApplication application, SettingsExportNode node, IData exportDatabase)
        {
            List<ReportDescription> exportReportList = new List<ReportDescription>();
            foreach (SettingsExportNode child in node.Children)
            {
                if (child.Checked)
                {
                    // Child IDs hold the report names set in GetExportableItems. A report that is
                    // already a ReportDescription is written as it is. A FileReportDescription is
                    // wrapped in a new ReportDescription, because the list only holds that type. A
                    // null result or any other type is left out.
                    var selectedReport = application.ReportManager.FindAnyReport(child.ID);
                    if (selectedReport is ReportDescription)
                    {
                        exportReportList.Add(selectedReport as ReportDescription);
                        continue;
                    }
                    else if (selectedReport is FileReportDescription)
                    {
                        exportReportList.Add(new ReportDescription(selectedReport));
                        continue;
                    }
                }
            }
            exportDatabase.Write(exportReportList.ToArray());
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            ReportDescription[] reports = importDatabase.All<ReportDescription>().ConvertTo<ReportDescription>();
            BraneRix.ReportEngine.ReportDescription reportToAdd;

            foreach (SettingsExportNode node in nodes.Children)
            {
                if (node.Checked)
                {
                    // Stored reports are matched to the checked child by name, ignoring case. When
                    // several stored reports share a name, only the first one is imported.
                    reportToAdd = reports.FirstOrDefault(x => String.Equals(x.Name, node.ID, StringComparison.OrdinalIgnoreCase));
                    if (reportToAdd != null)
                    {
                        // The record's Name is replaced before Add, so a clash gives a numbered
                        // name instead of a duplicate.
                        reportToAdd.Name = GetValidReportName(application, node.ID, node.ID, 0);
                        application.ReportManager.Add(reportToAdd);
                    }
                }
            }
        }

        /// <summary>
        /// Looks by recursion for a name that FindAnyReport cannot find, appending " (n)" to
        /// originalName with n counting up from 1. For example, if "Sales" exists but "Sales (1)"
        /// does not, it returns "Sales (1)". FindAnyReport decides whether the lookup ignores case.
        /// Each imported report is added before the next name is chosen, so two imports with the
        /// same name get different suffixes.
        /// </summary>
        private string GetValidReportName(IApplication application, string name, string originalName, int counter)
        {
            if (application.ReportManager.FindAnyReport(name) == null)
            {
                return name;
            }
            counter++;
            return GetValidReportName(application, String.Format("{0} ({1})", originalName, counter), originalName, counter);
        }

        public override string ID
        {
            get { return "TelmeTec.ImportExportReports"; }
        }

        public override string Name
        {
            get { return Strings.ImportExportReportsPlugin_Name_Reports; }
        }
    }
}
