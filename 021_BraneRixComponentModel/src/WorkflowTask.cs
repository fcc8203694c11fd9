using System;
using System.Xml;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// WorkflowTask is a base class for the execution of a workflow.
	/// To add new public properties and make them persistent, simply add them to the constructor, the save and load methods
	/// as in the example below.
	/// 
	/// public string Hello;
	/// 
	/// public HelloTask(string hello)
	/// {
	///		Hello = hello;
	///	}
	/// 
	/// public override void Save(System.Xml.XmlWriter writer)
	/// {
	///		base.Save (writer); // Must call base method to save ID and tags
	///		writer.WriteElementString("Hello", Hello);
	/// }
	///
	/// public override void Load(XmlNode node)
	/// {
	///		base.Load (node); // Must call base method to load tags
	///		string hello = node["Hello"].InnerText;
	///		Hello = hello;
	/// }
	/// </summary>
	[Serializable]
	public abstract class WorkflowTask : BusinessObject
	{
		private DateTime _stepStartTime;
		private string _tags;
	    private IWorkflowRunner _instance;
	    public event EventHandler Resetting;
		public event EventHandler StateChanged;

	    protected abstract bool OnStarted();
	    protected abstract void OnCompleted();
	    protected abstract void OnReset();
	    protected abstract void OnStopped();
	    protected abstract void OnContinue();

	    public abstract string PluginID { get; }
	    public abstract WorkflowTask Clone();

		private TaskState _state = TaskState.Waiting;
		private string _name = string.Empty;

		public WorkflowTask()
		{
		}

		public WorkflowTask(string name)
		{
			_name = name;
		}

		public WorkflowTask(WorkflowTask other)
		{
		    if (other != null)
		    {
		        _state = other._state;
		        _stepStartTime = other._stepStartTime;
		        _tags = other._tags;
		        _name = other._name;
		    }
		}
        
	    public IWorkflowRunner Instance { get { return _instance; } } 

	    public void Run(IWorkflowRunner instance)
		{
            // The runner is stored before anything else because Load and the error path read it
            // through _instance.
            _instance = instance;

			instance.Logger.Info(string.Format("Starting task: {0}", TrimmedLabel));

			// Calling Run on a task already Running only records the runner and logs; the start
			// steps are skipped.
			if (_state != TaskState.Running)
			{
				_state = TaskState.Running;
				_stepStartTime = DateTime.Now;

				if (StateChanged!=null)
					StateChanged(this, EventArgs.Empty);

				try
				{
					// A true return completes the task at once; a false return leaves it Running
					// until the subclass calls Completed itself.
					if (OnStarted())
						Completed();
				}
				catch(Exception x)
				{
                    string message = string.Format("({0}) {1} failed to execute: {2}", _instance.Workspace.SubjectInfo.ID, Label, x.Message);
                    _instance.Logger.Error(message);
				    // The error is logged with the subject ID and rethrown, so the state stays
				    // Running after a failure.
				    throw;
				}
			}
		}

		protected void Completed()
		{
			// Completion needs both Running state and a passing Validate; otherwise the call does
			// nothing and no event fires.
			if (_state == TaskState.Running && Validate())
			{
				_state = TaskState.Done;

				OnCompleted();

				if (StateChanged!=null)
					StateChanged(this, EventArgs.Empty);
			}
		}

		public void Stop()
		{
			OnStopped();
		}

		public void Reset()
		{
			// StateChanged fires only when the state actually changed, and only after OnReset and
			// Resetting have run.
			bool renotify = false;

			if (_state != TaskState.Waiting)
			{
				_state = TaskState.Waiting;
				renotify = true;
			}

			OnReset();

			if (Resetting != null)
				Resetting(this, EventArgs.Empty);

			if (renotify)
			{
				if (StateChanged!=null)
					StateChanged(this, EventArgs.Empty);
			}
		}

		public virtual bool CanMove
		{
			get
			{
				return true;
			}
		}

		public void Continue()
		{
			// Continue restarts the step timer but leaves the state as it is.
			_stepStartTime = DateTime.Now;
			OnContinue();
		}

		/// <summary>
		/// Gets the name from the WorkflowStep attribute.
		/// </summary>
		protected string DefaultName
		{
			get
			{
				// DefaultName reads the WorkflowStepAttribute, yet its setter writes the same
				// field as Name.
				WorkflowStepAttribute step = Attribute.GetCustomAttribute(GetType(), typeof(WorkflowStepAttribute), true) as WorkflowStepAttribute;

				if (step != null)
					return step.Name;
				else
					return string.Empty;
			}
			set
			{
				_name = value;
				MarkDirty();
			}
		}

		public virtual string Name
		{
			get
			{
				// An empty or null name falls back to the attribute name; with no attribute the
				// empty name is returned.
				if (string.IsNullOrEmpty(_name))
				{
					WorkflowStepAttribute step = Attribute.GetCustomAttribute(GetType(), typeof(WorkflowStepAttribute), true) as WorkflowStepAttribute;

					if (step != null)
						return step.Name;
				}

				return _name;
			}
			set
			{
				_name = value;
				MarkDirty();
			}
		}

		public virtual string Label
		{
			get
			{
				return Name;
			}
		}

		public string TrimmedLabel
		{
			get
			{
				// Line breaks become spaces and a colon with its following spaces becomes one
				// space, so "Step:\r\nA" gives "Step  A".
				string trimmed = System.Text.RegularExpressions.Regex.Replace(Label, @"\r\n", " ");
				trimmed = System.Text.RegularExpressions.Regex.Replace(trimmed, @":\s*", " ");
				return trimmed;
			}
		}

		public TaskState Status
		{
			get
			{
				return _state;
			}
		}

		public string Tags
		{
			get
			{
				return _tags;
			}
			set
			{
				if (_tags != value)
				{
					_tags = value;
					MarkDirty();
				}
			}
		}

		public virtual void Save(XmlWriter writer)
		{
			// Every "BraneRix." occurrence is removed, so "BraneRix.Foo" is saved as ID "Foo".
			string pluginName = PluginID.Replace("BraneRix.", ""); // Remove "BraneRix." part

			writer.WriteElementString("ID", pluginName);

			// Tags are written only when non-empty; Load then leaves _tags unchanged if the
			// element is absent.
			if (!string.IsNullOrEmpty(_tags))
				writer.WriteElementString("Tags", _tags);
		}
        
		public virtual IExportableItem[] ExportableItems
		{
			get
			{
				return new IExportableItem[0];
			}
		}

		public virtual void Load(XmlNode node)
		{
			try
			{
				if (node["Tags"] != null)
					_tags = node["Tags"].InnerText;
			}
			catch (Exception x)
			{
			    // Load reads _instance, which is only set by Run, so a task loaded before running
			    // has no runner here.
			    if (_instance.Workspace != null)
					Utilities.LogException(x, _instance.Logger, "workspace");
			}
		}

		public virtual string Description
		{
			get
			{
				return string.Empty;
			}
		}

		public virtual bool SupportsProgress
		{
			get
			{
				return false;
			}
		}

		public virtual double CurrentProgress
		{
			get
			{
				// A value of -1 means no progress is reported; it pairs with SupportsProgress
				// being false.
				return -1;
			}
		}
	}
}
