/*
 * Carries one comment as a category, key and text triple. This is the flat form in which
 * ScoringCommentsByCategory enumerates comments for storage and from which it rebuilds them.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.ScoringEngine.Groups {
    public class ScoringComment : IDbSerializable {
        private ScoringCommentCategory category;
        private string key;
        private string content;

        public ScoringComment() {}

        public ScoringComment(ScoringCommentCategory category, string key,
                string content) {
            this.category = category;
            this.key = key;
            this.content = content;
        }

        public ScoringCommentCategory Category
        { get { return category; } set { category = value; } }
        public string Key { get { return key; } set { key = value; } }
        public string Content { get { return content; } set { content = value; } }

        public DbSchema GetSchema() {
            var schema = new DbSchema(Strings.CollectionKeyName,
                Strings.TableScoringComments);
            schema.AddField(Strings.PropCategory, FieldType.String);
            schema.AddField(Strings.PropKey, FieldType.String);
            schema.AddField(Strings.PropDescription, FieldType.String);
            return schema;
        }

        public void WriteTo(Record record) {
            // The category is written as the enum member's name so that ReadFrom can parse it
            // back.
            record[Strings.PropCategory] = category.ToString();
            record[Strings.PropKey] = key;
            record[Strings.PropDescription] = content;
        }

        /// <summary>
        /// Enum.Parse throws if the stored category text names no member of ScoringCommentCategory.
        /// All three fields are read through ToString on the record values.
        /// </summary>
        public void ReadFrom(Record record) {
            category = (ScoringCommentCategory)Enum.Parse(typeof(ScoringCommentCategory),
                record[Strings.PropCategory].ToString());
            key = record[Strings.PropKey].ToString();
            content = record[Strings.PropDescription].ToString();
        }
    }
}
