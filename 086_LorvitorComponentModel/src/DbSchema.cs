/*
 * Describes one database table through its lowercased group and name, typed fields keyed by name,
 * an optional parent whose id column is added, and many-to-many partners that get connection
 * tables. From this it writes SQL text. That covers the column list, CREATE TABLE statements
 * including the parent and connection tables, indexes, match conditions and INSERT statements
 * built from a Record's values. MakeTemporary moves the table names of this schema and its
 * partners to a temporary_ group.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.ComponentModel
{
  public class DbSchema
  {
    public const string ID = "id";

    private readonly string _group;
    private string _name;
    private DbSchema _parentIs;
    private readonly List<DbSchema> _manyToMany;    
    private readonly Dictionary<string, FieldIdentifier> _fields;
    private bool _isTemporary;
    private bool _hasIdColumn = true;

    public DbSchema(string group, string name)
    {
      _group = group.ToLower();
      _name = name.ToLower();
      _fields = new Dictionary<string, FieldIdentifier>();
      _manyToMany = new List<DbSchema>();
    }

    public bool IsConnectionTable {
      set { _hasIdColumn = !value; }
    }

    /// <summary>
    /// Id never includes the temporary prefix, unlike TableName. Group "Sig" and name "Chan" give
    /// Id "sig_chan" and, once temporary, TableName "temporary_sig_chan".
    /// </summary>
    public string Id => $"{_group}_{_name}";

    public string TableName => $"{Group}_{_name}";

    public string Group => _isTemporary ? $"temporary_{_group}" : _group;

    public string Name {
      get { return _name; }
      set { _name = value.ToLower(); }
    }

    public bool HasIdColumn => _hasIdColumn;

    public IEnumerable<DbSchema> Many => _manyToMany;    

    public FieldType TypeOf(string fieldName)
    {
      return _fields[fieldName].Type;
    }

    /// <summary>
    /// Builds a throwaway T through its parameterless constructor only to read its schema.
    /// </summary>
    public void ParentIs<T>() where T: IDbSerializable
    {
      _parentIs = Activator.CreateInstance<T>().GetSchema();
    }

    public string ParentIdColumnName {
      get {
        return _parentIs != null 
          ? ToIdFieldName(_parentIs) 
          : string.Empty;
      }      
    }

    public Dictionary<string, FieldIdentifier> Fields => _fields;

    public void AddField(string name, FieldType type)
    {
      AddField(name, type, false, false);
    }

    public void AddField(string name, FieldType type, bool isIdentifier)
    {
      _fields[name] = new FieldIdentifier(type, isIdentifier, false);
    }
    /// <summary>
    /// Adding a name again replaces its type and flags.
    /// </summary>
    public void AddField(string name, FieldType type, bool isIdentifier, bool isIndexed)
    {
      _fields[name] = new FieldIdentifier(type, isIdentifier, isIndexed);
    }

    public void HasMany<T>() where T: IDbSerializable
    {
      var schema = Activator.CreateInstance<T>().GetSchema();
      _manyToMany.Add(schema);
    }

    public string[] ListFieldsByType(FieldType type)
    {
      var names = new List<string>();
      foreach(var name in _fields.Keys)
      {
        if (_fields[name].Type == type)
        {
          names.Add(name);
        }
      }
      return names.ToArray();
    }

    private static string TypeToSqlType(FieldType type)
    {
      var ty = "";
      // Aliases share the values of the main members, so FieldType.Integer, for example, hits the
      // Long case. Only a value outside the named ones leaves the empty type.
      switch (type)
      {
        case FieldType.Bool:
          ty = "BOOLEAN";
          break;
        case FieldType.Byte:
          ty = "INTEGER(1)";
          break;
        case FieldType.Long:
          ty = "INTEGER(8)";
          break;
        case FieldType.Double:
          ty = "REAL";
          break;
        case FieldType.Ticks:
          ty = "INTEGER(8)";
          break;
        case FieldType.Text:
          ty = "TEXT";
          break;
        case FieldType.Blob:
          ty = "BLOB";
          break;
      }
      return ty;
    }

    public string FieldListingSql()
    {
      if (_fields.Count > 0)
      {
        StringBuilder sb = null;
        // With no id column the first field starts the list; because at least one field exists, sb
        // is never null below. Example: fields a and b with parent schema "run" give "id, a, b,
        // run_id".
        if (_hasIdColumn) {
          sb = new StringBuilder(ID);
        } 
        foreach (var name in _fields.Keys)
        {
          if (sb == null) {
            sb = new StringBuilder(name);
          } else {
            sb.AppendFormat(", {0}", name);
          }
        }
        var parentIdColumnName = ParentIdColumnName;
        if (!string.IsNullOrEmpty(parentIdColumnName))
        {
          sb.AppendFormat(", {0}", parentIdColumnName);
        }
        return sb.ToString();
      }
      return string.Empty;
    }

    public string CreateTableSql()
    {
      if (_fields.Count > 0)
      {
        StringBuilder sb = null;
        if (_hasIdColumn) {
          sb = new StringBuilder(string.Format("{0} {1}", ID, "INTEGER PRIMARY KEY"));
        }
        foreach (var name in _fields.Keys)
        {
          var typeName = TypeToSqlType(_fields[name].Type);
          var column = $"{name} {typeName}";
          if (sb == null) {
            sb = new StringBuilder(column);
          } else {
            sb.Append($", {column}");            
          }
        }
        var parentIdColumnName = ParentIdColumnName;
        if (!string.IsNullOrEmpty(parentIdColumnName))
        {
          sb.Append($", {parentIdColumnName} INTEGER");
        }
        var sqlCreate = new StringBuilder();
        // Emits this table first and then the parent's full script. Next comes one connection
        // table per partner, holding two INTEGER(8) id columns and no id key, such as "g_a_to_b"
        // with a_id and b_id.
        sqlCreate.AppendLine($"CREATE TABLE IF NOT EXISTS {TableName} ({sb});");
        if (_parentIs != null)
        {
          sqlCreate.AppendLine(_parentIs.CreateTableSql());
        }
        foreach (var item in _manyToMany)
        {
          var connection = CreateConnectionTo(item);
          connection.AddField(ToIdFieldName(this), FieldType.Long);
          connection.AddField(ToIdFieldName(item), FieldType.Long);
          sqlCreate.AppendLine(connection.CreateTableSql());
        }
        return sqlCreate.ToString();
      }
      return string.Empty;
    }

    public string CreateIndexSql()
    {
      if (_fields.Count > 0)
      {
        var sqlIndex = new StringBuilder();
        foreach (var name in _fields.Where(x => x.Value.IsIndexed))
        {
          // Creates one index per field flagged as indexed, named table + field + "Index"; with no
          // flagged fields the result is empty.
          sqlIndex.AppendLine($"create index if not exists {TableName+name.Key+"Index"} on {TableName}({name.Key})");
        }
        return sqlIndex.ToString();
      }
      return string.Empty;
    }

    public DbSchema CreateConnectionTo(DbSchema schema)
    {
      // The connection table takes this schema's current Group, so a temporary schema's connection
      // tables get the prefix too.
      var table = new DbSchema(Group, $"{_name}_to_{schema.Name}") { IsConnectionTable = true };
      return table;
    }

    public string CreateSqlMatchCondition(Record record)
    {
      var condition = new StringBuilder();
      foreach (var name in _fields.Keys)
      {
        // Only identifier fields that are not blobs take part, and fields whose value prints empty
        // are dropped, giving for example "(name = 'x') AND (n = 3)".
        if (_fields[name].Type != FieldType.Blob && _fields[name].IsIdentifier)
        {
          var c = ToCondition(record, name);
          if (c.Length > 0)
          {
            if (condition.Length == 0)
            {
              condition.Append(c);
            } else {
              condition.Append(string.Format(" AND {0}", c));
            }
          }
        }
      }
      return condition.ToString();
    }

    public string CreateSqlInsertStatementFor(Record record)
    {
      var names = new List<string>();
      var values = new List<object>();
      foreach (var name in _fields.Keys)
      {
        // Only fields the record has are written. Text is sanitized and quoted, and bools become 1
        // unless Boolean reports false. Other values use the invariant culture, so doubles keep a
        // dot.
        if (record.ContainsColumn(name))
        {
          names.Add(name);
          if (_fields[name].Type == FieldType.Text) {
            values.Add($"'{Convert.ToString(record[name]).Sanitize()}'");
          } else if (_fields[name].Type == FieldType.Bool) {
            int value = record.Boolean(name) != false ? 1 : 0;
            values.Add(value);
          } else {
            values.Add(Convert.ToString(record[name], CultureInfo.InvariantCulture));
          }
        }
      }
      var idName = ParentIdColumnName;
      // The parent id is added unquoted, as the record holds it.
      if (!string.IsNullOrEmpty(idName) && record.ContainsColumn(idName))
      {
        names.Add(idName);
        values.Add(record[idName]);
      }
      var nameBuild = new StringBuilder();
      var valueBuild = new StringBuilder();
      for (var ii = 0; ii < names.Count; ii++)
      {
        if (ii == 0)
        {
          nameBuild.Append(names[ii]);
          valueBuild.Append(values[ii]);
        } else {
          nameBuild.Append($", {names[ii]}");
          valueBuild.Append($", {values[ii]}");
        }        
      }
      return $"INSERT INTO {TableName} ({nameBuild}) VALUES ({valueBuild})";
    }

    private string ToCondition(Record record, string name)
    {
      // An empty printed value yields no condition; a null value throws here.
      var v = record[name].ToString();
      if (v.Length == 0)
      {
        return string.Empty;
      }
      if (_fields[name].Type == FieldType.Text)
      {
        v = v.Sanitize();
      }
      var value = _fields[name].Type == FieldType.Text ? $"'{v}'" : v;
      return $"({name} = {value})";
    }

    public static string ToIdFieldName(DbSchema schema)
    {
      return $"{schema.Name}_id";
    }

    public void MakeTemporary()
    {
      // Spreads to many-to-many partners but not to the parent schema.
      _isTemporary = true;
      foreach (var s in _manyToMany)
      {
        s.MakeTemporary();
      }
    }
  }
}
