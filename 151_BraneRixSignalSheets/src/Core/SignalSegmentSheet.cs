/*
 * Provides an overview sheet that is locked to the whole recording and split into day periods.
 * Periods are built at once if the workspace is already loaded; otherwise they are built on its
 * LoadingFinished event, which is then unsubscribed. Assigning Periods makes the first period
 * active, sizes the time axis window to it and raises PeriodsChanged. A change of the workspace's
 * active period resets the axis range. Export writes the signal canvas to EMF or PNG with a
 * 115-pixel left margin, either to a given path or through a save dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

using BraneRix.ComponentModel;
using BraneRix.SignalSheets.Model;
using BraneRix.UI.Core;
using BraneRix.CommonStrings;

namespace BraneRix.SignalSheets.Core
{
    public class SignalSegmentSheet : SignalSheet, IPrintableSheet, ICanvasCreator
    {
        public SignalSegmentSheet(IWorkspace workspace, String name)
            : base(workspace, name)
        {
            base.Colors.BackgroundColor = System.Drawing.Color.White;
            base.Colors.SheetTabColor = Color.YellowGreen;
            base.Colors.AxisBackColor = Color.White;

            AutoArrangeSignals = true;

            // With no workspace, no periods are built and Periods stays null.
            if (workspace != null)
            {
                if (workspace.IsLoaded)
                {
                    AddDefaultPeriods();
                }
                else
                {
                    // AddDefaultPeriods reads the recording's start and stop times, so building
                    // waits until loading finishes.
                    workspace.LoadingFinished += new EventHandler<RecordingArgs>(workspace_LoadingFinished);
                }
            }
        }

        void workspace_LoadingFinished(object sender, RecordingArgs e)
        {
            // Unsubscribing first makes the handler run only once. Removing a new delegate
            // instance works because delegate equality compares target and method.
            Workspace.LoadingFinished -= new EventHandler<RecordingArgs>(workspace_LoadingFinished);
            AddDefaultPeriods();
        }

        protected override void AxisTimeChanged()
        {
            base.AxisTimeChanged();
        }

        #region ISheet Members

        public override bool LockToWholeRecording
        {
            get
            {
                return true;
            }
        }

        public override bool CanShowNavigationBar
        {
            get { return false; }
        }

        public override bool IsOverviewSheet
        {
            get
            {
                return true;
            }
        }

        private EventHandler _periodsChanged;
        public event EventHandler PeriodsChanged
        {
            add { _periodsChanged += value; }
            remove { _periodsChanged -= value; }
        }

        private RecordingPeriod[] _periods;
        public RecordingPeriod[] Periods
        {
            get
            {
                return _periods;
            }
            set
            {
                _periods = value;

                // A null or empty array is stored as is. The active period and window span then
                // keep their old values, but PeriodsChanged is still raised.
                if (_periods != null && _periods.Length > 0)
                {
                    _activePeriod = _periods[0];
                    TimeAxis.WindowSpan = _periods[0].Duration;
                }

                if (_periodsChanged != null)
                {
                    _periodsChanged(this, EventArgs.Empty);
                }
            }
        }

        private RecordingPeriod _activePeriod;
        public RecordingPeriod ActivePeriod
        {
            get
            {
                return _activePeriod;
            }
            set
            {
                _activePeriod = value;
            }
        }

        public override ISheetPlugin Plugin
        {
            get { return null; }
        }

        #endregion

        public override SheetModel GetModel()
        {
            return new OverviewSheet(this);
        }

        protected override void ActivePeriodChanged()
        {           

            RecordingPeriod activePeriod = Workspace.Periods.Active;

            // The range is set while NotifyChanges is off, and NotifyChanges is turned back on
            // before the window is adjusted. Only the lower bound passes through
            // ConstraintToEpochSize; the upper bound is used unchanged.
            TimeAxis.NotifyChanges = false;
            TimeAxis.SetMinMax(Workspace.ConstraintToEpochSize(activePeriod.From), activePeriod.To);
            TimeAxis.NotifyChanges = true;
            // Making the window as wide as the span and starting it at From shows the whole
            // period.
            TimeAxis.WindowSpan = TimeAxis.Span;
            TimeAxis.Low = activePeriod.From;
        }

        #region IPrintableSheet Members

        public override void ShowExportDialog()
        {
            using (SaveFileDialog d = new SaveFileDialog())
            {
                d.AddExtension = true;
                d.CheckPathExists = true;
                d.DefaultExt = "*.emf";
                d.Filter = Strings.ImageFilter2;
                d.AddExtension = true;
                // The suggested file is the sheet name inside the recording's directory, joined
                // with a backslash.
                d.FileName = Workspace.Recording.Location.Directory + @"\" + Name;
                d.Title = Strings.ExportOverviewSheet;

                if (d.ShowDialog(Workspace.ActiveSheet.Control) == DialogResult.OK)
                {
                    Export(d.FileName);
                }
            }
        }

        /// <summary>
        /// The format is chosen by an exact, case-sensitive match on ".emf" or ".png". Any other
        /// extension writes nothing and raises no export event.
        /// </summary>
        public override void Export(string path)
        {
            Graphics g = Control.CreateGraphics();

            string extension = System.IO.Path.GetExtension(path);
            if (extension == ".emf")
            {
                // The metafile takes the control's device context as its reference and records the
                // canvas drawn with the 115-pixel margin.
                using (Metafile metafile = new Metafile(path, g.GetHdc()))
                using (Graphics metafileGraphics = Graphics.FromImage(metafile))
                {
                    SignalCanvas.DrawTo(metafileGraphics, 115, false, false);
                }
                g.Dispose();
                RaiseSheetExported(path);
            }
            else if (extension == ".png")
            {
                int leftMargin = 115;

                // The width adds the margin to the canvas width, so an 800-pixel canvas gives a
                // 915-pixel image. The height is LayersHeight.
                Image image = new Bitmap(SignalCanvas.Size.Width + leftMargin,
                    SignalCanvas.LayersHeight);                
                Graphics imageGraphics = Graphics.FromImage(image);

                try
                {
                    SignalCanvas.DrawTo(imageGraphics, 115, false, false);
                    image.Save(path, ImageFormat.Png);
                   
                    // The export event is raised only after Save succeeds. If an exception occurs
                    // it is skipped, but imageGraphics is still disposed.
                    RaiseSheetExported(path);
                }
                finally
                {
                    if (imageGraphics != null) imageGraphics.Dispose();
                }
            }
        }

        #endregion

        #region ISheet Members


        public override bool CanExport
        {
            get { return true; }
        }

        public override bool CanPrint
        {
            get { return true; }
        }

        public override bool LockLayout
        {
            get
            {
                return base.LockLayout;
            }
            set
            {
                base.LockLayout = value;
            }
        }
        
        public override bool AutoArrangeSignals
        {
            get { return true; }
            // The setter ignores its value, so signals always report as auto-arranged.
            set { }
        }
                
        #endregion

        #region Overrides

        public override ISheetViewGroup CreateDefaultSheetGroup(ISheetView[] views)
        {            
            return new SignalSegmentViewGroup(views);
        }

        #endregion

        private void AddDefaultPeriods()
        {
            var periods = new List<RecordingPeriod>();

            // Both thresholds are noon on the recording's first and last calendar days. For a
            // recording from 20:00 to 07:00 the next day, they are noon on each of those two days.
            DateTime startDayTreshold = new DateTime(Workspace.Recording.StartTime.Year, Workspace.Recording.StartTime.Month, Workspace.Recording.StartTime.Day, 12, 0, 0);
            DateTime endDayTreshold = new DateTime(Workspace.Recording.StopTime.Year, Workspace.Recording.StopTime.Month, Workspace.Recording.StopTime.Day, 12, 0, 0);
            periods.AddRange(DateUtils.SplitIntoPeriods(Workspace.Recording.StartTime, Workspace.Recording.StopTime, startDayTreshold, endDayTreshold, "Day", false));
            

            // Assigning through the property, not the field, activates the first day, sets the
            // window span and raises PeriodsChanged.
            this.Periods = periods.ToArray();
        }

        #region ICanvasCreator Members

        public ISignalCanvas CreateCanvas()
        {
            return new SignalSegmentCanvas();
        }

        #endregion
    }
}
