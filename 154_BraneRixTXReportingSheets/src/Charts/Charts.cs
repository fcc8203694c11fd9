// Written from their callers: the charts the chart registry TXCharts lists, each found by its id in a report's chart
// definition and made with its empty settings; the line, hypnodensity and sleep-stage bar charts draw through the
// charting library's (their DrawContents, with their default settings), the doughnut through the ring; the
// single-body-source chart draws nothing (the base's default). None has a settings dialog. The severity indicator's
// control and the cumulative pressure chart's drawing helper, which their charts call, and the PAP editor's label dialog.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using TXTextControl;
using TXTextControl.DataVisualization;

namespace BraneRix.TXReportingSheets.Charts
{
    public abstract class SettinglessChart : TXChart<ChartDataBase>
    {
        public override string Category => Strings.Charts;
        public override bool HasSettings => false;
        public override bool AutoFitToWidth => true;
        public override ChartDataBase CreateEmptyData() => new ChartDataBase();
        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace) { }
        public override void UpdateEditor(Panel panel, ChartFrame frame, IWorkspace workspace) { }
    }

    internal class LineChart : SettinglessChart
    {
        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace) => Lorvitor.ChartingLib.LineChart.DrawContents(canvas, size, definition, workspace);
        public override string Label => "Line chart";
        public override string Id => "LineChart";
    }

    internal class HypnodensityChart : SettinglessChart
    {
        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace) => Lorvitor.ChartingLib.HypnodensityChart.DrawContents(canvas, size, definition, workspace);
        public override string Label => Strings.HypnodensityInfo;
        public override string Id => "Hypnodensity";
    }

    internal class SleepStagesBarChart : SettinglessChart
    {
        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace) => Lorvitor.ChartingLib.SleepStagesBarChart.DrawContents(canvas, size, definition, workspace);
        public override string Label => Strings.SleepStages;
        public override string Id => "SleepStagesBar";
    }

    internal class SingleBodySourceChart : SettinglessChart
    {
        public override string Label => Strings.SingleBodySource;
        public override string Id => "SingleBodySource";
    }

    internal class SleepStagesDoughnutChart : SettinglessChart
    {
        /// <summary>
        /// Each of the recording's stages (its PSG type's, wake included) as its share of the active period, in the stage's
        /// colour, drawn as the ring of the sleep stages (SleepStagePieChart) with the time in the stages other than wake in its middle.
        /// </summary>
        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {
            var types = Lorvitor.ScoringEngine.Core.ScoringUtilities.GetMarkerTypesForPSGType(Lorvitor.ScoringEngine.Core.ScoringExtensions.FindPSGType(workspace.Recording.Scorings.Active), true);
            var statistics = workspace.Statistics.Active.InAnalysis[workspace.Periods.Active].AsReference();
            // as GetSleepStagesData gives a stage: its share (none where NaN), label and caption colour
            var stages = types.Select(t => (Type: t, Share: statistics[t].Periods, Info: workspace.Application.Events.Types[t])).Where(s => !double.IsNaN(s.Share.DurationPercentage)).ToArray();
            using (var chart = new BraneRix.UI.Forms.Controls.SleepStagePieChart { Size = size, BackColor = Color.White })
            using (var picture = new Bitmap(size.Width, size.Height))
            {
                chart.UpdateInfo(stages.Select(s => s.Info.Properties.Label), stages.Select(s => s.Share.DurationPercentage), stages.Select(s => s.Info.Properties.CaptionColor),
                    new System.TimeSpan(stages.Where(s => !s.Type.Matches(Lorvitor.ComponentModel.FullTypes.Sleep.Wake)).Sum(s => s.Share.TotalDuration.Ticks)));
                chart.DrawToBitmap(picture, new Rectangle(Point.Empty, size));
                canvas.DrawImage(picture, 0, 0);
            }
        }

        public override string Label => Strings.SleepStages + " (doughnut)";
        public override string Id => "SleepStagesDoughnut";
    }

    /// <summary>
    /// The cumulative pressure chart's drawing: the share of time at each PAP pressure over the active (or
    /// the selected named) period, drawn by CumulativePressureGraphControl with the chart's settings.
    /// </summary>
    internal static class CumulativePressureChartUtilities
    {
        public static void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {
            var data = new CumulativePressureChart().GetDataObject(definition) ?? new CumulativePressureChartData();
            Lorvitor.ComponentModel.Period period = workspace.Periods.Active;
            if (!string.IsNullOrEmpty(data.SelectedPeriod))
                period = workspace.Statistics.Active.InAnalysis[period][Lorvitor.ParameterLibrary.Periods.NamedPeriods.FromContent(data.SelectedPeriod)].Periods.Content.Enclosing;
            using (var control = new BraneRix.UI.Forms.Controls.CumulativePressureGraphControl(workspace, period)
            {
                Size = size, ShowGrid = data.ShowGrid, ShowBorder = data.DrawBorder, ShowThreshold = data.ShowThreshold,
                ThresholdValue = data.ThresholdValue, ShowLegend = data.ShowLegend
            })
                control.RenderTo(canvas);
        }
    }

    /// <summary>Two severity scales (normal &lt; 5, mild &lt; 15, moderate &lt; 30, severe) with the AHI and ODI marked on them.</summary>
    internal class SeverityIndicatorControl
    {
        public float AHIValue { get; set; }
        public float ODIValue { get; set; }

        public void DrawTo(Graphics canvas)
        {
            DrawScale(canvas, "AHI", AHIValue, 10);
            DrawScale(canvas, "ODI", ODIValue, 70);
        }

        private static void DrawScale(Graphics canvas, string name, float value, float y)
        {
            var colors = new[] { Color.LightGreen, Color.Yellow, Color.Orange, Color.Red };
            float[] limits = { 0, 5, 15, 30, 45 };
            const float x0 = 40, width = 280;
            using (var font = new Font("Tahoma", 8))
            {
                canvas.DrawString(name, font, Brushes.Black, 0, y + 12);
                for (int i = 0; i < colors.Length; i++)
                    using (var brush = new SolidBrush(colors[i]))
                        canvas.FillRectangle(brush, x0 + width * limits[i] / 45, y + 10, width * (limits[i + 1] - limits[i]) / 45, 20);
                if (float.IsNaN(value)) return;
                float x = x0 + width * System.Math.Min(value, 45) / 45;
                canvas.DrawLine(Pens.Black, x, y + 5, x, y + 35);
                canvas.DrawString(value.ToString("0.0"), font, Brushes.Black, x + 2, y + 35);
            }
        }
    }

    /// <summary>Asks for the label a PAP chart shows for a parameter.</summary>
    internal class PapItemLabelForm : Form
    {
        private readonly TextBox _label = new TextBox { Dock = DockStyle.Top };

        public PapItemLabelForm()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(_label);
            Controls.Add(ok);
            AcceptButton = ok;
            ClientSize = new Size(240, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        public new string Label { get => _label.Text; set => _label.Text = value; }
    }
}
