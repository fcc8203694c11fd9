namespace BraneRix.UI.Core.Polygons
{
    #region Using directives


    #endregion

    /// <summary>
    /// The notifyer for the DoWork method.
    /// </summary>
    /// <param name="sender">The sender of the notification.</param>
    /// <param name="item">The CacheWorkItem item that needs to be processed.</param>
    public delegate void DoPolygonWork(object sender, CacheWorkItem item);

    /// <summary>
    /// The notifyer for the DoWork method.
    /// </summary>
    /// <param name="sender">The sender of the notification.</param>
    /// <param name="item">The CacheWorkItemF item that needs to be processed.</param>
    public delegate void DoPolygonWorkF(object sender, CacheWorkItemF item);
}
