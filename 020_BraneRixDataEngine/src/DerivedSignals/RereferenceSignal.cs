/*
 * Defines a two-input derived signal whose sessions are RereferenceSession instances, computing
 * the first source minus the second. OnSetSignals accepts exactly two signals as sources.
 * OnInitialize marks the template as a bipolar derived signal, builds a signal type from the
 * sources unless one was supplied, and derives the label from that type. The base class creates
 * the sessions, and Save persists only the plug-in ID and the sources.
 */
namespace BraneRix.DataEngine.DerivedSignals
{
    using Lorvitor.ComponentModel;
    using System;
    using System.Xml;
    using log4net;
    using BraneRix.Cryptography;
    using Lorvitor.SystemUtilities.Extensions;

    /// <summary>
    /// Derived signal consisting of an already re-referenced signal and a reference signal.
    /// Signal value represents the difference between the two input signals.
    /// </summary>
    public class RereferenceSignal : MultipleInputSignal, IPersistsXML
    {
        #region Static fields

        /// <summary>
        /// RefName is used as the reference part of the built type when the second source has no
        /// subtype.
        /// </summary>
        public static class Schema
        {
            public const string RefName = "REF";

            public const string PluginID = "BraneRix.RereferenceSignal";
        }

        /// <summary>
        /// Empty by default. It is filled from the signal type during initialization if it is still
        /// empty.
        /// </summary>
        private string _label;

        private SignalType _signalType;

        #endregion

        #region Constructor(s)
        public RereferenceSignal()
            : this(string.Empty)
        {
        }

        public RereferenceSignal(string label)
        {
            this._label = label;
        }

        /// <summary>
        /// Sets the template type immediately. Add recopies the template from the first source but
        /// restores a non-null type, so this type stays on the template.
        /// </summary>
        public RereferenceSignal(string label, SignalType type)
            : this(label)
        {
            this._signalType = type;
            ((ChannelTemplate)this.Info).Type = type;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A given label, or a missing type, leaves _label unchanged. When the type has both a
        /// subtype and a reference, the label is "SubType-Reference", for example C3 and REF give
        /// "C3-REF"; otherwise the type's FullType is used.
        /// </summary>
        private void CreateLabel()
        {
            if (this._signalType != null && string.IsNullOrEmpty(this._label))
            {
                if (string.IsNullOrEmpty(this._signalType.SubType) ||
                    string.IsNullOrEmpty(this._signalType.Reference))
                {
                    this._label = this._signalType.FullType;
                }
                else
                {
                    this._label = this._signalType.SubType + "-" + this._signalType.Reference;
                }
            }

            this.Info.Label = this._label;

        }

        /// <summary>
        /// Reads both sources. The first part is the first source's main type, then the first
        /// source's subtype (or main type when empty), then the second source's subtype or REF. A
        /// type supplied to the constructor is kept, and in that case the template is not touched
        /// here.
        /// </summary>
        private void CreateSignalType()
        {
            if (this._signalType == null)
            {
                this._signalType = SignalType.Parse(this.Sources[0].Info.Type.MainType,
                    string.IsNullOrEmpty(this.Sources[0].Info.Type.SubType)
                        ? this.Sources[0].Info.Type.MainType : this.Sources[0].Info.Type.SubType,
                    string.IsNullOrEmpty(this.Sources[1].Info.Type.SubType) ? Schema.RefName : this.Sources[1].Info.Type.SubType);

                ((ChannelTemplate)this.Info).Type = this._signalType;
            }
        }
        #endregion

        #region Implementation of IDerivedSignal

        public override string GetSignalID()
        {
            return RereferenceSignal.Schema.PluginID;
        }

        /// <summary>
        /// Order matters: CreateLabel builds the label from the signal type, so CreateSignalType
        /// must run first.
        /// </summary>
        protected override bool OnInitialize()
        {
            this.SetSourceType(SourceType.DerivedSignal);
            this.CreateSignalType();
            this.CreateLabel();

            ((ChannelTemplate)this.Info).IsBipolar = true;
            return true;
        }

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
        /// Fewer than two sessions yields null, which stops the base class from creating more
        /// sessions for that period.
        /// </summary>
        protected override ISession CreateSession(ISession[] sessions)
        {
            if (sessions.Length > 1)
            {
                _logger.Debug("Creating a rereference session " + Info.Label);
                return new RereferenceSession(sessions);
            }
            _logger.Debug("Not creating a rereference session, returning null " + Info.Label);

            return null;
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

        /// <summary>
        /// Always true.
        /// </summary>
        public bool IsDirty => true;

        #endregion

        private static ILog _logger = LogManager.GetLogger(typeof(RereferenceSignal));
    }
}
