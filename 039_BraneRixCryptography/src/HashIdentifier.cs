/*
 * Holds the dotted object identifiers of the SHA-1 and MD5 hash algorithms; the private
 * constructor prevents instances, so the class is used only for its constants.
 */
namespace BraneRix.Cryptography
{
	public class HashIdentifier
	{
		public const string SHA1 = "1.3.14.3.2.26";
		public const string MD5 = "1.2.840.113549.2.5";

		private HashIdentifier ()
		{
		}
	}
}
