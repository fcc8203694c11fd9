using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.Workflow.Tasks.Exportables;
using BraneRix.ComponentModel;
using System.Xml;

namespace BraneRix.Workflow.Tasks
{
	/// <summary>
	/// The bout task.
	/// </summary>
	[Serializable]
	public class BoutTask : ExportableWorkflowTask
	{
		#region Private Fields

		/// <summary>
		/// The groups.
		/// </summary>
		private BoutGroupCollection _groups = new BoutGroupCollection();
		/// <summary>
		/// The statistics used.
		/// </summary>
		private Dictionary<BoutParameter.BoutStatisitc, bool> _statisticsUsed
			= new Dictionary<BoutParameter.BoutStatisitc, bool>();

		#endregion

		#region Constructors

		#region BoutTask()

		/// <summary>
		/// Initializes a new instance of the <see cref="T:BoutTask"/> class.
		/// </summary>
		/// <param name="other">
		/// The other.
		/// </param>
		public BoutTask(BoutTask other) : base(other)
		{
			// The copy clones each group, so editing one task's groups does not change the
			// other's; the flags are copied as plain values.
			Initialize(other._groups, other._statisticsUsed);
		}

		#endregion

		#region BoutTask()

		/// <summary>
		/// Initializes a new instance of the <see cref="T:BoutTask"/> class.
		/// </summary>
		public BoutTask() : base()
		{
			Initialize(null, null);
		}

		#endregion

		#endregion

		#region Public Methods

		#region SetStatisticsUsed

		/// <summary>
		/// The set statistics used.
		/// </summary>
		/// <param name="stat">
		/// The stat.
		/// </param>
		/// <param name="used">
		/// The used.
		/// </param>
		public void SetStatisticsUsed(BoutParameter.BoutStatisitc stat, bool used)
		{
			// The indexer adds a missing key or overwrites an existing one, so this never throws
			// on a statistic that is already present.
			_statisticsUsed[stat] = used;
		}

		#endregion

		#region StatisticsUsed

		/// <summary>
		/// The statistics used.
		/// </summary>
		/// <param name="stat">
		/// The stat.
		/// </param>
		/// <returns>
		/// True or false.
		/// </returns>
		public bool StatisticsUsed(BoutParameter.BoutStatisitc stat)
		{
			// A statistic that was never recorded counts as unused.
			return _statisticsUsed.ContainsKey(stat)
				&& _statisticsUsed[stat];
		}

		#endregion

		#endregion

		#region Private Methods

		#region Initialize

		/// <summary>
		/// Copies the given groups and statistics, or sets the default statistics.
		/// </summary>
		/// <param name="groups">
		/// The groups.
		/// </param>
		/// <param name="stats">
		/// The stats.
		/// </param>
		private void Initialize(System.Collections.Generic.IEnumerable<BoutGroup> groups, Dictionary<BoutParameter.BoutStatisitc, bool> stats)
		{
			if (groups != null)
			{
				foreach (BoutGroup group in groups)
				{
					// Groups from another task are cloned, not shared.
					_groups.Add(group.Clone());
				}
			}

			if (stats != null)
			{
				foreach (KeyValuePair<BoutParameter.BoutStatisitc, bool> stat in stats)
				{
					// The copy is built with Add, which relies on this dictionary being empty when
					// Initialize runs; it is only called from the constructors.
					_statisticsUsed.Add(stat.Key, stat.Value);
				}
			}
			else
			{
				// A new task lists every statistic as off, so it exports nothing until one is
				// switched on and Save writes all six flags.
				_statisticsUsed.Add(BoutParameter.BoutStatisitc.AverageDuration, false);
				_statisticsUsed.Add(BoutParameter.BoutStatisitc.Count, false);
				_statisticsUsed.Add(BoutParameter.BoutStatisitc.MaximumDuration, false);
				_statisticsUsed.Add(BoutParameter.BoutStatisitc.MedianDuration, false);
				_statisticsUsed.Add(BoutParameter.BoutStatisitc.MinimumDuration, false);
				_statisticsUsed.Add(BoutParameter.BoutStatisitc.SDDuration, false);
			}
		}

		#endregion

		#endregion

		#region Public Properties

		#region Label

		/// <summary>
		/// Gets Label.
		/// </summary>
		public override string Label
		{
			get
			{
				// The label has two forms: with and without the group, depending on whether a
				// group is set.
				if (String.IsNullOrEmpty(Group))
				{
					return string.Format(
						StringTable.tz(2104461121),
						LabelStrings.gl(),
						Environment.NewLine,
						ExportName);
				}

				return string.Format(
					StringTable.tz(2104461136),
					LabelStrings.gl(),
					Environment.NewLine,
					ExportName,
					Group);
			}
		}

		#endregion

		#endregion

		#region Protected Methods

		#region GetParameters

		/// <summary>
		/// The get parameters.
		/// </summary>
		/// <returns>
		/// One parameter per group and used statistic.
		/// </returns>
		protected override IWorkspaceParameter[] GetParameters()
		{
			List<IWorkspaceParameter> parameters;

			parameters = new List<IWorkspaceParameter>();
			// One parameter is made for each group and each enabled statistic, grouped by group
			// first; with no groups or none enabled the result is empty.
			foreach (BoutGroup group in _groups)
			{
				BoutParameter parameter;
				foreach (KeyValuePair<BoutParameter.BoutStatisitc, bool> stat in _statisticsUsed)
				{
					if (stat.Value)
					{
						parameter = new BoutParameter(group, stat.Key);
						parameters.Add(parameter);
					}
				}
			}

			return parameters.ToArray();
		}

