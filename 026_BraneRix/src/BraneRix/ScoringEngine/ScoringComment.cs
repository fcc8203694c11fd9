/*
 * Holds one comment as a category, a key and a text, all settable. It is persisted as three text
 * columns in a comments table whose schema names the revision-content table as its first argument.
 * The category is written by name and parsed back with Enum.Parse.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
    public class ScoringComment: IDbSerializable
    {
        ScoringCommentCategory category;
        string key;
        string content;
        #region construction and disposition
        /// <summary>
        /// Used when reading from a record: the fields keep their defaults until ReadFrom fills
        /// them.
        /// </summary>
        public ScoringComment() {

        }
        public ScoringComment(ScoringCommentCategory category, string key, string content) {
            this.category = category;
            this.key = key;
            this.content = content;
        }
        #endregion
        public ScoringCommentCategory Category { get { return category; } set { category = value; } }
        public string Key { get { return key; } set { key = value; } }
        public string Content { get { return content; } set { content = value; } }

        #region IDbSerializable members
        public DbSchema GetSchema() {
            DbSchema schema = new DbSchema(Constants.T_REVISION_CONTENT, Constants.T_SCORING_COMMENTS);
            schema.AddField(Constants.C_CATEGORY, FieldType.Text);
            schema.AddField(Constants.C_KEY, FieldType.Text);
            schema.AddField(Constants.C_CONTENT, FieldType.Text);
            return schema;
        }
        public void WriteTo(Record record) {
            record[Constants.C_CATEGORY] = category.ToString();
            record[Constants.C_KEY] = key;
            record[Constants.C_CONTENT] = content;
        }
        public void ReadFrom(Record record) {
            // Enum.Parse throws if the stored text is not a valid ScoringCommentCategory value.
            category = (ScoringCommentCategory)Enum.Parse(typeof(ScoringCommentCategory), record[Constants.C_CATEGORY].ToString());
            key = record[Constants.C_KEY].ToString();
            content = record[Constants.C_CONTENT].ToString();
        }
        #endregion
    }
}
