/*
 * Combines several child progress reporters into one weighted total that is reported to the
 * IProgress<double> given at construction. AddProgress creates a Progress<double> and wraps it in
 * a PrivateProgress together with its scaling weight. Each report on a child stores that child's
 * last value and raises ProgressChanged. The hub then reports the sum of scaling times last value
 * over all children. For example, weights 0.3 and 0.7 with last values 1.0 and 0.5 give 0.3 + 0.35
 * = 0.65.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
    public class ProgressHub
    {
        public ProgressHub(IProgress<double> sourceProgress)
        {
            _sourceProgress = sourceProgress;
            _childProgressList = new List<PrivateProgress>();
        }

        /// <summary>
        /// Weights are not checked. With weights summing to 1 and children reporting values from 0
        /// to 1, the total stays between 0 and 1.
        /// </summary>
        public Progress<double> AddProgress(double scaling)
        {
            var progress = new Progress<double>();
            var childProgress = new PrivateProgress(progress, scaling);
            childProgress.ProgressChanged += OnPrivateProgressChanged;
            _childProgressList.Add(childProgress);
            return progress;
        }

        private void OnPrivateProgressChanged(object sender, EventArgs e)
        {
            // The whole weighted sum is recomputed on each child report. A child that has not
            // reported yet contributes 0, because its stored value still has the default.
            _sourceProgress.Report(_childProgressList.Sum(cp => cp.Scaling * cp.LastProgressValue));
        }

        private readonly IProgress<double> _sourceProgress;
        private readonly List<PrivateProgress> _childProgressList;

        private class PrivateProgress
        {
            public PrivateProgress(Progress<double> progress, double scaling)
            {
                Scaling = scaling;
                progress.ProgressChanged += OnProgressChanged;
            }

            public double Scaling { get; }

            /// <summary>
            /// The lock is needed because Progress&lt;double&gt; can run its handler on a
            /// thread-pool thread while the hub reads this value from another thread.
            /// </summary>
            public double LastProgressValue
            {
                get
                {
                    lock (_lastProgressValueLock)
                    {
                        return _lastProgressValue;
                    }
                }
            }

            private void OnProgressChanged(object sender, double e)
            {
                lock (_lastProgressValueLock)
                {
                    _lastProgressValue = e;
                }

                // The event is raised only after the value is stored, so the hub's sum already
                // includes this report.
                ProgressChanged?.Invoke(this, EventArgs.Empty);
            }

            public event EventHandler ProgressChanged;
            private double _lastProgressValue;
            private readonly object _lastProgressValueLock = new object();
        }
    }
}
