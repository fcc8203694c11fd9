namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// A field containing a template description used when saving a bookmark.
    /// This serialized template has the name and layout
    /// <para>Serialized byte[] layout is stored in a binary type FORMAT</para>
    ///  <para>Important Note: binary XXXX serialization format was chosen for its minimal size, and the reason for not using a fileformat is limitations in ClearCanvas</para>
    ///  This is becaue the the Serialized data  ends up being stored in the database as a Blob, and when a large number of  Bookmarks are added
    ///  The database contains the file table XXXX which stores the size used by each blob, the filesize XXXX XXXX and number of files XXXX
    /// </summary>
    public interface IBookmarkTemplateDescription
    {
        /// <summary>
        /// Field containing serialized serialized template description
        /// </summary>
        byte[] Blob { get; set; }

        /// <summary>
        /// Name of the template being used
        /// </summary>
        string Name { get; set; }
    }
}
