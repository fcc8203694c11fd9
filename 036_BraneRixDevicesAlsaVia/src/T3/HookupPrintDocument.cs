//  File Name: HookupPrintDocument.cs

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.AlsaVia.Properties;

namespace BraneRix.Devices.AlsaVia.T3
{

    /// <summary>
    /// Prints a document containing the patient hookup information
    /// </summary>
    public class HookupPrintDocument : PrintDocument
    {
        /// <summary>
        /// Container created in InitializeComponent and released in Dispose; nothing in this class
        /// adds components to it.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Recording settings that decide which optional setup steps, patient overlay images and
        /// notification lines appear on the page.
        /// </summary>
        private ASDBConfiguration _configuration;
        /// <summary>
        /// Supplies the ID and full name printed under the header; either may be empty, which
        /// changes where the name is drawn.
        /// </summary>
        private ISubjectInfo _subjectInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="HookupPrintDocument"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="subjectInfo">The subject info.</param>
        public HookupPrintDocument(ASDBConfiguration configuration, ISubjectInfo subjectInfo)
        {
            _configuration = configuration;
            _subjectInfo = subjectInfo;
            InitializeComponent();

            // PaperSize values are in hundredths of an inch, so the page is 8.4 by 11.8 inches;
            // with the default 100 unit margins MarginBounds becomes 100,100,640,980.
            DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 840, 1180);
        }

        /// <summary>
        /// Raises the page's PrintPage event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Drawing.Printing.PrintPageEventArgs"/> that contains the event data.</param>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // Everything is laid out on a single page, so the job ends after this call.
            e.HasMorePages = false;

            // We print our output relative to the hard margins
            float hardX = e.PageSettings.HardMarginX;
            float hardY = e.PageSettings.HardMarginY;

            // Working boundries
            RectangleF bounds = e.MarginBounds;
            // MarginBounds is measured from the paper edge while drawing starts at the printable
            // area, so the hard margins are subtracted (truncated to whole units); Inflate then
            // widens every side by 60, e.g. 100,100,640,980 with zero hard margins becomes
            // 40,40,760,1100 with Bottom 1140 and Right 800.
            bounds.Offset(-(int)hardX, -(int)hardY);
            bounds.Inflate(60, 60);

            // Set quality antialias em stuff
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.GammaCorrected;
            // These settings only change rendering quality, not where anything is placed.
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias; 

