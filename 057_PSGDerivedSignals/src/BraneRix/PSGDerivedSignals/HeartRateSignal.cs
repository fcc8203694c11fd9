/*
 * Derives a heart-rate signal at 3 samples per second from the ECG channel. SetSignals attaches a
 * filtered view of the ECG. ProcessSession streams it in chunks of up to 10000 samples into a
 * HeartRateCalculator set to frequency output, then samples the calculator on a fixed grid up to
 * the time already read. Missing values are held for a short time and then written as 0.
 */
using System;
using System.Linq;
using System.Threading;

using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DetectorLibrary;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.PSGDerivedSignals 
{

	public class HeartRateSignal : CachedFileDerivedSignal, ISignalsProvider {

		private string _label;
		private SignalType _signalType;

		public HeartRateSignal() {
			
			_signalType = SignalTypes.HeartRate2;
			
			_label = LocalizedStrings.LocalizedText10();
			
		}

		public override string GetSignalID() {
			return DetectionEventHelper.HeartRate;
		}

		protected override void PopulateProperties(PropertyBag properties) {

		}

		protected override void ApplyProperties(PropertyBag properties) {
		}

		public override SignalType Type {
			get { return _signalType; }
			set { _signalType = value; }
		}

		public override string Label {
			get { return _label; }
			set { _label = value; }
		}

		public override string Units {
			get { return LocalizedStrings.LocalizedText04(); }
		}

		public override double PhysicalMaximum {
			get { return 1000; }
		}

		public override double PhysicalMinimum {
			get { return -1000; }
		}

		/// <summary>
		/// Returns false for null input, when a heart-rate signal already exists, or when no ECG is
		/// present. The ECG is wrapped in a SignalDisplayFilter with the shown settings before it
		/// is attached.
		/// </summary>
		public bool SetSignals(ISignals signals) {

			if (signals != null) {

				if (ContainsDerivedType(signals))
					return false;

				var ecgs = signals[SignalType.Parse(SignalTypes.ECG)];

				if (ecgs != null) {

					ecgs = new DataEngine.SignalDisplayFilter(ecgs, 1, 70, true, false, false, false);

					this.Add(ecgs);

					return true;

				}

			}

			return false;
		}

		/// <summary>
		/// Either this signal's own type, HeartRate2, or the plain HeartRate type counts as
		/// existing output and blocks deriving this signal.
		/// </summary>
		private bool ContainsDerivedType(ISignals signals) {

			return (signals[_signalType] != null)
				|| (signals[SignalTypes.HeartRate] != null);

		}

		protected override bool OnInitialize() {

			this.SetSourceType(SourceType.ProcessedFile);

			// At 3 Hz output, each grid step is one third of a second.
			this.SetSamplingRate(3);


			return true;

		}

		protected override void ProcessSession(ISession session) 
		{
			DateTime sampleTime = session.StartTime;
			int processedSamples = 0;

			DateTime currentTime;
			TimeSpan interval = TimeSpan.FromSeconds(1.0 / this.SamplingRate);
			double timeInterval = 1.0 / session.SamplingRate;


			double lastHeartRate = 0;

			int lastLostValue = 0;
			// The calculator receives every chunk in order and is then queried by time through
			// ValueAt.
			var dispatcher = new HeartRateCalculator(session.StartTime, session.SamplingRate, processedSamples, HeartRateCalculator.OutputType.Frequency); 
   
			double[] buffer;

			bool more = true;

			while (more) {

				if (this.Cancel)
					return;
             
				long numberOfSamplesAvailable = session.NumberOfSamples - processedSamples;

				buffer = session.ReadSamples(processedSamples, Math.Min(numberOfSamplesAvailable, 10000), ReadOptions.None);

				if (buffer.Length > 0) {

					// Thread.Sleep(0) gives up the rest of the thread's time slice before the
					// calculation.
					System.Threading.Thread.Sleep(0);


					dispatcher.Process(buffer);


					currentTime = session.IndexToDate(processedSamples + buffer.Length);

					if (currentTime > session.StopTime) 
						currentTime = session.StopTime;

					// Writes every grid time before the end of the read data, clamped to the
					// session stop time.
					while (currentTime > sampleTime) {

						if (this.Cancel)
							return;
						
						double heartRate = dispatcher.ValueAt(sampleTime);

						if (!double.IsNaN(heartRate)) 
						{
							this.WriteSample(sampleTime, heartRate);

							lastHeartRate = heartRate;

							lastLostValue = 0;

						} 
						else 
						{
                               
							// Up to 10 consecutive missing values (about 3.3 s at 3 Hz) repeat the
							// last good value, which is 0 before any value arrives. After that, 0
							// is written until a valid value resets the count.
							if (lastLostValue < 10)
								this.WriteSample(sampleTime, lastHeartRate);
							else
								this.WriteSample(sampleTime, 0);
                                 
							lastLostValue++;
                                 
						}

						sampleTime += interval;

					}

					processedSamples += buffer.Length;

					if (this.Cancel) 
						return;
      
				} 
				else 
				{

					if (this.Cancel) 
						return;

					// With no new data, an online session is polled every 300 ms; an offline
					// session ends processing.
					if (this.SessionOnline(session)) {

						Thread.Sleep(300);

						if (this.Cancel) 
							return;
						else 
							continue;

					} else {

						more = false;

					}          

				}
            
			}
            
		}

	}
    
}
