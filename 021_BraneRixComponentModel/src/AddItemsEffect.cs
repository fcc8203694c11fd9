namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The drag effects to be used in AddItems.
    /// </summary>
    public enum AddItemsEffect
    {
        /// <summary>
        /// The item(s) will not be added. It should produce no effect on the item sources.
        /// </summary>
        None,

        /// <summary>
        /// The item(s) will be copied. If this behavior is chosen, the 
        /// original item(s) should remain in the item sand only the copy 
        /// should be added to the target item sheet.
        /// </summary>
        Copy,

        /// <summary>
        /// The item(s) will be copied and the original removed, much akin to 
        /// a cut/paste action. It should _NOT_ leave simple references to 
        /// items, but should actually change the ownership of the added item(s).
        /// </summary>
        Move,

        /// <summary>
        /// Simple reference added to the target item sheet. Does NOT add the 
        /// actual item at all. The original ownership is not changed.
        /// </summary>
        Link
    }
}
