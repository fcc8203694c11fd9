/*
 * Holds one set of radiometer readings together with their sample time, a PC time and a day count.
 * The constructor takes the readings as a dictionary of named values. It routes each entry to a
 * field by comparing its key against six strings obtained from StringResolver, and the values are
 * then read back through get-only properties. The setters are private and are called only from the
 * constructor, so a packet does not change after it is built.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.Devices.RadiometerDevices
{
    #region Using Directives

    
    using log4net;

    #endregion

    #region RadiometerPacket
    /// <summary>
    /// There is no parameterless constructor, so every packet must be built from the full set of
    /// constructor arguments.
    /// </summary>
    public class RadiometerPacket
    {
        #region Members
        #region Static
        #endregion
        #region State
        /// <summary>
        /// Each backing field is written once, by its private setter during construction.
        /// </summary>
        private DateTime _stimeStamp;
        private DateTime _sPCTime;
        /// <summary>
        /// Reading fields start at 0.0, so a reading whose key is absent from the dictionary reads
        /// back as 0.
        /// </summary>
        private double _sco2;
        private double _so2;
        private double _spower;
        private double _stemp;
        private double _sspo2;
        private double _spulse;
        /// <summary>
        /// The initial 0 is always replaced by SetDayCount in the constructor.
        /// </summary>
        private int _sdaycount = 0;

        #endregion
        #endregion
        #region Methods
        #region Constructors
        /// <summary>
        /// The timestamps and day count are stored first, then the dictionary is scanned. The order
        /// does not matter because each step writes a different field.
        /// </summary>
        public RadiometerPacket(DateTime timeStamp, DateTime pctime, Dictionary<string, double> values, int daycount)
        {
            SetTimeStamp(timeStamp);
            SetPCTime(pctime);
            SetDayCount(daycount);

            // A null dictionary makes this foreach throw NullReferenceException. Dictionary keys
            // are unique, so each reading is set at most once. Entries whose key matches none of
            // the six strings are skipped without error.
            foreach (KeyValuePair<string, double> kvp in values)
            {
                string key = kvp.Key;
                // String == is an ordinal, case-sensitive comparison, so a key must match the
                // resolved string exactly. The first matching branch wins and the later ones are
                // not checked.
                if (key == StringResolver.Resolve(636239571))
                {
                    SetCO2(kvp.Value);
                }
                else if (key == StringResolver.Resolve(636239561))
                {
                    SetO2(kvp.Value);
                }
                else if (key == StringResolver.Resolve(636239558))
                {
                    SetPower(kvp.Value);
                }
                else if (key == StringResolver.Resolve(636239538))
                {
                    SetTemp(kvp.Value);
                }
                else if (key == StringResolver.Resolve(636239529))
                {
                    SetSpO2(kvp.Value);
                }
                else if (key == StringResolver.Resolve(636239524))
                {
                    SetPulse(kvp.Value);
                }
            }
        }
        #endregion
        #endregion
        #region Properties
        #region Identifiers
        /// <summary>
        /// Gets when the data was sampled.
        /// </summary>
        public DateTime TimeStamp => _stimeStamp;
        /// <summary>
        /// Sets when the data was sampled.
        /// </summary>
        private void SetTimeStamp(DateTime value)
        {
            _stimeStamp = value;
        }

        public DateTime PCTime => _sPCTime;
        /// <summary>
        /// Sets the PC time.
        /// </summary>
        private void SetPCTime(DateTime value)
        {
            _sPCTime = value;
        }
        /// <summary>
        /// Gets the CO2
        /// </summary>
        public double CO2 => _sco2;
        /// <summary>
        /// Sets CO2
        /// </summary>
        private void SetCO2(double value)
        {
            _sco2 = value;
        }
        /// <summary>
        /// Gets O2
        /// </summary>
        public double O2 => _so2;
        /// <summary>
        /// Sets O2
        /// </summary>
        private void SetO2(double value)
        {
            _so2 = value;
        }

        /// <summary>
        /// Gets power
        /// </summary>
        public double Power => _spower;
        /// <summary>
        /// Sets power
        /// </summary>
        private void SetPower(double value)
        {
            _spower = value;
        }

        /// <summary>
        /// Gets the temperature
        /// </summary>
        public double Temp => _stemp;
        /// <summary>
        /// Sets temp
        /// </summary>
        private void SetTemp(double value)
        {
            _stemp = value;
        }

        /// <summary>
        /// Gets SpO2
        /// </summary>
        public double SpO2 => _sspo2;
        /// <summary>
        /// Sets SpO2
        /// </summary>
        private void SetSpO2(double value)
        {
            _sspo2 = value;
        }

        /// <summary>
        /// Gets Pulse
        /// </summary>
        public double Pulse => _spulse;
        /// <summary>
        /// Sets Pulse
        /// </summary>
        private void SetPulse(double value)
        {
            _spulse = value;
        }

        /// <summary>
        /// Gets Daycount
        /// </summary>
        public int DayCount => _sdaycount;
        /// <summary>
        /// Sets Daycount
        /// </summary>
        private void SetDayCount(int value)
        {
            _sdaycount = value;
        }

        #endregion
        #endregion
    }
    #endregion
}
