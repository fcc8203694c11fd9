/*
 * Builds two static GUIDs once, each parsed from a string returned by StringLookup.tz.
 */
using System;

static class ComIdentifiers {
	public static readonly Guid ClassGuid = new Guid(StringLookup.tz(2104471906));

	public static readonly Guid InterfaceGuid = new Guid(StringLookup.tz(2104471831));
}
