using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Actions;
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// An overview <see cref="SignalCanvas"/> that does not draw some of it's content.
    /// </summary>
    public class OverviewStudyCanvas : SignalCanvas
    {
        #region SignalCanvas Overridden Methods
        /// <summary>
        /// Initializes the <see cref="SignalCanvas"/> to use the specific parameters.
        /// </summary>
        /// <param name="signalSheet">The <see cref="ISignalSheet"/> that contains this <see cref="SignalCanvas"/>.</param>
        public override void Initialize(ISignalSheet signalSheet)
        {
            base.Initialize(signalSheet);
        }

        /// <summary>
        /// Loads the visible markers.
        /// </summary>
        /// <param name="args">
        /// Parameters describing the area to load markers for.
        /// </param>
        protected override void LoadVisibleMarkers(DrawEventArgs args)
        {
        }

        /// <summary>
        /// Gets a value indicating whether HScroll bar is enabled.
        /// </summary>
        /// <value>
        /// Overridden to always return false..
        /// </value>
        public override bool HScrollEnabled
        {
            // The overview shows no horizontal scroll bar.
            get { return false; }
        }

        protected override void AddLayers() {
            base.AddLayers();
        }

        #endregion
    }
}
