using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Specifies whether the assembly stores its data in attributes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    internal sealed class XmlStorageAttribute : System.Attribute
    {
        /// <summary>
        /// Fixed at construction; only DoStore reads it and nothing in this class changes it.
        /// </summary>
        private bool store;             // Whether to store in attributes.
        private bool delay;             // Whether to delay attaching objects in attributes, default true.

        /// <summary>
        /// Constructor.
        /// </summary>
        public XmlStorageAttribute(bool store)
        {
            this.store = store;
            // Delay defaults to true whatever is passed in; only the DelayAttach setter can turn
            // it off.
            this.delay = true;
        }

        /// <summary>
        /// Whether to store in attributes.
        /// </summary>
        /// <returns>Whether to store in attributes.</returns>
        public bool DoStore()
        {
            // Exposed as a method rather than a property, so it cannot be set by name in the
            // attribute usage.
            return store;
        }

        /// <summary>
        /// Whether to delay attaching objects.
        /// </summary>
        public Boolean DelayAttach
        {
            get { return this.delay; }
            set { this.delay = value; }
        }
    } 

}
