namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Stores the metadata of how a the layout in which the bookmark has been placed in a workspace
    /// <para>Example: </para>
    /// <para>If you have a single sheet containing three waveform graphs stacked on-top of each other (Similiar to that of a Grid of 3,1,1)</para>
    /// <para>And you have bookmark an event in the top graph, this will then result in a time window, in which you see three graphs containing the bookmarked signal shown
    /// In such a case we want to save the layout in which the bookmarks had when it was bookmarked, so it can be viewed later under the same conditions</para>
    /// The metadata also stores the Axis scale of the Signal plots to please level of detail. <para> Example:</para>
    /// If a Bookmark was saved when having a level of detail /- 2, then even at times where you do not have much raw data availible the Y-axis 
    /// should still display the same amount as data would displayed expected for a level of detail of /- 2
    /// Important Note: this will not work same-denisity types like lincplots, in such cases you will simply see a full scale of the lincplot at the time of the bookmark
    /// </summary>
    public interface IBookmarkSignalMetaData
    {
        // <summary>
        // SignaltypeAndLabel
        // </summary>
        string SignalType{ get; set; }
        /// <summary>
        /// y-axis min
        /// </summary>
        double AxisMin { get; set; }
        /// <summary>
        /// y-axis max
        /// </summary>
        double AxisMax { get; set; }
    }
}
