/*
 * Keeps process-wide data-access state: named command sets holding insert and table-listing SQL
 * templates, the active IData, and a CultureInfo that defaults to the invariant culture. The
 * static constructor registers the ODBC and SQL sets. Initialize must then be called once; it adds
 * the OleDb set and makes Active an AdoData over a data source built from the configured
 * connection string. Helpers build a data source for an alias's file and test whether that file
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/Data.xmldoc' file='Type[@name="Data"]/*'/>
	public static class Data
	{
		/// <summary>
		/// Keyed by command-set name. The static constructor fills two entries and Initialize adds
		/// the OleDb one.
		/// </summary>
		static Dictionary<string, StandardCommandSet> _commandSets;

		/// <include path='Docs/Data.xmldoc' file='Method[@name="Constructor"]/*'/>
		static Data()
		{
			_commandSets = new Dictionary<string, StandardCommandSet>();

			CreateDefaultCommandSets();
		}

		static void CreateDefaultCommandSets()
		{
			StandardCommandSet odbcCommandSet = new StandardCommandSet();
			odbcCommandSet.PopulateCommand = "INSERT INTO [{0}] ( {1} ) VALUES ( {2} )";
			// Only the ODBC and OleDb sets get a table-listing query; the SQL set below sets only
			// PopulateCommand.
			odbcCommandSet.SelectTablesCommand = "SELECT * FROM [SysObjects] WHERE xType = 'U'";

			_commandSets.Add("OdbcCommandSet", odbcCommandSet);

			StandardCommandSet sqlCommandSet = new StandardCommandSet();
			sqlCommandSet.PopulateCommand = "INSERT INTO [{0}] ( {1} ) VALUES ( {2} )";

			_commandSets.Add(DatabaseDataConstants.SqlCommandSet, sqlCommandSet);
		}

		/// <include path='Docs/Data.xmldoc' file='Method[@name="Initialize"]/*'/>
		/// <exception cref="InvalidOperationException">Thrown if <see cref="Initialize"/> has already been called.</exception>
		public static void Initialize(DatabaseType defaultDbType)
		{
			// Protection for multiple initializations.
			if (_commandSets.ContainsKey(DatabaseDataConstants.OleDbCommandSet))
			{
				throw new InvalidOperationException("Initialize has already been called.");
			}

			// OleDbType must be changed in every new provider implementation because of unique datatypes used by MS Access.
			StandardCommandSet actionObjects = new StandardCommandSet();
			actionObjects.PopulateCommand = "INSERT INTO [{0}] ( {1} ) VALUES ( {2} )";
			actionObjects.SelectTablesCommand = "SELECT * FROM [MSysObjects] WHERE Type = 1 AND Flags = 0";

			// Adding this key is what makes any later Initialize call throw.
			_commandSets.Add(DatabaseDataConstants.OleDbCommandSet, actionObjects);

			InitializeInternal();
		}

		#region Properties
		static IData _active;

		/// <include path='Docs/Data.xmldoc' file='Property[@name="Active"]/*'/>
		public static IData Active
		{
			// Null until Initialize has run.
			get { return _active; }
		}

		#endregion

		#region Properties

		static CultureInfo _cultureInfo = CultureInfo.InvariantCulture;

		/// <include path='Docs/Data.xmldoc' file='Property[@name="CultureInfo"]/*'/>
		public static CultureInfo CultureInfo
		{
			get
			{ return _cultureInfo; }
			set
			{ _cultureInfo = value; }
		}

		#endregion

		#region Global Methods

		/// <include path='Docs/Data.xmldoc' file='Method[@name="CreateDatabaseSource"]/*'/>
		public static IDataSource CreateDatabaseSource(AliasEventArgs e)
		{
			// Builds a data source whose data file path is the alias's Location, with a fixed
			// maximum size and password in the connection string. e.Alias must not be null.
			return new SqlDataSource(string.Format(@"Data Source={0};SSCE:Max Database Size=2048;Password=PLACEHOLDER_PASSWORD", e.Alias.Location));
		}

		/// <include path='Docs/Data.xmldoc' file='Method[@name="RequiresCreation"]/*'/>
		public static bool RequiresCreation(string location)
		{
			// True when no file exists at location.
			return !File.Exists(location);
		}
		#endregion

		#region Static/Private Methods

		static void InitializeInternal()
		{
			AdoData ado = new AdoData(CreateDataSource());
			_active = ado;
		}

		static IDataSource CreateDataSource()
		{
			string connectionString = DataConfiguration.ConnectionString;

			// With ProtectedLocation on, the value of ConnectionStringProtectedLocation becomes
			// the connection string in place of the configured one.
			if (DataConfiguration.All.ProtectedLocation)
			{
				connectionString = DataConfiguration.ConnectionStringProtectedLocation;
			}

			// Trim throws NullReferenceException if the chosen string is null.
			connectionString = connectionString.Trim();

			return new SqlDataSource(connectionString);
		}

		#endregion
	}
}
