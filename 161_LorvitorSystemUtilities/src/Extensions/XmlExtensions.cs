/*
 * Reads a named attribute of an XML node as a string, int or TimeSpan, with the overload chosen by
 * the type of defaultValue. A null node or a missing attribute gives defaultValue.
 */
using System;
using System.Xml;

namespace Lorvitor.SystemUtilities.Extensions {
    public static class XmlExtensions {
        public static string GetAttribute(this XmlNode node, string name, string defaultValue) {
            return node == null || node.Attributes[name] == null ? defaultValue : node.Attributes[name].InnerText;
        }

        public static int GetAttribute(this XmlNode node, string name, int defaultValue) {
            if (node == null || node.Attributes[name] == null) {
                return defaultValue;
            }
            int data;
            return int.TryParse(node.Attributes[name].InnerText, out data) ? data : defaultValue;
        }

        public static TimeSpan GetAttribute(this XmlNode node, string name, TimeSpan defaultValue) {
            if (node == null || node.Attributes[name] == null) {
                return defaultValue;
            }
            long data;
            // The text is read as ticks, so "10000000" becomes one second, and unparsable text
            // gives defaultValue.
            return long.TryParse(node.Attributes[name].InnerText, out data) ? TimeSpan.FromTicks(data) : defaultValue;
        }
    }
}
