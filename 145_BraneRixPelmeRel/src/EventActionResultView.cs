/*
 * A result view that adds nothing of its own. Clear and Dispose are empty overrides, so it holds
 * no state and releases nothing.
 */
using System;

namespace BraneRix.PelmeRel
{
    internal class EventActionResultView : ResultView
    {
        public EventActionResultView(SleepPlotInfo info, int height)
            : base(info, height)
        {
        }

        #region IDisposable Members

        public override void Clear()
        {
           
        }

        public override void Dispose()
        {
            
        }
        #endregion
    }
}
