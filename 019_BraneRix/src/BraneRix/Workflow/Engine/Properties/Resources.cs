// Written from its callers: the texts WorkflowRunner asks of BraneRix.Workflow.Engine.Properties.Resources
// (a resources class). Resources.resx beside this file holds each name with its name as its text.
namespace BraneRix.Workflow.Engine.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("BraneRix.Workflow.Engine.Properties.Resources", typeof(Resources).Assembly));

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string Done { get { return ResourceManager.GetString("Done", Culture); } }

        internal static string Reset { get { return ResourceManager.GetString("Reset", Culture); } }

        internal static string Stopped { get { return ResourceManager.GetString("Stopped", Culture); } }

        internal static string Workflow { get { return ResourceManager.GetString("Workflow", Culture); } }
    }
}
