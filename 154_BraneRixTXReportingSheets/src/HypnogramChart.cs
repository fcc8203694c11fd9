/*
 * Draws a hypnogram chart for the report editor, both as a live preview and as an embedded vector
 * image. Each chart keeps its settings as JSON in the third ';'-separated token of its name, and
 * DrawContents, ReplaceImage and OpenEditDialog each parse that token into HypnogramChartData.
 * Both drawing paths start from the statistics for the workspace's active period and narrow them
 * to a saved named period when one is set. They then pick an event group with SelectDefaultGroup
 * and pass that group's types and merged markers to a HypnogramViewControl. ReplaceImage renders
 * the control into a metafile, writes it to a temporary file and swaps it in for the existing
 * image in the server document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Newtonsoft.Json;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.EventTypes;
using BraneRix.ParameterLibrary.Periods;
using BraneRix.UI.Forms.Controls;
using TXTextControl;
using TXTextControl.DataVisualization;
using TXTextControl.Server;
using Color = System.Drawing.Color;
using Image = TXTextControl.Image;

namespace BraneRix.TXReportingSheets
{
    internal class HypnogramChart : TXChart
    {
        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {
            // The definition must have at least three ';'-separated tokens; a shorter one makes
            // the index throw before anything is drawn.
            string[] tokens = definition.Split(';');
            HypnogramChartData data = HypnogramChartData.FromJson(tokens[2]);

            Period period = workspace.Periods.Active;
            IEventGroup group = SelectDefaultGroup(workspace);
            IStatistics stats = workspace.Statistics.Active.InAnalysis[period];
            // An empty SelectedPeriod keeps the active period. Otherwise the statistics are
            // narrowed to the named period, and the drawing span becomes the enclosing range of
            // that period's content, so the time axis follows the saved selection.
            if (!String.IsNullOrEmpty(data.SelectedPeriod))
            {
                stats = stats[NamedPeriods.FromContent(data.SelectedPeriod)];
                period = stats.Periods.Content.Enclosing;
            }

            // The time axis is hidden for an empty period even when the settings ask for it. The
            // y-axis label here is always the fixed hypnogram string, while ReplaceImage uses the
            // group's label.
            HypnogramViewControl control = new HypnogramViewControl(period)
            {
                Size = size,
                Padding = 0,
                ShowTimeAxisGrid = data.ShowTimeGrid,
                ShowValueAxisGrid = data.ShowValueGrid,
                ShowXAxis = data.ShowXAxis && !period.IsEmpty,
                ShowYAxis = data.ShowYAxis,
                ShowYLabel = data.ShowYLabel,
                DrawBorder = data.DrawBorder,
                YAxisLabel = Strings.Hypnogram
            };

            // With no suitable group the control is rendered with no scoring rows and no markers.
            if (group != null)
            {
                foreach (IEventType eventType in group.Types)
                {
                    control.AddScoringGroup(eventType);
                }

                // The group's types are combined into one marker expression, so a single
                // statistics lookup returns the markers of all of them; the merged
                // OverlappingReference items are what the control plots.
                var markerExpression = group.Types.ToExpression();
                var markerStatistics = stats.Markers[markerExpression].Merged.OverlappingReference;
                var items = markerStatistics.Items;
                control.SetMarkers(items);
            }
            control.RenderTo(canvas);
        }

        /// <summary>
        /// Replaces a chart image in the server document with a fresh metafile rendering sized from
        /// the old image. It keeps the old image's Name, which GetItem uses to find it by
        /// imageName.
        /// </summary>
        public override void ReplaceImage(TXReportEditorSheet sheet, string imageName, ServerTextControl serverControl)
        {
            string[] tokens = imageName.Split(';');
            Image image = serverControl.Images.GetItem(imageName);
            HypnogramChartData data = HypnogramChartData.FromJson(tokens[2]);

            Period period = sheet.Workspace.Periods.Active;
            IStatistics stats = sheet.Workspace.Statistics.Active.InAnalysis[period];
            if (!String.IsNullOrEmpty(data.SelectedPeriod))
            {
                stats = stats[NamedPeriods.FromContent(data.SelectedPeriod)];
                period = stats.Periods.Content.Enclosing;
            }

            HypnogramViewControl control = new HypnogramViewControl(period);
            control.ShowTimeAxisGrid = data.ShowTimeGrid;
            control.ShowValueAxisGrid = data.ShowValueGrid;
            // Unlike DrawContents, the x-axis flag is taken as saved, without checking for an
            // empty period.
            control.ShowXAxis = data.ShowXAxis;
            control.ShowYAxis = data.ShowYAxis;
            control.ShowYLabel = data.ShowYLabel;
            control.DrawBorder = data.DrawBorder;

            IEventGroup group = SelectDefaultGroup(sheet.Workspace);
            if (group != null)
            {
                foreach (IEventType eventType in group.Types)
                {
                    control.AddScoringGroup(eventType);
                }

                var markerExpression = group.Types.ToExpression();
                var markerStatistics = stats.Markers[markerExpression].Merged.OverlappingReference;
                var items = markerStatistics.Items;
                control.SetMarkers(items);

                // Here the y-axis label comes from the chosen group; without a group no label is
                // assigned.
                control.YAxisLabel = group.Label;
            }

            // A Graphics for the screen (window handle zero) supplies the reference device context
            // that the metafile is recorded against.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // The image size is divided by 20 to get the metafile frame in points, plus one
                // each way. For example, an image of 4000 by 2000 gives a 201 by 101 point frame
                // and a 199 by 99 control drawn at offset (1,1), which leaves a one-unit margin on
                // every side.
                float scale = 20f;
                float width = image.Size.Width / scale;
                float height = image.Size.Height / scale;
                width++;
                height++;

                IntPtr hdc = g.GetHdc();
                using (Metafile metafile = new Metafile(hdc, new RectangleF(0, 0, width, height), MetafileFrameUnit.Point))
                {
                    using (var graphics2 = Graphics.FromImage(metafile))
                    {
                        MetafileHeader header = metafile.GetMetafileHeader();
                        // The first transform cancels the difference between the metafile's
                        // recorded DPI and the drawing DPI. The second scales by DPI/72 so that
                        // one drawing unit equals one point, which matches the Point frame unit
                        // and the size given to the control.
                        graphics2.ScaleTransform(header.DpiX / graphics2.DpiX, header.DpiY / graphics2.DpiY);
                        graphics2.ScaleTransform(graphics2.DpiX / 72, graphics2.DpiY / 72);
                        graphics2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        graphics2.InterpolationMode =
                            System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        graphics2.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                        graphics2.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                        // Size and padding are set only here because the control's size depends on
                        // the frame computed above.
                        control.Padding = 0;
                        control.Size = Size.Truncate(new SizeF(width - 2, height - 2));
                        graphics2.TranslateTransform(1, 1);
                        control.RenderTo(graphics2);
                        graphics2.TranslateTransform(-1, -1);
                    }

                    g.ReleaseHdc(hdc);
                    g.Dispose();

                    // The metafile goes through a temporary file because the new TX image is built
                    // from a file name; the file is deleted once the image has been added.
                    string tempFileName = System.IO.Path.Combine(Path.GetTempPath(), Path.GetTempFileName());

                    using (FileStream stream = new FileStream(tempFileName, FileMode.Create, FileAccess.Write))
                    {
                        SaveMetafile(stream, metafile);
                    }

                    metafile.Dispose();

                    // Alignment, location, export options, name and text distances are copied from
                    // the old image so the replacement keeps its place. SaveAsData stores the
                    // picture in the document instead of referring to the temporary file.
                    Image newImage = new Image(tempFileName, 7);
                    newImage.Alignment = image.Alignment;
                    newImage.ExportCompressionQuality = image.ExportCompressionQuality;
                    newImage.ExportFileName = image.ExportFileName;
                    newImage.ExportMaxResolution = image.ExportMaxResolution;
                    newImage.Location = image.Location;
                    newImage.FilterIndex = 7;
                    newImage.ExportFilterIndex = 7;
                    newImage.Moveable = image.Moveable;
                    newImage.Name = image.Name;
                    newImage.SaveMode = ImageSaveMode.SaveAsData;
                    newImage.TextDistances = image.TextDistances;
                    // The old text position is read before the old image is removed; the new image
                    // is then inserted as a character one position before it.
                    int textPosition = image.TextPosition; 

                    serverControl.Images.Remove(image);
                    newImage.InsertionMode = ImageInsertionMode.AsCharacter;

                    serverControl.Images.Add(newImage, textPosition - 1);
                    File.Delete(tempFileName);
                    metafile.Dispose();
                }
            }
        }

        public override string Label
        {
            get { return Strings.HypnogramName; }
        }

        public override string Id
        {
            get { return "Hypnogram"; }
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
        /// Returns the first group that holds a scoring event type found among the active scoring's
        /// marker keys, checked in key order. Failing that, it returns the first application group
        /// with scoring events, and null when neither exists. For example, if the first scoring
        /// key's type belongs to two groups, the first one Find returns is used.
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
        /// Apply writes the dialog's choices into the same data object parsed from the frame name,
        /// so CalculateName rebuilds the name from the edited values. Cancel leaves the frame
        /// unchanged. The workspace is set before ShowDialog because the form fills its lists in
        /// its Load handler only when a workspace is present.
        /// </summary>
        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace)
        {
            string[] tokens = frame.Name.Split(';');
            HypnogramChartData data = HypnogramChartData.FromJson(tokens[2]);

            using (HypnogramEditorForm form = new HypnogramEditorForm(data))
            {
                form.Workspace = workspace;
                if (form.ShowDialog(control) == DialogResult.OK)
                {
                    form.Apply();

                    frame.Name = CalculateName(data);
                }
            }
        }

        /// <summary>
        /// New charts start from the HypnogramChartData constructor defaults.
        /// </summary>
        public override IJsonCreator CreateEmptyData()
        {
            return new HypnogramChartData();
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
    /// Settings stored as JSON in a chart's name. Json.NET writes the public fields by name; when
    /// reading, it runs the parameterless constructor first, so any field missing from stored JSON
    /// keeps the default set there.
    /// </summary>
    public class HypnogramChartData : IJsonCreator
    {
        public string MarkerGroup;
        public string SelectedPeriod;
        public bool ShowXAxis;
        public bool ShowYAxis;
        public bool ShowYLabel;
        public bool ShowTimeGrid;
        public bool ShowValueGrid;
        public bool DrawBorder;

        public HypnogramChartData()
        {
            MarkerGroup = String.Empty;
            SelectedPeriod = String.Empty;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            ShowTimeGrid = true;
            ShowValueGrid = false;
            DrawBorder = false;
        }

        public static HypnogramChartData FromJson(string json)
        {
            return JsonConvert.DeserializeObject<HypnogramChartData>(json);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
