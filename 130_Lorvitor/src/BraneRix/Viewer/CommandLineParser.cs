/*
 * Groups command-line arguments into switch entries. Each argument starting with "/" opens a new
 * entry holding the lower-cased switch, and the arguments after it become that entry's data. For
 * example, "/Open a b /x" gives /open with a and b, then /x with no data.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.Viewer {
    class CommandLineParser {
        public CommandLineParser() {}

        public void Parse(string[] args) {
            CommandLineEntry current = null;

            foreach (string arg in args) {
                if (arg.StartsWith("/")) {
                    current = new CommandLineEntry();
                    current.Switch = arg.ToLower();
                    _entries.Add(current);
                }
                else {
                    // Arguments before the first switch have no entry to join and are dropped.
                    if (current != null) {
                        current.Data.Add(arg);
                    }
                }
            }
        }


        public CommandLineEntry[] Entries {
            // Returns a new array on each call, but the entry objects inside it are shared with
            // the parser.
            get { return _entries.ToArray();}
        }

        internal bool HasSwitch(string sw) {
            CommandLineEntry cmd = FindSwitch(sw);
            return (cmd != null);
        }

        /// <summary>
        /// Matching ignores case; when a switch is repeated, the first entry wins.
        /// </summary>
        internal CommandLineEntry FindSwitch(string sw) {
            sw = sw.ToLower();
            foreach (CommandLineEntry entry in _entries) {
                if (entry.Switch == sw)
                    return entry;
            }
            return null;
        }

        internal class CommandLineEntry {
            public string Switch;
            public List<string> Data = new List<string>();
        }

        List<CommandLineEntry> _entries = new List<CommandLineEntry>(); 
    }
}
