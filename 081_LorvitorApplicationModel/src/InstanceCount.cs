/*
 * Two instance policies, AllowMany as 0 and OnlyOne as 1; the aliases reuse those two values.
 */
namespace Lorvitor.ApplicationModel
{
    public enum InstanceCount
    {
        AllowMany,
        OnlyOne,
        Singleton = OnlyOne,
        Multiple = AllowMany,
        Single = OnlyOne
    }
}
