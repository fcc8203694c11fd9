/*
 * Holds the values of one parsed recording header, each behind a pair of same-named methods: the
 * form with no argument returns the field and the form with one argument replaces it.
 * FileHeaderReader.ReadHeader creates an instance and sets each field in the order it reads the
 * bytes. It then overwrites the variable block number with a count computed from the stream
 * length. FileHeaderReader's channel helpers later read lead types, high frequencies, the machine
 * version and several text fields to build channel templates. The setters do no checking, and the
 * array setters keep the caller's array reference rather than a copy.
 */
using System;

internal sealed class FileHeader
{
    /// <summary>
    /// ReadHeader only returns a header whose first 8 bytes, decoded as ASCII, matched its expected
    /// signature string.
    /// </summary>
    private string _magicString;
    private ushort _magicNumber;
    /// <summary>
    /// Byte length of the block that follows the fixed 522-byte header. ReadHeader reads at most
    /// this many bytes into _reservedII, and UpdateMISHNE subtracts it, plus 522, from the stream
    /// length.
    /// </summary>
    private int _variableBlockSize;
    /// <summary>
    /// Read from the stream first, then replaced by UpdateMISHNE's count derived from the stream
    /// length and _leadMode.
    /// </summary>
    private int _variableBlockNumber;
    private int _staticBlockNumber;
    private int _fullBlockNumber;
    private short _channelNumber;
    private string _patientFirstName;
    private string _patientLastName;
    private string _patientID;
    private short _sex;
    private short _resolution;
    /// <summary>
    /// Built from day, month and year shorts; a negative part gives 1 January 2000. The end and
    /// birth dates follow the same rule.
    /// </summary>
    private System.DateTime _recordStart;
    private System.DateTime _recordEnd;
    private System.DateTime _recordBirth;
    /// <summary>
    /// Unlike the other three dates, its three shorts become the hour, minute and second of 1
    /// January 2000.
    /// </summary>
    private System.DateTime _recordRecord;
    /// <summary>
    /// Used as a divisor in UpdateMISHNE, so a zero here makes ReadHeader return null.
    /// </summary>
    private short _leadMode;
    /// <summary>
    /// Each of the three lead arrays holds 12 entries when filled by ReadHeader; _leadType codes
    /// are looked up in SignalTypeRegistry.
    /// </summary>
    private short[] _leadType;
    private short[] _lFrequency;
    /// <summary>
    /// GetScale multiplies an entry by 32767 and by 1e-9 to form a channel's scale.
    /// </summary>
    private short[] _hFrequency;
    private short _duration;
    private string _machineName;
    /// <summary>
    /// CreateChannelTemplate copies this value into the channel's SamplingRate.
    /// </summary>
    private short _machineVersion;
    private string _manufacturer;
    private string _reserved;
    /// <summary>
    /// 88 raw bytes, stored undecoded.
    /// </summary>
    private byte[] _leadDescription;
    /// <summary>
    /// Up to _variableBlockSize bytes, or fewer if the stream ends first.
    /// </summary>
    private byte[] _reservedII;
    public FileHeader()
    {
    }
    public string magicString()
    {
        return _magicString;
    }
    public void magicString(string value)
    {
        _magicString = value;
    }
    public ushort magicNumber()
    {
        return _magicNumber;
    }
    public void magicNumber(ushort value)
    {
        _magicNumber = value;
    }
    public int variableBlockSize()
    {
        return _variableBlockSize;
    }
    public void variableBlockSize(int value)
    {
        _variableBlockSize = value;
    }
    public int staticBlockNumber()
    {
        return _staticBlockNumber;
    }
    public void staticBlockNumber(int value)
    {
        _staticBlockNumber = value;
    }
    public int fullBlockNumber()
    {
        return _fullBlockNumber;
    }
    public void fullBlockNumber(int value)
    {
        _fullBlockNumber = value;
    }
    public int variableBlockNumber()
    {
        return _variableBlockNumber;
    }
    public void variableBlockNumber(int value)
    {
        _variableBlockNumber = value;
    }
    public short channelNumber()
    {
        return _channelNumber;
    }
    public void channelNumber(short value)
    {
        _channelNumber = value;
    }
    public string patientFirstName()
    {
        return _patientFirstName;
    }
    public void patientFirstName(string value)
    {
        _patientFirstName = value;
    }
    public string patientLastName()
    {
        return _patientLastName;
    }
    public void patientLastName(string value)
    {
        _patientLastName = value;
    }
    public string patientID()
    {
        return _patientID;
    }
    public void patientID(string value)
    {
        _patientID = value;
    }
    public short sex()
    {
        return _sex;
    }
    public void sex(short value)
    {
        _sex = value;
    }
    public short resolution()
    {
        return _resolution;
    }
    public void resolution(short value)
    {
        _resolution = value;
    }
    public System.DateTime recordStart()
    {
        return _recordStart;
    }
    public void recordStart(System.DateTime value)
    {
        _recordStart = value;
    }
    public System.DateTime recordEnd()
    {
        return _recordEnd;
    }
    public void recordEnd(System.DateTime value)
    {
        _recordEnd = value;
    }
    public System.DateTime recordBirth()
    {
        return _recordBirth;
    }
    public void recordBirth(System.DateTime value)
    {
        _recordBirth = value;
    }
    public System.DateTime recordRecord()
    {
        return _recordRecord;
    }
    public void recordRecord(System.DateTime value)
    {
        _recordRecord = value;
    }
    public short leadMode()
    {
        return _leadMode;
    }
    public void leadMode(short value)
    {
        _leadMode = value;
    }
    public short[] leadType()
    {
        return _leadType;
    }
    public void leadType(short[] value)
    {
        _leadType = value;
    }
    public short[] lFrequency()
    {
        return _lFrequency;
    }
    public void lFrequency(short[] value)
    {
        _lFrequency = value;
    }
    public short[] hFrequency()
    {
        return _hFrequency;
    }
    public void hFrequency(short[] value)
    {
        _hFrequency = value;
    }
    public short duration()
    {
        return _duration;
    }
    public void duration(short value)
    {
        _duration = value;
    }
    public string machine()
    {
        return _machineName;
    }
    public void machine(string value)
    {
        _machineName = value;
    }
    public short machineVersion()
    {
        return _machineVersion;
    }
    public void machineVersion(short value)
    {
        _machineVersion = value;
    }
    public string manufacturer()
    {
        return _manufacturer;
    }
    public void manufacturer(string value)
    {
        _manufacturer = value;
    }
    public string reserved()
    {
        return _reserved;
    }
    public void reserved(string value)
    {
        _reserved = value;
    }
    public byte[] leadDescription()
    {
        return _leadDescription;
    }
    public void leadDescription(byte[] value)
    {
        _leadDescription = value;
    }
    public byte[] reservedII()
    {
        return _reservedII;
    }
    public void reservedII(byte[] value)
    {
        _reservedII = value;
    }
}
