/*
 * Stores the patient fields that Parse fills. Each is a private field with a same-named getter and
 * setter overload pair instead of a property. Values stay at their type defaults until Parse runs,
 * and the public setters let callers overwrite what was parsed.
 */
using System;
using Lorvitor.ComponentModel;

internal sealed partial class PatientRecordReader
{
    private string lastName;
    public string LastName() { return lastName; }
    public void LastName(string value) { lastName = value; }

    /// <summary>
    /// Parse may append the client reference here, giving "first, reference".
    /// </summary>
    private string firstName;
    public string FirstName() { return firstName; }
    public void FirstName(string value) { firstName = value; }

    private string middleName;
    public string MiddleName() { return middleName; }
    public void MiddleName(string value) { middleName = value; }

    /// <summary>
    /// Holds the default DateTime when the stored day, month or year was zero.
    /// </summary>
    private DateTime birthDate;
    public DateTime BirthDate() { return birthDate; }
    public void BirthDate(DateTime value) { birthDate = value; }

    private string address;
    public string Address() { return address; }
    public void Address(string value) { address = value; }

    private DateTime recordDate;
    public DateTime RecordDate() { return recordDate; }
    public void RecordDate(DateTime value) { recordDate = value; }

    /// <summary>
    /// May hold two numbers joined by ", " when the file has a second phone.
    /// </summary>
    private string phone;
    public string Phone() { return phone; }
    public void Phone(string value) { phone = value; }

    private string email;
    public string Email() { return email; }
    public void Email(string value) { email = value; }

    private string city;
    public string City() { return city; }
    public void City(string value) { city = value; }

    private string region;
    public string Region() { return region; }
    public void Region(string value) { region = value; }

    private string postalCode;
    public string PostalCode() { return postalCode; }
    public void PostalCode(string value) { postalCode = value; }

    private string country;
    public string Country() { return country; }
    public void Country(string value) { country = value; }

    private string occupation;
    public string Occupation() { return occupation; }
    public void Occupation(string value) { occupation = value; }

    /// <summary>
    /// Set from the ten-character gender field through ParseGender.
    /// </summary>
    private GenderType gender;
    public GenderType Gender() { return gender; }
    public void Gender(GenderType value) { gender = value; }

    /// <summary>
    /// Height and weight stay 0 unless their six-character fields parse as integers.
    /// </summary>
    private int height;
    public int Height() { return height; }
    public void Height(int value) { height = value; }

    private int weight;
    public int Weight() { return weight; }
    public void Weight(int value) { weight = value; }
}
