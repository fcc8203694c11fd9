using System;
using System.Text;
using BraneRix.ComponentModel;
using IDbSerializable = Lorvitor.ComponentModel.IDbSerializable;
using DbSchema = Lorvitor.ComponentModel.DbSchema;
using Record = Lorvitor.ComponentModel.Record;
using FieldType = Lorvitor.ComponentModel.FieldType;

namespace BraneRix.Logging
{
  /// <summary>
  /// Represents the entry which can be stored in database through <see cref="DatabaseLogAppender"/>.
  /// </summary>
  public class LogEntry : ILogEntry, IDbSerializable
  {
    #region Private variables

    private DateTime	_timeStamp;
    private int			  _level;
    private string		_levelName;
    private string		_message;
    private string		_category;
    private string		_data;
		private string		_user;

		#endregion
		#region Construction

		/// <summary>
    /// Initializes a new instance of the <see cref="LogEntry"/> class.
    /// </summary>
    public LogEntry( ){}

    /// <summary>
    /// Initializes a new instance of the <see cref="LogEntry"/> class.
    /// </summary>
    /// <param name="timestamp">The timestamp.</param>
		/// <param name="user">The user for which the entry is stored.</param>
		/// <param name="level">The level.</param>
		/// <param name="levelName">The name of the level.</param>
		/// <param name="message">The message.</param>
    /// <param name="category">The category.</param>
    /// <param name="data">The aditional information.</param>
    public LogEntry(DateTime timestamp, string user, int level, string levelName, string message, string category, string data)
    {
      _timeStamp = timestamp;
			_level = level;
      _levelName = levelName;
      _message = message;
      _category = category;
      _data = data;
			_user = user;
    }
		#endregion

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
    public override string ToString()
    {
      StringBuilder _builder = new StringBuilder();
      // The timestamp uses the current culture's default format, so this text depends on locale.
      _builder.Append(_timeStamp.ToString());
      _builder.Append(";");
      _builder.Append(_category);
      _builder.Append(";");
			_builder.Append(_user);
			_builder.Append(";");
			_builder.Append(_level.ToString());
      _builder.Append(";");
      _builder.Append(_message);
      _builder.Append(";");
			// Empty or null data leaves out both the field and its trailing separator, so the
			// number of fields changes.
			if( (string.IsNullOrEmpty(_data) == false) )
			{
				_builder.Append(_data);
				_builder.Append(";");
			}

      return _builder.ToString();
    }

    #region Properties

    /// <summary>
    /// Gets the time stamp.
    /// </summary>
    /// <value>The time stamp.</value>
    public DateTime TimeStamp
    {
      get
      {
        return _timeStamp;
      }
    }

    /// <summary>
    /// Gets the message.
    /// </summary>
    /// <value>The message.</value>
    public string Message
    {
      get
      {
        return _message;
      }
    }

    /// <summary>
    /// Gets the category.
    /// </summary>
    /// <value>The category.</value>
    public string Category
    {
      get
      {
        return _category;
      }
    }

    /// <summary>
    /// Gets the level.
    /// </summary>
    /// <value>The level.</value>
    public int Level
    {
      get
      {
        return _level;
      }
    }

    /// <summary>
    /// Gets the name of the level.
    /// </summary>
    /// <value>The name of the level.</value>
    public string LevelName
    {
      get
      {
        return _levelName;
      }
    }

    /// <summary>
    /// Gets the data.
    /// </summary>
    /// <value>The additional information.</value>
    public string Data
    {
      get
      {
        return _data;
      }
    }

		/// <summary>
		/// Gets the user.
		/// </summary>
		/// <value>The user which owns the log entry.</value>
		public string User
		{
			get
			{
				return _user;
			}
		}
		#endregion

		#region IDbSerializable Members

		/// <summary>
		/// Gets the schema.
		/// </summary>
		/// <returns>Schema of entity</returns>
		DbSchema IDbSerializable.GetSchema()
		{
			// The schema has no levelName column, so the level name is not stored or read back.
			DbSchema schema = new DbSchema("logging", "log_entry");

			schema.AddField("time", FieldType.Ticks);
			schema.AddField("user", FieldType.Text);
			schema.AddField("level", FieldType.Long);
			schema.AddField("message", FieldType.Text);
			schema.AddField("category", FieldType.Text);
			schema.AddField("data", FieldType.Text);

			return schema;
		}

		/// <summary>
		/// Writes the state to database record.
		/// </summary>
		/// <param name="record">The database record to save state.</param>
		void IDbSerializable.WriteTo(Record record)
		{
      // The time is stored as raw Ticks, which keeps full precision but drops DateTime.Kind.
      record["time"] = _timeStamp.Ticks;
			record["user"] = _user;
      record["level"] = _level;
      record["message"] = _message;
      record["category"] = _category;
      record["data"] = _data;
		}

		/// <summary>
		/// Reads state from database record.
		/// </summary>
		/// <param name="record">The database record which holds state.</param>
		void IDbSerializable.ReadFrom(Record record)
		{
      // The time is rebuilt from ticks with Kind Unspecified. The direct string casts throw if a
      // column is not a string, for example a database null.
      _timeStamp = new DateTime( record.Long("time") );
			_user = (string)record["user"];
      // Convert.ToInt32 accepts any convertible numeric type the provider returns for the level
      // column.
      _level = Convert.ToInt32( record["level"] );
			_message = (string)record["message"];
      _category = (string)record["category"];
      _data = (string)record["data"];
		}
		#endregion
	}
}
