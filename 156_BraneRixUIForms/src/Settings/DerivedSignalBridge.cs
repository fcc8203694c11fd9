/*
 * Turns the input signals picked in the wizard into derived signals by asking the current plugin
 * for one new signal per input. Setting Plugin or InputSignals rebuilds the derived list. When the
 * plugin is replaced, the Properties of the first derived signal made by the outgoing plugin are
 * cached under that plugin's ID. Any later signal made by a plugin with the same ID receives them.
 * Restore and RestoreAll drop entries from this cache. Epoch size is copied into epoch signals
 * only when they are created.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.UI.Forms.Settings
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class DerivedSignalBridge
    {
        private IDerivedSignalPlugin _plugin;
        List<ISignal> _inputSignals = new List<ISignal>();
        List<ISignal> _derivedSignals = new List<ISignal>();
        private TimeSpan _epochSize = TimeSpan.FromSeconds(0);
		DeriveType[] _derivedTypes = new[] { DeriveType.ConsensusScoring, DeriveType.ManualScoring, DeriveType.ScoringSubset, DeriveType.StatisticalCalculation };
		private bool _fixedEpochSize;
		private bool _synchronizeEpocs;
        /// <summary>
        /// Keyed by plugin ID. Holds the properties to hand to newly created signals of that
        /// plugin.
        /// </summary>
        Dictionary<string, PropertyBag> _oldPluginStates = new Dictionary<string, PropertyBag>();

        public IDerivedSignalPlugin Plugin
        {
            get { return _plugin; }
            set
            {
				// Copied before the rebuild, because CreateDerivedSignals clears _derivedSignals
				// and the outgoing plugin's signals would otherwise be lost.
				var ss = new List<ISignal>(_derivedSignals);
                var op = _plugin;
                _plugin = value;
                CreateDerivedSignals();

                // The cache is written after the rebuild. Re-setting a plugin with the same ID
                // therefore builds from the state cached earlier, not from the signals it just
                // replaced. If the rebuild throws, nothing is cached, but _plugin has already
                // changed.
                if (op != null && ss.Count > 0 && ss[0] is IDerivedSignal)
                {
                    _oldPluginStates[op.ID] = ((IDerivedSignal)ss[0]).Properties;
                }
            }
        }

        public ISignal[] InputSignals
        {
            get
            {
                return _inputSignals.ToArray();
            }
            set
            {
                // A null assignment is ignored. Every other assignment rebuilds and may throw the
                // aggregated failure exception.
                if (value != null)
                {
                    _inputSignals.Clear();
                    _inputSignals.AddRange(value);
                    CreateDerivedSignals();
                }
            }
        }

        public ISignal[] DerivedSignals
        {
            get
            {
                return _derivedSignals.ToArray();
            }
            set
            {
                // Replaces the list directly, with no rebuild and no change to the cache.
                if (value != null)
                {
                    _derivedSignals.Clear();
                    _derivedSignals.AddRange(value);
                }
            }
        }

        public void RestoreAll()
        {
            _oldPluginStates.Clear();
        }

        public void Restore(string id)
        {
            if (_oldPluginStates.ContainsKey(id))
            {
                _oldPluginStates.Remove(id);
            }
        }

        /// <summary>
        /// Runs only when there is at least one input and a plugin; otherwise the current derived
        /// list is left as it is. The input signal is not passed to the plugin and serves only to
        /// label failures. A null result is skipped, so there can be fewer derived signals than
        /// inputs. Failures are collected and thrown as one exception after the loop, and signals
        /// created before that stay in the list.
        /// </summary>
        private void CreateDerivedSignals()
        {
            if (_inputSignals.Count > 0 && Plugin != null)
            {
                _derivedSignals.Clear();

                var errors = new StringBuilder();

                foreach (var ds in _inputSignals)
                {
                    try
                    {
                        var nds = _plugin.CreateSignal();

						if (nds != null)
						{
							if (nds is IEpochSignal)
							{
								((IEpochSignal)nds).EpochDuration = _epochSize;
							}

							if (nds is IDerivedSignal && _oldPluginStates.ContainsKey(_plugin.ID))
							{
								((IDerivedSignal)nds).Properties = _oldPluginStates[_plugin.ID];
							}

							_derivedSignals.Add(nds);
						}
                    }
                    catch (Exception)
                    {
						errors.AppendLine(String.Format(Strings.DerivedSignalFailure, ds.Label));
                    }
                }

                // Trim keeps the check, and the message, free of the trailing newline left by
                // AppendLine.
                if (!String.IsNullOrEmpty(errors.ToString().Trim()))
                {
                    throw new Exception(Strings.DerivedFailure + "\r\n" + errors.ToString().Trim());
                }
            }
        }

        public TimeSpan EpochSize
        {
            get { return _epochSize; }
            set { _epochSize = value; }
        }

		public bool SynchronizeToScoringEpochs
		{
			get { return _synchronizeEpocs; }
			set { _synchronizeEpocs = value; }
		}

		public bool FixedEpochSize
		{
			get { return _fixedEpochSize; }
			set { _fixedEpochSize = value; }
		}

        public DeriveType[] DerivedTypes
        {
            get { return _derivedTypes; }
            set { if (_derivedTypes != null) _derivedTypes = value; }
        }

        /// <summary>
        /// Linear scan over _derivedTypes; returns false when the type is absent.
        /// </summary>
        public bool HasDerivedType(DeriveType type)
        {
            foreach (DeriveType t in _derivedTypes)
            {
                if (t == type) return true;
            }
            return false;
        }

        /// <summary>
        /// True once a plugin with this ID has been swapped out and its state not yet removed by
        /// Restore or RestoreAll.
        /// </summary>
        internal bool HasCachedID(string id)
        {
            return _oldPluginStates.ContainsKey(id);
        }
    }

}
