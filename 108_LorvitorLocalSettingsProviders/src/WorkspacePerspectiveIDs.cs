using System;

// Written from its callers: the ids of the default workspace perspectives (layouts) that
// LimitedWorkspaceLayoutLocalSettingsProvider hands out from the shared database under any name.
// The values are chosen in the pattern of Constants.Sheets template ids.
namespace Lorvitor.ComponentModel.Constants
{
	public static class WorkspacePerspectiveIDs
	{
		public static readonly Guid Respiratory = new Guid("00010203-0405-0607-0809-0a0000000001");
		public static readonly Guid LorvitorSAS = new Guid("00010203-0405-0607-0809-0a0000000002");
		public static readonly Guid PSG = new Guid("00010203-0405-0607-0809-0a0000000003");
	}
}
