/*
 * Evaluates stored expression text through the workspace interpreter on every request, optionally
 * reshapes the result with a caller-supplied function, and renders it as display text.
 */
using System;
using BraneRix.ComponentModel.Resources;

namespace BraneRix.ComponentModel
{
    public class InterpretedWorkspaceParameter : WorkspaceParameter
    {
        private string _definition;
        private Func<object, object> _formatting;
        /// <summary>
        /// Converts the definition with ToString before delegating, so a null definition throws
        /// here instead of being stored.
        /// </summary>
        public InterpretedWorkspaceParameter(string name, string label, string category, string unit, object definition, Func<object, object> formatting = null)
            : this(name, label, category, unit, definition.ToString(), formatting)
        { }

        public InterpretedWorkspaceParameter(string name, string label, string category, string unit, string definition, Func<object, object> formatting = null)
        {
            Definition = name;
            Label = label;
            Category = category;
            Unit = unit;
            _definition = definition;
            _formatting = formatting;
        }

        public override object GetValue(IWorkspace workspace)
        {
            // A null or empty definition returns null without touching the interpreter, which
            // GetValueAsString then shows as not available.
            if(String.IsNullOrEmpty(_definition))
            {
                return null;
            }

            object ret = workspace.Interpreter.Interpret(_definition);

            // The formatter sees the raw interpreter result, so its return type decides which
            // branch GetValueAsString takes.
            if(_formatting != null)
            {
                ret = _formatting.Invoke(ret);
            }

            return ret;
        }

        public override string GetValueAsString(IWorkspace workspace)
        {
            object v = GetValue(workspace);

            if(v == null)
            {
                return Strings.NotAvailable;
            }
            else if(v is Double)
            {
                // Doubles get one decimal place, e.g. 3.14159 becomes 3.1; other types use their
                // own ToString.
                return String.Format("{0:F1}", v); 
            }
            else
            {
                return v.ToString();
            }
        }
    }
}
