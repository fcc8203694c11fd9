/*
 * Reads the version bytes of an amplifier's boards from the native middleware library once, in the
 * constructor, and exposes them through read-only properties. Each native call fills the private
 * byte fields through ref parameters. Each return code goes to ProcessMiddlewareErrorCodes, which
 * throws an ApplicationException on any nonzero value, so construction either completes all three
 * reads or fails with an exception.
 */
using System.Runtime.InteropServices;

namespace BraneRix.Devices.MiddleWareInterface
{
	public class AmpVersion
	{
		private int _id;
		
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int GetAmpBoardVersion(int id, ref byte headBoxVersion, ref byte ampBoardVersion, ref byte ampBoardUpdateVer);
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int GetBaseBoardVersion(int id, ref byte bbLogicU5Version, ref byte bbPCBoardVersion);
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int GetMultiMediaBoardVersion(int id, ref byte mmLogicU5Version, ref byte mmPCBoardVersion, ref byte mmUpdateVer);
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int GetTouchPfBoardVersion(int id, ref byte tpBoardType, ref byte tpBoardRevision);
		
		public AmpVersion (int ampID)
		{
			_id = ampID ;
			
			// The reads run in a fixed order: amp board, then base board, then multimedia board.
			// If one throws, the later calls never run and no object is produced.
			MiddleWareUtilities.ProcessMiddlewareErrorCodes(
				GetAmpBoardVersion(_id, ref _headBoxVersion, ref _ampBoardVersion, ref _ampBoardUpdaterVersion),
				"Failed to retreive amp versions");
			
			MiddleWareUtilities.ProcessMiddlewareErrorCodes(
				GetBaseBoardVersion(_id, ref _bbLogicU5Version, ref _bbPCBoardVersion), 
				"Failed to retreive base board versions");
					
			MiddleWareUtilities.ProcessMiddlewareErrorCodes(
				GetMultiMediaBoardVersion(_id, ref _mmLogicU5Version, ref _mmPCBoardVersion, ref _mmUpdateVer),
				"Failed to retreive multi media versions");
		}
		
		/// <summary>
		/// These fields stay zero until the native calls write into them through ref.
		/// </summary>
		private byte _headBoxVersion;
		private byte _ampBoardVersion;
		private byte _ampBoardUpdaterVersion;
		
		private byte _bbLogicU5Version;
		private byte _bbPCBoardVersion;
		
		private byte _mmLogicU5Version;
		private byte _mmPCBoardVersion;
		private byte _mmUpdateVer;
		
		public byte HeadBoxVersion { get { return _headBoxVersion; } }
		public byte AmplifierBoardVersion { get { return _ampBoardVersion; } }
		public byte AmplifierBoardUpdaterVersion { get { return _ampBoardUpdaterVersion; } }
		
		public byte BaseBoardLogicU5Version { get { return _bbLogicU5Version; } }
		public byte BaseBoardPCBoardVersion { get { return _bbPCBoardVersion; } }
		
		public byte MultiMediaLogicU5Version { get { return _mmLogicU5Version; } }
		public byte MultiMediaPCBoardVersion { get { return _mmPCBoardVersion; } }
		public byte MultiMediaUpdaterVersion { get { return _mmUpdateVer; } }	
	}
}
