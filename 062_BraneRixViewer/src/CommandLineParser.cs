/*
 * Splits an argument array into a main command entry and slash-prefixed switch entries, each
 * holding the plain values that follow it. Parse fills this state once; MainEntry and FindSwitch
 * then read it, with switch names compared in lower case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.Viewer
{
    internal class CommandLineParser
    {
        internal class CommandLineEntry { 
            public List<string> Data = new List<string>(); 
            public CommandLineEntry(string name) { Switch = name; } 
            public string Switch { get; private set; }
        }

        private string _mainCommand;

        private List<CommandLineEntry> _entries;

        public CommandLineParser(string mainCommand)
        {
            _mainCommand = mainCommand;
            _entries = new List<CommandLineEntry>();
        }

        public CommandLineParser() : this(string.Empty) { }
        
        public CommandLineEntry MainEntry { get; private set; }

        public void Parse(string[] args)
        {
           
            CommandLineEntry current = null;
            for (int i = 0; i < args.Length; i++)
            {
                string v = args[i];
                // Only the first argument can be the main command, and only when one was given. If
                // it does not match, MainEntry stays null and the values up to the next switch are
                // dropped.
                bool isMain = !string.IsNullOrEmpty(_mainCommand) && i == 0;
                if (isMain)
                {
                    bool isMainCmd = v.ToLower() == _mainCommand.ToLower() || v.ToLower() == string.Format("/{0}", _mainCommand.ToLower());
                    if (isMainCmd)
                    {
                        MainEntry = new CommandLineEntry(_mainCommand);
                        current = MainEntry;
                    }
                    continue;
                }

                // Example: "wfl flow.xml /DataPath C:\a" gives the main entry ["flow.xml"] and a
                // "/datapath" entry ["C:\a"]. Switch names are lowercased, while values keep their
                // case.
                if (v.StartsWith("/"))
                {
                    current = new CommandLineEntry(v.ToLower());
                    _entries.Add(current);
                }
                else if (current != null)
                {
                    current.Data.Add(v);
                }
            }
        }

        public CommandLineEntry[] Entries
        {
            get { return _entries.ToArray(); }
        }

        internal bool HasSwitch(string sw)
        {
            var data = FindSwitch(sw);
            return data != null;
        }

        /// <summary>
        /// Returns the first entry with the name, so a repeated switch only ever yields the values
        /// of its first occurrence; returns null when the switch is absent.
        /// </summary>
        internal CommandLineEntry FindSwitch(string sw)
        {
            sw = sw.ToLower();
            foreach (CommandLineEntry entry in _entries)
            {
                if (entry.Switch == sw)
                {
                    return entry;
                }
            }
            return null;
        }

    }
}
