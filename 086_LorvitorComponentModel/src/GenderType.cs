/*
 * Male is 0, Female 1 and Unknown 2; NotSet and Unspecified equal Unknown, and Nonbinary follows
 * as 3.
 */
namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Gender types
    /// </summary>
    public enum GenderType
    {
        Male,
        Female,
        Unknown,
        NotSet = Unknown,
        Unspecified = Unknown,
        Nonbinary
    }
}
