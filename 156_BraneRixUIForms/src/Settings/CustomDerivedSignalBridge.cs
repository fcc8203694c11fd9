/*
 * Builds one plugin-created derived signal for each input signal, and keeps per-plugin property
 * settings so they carry over when the plugin is swapped out and later chosen again. Setting
 * InputSignals or Plugin rebuilds the derived list through CreateCustomDerivedSignals. Each
 * rebuild applies the current epoch size and any properties cached under the plugin's ID. The
 * Plugin setter then caches the outgoing plugin's properties. RestoreAll and Restore drop cached
 * entries so later rebuilds use the plugin's own defaults. EpochSize must be set before a rebuild
 * to take effect, since its setter rebuilds nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Settings
{
    public class CustomDerivedSignalBridge
    {
        ICustomDerivedSignalPlugin _plugin;
        bool _fixedEpochSize;
        bool _synchronizeEpocs;

        public ICustomDerivedSignalPlugin Plugin
        {
            get => _plugin;
            set
            {
                // Copy taken before the rebuild clears _customDerivedSignals, so the outgoing
                // signals can still be read afterwards.
                var signals = new List<ISignal>(_customDerivedSignals);
                var oldPlugin = _plugin;

                _plugin = value;

                // If the rebuild throws, the exception leaves the setter here and the outgoing
                // plugin's properties are not cached; signals created before the failure stay in
                // the list.
                CreateCustomDerivedSignals();

                if (oldPlugin != null && signals.Count > 0 && signals[0] is ICustomDerivedSignal)
                {
                    // Only the first signal's properties are kept, standing for every signal of
                    // that plugin; a later entry for the same ID replaces the earlier one.
                    _oldPluginStates[oldPlugin.ID] = ((ICustomDerivedSignal)signals[0]).Properties;
                }
            }
        }

        public ISignal[] InputSignals
        {
            get => _inputSignals.ToArray();
            set
            {
                if (value != null)
                {
                    _inputSignals.Clear();
                    _inputSignals.AddRange(value);
                    CreateCustomDerivedSignals();
                }
            }
        }

        /// <summary>
        /// The setter replaces the list as given without a rebuild, and null is ignored.
        /// </summary>
        public ISignal[] CustomDerivedSignals
        {
            get => _customDerivedSignals.ToArray();
            set
            {
                if (value != null)
                {
                    _customDerivedSignals.Clear();
                    _customDerivedSignals.AddRange(value);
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
        /// With no inputs or no plugin, the existing list is left untouched. Each input yields one
        /// CreateSignal call, and the input itself is used only for its label in error text. Null
        /// results are skipped, so the list can be shorter than the inputs. Failures are gathered
        /// and thrown once after the loop: with three inputs where the second throws, two signals
        /// remain and the message has one failure line.
        /// </summary>
        void CreateCustomDerivedSignals()
        {
            if (_inputSignals.Count > 0 && _plugin != null)
            {
                _customDerivedSignals.Clear();
                var sb = new StringBuilder();

                foreach (var ipSignal in _inputSignals)
                {
                    try
                    {
                        var signal = _plugin.CreateSignal();
                        if (signal != null)
                        {
                            if (signal is IEpochSignal epochSignal)
                            {
                                epochSignal.EpochDuration = _epochSize;
                            }

                            if (signal is ICustomDerivedSignal && _oldPluginStates.ContainsKey(_plugin.ID))
                            {
                                ((ICustomDerivedSignal)signal).Properties = _oldPluginStates[_plugin.ID];
                            }

                            _customDerivedSignals.Add(signal);
                        }
                    }
                    catch (Exception)
                    {
                        sb.AppendLine(string.Format(Strings.DerivedSignalFailure, ipSignal.Info.Label));
                    }
                }

                if (sb.ToString().Trim() != string.Empty)
                {
                    throw new Exception(Strings.DerivedFailure + "\r\n" + sb.ToString().Trim());
                }
            }
        }

        public TimeSpan EpochSize
        {
            get => _epochSize;
            set => _epochSize = value;
        }

        public bool SynchronizeToScoringEpochs
        {
            get => _synchronizeEpocs;
            set => _synchronizeEpocs = value;
        }

        public bool FixedEpochSize
        {
            get => _fixedEpochSize;
            set => _fixedEpochSize = value;
        }

        /// <summary>
        /// The default holds four types; the setter stores a value only while the current array is
        /// non-null.
        /// </summary>
        public DeriveType[] DerivedTypes
        {
            get => _derivedTypes;
            set
            {
                if (_derivedTypes != null)
                {
                    _derivedTypes = value;
                }
            }
        }

        public bool HasDerivedType(DeriveType type)
        {
            foreach (var check in _derivedTypes)
            {
                if (check == type)
                {
                    return true;
                }
            }
            return false;
        }

        internal bool HasCachedID(string id)
        {
            return _oldPluginStates.ContainsKey(id);
        }

        readonly List<ISignal> _inputSignals = new List<ISignal>();
        readonly List<ISignal> _customDerivedSignals = new List<ISignal>();

        TimeSpan _epochSize = TimeSpan.Zero;

        DeriveType[] _derivedTypes = new DeriveType[] { DeriveType.Filter, DeriveType.Analysis, DeriveType.PointByPoint, DeriveType.Integration };

        /// <summary>
        /// Keyed by plugin ID; filled by the Plugin setter, read during rebuilds, emptied by
        /// RestoreAll and Restore.
        /// </summary>
        Dictionary<string, PropertyBag> _oldPluginStates = new Dictionary<string, PropertyBag>();
    }
}
