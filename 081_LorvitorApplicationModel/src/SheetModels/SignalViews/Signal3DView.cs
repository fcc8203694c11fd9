/*
 * Extends the signal view model with a Z axis, a colour map index and major grid lines for 3D
 * views, copying these from an ISignal3DView and back to it.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel.SheetModels.SignalViews
{
    [Serializable]
    public class Signal3DView : SignalView
    {
        public Signal3DView()
        {
        }

        public Signal3DView(ISignal3DView source)
            : base(source)
        {
            ZAxisUnit = source.ZAxisUnit;
            ZAxisHigh = source.ZAxisHigh;
            ZAxisLow = source.ZAxisLow;
            ColorMapIndex = source.Colormap;
            ShowMajorGridLines = source.ShowMajorGridLines;
        }

        /// <summary>
        /// Applies the base settings first. The cast throws if the view is not a 3D view.
        /// </summary>
        protected override void Restore(ISignalView view)
        {
            base.Restore(view);

            var view3D = (ISignal3DView) view;
            view3D.SetZAxisLowHigh(ZAxisLow, ZAxisHigh);
            view3D.ZAxisUnit = ZAxisUnit;
            view3D.Colormap = ColorMapIndex;
            view3D.ShowMajorGridLines = ShowMajorGridLines;
        }

        /// <summary>
        /// Looks up an existing recording signal by type instead of creating one, so
        /// useStrictTyping is ignored.
        /// </summary>
        protected override ISignal CreateSignal(IWorkspace workspace, bool useStrictTyping)
        {
            return workspace.Recording.Signals[SignalType];
        }

        public double ZAxisLow { get; set; }

        public double ZAxisHigh { get; set; } = 25;

        public string ZAxisUnit { get; set; } = String.Empty;

        public int ColorMapIndex { get; set; }

        public bool ShowMajorGridLines { get; set; } = true;
    }
}
