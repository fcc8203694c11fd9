using System;
using System.Runtime.InteropServices;

namespace BraneRix.Licensing
{
    using System;



    /// <summary>
    /// Equality is decided only by ID and properties, in order. Name is stored and persisted but
    /// never compared.
    /// </summary>
    public class AllowedAssembly : IComparable<AllowedAssembly>, Lorvitor.ComponentModel.IDbSerializable
    {
        private string id;
        private string assembly;
        private AssemblyProperty[] properties;

        /// <summary>
        /// A parameterless constructor, needed for database deserialization, which fills the fields
        /// through ReadFrom.
        /// </summary>
        public AllowedAssembly()
            : this(String.Empty, String.Empty, new AssemblyProperty[] { })
        {

        }

        public AllowedAssembly(
            string id, 
            string name,
            params AssemblyProperty[] properties)
        {
            // Set the Guid ID of the assembly
            setID(id);

            // Set the name of the assembly
            setName(name);

            // Set any associated assembly properties
            setProperties(properties);
        }

        /// <summary>
        /// The Guid ID of the allowed assembly
        /// </summary>
        public string ID
        {
            get { return id; }
        }
        private void setID(string value)
        {
            id = value;
        }

        /// <summary>
        /// The name of the assembly that is allowed to participate
        /// in the current license.
        /// </summary>
        public string Name
        {
            get { return assembly; }
        }

        private void setName(string value)
        {
            assembly = value;
        }

        /// <summary>
        /// The allowed assemlby properties
        /// </summary>
        public AssemblyProperty[] Properties
        {
            get { return properties; }
        }

        private void setProperties(AssemblyProperty[] value)
        {
            // The array is stored without copying, so a caller that keeps its reference can change
            // the properties. A null array makes CompareTo and ToXml throw.
            this.properties = value;
        }

        #region IComparable<AllowedAssembly> Members

        public int CompareTo(AllowedAssembly other)
        {
            // The comparison uses the current culture and is case-sensitive, so GUID strings that
            // differ only in case are treated as different assemblies. A null ID throws here.
            int i = ID.CompareTo(other.ID);
            // If the IDs don't match, return the result
            if (i != 0)
                return i;

            // Comparing lengths before elements makes the ordering valid and keeps the loop below
            // inside both arrays.
            i = this.Properties.Length.CompareTo(other.Properties.Length);
            // If their lengths don't match, return the result
            if (i != 0)
                return i;

            // Properties are compared by position, so the same set of properties in a different
            // order is not equal.
            for (int j = 0; j < this.Properties.Length; j++)
            {
                i = this.Properties[j].CompareTo(other.Properties[j]);
                if (i != 0)
                    return i;
            }
            return i;
        }

        #endregion

        #region IDbSerializable Members

        public Lorvitor.ComponentModel.DbSchema GetSchema()
        {
            // Record management for the allowed assembly
            Lorvitor.ComponentModel.DbSchema schema =
                new Lorvitor.ComponentModel.DbSchema(
                    "allowed_assemblies",
                    AllowedAssemblyLicense.Assembly);

            // The field for storing the ID of the assembly
            schema.AddField(
                AllowedAssemblyLicense.ID,
                Lorvitor.ComponentModel.FieldType.Text,
                true);
            // The field for storing the name of the assembly
            schema.AddField(
                AllowedAssemblyLicense.ItemName,
                Lorvitor.ComponentModel.FieldType.Text);
            // Each assembly will have many properties
            schema.HasMany<AssemblyProperty>();

            // return a schema
            return schema;
        }

        public void WriteTo(Lorvitor.ComponentModel.Record record)
        {
            // Writes the ID and Name field into the given
            // serialized record.
            record[AllowedAssemblyLicense.ID] = ID;
            record[AllowedAssemblyLicense.ItemName] = Name;

            // Include any properties the assembly was 
            // configured with
            record.WriteMany<AssemblyProperty>(this.Properties);
        }

        public void ReadFrom(Lorvitor.ComponentModel.Record record)
        {
            // Sets the ID and the Name fields from the serialized
            // format
            setID(record[AllowedAssemblyLicense.ID].ToString());
            // ToString throws if the field is missing or holds null, so a stored record must have
            // both ID and Name.
            setName(record[AllowedAssemblyLicense.ItemName].ToString());

            // Read and record the properties of this allowed
            // assembly
            this.setProperties(
                record.ReadMany<AssemblyProperty>());
        }

        #endregion
    }
}
