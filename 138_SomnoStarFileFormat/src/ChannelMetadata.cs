/// <summary>
/// Plain mutable record of a channel's title, identifier, depth, level, comment and notes. There is
/// no constructor, so the strings start as null and the integers as 0 until a caller sets them.
/// </summary>
internal sealed class ChannelMetadata
{
    private string title;
    private int identifier;
    private int depth;
    private int level;
    private string comment;
    private string notes;

    public string Title { get { return title; } set { title = value; } }

    public int Identifier { get { return identifier; } set { identifier = value; } }

    public int Depth { get { return depth; } set { depth = value; } }

    public int Level { get { return level; } set { level = value; } }

    public string Comment { get { return comment; } set { comment = value; } }

    public string Notes { get { return notes; } set { notes = value; } }
}
