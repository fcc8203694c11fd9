namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Gender types
    /// </summary>
    public enum GenderType
    {
        /// <summary>
        /// Unknown is 2; the default 0 is Male.
        /// </summary>
        Male,
        Female,
        Unknown,
        NotSet = Unknown, // 140's subject page: no gender chosen
        Unspecified = Unknown, // 144's subject page: no gender chosen
        Nonbinary // 020's SubjectInfo reads and writes it (stored by name)
    }
}