            // Four fonts serve header, sub-header, step numbers and body text; the using blocks
            // dispose them when the page is done.
            using (Font headerFont = new Font("Tahoma", 16, FontStyle.Bold))
            using (Font subHeaderFont = new Font("Tahoma", 12, FontStyle.Bold))
            using (Font stepHeaderFont = new Font("Tahoma", 10, FontStyle.Bold))
            using (Font stepTextFont = new Font("Tahoma", 10, FontStyle.Regular))
            {
                // Draw Header
                e.Graphics.DrawString(CommonStrings.Strings.PatientHookupInformation, headerFont, Brushes.Black, bounds.Location);

                // Draw patient pin and name (under header text)
                double y = bounds.Top + 80 - (stepHeaderFont.Height + 4);
                // y sits one step-header line plus 4 units above the rule drawn at bounds.Top +
                // 80, so the ID lies just over the rule and the name is raised by another line
                // plus 3; with no ID the name moves down onto the ID's line.
                if (!string.IsNullOrEmpty(_subjectInfo.ID))
                {
                    e.Graphics.DrawString(_subjectInfo.ID, stepHeaderFont, Brushes.Black, new PointF(bounds.Location.X, (float)y));

                    if (!string.IsNullOrEmpty(_subjectInfo.FullName))
                        e.Graphics.DrawString(_subjectInfo.FullName, subHeaderFont, Brushes.Black, new PointF(bounds.Location.X, (float)y - stepHeaderFont.Height - 3));
                }
                else
                {
                    if (!string.IsNullOrEmpty(_subjectInfo.FullName))
                        e.Graphics.DrawString(_subjectInfo.FullName, subHeaderFont, Brushes.Black, new PointF(bounds.Location.X, (float)y));
                }

                // The current local date at print time, in the culture's long format, is printed
                // right-aligned on the same line as the ID.
                string dateText = DateTime.Now.ToLongDateString();
                SizeF s = e.Graphics.MeasureString(dateText, stepHeaderFont);
                // Subtracting the measured width plus 2 right-aligns the text against
                // bounds.Right.
                e.Graphics.DrawString(dateText, stepHeaderFont, Brushes.Black, new PointF(bounds.Right - s.Width - 2, (float)y));

                // Draw images
                Image img = Properties.Resources.patient;
                // The patient picture is drawn at a quarter of its pixel size; after the +90 and
                // -40 shifts its origin is bounds.X + 280, bounds.Y + 130, and every patient
                // overlay and number below is an offset from r1.
                RectangleF r1 = new RectangleF(bounds.X + 320, bounds.Y + 40, img.Width / 4, img.Height / 4);
                r1.Y += 90;
                r1.X -= 40;
                // Full-width rule under the header, the same line the ID and name are positioned
                // against.
                using (Pen pen = new Pen(Color.Black, 2))
                    e.Graphics.DrawLine(pen, bounds.Left, bounds.Top + 80, bounds.Right, bounds.Top + 80);
                e.Graphics.DrawImage(img, r1);

                img = Resources.configStepsDefault;
                // The step-list picture is scaled by 1/3.5 and starts 130 units below the top at
                // the left edge; its bottom begins the left column of optional steps.
                RectangleF r2 = new RectangleF(new PointF(bounds.X, bounds.Top + 130), new SizeF((float)img.Width / 3.5f, (float)img.Height / 3.5f));
                e.Graphics.DrawImage(img, r2);

                // Draw instructions for steps
                int step = 1;
                // Numbers 1 to 5 go down the left of the step picture 99 units apart, e.g. number
                // 3 at r2.Top + 198.
                for (int i = 1; i <= 5; i++)
                    e.Graphics.DrawString(i.ToString(), stepHeaderFont, Brushes.Black, new PointF(r2.X + 2, r2.Top + (99 * (i - 1))));
                // Optional steps are numbered from 6 on, so the starting value 1 has no effect.
                step = 6;
                // Numbers 2 to 5 are placed over the patient picture at fixed offsets from r1;
                // number 1 is not drawn on it.
                e.Graphics.DrawString("2", headerFont, Brushes.Black, new PointF(r1.X + 51, r1.Y + 137));
                e.Graphics.DrawString("3", headerFont, Brushes.Black, new PointF(r1.X + 310, r1.Y + 239));
                e.Graphics.DrawString("4", headerFont, Brushes.Black, new PointF(r1.X + 312, r1.Y + 354));
                e.Graphics.DrawString("5", headerFont, Brushes.Black, new PointF(r1.X + 7, r1.Y + 310));

                // Draw rest
                float yy = r2.Bottom;


                // Pressure instructions
                if (_configuration.RecordPressure)
                {
                    // Mask and cannula branches follow the same pattern: a setup picture goes at
                    // the next slot of the left column (4 below yy, which then advances) and a
                    // patient overlay is drawn on r1, both labelled with the same step number
                    // before it increments.
                    if (_configuration.MaskPressure)
                    {
                        img = Resources.cpapPressureSetup;
                        r2 = new RectangleF(bounds.X, yy + 4, (float)img.Width / 3.5f, (float)img.Height / 3.5f);
                        e.Graphics.DrawImage(img, r2);
                        e.Graphics.DrawString(step.ToString(), stepHeaderFont, Brushes.Black, new PointF(r2.Left + 4, r2.Top + 1));
                        yy = r2.Bottom;

                        // r2 is reused for the overlay only after yy has stored the left column
                        // bottom, so the overlay never moves the column.
                        img = Resources.cpapPressurePatient;
                        r2 = new RectangleF(r1.X + 97, r1.Y + 45, img.Width / 4, img.Height / 4);
                        e.Graphics.DrawImage(img, r2);
                        e.Graphics.DrawString(step.ToString(), headerFont, Brushes.Black, new PointF(r1.X + 246, r1.Y + 73));
                        step++;
                    }
                    else
                    {
                        img = Resources.canulaSetup;
                        r2 = new RectangleF(bounds.X, yy + 4, (float)img.Width / 3.5f, (float)img.Height / 3.5f);
                        e.Graphics.DrawImage(img, r2);
                        e.Graphics.DrawString(step.ToString(), stepHeaderFont, Brushes.Black, new PointF(r2.Left + 4, r2.Top + 1));
                        yy = r2.Bottom;

                        img = Resources.canulaPatient;
                        r2 = new RectangleF(r1.X + 123, r1.Y + 58, img.Width / 4, img.Height / 4);
                        e.Graphics.DrawImage(img, r2);
                        e.Graphics.DrawString(step.ToString(), headerFont, Brushes.Black, new PointF(r1.X + 246, r1.Y + 73));
                        step++;
                    }
                }

                // Oximeter instructions
                if (_configuration.OximeterConfiguration.RecordOximetry)
                {
                    // The oximeter step number depends on the pressure step, e.g. 7 when pressure
                    // is recorded and 6 when it is not.
                    img = Resources.oximetersetup;
                    r2 = new RectangleF(bounds.X, yy + 4, (float)img.Width / 3.5f, (float)img.Height / 3.5f);
                    e.Graphics.DrawImage(img, r2);
                    e.Graphics.DrawString(step.ToString(), stepHeaderFont, Brushes.Black, new PointF(r2.Left + 4, r2.Top + 1));
                    yy = r2.Bottom;

                    img = Resources.oximeterPatient;
                    r2 = new RectangleF(r1.X + 258, r1.Y + 475, img.Width / 4, img.Height / 4);
                    e.Graphics.DrawImage(img, r2);
                    e.Graphics.DrawString(step.ToString(), headerFont, Brushes.Black, new PointF(r1.X + 318, r1.Y + 480));
                    step++;
                }

                // Step number of the manual start step, quoted later in the notification text;
                // with pressure and oximetry both on it is 8.
                int stepStartRec = step;
                // Start recording if no starttime and duration specified
                if (_configuration.StartTime == DateTime.MinValue)
                {
                    // DateTime.MinValue means no scheduled start, so starting the recording by
                    // hand becomes a pictured step.
                    img = Resources.startRecording;
                    r2 = new RectangleF(bounds.X, yy + 4, (float)img.Width / 3.5f, (float)img.Height / 3.5f);
                    e.Graphics.DrawImage(img, r2);
                    e.Graphics.DrawString(step.ToString(), stepHeaderFont, Brushes.Black, new PointF(r2.Left + 4, r2.Top + 1));
                    step++;

                    yy = r2.Bottom;
                }

                // The notification block is anchored 150 units above bounds.Bottom and does not
                // depend on yy; with default margins the rule is at y = 990.
                y = bounds.Bottom - 150;
                using (Pen pen = new Pen(Color.Black, 2))
                    e.Graphics.DrawLine(pen, bounds.Left, (float)y, bounds.Right, (float)y);

                e.Graphics.DrawString(CommonStrings.Strings.PatientNotification, subHeaderFont, Brushes.Black, new PointF(bounds.Left, (float)y));
                // Each line moves y down by its font height plus a small gap, so later lines
                // follow even when the optional ones are skipped.
                y += subHeaderFont.Height + 5;
                e.Graphics.DrawString(CommonStrings.Strings.MakeSureBatteryIsInsertedIntoTheDevice, stepTextFont, Brushes.Black, new PointF(bounds.Left, (float)y));
                y += 2 + stepTextFont.Height;

                // With a scheduled start the text is built from the start date and time, then the
                // stop time and night count when they apply.
                if (_configuration.StartTime != DateTime.MinValue)
                {
                    // notification must notifies the time the device would start recording originally (example: 6 am start time)
                    var sb = new System.Text.StringBuilder();
                    sb.Append(BraneRix.CommonStrings.Strings.RecordingStartsAutomatically);
                    sb.Append(" ");
                    sb.Append(_configuration.StartTime.ToShortDateString());
                    sb.Append(BraneRix.CommonStrings.Strings.StartsAt);
                    sb.Append(_configuration.StartTime.ToShortTimeString());

                    if (_configuration.RecordingDuration != 0)
                    {
                        // RecordingDuration is in seconds, e.g. a 22:00 start with 28800 gives a
                        // stop time of 06:00.
                        var stopTime = _configuration.StartTime + TimeSpan.FromSeconds(_configuration.RecordingDuration);

                        sb.Append(String.Format(BraneRix.CommonStrings.Strings.AndStopsAt0, stopTime.ToShortTimeString()));

                        // The night count is only added when a duration is set and the count is
                        // positive.
                        if (_configuration.NumberOfNights > 0)
                        {
                            sb.Append(String.Format(BraneRix.CommonStrings.Strings.ForNumberOfNights, _configuration.NumberOfNights));
                        }

                    }

                    e.Graphics.DrawString(sb.ToString(), stepTextFont, Brushes.Black, new PointF(bounds.Left, (float)y));

                    y += 2 + stepTextFont.Height;
                }
                else
                {
                    // With a manual start the text refers to stepStartRec and, when a duration is
                    // set, includes that duration formatted as text.
                    if (_configuration.RecordingDuration != 0)
                    {
                        e.Graphics.DrawString(string.Format(CommonStrings.Strings.StartRecordingInfo, stepStartRec, Utilities.TimespanToFormatText(TimeSpan.FromSeconds(_configuration.RecordingDuration), false)), stepTextFont, Brushes.Black, new PointF(bounds.Left, (float)y));
                    }
                    else
                        e.Graphics.DrawString(string.Format(CommonStrings.Strings.StartOrStopRecording, stepStartRec), stepTextFont, Brushes.Black, new PointF(bounds.Left, (float)y));

                    y += 2 + stepTextFont.Height;
                }

                // The privacy note is printed only when snoring sounds are recorded and sound
                // playback is allowed together.
                if((this._configuration.RecordSnoringSounds) && (this._configuration.AllowSoundPlayback))
                {
                    y += 5;
                    e.Graphics.DrawString(CommonStrings.Strings.PrivacyNoteFullAudioIsRecorded, stepHeaderFont, Brushes.Black, new PointF(bounds.Left, (float) y));
                    y += 2 + stepHeaderFont.Height;
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Drawing.Printing.PrintDocument.BeginPrint"/> event. It is called after the <see cref="M:System.Drawing.Printing.PrintDocument.Print"/> method is called and before the first page of the document prints.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Drawing.Printing.PrintEventArgs"/> that contains the event data.</param>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Calling the base method lets any BeginPrint subscribers still run.
            base.OnBeginPrint(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Drawing.Printing.PrintDocument.EndPrint"/> event. It is called after the entire document prints.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Drawing.Printing.PrintEventArgs"/> that contains the event data.</param>
        protected override void OnEndPrint(PrintEventArgs e)
        {
            // Calling the base method lets any EndPrint subscribers still run.
            base.OnEndPrint(e);
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Drawing.Printing.PrintDocument"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

    }
}
