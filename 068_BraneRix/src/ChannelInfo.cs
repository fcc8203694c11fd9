/// <summary>
/// Plain holder pairing a channel id with a name and a label, all freely settable.
/// </summary>
sealed class ChannelInfo
{
    long channelId;
    string name;
    string label;

    public long ChannelId
    {
        get { return channelId; }
        set { channelId = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public string Label
    {
        get { return label; }
        set { label = value; }
    }

}
