/*
 * Prints a one-page landscape summary of a workspace by laying out four report panels on the page:
 * subject information, sleep stages and recording information in a top row, with a study overview
 * below. Each panel gets its bounds and is drawn at its own origin by translating the canvas, and
 * the transform is reset before the next panel.
 */
using System.Drawing;
using System.Drawing.Printing;
using BraneRix.UI.Core;

namespace BraneRix.PelmeRel
{
    public class ResultPrintDocument : PrintDocument
    {
        private LorvitorStartPageSheet _sheet;

        public ResultPrintDocument(LorvitorStartPageSheet sheet)
        {
            _sheet = sheet;
            this.DefaultPageSettings.Landscape = true;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            Rectangle realMarigin = PrintHelper.GetRealMarginBounds(e,true);
            // Inflate with positive values grows the margin area by 60 pixels on every side, so
            // the layout gets 120 more pixels in each direction.
            realMarigin.Inflate(60, 60);
            PrintToImage(e.Graphics, realMarigin);
        }

        public void PrintToImage(Graphics canvas, Rectangle bounds)
        {
            var subjectInfo = new SubjectInfoPanel();
            var instrumentInfo = new RecordingInformationPanel();
            var sleepReport = new StudyOverviewPanel();
            var sleepStages = new SleepStagesPanel();

            instrumentInfo.IsPrinting = true;
            instrumentInfo.Sheet = _sheet;
            instrumentInfo.Workspace = _sheet.Workspace;

            sleepStages.Sheet = _sheet;
            sleepStages.Workspace = _sheet.Workspace;

            // Recording information is calculated before any panel is drawn.
            instrumentInfo.StartCalculation();

            subjectInfo.Bounds = new Rectangle(bounds.X, bounds.Y, 400, 150);
            subjectInfo.Workspace = _sheet.Workspace;
            canvas.TranslateTransform(subjectInfo.Left, subjectInfo.Top);
            subjectInfo.DrawTo(canvas);
            canvas.ResetTransform();

            // Panels run left to right from bounds.X; at an X of 0, subject info spans 0..400 and
            // sleep stages 410..580, so instrument info starts at 590.
            sleepStages.Bounds = new Rectangle(subjectInfo.Right + 10, bounds.Y, 170, 150);
            if (_sheet.IsSleepScoringAvailable)
            {
                sleepStages.Workspace = _sheet.Workspace;
                canvas.TranslateTransform(sleepStages.Left, sleepStages.Top);
                sleepStages.DrawTo(canvas);
                canvas.ResetTransform();
            }
            else
            {
                // Without sleep scoring the stages panel collapses to zero width at the subject
                // panel's right edge, so instrument info starts 10 pixels after the subject panel.
                sleepStages.Left = subjectInfo.Right;
                sleepStages.Width = 0;
            }

            instrumentInfo.Bounds = new Rectangle(sleepStages.Right + 10, bounds.Y, bounds.Width - sleepStages.Right+30, 150);
            instrumentInfo.Workspace = _sheet.Workspace;
            canvas.TranslateTransform(instrumentInfo.Left, instrumentInfo.Top);
            instrumentInfo.DrawTo(canvas);
            canvas.ResetTransform();

            // The overview starts 10 pixels below the top row and takes the full width.
            sleepReport.Bounds = new Rectangle(bounds.X, subjectInfo.Bottom + 10, bounds.Width, bounds.Height - (subjectInfo.Bottom + 10));
            sleepReport.PopulateControls(_sheet.Workspace, _sheet);
            canvas.TranslateTransform(sleepReport.Left, sleepReport.Top);
            sleepReport.DrawTo(canvas);
            canvas.ResetTransform();

            // References are cleared and these two panels disposed after drawing; subjectInfo and
            // sleepReport are left as they are.
            instrumentInfo.Workspace = null;
            instrumentInfo.Sheet = null;
            sleepStages.Sheet = null;
            sleepStages.Workspace = null;

            instrumentInfo.Dispose();
            sleepStages.Dispose();
        }
    }
}
