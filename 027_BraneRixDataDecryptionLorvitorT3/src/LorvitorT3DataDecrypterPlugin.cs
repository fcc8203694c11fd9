using System;
using BraneRix.ComponentModel;
using BraneRix.DataDecryption.LorvitorT3DataDecryption;

namespace BraneRix.DataDecryption.LorvitorT3DataDecryption
{
    /// <summary>
    /// The DataDecrypter plugin is used to create actual data decrypter
    /// object that performs decrypting the data.
    /// </summary>
    public class LorvitorT3DataDecrypterPlugin : DataDecrypterPlugin
    {
        #region Constructor

        /// <summary>
        /// Default Constructor for LorvitorT3DataDecrypterPlugin
        /// </summary>
        public LorvitorT3DataDecrypterPlugin()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method returns a data decrypter object that can be used
        /// for decrypting incoming Packets.
        /// </summary>
        /// <param name="vendorID"> String, Vendor ID for Instrument data stream</param>
        /// <param name="method"> Integer, decription method used.</param>
        /// <returns>IDataDecrypter</returns>
        public override IDataDecrypter CreateDataDecrypter( string vendorID, int method )
        {
            return new LorvitorT3DataDecrypter( method, vendorID );
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Identifier string of the Data Decrypter's Data Decrypter Plugin
        /// </summary>
        public override string ID
        {
            get
            {
                return @"T3_Decrypter";
            }
        }

        /// <summary>
        /// Name of the Data Decrypter's Data Decrypter
        /// </summary>
        public override string Name
        {
            get
            {
                return @"SydaTor LorviTor T3 Data Decrypter";
            }
        }

        /// <summary>
        /// Version of the Data Decrypter's Data Decrypter
        /// </summary>
        public override Version Version
        {
            get
            {
                return new Version( 1, 0, 0 );
            }
        }

        #endregion
    }
}
