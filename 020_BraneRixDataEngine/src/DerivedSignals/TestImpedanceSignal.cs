/*
 * Defines a derived signal built from a source signal, whose sessions are TestImpedanceSession
 * instances. On initialization it sets the bipolar-relative source type, then builds its type and
 * label from the first source, so at least one source must be present by then. Its XML form holds
 * only the plugin ID and the sources.
 */
using System;
using System.Xml;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
    public class TestImpedanceSignal : CustomDerivedSignal, IPersistsXML
    {
        internal static class Schema
        {
            internal const string PluginID = "BraneRix.TestImpedanceSignal";
        }

        #region Private Methods

        private void CreateLabel()
        {
            Info.Label = Sources[0].Info.Label + " (Imp)";
        }

        /// <summary>
        /// The main type is "Imp." plus the source's main type, and the subtype is the source's
        /// subtype, or its main type when that is empty. Example: a source with main type EEG and
        /// no subtype passes "Imp.EEG" and "EEG" to SignalType.Parse.
        /// </summary>
        private void CreateSignalType()
        {
            ((ChannelTemplate)Info).Type = SignalType.Parse("Imp."+Sources[0].Info.Type.MainType, string.IsNullOrEmpty(Sources[0].Info.Type.SubType) ? Sources[0].Info.Type.MainType : Sources[0].Info.Type.SubType);
        }

        #endregion

        #region ISignal Implementation

        public override string GetSignalID()
        {
            return Schema.PluginID;
        }

        protected override void OnInitialize()
        {
            SetSourceType(SourceType.BipolarRelative);
            CreateSignalType();
            CreateLabel();
        }

        protected override ISession OnCreateSession(ISession session)
        {
            return new TestImpedanceSession(session);
        }

        #endregion

        #region IDataExchange Implementation

        public void Save(XmlWriter writer)
        {
            writer.WriteStartElement("DerivedSignal");
            writer.WriteAttributeString("ID", GetSignalID());
            SaveSources(writer, Sources);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Nothing is read back, and IsDirty is always true, so any dirty check treats this signal
        /// as changed.
        /// </summary>
        public void Load(XmlNode node)
        {
        }

        public bool IsDirty
        {
            get { return true; }
        }

        #endregion

        #region Properties Implementation

        protected override void PopulateProperties(PropertyBag properties)
        {
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
        }
    }
    #endregion
}
