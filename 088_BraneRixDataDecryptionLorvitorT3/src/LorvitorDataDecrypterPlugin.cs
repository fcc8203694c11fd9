/*
 * Supplies a data-decrypter plugin with a fixed ID, display name and version 1.0.0. On request it
 * builds a T3 decrypter for a given vendor and method.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataDecryption.LorvitorT3DataDecryption
{
    public class LorvitorDataDecrypterPlugin : DataDecrypterPlugin
    {
        #region constructor
        public LorvitorDataDecrypterPlugin()
            : base()
        {
        }
        #endregion

        #region Public members
        public override IDataDecrypter CreateDataDecrypter(string vendorID, int method)
        {
            // The decrypter's constructor takes the method first, then the vendor ID. It validates
            // the licence and loads the vendor key there, so this call may throw LicenseException.
            return new LorvitorT3DataDecrypter(method, vendorID);
        }

        public override string ID
        {
            get { return "LORVITOR_T3_DATA_DECRYPT"; }
        }

        public override string Name
        {
            get { return "T3 Decryption Plugin"; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }
        #endregion
    }

}
