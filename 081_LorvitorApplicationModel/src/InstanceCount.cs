namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// The members take the values 0 and 1 in the order shown.
    /// </summary>
    public enum InstanceCount
    {
        AllowMany,
        OnlyOne,
        Singleton = OnlyOne, // name 151's settings sheet plugin uses
        Multiple = AllowMany // name 154's report editor sheet plugin uses
    }
}
