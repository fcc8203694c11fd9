/*
 * Wraps a database connection and its current transaction, and adds schema work: building a data
 * adapter from SQL text, asking whether a named entity of a given kind exists, and creating a
 * table from a DbSchema.
 */
using System;
using System.Data.Common;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/IDataSource.xmldoc' file='Type[@name="IDataSource"]/*'/>
	public interface IDataSource
	{
		void CloseAll();
		void CloseActive();
		void BeginTransaction();
		void CancelTransaction();
		void CommitTransaction();

		#region Properties
		/// <include path='Docs/IDataSource.xmldoc' file='Property[@name="Connection"]/*'/>
		DbConnection Connection { get;}

		/// <include path='Docs/IDataSource.xmldoc' file='Property[@name="Transaction"]/*'/>
		DbTransaction Transaction { get; }
		#endregion

		DbDataAdapter CreateAdapter(string sql);

		bool DataBaseEntityExists(string entityName, DatabaseEntityType entityType);

		void CreateTable(DbSchema schema);
	}
}
