using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Prints a temporary copy of a sheet on a single page, with a two-line header above it.
    /// </summary>
    public class SheetPrintDocument : PrintDocument
    {
        public SheetPrintDocument()
        {
            InitializeComponent();
            // Only this constructor sets landscape. The container constructor keeps the default
            // orientation.
            this.DefaultPageSettings.Landscape = true;
        }

        public SheetPrintDocument(IContainer container)
        {
            // Adding to the container means disposing the container also disposes this document.
            container.Add(this);
            InitializeComponent();
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // Always one page: the whole visible sheet is fitted onto it.
            e.HasMorePages = false; //print the last page				
            e.Graphics.PageUnit = GraphicsUnit.Inch;
            // 0.010416667 is 1/96, so with inch units one page unit equals a 96-dpi pixel; for
            // example, 96 units draw one inch.
            e.Graphics.PageScale = 0.010416667F;
            RectangleF margins = GetRealMarginBounds(e, false);

            //Following code adjusts the rectangle size to the bigger size
            //to print a single row in bigger ranges
            margins.Inflate(15, 15);
            // Together with the Inflate above, this moves the left and top edges out by 25 and
            // grows width and height by 30. For example, X 50 and width 1000 become X 25 and width
            // 1030.
            margins.X -= 10;
            margins.Y -= 10;

            // A separate sheet is built from the live sheet's model, so sizing it for paper leaves
            // the on-screen sheet untouched.
            SignalSheetTemplate tempSheet = new SignalSheetTemplate
            {
                SheetModel = _signalSheet.GetModel(),
                IsOverviewSheet = _signalSheet.IsOverviewSheet
            };

            // before printing lets create a similar sheet to the one that we want to print.
            ISignalSheet sheet = (ISignalSheet)tempSheet.CreateSheet(_signalSheet.Workspace);

            int depressHeight = _signalSheet.SignalCanvas.LayersHeight;

            // 115 units of width are kept for the label area; the same 115 is passed to DrawTo.
            sheet.CreateSignalCanvas(new Size((int)margins.Width - 115, depressHeight));
            // The scale only shrinks the drawing vertically to fit the page and is capped at 1, so
            // it never enlarges. For example, a page 700 high and layers 1400 high give 0.5.
            float scale = margins.Height / depressHeight;
            if (scale > 1)
                scale = 1;

            // Turned off before Apply because the copy is drawn to the page straight away.
            sheet.CanCalculateInBackground = false;
            tempSheet.Apply(sheet);

            ISignalSheet tempsg = _signalSheet;
            sheet.TimeAxis.SetAxisWidth((int)margins.Width - 115, false);
            // The range is set before Low, so the copied start falls inside the copied range.
            sheet.TimeAxis.SetMinMax(tempsg.TimeAxis.Low, tempsg.TimeAxis.High);
            sheet.TimeAxis.WindowSpan = tempsg.TimeAxis.WindowSpan;
            sheet.TimeAxis.Low = tempsg.TimeAxis.Low;
            // Translating before scaling keeps the top-left at the margin corner while only Y is
            // compressed.
            e.Graphics.TranslateTransform(margins.X, margins.Y);
            e.Graphics.ScaleTransform(1, scale);

            sheet.SignalCanvas.DrawTo(e.Graphics, 115, true, false);


            // The header is drawn in unscaled page coordinates at fixed positions.
            e.Graphics.ResetTransform();

            using (Font headerFont = new Font("Tahoma", 10))
            {
                string name = _signalSheet.Name;
                string id = _signalSheet.Workspace.Recording.Info.SubjectInfo.ID;
                // This is the start of the visible window. The print date goes on the second line.
                string time = string.Format("{0} {1}", tempsg.TimeAxis.Low.ToShortDateString(), tempsg.TimeAxis.Low.ToShortTimeString());
                string span = Lorvitor.SystemUtilities.TimeSpanUtils.TimeSpanToText(tempsg.TimeAxis.WindowSpan);
                string subject = tempsg.Workspace.Recording.Info.SubjectInfo.FullName;
                // The ID is appended in parentheses only when it is non-empty.
                if (!string.IsNullOrEmpty(tempsg.Workspace.Recording.Info.SubjectInfo.ID))
                {
                    subject += " (" + tempsg.Workspace.Recording.Info.SubjectInfo.ID + ")";
                }

                e.Graphics.DrawString(string.Format("{0} - {1} - {2}, {3}", name, id, time, span), headerFont, Brushes.Gray, new PointF(15, 5));
                e.Graphics.DrawString(Strings.PrintedOn + DateTime.Now.ToShortDateString() + " - " + subject, headerFont, Brushes.Gray, new PointF(15, 26));
            }
            
             // The base call raises the PrintPage event after this drawing, so subscribers draw on
             // top of it.
             base.OnPrintPage(e);
        }

        private static Rectangle GetRealMarginBounds(PrintPageEventArgs e, bool preview)
        {
            if (preview) return e.MarginBounds;
            // the printer driver may not REPORT ACCURATELY the hard margin
            // values. I EXPECT that is the case since Graphics has no idea
            // what I want for a printer, it uses some default values
            // the HardMarginX is fairly valid - for an Epson 880 on a portrait
            // page it said pagewidth = 850 and hardmarginx = 40 which I can use
            // but it gets the wrong result for pageheight and hardmarginy is just
            // wrong - clearly incorrect; i.e. pageheight = 1100 and the hardmarginy = 48
            // but the printable range is more like 1040 and the hardmargin is about 25
            // this means that the minus left margin can NEVER get into the marginBounds if
            // I start the rectangle at HardMarginX and HardMarginY

            float mx = e.PageSettings.HardMarginX;
            // this is the right value for X
            float my = e.PageSettings.HardMarginY;

            // this is the wrong value for Y, but it gives me a base offset to work with.
            // however, this base offset is under the notion that the the printable
            // area is defined by the hardmargin values, which is why they're so useless

            Rectangle printableArea = e.MarginBounds; // this gives me the correct area I can print on.
            // Example: MarginBounds X 100 with HardMarginX 40 gives X 60, relative to the
            // printable-area origin.
            printableArea.Offset((int)-mx, (int)-my);
            return printableArea;

        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }

        /// <summary>
        /// Must be called before printing; OnPrintPage uses the sheet without a null check.
        /// </summary>
        public void Initialize(ISignalSheet sheet)
        {
            _signalSheet = sheet;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        private ISignalSheet _signalSheet;
        private IContainer components = null;
    }
}
