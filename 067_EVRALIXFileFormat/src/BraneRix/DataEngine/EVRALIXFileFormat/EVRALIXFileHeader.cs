/*
 * Holds the values read from a file header (its ID string, version, generating program and
 * tridefine offset), all fixed at construction and exposed read-only.
 */
using System;
using BraneRix.DataEngine.EVRALIXFileFormat;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
	public class EVRALIXFileHeader
	{
		private string fileId;
		
		private ushort fileVersion;
		
		private EVRALIXEnums.Generator fileGenerator;
		
		private uint tridefineStart;
		
		internal EVRALIXFileHeader(string id, ushort version, EVRALIXEnums.Generator creator, uint tridefineOffset)
		{
			fileId = id;
			fileVersion = version;
			fileGenerator = creator;
			tridefineStart = tridefineOffset;
		}
		
		public string ID => fileId;
		
		public ushort Version => fileVersion;
		
		public EVRALIXEnums.Generator Generator => fileGenerator;
		
		public uint TridefineOffset => tridefineStart;
	}
}
