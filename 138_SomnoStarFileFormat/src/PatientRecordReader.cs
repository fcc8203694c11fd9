internal sealed partial class PatientRecordReader
{
    /// <summary>
    /// Raw record bytes, read through the single forward cursor readPos that every Get and Parse
    /// helper advances.
    /// </summary>
    private readonly byte[] buffer;
    private int readPos = 0;

    public PatientRecordReader(byte[] buffer)
    {
        this.buffer = buffer;
    }

    /// <summary>
    /// Reads the record in one forward pass of fixed-width fields whose widths must match the file
    /// byte for byte. A second call continues from the current cursor instead of restarting.
    /// </summary>
    public void Parse()
    {
        // Each GetString consumes its width plus one byte. The last name therefore takes 12 bytes,
        // the first name starts at 12, and the client reference starts at 33.
        LastName(GetString(11));
        FirstName(GetString(20));
        string clientReference = GetString(20);
        if (!string.IsNullOrEmpty(clientReference))
            FirstName(FirstName() + ", " + clientReference);
        MiddleName(GetString(33));
        BirthDate(ParseDateTime());
        Address(GetString(43));
        // Unassigned reads still advance the cursor, which keeps later fields aligned.
        GetInteger();
        GetInteger();
        RecordDate(ParseDateTime());
        GetInteger();
        GetInteger();
        GetInteger();
        GetInteger();
        GetInteger();
        GetString(20);
        Phone(GetString(40));
        // The second phone is appended after ", ", or used alone when the first is empty.
        string secondPhone = GetString(40);
        if (!string.IsNullOrEmpty(secondPhone))
        {
            if (!string.IsNullOrEmpty(Phone()))
                Phone(Phone() + ", " + secondPhone);
            else
                Phone(secondPhone);
        }
        Email(GetString(26));
        City(GetString(2));
        Region(GetString(10));
        PostalCode(GetString(20));
        GetString(40);
        GetString(20);
        Country(GetString(20));
        GetString(5);
        GetString(50);
        GetString(20);
        GetString(5);
        GetString(40);
        GetString(40);
        GetString(26);
        GetString(2);
        GetString(10);
        GetString(50);
        GetString(50);
        GetString(50);
        GetString(50);
        GetString(50);
        GetString(20);
        GetString(50);
        GetString(40);
        GetString(40);
        GetString(26);
        GetString(2);
        GetString(10);
        GetString(20);
        GetString(40);
        GetString(40);
        GetString(6);
        string genderText = GetString(10);
        Gender(ParseGender(genderText));
        GetString(6);
        GetString(30);
        GetString(80);
        GetString(245);
        GetString(80);
        GetString(245);
        GetString(245);
        GetString(80);
        GetString(40);
        GetString(40);
        GetString(40);
        GetString(40);
        GetString(40);
        GetString(40);
        GetString(245);
        int qualifierCount = 12;
        // Twelve 40-byte entries plus one byte each: 12 * 40 + 12 = 492 bytes, skipped raw since
        // GetBytes adds no extra byte.
        GetBytes(qualifierCount * 40 + qualifierCount);
        Occupation(GetString(40));
        GetString(80);
        GetString(250);
        GetString(6);
        // A value that does not parse leaves the earlier one, which is 0 on a new reader.
        if (int.TryParse(GetString(6), out var ivalue))
            Height(ivalue);
        GetString(6);
        if (int.TryParse(GetString(6), out var wvalue))
            Weight(wvalue);
    }
}
