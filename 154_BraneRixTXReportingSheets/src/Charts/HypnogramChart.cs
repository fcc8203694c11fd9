/*
 * Registers the hypnogram as a chart type for the TX Text Control report sheets.
 * HypnogramChartData holds its settings and their defaults. HypnogramChart passes drawing to the
 * charting library and editing to HypnogramEditorForm. The settings travel through the frame's
 * name: GetDataObject reads them from it before the dialog opens, and CalculateName writes them
 * back after the dialog's Apply has changed that same data object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ChartingLib;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using TXTextControl;
using TXTextControl.DataVisualization;

using Newtonsoft.Json;

namespace BraneRix.TXReportingSheets.Charts
{
    public class HypnogramChartData : ChartDataBase<HypnogramChartData>
    {
        public string MarkerGroup;
        public string SelectedPeriod;
        public bool ShowXAxis;
        public bool ShowYAxis;
        public bool ShowYLabel;
        public bool ShowTimeGrid;
        public bool ShowValueGrid;
        public bool DrawBorder;

        /// <summary>
        /// A new chart starts with both axes and the time grid shown, and with no Y label, value
        /// grid or border.
        /// </summary>
        public HypnogramChartData()
        {
            MarkerGroup = string.Empty;
            SelectedPeriod = string.Empty;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            ShowTimeGrid = true;
            ShowValueGrid = false;
            DrawBorder = false;
        }
    }

    internal class HypnogramChart : TXChart<HypnogramChartData>
    {
        public override void DrawContents( Graphics canvas, Size size, string definition, IWorkspace workspace )
        {
            Lorvitor.ChartingLib.HypnogramChart.DrawContents( canvas, size, definition, workspace );
        }

        public override string Label => Strings.Hypnogram;
        public override string Id => "Hypnogram";
        public override string Category => Strings.Charts;
        public override bool HasSettings => true;

        public override bool AutoFitToWidth
        {
            get
            {
                return true;
            }
        }

        public override void UpdateEditor( Panel panel, ChartFrame frame, IWorkspace workspace )
        {
        }

        public override void OpenEditDialog( TextControl control, ChartFrame frame, IWorkspace workspace )
        {
            var data = GetDataObject( frame.Name );

            using ( var dialog = new HypnogramEditorForm( data, workspace ) )
            {
                // Only OK leads to Apply and a new frame name; on Cancel both stay unchanged, and
                // the using block disposes the form either way.
                if ( dialog.ShowDialog( control ) == DialogResult.OK )
                {
                    dialog.Apply();

                    frame.Name = CalculateName(data);
                }
            }
        }

        public override ChartDataBase CreateEmptyData()
        {
            return new HypnogramChartData();
        }
    }
}
