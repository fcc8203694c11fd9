/*
 * A parameter whose value is fixed at construction, with descriptive text fields. Unit,
 * Description and Category start as empty strings, while Definition and Label start null.
 * Subclasses override CanWrite and the two value methods.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class WorkspaceParameter : IWorkspaceParameter
    {
        private readonly object _value;

        public WorkspaceParameter(object value)
        {
            this._value = value;
            this.Unit = "";
            this.Description = "";
            this.Category = "";
        }

        public WorkspaceParameter() : this(null)
        {
        }

        public virtual bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public string Definition { get; set; }
        public string Label { get; set; }
        public string Unit { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }

        public virtual object GetValue(IWorkspace workspace)
        {
            return this._value;
        }

        /// <summary>
        /// Doubles use general G formatting in the current culture; a null value, as the
        /// parameterless constructor stores, makes the ToString call throw.
        /// </summary>
        public virtual string GetValueAsString(IWorkspace workspace)
        {
            if (this._value is double)
            {
                return String.Format("{0:G}", this._value);
            }
            return this._value.ToString();
        }

        /// <summary>
        /// Returns Label, which is null until it is set.
        /// </summary>
        public override string ToString()
        {
            return this.Label;
        }
    }
}
