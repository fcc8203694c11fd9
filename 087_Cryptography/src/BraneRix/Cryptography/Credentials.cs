/*
 * Makes a time stamp string and a signature from it using a private key, and checks a received
 * stamp and signature pair. The time is read once, at construction, so Seed and Signature stay the
 * same for the object's lifetime. ConfirmSeed passes the signature and the stored key to
 * Cryptographer.DecryptRijndael and compares the result with the seed text before checking its
 * age.
 */
using System;
using System.Security.Cryptography;

namespace BraneRix.Cryptography
{
    public class Credentials
    {
        #region Fields

        private string privateKey;
        private DateTime staticTime;

        #endregion

        #region Constructors

        /// <summary>
        /// Because this constructor is internal, only code in the same assembly can create
        /// instances.
        /// </summary>
        internal Credentials(string privateKey)
        {
            this.privateKey = privateKey;
            this.staticTime = DateTime.Now;
        }

        #endregion

        #region Properties

        public string Seed
        {
            get
            {
                return staticTime.ToString("yyyy/MM/dd hh:mm:ss");
            }
        }

        public string Signature
        {
            get
            {
                return Cryptographer.EncryptRijndael(Seed, privateKey);
            }
        }

        #endregion

        #region Methods

        public bool ConfirmSeed(string seed, string encryptedSeed)
        {
            bool seedIsConfirmed = false;

            if (Cryptographer.DecryptRijndael(encryptedSeed, privateKey).CompareTo(seed) == 0)
            {
                // ParseExact uses the same format as Seed and throws a FormatException if the seed
                // text does not match it.
                DateTime originalSeedTime = DateTime.ParseExact(seed, "yyyy/MM/dd hh:mm:ss", null);
                DateTime decryptedSeedTime = DateTime.Now;

                // The difference is taken as an absolute value, so a seed up to 48 hours in the
                // future also passes; a seed stamped 50 hours ago fails.
                double hourBetweenSeeds = decryptedSeedTime > originalSeedTime ? (decryptedSeedTime - originalSeedTime).TotalHours : (originalSeedTime - decryptedSeedTime).TotalHours;
                seedIsConfirmed = hourBetweenSeeds <= 48 ? true : false;
            }

            return seedIsConfirmed;
        }

        #endregion
    }
}
