/*
 * A study library set stored as a database row that holds only its GUID and label, and shown under
 * the folder category of the library tree. GetSchema declares the row layout, and WriteTo and
 * ReadFrom map ID and Label to the same field names, so the three must change together.
 */
using System;
using System.Collections.Generic;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    public class FolderLibrarySet : StudyLibrarySet, IDbSerializable
    {
        public FolderLibrarySet()
        {
        }

        public FolderLibrarySet(Guid id, string label)
            : base(id, label)
        {
        }

        public virtual DbSchema GetSchema()
        {
            DbSchema schema = new DbSchema("db", "studylist");
            schema.AddField("guid", FieldType.Text, true);
            schema.AddField("name", FieldType.Text);
            return schema;
        }

        public virtual void WriteTo(Record record)
        {
            record["guid"] = ID.ToString();
            record["name"] = Label;
        }

        public virtual void ReadFrom(Record record)
        {
            // The stored text is parsed back into a Guid so that a record written by WriteTo
            // round-trips; a guid field that is not valid Guid text makes the constructor throw.
            ID = new Guid(record["guid"].ToString());
            Label = record["name"].ToString();
        }

        public override string Category
        {
            get { return Strings.StudyLibraryFolderCategory; }
        }

        #region abstractoverrides 
        public override int CategoryTreePriority
        {
            get { return 200; }
        }

        public override AddItemsEffect AcceptItemsFromLoction(string[] locations)
        {
            return AddItemsEffect.Link;
        }

        public override AddItemsEffect AcceptsItems(IEnumerable<RecordingEntry> entries, BaseLibrarySet fromSet)
        {
            // Entries coming from a locked group are refused; entries from any other set are
            // accepted as links.
            if (fromSet.LockedGroup)
                return AddItemsEffect.None;
            return AddItemsEffect.Link;
        }

        public override void ExecuteCommand(string command)
        {
         
        }

        public override void SetupColumns(List<XColumnHeader> columns)
        {

        }

        public override void TearDownColumns(List<XColumnHeader> columns)
        {

        }
        #endregion
    }

}
