/*
 * Names a group of MethodInfo entries for ParameterEditor; ListMethods returns the very array
 * given to the constructor, not a copy, so a caller's changes to it show in the group.
 */
namespace BraneRix.Statistics.ParameterLibrary
{
    public class GroupInfo
    {
        private string label;
        private MethodInfo[] methods;
        public GroupInfo(string label, params MethodInfo[] methods)
        {
            this.label = label;
            this.methods = methods;
        }
        public string Label
        {
            get
            {
                return label;
            }
        }
        public MethodInfo[] ListMethods()
        {
            return methods;
        }
    }
}
