/*
 * A named, categorised wrapper around a method model that can be cloned, sorted, and saved to or
 * loaded from JSON and database records. The constructors put the model and a clone of it into a
 * ValueHolder, keep name and category in ValueHolders, and keep alias and description as plain
 * strings. JSON holds the name, category, alias and the method's own JSON, but not the
 * description. Database records hold the model's uid and its argument JSON, and ReadFrom rebuilds
 * the model from those.
 */
using System;
using BraneRix.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BraneRix.ParameterLibrary.Models
{
	public class CustomParameter : IComparable<CustomParameter>, IDbSerializable
	{
		public CustomParameter() : this(null)
		{			
		}
		
		public CustomParameter(MethodModel active) : this(active, String.Empty, String.Empty, String.Empty, String.Empty)	{	}
				
		private CustomParameter(MethodModel active, string name, string category, string description, string alias)
		{
			// A null model still gets a ValueHolder that holds null, so Active itself is not null
			// after construction.
			Active = active != null ? new ValueHolder<MethodModel>(active, active.Clone()) : new ValueHolder<MethodModel>(null);
			Name = new ValueHolder<string>(name);
		    Category = new ValueHolder<string>(category);
		    Description = description;
		    Alias = alias;
		}

        public string ToJson()
        {
            // The description is left out, so a parameter loaded through FromJson has an empty
            // description. Active.Value must be set here.
            return JsonConvert.SerializeObject(new {Name = Name.Value, Category = Category.Value, Alias, Method = Active.Value.ToJson()});
        }

        public static CustomParameter FromJson(string json)
        {
            try
            {
                // Text that does not start with "{" ends in the null return below. So does any
                // exception thrown while parsing or while building the model.
                if (json.StartsWith("{"))
                {
                    var jsonObj = JObject.Parse(json);
                    var name    = (string)jsonObj["Name"];
                    var category= (string)jsonObj["Category"];
                    var alias   = (string)jsonObj["Alias"];
                    // "Method" holds the method model's JSON as a string nested inside this
                    // object, which matches what ToJson writes.
                    var owner   = MethodModel.FromJson((string)jsonObj["Method"]);
                    return new CustomParameter(owner, name, category, "", alias);                                       
                }            
            }
            catch (Exception) {  }
            return null;
        }

		public ValueHolder<string> Name             { get; private set; }
        public ValueHolder<string> Category         { get; private set; }
        public string              Alias            { get; set; }
        public string              Description      { get; set; }
        public ValueHolder<MethodModel> Active         { get; private set; }


	    public CustomParameter Clone()
		{
			// The model is cloned. A null holder or null value gives a parameter that wraps null.
			return new CustomParameter(
				Active == null || Active.Value == null ? null : Active.Value.Clone(), 
				Name.Value, Category.Value, Description, Alias);
		}

        /// <summary>
        /// Sorts by name, then category, then alias, all compared ordinally and case-sensitively,
        /// and only then by method model. For example, "Beta" sorts before "alpha" because
        /// uppercase letters come first in ordinal order.
        /// </summary>
        public int CompareTo(CustomParameter other)
        {
            var nameCompare = String.Compare(Name.Value, other.Name.Value, StringComparison.Ordinal);
            if (nameCompare != 0)
                return nameCompare;

            var categoryCompare = String.Compare(Category.Value, other.Category.Value, StringComparison.Ordinal);
            if (categoryCompare != 0)
                return categoryCompare;

            var aliasCompare = String.Compare(Alias, other.Alias, StringComparison.Ordinal);
            if (aliasCompare != 0)
                return aliasCompare;

            return Active.Value.CompareTo(other.Active.Value);
        }

        public static class Schema
		{
            public const string Active   = "Active";
            public const string Example  = "Example";
            public const string Definition = "Definition";
            public const string Document = "Document";
		    public const string Name     = "Name";
		    public const string Category = "Category";
		}

        DbSchema IDbSerializable.GetSchema()
        {
            var schema = new DbSchema("parameters", "parameter");
            schema.AddField("name",         FieldType.Text, true);
            schema.AddField("category",     FieldType.Text);
            schema.AddField("description",  FieldType.Text);
            schema.AddField("alias",        FieldType.Text);
            schema.AddField("uid",          FieldType.Text);
            schema.AddField("arguments",    FieldType.Text);
            return schema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            // The model is stored only as its uid plus its argument JSON. ReadFrom looks the uid
            // up again to get the model back.
            record["uid"]         = Active.Value.Uid;
            record["arguments"]   = Active.Value.Arguments.ToJson();
            record["name"]        = Name.Value;
            record["category"]    = Category.Value;
            record["description"] = Description;
            record["alias"]       = Alias;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            Name = new ValueHolder<string>(record["name"].ToString());
            Category = new ValueHolder<string>(record["category"].ToString());
            // Only the description is trimmed; the other text fields are taken as stored.
            Description = record["description"].ToString().Trim();
            Alias = record["alias"].ToString();

            var uid = record["uid"].ToString();
            var owner = MethodModel.FromUid(uid);
            // The nested initializer sets Arguments on the object the holder already returns as
            // Value, rather than replacing Value. The stored arguments, parsed with the uid as
            // their owner, overwrite whatever FromUid gave.
            Active      = new ValueHolder<MethodModel>(owner, owner.Clone())
            {
                Value =
                {
                    Arguments = 
                    MethodArguments.FromJson(record["arguments"].ToString(), uid)
                }
            };
        }   
	}
}
