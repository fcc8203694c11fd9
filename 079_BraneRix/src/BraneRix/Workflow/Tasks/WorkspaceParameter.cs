using Lorvitor.ComponentModel;

namespace BraneRix.Workflow.Tasks
{
    /// <summary>
    /// Written from its callers: the fixed-value parameter the result steps (kappa, bout) hand to their export, in the form
    /// they use (Name, Label, Description, CategoryLabel; WorkspaceParameter is an older form without Name and
    /// CategoryLabel). It is a parameter of the program's kind, whose value ApplicationParameterTranslator reads.
    /// </summary>
    public class WorkspaceParameter : ParameterBase, IParameter, ICustomFieldParameter
    {
        readonly object _value;

        public WorkspaceParameter(object value)
        {
            _value = value;
        }

        public string Name { get { return Definition; } set { Definition = value; } }
        public string CategoryLabel { get { return Category; } set { Category = value; } }

        public WorkspaceParameter() { }

        public virtual object GetValue(IWorkspace workspace)
        {
            return _value;
        }
        public string GetValueAsString(IWorkspace workspace) { var value = GetValue(workspace); return value is double ? string.Format("{0:G}", value) : value.ToString(); }
    }
}