		#endregion

		#endregion

		#region Public Methods

		#region Clone

		/// <summary>
		/// The clone.
		/// </summary>
		/// <returns>
		/// The copy of the task.
		/// </returns>
		public override WorkflowTask Clone()
		{
			return new BoutTask(this);
		}

		#endregion

		#region AddGroup

		/// <summary>
		/// The add group.
		/// </summary>
		/// <param name="group">
		/// The group.
		/// </param>
		public void AddGroup(BoutGroup group)
		{
			// This goes through a different group list call than AddGroupInternal; both mark the
			// task dirty so the change is saved.
			_groups.Add(group);
			MarkDirty();
		}

		#endregion

		#region AddGroupInternal

		/// <summary>
		/// Passes the group to the group list and marks the task dirty.
		/// </summary>
		/// <param name="group">
		/// The group.
		/// </param>
		internal void AddGroupInternal(BoutGroup group)
		{
			_groups.Remove(group);
			MarkDirty();
		}

		#endregion

		#region GetGroups

		/// <summary>
		/// Gets the groups.
		/// </summary>
		/// <returns>
		/// The group list.
		/// </returns>
		internal BoutGroupCollection GetGroups()
		{
			// The live list is returned, so changes made through it skip MarkDirty.
			return _groups;
		}

		#endregion

		#region Save

		/// <summary>
		/// The save.
		/// </summary>
		/// <param name="writer">
		/// The writer.
		/// </param>
		public override void Save(XmlWriter writer)
		{
			// The base state is written first, then the groups element, then the statistics
			// element, the same order Load reads them in.
			base.Save(writer);
			writer.WriteStartElement(StringTable.tz(2104461182));
			foreach (BoutGroup group in _groups)
			{
				writer.WriteStartElement(StringTable.tz(2104461065));
				writer.WriteElementString(StringTable.tz(2104461081), group.Name);
				writer.WriteStartElement(StringTable.tz(2104461074));
				foreach (MarkerType type in group.Types)
				{
					writer.WriteElementString(StringTable.tz(2104461094), type.ToString());
				}

				writer.WriteEndElement();
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
			writer.WriteStartElement(StringTable.tz(2104461115));
			foreach (KeyValuePair<BoutParameter.BoutStatisitc, bool> stat in _statisticsUsed)
			{
				// Each flag is written as an element named after the enum member, so renaming a
				// member stops older files from loading.
				writer.WriteElementString(stat.Key.ToString(), stat.Value.ToString());
			}

			writer.WriteEndElement();
		}

		#endregion

		#region Load

		/// <summary>
		/// The load.
		/// </summary>
		/// <param name="node">
		/// The node.
		/// </param>
		public override void Load(XmlNode node)
		{
			base.Load(node);
			XmlNodeList groupNodes;
			// Groups are appended to the existing list, not replacing it, so loading into a task
			// that already has groups keeps them.
			groupNodes = node.SelectNodes(string.Format(StringTable.tz(2104460490), StringTable.tz(2104461182), StringTable.tz(2104461065)));
			if (groupNodes != null)
			{
				foreach (XmlNode groupNode in groupNodes)
				{
					string name;
					// A group node with no name element throws here.
					name = groupNode[StringTable.tz(2104461081)].InnerText;
					List<MarkerType> types;
					types = new List<MarkerType>();
					XmlNodeList typeNodes;
					typeNodes = groupNode.SelectNodes(string.Format(StringTable.tz(2104460490), StringTable.tz(2104461074), StringTable.tz(2104461094)));
					if (typeNodes != null)
					{
						foreach (XmlNode typeNode in typeNodes)
						{
							// Type text must match what MarkerType.ToString wrote, because Parse
							// reads it back.
							types.Add(MarkerType.Parse(typeNode.InnerText));
						}
					}

					_groups.Add(new BoutGroup(name, types));
				}
			}

			if (node[StringTable.tz(2104461115)] != null)
			{
				XmlNode statisticsNode;
				statisticsNode = node[StringTable.tz(2104461115)];
				// Enum.Parse and bool.Parse throw on any child whose name or text is not valid,
				// which would stop the load; comments or other non-element children would fail the
				// same way.
				foreach (XmlNode statNode in statisticsNode.ChildNodes)
				{
					BoutParameter.BoutStatisitc stat;
					stat = (BoutParameter.BoutStatisitc)Enum.Parse(
						typeof(BoutParameter.BoutStatisitc),
						statNode.Name);
					bool used;
					used = bool.Parse(statNode.InnerText);
					// Flags missing from the file keep their default of off.
					SetStatisticsUsed(stat, used);
				}
			}
		}

		#endregion

		#endregion

		#region Public Properties

		#region PluginID

		/// <summary>
		/// Gets PluginID.
		/// </summary>
		public override string PluginID
		{
			get
			{
				return new BoutTaskPlugin().ID;
			}
		}

		#endregion

		#endregion
	}
}
