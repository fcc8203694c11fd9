/*
 * Builds a log4net ADO.NET appender that writes audit events into a SQLite file. GetSqlAppender
 * first makes sure the file, its folder and the schema exist. It then sets up the appender with
 * the same connection string and four insert parameters. Date and username come from log4net
 * layouts, while recordingid and message are read by SQLiteAppenderParameter.
 */
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using Microsoft.Data.Sqlite;
using Lorvitor.Dalbevik.Auditing.Properties;
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;

namespace Lorvitor.Dalbevik.Auditing;

public static class SqlAppender
{
    public static IAppender GetSqlAppender(string filename)
    {
        // A null or empty filename yields no appender, so callers must handle a null return.
        if (string.IsNullOrEmpty(filename))
        {
            return null;
        }

        // Runs before the appender is activated, so the schema command has already run when the
        // first insert happens.
        CheckDatabase(filename);

        var adoNetAppender = new AdoNetAppender
        {
            Name = @"SqlAppender",
            ConnectionType = @"Microsoft.Data.Sqlite.SqliteConnection, Microsoft.Data.Sqlite",
            ConnectionString = BuildConnectionString(filename),
            CommandText = AuditResources.InsertCommandText,
            BufferSize = 1,
            ReconnectOnError = true,
        };

        adoNetAppender.AddParameter(new AdoNetAppenderParameter
        {
            ParameterName = @"@date",
            DbType = DbType.DateTime,
            Layout = new RawTimeStampLayout(),
        });

        adoNetAppender.AddParameter(new AdoNetAppenderParameter
        {
            ParameterName = @"@username",
            DbType = DbType.String,
            Layout = new Layout2RawLayoutAdapter(new PatternLayout(@"%username")),
        });

        adoNetAppender.AddParameter(new SQLiteAppenderParameter
        {
            ParameterName = @"@recordingid",
            DbType = DbType.String,
            Layout = new Layout2RawLayoutAdapter(new PatternLayout(@"@recordingid")),
        });

        adoNetAppender.AddParameter(new SQLiteAppenderParameter
        {
            ParameterName = @"@message",
            DbType = DbType.String,
            Layout = new Layout2RawLayoutAdapter(new PatternLayout(@"%message"))
        });

        // Applies the settings above; log4net expects this call after configuration and before
        // logging.
        adoNetAppender.ActivateOptions();

        return adoNetAppender;
    }

    private static void CheckDatabase(string filename)
    {
        // A missing file is created empty, along with any missing parent folders; the schema
        // command then runs on every call, whether or not the file already existed.
        if (!File.Exists(filename))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
            using (File.Create(filename))
            {
            }
        }

        SetUpSchema(filename);
    }

    private static void SetUpSchema(string filename)
    {
        using (var connection = new SqliteConnection())
        {
            connection.ConnectionString = BuildConnectionString(filename);
            connection.Open();

            using (var command = connection.CreateCommand())
            {
                command.CommandText = AuditResources.CreateCommandText;
                command.ExecuteNonQuery();
            }
            connection.Close();
        }
    }

    /// <summary>
    /// Shared by the schema setup and the appender, so both open the same file with the same
    /// password.
    /// </summary>
    private static string BuildConnectionString(string filename)
    {
        var builder = new SqliteConnectionStringBuilder
        {
            DataSource = filename,
            Password = AuditResources.DbWord
        };
        return builder.ToString();
    }
}

/// <summary>
/// Takes a parameter's value from a same-named public property on the logged message object, not
/// from its layout.
/// </summary>
public class SQLiteAppenderParameter : AdoNetAppenderParameter
{
    public override void FormatValue(IDbCommand command, LoggingEvent loggingEvent)
    {
        object result = null;
        // For example, "@recordingid" becomes "recordingid"; GetProperty matches it
        // case-sensitively, and a null message, a missing property or a null value all store
        // DBNull.Value.
        string propertyName = ParameterName.Replace("@", string.Empty);
        object message = loggingEvent.MessageObject;
        if (message != null)
        {
            PropertyInfo info = message.GetType().GetProperty(propertyName);
            if (info != null)
            {
                result = info.GetValue(message, null);
            }
        }

        ((IDbDataParameter)command.Parameters[ParameterName]).Value = result ?? DBNull.Value;
    }
}
