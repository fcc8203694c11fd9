/*
 * Stores one dumped block of bytes with its time and a type label as a record matching the schema
 * GetSchema describes. WriteTo and ReadFrom use the same three field names, and the timestamp
 * travels as its Ticks count, so a write followed by a read restores the same instant.
 */
#region Usings

using System;
using Lorvitor.ComponentModel;

#endregion

namespace Lorvitor.DeviceFrameworkCore
{
    public class DumpData : IDbSerializable
    {
        private DateTime timestamp;
        private byte[] data;
        private string type;

        #region IDbSerializable Members

        public DbSchema GetSchema()
        {
            var schema = new DbSchema("DumpData", "Dump");
            schema.AddField("Timestamp", FieldType.Integer);
            schema.AddField("Data", FieldType.Blob);
            schema.AddField("Type", FieldType.Text);
            return schema;
        }

        /// <summary>
        /// This Method puts data regarding this -> into a Record
        /// </summary>
        /// <param name="record">the record</param>
        public void WriteTo(Record record)
        {
            // Ticks drop DateTime.Kind, so the value read back has Kind Unspecified.
            record["Timestamp"] = Timestamp.Ticks;
            record["Data"] = Data;
            record["Type"] = Type;
        }

        /// <summary>
        /// This Method reads the data from a Record into this ->
        /// </summary>
        /// <param name="record">the record</param>
        public void ReadFrom(Record record)
        {
            // The cast requires the record to hold a boxed long; a boxed value of any other
            // numeric type throws InvalidCastException.
            Timestamp = new DateTime((long) record["Timestamp"]);
            Data = (byte[]) record["Data"];
            Type = (string) record["Type"];
        }

        #endregion

        #region Public Properties

        public DateTime Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }

        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        #endregion
    }
}
