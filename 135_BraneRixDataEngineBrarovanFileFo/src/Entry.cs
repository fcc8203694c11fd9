/*
 * Wraps one raw parcel entry: a 12-byte header whose bytes 4 to 7 hold the payload length, then
 * the payload, then a zero-terminated name. The properties re-read the buffer on every access.
 */
using System;
using System.IO;
using System.Text;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
	public class Entry
	{
	    private readonly byte[] ff;

	    public Entry(byte[] data)
	    {
	        this.ff = data;
	    }
	    public byte[] Data
	    {
	        get
	        {
	            // DataSize is read as unsigned and then cast, so lengths above int.MaxValue turn
	            // negative and are rejected here.
	            var size = DataSize;
	            if (size < 0 || size > ff.Length - 12)
	                throw new InvalidDataException("Entry data size is out of range.");
	            var res = new byte[size];
	            Array.Copy(ff,12,res,0,size);
	            return res;
	        }
	    }
        public int DataSize
        {
	        get { return (int) BitConverter.ToUInt32(ff, 4); }
        }
	    public string Name
	    {
	        get
	        {
	            var start = 12 + DataSize;
	            var sb = new StringBuilder();
                while (ff[start]!=0)
                {
                    sb.Append((char)ff[start]);
                    start++;
                } 
	            return sb.ToString();
	        }
	    }
    }
}
