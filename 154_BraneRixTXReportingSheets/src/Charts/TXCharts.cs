/*
 * Keeps a fixed set of chart instances, created once in the constructor, and offers them sorted
 * for display, as a list of categories, or looked up by label. CollectionChanged is raised only
 * when a caller invokes NotifyCustomChartCollectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.TXReportingSheets.Charts
{
    public class TXCharts
    {
        private readonly List<TXChart> _charts;
        public event EventHandler CollectionChanged;

        public TXCharts()
        {
            // Each chart is a single instance, so any state a chart keeps is shared by every use
            // through this collection.
            _charts = new List<TXChart>
                               {
                                   new LineChart(),
                                   new HypnogramChart(),
                                   new HypnodensityChart(),
                                   new SleepStagesBarChart(),
                                   new PositionChart(),
                                   new DataChart(),
                                   new MarkersBarChart(),
                                   new SeverityIndicatorChart(),
                                   new SpectogramChart(),
                                   new BookmarkChart(),
                                   new PapSequenceChart(),
                                   new SingleBodySourceChart(),
                                   new SleepStagesDoughnutChart(),
                                   new ColorCodedAHILabel(),
                                   new ColorCodedODILabel(),
                                   new ColorCodedSnoringIndexLabel(),
                                   new ColorCodedPLMSIndex(),
                                   new ColorCodedAHI4PercentLabel(),
                                   new CumulativePressureChart()
                               };
        }

        public IEnumerable<TXChart> Items
        {
            get
            {
                // Sorts a copy by Category, then by Label; the ordering is deferred until the
                // result is enumerated.
                List<TXChart> sorted = new List<TXChart>();
                sorted.AddRange(_charts);
                return sorted.OrderBy(x => x.Category).ThenBy(x => x.Label);
            }
        }

        public string[] Categories
        {
            get
            {
                // Adds one entry per chart, so a category shared by several charts appears that
                // many times in the sorted array.
                List<string> categories = new List<string>();

                foreach (TXChart chart in _charts)
                {
                    categories.Add(chart.Category);
                }
                return categories.OrderBy(x => x).ToArray();
            }
        }

        /// <summary>
        /// Returns the first chart, in constructor order, whose Matches accepts the label, or null
        /// when none does.
        /// </summary>
        public TXChart FindChart(string label)
        {
            foreach (TXChart chart in _charts)
            {
                if (chart.Matches(label))
                {
                    return chart;
                }
            }
            return null;
        }

        public void NotifyCustomChartCollectionChanged()
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, EventArgs.Empty);
            }
        }

        
    }
}
