/*
 * Wraps one EVRALIX waveform channel as a signal whose samples live in EVRALIXWaveformSession
 * objects. The file reader calls NewSession for each waveform subrecord and AddSessionFileEntry
 * for its file data; a new session starts only when the subrecord begins more than one sample
 * period after the current session ends. Changing TimeZoneOffset pushes the new offset into every
 * session.
 */
using System;
using System.Collections.Generic;

using Lorvitor.ComponentModel;
using ITimeZoneDependancy = BraneRix.ComponentModel.ITimeZoneDependancy;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    public class EVRALIXWaveformSignal : Signal, IDisposable, ITimeZoneDependancy
    {
        #region Member variables

        EVRALIXWaveformSession session;
        double _factor;
        bool _mono;
        TimeSpan _extraTime = TimeSpan.Zero;

        #endregion

        #region Constructors

        internal EVRALIXWaveformSignal(
            string dataType,
            string units,
            bool mono,
            int id,
            double range)
            : base(new ChannelTemplate { Label = dataType, Type = new SignalType(dataType), Unit = units, ChannelNumber = id })
        {
            this._mono = mono;
            this.session = null;
            // Without a bin, samples are scaled by a factor of 1.
            this._factor = 1.0d;
        }

        internal EVRALIXWaveformSignal(EVRALIXBin bin, bool mono, int id, double range)
            : base(new ChannelTemplate { Label = bin.DataType, Type = new SignalType(bin.DataType), Unit = bin.Units, ChannelNumber = id })
        {
            _mono = mono;
            session = null;
            // The bin's unit scaling factor multiplies the calibration of every session this
            // signal creates.
            _factor = bin.UnitScalingFactor;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// NewSession must have been called first, or this throws a NullReferenceException; entries
        /// always go to the newest session.
        /// </summary>
        internal void AddSessionFileEntry(string filePath, long numSamples, SortedList<long, long> mapping)
        {
            session.AddFileEntry(filePath, numSamples, mapping);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets whether this signal contains any invalid samples.
        /// </summary>
        public override bool HasInvalidSamples
        {
            get { return true; }
        }

        public string Name
        {
            get { return Strings.EVRALIX_SHORTDESCRIPTION; }
        }

        #endregion

        /// <summary>
        /// Dictates that the signal is starting a new session.
        /// </summary>
        public void NewSession(EVRALIXWaveformInfo info)
        {
            // A session is reused when the new subrecord follows on closely, so consecutive bursts
            // join one continuous session.
            if (this.session == null ||
                ToStartNewSession(info))
            {
                session = new EVRALIXWaveformSession(info, _factor, _mono, _extraTime);
                Sessions.Add(session);
            }
        }


        private bool ToStartNewSession(EVRALIXWaveformInfo info)
        {
            if (session == null)
                return true;
            else
            {
                // The gap is the subrecord time shifted by _extraTime minus the session's stop
                // time; at 256 Hz a gap over about 3.9 ms starts a new session, while a subrecord
                // starting before the stop time never does.
                return (info.Time + _extraTime - session.StopTime).TotalSeconds > (1d / session.SamplingRate);
            }
        }



        public TimeSpan TimeZoneOffset
        {
            get { return _extraTime; }
            set
            {
                // Assigning the same value does nothing; a new value is copied into every session,
                // each of which must be an EVRALIXWaveformSession or the cast throws, and then the
                // collection is updated.
                if (_extraTime != value)
                {
                    _extraTime = value;

                    foreach (ISession session in Sessions.Items)
                    {
                        ((EVRALIXWaveformSession)session).TimeZoneOffset = _extraTime;
                    }

                    Sessions.Update();
                }
            }
        }

        public bool TimeZoneDependant { get { return true; } }

        public bool AdjustDaylightSavings { get { return true; } }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            // Each session that implements IDisposable is disposed, and any exception it throws is
            // ignored so the remaining sessions are still disposed.
            foreach (ISession session in this.Sessions.Items)
            {
                //
                // Sessions have to be disposed.
                //
                Session entry = (Session)session;
                IDisposable disposable = entry as IDisposable;
                if (disposable != null)
                {
                    try
                    {
                        disposable.Dispose();
                    }
                    catch { }
                }
            }
        }

        #endregion
    }
}
