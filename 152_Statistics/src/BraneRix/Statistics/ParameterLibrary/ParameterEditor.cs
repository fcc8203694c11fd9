/*
 * Lists the parameter groups an editor can offer; ListGroups builds a new array on each call,
 * holding one group with one method.
 */
using System.Collections.Generic;

namespace BraneRix.Statistics.ParameterLibrary
{
    public class ParameterEditor
    {
        public ParameterEditor()
        {
        }
        public static GroupInfo[] ListGroups()
        {
            List<GroupInfo> list = new List<GroupInfo>();
            list.Add(new GroupInfo(k.ce(-408936477),
                new MethodInfo(k.ce(-408936467), k.ce(-408936511))));
            return list.ToArray();
        }
    }
}
