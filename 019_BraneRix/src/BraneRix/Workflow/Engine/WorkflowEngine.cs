/*
 * Stores workflow protocols as XML .wfl files in a single folder. Each file holds a Workflow root
 * element that wraps the protocol's own output. Every read of Workflows reloads and reparses the
 * whole folder, so Find, ContainsName, Add and the Remove overloads all work on a fresh disk
 * snapshot rather than on a cache. Loading builds each protocol's tasks from the plugin set that
 * was filtered at construction. Add drops any stored protocol with the same ID, renames the new
 * one until its name is unique, saves it and raises WorkflowUpdated; Remove deletes the file
 * derived from the protocol's name and raises WorkflowRemoved.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BraneRix.ComponentModel;
// the program's (new API) application, workspaces, scan results and plugins: Application and Workspace run the workflows
using IApplication = Lorvitor.ApplicationModel.IApplication;
using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
using IScanResult = Lorvitor.ComponentModel.IScanResult;
using IPlugin = Lorvitor.ComponentModel.IPlugin;

#endregion

namespace BraneRix.Workflow.Engine
{
	public sealed class WorkflowEngine : IWorkflowEngine
	{
		/// <summary>
		/// Overrides DataPath for the whole type when set to a non-empty value; a null or empty
		/// value makes DataPath fall back to PathInfo.WorkflowPath.
		/// </summary>
		public static string AlternativeDataPath = String.Empty;

		#region events

		/// <summary>
		/// Backing delegate for WorkflowUpdated; the explicit accessors combine handlers into it,
		/// and Add invokes it with the protocol as sender.
		/// </summary>
		private EventHandler<WorkflowEventArgs> _workflowUpdated;

		/// <summary>
		/// Announce to the world that a workflow has been added.
		/// </summary>
		public event EventHandler<WorkflowEventArgs> WorkflowUpdated
		{
			add { this._workflowUpdated += value; }
			remove { this._workflowUpdated -= value; }
		}

		private EventHandler<WorkflowEventArgs> _workflowRemoved;

		/// <summary>
		/// Announce to the world that a workflow has been removed.
		/// </summary>
		public event EventHandler<WorkflowEventArgs> WorkflowRemoved
		{
			add { this._workflowRemoved += value; }
			remove { this._workflowRemoved -= value; }
		}

		#endregion events

		//========================================
		// Properties
		//========================================

		/// <summary>
		/// Path to save the workflows; may be overridden statically, for the whole engine type
		/// </summary>
		public static string DataPath
		{
			get
			{
				string path = AlternativeDataPath;
				if (String.IsNullOrEmpty(path))
				{
					path = PathInfo.WorkflowPath;
				}
				return path;
			}
		}

		#region fields

		private ILogger _logger;
		private IApplication _application;
		private WorkflowTaskPlugins _plugins;

		#endregion fields

		//========================================
		// Constructors
		//========================================

		#region constructors

		public WorkflowEngine() : this(null, null, new IPlugin[0])
		{
		}

		/// <summary>
		/// Opens an engine with access to the specified plugins, as tasks to be assembled into workflows.
		/// </summary>
		/// <param name="application"></param>
		/// <param name="logger"></param>
		/// <param name="plugins"></param>
		public WorkflowEngine(IApplication application, ILogger logger, IPlugin[] plugins)
		{
			this._application = application;
			this._logger = logger;
			// Only the plugins that FilterFrom keeps can become tasks when files are loaded; the
			// parameterless constructor passes a null application, a null logger and an empty
			// array.
			this._plugins = WorkflowTaskPlugins.FilterFrom(plugins);
		}

		#endregion constructors

		public WorkflowTaskPlugins TaskPlugins
		{
			get { return this._plugins; }
		}

		//========================================
		// Public methods
		//========================================

		#region Object methods

		private void RemoveFilesNotSaved(string[] fileNames, List<string> savedFiles)
		{
			// Deletes each path in fileNames that savedFiles lacks, compared with List.Contains,
			// which uses exact, case-sensitive string equality.
			foreach (string fileName in fileNames)
			{
				if (!savedFiles.Contains(fileName))
				{
					// remove file
					File.Delete(fileName);
				}
			}
		}

		public List<IWorkflowProtocol> Workflows
		{
			get
			{
				// Not cached: each access rereads every .wfl file, and the result is null when
				// WorkflowPath is null or empty.
				return this.LoadAll();
			}
		}

		public ILogger Logger
		{
			get { return this._logger; }
		}

		private List<IWorkflowProtocol> LoadAll()
		{
			string wflPath = PathInfo.WorkflowPath;
			if (!String.IsNullOrEmpty(wflPath))
			{
				var workflows = new List<IWorkflowProtocol>();

				string[] filePaths = Directory.GetFiles(wflPath, "*.wfl");
				foreach (string filePath in filePaths)
				{
					// A file that cannot be opened, parsed or loaded is skipped silently, and the
					// remaining files still load.
					try
					{
						var xmlDocument = new XmlDocument();
						// A null resolver stops XmlDocument from fetching external DTDs or
						// entities that the file references.
						xmlDocument.XmlResolver = null;
						// Mono: Load(path) reads the path as a URI, whose backslashes (part of a folder name here) become separators
						using (var stream = File.OpenRead(filePath)) xmlDocument.Load(stream);

						var protocol = new WorkflowProtocol();
						protocol.Load(this.TaskPlugins, xmlDocument.DocumentElement);
						// do not add empty protocols
						if (protocol.Tasks.Length > 0)
						{
							workflows.Add(protocol);
						}
					}
					catch (Exception)
					{
					}
				}
				return workflows;
			}
			return null;
		}

		public IWorkflowProtocol Clone(IWorkflowProtocol protocol)
		{
			// Clones by writing the protocol to a uniquely named temp file and loading it back, so
			// the copy's tasks are built fresh by the plugins; a failed Load returns null, and
			// that null becomes the result.
			string tempFilePath = Path.GetTempPath() + Guid.NewGuid().ToString() + ".wfl";

			XmlTextWriter xmlWriter = null;

			xmlWriter = new XmlTextWriter(tempFilePath, System.Text.Encoding.Unicode);
			xmlWriter.Formatting = Formatting.Indented;

			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement("Workflow");

			protocol.Save(xmlWriter);

			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndDocument();

			xmlWriter.Close();

			IWorkflowProtocol protocolClone = this.Load(tempFilePath);

			File.Delete(tempFilePath);

			return protocolClone;
		}

		public IWorkflowProtocol CreateWorkflow(string name)
		{
			return new WorkflowProtocol(name);
		}

		public void Add(IWorkflowProtocol protocol)
		{
			// The stored protocol with the same ID is removed through its own stored name's file,
			// so re-adding a renamed protocol drops the old file.
			if (this.Contains(protocol.Info.ID))
			{
				var existingProtocol = this.Find(protocol.Info.ID);
				this.Remove(existingProtocol);
			}
			string name = protocol.Info.Name;
			// Suffixes are appended to the original name, never to an earlier suffix. For example,
			// if "Scan" and "Scan 1" exist, the name becomes "Scan 1", is found taken, and ends as
			// "Scan 2". Each check reloads the folder.
			int i = 1;
			if (this.ContainsName(protocol.Info.Name))
			{
				do
				{
					protocol.Info.SetName(name + " " + i.ToString());
					i++;
				} while (this.ContainsName(protocol.Info.Name));
			}
			// Save writes nothing for a protocol with no tasks, but WorkflowUpdated is still
			// raised below.
			Save(protocol);

			if (this._workflowUpdated != null)
			{
				this._workflowUpdated(protocol, new WorkflowEventArgs(protocol));
			}
		}

		private bool ContainsName(string name)
		{
			// Matching ignores case but does not trim, unlike Find(string), which trims both
			// names.
			foreach (IWorkflowProtocol workflow in this.Workflows)
			{
				if (String.Compare(workflow.Info.Name, name, true) == 0)
				{
					return true;
				}
			}
			return false;
		}

		public bool Remove(IWorkflowProtocol document)
		{
			// The path is rebuilt from the current name the same way Save builds it, so a protocol
			// renamed since it was saved maps to a different file and this returns false.
			string filePath = Path.Combine(PathInfo.WorkflowPath, Utilities.GetValidFileName(document.Info.Name, "_") + ".wfl");
			if (File.Exists(filePath))
			{
				try
				{
					File.Delete(filePath);

					// The event fires only after the delete succeeded; a failed delete lands in
					// the catch and the method returns false.
					if (this._workflowRemoved != null)
					{
						this._workflowRemoved(document, new WorkflowEventArgs(document));
					}

					return true;
				}
				catch
				{
				}
			}
			return false;
		}

		public bool Remove(Guid id)
		{
			IWorkflowProtocol protocol = this.Find(id);
			return (protocol != null) && this.Remove(protocol);
		}

		public IWorkflowRunner CreateRunner(IWorkflowProtocol protocol, ILogger logger, bool automatic)
		{
			return new WorkflowRunner(protocol, logger, automatic);
		}

		public IBatchWorkflowRunner CreateBatchRunner(IWorkflowProtocol protocol, RecordingLocation[] inputs, ILogger logger)
		{
			return new BatchWorkflowRunner(protocol, logger, null /*subjectIds*/, this, this._application, inputs);
		}

		public IBatchWorkflowRunner CreateBatchRunner(IWorkflowProtocol protocol, RecordingLocation[] inputs, string[] subjectIds, ILogger logger)
		{
			return new BatchWorkflowRunner(protocol, logger, subjectIds, this, this._application, inputs);
		}

		private bool Contains(Guid id)
		{
			return this.Find(id) != null;
		}

		public IWorkflowProtocol Find(Guid id)
		{
			IWorkflowProtocol protocol = this.Workflows.Find(delegate(IWorkflowProtocol item) { return item.Info.ID == id; });
			return protocol;
		}

		public IWorkflowProtocol Find(string name)
		{
			List<IWorkflowProtocol> workflows = this.Workflows;
			// Both names are trimmed and compared ignoring case, so " Scan " matches "scan".
			IWorkflowProtocol protocol = workflows.Find(delegate(IWorkflowProtocol item)
			{
				return String.Compare(item.Info.Name.Trim(), name.Trim(), true) == 0;
			});
			return protocol;
		}

		public void Save(IWorkflowProtocol protocol)
		{
			if (protocol.Tasks.Length > 0)
			{
				XmlTextWriter xmlWriter = null;
				try
				{
					// Overwrites any file derived from the same name; Encoding.Unicode makes
					// XmlTextWriter write UTF-16.
					string fileName = Path.Combine(PathInfo.WorkflowPath, Utilities.GetValidFileName(protocol.Info.Name, "_") + ".wfl");

					xmlWriter = new XmlTextWriter(fileName, System.Text.Encoding.Unicode);
					xmlWriter.Formatting = Formatting.Indented;

					xmlWriter.WriteStartDocument();
					xmlWriter.WriteStartElement("Workflow");

					protocol.Save(xmlWriter);

					xmlWriter.WriteEndElement();
					xmlWriter.WriteEndDocument();
				}
				finally
				{
					// Closing in finally releases the file even when protocol.Save throws; the
					// exception still reaches the caller.
					if (xmlWriter != null)
					{
						xmlWriter.Close();
					}
				}
			}
		}

		#endregion Object methods

		#region File operations

		public IWorkflowProtocol Load(string fileName)
		{
			// Any failure to open, parse or build the protocol yields null instead of an
			// exception; unlike LoadAll, this returns protocols that have no tasks.
			try
			{
				var xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				// Mono: Load(path) reads the path as a URI, whose backslashes (part of a folder name here) become separators
				using (var stream = File.OpenRead(fileName)) xmlDocument.Load(stream);

				var protocol = new WorkflowProtocol();
				protocol.Load(this.TaskPlugins, xmlDocument.DocumentElement);
				return protocol;
			}
			catch
			{
			}
			return null;
		}

		#endregion File operations
	}
}
