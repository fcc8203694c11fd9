using System;
using System.Xml;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.WMediaEditor
{
    /// <summary>
    /// The generic GetAttribute the profile classes call (GetAttribute&lt;int&gt;, or inferred for string and
    /// TimeSpan): reads the attribute as XmlExtensions do, the default when missing or unreadable.
    /// </summary>
    internal static class XmlNodeExtensions
    {
        public static T GetAttribute<T>(this XmlNode node, string name, T defaultValue)
        {
            object value = defaultValue;
            if (value is int i) value = XmlExtensions.GetAttribute(node, name, i);
            else if (value is TimeSpan t) value = XmlExtensions.GetAttribute(node, name, t);
            else value = XmlExtensions.GetAttribute(node, name, (string)value);
            return (T)value;
        }
    }
}
