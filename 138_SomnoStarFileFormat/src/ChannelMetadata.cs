/// <summary>
/// No constructor sets defaults, so strings start null and ints start at 0. ChannelDescriptor
/// starts with empty strings and -1 instead.
/// </summary>
internal sealed class ChannelMetadata
{
    private string title;
    private int identifier;
    private int depth;
    private int level;
    private string comment;
    private string notes;

    public string Title() { return title; }
    public void Title(string value) { title = value; }

    public int Identifier() { return identifier; }
    public void Identifier(int value) { identifier = value; }

    public int Depth() { return depth; }
    public void Depth(int value) { depth = value; }

    public int Level() { return level; }
    public void Level(int value) { level = value; }

    public string Comment() { return comment; }
    public void Comment(string value) { comment = value; }

    public string Notes() { return notes; }
    public void Notes(string value) { notes = value; }
}
