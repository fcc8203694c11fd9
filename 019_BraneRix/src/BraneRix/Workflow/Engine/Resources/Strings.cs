// Written from its callers: the text WorkflowRunner asks of BraneRix.Workflow.Engine.Resources.Strings
// (a resources class). Strings.resx beside this file holds the name with its name as its text.
namespace BraneRix.Workflow.Engine.Resources
{
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("BraneRix.Workflow.Engine.Resources.Strings", typeof(Strings).Assembly));

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string WorkflowContinued { get { return ResourceManager.GetString("WorkflowContinued", Culture); } }
    }
}
