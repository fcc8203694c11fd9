/*
 * A single comment (a category, a key within that category and its text) that maps to one
 * scoring/comment record; ScoringCommentsByCategory flattens into these objects and rebuilds
 * itself from them.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Groups {
    public class ScoringComment: IDbSerializable {
        private ScoringCommentCategory _category;
        private string _key;
        private string _content;

        public ScoringComment() {}

        public ScoringComment(ScoringCommentCategory category, string key, string content) {
            _category = category;
            _key = key;
            _content = content;
        }

        public ScoringCommentCategory Category {
            get { return _category; }
            set { _category = value; }
        }

        public string Key {
            get { return _key; }
            set { _key = value; }
        }


        public string Content {
            get { return _content; }
            set { _content = value; }
        }

        public DbSchema GetSchema() {
            var schema = new DbSchema("scoring","comment");
            schema.AddField("category",FieldType.Text);
            schema.AddField("key",FieldType.Text);
            schema.AddField("value",FieldType.Text);
            return schema;
        }

        public void WriteTo(Record record) {
            // The category is stored by its enum name, and ReadFrom parses it back with
            // Enum.Parse, which throws if the stored text names no member.
            record["category"] = _category.ToString();
            record["key"] = _key;
            record["value"] = _content;
        }

        public void ReadFrom(Record record) {
            _category = (ScoringCommentCategory) Enum.Parse(typeof (ScoringCommentCategory), ((object) record["category"]).ToString());
            _key = ((object) record["key"]).ToString();
            // The text is read from the value field; a null value in any of the three fields makes
            // the ToString call throw NullReferenceException.
            _content = ((object) record["value"]).ToString();
        }
    }
}
