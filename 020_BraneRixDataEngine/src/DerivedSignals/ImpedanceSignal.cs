/*
 * Defines a two-input derived signal whose sessions are ImpedanceSession instances. OnSetSignals
 * accepts exactly two signals and adds them as sources. OnInitialize then sets the source type and
 * builds a signal type and label from the two sources' subtypes, after which the base class
 * creates sessions. Save writes only the plug-in ID and the sources, and Load reads nothing.
 */
using System;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Derived signal consisting of two input channels.
    /// Signal value represents e.g. the peak to peak Z impedance value.
    /// </summary>
    public class ImpedanceSignal : MultipleInputSignal, IPersistsXML
    {
        internal static class Schema
        {
            internal const string PluginID = "BraneRix.ImpedanceSignal";
        }

        /// <summary>
        /// Label passed to the constructor. When empty, it is generated from the sources once both
        /// are present.
        /// </summary>
        private string _label;

        /// <summary>
        /// Built once and cached, so later changes to the sources' types do not alter it.
        /// </summary>
        private SignalType _signalType;

        #region Constructor(s)

        public ImpedanceSignal()
            : this(string.Empty)
        {
        }

        public ImpedanceSignal(string label)
        {
            _label = label;
        }

        #endregion

        #region Implementation of IDerivedSignal

        /// <summary>
        /// A non-empty label from the constructor is kept. Example: sources with subtypes C3 and A1
        /// and an empty label give "C3-A1 (Imp)". Whatever _label holds is written to the template.
        /// </summary>
        private void CreateLabel()
        {
            if (this.Sources.Length == 2 && string.IsNullOrEmpty(_label))
            {
                _label = this.Sources[0].Info.Type.SubType + "-" + this.Sources[1].Info.Type.SubType + " (Imp)";
            }
            this.Info.Label = _label;
        }

        /// <summary>
        /// The first part is the first source's main type, and each source contributes its subtype,
        /// or its main type when the subtype is empty. The assignment runs even when no type could
        /// be built, which leaves the template type null.
        /// </summary>
        private void CreateSignalType()
        {
            if (_signalType == null && this.Sources.Length == 2)
            {
                _signalType = SignalType.Parse(this.Sources[0].Info.Type.MainType, string.IsNullOrEmpty(this.Sources[0].Info.Type.SubType) ? this.Sources[0].Info.Type.MainType : this.Sources[0].Info.Type.SubType, string.IsNullOrEmpty(this.Sources[1].Info.Type.SubType) ? this.Sources[1].Info.Type.MainType : this.Sources[1].Info.Type.SubType);
            }

            ((ChannelTemplate)this.Info).Type = _signalType;
        }

        public override string GetSignalID()
        {
            return ImpedanceSignal.Schema.PluginID;
        }

        /// <summary>
        /// Runs after sources are added, because both the type and the label read Sources[0] and
        /// Sources[1].
        /// </summary>
        protected override bool OnInitialize()
        {
            this.SetSourceType(SourceType.TransformedSignal);
            this.CreateSignalType();
            this.CreateLabel();

            ((ChannelTemplate)this.Info).SourceType = SourceType.TransformedSignal;

            return true;
        }

        /// <summary>
        /// Returns false without adding anything unless exactly two signals are given.
        /// </summary>
        protected override bool OnSetSignals(ISignals signals)
        {
            if (signals.Count != 2)
            {
                return false;
            }

            foreach (ISignal signal in signals)
            {
                this.Add(signal);
            }
            return true;
        }

        /// <summary>
        /// Returns null for fewer than two sessions, which makes the base class stop creating
        /// sessions for that period.
        /// </summary>
        protected override ISession CreateSession(ISession[] sessions)
        {
            return sessions.Length > 1 ? new ImpedanceSession(sessions) : null;
        }

        #endregion

        #region Implementation of IPersistsXML

        public void Save(XmlWriter writer)
        {
            writer.WriteStartElement("DerivedSignal");
            writer.WriteAttributeString("ID", this.GetSignalID());
            CustomDerivedSignal.SaveSources(writer, this.Sources);
            writer.WriteEndElement();
        }

        public void Load(XmlNode node)
        { }

        public bool IsDirty => true;

        #endregion
    }
}
