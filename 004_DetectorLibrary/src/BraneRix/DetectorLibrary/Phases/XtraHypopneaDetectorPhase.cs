/*
 * Sets up the pass that looks for extra hypopnea candidates in a breathing signal and reports them
 * to the shared XpneaManager. Initialize runs the pass only when linking to desaturations is on
 * and SpO2 is not marked missing. It uses the flow input if present, otherwise the thermistor
 * input. The chosen stream is paired with an XpneaInputProcessor, and an XtraHypopneaProcessor is
 * built on that processor; its XtraHypopneasFound event feeds manager.OnXtraHypopneasFound.
 * Session start and end positions are forwarded through the pair, and Process returns what the
 * pair's aby call returns.
 */
using System;
using System.Linq;

using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.Settings;

namespace BraneRix.DetectorLibrary.Phases
{
    public partial class XtraHypopneaDetectorPhase : SignalAnalysisPhase
    {
        public XtraHypopneaDetectorPhase(string flowInputType, string thermistorInputType, XpneaSettings settings, XpneaManager manager)
        {
            this.flowInputType = flowInputType;
            this.thermistorInputType = thermistorInputType;
            this.settings = settings;
            this.manager = manager;
        }

        /// <summary>
        /// Records the chosen stream's signal type on the manager, then configures the
        /// extra-hypopnea processor from the hypopnea drop ratio and the duration limits. Positions
        /// are turned into times through the stream's PositionToTime.
        /// </summary>
        private void ConnectXtraHypopneaProcessor(IStream inputStream, XpneaInputProcessor inputProcessor)
        {
            manager.HypopneaSignalType = inputStream.Source.Info.Type;
            XtraHypopneaProcessor xtra_hypopnea = new XtraHypopneaProcessor(inputProcessor,
           settings.HypopneaDropRatio,
           settings.ShortestApneaHypopneaDuration,
           settings.LongestApneaHypopneaDuration,
           inputStream.SamplingRate, p => inputStream.PositionToTime(p));

            xtra_hypopnea.XtraHypopneasFound += manager.OnXtraHypopneasFound;
        }

        public override bool Initialize()
        {
            // When this returns false, streamProcessor stays null and no session events are
            // connected.
            bool schedule_for_processing = settings.LinkHypopneasToDesats && !manager.SpO2IsMissing;
            if (!schedule_for_processing)
                return false;

            bool initialized = false;
            // The flow input is used when both inputs are present; the thermistor is only a
            // fallback.
            if (Streams.Contains(flowInputType))
            {
                Streams.Open(flowInputType);
                IStream flow = Streams[flowInputType];
                XpneaInputProcessor inputProcessor = new XpneaInputProcessor(flow.Source.Info.SamplingRate);
                streamProcessor = new StreamProcessorPair(flow, inputProcessor);

                ConnectXtraHypopneaProcessor(flow, inputProcessor);
                initialized = true;
            }
            else if (Streams.Contains(thermistorInputType))
            {
                Streams.Open(thermistorInputType);
                IStream thermistor = Streams[thermistorInputType];
                XpneaInputProcessor inputProcessor = new XpneaInputProcessor(thermistor.Source.Info.SamplingRate);
                streamProcessor = new StreamProcessorPair(thermistor, inputProcessor);

                ConnectXtraHypopneaProcessor(thermistor, inputProcessor);
                initialized = true;
            }

            // Session events are hooked only once a stream has been opened and paired.
            if (initialized)
                ConnectSessionEvents();
            
            return initialized;
        }

        /// <summary>
        /// This relies on a successful Initialize having set streamProcessor.
        /// </summary>
        public override bool Process()
        {
            return streamProcessor.aby();
        }

        // Scores no markers itself.
        public override Expression ScoredMarkers { get { return null; } }

        public override void Finalizing()
        {

        }

        /// <summary>
        /// Start and end positions from StreamEventArgs are narrowed to int, so they must fit in
        /// Int32.
        /// </summary>
        protected override void StartSession(object sender, StreamEventArgs args)
        {
            streamProcessor.ahh().Initialize((int)args.Position);
        }

        protected override void EndSession(object sender, StreamEventArgs args)
        {
            streamProcessor.ahh().Finalize((int)args.Position);
        }

        #region Fields
        private readonly string flowInputType;
        private readonly string thermistorInputType;
        private XpneaSettings settings;
        private XpneaManager manager;

        private sealed partial class StreamProcessorPair
        {
            private IStream stream;
            private XpneaInputProcessor processor;

            public StreamProcessorPair(IStream stream, XpneaInputProcessor xpnea_input_processor)
            {
                this.stream = stream;
                processor = xpnea_input_processor;
            }
        }

        private StreamProcessorPair streamProcessor;
        #endregion
    }
}
