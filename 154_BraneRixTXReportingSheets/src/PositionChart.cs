/*
 * Draws a body-position chart by reusing HypnogramViewControl: the five position event types are
 * added as scoring rows, and the merged position markers of the chosen statistics are drawn over
 * them. Settings come from the JSON in the third ';'-separated token of the chart definition, with
 * the same period narrowing as the hypnogram chart. When AccentSupine is set, the supine row uses
 * a substitute light-blue event type. The edit dialog updates the settings, rebuilds the frame
 * name and refreshes the chart label.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Newtonsoft.Json;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.DataEngine.EventTypes;
using BraneRix.ParameterLibrary.Periods;
using BraneRix.ReportEngine.Builder.EditorForms;
using BraneRix.UI.Forms.Controls;
using TXTextControl;
using TXTextControl.DataVisualization;
using TXTextControl.Server;
using Color = System.Drawing.Color;

namespace BraneRix.TXReportingSheets
{
    internal class PositionChart : TXChart
    {
        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {
            string[] tokens = definition.Split(';');
            PositionChartData data = PositionChartData.FromJson(tokens[2]);

            Period period = workspace.Periods.Active;
            IStatistics stats = workspace.Statistics.Active.InAnalysis[period];
            if (!String.IsNullOrEmpty(data.SelectedPeriod))
            {
                stats = stats[NamedPeriods.FromContent(data.SelectedPeriod)];
                period = stats.Periods.Content.Enclosing;
            }

            HypnogramViewControl control = new HypnogramViewControl(period);
            control.Size = size;
            control.Padding = 0;
            control.ShowTimeAxisGrid = data.ShowTimeAxisGrid;
            control.ShowValueAxisGrid = data.ShowValueAxisGrid;
            control.ShowXAxis = data.ShowXAxis;
            control.ShowYAxis = data.ShowYAxis;
            control.ShowYLabel = data.ShowYLabel;
            control.DrawBorder = data.DrawBorder;

            // Only supine can be accented; the other four positions are always added with their
            // configured types, in this fixed order.
            bool accentSupine = data.AccentSupine;

            AddGroup(control, FullTypes.Position.Upright, false, workspace);
            AddGroup(control, FullTypes.Position.Supine, accentSupine, workspace);
            AddGroup(control, FullTypes.Position.Left, false, workspace);
            AddGroup(control, FullTypes.Position.Right, false, workspace);
            AddGroup(control, FullTypes.Position.Prone, false, workspace);

            // Position markers come from the statistics indexed by the drawing period, through
            // OverlappingReference and Merged. The hypnogram chart instead selects its markers
            // with a group expression.
            control.SetMarkers(stats[period].Markers.OverlappingReference[Types.Position].Merged.Items);
            control.YAxisLabel = Strings.Position;
            control.RenderTo(canvas);
        }

        /// <summary>
        /// With highlight off, the configured event type is used as it is. With highlight on, a new
        /// position type is created under the marker type's name and coloured light blue. Its label
        /// is the short label when that is non-empty, else the full label; for example, a supine
        /// type with short label "S" becomes a light-blue type labelled "S".
        /// </summary>
        private void AddGroup(HypnogramViewControl control, MarkerType markerType, bool highlight, IWorkspace workspace)
        {
            IEventType eventType = workspace.Application.Events.Types[markerType];
            if (highlight)
            {
                string label = eventType.Properties.Label;
                if (eventType.Properties.ShortLabel.Length > 0)
                {
                    label = eventType.Properties.ShortLabel;
                }
                eventType = EventUtilities.CreatePositionType(markerType.ToString(), label, Color.LightBlue);
            }
            control.AddScoringGroup(eventType);
        }

        public override string Label
        {
            get { return Strings.Position; }
        }

        public override string Id
        {
            get { return "PositionChart"; }
        }

        public override string Category
        {
            get { return Strings.Charts; }
        }

        public override bool HasSettings
        {
            get { return true; }
        }
        
        /// <summary>
        /// Runs the same search as in the hypnogram chart: the first group holding a scoring type
        /// among the active scoring's marker keys, then the first group with scoring events, else
        /// null.
        /// </summary>
        private IEventGroup SelectDefaultGroup(IWorkspace workspace)
        {
            foreach (MarkerKey activeScoringKey in workspace.Recording.Scorings.Active.MarkerKeys)
            {
                IEventType eventType = workspace.Application.Events.Types[activeScoringKey.Type];
                if (eventType.IsScoring)
                {
                    IEventGroup[] groups = workspace.Application.Events.Groups.Find(eventType.Type);
                    if (groups.Length > 0)
                    {
                        return groups[0];
                    }
                }
            }
            if (workspace.Application.Events.Groups.Count > 0)
            {
                foreach (IEventGroup eventGroup in workspace.Application.Events.Groups)
                {
                    if (eventGroup.HasScoringEvents)
                    {
                        return eventGroup;
                    }
                }
            }
            return null;
        }

        public override void UpdateEditor(Panel panel, ChartFrame frame, IWorkspace workspace)
        {
        }

        /// <summary>
        /// The dialog edits the parsed data in place. On OK the frame name is rebuilt from it, the
        /// chart's label is reset to this chart's Label, and the text control is repainted; Cancel
        /// leaves the frame untouched.
        /// </summary>
        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace)
        {
            string[] tokens = frame.Name.Split(';');
            PositionChartData data = PositionChartData.FromJson(tokens[2]);

            using (PositionGraphEditorForm form = new PositionGraphEditorForm(data))
            {
                if (form.ShowDialog(control) == DialogResult.OK)
                {
                    form.Apply();

                    frame.Name = CalculateName(data);

                    var chart = (Chart)frame.Chart;
                    UpdateLabel(chart, Label);
                    control.Refresh();
                }
            }
        }

        public override IJsonCreator CreateEmptyData()
        {
            return new PositionChartData();
        }

        public override bool AutoFitToWidth
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Json.NET stores these fields under their own names, so the grid flags appear as
    /// ShowTimeAxisGrid and ShowValueAxisGrid, not as the ShowTimeGrid and ShowValueGrid keys of
    /// HypnogramChartData. Fields absent from stored JSON keep the constructor defaults.
    /// </summary>
    public class PositionChartData : IJsonCreator
    {
        public string MarkerGroup;
        public bool ShowXAxis;
        public bool ShowYAxis;
        public bool ShowYLabel;
        public bool ShowTimeAxisGrid;
        public bool ShowValueAxisGrid;
        public bool DrawBorder;
        public bool AccentSupine;
        public string SelectedPeriod;

        public PositionChartData()
        {
            MarkerGroup = String.Empty;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            ShowTimeAxisGrid = true;
            ShowValueAxisGrid = false;
            // Unlike the hypnogram defaults, the border and the supine accent are on for a new
            // chart.
            DrawBorder = true;
            AccentSupine = true;
            SelectedPeriod = String.Empty;
        }

        public static PositionChartData FromJson(string json)
        {
            return JsonConvert.DeserializeObject<PositionChartData>(json);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
