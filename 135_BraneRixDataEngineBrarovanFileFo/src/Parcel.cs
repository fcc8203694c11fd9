/*
 * Parses a length-prefixed container into Entry objects and looks payloads up by name. An entry's
 * payload can itself be a parcel, which GetParcel parses in turn. Lookups scan the entries in file
 * order and match names exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
	public class Parcel
	{
	    private readonly List<Entry> fg = new List<Entry>();

	    public Parcel(byte[] data)
	    {
	        // The header is 8 bytes: 2 skipped bytes, a 4-byte total length at offset 2, then 2
	        // more skipped bytes, so entries start at offset 8.
	        var ind = 0;
            ind += 2;
	        var total = (int)BitConverter.ToUInt32(data, ind);
            ind += 4;
            ind += 2;
	        if (total < ind || total > data.Length)
	            throw new InvalidDataException("Parcel size is out of range.");
	        while (ind!=total)
	        {
                // Each entry starts with its own full length, header included, so a 20-byte entry
                // at offset 8 puts the next one at 28; the range check stops a zero or overlong
                // size from looping or reading past the total.
                var size = (int)BitConverter.ToUInt32(data, ind);
	            if (size <= 0 || size > total - ind)
	                throw new InvalidDataException("Parcel entry size is out of range.");
	            var childData = new byte[size];
                Array.Copy(data,ind,childData,0,size);
                var entry=new Entry(childData);
	            this.fg.Add(entry);
	            ind += size;
	        }
	    }

        public byte[] GetData(string name)
        {
            foreach (var e in this.fg)
                if (e.Name == name) return e.Data;
	        return null;
        }

        /// <summary>
        /// Returns the index-th match, counting from zero and only over entries with that name;
        /// null when fewer exist.
        /// </summary>
        public byte[] GetData(string name,int index)
        {
            foreach (var e in this.fg)
                if (e.Name == name)
                {
                    if (index == 0) return e.Data;
                    index--;
                }
            
	        return null;
        }

        public Parcel GetParcel(string name, int idx)
        {
            var parcelData = this.GetData(name, idx);
            if (parcelData == null) return null;
            return new Parcel(parcelData);
        }

        public string GetString(string name,int idx)
        {
            var parcelData = this.GetData(name,idx);
            if (parcelData != null)
                return new ASCIIEncoding().GetString(parcelData).TrimEnd('\x0');
            return string.Empty;
        }

        public int CountKeys(string name)
        {
            var res = 0;
            foreach (var e in this.fg)
                if (e.Name == name) res++;
            return res;

        }
	}
}
