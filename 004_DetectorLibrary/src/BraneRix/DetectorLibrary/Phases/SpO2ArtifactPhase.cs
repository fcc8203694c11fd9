/*
 * Marks SpO2 stretches found outside the range from the lowest saturation value to 100 as
 * artifacts, scoring each one as a marker and handing its period to the XpneaLinkManager. Gaps
 * between recording sessions are also passed to the link manager as artifacts, but they are not
 * scored. Initialize reports to the link manager whether SpO2 is missing, and XpneaExpertPhase
 * forwards that flag to XpneaManager.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
    public class SpO2ArtifactPhase : SignalAnalysisPhase
    {
        private ThresholdRangeLocator m_Locator;
        private DateTime? m_SessionEnd;
        private XpneaLinkManager m_LinkManager;
        private double m_LowestSaturationValue;

        public SpO2ArtifactPhase(double lowestSaturationValue, XpneaLinkManager xpneaLinkManager)
        {
            m_LowestSaturationValue = lowestSaturationValue;
            m_LinkManager = xpneaLinkManager;
        }

        public override bool Initialize()
        {
            bool success = true;
            if (!Streams.Contains("#SpO2"))
                success = false;
            else
            {
                Streams.Open("#SpO2");
                m_Locator = new ThresholdRangeLocator(m_LowestSaturationValue, 100, 2,
                                                      ThresholdRangeLocator.LocateOption.OutsideRange);
                m_Locator.PeriodFound += MarkerFound;
                ConnectSessionEvents();
            }
            // Set on both outcomes, so a missing channel is reported rather than left unset.
            m_LinkManager.SpO2Missing = !success;
            return success;
        }

        private IStream SpO2Stream
        {
            get
            {
                return Streams["#SpO2"];
            }
        }

        private void MarkerFound(
            object sender,
            EventArgs<IndexRange> e)
        {
            Period period = new Period(
                SpO2Stream.PositionToTime(e.Data.FirstIndex),
                SpO2Stream.PositionToTime(e.Data.LastIndex));
            Scoring.Add(
                new Marker(
                    period, 
                    FullTypes.Signal.Artifact, 
                    SpO2Stream.Type));
            m_LinkManager.AddArtifact(period);
        }


        public override bool Process()
        {
            double[] values = SpO2Stream.Read();
            if (values.Length > 0)
                m_Locator.Process(values);
            // Finalizes the locator at the last read position once the stream is exhausted, in
            // addition to each session end.
            if (SpO2Stream.IsAtEnd)
                m_Locator.Finalize((int)SpO2Stream.Position);
            return !Streams.IsAtEnd;
        }

        public override void Finalizing()
        {
        }

        protected override void StartSession(object sender, StreamEventArgs args)
        {
            m_Locator.Initialize((int)args.Position);
            // Before the first session there is no stored end, so nothing is added. After that,
            // the gap from the previous session's end to this start becomes an artifact.
            if (m_SessionEnd.HasValue)
            {
                DateTime time = SpO2Stream.PositionToTime(args.Position);
                m_LinkManager.AddArtifact(new Period(m_SessionEnd.Value, time));
                m_SessionEnd = null;
            }
        }

        protected override void EndSession(object sender, StreamEventArgs args)
        {
            m_Locator.Finalize((int)args.Position);
            // Kept for the next StartSession.
            m_SessionEnd = SpO2Stream.PositionToTime(args.Position);
        }
    }
}
