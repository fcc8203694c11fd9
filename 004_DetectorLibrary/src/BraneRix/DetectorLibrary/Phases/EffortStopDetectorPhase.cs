/*
 * Builds one EffortStopClassifier for each of the "#Abdomen" and "#Thorax" streams present, each
 * writing into the matching collection of a shared EffortManager. Each Process call reads one
 * block through every classifier. Session start and end events go only to the classifier whose
 * stream type matches.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Phases
{
    public class EffortStopDetectorPhase : SignalAnalysisPhase 
    {
        private EffortManager m_EffortManager;
        private List<EffortStopClassifier> m_EffortStopClassifiers;

        public EffortStopDetectorPhase(EffortManager effortManager)
        {
            m_EffortManager = effortManager;
            m_EffortStopClassifiers = new List<EffortStopClassifier>();
        }

        public override bool Initialize()
        {
            // Fails only when both streams are absent; either one alone is enough.
            if (!Streams.Contains("#Abdomen") && !Streams.Contains("#Thorax"))
                return false;
            if (Streams.Contains("#Abdomen"))
            {
                Streams.Open("#Abdomen");
                IStream stream = Streams["#Abdomen"];
                // Reading AbdomenEffortPeriods creates that collection, so a channel without a
                // stream never joins the combination in ClassifyApnea.
                EffortStopClassifier classifier = new EffortStopClassifier(stream, m_EffortManager.AbdomenEffortPeriods);
                // The first session starts at the stream's current position.
                classifier.Initialize((int)stream.Position);
                m_EffortStopClassifiers.Add(classifier);
            }
            if (Streams.Contains("#Thorax"))
            {
                Streams.Open("#Thorax");
                IStream stream = Streams["#Thorax"];
                EffortStopClassifier detector = new EffortStopClassifier(stream, m_EffortManager.ThoraxEffortPeriods);
                detector.Initialize((int)stream.Position);
                m_EffortStopClassifiers.Add(detector);
            }
            ConnectSessionEvents();
            return true;
        }

        public override bool Process()
        {
            int finishedCount = 0;
            foreach (EffortStopClassifier classifier in m_EffortStopClassifiers)
            {
                if (!classifier.Process())
                    ++finishedCount;
            }
            // Stays true while any classifier has data left. Finished classifiers are still called
            // and return false at once; with abdomen done and thorax not, the count is 1 < 2.
            return finishedCount < m_EffortStopClassifiers.Count;
        }

        public override void Finalizing()
        {
        }

        protected override void StartSession(object sender, StreamEventArgs args)
        {
            foreach (var classifier in m_EffortStopClassifiers)
            {
                // Only the first classifier with a matching stream type receives the event.
                if (classifier.Stream.Type == args.Stream.Type)
                {
                    classifier.Initialize((int)args.Stream.Position);
                    break;
                }
            }
        }

        protected override void EndSession(object sender, StreamEventArgs args)
        {
            foreach (var classifier in m_EffortStopClassifiers)
            {
                if (classifier.Stream.Type == args.Stream.Type)
                {
                    classifier.Finalize((int)args.Stream.Position);
                    break;
                }
            }
        }
    }
}
