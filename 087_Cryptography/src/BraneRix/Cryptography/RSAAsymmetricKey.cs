/*
 * Holds key material as two strings, an exponent and a modulus, and groups two such keys that
 * share one modulus into a pair. Values are stored exactly as given, without parsing or checks,
 * and the setters are private, so only the constructors can set them.
 */
namespace BraneRix.Cryptography
{
    public class SimpleAsymmetricKey
    {
        private string exponent;
        private string modulus;

        public SimpleAsymmetricKey(string exponent, string modulus)
        {
            setExponent(exponent);
            setModulus(modulus);
        }

        public string Exponent
        {
            get
            {
                return this.exponent;
            }
        }

        /// <summary>
        /// Because this setter is private, a key cannot be changed once it is constructed.
        /// </summary>
        private void setExponent(string value)
        {
            this.exponent = value;
        }

        public string Modulus
        {
            get
            {
                return this.modulus;
            }
        }

        private void setModulus(string value)
        {
            this.modulus = value;
        }
    }

    public class SimpleAsymmetricKeyPair
    {
        private SimpleAsymmetricKey privateKey;
        private SimpleAsymmetricKey publicKey;

        /// <summary>
        /// The first argument together with the third becomes Private, and the second together with
        /// the third becomes Public, so both keys share the same modulus string.
        /// </summary>
        public SimpleAsymmetricKeyPair(string e, string d, string n)
        {
            this.privateKey = new SimpleAsymmetricKey(e, n);
            this.publicKey = new SimpleAsymmetricKey(d, n);
        }

        public SimpleAsymmetricKey Private
        {
            get
            {
                return this.privateKey;
            }
        }

        public SimpleAsymmetricKey Public
        {
            get
            {
                return this.publicKey;
            }
        }
    }
}
