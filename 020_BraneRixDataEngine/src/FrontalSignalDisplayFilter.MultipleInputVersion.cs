/*
 * Builds a derived signal from one source by adding three children: the unfiltered source and two
 * SignalDisplayFilter instances, one with bounds NaN and 2.0 and one with bounds 8.0 and 13.0.
 * Their sessions are merged through a LinearCombinationSession with weights 1, 0.5 and 3. The
 * constructor adds the children first and then initializes, which copies the source's type and
 * label. XML saving hands off to the source when the source can persist itself.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using System.Xml;

// ReSharper disable once CheckNamespace
namespace BraneRix.DataEngine
{
    public class FrontalSignalDisplayFilter : MultipleInputSignal, IPersistsXML
    {
        private readonly ISignal _sourceSignal;
        
        private const double FullBandScalingFactor = 1;
        private const double SlowWaveScalingFactor = 0.5;
        private const double AlphaScalingFactor = 3;
    
        public FrontalSignalDisplayFilter(ISignal sourceSignal)
        {           
            _sourceSignal = sourceSignal;
            
            // The null argument is ignored, because the children are built from the stored source.
            OnSetSignals(null);
            
            Initialize();
        }

        /// <summary>
        /// Gives the derived signal the same type and label as its source.
        /// </summary>
        protected override bool OnInitialize()
        {
            SetSourceType(SourceType.Derived);
            ((ChannelTemplate)Info).Type = _sourceSignal.Info.Type;
            Info.Label = _sourceSignal.Info.Label;
            
            return true;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            if (_sourceSignal == null)
            {
                return false;
            }

            var fullBandSignal = _sourceSignal;
            var slowWaveSignal = new SignalDisplayFilter(_sourceSignal, double.NaN, 2.0, false, false, true, true);
            var alphaSignal = new SignalDisplayFilter(_sourceSignal, 8.0, 13.0, false, false, true, true);
            
            // The order of these Add calls sets which child comes first, and CreateSession lists
            // its weights in that same order.
            Add(fullBandSignal);
            Add(slowWaveSignal);
            Add(alphaSignal);

            return true;
        }

        protected override ISession CreateSession(ISession[] sessions)
        {
            // Any count other than exactly three child sessions yields no session.
            if (sessions.Length != 3)
            {
                return null;
            }
            
            // These weights follow the Add order: full band 1, slow wave 0.5, alpha 3.
            var weights = new[]
            {
                FullBandScalingFactor,
                SlowWaveScalingFactor,
                AlphaScalingFactor
            };

            return new LinearCombinationSession(sessions, weights);
        }
        
        public void Save(XmlWriter writer)
        {
            // If the source cannot persist itself, a RawSignal element holding its Type and Label
            // is written instead.
            IPersistsXML persistable = _sourceSignal as IPersistsXML;

            if ((persistable != null))
            {
                persistable.Save(writer);
            }
            else
            {
                //Write something default
                writer.WriteStartElement("RawSignal");
                writer.WriteElementString("Type", _sourceSignal.Info.Type.ToString());
                writer.WriteElementString("Label", _sourceSignal.Info.Label);
                writer.WriteEndElement();
            }
        }

        public void Load(XmlNode node)
        {
        }

        /// <summary>
        /// This always reports unsaved changes.
        /// </summary>
        public bool IsDirty => true;

        public static List<SignalType> ApplicableSignalTypes = new List<SignalType>()
                                            {
                                                SignalTypes.EEG_AF3, SignalTypes.EEG_AF4, SignalTypes.EEG_AF7, 
                                                SignalTypes.EEG_AF8, SignalTypes.EEG_AFz, SignalTypes.EOG_E1, 
                                                SignalTypes.EOG_E2, SignalTypes.EOG_E3, SignalTypes.EOG_E4
                                            };
    }
}
