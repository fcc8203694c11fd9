/*
 * Exports spectra for the selected signals on a background worker while a small modal dialog shows
 * percent done and offers cancellation. Loading the form checks for existing output files, then
 * starts the worker, whose DoWork writes one tab-separated text file per signal: a subject, period
 * and signal header, two column-label lines, then one row per epoch. The worker's handlers report
 * progress to the bar and close the dialog when work ends. stepSize and stepsDone are set per
 * signal in DoWork and read again inside WriteSpectrum to offset the per-epoch progress.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using BraneRix.ComponentModel;
using S1 = Lorvitor.ComponentModel.FullTypes;
using System.Drawing;

namespace BraneRix.SpectrumExport
{
	/// <summary>
	/// Represents a dialog allowing user to export related spectra of choosen window.
	/// Allows a set of parameters to determine which goes into the exported file.
	/// </summary>
	public class ExportProgressDialog : Form
	{
		private IWorkspace workspace;
		private ExportParameters parameters;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label progressLabel;
		private System.Windows.Forms.Label progressPercent;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.BackgroundWorker backgroundWorker;
		/// <summary>
		/// Share of the whole export given to one signal, as a fraction of 1.
		/// </summary>
		private double stepSize = 1.0D;
		/// <summary>
		/// Number of signals finished so far; WriteSpectrum adds its in-signal progress on top of
		/// it.
		/// </summary>
		private int stepsDone;

		/// <summary>
		/// Requires a specific workspace and set of export parameters to use during export.
		/// Newly constructed instances will not execute an actual export, call dialogs ShowDialog().
		/// </summary>
		/// <param name="workspace">Workspace to export signals and optionally sleep stages for</param>
		/// <param name="parameters">Parameters to use during export of the selected workspace</param>
		public ExportProgressDialog(IWorkspace workspace, ExportParameters parameters)
		{
			InitializeComponent();
			this.workspace = workspace;
			this.parameters = parameters;
		}

		private void ExportProgress_Load(object sender, EventArgs e)
		{
			// The question is asked only when some output file already exists; answering Yes
			// continues, and GetFileName then picks an incremented name instead of reusing the
			// existing one.
			if (!this.parameters.DataPathsValid(this.workspace) &&
				MessageBox.Show(this, Resources.ExportProgressResources_HarDataDialog_Message, Resources.ExportProgressResources_HarDataDialog_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
			{
				// Closing here means the worker is never started.
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				return;
			}

			this.backgroundWorker.RunWorkerAsync();
		}

		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// A missing directory, including an empty OutputPath, ends the work after a log entry;
			// RunWorkerCompleted still closes the dialog.
			if (!Directory.Exists(this.parameters.OutputPath))
			{
				this.workspace.LogManager.Logger.Warning("Output path does not exist: " + this.parameters.OutputPath + ". Spectrum export cancelled.", "Spectrum Export");
				return;
			}

			// With 4 signals each one is worth 0.25; with no signals the division yields infinity
			// but the loop below never runs.
			this.stepSize = 1.0D / this.parameters.Signals.Length;
			this.stepsDone = 0;

			foreach (ISignal signal in this.parameters.Signals)
			{
				if (this.backgroundWorker.CancellationPending)
					break;

				// Signals without sessions get no file but still count toward progress.
				if (signal.Sessions.Count > 0)
				{
					StreamWriter writer = null;

					try
					{
						string file = this.parameters.GetFileName(this.workspace, signal);

						if (String.IsNullOrEmpty(file))
							continue;

						// Header, column labels and rows must be written in this order, since each
						// call only appends to the same writer.
						writer = File.CreateText(file);
						Write(signal, writer);
						WriteValues(signal, writer);
						WriteSpectrum(signal, writer);
					}
					catch (Exception ex)
					{
						// A failure is logged and the loop goes on with the next signal; the
						// finally block still flushes and closes whatever was written.
						Utilities.LogException(ex, this.workspace.LogManager.Logger, "Spectrum Export");
					}
					finally
					{
						if (writer != null)
						{
							writer.Flush();
							writer.Close();
						}
					}
				}

				this.stepsDone++;
				// For example, after 2 of 4 signals this reports (int)(0.25 * 2 * 100) = 50.
				this.backgroundWorker.ReportProgress((int)(this.stepSize * this.stepsDone * 100.0));
			}
		}

		private void WriteSpectrum(ISignal signal, StreamWriter writer)
		{
			StringBuilder spectrumLine;
			int epochsDone = 0;
			string[] epoch;
			double progress;
			double prePseudoIndex = 0;
			Periods invalidPeriods;
			Periods artifactPeriods;
			Period epochPeriod;
			IMarkerResults markers;
			// Rows start and end on epoch boundaries: with 10 s epochs, an active period of
			// 12:00:03 to 12:05:07 is exported as 12:00:10 to 12:05:00.
			DateTime from = GetNextRoundedEpoch(this.workspace.Periods.Active.From);
			DateTime to = GetPreviousRoundedEpoch(this.workspace.Periods.Active.To);
			// Counted from the unrounded duration, so it may exceed the rows written; it only
			// scales progress.
			int totalNumberOfEpochs = (int)(this.workspace.Periods.Active.Duration.TotalSeconds / this.parameters.EpochDuration.TotalSeconds);
			bool includeEpoch, excludeEpoch;

			invalidPeriods = new Periods();
			artifactPeriods = new Periods();

			if (this.parameters.ExcludeInvalidEpochs)
				invalidPeriods = this.workspace.Recording.Scorings.Active.Find(this.workspace.Periods.Active, Period.Relation.Overlaps, S1.Signal.Invalid).ToPeriods();

			if (this.parameters.ExcludeSignalArtifacts)
				artifactPeriods = this.workspace.Recording.Scorings.Active.Find(this.workspace.Periods.Active, Period.Relation.Overlaps, S1.Signal.Artifact & signal.Info.Type).ToPeriods();

			while (from < to)
			{
				if (this.backgroundWorker.CancellationPending)
					return;

				epochPeriod = new Period(from, this.parameters.EpochDuration); 
				// Despite its name, includeEpoch is true when the epoch overlaps an invalid
				// period; such rows carry "Invalid" in place of values, and "Invalid" wins when an
				// artifact also overlaps.
				includeEpoch = this.parameters.ExcludeInvalidEpochs ? invalidPeriods.Overlap(epochPeriod) : false;
				excludeEpoch = this.parameters.ExcludeSignalArtifacts ? artifactPeriods.Overlap(epochPeriod) : false;

				if (includeEpoch)
					epoch = new string[]{"Invalid"};
				else if (excludeEpoch)
					epoch = new string[] { "Artifact" };
				else
					epoch = this.parameters.GetEpochSpectrum(signal, from);

				spectrumLine = new StringBuilder();
				// Zero-based epoch number, counting excluded epochs too, so row numbers stay tied
				// to time.
				spectrumLine.Append(epochsDone);
				spectrumLine.Append('\t');

				if (this.parameters.ShowSleepStage)
				{
					// Find epochs that sleep stage spans cursor position, simply use first - other situations does not exist.
					markers = this.workspace.Recording.Scorings.Active.Find(new Period(from, from + this.parameters.EpochDuration), Period.Relation.Overlaps, Types.Sleep);

					// The first overlapping sleep marker supplies the stage; with none the cell
					// stays empty and the tab below keeps columns aligned.
					if (markers.Count > 0)
						spectrumLine.Append(GetWNRRLabel(markers.First.Key.Type));
					else
						spectrumLine.Append("");
					
					spectrumLine.Append('\t');
				}

				if (this.parameters.ShowTimeStamp)
				{
					spectrumLine.Append(from.ToString("yyyy-MM-dd%\tTHH:mm:ss.fff%\tZ"));
					spectrumLine.Append('\t');
				}

				if (epoch != null)
				{
					foreach (string value in epoch)
					{
						// Every value is followed by a tab, so each row ends with a trailing tab.
						spectrumLine.Append(value);
						spectrumLine.Append('\t');
					}
				}

				writer.WriteLine(spectrumLine.ToString());
				
				from += this.parameters.EpochDuration;
				epochsDone++;
				
				// With 4 signals and 360 epochs, after 36 epochs this is 36/360 * 100 * 0.25 = 2.5
				// points within the current signal.
				progress = ((double)epochsDone / (double)totalNumberOfEpochs)*100.0D*this.stepSize;

				// Reports only after at least one more point of progress, which limits how often
				// the UI is updated.
				if (progress-prePseudoIndex >= 1.0D)
				{
					prePseudoIndex = progress;
					this.backgroundWorker.ReportProgress((int)(this.stepsDone*this.stepSize*100.0D + progress));
				}
			}
		}

		private DateTime GetPreviousRoundedEpoch(DateTime date)
		{
			long epochTicks = this.parameters.EpochDuration.Ticks;
			// Ticks are never negative, so mod is 0 on a boundary and otherwise the distance past
			// the previous boundary.
			long mod = date.Ticks % epochTicks;

			if (mod > 0)
				return new DateTime(date.Ticks - mod);

			return date;
		}

		private DateTime GetNextRoundedEpoch(DateTime date)
		{
			long epochTicks = this.parameters.EpochDuration.Ticks;
			long mod = date.Ticks % epochTicks;

			// Rounds up to the next boundary; an aligned date is returned unchanged.
			if (mod > 0)
				return new DateTime(date.Ticks - mod + epochTicks);

			return date;
		}

		private string GetWNRRLabel(MarkerType marker)
		{
			// In WNRR mode Wake and ActiveWake map to "Wake", SWS, SWS1 and SWS2 to "NonREM",
			// Paradoxical to "REM", and any other stage falls back to its classification text.
			if (this.parameters.ShowSleepStageWNRR)
			{
				if (marker.CompareTo(S1.Sleep.Wake) == 0 || marker.CompareTo(S1.Sleep.ActiveWake) == 0)
				{
					return "Wake";
				}
				if (marker.CompareTo(S1.Sleep.SWS) == 0 || marker.CompareTo(S1.Sleep.SWS1) == 0 || marker.CompareTo(S1.Sleep.SWS2) == 0)
				{
					return "NonREM";
				}
				if (marker.CompareTo(S1.Sleep.Paradoxical) == 0)
				{
					return "REM";
				}

				return (StringExpression)marker.Classification;
			}
			else
				return (StringExpression)marker.Classification;
		}

		private void WriteValues(ISignal signal, StreamWriter writer)
		{
			StringBuilder valueColumns;
			StringBuilder valueLabels;
			int i;
			// Bin labels come from the first session's sampling rate and the same start and stop
			// indices GetEpochSpectrum uses to slice each spectrum.
			double signalSampling = signal.Sessions[0].SamplingRate;
			double binWidth = this.parameters.GetFrequencyBinWidth(signalSampling);
			int startIndex = this.parameters.GetFrequencyStartIndex(signalSampling);
			int stopIndex = this.parameters.GetFrequencyStopIndex(signalSampling);
			string unit = this.parameters.GetHeaderLabel(signal.Info.Unit);

			// The first label line holds the signal label, blank cells over the epoch, stage and
			// time columns, then the unit label once per bin.
			valueLabels = new StringBuilder();
			valueLabels.Append(signal.Info.Label);
			valueLabels.Append('\t');

			if (this.parameters.ShowSleepStage)
				valueLabels.Append('\t');

			if (this.parameters.ShowTimeStamp)
				valueLabels.Append('\t');
			
			valueColumns = new StringBuilder(Resources.ExportProgressResources_HarDataDialog_EpochPrefix);
			valueColumns.Append('\t');

			if (this.parameters.ShowSleepStage)
			{
				valueColumns.Append(Resources.ExportProgressResources_HarDataDialog_StagePrefix);
				valueColumns.Append('\t');
			}

			if (this.parameters.ShowTimeStamp)
			{
				valueColumns.Append(Resources.ExportProgressResources_HarDataDialog_TimeStampPrefix);
				valueColumns.Append('\t');
			}

			for (i = startIndex; i < stopIndex; i++)
			{
				// A bin's frequency is its index times the bin width; for a periodogram of order
				// 10 at 256 Hz the width is 0.25 Hz, so bin 4 is labeled 1 Hz.
				string binLabel = (i * binWidth).ToString(Resources.ExportProgressResources_HarDataDialog_BinFormat) + Resources.ExportProgressResources_HarDataDialog_BinSuffix;
				
				valueLabels.Append(unit + Resources.ExportProgressResources_HarDataDialog_FrequencyBinSuffix);
				valueColumns.Append(binLabel + Resources.ExportProgressResources_HarDataDialog_FrequencyBinSuffix);
			}

			writer.WriteLine(valueLabels.ToString());
			writer.WriteLine(valueColumns.ToString());
			writer.Flush();
		}

		private void Write(ISignal signal, StreamWriter writer)
		{
			writer.WriteLine(String.Format(Resources.ExportProgressResources_Export_SubjectFormat, this.workspace.Recording.Info.SubjectInfo.ID));
			writer.WriteLine(String.Format(Resources.ExportProgressResources_Export_PeriodFormat, this.workspace.Periods.Active.ToString()));
			writer.WriteLine(String.Format(Resources.ExportProgressResources_Export_SignalFormat, signal.Info.Type.ToString()));
			// GetTextHeader ends with a line break, and the extra WriteLine leaves a blank line
			// before the column labels.
			writer.Write(this.parameters.GetTextHeader());
			writer.WriteLine();
			writer.Flush();
		}

		private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// ReportProgress values arrive here through the worker's ProgressChanged event, not on
			// the worker thread.
			this.progressBar.Value = e.ProgressPercentage;
			this.progressPercent.Text = e.ProgressPercentage.ToString() + Resources.ExportProgressResources_HarDataDialog_PercentSuffix;
		}

		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The result is Cancel whether the export finished, was cancelled or stopped early.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// CancelAsync only sets CancellationPending; DoWork checks it between signals and
			// WriteSpectrum between epochs, so a running epoch finishes first.
			this.backgroundWorker.CancelAsync();
        }

		/// <summary>
		/// Ensures the unmanaged components of the class is disposed when the object is being discarded.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Also sets the worker to report progress and accept cancellation, which the
		/// ReportProgress and CancelAsync calls above depend on.
		/// </summary>
		private void InitializeComponent()
		{
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.progressLabel = new System.Windows.Forms.Label();
            this.progressPercent = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 29);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(268, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 0;
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.Location = new System.Drawing.Point(13, 13);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(88, 13);
            this.progressLabel.TabIndex = 1;
            this.progressLabel.Text = "Export progress:";
            // 
            // progressPercent
            // 
            this.progressPercent.Location = new System.Drawing.Point(192, 13);
            this.progressPercent.Name = "progressPercent";
            this.progressPercent.Size = new System.Drawing.Size(88, 13);
            this.progressPercent.TabIndex = 2;
            this.progressPercent.Text = "0%";
            this.progressPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(205, 80);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            // 
            // ExportProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 115);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.progressPercent);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Exporting";
            this.Load += new System.EventHandler(this.ExportProgress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
