namespace BraneRix.DataEngine.DerivedSignals
{
    using Lorvitor.ComponentModel;
    using System;

    using System.Linq;
    using System.Xml;

    /// <summary>
    /// Base class for custom derived signals of your own flavor.
    /// </summary>
    public abstract class CustomDerivedSignal : DerivedSignalBase, ICustomDerivedSignal, IPersistsXML
    {
        #region Methods

        /// <summary>
        /// Called when [populate properties].
        /// </summary>
        /// <param name="properties">The properties.</param>
        protected abstract void PopulateProperties(PropertyBag properties);

        /// <summary>
        /// Called when [apply properties].
        /// </summary>
        /// <param name="properties">The properties.</param>
        protected abstract void ApplyProperties(PropertyBag properties);

        /// <summary>
        /// Save Signals in a signalList.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="sources">The sources.</param>
        internal static void SaveSources(XmlWriter writer, ISignal[] sources)
        {
            writer.WriteStartElement("InputSignals");
            foreach (var source in sources)
            {
                // A source that is both a source signal and XML-persistable writes its own
                // element. Any other source is recorded only by type and label.
                if (source is ISourceSignal signal && source is IPersistsXML xmlSignal)
                {
                    xmlSignal.Save(writer);
                }
                else
                {
                    writer.WriteStartElement("Signal");
                    writer.WriteElementString("Type", source.Info.Type.ToString());
                    writer.WriteElementString("Label", source.Info.Label);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2227:Collection properties should be read only", Justification = "Inherited.")]
        [System.ComponentModel.Browsable(false)]
        public PropertyBag Properties
        {
            get
            {
                // Each get builds a fresh bag, so changes to the returned bag have no effect until
                // it is assigned back.
                var retVal = new PropertyBag();
                this.PopulateProperties(retVal);
                return retVal;
            }
            set
            {
                // Assigning null is ignored instead of clearing the properties.
                if (value != null)
                {
                    this.ApplyProperties(value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Determines if session exists.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns> if session exists or not</returns>
        private bool SessionExists(ISession session)
        {
            // Identity is by source session reference. This prevents a second derived session for
            // the same source.
            var retVal = Sessions.Items.OfType<CustomDerivedSession>()
                .Any(derivedSession => derivedSession.SourceSession == session);
            return retVal;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <returns> if initialized or not</returns>
        public override bool Initialize()
        {
            // With no sources, initialization fails before OnInitialize runs.
            if (Sources.Length == 0)
            {
                return false;
            }

            this.OnInitialize();

            // Checked again because OnInitialize may change the sources.
            if (Sources.Length == 0)
            {
                return true;
            }

            var source = Sources[0];

            this.UpdateSessions(source);

            return true;
        }

        /// <summary>
        /// Updates the sessions.
        /// </summary>
        /// <param name="source">The source.</param>
        private void UpdateSessions(ISignal source)
        {
            // Sessions whose OnCreateSession returns null are skipped. With the base
            // implementation, no sessions are created.
            var sessionsToAdd = source.Sessions.Items
                .Where(session => !this.SessionExists(session))
                .Select(this.OnCreateSession)
                .Where(newSession => newSession != null);

            // The query is lazy. SessionExists is evaluated per item during this loop.
            foreach (var session in sessionsToAdd)
            {
                this.Sessions.Add(session);
            }
        }

        /// <summary>
        /// Called when [source signal session created].
        /// </summary>
        /// <param name="signal">The signal.</param>
        protected override void OnSourceSignalSessionCreated(ISignal signal)
        {
            this.UpdateSessions(signal);
        }

        /// <summary>
        /// Called when [initialize].
        /// </summary>
        protected virtual void OnInitialize()
        {
        }

        /// <summary>
        /// Called when [create session].
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns> the created session</returns>
        protected virtual ISession OnCreateSession(ISession session)
        {
            return null;
        }

        /// <summary>
        /// Called when [save signal properties].
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected virtual void SaveSignalProperties(XmlWriter writer)
        {
            // Do nothing in base class
        }

        /// <summary>
        /// Called when [load signal properties].
        /// </summary>
        /// <param name="node">The node.</param>
        protected virtual void LoadSignalProperties(XmlNode node)
        {
            // Do nothing in base class
        }

        #region IPersistsXML Members

        /// <summary>
        /// Save settings.
        /// </summary>
        /// <param name="writer">The writer.</param>
        void IPersistsXML.Save(XmlWriter writer)
        {
            writer.WriteStartElement("DerivedSignal");
            // The ID attribute is the only identifier of the derived signal in the saved XML.
            writer.WriteAttributeString("ID", GetSignalID());

            // Write out the input signals
            SaveSources(writer, Sources);

            // Signal custom parameters.
            writer.WriteStartElement("Properties");
            SaveSignalProperties(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Load settings.
        /// </summary>
        /// <param name="node">The node.</param>
        void IPersistsXML.Load(XmlNode node)
        {
            var propertiesNode = node["Properties"];
            if (propertiesNode != null)
            { 
                LoadSignalProperties(propertiesNode);
            }
        }

        /// <summary>
        /// Determines if config is dirty.
        /// </summary>
        bool IPersistsXML.IsDirty => true;

        #endregion
    }
}
