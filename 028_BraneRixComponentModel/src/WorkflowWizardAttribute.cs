/*
 * Attribute that tags a class with a string ID fixed at construction. AttributeUsage restricts it
 * to classes and allows at most one per class.
 */
namespace BraneRix.ComponentModel
{
    using System;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
    public sealed class WorkflowWizardAttribute : Attribute
    {
        // Fields
        private string _id;

        // Methods
        public WorkflowWizardAttribute(string id)
        {
            this._id = id;
        }

        // Properties
        public string ID
        {
            get
            {
                return this._id;
            }
        }
    }
}
