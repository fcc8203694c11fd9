// Written for this build: the callback type of 142's column registry (MarkerColumnUtilities), as 047's
// CreateColumnCallback is for its grid: each column type's CreateColumn restores a column from its description.
using System.Xml;

namespace BraneRix.MarkerGridSheet
{
    internal delegate MarkerColumn CreateColumnCallback(XmlDocument document, MarkerGridSheet sheet);
}
