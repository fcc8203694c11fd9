/*
 * Holds one workflow as its info plus an ordered list of tasks, and tracks unsaved changes. Each
 * task attached through Add, the copy constructor or Load has its IsDirtyChanged event wired to
 * MarkDirty, so an edit inside any task marks the whole protocol dirty. Save writes the info
 * followed by one Task element per task. Load reads that shape back and builds each task through
 * the plugin named by the element's ID.
 */
#region

using System;
using BraneRix.ComponentModel;

using System.Collections.Generic;
using System.IO;
using System.Xml;

#endregion

namespace BraneRix.Workflow.Engine
{
	[Serializable]
	public sealed class WorkflowProtocol : BusinessObject, IWorkflowProtocol
	{
		#region WorkflowProtocol Schema

		/// <summary>
		/// Element names shared by Save and Load; changing them stops existing files from loading
		/// their tasks.
		/// </summary>
		private sealed class TaskSchema
		{
			public const string ID = "ID";
			public const string Task = "Task";
		}

		#endregion

		//========================================
		// Constructor
		//========================================

		public WorkflowProtocol()
			: this(string.Empty)
		{
		}

		/// <summary>
		/// Initializes an instance of class WorkflowProtocol
		/// </summary>
		/// <param name="name">name of the workflow protocol</param>
		public WorkflowProtocol(string name)
		{
			this._info = new WorkflowProtocolInfo(name);
			ClearDirty();
		}

		public WorkflowProtocol(WorkflowProtocol protocol)
		{
			this._taskInfos = new List<WorkflowTask>();
			foreach (WorkflowTask task in protocol.Tasks)
			{
				var newTask = task.Clone();
				this.Add(newTask);
			}
			this._info = new WorkflowProtocolInfo(protocol.Info);
			// Adding the cloned tasks through Add marks this copy dirty, so ClearDirty makes the
			// new copy start clean.
			ClearDirty();
		}

		public override bool IsDirty
		{
			get
			{
				// A protocol with no tasks reports clean whatever its own or its info's flags say.
				if (this._taskInfos.Count == 0)
				{
					return false;
				}
				if (base.IsDirty)
				{
					return true;
				}
				if (this._info.IsDirty)
				{
					return true;
				}
				foreach (WorkflowTask task in this._taskInfos)
				{
					if (task.IsDirty)
					{
						return true;
					}
				}
				return false;
			}
		}

		//========================================
		// Fields
		//========================================

		#region fields

		private WorkflowProtocolInfo _info = new WorkflowProtocolInfo();
		private List<WorkflowTask> _taskInfos = new List<WorkflowTask>();

		#endregion

		//========================================
		// Properties
		//========================================

		#region properties

		public WorkflowProtocolInfo Info
		{
			get { return this._info; }
		}

		public WorkflowTask[] Tasks
		{
			// Returns a new array copy, so changing the array leaves the protocol unchanged; use
			// Add, Remove and the Move methods instead.
			get { return this._taskInfos.ToArray(); }
		}

		#endregion

		//========================================
		// Public methods
		//========================================

		#region methods

		public void Add(WorkflowTask task)
		{
			this._taskInfos.Add(task);

			// This subscription carries later edits of the task up to this protocol's dirty flag;
			// both Remove overloads unsubscribe it.
			task.IsDirtyChanged += this.OnIsDirtyChanged;
			MarkDirty();
		}

		private void OnIsDirtyChanged(object sender, EventArgs e)
		{
			MarkDirty();
		}

		public bool Remove(WorkflowTask task)
		{
			bool ret = this._taskInfos.Remove(task);

			task.IsDirtyChanged -= this.OnIsDirtyChanged;

			MarkDirty();

			return ret;
		}

		public bool Remove(string id)
		{
			// Matches by PluginID, so when several tasks share a plugin only the first is removed.
			WorkflowTask task = this._taskInfos.Find(item => item.PluginID == id);

			if (task != null)
			{
				// remove handler to prevent leftover
				task.IsDirtyChanged -= this.OnIsDirtyChanged;

				bool ret = this._taskInfos.Remove(task);

				MarkDirty();

				return ret;
			}
			return false;
		}

		public void MoveUp(WorkflowTask task)
		{
			// For [A,B,C], MoveUp(B) finds index 1, removes B to get [A,C], then inserts at 0 to
			// get [B,A,C]; the first task stays in place.
			int index = this._taskInfos.IndexOf(task);
			if (index > 0)
			{
				this._taskInfos.Remove(task);
				this._taskInfos.Insert(index - 1, task);
				MarkDirty();
			}
			return;
		}

		public void MoveDown(WorkflowTask task)
		{
			// For [A,B,C], MoveDown(B) finds index 1, which is below 2, removes B to get [A,C],
			// then inserts at 2 to get [A,C,B].
			int index = this._taskInfos.IndexOf(task);
			if (index < this._taskInfos.Count - 1)
			{
				this._taskInfos.Remove(task);
				this._taskInfos.Insert(index + 1, task);
				MarkDirty();
			}
			return;
		}

		#endregion

		//========================================
		// File
		//========================================

		#region File Operations

		/// <summary>
		/// Save to the writer
		/// </summary>
		/// <param name="writer"></param>
		public void Save(XmlWriter writer)
		{
			// Writes only inner content; the caller opens and closes the enclosing root element,
			// as WorkflowEngine does with Workflow.
			this._info.Save(writer);
			foreach (WorkflowTask task in this._taskInfos)
			{
				writer.WriteStartElement(TaskSchema.Task);
				task.Save(writer);
				writer.WriteEndElement();
			}
		}

		public override string ToString()
		{
			return this._info.Name;
		}

		public void Load(WorkflowTaskPlugins plugins, XmlNode node)
		{
			// The info is replaced, but tasks are appended to the current list, so this suits a
			// freshly constructed protocol.
			this._info = WorkflowProtocolInfo.Load(node);

			XmlNodeList taskNodes = node.SelectNodes(String.Format("./{0}", TaskSchema.Task));

			foreach (XmlNode taskNode in taskNodes)
			{
				try
				{
					// A Task element without an ID child makes this throw, and the catch skips
					// that task.
					string taskID = taskNode[TaskSchema.ID].InnerText;

					IWorkflowTaskPlugin task = plugins.Find(taskID);

					if (task == null)
					{
						// The lookup is retried with the "BraneRix." prefix so that IDs stored
						// without the namespace still resolve.
						task = plugins.Find("BraneRix." + taskID);
					}

					if (task != null)
					{
						WorkflowTask taskInfo = task.CreateTask();
						taskInfo.Load(taskNode);

						this._taskInfos.Add(taskInfo);

						// MarkDirty is not called here, so freshly loaded tasks leave the protocol
						// clean.
						taskInfo.IsDirtyChanged += this.OnIsDirtyChanged;
					}

				}
				catch
				{
				}
			}

			return;
		}

		#endregion
	}
}
