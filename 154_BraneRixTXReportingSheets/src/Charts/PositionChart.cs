/*
 * Registers the position chart type. PositionChartData holds its settings, and PositionChart
 * passes drawing to the charting library's position renderer and editing to
 * PositionGraphEditorForm. As with the hypnogram, settings are read from the frame's name and
 * written back to it after an OK dialog. Here the chart label is also updated and the text control
 * refreshed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Lorvitor.ApplicationModel;
using Lorvitor.ChartingLib;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using TXTextControl;
using TXTextControl.DataVisualization;
using Newtonsoft.Json;

using Point = System.Drawing.Point;

namespace BraneRix.TXReportingSheets.Charts
{
    public class PositionChartData : ChartDataBase<PositionChartData>
    {
        public string MarkerGroup;
        public bool ShowXAxis;
        public bool ShowYAxis;
        public bool ShowYLabel;
        public bool ShowTimeAxisGrid;
        public bool ShowValueAxisGrid;
        public bool DrawBorder;
        public bool HighlightSupine;
        public string SelectedPeriod;

        /// <summary>
        /// New charts start with a border and supine highlighting on, and with the value axis grid
        /// off.
        /// </summary>
        public PositionChartData()
        {
            MarkerGroup = string.Empty;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            ShowTimeAxisGrid = true;
            ShowValueAxisGrid = false;
            DrawBorder = true;
            HighlightSupine = true;
            SelectedPeriod = string.Empty;
        }
    }

    internal class PositionChart : TXChart<PositionChartData>
    {
        public override void DrawContents( Graphics canvas, Size size, string definition, IWorkspace workspace )
        {
            Lorvitor.ChartingLib.PositionChart.DrawContents( canvas, size, definition, workspace );
        }

        public override string Label => Strings.Position;
        public override string Id => "PositionChart";
        public override string Category => Strings.Charts;
        public override bool HasSettings => true;

        public override void UpdateEditor( Panel panel, ChartFrame frame, IWorkspace workspace )
        {
        }

        public override void OpenEditDialog( TextControl control, ChartFrame frame, IWorkspace workspace )
        {
            var data = GetDataObject( frame.Name );

            // The editor form gets only the data object, no workspace.
            using ( var dialog = new PositionGraphEditorForm( data ) )
            {
                if ( dialog.ShowDialog( control ) == DialogResult.OK )
                {
                    dialog.Apply();

                    frame.Name = CalculateName(data);

                    // frame.Chart is cast through object to the WinForms Chart type so UpdateLabel
                    // can set its label to this chart type's Label.
                    var chart = (global::System.Windows.Forms.DataVisualization.Charting.Chart)((object)(frame.Chart));
                    UpdateLabel(chart, Label);

                    // Refreshing the text control repaints it after the settings and label have
                    // changed.
                    control.Refresh();
                }
            }
        }

        public override ChartDataBase CreateEmptyData()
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

}
