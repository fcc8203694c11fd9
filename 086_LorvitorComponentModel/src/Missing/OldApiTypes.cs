// One thing, two names: these classes of the new API stand only in the old-API part 028
// (BraneRix.ComponentModel), free of other old-API types; the new API's callers are pointed at that copy.
global using ValueRange = BraneRix.ComponentModel.ValueRange;
global using DataLocation = BraneRix.ComponentModel.DataLocation;
global using HexStringUtils = BraneRix.ComponentModel.HexString;
