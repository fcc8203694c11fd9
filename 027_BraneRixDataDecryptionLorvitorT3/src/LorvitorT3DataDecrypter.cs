using System;
using System.ComponentModel;
using BraneRix.ComponentModel;
using System.Runtime.CompilerServices;
using BraneRix.Licensing;
using BraneRix.DataDecryption.LorvitorT3DataDecryption;

namespace BraneRix.DataDecryption.LorvitorT3DataDecryption
{
    [LicenseProvider( typeof( BasicLicenseProvider ) )]
    [OptionRange( "31D66B43-0307-4B9D-8CD5-E293AAB83285", 1000, 1009 )]
    public class LorvitorT3DataDecrypter : IDataDecrypter, IDisposable
    {
        private int decryptIndex;

        private byte[] decryptionKey;

        private License license;
        private int method;

        #region Constructor, Destructor, and Finalizer

        /// <summary>
        /// Constructor:  Create a <b>LorvitorT3DataDecrypter</b>
        /// </summary>
        /// <param name="method">(Binary) An integer containing method associated to this
        /// data encryption</param>
        /// <param name="vendorID">(Text) A string containing the ID of the manufacturer
        /// of the LorviTor device.</param>
        public LorvitorT3DataDecrypter( int method, string vendorID )
        {
            license = LicenseManager.Validate( typeof( LorvitorT3DataDecrypter ), this );

            this.Method = method;
            decryptionKey = LicenseReader.GetVendorKey( vendorID );
            decryptIndex = 0;
        }

        /// <summary>
        /// Decrypts the specified field.
        /// </summary>
        /// <param name="data">The array containing the encoded field to be decrypted, 
        /// and will be decrypted in place.</param>
        private void DecryptField( byte[] data )
        {
            for ( int j = 0; j < data.Length; j++ )
            {
                data[j] ^= decryptionKey[decryptIndex++];
                decryptIndex %= decryptionKey.Length;
            }
        }

        /// <summary>
        /// Resets the key index to zero.
        /// </summary>
        public void Reset()
        {
            decryptIndex = 0;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// <b>Method</b> (Binary, ReadOnly): Read the method property, which identifies
        /// the encryption method used by the data decrypter. This method here is a required
        /// implementation of method in BraneRix.ComponentModel.IDataDecrypter interface.
        /// </summary>
        /// <example>This example uses the Method property to check the method for data
        /// encryption/decryption and report it.
        /// <code>
        /// // Create a LorvitorT3DataDecrypter b
        /// LorvitorT3DataDecrypter b = new LorvitorT3DataDecrypter( 1, "0009FB" );
        /// 
        /// // Get the method
        /// int methodUsed = b.Method;
        /// 
        /// // Use the data decrypter to make the config table
        /// switch (methodUsed)
        /// {
        ///     case 0:
        ///         Console.WriteLine("The encyption method is Plain Text.");
        ///         break;
        ///     case 1:
        ///         Console.WriteLine("The encryption method is XOR.");
        ///         break;
        ///     default: 
        ///         Console.WriteLine("The method does not exists.");
        ///         break;
        /// }
        /// </code>
        /// <code lang="VB">
        /// Dim b as New LorvitorT3DataEncrpter(1, "0009FB")
        /// 
        /// Dim methodUsed as Integer = b.Method
        /// 
        /// ' Use the data decrypter to make the config table
        /// Select Case methodUsed
        ///     Case 0
        ///         Console.WriteLine("The encyption method is Plain Text.")
        ///     
        ///     Case 1
        ///            Console.WriteLine("The encryption method is XOR.")
        ///         
        ///     Case Default 
        ///         Console.WriteLine("The method does not exists.")
        /// End Select
        /// </code>
        /// </example>
        public int Method
        {
            get
            {
                return this.method;
            }
            private set
            {
                this.method = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// <b>DecryptData</b>(Array of Bytes): This method performs the data decryption task
        /// via the use Method property. This method here is a required implementation of
        /// DecryptData method in BraneRix.ComponentModel.IDataDecrypter interface.
        /// </summary>
        /// <param name="data">(In/Out, Binary): An array of encoded data to be decrypted using
        /// the Method, which will be decrypted in place.</param>
        /// <example>This example use DeryptData method to decrypt the data.
        /// <code>
        /// // Create a LorvitorT3DataDecrypter b
        /// LorvitorT3DataDecrypter b = new LorvitorT3DataDecrypter( 1, "0009FB" );
        /// 
        /// // read from the device
        /// byte[] arrTable = GetTheDevice();
        /// 
        /// // we shall pass the text/array to Decrypt, which will be a new 
        /// // decrypted byte[] that we can use to make our config table.
        /// b.DecryptData( arrTable );
        /// 
        /// Console.Write("The encryption method is {0}.", b.Method);
        /// </code>
        /// <code lang="VB">
        /// Dim b as New LorvitorT3DataDecrypter(1, "0009FB")
        /// 
        /// '... read from device and pass the text/array to Decrypt, which
        /// ' will be a new decrypted byte() that we can use to make our config table.
        /// dim arrTable as Byte() = GetTheDevice()
        /// 
        /// b.DecryptData(arrTable)
        /// 
        /// Console.Write("{0}.", b.Method)
        /// </code>
        /// </example>
        public void DecryptData( byte[] data )
        {
            if ( decryptionKey == null )
            {
                return;
            }

            switch ( Method )
            {
                case 1:
                    DecryptField( data );
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Dispose the license used by this data decrypter.
        /// </summary>
        public void Dispose()
        {
            if ( license != null )
            {
                license.Dispose();
                license = null;
            }
        }

        #endregion
    }
}
