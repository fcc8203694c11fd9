/*
 * Splits the named periods of a template into one recording period per day, computing them lazily
 * and caching them until Update clears the cache. DayPeriods calls EnsureDayPeriods, which first
 * uses EnsureContent to build statistics, keep only valid signals, and take the content of the
 * template's named periods. Content spanning at most one day yields a single period labelled with
 * sequence -1; otherwise each day is cut to the content and numbered from 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Periods;
using ComponentModelExtensions=Lorvitor.ComponentModel.Extensions;

namespace BraneRix.Statistics.Periods
{
    using Periods = Lorvitor.ComponentModel.Periods;

    public class DynamicPeriodContents
    {
        private Periods content;
        private RecordingPeriod[] dayPeriods;
        private readonly Func<IStatistics> createStatistics;

        public DynamicPeriodContents(NamedPeriodTemplate template, NamedPeriodTemplateGroup parent,
                                     Func<IStatistics> createStatistics)
        {
            Parent = parent;
            Template = template;
            this.createStatistics = createStatistics;
        }

        public NamedPeriodTemplateGroup Parent { get; private set; }

        public NamedPeriodTemplate Template { get; private set; }

        /// <summary>Contents that marker changes update (the template depends on marker types).</summary>
        public bool IsUpdatee => Template.Dependencies.Length > 0;

        /// <summary>The number of day periods.</summary>
        public int Count => DayPeriods.Length;

        /// <summary>
        /// Computed on first access and cached; after Update the next access rebuilds both content
        /// and day periods.
        /// </summary>
        public RecordingPeriod[] DayPeriods => dayPeriods ?? (dayPeriods = EnsureDayPeriods());

        private RecordingPeriod[] EnsureDayPeriods()
        {
            EnsureContent();
            List<RecordingPeriod> periods = new List<RecordingPeriod>();
            Periods dynamicPeriods = new Periods();
            foreach (Period day in Days.From(content))
            {
                dynamicPeriods.Add(day);
            }
            // With zero or one day, a single dynamic period over the whole enclosing content is
            // built, using sequence -1 for label and definition.
            if (dynamicPeriods.Count <= 1)
            {
                periods.Add(RecordingPeriod.Dynamic(content.Enclosing, Template.GetLabel(-1), Template.GetDefinition(-1)));
                return periods.ToArray();
            }
            int sequence = 1;
            // Each day is intersected with the content and narrowed to its enclosing span; three
            // days give sequences 1, 2 and 3.
            foreach (var onePeriod in dynamicPeriods.Select(RestrictToPeriods))
            {
                periods.Add(RecordingPeriod.Dynamic(onePeriod, Template.GetLabel(sequence), Template.GetDefinition(sequence)));
                sequence++;
            }
            return periods.ToArray();
        }

        public void Update() {
            // Both caches are cleared, so the next rebuild of day periods cannot reuse old
            // content.
            content = null;
            dayPeriods = null;
        }

        private void EnsureContent() {
            if (content == null) {
                // createStatistics runs again on every rebuild after Update, not once per
                // instance.
                IStatistics stats = createStatistics().WhereSignalsAreValid();
                content = stats[Template.Named].Periods.Content;
            }
        }

        private Period RestrictToPeriods(Period period) => (period & content).Enclosing;
    }
}
