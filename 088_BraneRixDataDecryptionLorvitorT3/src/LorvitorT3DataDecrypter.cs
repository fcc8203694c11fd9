/*
 * Decrypts buffers in place by XOR with a per-vendor key once construction has validated the
 * licence and loaded that key. DecryptData dispatches on Method and leaves data unchanged for any
 * value other than 1. The key position persists across calls until Reset sets it back to zero.
 * Dispose releases the licence.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.Licensing;
using OptionRange = BraneRix.ComponentModel.OptionRangeAttribute;
using System.ComponentModel;

namespace BraneRix.DataDecryption.LorvitorT3DataDecryption
{
    [LicenseProvider(typeof(BasicLicenseProvider)), OptionRange("31D66B43-0307-4B9D-8CD5-E293AAB83285", 1000, 1009)]
    public class LorvitorT3DataDecrypter : IDataDecrypter, IDisposable
    {
        #region constructor
        public LorvitorT3DataDecrypter(int method, string vendorId)
        {
            try
            {
                licence = LicenseManager.Validate(typeof(LorvitorT3DataDecrypter), this);
                VendorId = vendorId;
                Method = method;
                Key = LicenseReader.GetVendorKey(VendorId);
                if (Key == null)
                {
                    throw new LicenseException(typeof(LorvitorT3DataDecrypter));
                }
                _engMarker = 0;
            }
            catch (Exception exc) when (!(exc is LicenseException))
            {
                // Other failures, such as the key lookup throwing, are rewrapped, so callers only
                // ever see LicenseException. A LicenseException from Validate or from the null-key
                // check passes through as it is.
                throw new LicenseException(typeof(LorvitorT3DataDecrypter));
            }
        }
        #endregion

        #region IDataDecrypterPlugin Members

        public byte[] Key
        {
            get { return _key; }
            private set { _key = value; }
        }

        public string VendorId
        {
            get { return _vndrId; }
            private set { _vndrId = value; }
        }

        /// <summary>
        /// Used internally to track where we are in key usage for encryption techniques
        /// </summary>
        public void Reset()
        {
            _engMarker = 0;
        }

        public int Method
        {
            get { return cryptMethod; }
            private set { cryptMethod = value; }
        }

        public void DecryptData(byte[] data)
        {
            if (Key == null)
                return;

            switch (Method)
            {
                case 0:
                    break;
                case 1:
                    // The buffer is changed in place, and the key position carries on from the
                    // previous call.
                    XorEncryptBytes(data);
                    break;
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // The null check lets Dispose be called repeatedly.
            if (licence != null)
            {
                licence.Dispose();
                licence = null;
            }
        }

        #endregion

        #region Encryption methods
        private void XorEncryptBytes(byte[] buf)
        {
            for (int i = 0; i < buf.Length; i++)
            {
                // XOR with the same key byte undoes itself. With a 3-byte key and the marker at 2,
                // this byte uses Key[2], then the marker becomes 3 and wraps to 0.
                buf[i] ^= Key[_engMarker++];
                _engMarker %= Key.Length;
            }
        }
        #endregion

        #region Private members
        /// <summary>
        /// Because this index is kept between calls, a stream split across buffers decrypts as if
        /// it were one buffer.
        /// </summary>
        private int _engMarker = 0;
        private License licence = null;
        private byte[] _key;
        private string _vndrId;
        private int cryptMethod;
        #endregion
    }
}
