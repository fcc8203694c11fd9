using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/IData.xmldoc' file='Type[@name="IData"]/*'/>
	public interface IData : IQueryable, IDisposable
	{
		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicAddExistingTable"]/*'/>
		void AddExistingtable(string tableName);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicClear"]/*'/>
		void Clear();

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicClearRecordsFor_1"]/*'/>
		void ClearRecordsFor<S>();

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicClearRecordsFor_2"]/*'/>
		void ClearRecordsFor(DbSchema schema);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicColumnExists"]/*'/>
		bool ColumnExists(string tableName, string columnName);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicDeleteRecords_1"]/*'/>
		void DeleteRecords<S>(string condition, params object[] values);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicDeleteRecords_2"]/*'/>
		void DeleteRecords(DbSchema schema, string condition, params object[] values);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicDispose"]/*'/>
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "Dispose", Justification = "This is part of the standard Dispose pattern, leave it alone.")]
		void Dispose();

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicExecuteNonQuery"]/*'/>
		void ExecuteNonQuery(DbSchema dbSchema, string sql);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicInsert_1"]/*'/>
		DbRecord<S> Insert<S>(params S[] objects);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicInsert_2"]/*'/>
		DbRecord<S> Insert<S>(IEnumerable<S> objects);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicInsert_3"]/*'/>
		IList<Record> Insert(DbSchema schema, params Record[] records);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicInsert_4"]/*'/>
		IList<Record> Insert(DbSchema schema, IEnumerable<Record> records);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicRead_1"]/*'/>
		DbRecord<S> Read<S>(string condition, params object[] values);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicRead_2"]/*'/>
		DbRecord<S> Read<S>(IEnumerable<string> filters);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicRead_3"]/*'/>
		Records Read(DbSchema schema, string condition, params object[] values);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicRead_4"]/*'/>
		Records Read(DbSchema schema, IEnumerable<string> filters);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicReadId_1"]/*'/>
		long ReadId<S>(string condition, params object[] values);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicReadId_2"]/*'/>
		long ReadId(DbSchema schema, string condition, params object[] values);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicReadIds_1"]/*'/>
		long[] ReadIds<S>(string condition, params object[] values);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicReadIds_2"]/*'/>
		long[] ReadIds(DbSchema schema, string condition, params object[] values);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicRemoveAll"]/*'/>
		void RemoveAll<S>(IEnumerable<S> objects);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicRunQuery"]/*'/>
		IDbRecord[] RunQuery(string query);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicRunQueryFiltered_1"]/*' />
		T[] RunQueryFiltered<T>(string query);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicTableExists"]/*'/>
		bool TableExists(string tableName);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicTransactGenericOperations"]/*'/>
		void TransactGenericOperations<S>(IEnumerable<Operation<S>> Operations);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicUpdate_1"]/*'/>
		void Update<S>(params S[] objects);

		/// <include path='Docs/IData.xmldoc' file='Method[@name="PublicUpdate_2"]/*'/>
		void Update<S>(IEnumerable<S> objects);
	}
}
