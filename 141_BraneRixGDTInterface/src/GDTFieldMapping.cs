/*
 * Holds one mapping entry (a field name, a numeric id and a target name) and converts it to and
 * from a small "mapping" XML element. ToXML writes the three values in the same element order that
 * FromXML reads back.
 */
using System;
using System.Xml;


namespace BraneRix.GDTInterface
{
    /// <summary>
    /// Map internal GDT fields to fields available in the export objects
    /// </summary>
    class GDTFieldMapping
    {
        #region Publics
        public string FieldName {
            get;
            set;
        }
        public int ID {
            get;
            set;
        }
        public string MapsTo
        {
            get;
            set;
        }
        public string ToXML() {
            // The values are inserted with String.Format as they are, and a null FieldName or
            // MapsTo becomes an empty element.
            return String.Format("<mapping><fieldname>{0}</fieldname><id>{1}</id><mapsto>{2}</mapsto></mapping>", FieldName, ID, MapsTo);
        }
        /// <summary>
        /// Returns null unless the node is named "mapping". A missing child element leaves its
        /// property at the default (null or 0), and an id that does not parse as an integer is
        /// replaced by 6330.
        /// </summary>
        public static GDTFieldMapping FromXML(XmlNode node) {
            if(node.Name=="mapping") {
                GDTFieldMapping ret = new GDTFieldMapping();
                if(node["fieldname"]!=null) {ret.FieldName = node["fieldname"].InnerText;     }
                if(node["id"]!=null)        {
                    int newId;
                    if(Int32.TryParse(node["id"].InnerText,out newId)) {
                        ret.ID = newId;
                    }
                    else {
                        ret.ID = 6330;
                    }
                }
                if(node["mapsto"]!=null)    {ret.MapsTo = node["mapsto"].InnerText;       }
                return ret;
            }
            return null;
        }
        #endregion
    }
}
