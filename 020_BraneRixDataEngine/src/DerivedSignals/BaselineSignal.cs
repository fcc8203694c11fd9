/*
 * Defines a derived signal that averages two or more source signals by handing their sessions to
 * BaselineSession. OnSetSignals accepts the source list only when it holds at least two signals.
 * OnInitialize then builds the channel type and label from those sources. CreateSession produces
 * the averaging session when more than one source session is supplied. Save writes a DerivedSignal
 * element carrying the plugin ID and the sources, while Load reads nothing back.
 */
namespace BraneRix.DataEngine.DerivedSignals
{
    using System.Linq;
    using System.Xml;

    using Lorvitor.ComponentModel;

    /// <summary>
    /// A Derived Signal whose samples are the mean of two or more source signals
    /// </summary>
    public class BaselineSignal : MultipleInputSignal, IPersistsXML
    {
        #region Fields

        private SignalType _signalType;

        private string _label;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Parameterless construction leaves type and label null, so OnInitialize derives both from
        /// the sources.
        /// </summary>
        public BaselineSignal()
        {
            this.SetSourceType(SourceType.Derived);
        }

        /// <summary>
        /// A non-null type given here is kept by CreateSignalType, and a null or empty label is
        /// still replaced by the joined sub-type text.
        /// </summary>
        public BaselineSignal(SignalType signalType, string label)
        {
            this.SetSourceType(SourceType.Derived);
            this._signalType = signalType;
            this._label = label;
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Gets a value indicating whether this instance is dirty?
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Methods

        public override string GetSignalID()
        {
            return Schema.PluginID;
        }

        /// <summary>
        /// Loads the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        public void Load(XmlNode node)
        {
        }

        /// <summary>
        /// Saves the object to Xml
        /// </summary>
        /// <param name="writer">The Xml Writer.</param>
        public void Save(XmlWriter writer)
        {
            writer.WriteStartElement("DerivedSignal");
            writer.WriteAttributeString("ID", this.GetSignalID());
            CustomDerivedSignal.SaveSources(writer, this.Sources);
            writer.WriteEndElement();
        }

        protected override bool OnInitialize()
        {
            // The type is built first because CreateLabel fills an empty label only once
            // _signalType is non-null.
            this.CreateSignalType();
            this.CreateLabel();
            return true;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            // With fewer than two signals this returns false and adds nothing.
            if (signals.Count < 2)
            {
                return false;
            }
            foreach (ISignal signal in signals)
            {
                this.Add(signal);
            }
            return true;
        }

        protected override ISession CreateSession(ISession[] sessions)
        {
            // With one or zero sessions no averaging session is made and null is returned.
            if (sessions.Length > 1)
            {
                return new BaselineSession(sessions);
            }
            return null;
        }

        private void CreateLabel()
        {
            if (this._signalType != null && string.IsNullOrEmpty(this._label))
            {
                this._label = this.GetSubLabel();
            }
            // ReSharper disable once PossibleNullReferenceException
            this.Info.Label = this._label;
        }

        private void CreateSignalType()
        {
            // don't overwrite type if it already has one
            if (this._signalType == null)
            {
                string subLabel = this.GetSubLabel();
                // The main type comes from the first source and the sub-type is the joined
                // sub-types of all sources; indexing Sources[0] relies on OnSetSignals having
                // added at least two signals.
                this._signalType = SignalType.Parse(this.Sources[0].Info.Type.MainType, subLabel);
            }
            ((ChannelTemplate)this.Info).Type = this._signalType;
        }

        private string GetSubLabel()
        {
            // Concatenates sub-types in source order with no separator, so sources with sub-types
            // "L" and "R" give "LR".
            return this.Sources.Aggregate(string.Empty, (current, sourceSignal) => current + (sourceSignal.Info.Type.SubType));
        }

        #endregion

        /// <summary>
        /// PluginID is what GetSignalID returns and what Save writes as the ID attribute.
        /// </summary>
        public static class Schema
        {
            public const string RefName = "REF";

            public const string PluginID = "BraneRix.BaselineSignal";
        }
    }
}
