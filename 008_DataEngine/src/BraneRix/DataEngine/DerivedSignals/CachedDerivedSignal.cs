/*
 * Base for derived signals whose values are computed once into CachedDerivedSession files.
 * Initialize creates one cached session per session of the first source. It then queues a
 * thread-pool work item that hands each unprocessed session to the subclass's ProcessSession.
 * Disposal sets a cancel flag, which the worker checks between sessions. The IPersistsXML members
 * write the signal ID, its sources, and a Properties element whose content subclasses supply.
 */
using System;
using System.Threading;
using BraneRix.ComponentModel;
using System.Xml;

namespace BraneRix.DataEngine.DerivedSignals
{
    ///
    /// <summary>
    /// Summary description for CachedDerivedSignal.
    /// </summary>
    /// 
    public abstract class CachedDerivedSignal : DerivedSignalBase, IPersistsXML
    {
        /// <summary>
        /// Read and written only under _lockObject.
        /// </summary>
        protected bool _cancel;
        protected object _lockObject = new object();

        protected CachedDerivedSignal()
        {

        }

        public override bool Initialize()
        {
            // At least one source is required. With none, an ArgumentOutOfRangeException is
            // thrown.
            if (Sources.Length < 1)
                throw new ArgumentOutOfRangeException();

            SetSourceType(SourceType.DerivedSynthetic);

            foreach (ISession session in Sources[0].Sessions.Items)
            {
                CachedDerivedSession derivedSession = CreateSession(session);
                if (session != null)
                    this.Sessions.Add(derivedSession);
            }

            // Processing runs in the background, so Initialize returns before any data is
            // computed.
            StartProcess();
            return true;
        }

        protected void StartProcess()
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(OnStartProcess));
        }

        protected bool CancelPending
        {
            get
            {
                bool cancel;
                lock (_lockObject)
                    cancel = _cancel;
                return cancel;
            }
        }

        /// <summary>
        /// Maps a short-range value onto the physical range. A PhysicalMaximum of 3276.7 gives 0.1
        /// per count.
        /// </summary>
        protected double Scale
        {
            get
            {
                return PhysicalMaximum / short.MaxValue;
            }
        }

        protected virtual CachedDerivedSession CreateSession(ISession session)
        {
            return new CachedDerivedSession(session.StartTime, session.SamplingRate, Scale);
        }

        private void OnStartProcess(object state)
        {
            // Locked stays true while sessions are being computed.
            Locked = true;
            foreach (ISession session in Sessions.Items)
            {
                // Cancellation is noticed only between sessions, not during one.
                if (CancelPending)
                    return;

                CachedDerivedSession derivedSession = session as CachedDerivedSession;
                if (derivedSession != null && !derivedSession.IsProcessed)
                {
                    // The session is marked before processing, so it reports offline and is never
                    // handed to ProcessSession a second time.
                    derivedSession.IsProcessed = true;
                    // A false return from the subclass stops all remaining sessions.
                    if (!ProcessSession(derivedSession))
                        break;
                }
            }
            Locked = false;
        }

        protected abstract bool ProcessSession(CachedDerivedSession session);

        protected override void OnDispose()
        {
            lock (_lockObject)
            {
                _cancel = true;
            }
        }

        #region Persistance Override
        protected virtual void SaveSignalProperties(XmlWriter writer)
        {
            //nothing special to do
        }

        protected virtual void LoadSignalProperties(XmlNode node)
        {
            //nothing special to do here.
        }

        #region IPersistsXML Members

        void IPersistsXML.Save(XmlWriter writer)
        {
            writer.WriteStartElement("Signal");
            writer.WriteAttributeString("ID", GetSignalID());
            DerivedSignal.SaveSourceSignals(writer, Sources);

            writer.WriteStartElement("Properties");
            SaveSignalProperties(writer);

            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        void IPersistsXML.Load(XmlNode node)
        {
            // Only the Properties child is read. The sources written by Save are not restored
            // here.
            XmlNode el = node["Properties"];
            if (el != null)
                LoadSignalProperties(el);
        }


        bool IPersistsXML.IsDirty
        {
            // Always reports unsaved changes.
            get { return true;  }
        }
        #endregion
        #endregion
    }
}
