// One thing, two names: these classes stand only in BraneRix.ComponentModel, free of its other types; the
// callers are pointed at that copy.
global using ValueRange = BraneRix.ComponentModel.ValueRange;
global using DataLocation = BraneRix.ComponentModel.DataLocation;
global using HexStringUtils = BraneRix.ComponentModel.HexString;
