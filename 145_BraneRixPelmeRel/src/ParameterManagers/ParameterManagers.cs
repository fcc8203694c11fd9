/*
 * Builds and owns a fixed registry of parameter managers, grouped by ParameterCategory in a
 * SortedDictionary, so iteration follows the enum's underlying values rather than insertion order.
 * CalculateAll runs every manager against one SleepPlotInfo and collects their update results.
 * SetEnabled toggles every manager that shares a combobox id. GetKeys and GetByKey expose the
 * categories, and one manager per combobox id, for building selection lists. The dictionary is
 * filled once in the constructor and only read afterwards, so every call works on the same manager
 * instances and their cached state.
 */
using System.Collections.Generic;
using System.Linq;
using BraneRix.PelmeRel.ParameterManagers.Audio;
using BraneRix.PelmeRel.ParameterManagers.CO2;
using BraneRix.PelmeRel.ParameterManagers.Oximetry.Desat;
using BraneRix.PelmeRel.ParameterManagers.Oximetry.Pulse;
using BraneRix.PelmeRel.ParameterManagers.Other;
using BraneRix.PelmeRel.ParameterManagers.PLMS;
using BraneRix.PelmeRel.ParameterManagers.Respiratory;
using BraneRix.PelmeRel.ParameterManagers.Sleep;
using BraneRix.PelmeRel.ParameterManagers.SignalQuality;

namespace BraneRix.PelmeRel.ParameterManagers
{
    public class ParameterManagers
    {
        /// <summary>
        /// Maps each category to its managers. The same manager objects are reused for every
        /// calculation, so per-manager state such as cached tooltips carries over between calls.
        /// </summary>
        private readonly SortedDictionary<ParameterCategory, List<IParameterManager>> _managersDict;

        public ParameterManagers()
        {
            _managersDict = GetAll();
        }

        /// <summary>
        /// Results are gathered eagerly into one list: category by category in sorted key order,
        /// and within a category in registration order. An exception escaping a manager's Calculate
        /// would leave this loop and discard the results gathered so far.
        /// </summary>
        public IEnumerable<ParameterUpdateResult> CalculateAll(SleepPlotInfo info)
        {
            var values = new List<ParameterUpdateResult>();
            foreach (ParameterCategory category in _managersDict.Keys)
                values.AddRange(_managersDict[category].Select(manager => manager.Calculate(info)));
            return values;
        }

        public void SetEnabled(string identifier, bool enabled)
        {
            // Matching uses only the first element of ComboboxIdentifier. Passing
            // "SignalIndicators" therefore switches all four signal-quality managers shown here at
            // once. An identifier with no match changes nothing.
            foreach (IParameterManager manager in _managersDict.Values.SelectMany(managers => managers.Where(m => m.ComboboxIdentifier.Item1 == identifier)))
            {
                manager.SetEnabled(enabled);
            }
        }

        public List<ParameterCategory> GetKeys()
        {
            // Returns a new list of the categories in sorted order, so callers can change it
            // without touching the registry.
            return _managersDict.Keys.ToList();
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unregistered category. Only the first
        /// manager for each combobox id is kept. For Indicator, SpO2QualityParameterManager stays
        /// and the Airflow, Abdomen and Thorax managers, which share "SignalIndicators", are
        /// skipped, so the four show as one entry.
        /// </summary>
        public List<IParameterManager> GetByKey(ParameterCategory category)
        {
            var managers = new List<IParameterManager>();

            foreach (IParameterManager parameter in _managersDict[category])
            {
                // All is true only when no kept manager already has this id. A duplicate makes it
                // false and moves on to the next manager.
                if (!managers.All(i => i.ComboboxIdentifier.Item1 != parameter.ComboboxIdentifier.Item1)) continue;

                managers.Add(parameter);
            }

            return managers;
        }

        /// <summary>
        /// Creates one instance of each manager. Order within a list sets calculation order and
        /// decides which manager survives the deduplication in GetByKey.
        /// </summary>
        private static SortedDictionary<ParameterCategory, List<IParameterManager>> GetAll()
        {
            return new SortedDictionary<ParameterCategory, List<IParameterManager>>
            {
                {
                    ParameterCategory.Sleep, new List<IParameterManager>
                    {
                        new ArousalIndexParameterManager(),
                        new SleepLatencyParameterManager(),
                        new REMLatencyParameterManager()
                    }
                },
                {
                    ParameterCategory.Respiratory, new List<IParameterManager>
                    {
                        new AHIParameterManager(),
                        new AIParameterManager(),
                        new HIParameterManager(),
                        new AHILateralParameterManager(),
                        new AHISupineParameterManager(),
                        new AHIRemParameterManager(),
                        new AHINonRemParameterManager(),
                        new CAIParameterManager(),
                        new RDIParameterManager()
                    }
                },
                {
                    ParameterCategory.Oximetry, new List<IParameterManager>
                    {
                        new ODIParameterManager(),
                        new MinDesatParameterManager(),
                        new Oximetry.Desat.AverageDesatParameterManager(),
                        new MinPulseParameterManager(),
                        new Oximetry.Pulse.MaxPulseParameterManager(),
                        new Oximetry.Pulse.AveragePulseParameterManager(),
                        new Oximetry.HypoxicBurdenParameterManager()
                    }
                },
                {
                    ParameterCategory.Audio, new List<IParameterManager>
                    {
                        new SnorePercentageParameterManager(),
                        new AverageDbParameterManager()
                    }
                },
                {
                    ParameterCategory.Other, new List<IParameterManager>
                    {
                        new PLMSParameterManager(),
                        new FlowLimitationParameterManager()
                    }
                },
                {
                    ParameterCategory.CO2, new List<IParameterManager>
                    {
                        new MaxCO2ParameterManager(), 
                        new AverageCO2ParameterManager()
                    }
                },
                {
                    ParameterCategory.Indicator, new List<IParameterManager>
                    {
                        new SpO2QualityParameterManager(),
                        new AirflowParameterManager(),
                        new AbdomenQualityParameterManager(),
                        new ThoraxQualityParameterManager()
                    }
                }
            };
        }
    }
}
