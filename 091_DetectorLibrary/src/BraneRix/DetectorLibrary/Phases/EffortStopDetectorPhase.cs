/*
 * Runs one EffortStopClassifier for each effort stream that is present, abdomen and thorax, each
 * writing into the matching period list of the shared EffortManager. Process drives all
 * classifiers together. Session start and end events go to the classifier whose stream type
 * matches the event's stream. The phase is disabled only when neither effort stream exists.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
	public class EffortStopDetectorPhase : SignalAnalysisPhase
	{
		private EffortManager effortManager;
		private List<EffortStopClassifier> classifiers;

		public EffortStopDetectorPhase(EffortManager effortManager)
		{
			this.effortManager = effortManager;
			classifiers = new List<EffortStopClassifier>();
		}

		public override bool Initialize()
		{
			if (!Streams.Contains(SignalTypes.AbdomenEffort) && !Streams.Contains(SignalTypes.ThoraxEffort))
			{
				return false;
			}

			if (Streams.Contains(SignalTypes.AbdomenEffort))
			{
				Streams.Open(SignalTypes.AbdomenEffort);
				IStream stream = Streams[SignalTypes.AbdomenEffort];
				EffortStopClassifier classifier = new EffortStopClassifier(stream, effortManager.AbdomenEffortPeriods);
				// Initialized at the stream's current position right away, before any session
				// event arrives.
				classifier.Initialize((int)stream.Position);
				classifiers.Add(classifier);
			}

			if (Streams.Contains(SignalTypes.ThoraxEffort))
			{
				Streams.Open(SignalTypes.ThoraxEffort);
				IStream stream = Streams[SignalTypes.ThoraxEffort];
				EffortStopClassifier classifier = new EffortStopClassifier(stream, effortManager.ThoraxEffortPeriods);
				classifier.Initialize((int)stream.Position);
				classifiers.Add(classifier);
			}

			ConnectSessionEvents();

			return true;
		}

		public override bool Process()
		{
			int numberOfFalseResults = 0;
			foreach (EffortStopClassifier classifier in classifiers)
			{
				if (!classifier.Process()) numberOfFalseResults++;
			}

			// Continues while at least one classifier still returns true. With two classifiers and
			// one finished, one false result out of two keeps the phase running.
			return !(numberOfFalseResults == classifiers.Count);
		}

		public override void Finalizing()
		{
		}

		public override Expression ScoredMarkers
		{
			get
			{
				return null;
			}
		}

		protected override void StartSession(object sender, StreamEventArgs args)
		{
			foreach (EffortStopClassifier classifier in classifiers)
			{
				// Stops at the first match, so each event reaches only one classifier.
				if (classifier.Stream.Type == args.Stream.Type)
				{
					classifier.Initialize((int)args.Stream.Position);
					return;
				}
			}
		}

		protected override void EndSession(object sender, StreamEventArgs args)
		{
			foreach (EffortStopClassifier classifier in classifiers)
			{
				if (classifier.Stream.Type == args.Stream.Type)
				{
					classifier.Finalize((int)args.Stream.Position);
					return;
				}
			}
		}
	}
}
