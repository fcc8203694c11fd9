/*
 * Shows a body-position label and an activity bar for the moment under a signal sheet's time
 * marker. SetSignalSheet subscribes to time-axis and workspace events, and every handler funnels
 * into UpdateValues. UpdateValues picks the online path (newest samples while the current device
 * records) or the offline path (samples at the marker, with scored position events taking
 * priority). Position comes either from a position/elevation signal pair read as angles, or from a
 * discrete manual-position signal mapped by value bands. The activity reading is cached in
 * _activityValue and drawn by panel1_Paint on the next refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.ToolViews
{
	[DesignTimeVisible(false)]
	public class PositionControl : UserControl
	{


		#region Fields and properties.

		private ISignalSheet _sheet;
		private ISignal _positionSignal;
		private ISignal _elevationSignal;
		private ISignal _manualPositionSignal;
		private ISignal _activitySignal;

		/// <summary>
		/// NaN means no bar is drawn; a read that returns no samples leaves the previous value in
		/// place.
		/// </summary>
		double _activityValue = double.NaN;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label _positionLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;

		#endregion

		#region Constructor and initializion.

		public PositionControl(ISignalSheet signalSheet)
		{
			InitializeComponent();

			// SetSignalSheet must run before InitializeSignals, which returns early while _sheet
			// is null.
			this.SetSignalSheet(signalSheet);
			this.InitializeSignals();

			// Set after InitializeComponent so the activity panel stretches vertically and stays
			// at the right edge as the control resizes.
			this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.Text = Strings.PositionAndActivity;
		}

		internal void SetSignalSheet(ISignalSheet signalSheet)
		{
			// Passing the current sheet again is a no-op, which prevents double subscriptions;
			// passing null only detaches, as Dispose relies on.
			if (signalSheet != _sheet)
			{
				if (_sheet != null)
				{
					_sheet.TimeAxis.DelayedAxisTimeChanged -= new EventHandler<AxisTimeArgs>(this.OnAxisTimeChanged);
					_sheet.TimeAxis.AxisSpanChanged -= new EventHandler<AxisSpanArgs>(this.OnAxisSpanChanged);
					_sheet.TimeAxis.TimeMarkerChanged -= new EventHandler(TimeAxis_TimeMarkerChanged);
					_sheet.Workspace.NewSignalsAddedToRecording -= new EventHandler<SignalsArgs>(WorkspaceNewSignalsAddedToRecording);
				}

				_sheet = signalSheet;

				if (_sheet != null)
				{
					_sheet.TimeAxis.DelayedAxisTimeChanged += new EventHandler<AxisTimeArgs>(this.OnAxisTimeChanged);
					_sheet.TimeAxis.AxisSpanChanged += new EventHandler<AxisSpanArgs>(this.OnAxisSpanChanged);
					_sheet.TimeAxis.TimeMarkerChanged += new EventHandler(TimeAxis_TimeMarkerChanged);
					_sheet.Workspace.NewSignalsAddedToRecording += new EventHandler<SignalsArgs>(WorkspaceNewSignalsAddedToRecording);
				}
			}
		}

		void WorkspaceNewSignalsAddedToRecording(object sender, SignalsArgs e)
		{
			InitializeSignals();
		}

		/// <summary>
		/// Each lookup runs only while its field is still null, so a signal found once is kept and
		/// missing ones are retried whenever new signals are added to the recording.
		/// </summary>
		void InitializeSignals()
		{
			if (_sheet == null)
				return;

			if (_positionSignal == null)
				_positionSignal = _sheet.Workspace.Recording.Signals[SignalTypeUtilities.GetPositionSignalTypes()];

			if (_elevationSignal == null)
				_elevationSignal = _sheet.Workspace.Recording.Signals[SignalTypes.Elevation];

			if (_activitySignal == null)
				_activitySignal = _sheet.Workspace.Recording.Signals[SignalTypes.Activity];

			if (_manualPositionSignal == null)
				_manualPositionSignal = _sheet.Workspace.Recording.Signals[SignalTypes.PositionDiscrete];
			
			UpdateValues();
		}



		#endregion

		#region Event handlers.

		/// <summary>
		/// Moving the marker recomputes the values and repaints at once so the activity bar
		/// follows.
		/// </summary>
		void TimeAxis_TimeMarkerChanged(object sender, EventArgs e)
		{
			UpdateValues();

			this.Refresh();
		}

		void UpdateValues()
		{
			if (_sheet.Workspace.CurrentDevice.IsRecording())
				UpdateOnlineValues();
			else
				UpdateOfflineValues();
		}

		/// <summary>
		/// The position/elevation pair takes priority over the manual-position signal; when neither
		/// exists the label keeps its previous text.
		/// </summary>
		void UpdateOnlineValues()
		{
			if (_activitySignal != null)
			{
				double[] activities = _activitySignal.ReadOnlineSamples(1);
				
				if(activities.Length != 0)
				{
					_activityValue = activities[0];
				}
			}
			if(_positionSignal != null && _elevationSignal != null)
			{
				double position = GetOnlineMeanValue(_positionSignal);
				double elevation = GetOnlineMeanValue(_elevationSignal);

				SetPosition(position, elevation);
			}
			else if(_manualPositionSignal != null)
			{
				double pos = GetOnlineMeanValue(_manualPositionSignal);
				SetPosAndActivity(pos);
			}
		}

		private void SetPosAndActivity(double pos)
		{
			string positionText = Strings.PositionUnknown;
			// Value bands map to positions, e.g. 0.4 gives Supine; values of 0.9 or more, and NaN
			// (every comparison is false), leave PositionUnknown. Only the label is set here.
			if (pos < 0.1)
				positionText = Strings.Upright;
			else if(pos >= 0.1 && pos < 0.3)
				positionText = Strings.Left;
			else if(pos >= 0.3 && pos < 0.5)
				positionText = Strings.Supine;
			else if(pos >= 0.5 && pos < 0.7)
				positionText = Strings.Prone;
			else if(pos >= 0.7 && pos < 0.9)
				positionText = Strings.Right;

			_positionLabel.Text = positionText;
		}

		void UpdateOfflineValues()
		{
			// The search period runs from the marker time to one second after it.
			DateTime markerTime = _sheet.TimeAxis.Low + _sheet.TimeAxis.TimeMarker;
			DateTime searchEnd = markerTime.AddSeconds(1);
			// Use scored position events if existing.
			IFindResult findResult = _sheet.Workspace.Recording.Scorings.Active.Find(new Period(markerTime, searchEnd), Types.Position);

			// True once a scored position event with a known event type covers the search period;
			// its label then wins and computed positions never overwrite it, though activity is
			// still read.
			bool staging = false;
			if (findResult.Count > 0)
			{
				Marker marker = findResult.First;
				IEventType eventType = _sheet.Workspace.Application.Events.Types[marker.Key.Type];
				if (eventType != null)
				{
					_positionLabel.Text = eventType.Properties.Label;
					staging = true;
				}
			}

			// Update position and activity if position and elevation signals exist.
			if (_positionSignal != null && _elevationSignal != null)
			{
				ISession session = _positionSignal.Sessions.FromTime(markerTime);
				ISession elevationSession = _elevationSignal.Sessions.FromTime(markerTime);
				// Activity is optional; without it only the position is updated.
				ISession activitySession = _activitySignal != null ? _activitySignal.Sessions.FromTime(markerTime) : null;
				
				if (session != null && elevationSession != null)
				{
					if (!staging)
					{
						double pos = GetMeanValue(session, markerTime);
						double ele = GetMeanValue(elevationSession, markerTime);

						SetPosition(pos, ele);
					}
				}
				else if (!staging)
					_positionLabel.Text = Strings.PositionUnknown;

				if (activitySession != null)
				{
					// One interpolated sample at the marker's index gives the activity value.
					double[] val = activitySession.ReadSamples(activitySession.DateToIndex(markerTime), 1, Lorvitor.ComponentModel.ReadOptions.SynchronizedInterpolated);
					if (val.Length != 0)
					{
						_activityValue = val[0];
					}
				}
				
				// Repaints so the bar reflects any new _activityValue.
				Refresh();
			}
			else if (_manualPositionSignal != null)
			{
				ISession session = _manualPositionSignal.Sessions.FromTime(markerTime);
				if (session != null)
				{
					double manualPos = GetMeanValue(session, markerTime);
					if (!staging)
						SetPosAndActivity(manualPos);

					// Reads ten seconds from the marker and uses only the first sample; the empty
					// fallback keeps the previous activity value.
					double[] val = _activitySignal != null ? _activitySignal.ReadSamples(markerTime, TimeSpan.FromSeconds(10)) : new double[0];
					if (val.Length != 0)
					{
						_activityValue = val[0];
					}

					Refresh();
				}
				else if (!staging)
				{
					_positionLabel.Text = Strings.PositionUnknown;
				}
			}
		}

		void SetPosition(double position, double elevation)
		{
			if(_positionSignal == null && _elevationSignal == null)
				_positionLabel.Text = Strings.PositionUnknown;

			// NaN arises when every averaged sample was NaN.
			if (Double.IsNaN(position))
			{
				_positionLabel.Text = Strings.PositionUnknown;
				return;
			}

			// Sometime 240 is reported instead of -120.
			if (position > 180)
				position = position - 360;

			// Elevation 0.8 or above means Upright. Below it, elevation under -0.9 forces Supine,
			// otherwise the angle decides: e.g. 240 becomes -120, which lies between -45 and -135,
			// giving Right; 150 gives Prone.
			if (elevation < 0.8)
			{
				if (elevation < -0.9 || (position <= 45 && position >= -45))
					_positionLabel.Text = Strings.Supine;
				else if (position > 45 && position < 135)
					_positionLabel.Text = Strings.Left;
				else if (position < -45 && position > -135)
					_positionLabel.Text = Strings.Right;
				else
					_positionLabel.Text = Strings.Prone;
			}
			else
				_positionLabel.Text = Strings.Upright;


		}

		/// <summary>
		/// Averages up to the ten newest online samples, skipping NaN: [10, NaN, 20] gives 15; an
		/// empty or all-NaN read gives NaN.
		/// </summary>
		double GetOnlineMeanValue(ISignal signal)
		{
			double[] values = signal.ReadOnlineSamples(10);

			double mean = 0;
			int n = 0;
			foreach (var val in values)
			{
				if (!double.IsNaN(val))
				{
					mean += val;
					n++;
				}
			}
			if (n > 0)
				return mean / n;
			else
				return double.NaN;
		}

		/// <summary>
		/// Same NaN-skipping average as GetOnlineMeanValue, over the samples chosen by GetSamples.
		/// </summary>
		double GetMeanValue(ISession session, DateTime timeStamp)
		{
			double[] values = GetSamples(session, timeStamp);

			double mean = 0;
			int n = 0;
			foreach (var val in values)
			{
				if (!double.IsNaN(val))
				{
					mean += val;
					n++;
				}
			}
			if (n > 0)
				return mean / n;
			else
				return double.NaN;
		}

		/// <summary>
		/// While recording, the last ten samples of the session are read and timeStamp is ignored;
		/// otherwise ten samples starting at the index of timeStamp.
		/// </summary>
		double[] GetSamples(ISession session, DateTime timeStamp)
		{
			bool online = false;

			if (_sheet != null)
			{
				online = _sheet.Workspace.CurrentDevice.IsRecording();
			}

			if (online)
			{
				long offset = session.NumberOfSamples - 10;
				return session.ReadSamples(offset, 10);
			}
			else
				return session.ReadSamples(session.DateToIndex(timeStamp), 10);
		}

		void OnAxisTimeChanged(object sender, AxisTimeArgs e)
		{
			UpdateValues();
			this.Refresh();
		}

		void OnAxisSpanChanged(object sender, AxisSpanArgs e)
		{
			UpdateValues();
			this.Refresh();
		}

		#endregion

		#region Dispose.

		/// <summary>
		/// Detaching through SetSignalSheet(null) removes the handlers, so the sheet's events no
		/// longer hold a reference to this control or call into it after disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.SetSignalSheet(null);
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Drawing.

		private void panel1_Paint(object sender, PaintEventArgs e)
		{
			if (Double.IsNaN(_activityValue))
				return;

			// The bar height is the panel height scaled by activity and capped at full height: a
			// 100-pixel panel with activity 0.25 gets a 25-pixel bar drawn up from the bottom, and
			// 1.5 fills it.
			int height = Math.Min(e.ClipRectangle.Height, (int)(e.ClipRectangle.Height * _activityValue));

			Rectangle rect = new Rectangle(0, e.ClipRectangle.Height - height, e.ClipRectangle.Width, height);

			e.Graphics.FillRectangle(Brushes.Orange, rect);
		}

		/// <summary>
		/// Creates the labels and the activity panel, applies their texts and layout from
		/// resources, and wires panel1's Paint event to panel1_Paint.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PositionControl));
            this.label1 = new System.Windows.Forms.Label();
            this._positionLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Name = "label1";
            // 
            // _positionLabel
            // 
            resources.ApplyResources(this._positionLabel, "_positionLabel");
            this._positionLabel.Name = "_positionLabel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Gray;
            this.label2.Name = "label2";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.Gray;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // PositionControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._positionLabel);
            this.Controls.Add(this.label1);
            resources.ApplyResources(this, "$this");
            this.Name = "PositionControl";
            this.ResumeLayout(false);

		}

		#endregion
	}
}
