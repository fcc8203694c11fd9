/*
 * Holds one value of one property for one patient and maps it to a three-column text table.
 * WriteTo and ReadFrom use the same three column keys that GetSchema declares, so the three
 * methods must change together.
 */
using System.Text;
using BraneRix.ComponentModel;


sealed class PatientField : IDbSerializable, IPatientField
{
    string _patientGuid;
    string _propertyID;
    string _value;

    public PatientField(string patientGuid, string propertyID, string value) 
    {
        this.PatientGuid = patientGuid;
        this.PropertyID = propertyID;
        this.Value = value;
    }

    public PatientField()
    { }

    public string PatientGuid
    {
        get { return _patientGuid; }
        set { _patientGuid = value; }
    }

    public string PropertyID
    {
        get { return _propertyID; }
        set { _propertyID = value; }
    }

    public string Value
    {
        get { return _value; }
        set { _value = value; }
    }

    /// <summary>
    /// Builds the table description with three text columns, in the same order WriteTo fills them.
    /// </summary>
    public DbSchema GetSchema()
    {
        DbSchema t = new DbSchema(StringTable.GetString(-1347859226), StringTable.GetString(-1347859217));
        t.AddField(StringTable.GetString(-1347875288), FieldType.Text);
        t.AddField(StringTable.GetString(-1347875304), FieldType.Text);
        t.AddField(StringTable.GetString(-1347858300), FieldType.Text);

        return t;
    }

    /// <summary>
    /// Null patient and property IDs are written as empty strings, while Value is written as it is,
    /// null included.
    /// </summary>
    public void WriteTo(Record dbRecord)
    {
        dbRecord[StringTable.GetString(-1347875288)] = this.PatientGuid == null ? string.Empty : this.PatientGuid.ToString();
        dbRecord[StringTable.GetString(-1347875304)] = this.PropertyID == null ? string.Empty : this.PropertyID.ToString();
        dbRecord[StringTable.GetString(-1347858300)] = this.Value;
    }

    /// <summary>
    /// Each column is cast to string, so an ID saved as empty comes back empty, not null.
    /// </summary>
    public void ReadFrom(Record dbRecord)
    {
        this.PatientGuid = (string)dbRecord[StringTable.GetString(-1347875288)];
        this.PropertyID = (string)dbRecord[StringTable.GetString(-1347875304)];
        this.Value = (string)dbRecord[StringTable.GetString(-1347858300)];
    }
}
