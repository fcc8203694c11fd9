/*
 * Attribute tagging a class with an ID and a name, both fixed at construction. It applies only to
 * classes, at most once per class, and unlike the editor and wizard attributes it is not sealed.
 */
namespace BraneRix.ComponentModel
{
    using System;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
    public class WorkflowStepAttribute : Attribute
    {
        // Fields
        private string _id;
        private string _name;

        // Methods
        public WorkflowStepAttribute(string id, string name)
        {
            this._id = id;
            this._name = name;
        }

        // Properties
        public string ID
        {
            get
            {
                return this._id;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
        }
    }
}
