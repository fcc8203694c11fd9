/*
 * Displays a whole-recording overview sheet. It locks to the full recording, hides the navigation
 * bar, reports itself as an overview and creates its own overview canvas. The time axis is rebuilt
 * each time the active period changes. The sync-time marker is stored as an offset from the axis
 * low bound, and it is refreshed only while the sheet is visible or as it becomes visible. Export
 * draws the canvas into either an EMF metafile or a PNG bitmap and raises the exported event
 * afterwards.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Model;
using BraneRix.UI.Core.Wizards;
using BraneRix.UI.Snap;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CMF = Lorvitor.CommonStrings.Strings;

namespace BraneRix.SignalSheets.Core
{
    public class SignalOverviewSheet : SignalSheet, Lorvitor.ApplicationModel.IPrintableSheet, ICanvasCreator
    {
        public SignalOverviewSheet(Lorvitor.ApplicationModel.IWorkspace workspace, string name)
            : base(workspace, name)
        {
            this.Colors.BackgroundColor = System.Drawing.Color.White;
            this.Colors.SheetTabColor = System.Drawing.Color.DarkSeaGreen;
            this.Colors.AxisBackColor = Color.FromArgb(250, 252, 255);
        }

        /// <summary>
        /// Nothing happens while the sheet is hidden. Otherwise the marker is set to the distance
        /// from the axis low bound to the workspace sync time, and an exception from that
        /// assignment is swallowed, so the previous marker stays.
        /// </summary>
        public override void SetSyncTime(System.DateTime time)
        {
            if (this.IsVisible)
            {
                try
                {
                    this.TimeAxis.TimeMarker = this.Workspace.SyncTime - this.TimeAxis.Low;
                }
                catch { }
            }
        }
        public override bool LockToWholeRecording
        {
            get { return true; }
        }
        public override bool CanShowNavigationBar
        {
            get { return false; }
        }
        public override bool IsOverviewSheet
        {
            get { return true; }
        }
        public override bool IsVisible
        {
            get { return base.IsVisible; }
            set
            {
                // Only the hidden-to-visible transition refreshes the marker, because SetSyncTime
                // skips hidden sheets and the marker may be stale. The refresh happens before the
                // base flag is set.
                if (value != base.IsVisible && value)
                {
                    try
                    {
                        this.TimeAxis.TimeMarker = this.Workspace.SyncTime - this.TimeAxis.Low;
                    }
                    catch
                    {
                    }
                }
                base.IsVisible = value;
            }
        }

        public override Lorvitor.ApplicationModel.ISheetPlugin Plugin
        {
            get { return new SignalOverviewSheetPlugin(); }
        }

        public override Lorvitor.ApplicationModel.SheetModel GetModel()
        {
            return new OverviewSheet(this);
        }

        protected override void ActivePeriodChanged()
        {
            RecordingPeriod period=Workspace.Periods.Active;
            // The range runs from the epoch-constrained start to the period end. Making the window
            // span equal the full span and Low the period start then shows the whole period at
            // once.
            this.TimeAxis.SetMinMax(Workspace.ConstraintToEpochSize(period.From), period.To);
            this.TimeAxis.WindowSpan = this.TimeAxis.Span;
            this.TimeAxis.Low = period.From;
        }
      
        public override void ShowExportDialog()
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.AddExtension = true;
                sfd.CheckPathExists = true;
                sfd.DefaultExt = "*.emf";
                sfd.Filter = CMF.ImageFilter2;
                sfd.AddExtension = true;
                sfd.FileName = Workspace.Recording.Storage.Directory + @"\" + this.Name;
                sfd.Title = CMF.ExportOverviewSheet;
                // The dialog is owned by the workspace's active sheet control, and export runs
                // only when the user confirms with OK.
                if (sfd.ShowDialog(Workspace.ActiveSheet.Control) == DialogResult.OK)
                {
                    this.Export(sfd.FileName);
                }
            }
        }
        public override void Export(string path)
        {
            Graphics g = Control.CreateGraphics();
            // The extension comparison is exact, so only lower-case ".emf" and ".png" produce a
            // file. Any other extension writes nothing and raises no event.
            string extension = Path.GetExtension(path);
            if (extension == ".emf")
            {
                using (Metafile mf = new Metafile(path, g.GetHdc()))
                using (Graphics dc = Graphics.FromImage(mf))
                {
                    this.SignalCanvas.DrawOverviewSheet(dc, 115, false, false);
                }
                g.Dispose();
                this.RaiseSheetExported(path);
            }
            else if (extension == ".png")
            {
                // The bitmap is widened by the same 115 passed to DrawOverviewSheet and is as tall
                // as the canvas layers, so the whole drawing fits.
                Image image = new Bitmap(this.SignalCanvas.Size.Width + 115, this.SignalCanvas.LayersHeight);
                using (Graphics dc = Graphics.FromImage(image))
                {
                    this.SignalCanvas.DrawOverviewSheet(dc, 115, false, false);
                    image.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                    this.RaiseSheetExported(path);
                }

            }
        }

        public override bool CanExport
        {
            get { return true; }
        }
        public override bool CanPrint
        {
            get
            {
                return true;
            }
        }
        public Lorvitor.ApplicationModel.ISignalCanvas CreateCanvas()
        {
            return new OverviewStudyCanvas();
        }
    }

}
