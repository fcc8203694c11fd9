// Written from their caller (RecordingInfoPanel; SelectReportDialog lists
// report descriptions, not template entries): the pick among several report templates of one name, and the dialog that
// runs a report sheet (IReportSheet.Run) and holds the content it made for printing.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel
{
    public class SelectReportToRunDialog : Form
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill };

        public SelectReportToRunDialog(List<ReportTemplateEntry> entries)
        {
            Text = Lorvitor.CommonStrings.Strings.PrintReport;
            StartPosition = FormStartPosition.CenterParent;
            foreach (var entry in entries) _list.Items.Add(entry);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(_list);
            Controls.Add(ok);
            AcceptButton = ok;
            if (_list.Items.Count > 0) _list.SelectedIndex = 0;
        }

        public ReportTemplateEntry SelectedReport => _list.SelectedItem as ReportTemplateEntry;
    }

    public class RunReportDialog : Form
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };

        public RunReportDialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(_label);
        }

        public IReportSheet ReportSheet { get; set; }

        public byte[] ReportContent { get; private set; }

        /// <summary>Runs the report once the dialog shows, then closes it.</summary>
        public void Start()
        {
            _label.Text = ReportSheet?.Name;
            Shown += (s, e) =>
            {
                try { ReportContent = ReportSheet?.Run(); DialogResult = DialogResult.OK; }
                catch (Exception) { DialogResult = DialogResult.Abort; }
            };
        }
    }
}
