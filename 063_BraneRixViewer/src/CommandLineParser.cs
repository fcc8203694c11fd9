using System;
using System.Collections.Generic;

namespace BraneRix.Viewer
{
    class CommandLineParser
    {
        //Holds all the command line arguments
        List<CommandLineEntry> _entries = new List<CommandLineEntry>();
        
        public CommandLineParser()
        {

        }

        /// <summary>
        /// Values before the first switch are dropped. For "/asn a b /o" the entries are asn[a,b]
        /// and o[].
        /// </summary>
        public void Parse(string[] args)
        {
            CommandLineEntry currentObj = null;

            foreach (string text in args)
            {
                if (text.StartsWith("/"))
                {
                    //this is a switch, start a new entry
                    currentObj = new CommandLineEntry();
                    // Switches are stored lower-cased, so lookups do not depend on case.
                    currentObj.Switch = text.ToLower();
                    _entries.Add(currentObj);
                }
                else
                {
                    //this is a value, add it to the current entry
                    if (currentObj != null)
                        currentObj.Data.Add(text);
                }
            }
        }

        public CommandLineEntry[] Entries
        {
            // Returns a copy, so callers cannot change the parsed list.
            get { return _entries.ToArray(); }
        }

        internal bool HasSwitch(string sw)
        {
            CommandLineEntry entry = FindSwitch(sw);
            return entry != null;
        }
        //returns null if switch is not found
        internal CommandLineEntry FindSwitch(string sw)
        {
            //all switches are stored as lower case, so convert the incoming sw to lower case before comparing
            sw = sw.ToLower();

            foreach (CommandLineEntry entry in _entries)
            {
                if (entry.Switch == sw)
                    return entry;
            }

            return null;
        }
        internal class CommandLineEntry
        {
            public string Switch;
            public List<string> Data = new List<string>();
        }
    }
}
