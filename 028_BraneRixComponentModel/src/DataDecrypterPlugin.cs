using System;
using System.Linq;
using System.ComponentModel;
using System.Security;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Base class for object that can provide data decryption for already opened data readers
    /// </summary>
    public abstract class DataDecrypterPlugin : IDataDecrypterPlugin
    {
    /// <summary>
    /// Defaults to the first PluginStatus value until a host sets Status.
    /// </summary>
    PluginStatus _pstatus;


        /// <summary>
        /// Set value to configure the current state of the plugin
        /// </summary>
        public PluginStatus Status
        {
            get { return _pstatus; }
            set { _pstatus = value; }
        }

        
        /// <summary>
        /// Creates a decrypter that can decrypt records
        /// </summary>
        /// <param name="vendorID">Vendor ID for target device data</param>
        /// <param name="method">Method from the device indicated by the
        ///     vendor id that can decrypt the records</param>
        /// <returns>decrypter that either can decrypt data or null if the vendor ID or method are not supported</returns>
        public abstract IDataDecrypter CreateDataDecrypter(string vendorID, int method);



        /// <summary>
        /// Gets the identifier of the object
        /// </summary>
        public abstract string ID { get; }
        
        
        /// <summary>
        /// Gets the display name of the object
        /// </summary>
        public abstract string Name { get; }


        /// <summary>
        /// Returns the string name of this object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Name is abstract, so the display text is whatever the derived plugin returns, and it
            // may be null.
            return Name;
        }



        /// <summary>
        /// Gets the description for this plugin
        /// </summary>
        public virtual string Description
        {
            // Derived plugins override this; the base gives an empty string rather than null.
            get { return string.Empty; }
        }
        
        
        /// <summary>
        /// Gets a string indicating the object supplier
        /// </summary>
        public string Supplier
        {
            get { return "BraneRix"; }
        }
        
        
        /// <summary>
        /// Gets a string that provides the location of the plugin supplier homepage
        /// </summary>
        public string SupplierURL
        {
            get { return "http://www.branerix.example"; }
        }
        
        
        /// <summary>
        /// Gets a string specifying the verision of the object
        /// </summary>
        public abstract Version Version { get; }
        
        
        /// <summary>
        /// Gets the status of licensing for/in the object
        /// </summary>
        public LicensingStatus Licensing
        {
            get
            {
                try
                {
                    // Nothing in the try can raise LicenseException, so this getter always reports
                    // a valid license.
                    return LicensingStatus.HasValidLicense;
                }
                catch (LicenseException) // licensing failed
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
            }
        }



        /// <summary>
        /// Returns the type of this plugin
        /// </summary>
        public PluginType Type
        {
            // Fixed for every subclass, so hosts can sort plugins by type without inspecting them.
            get { return PluginType.DataDecrypter; }
        }
    }
}
