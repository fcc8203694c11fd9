using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Specifies that a property or field stores data in an Xml Element. A Xml Element value can be specified for the property or field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | 
                    AttributeTargets.Class    | AttributeTargets.Struct | AttributeTargets.Enum     
                  | AttributeTargets.Method   | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event 
                  | AttributeTargets.Interface| AttributeTargets.Parameter   | AttributeTargets.Delegate,
        AllowMultiple = true,    // multiuse attribute  
        Inherited = false        // Is not inherited by derived classes  
        )]  
    internal sealed class FieldStorageAttribute : System.Attribute
    {
        /// <summary>
        /// Whether to store the data, default true.
        /// </summary>
        public Boolean Store { get; set; } 
        /// <summary>
        /// Whether to store the data as an Xml Attribute rather than Xml Element, default true.
        /// </summary>
        public bool StoreAsAttribute { get; set; } 
        /// <summary>
        /// Xml Element value, default no value.
        /// </summary>
        public String ElementValue { get; set; } 
        /// <summary>
        /// Whether to include Data Members on a Data Contract, default true.
        /// </summary>
        public bool IncludeOnDataContract { get; set; } 

        /// <summary>
        /// Constructor.
        /// </summary>
        public FieldStorageAttribute()
        {
            // All four defaults are set here because auto-properties would otherwise start at
            // false and null, the opposite of what the property comments promise.
            Store = true;
            StoreAsAttribute = true;
            // An empty string rather than null means "no value", so readers can use the value
            // without a null check.
            ElementValue = "";
            // Every attribute on a target starts from these defaults, since AllowMultiple lets one
            // target carry several instances.
            IncludeOnDataContract = true;
        }
    } 

}
