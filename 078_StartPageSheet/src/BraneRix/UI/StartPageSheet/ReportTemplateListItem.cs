using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.StartPageSheet
{
    /// <summary>
    /// One saved report in ReportListPanel: clicking it raises
    /// AddItem with the report as sender.
    /// </summary>
    internal sealed class ReportTemplateListItem : StartPageItemControl
    {
        private IReportDescription _report;

        public event EventHandler AddItem;

        public IReportDescription Report
        {
            get { return _report; }
            set
            {
                _report = value;
                Label = value == null ? string.Empty : value.Name;
                Height = 40;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            AddItem?.Invoke(_report, EventArgs.Empty);
        }
    }
}
