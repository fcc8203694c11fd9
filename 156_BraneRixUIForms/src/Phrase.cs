/*
 * Holds a plain-text snippet and its RTF counterpart under a GUID string id, and maps them to and
 * from a database record. GetSchema declares three string fields, and WriteTo and ReadFrom use the
 * same three names, so a record filled by WriteTo restores the id and both texts through ReadFrom.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms
{
    public class Phrase : IDbSerializable
    {
        #region Ctor
        public Phrase(string txt, string rtfTxt) 
        {
            _rtfTxt = rtfTxt;
            _txt = txt;
            // Each new instance gets its own id, so two phrases with identical text still differ.
            _id = Guid.NewGuid().ToString();
        }

        public Phrase()
        {
            // Empty strings keep Text and RtfText non-null on a default instance before ReadFrom
            // fills it.
            _rtfTxt = string.Empty;
            _txt = string.Empty;
            _id = Guid.NewGuid().ToString();
        }
        #endregion

        //Members
        string _rtfTxt;
        string _txt;
        string _id;

        //Properties
        public string Text
        {
            get { return _txt; }
        }
        public string RtfText
        {
            get { return _rtfTxt; }
        }

        #region IDbSerializable Members

        /// <summary>
        /// Gets the schema.
        /// </summary>
        public DbSchema GetSchema()
        {
            DbSchema db = new DbSchema("asfdp", "ReportPhrase");
            // These field names must match the keys used in WriteTo and ReadFrom.
            db.AddField("guid", FieldType.String, true);
            db.AddField("txtSnippet", FieldType.String);
            db.AddField("rtfSnippet", FieldType.String);
            return db;
        }

        /// <summary>
        /// Writes to.
        /// </summary>
        /// <param name="record">The record.</param>
        public void WriteTo(Record record)
        {
            record["guid"] = _id;
            record["txtSnippet"] = _txt;
            record["rtfSnippet"] = _rtfTxt;
        }

        /// <summary>
        /// Reads from.
        /// </summary>
        /// <param name="record">The record.</param>
        public void ReadFrom(Record record)
        {
            // Replaces the id generated by the constructor with the stored one, so a reloaded
            // phrase keeps its identity.
            _id = record["guid"].ToString();
            _txt = record["txtSnippet"].ToString();
            _rtfTxt = record["rtfSnippet"].ToString();
        }

        #endregion
    }
}
