/*
 * Persists a sheet template as a database record of guid, name and binary blob, and rebuilds
 * templates from such blobs. The constructor turns a template into bytes with
 * AppUtilities.TemplateToBlob. ToTemplate later deserializes the bytes with BinaryFormatter,
 * through a fallback binder loaded with this assembly, the component model assemblies and the
 * sheet plugins' assemblies. Subclasses change only TableName.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public class TemplateDescription : IDbSerializable
	{
	    /// <summary>
	    /// The strings start empty so that a record written before any assignment still has text
	    /// fields; the blob starts null.
	    /// </summary>
	    private byte[] _blob;
	    private string _guid = string.Empty;
	    private string _name = String.Empty;

		public TemplateDescription() { }

		public TemplateDescription(ISheetTemplate template)
		{
		    _name = template.Name;
            _guid = template.ID.ToString();
			_blob = AppUtilities.TemplateToBlob(template);
		}

        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public byte[] Blob
		{
			get { return _blob; }
			set { _blob = value; }
		}

		public static ISheetTemplate ToTemplate(ISheetPlugin[] sheets, byte[] blob, String name)
		{
			var binFormat = new BinaryFormatter();
			// Simple assembly style binds types by assembly name without requiring the exact
			// assembly version.
			binFormat.AssemblyFormat = FormatterAssemblyStyle.Simple;

		    var customBinder = new SerializationFallbackBinder();
            customBinder.AddAssembly(System.Reflection.Assembly.GetExecutingAssembly());
            customBinder.AddAssembly(typeof(PropertyBag).Assembly);
            customBinder.AddAssembly(typeof(SheetModel).Assembly);
            customBinder.AddAssembly(typeof(SheetModels.SignalViews.SheetViewModel).Assembly);

		    // A plugin whose SheetType is null or throws is skipped, and its assembly is not
		    // offered to the binder.
		    foreach (var plugin in sheets)
		    {
		        try
		        {
		            if (plugin.SheetType != null)
		            {
		                customBinder.AddAssembly(plugin.SheetType.Assembly);
		            }
		        }
		        catch
		        {
		        }
		    }
            binFormat.Binder = customBinder;

			ISheetTemplate template = null;
			// A null blob, or a blob whose object is not an ISheetTemplate, returns null. The name
			// passed in replaces the one stored inside the blob.
			if (blob != null)
			{
				using (var stream = new MemoryStream(blob))
				{
                    template = binFormat.UnsafeDeserialize(stream, null) as ISheetTemplate;
				}
				if (template != null)
				{
					template.Name = name;
				}
			}

			return template;
		}

        protected virtual string TableName { get { return "sheet_templates"; } }

        // IDbSerializable

        DbSchema IDbSerializable.GetSchema()
        {
            var schema = new DbSchema("configuration", TableName);
            // guid is the key field, and the description column holds the template blob.
            schema.AddField("guid", FieldType.String, true);/* key */
            schema.AddField("name", FieldType.String);
            schema.AddField("description", FieldType.Blob);
            return schema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            record["guid"] = _guid;
            record["name"] = _name;
            record["description"] = _blob;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            // The as casts turn a missing or wrongly typed column into null instead of throwing.
            _guid = record["guid"] as string;
            _name = record["name"] as string;
            _blob = record["description"] as byte[];
        }
	}
}
