namespace BraneRix.UI.Core.Polygons
{
    #region Using directives

    using Lorvitor.ComponentModel.UI;

    #endregion

    /// <summary>
    /// Contract for a class that owns this class and knows how to distribute its results.
    /// </summary>
    public interface IPolygonCacheOwner
    {
        /// <summary>
        /// Updates a part of the Polygon cache with new results.
        /// </summary>
        /// <param name="part">The part to update.</param>
        void UpdatePart(PolygonPart part);

        /// <summary>
        /// Gets the notification class that is responsible for determining when all asynchronous work has been done.
        /// </summary>
        INotifyAsynchWorkDone NotifyAsyncWorkDone { get;}
    }
}
