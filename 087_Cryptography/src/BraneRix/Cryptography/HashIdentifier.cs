namespace BraneRix.Cryptography
{
    public class HashIdentifier
    {
        /// <summary>
        /// 160-bit hash (1.3.14.3.2.26)
        /// </summary>
        public const string SHA1 = "1.3.14.3.2.26";
        /// <summary>
        /// 128-bit hash (1.2.840.113549.2.5)
        /// </summary>
        public const string MD5 = "1.2.840.113549.2.5";

        /// <summary>
        /// Private constructor to disallow the creation of instances of
        /// HashIdentifier.
        /// </summary>
        private HashIdentifier()
        {
        }
    }
}
