// Written from its callers: the callback type of the column registry (MarkerColumnUtilities): each column type's
// CreateColumn restores a column from its description.
using System.Xml;

namespace BraneRix.MarkerGridSheet
{
    internal delegate MarkerColumn CreateColumnCallback(XmlDocument document, MarkerGridSheet sheet);
}
