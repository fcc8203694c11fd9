/*
 * A study library set for folders that is stored as a database record holding its ID and label.
 * Items from other sets are accepted only as links, and none are accepted from a locked set.
 * Column setup and teardown leave the list unchanged.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;

namespace Lorvitor.ApplicationModel
{
    public class FolderLibrarySet : StudyLibrarySet, IDbSerializable
    {
        public FolderLibrarySet() : base() { }

        public FolderLibrarySet(Guid id, string label) : base(id, label) { }

        public virtual DbSchema GetSchema()
        {
            DbSchema schema = new DbSchema("db", "studylist");
            // The field names here must match the keys used by WriteTo and ReadFrom.
            schema.AddField("guid", FieldType.String, true);
            schema.AddField("name", FieldType.String);
            return schema;
        }

        public virtual void WriteTo(Record record)
        {
            // The Guid is stored as text; ReadFrom parses it back with the Guid constructor, which
            // throws if the stored text is not a valid GUID.
            record["guid"] = ID.ToString();
            record["name"] = Label;
        }

        public virtual void ReadFrom(Record record)
        {
            ID = new Guid(record["guid"].ToString());
            // A null "name" value would throw on ToString.
            Label = record["name"].ToString();
        }

        public override string Category
        {
            get { return Strings.StudyLibraryFolderCategory; }
        }

        public override int CategoryTreePriority
        {
            get { return 200; }
        }

        public override AddItemsEffect AcceptItemsFromLocation(string[] locations)
        {
            // Items added from outside locations are always linked, whatever the locations are.
            return AddItemsEffect.Link;
        }

        public override AddItemsEffect AcceptsItems(IEnumerable<Lorvitor.ComponentModel.RecordingLibrary.RecordingEntry> entries, BaseLibrarySet fromSet)
        {
            // A locked source set refuses every entry, without looking at the entries.
            if (fromSet.LockedGroup)
                return AddItemsEffect.None; // can't move out of a locked group

            // accept items from pretty much anywhere, but only as links/references
            return AddItemsEffect.Link;
        }

        public override void SetupColumns(List<XColumnHeader> columns)
        {
            
        }
        
        public override void TearDownColumns(List<XColumnHeader> columns)
        {
            
        }
    }
}
