/*
 * Loads the rows of a schema's table from a table container into Record objects. Child tables
 * listed in the schema's Many collection are loaded recursively, and each child row is attached to
 * the parent whose "id" matches its id-field value. The result is restored to the order in which
 * rows were read, and it can be enumerated or extended with Add.
 */
using Lorvitor.ComponentModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
    public class Records : IEnumerable<Record>
    {
        private DbSchema _schema;
        private IDbTableContainer _tableContainer;
        private List<Record> _records;

        public Records(DbSchema schema, IDbTableContainer container = null)
        {
            _schema = schema;
            _records = new List<Record>();
            // Without a container, the list starts empty and is filled only through Add.
            if (container != null) {
                _tableContainer = container;
                _records = InitializeRecords(schema);
            }
        }

        private List<Record> InitializeRecords(DbSchema schema)
        {
            // Get all my records
            var records = new List<Record>();
            // The running number records read order, so the final OrderBy can undo the sorting by
            // id that AttachChildren does.
            int number = 0;
            foreach (var row in _tableContainer.RowsIn(schema.Id))
            {
                records.Add(new Record(row, schema, _tableContainer, number++));
            }

            // Get all my foreign records 
            var childRecords = new Dictionary<string, List<Record>>();
            var idField = DbSchema.ToIdFieldName(schema);
            // The recursion also loads grandchildren into each child before the children are
            // attached here; child tables missing from the container are skipped.
            foreach (var manySchema in schema.Many)
            {
                if (_tableContainer.ContainsTable(manySchema.Id))
                {
                    childRecords.Add(manySchema.Id, new List<Record>());
                    childRecords[manySchema.Id].AddRange(InitializeRecords(manySchema));
                }
            }

            // Assign foreign records to my records
            records = AttachChildren(records, childRecords, idField);

            // Order on creation
            return records.OrderBy(a => a.OrderNumber).ToList();
        }

        private static List<Record> AttachChildren(List<Record> records, Dictionary<string, List<Record>> childRecords, string idField)
        {
            // Only child rows that have the id-field column, a value and the field name can be
            // attached.
            var orphans = childRecords.SelectMany(a => a.Value.Where(b => b.ContainsColumn(idField) && b.HasValue(idField) && b.FieldNames.Contains(idField))).ToList();

            var index = 0;
            if (orphans.Count > 0)
            {
                var orderedOrphans = orphans.Where(a => a.ContainsColumn(idField)).GroupBy(a => Convert.ToInt64(a[idField])).Select(a => new { Key = a.Key, Records = a.ToList() }).OrderBy(a => a.Key).ToList();
                records = records.Where(a => a.HasValue("id")).OrderBy(a => Convert.ToInt64(a["id"])).ToList();

                // This is a merge walk over both id-sorted lists. With parents 1 and 3 and child
                // groups 1, 2, 3 and 5, group 1 joins parent 1, group 2 is passed over, group 3
                // joins parent 3, and group 5 is left unattached.
                foreach (var record in records)
                {
                    var group = orderedOrphans[index];
                    var id = Convert.ToInt64(record["id"]);
                    while (group.Key <= id)
                    {
                        if (id == group.Key)
                        {
                            record.AddChildRows(group.Records);
                        }

                        // When all groups are used up, the remaining parents are still returned,
                        // just without children.
                        if (++index >= orderedOrphans.Count)
                        {
                            return records;
                        }

                        group = orderedOrphans[index];
                    }
                }
            }
            return records;
        }

        #region IEnumerable<Record> Members

        public void Add(IEnumerable<Record> records) { _records.AddRange(records); }

        /// <summary>
        /// Each read gives a new enumerator over the live list, so calling Add during enumeration
        /// makes that enumerator throw.
        /// </summary>
        public IEnumerator<Record> Enumerator { get { return _records.GetEnumerator(); } }

        public IEnumerator<Record> GetEnumerator()
        {
            return Enumerator;
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Enumerator;
        }

        #endregion
    }
}
