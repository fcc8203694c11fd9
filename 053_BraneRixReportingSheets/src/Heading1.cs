using System;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// The heading report part (written from its callers): Heading1Plugin creates it, HeadingEditor sets its
    /// "Title" property; it prints that title in the parts' Heading1 style and keeps with the part that follows.
    /// </summary>
    public class Heading1 : ActiveReport, IReportPart
    {
        private readonly Detail detail = new Detail();
        private readonly Label _titleLabel = new Label();

        public Heading1()
        {
            _titleLabel.Name = "_titleLabel";
            _titleLabel.ClassName = "Heading1";
            _titleLabel.Width = 6.5F;
            _titleLabel.Height = 0.3F;
            detail.Name = "detail";
            detail.Height = 0.35F;
            detail.Controls.Add(_titleLabel);
            detail.Format += OnDetailFormat;
            Sections.Add(detail);
            StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
        }

        public IReportContext Context { get; set; }

        public bool KeepWithNext
        {
            get { return true; }
        }

        private void OnDetailFormat(object sender, EventArgs e)
        {
            if (Context.Properties.ValueExists("Title"))
            {
                _titleLabel.Text = (string)Context.Properties["Title"];
            }
        }
    }
}
