using System;
using System.Data;
using DataDynamics.ActiveReports;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// The epoch comparison's sub-report (written from its caller, EpochComparisonReportPart, which hands it
    /// the table of differing epochs as its DataSource): a row per table row, a cell per column, named after the column
    /// and the row ("Epoch_0", "Subj.Arousal_0", "Ref.Arousal_0", …).
    /// </summary>
    public class EpochComparisonSubReportPart : ActiveReport
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public EpochComparisonSubReportPart()
        {
            Sections.Add(detail);
            ReportStart += OnReportStart;
        }

        private void OnReportStart(object sender, EventArgs e)
        {
            detail.Controls.Clear();
            DataTable table = DataSource as DataTable;
            if (table == null)
                return;
            for (int row = 0; row < table.Rows.Count; row++)
                for (int column = 0; column < table.Columns.Count; column++)
                    detail.Controls.Add(new TextBox { Name = table.Columns[column].ColumnName + "_" + row, Text = Convert.ToString(table.Rows[row][column]),
                        Left = column * 0.78F, Top = row * 0.2F, Width = 0.78F, Height = 0.2F });
            detail.Height = table.Rows.Count * 0.2F;
        }
    }
}
