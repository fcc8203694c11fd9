/*
 * Delegate type that builds a Column from an XmlDocument and a DataSheet.
 */
using System.Xml;

namespace BraneRix.DataSpreadSheet
{
	public delegate Column CreateColumnCallback(XmlDocument documents, DataSheet workspace);
}
