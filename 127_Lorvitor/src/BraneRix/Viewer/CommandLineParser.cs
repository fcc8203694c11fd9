/*
 * Splits command-line arguments into entries. Each entry is a switch, an argument starting with /,
 * followed by the plain arguments up to the next switch.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.Viewer
{
	class CommandLineParser
	{
		internal class CommandLineEntry
		{
			public string Switch { get; private set; }
			public List<string> Data = new List<string>();

			public CommandLineEntry(string name)
			{
				Switch = name;
			}
		}

		private string _mainCommand;
		private List<CommandLineEntry> _entries;

		public CommandLineParser(string mainCommand)
		{
			_mainCommand = mainCommand;
			_entries = new List<CommandLineEntry>();
		}

		public CommandLineParser()
			: this(string.Empty)
		{
			
		}

		public CommandLineEntry MainEntry { get; private set; }

		public void Parse(string[] args)
		{
			CommandLineEntry current = null;
			
			for (int i = 0; i < args.Length; ++i)
			{
        var arg = args[i];
        
        // When a main command is set, the first argument is only tested against it,
        // case-insensitively, with or without a leading /. A non-matching first argument is
        // dropped, even if it is a switch.
        var isMainEntry = !string.IsNullOrEmpty(_mainCommand) && i == 0;

				if (isMainEntry)
				{
					var isMatching = arg.ToLower() == _mainCommand.ToLower() ||
									 arg.ToLower() == string.Format("/{0}", _mainCommand.ToLower());

					if (isMatching)
					{
						MainEntry = new CommandLineEntry(_mainCommand);
						current = MainEntry;
					}
				}
				else if (arg.StartsWith("/"))
				{
					// Switches are stored lower-cased, so /Path becomes /path, and FindSwitch
					// lower-cases its argument to match. With duplicate switches, the first entry
					// is found.
					current = new CommandLineEntry(arg.ToLower());
					_entries.Add(current);
				}
				else if (current != null)
				{
					current.Data.Add(arg);
				}
			}
		}

		public CommandLineEntry[] Entries
		{
			get { return _entries.ToArray(); }
		}

		internal bool HasSwitch(string sw)
		{
			var entry = FindSwitch(sw);
			return entry != null;
		}

		internal CommandLineEntry FindSwitch(string sw)
		{
			sw = sw.ToLower();
			foreach (CommandLineEntry entry in _entries)
				if (entry.Switch == sw)
					return entry;

			return null;
		}
	}
}
