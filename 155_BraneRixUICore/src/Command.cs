/*
 * Abstract base for UI commands. Subclasses supply Execute, Close and the Visible, Enabled,
 * Checked and Text state. Invoke runs Execute against the owning CommandManager's workspace, and
 * UpdateUI queues the UpdateUI(IWorkspace) hook through the workspace's IDispatcher service.
 * Manager must be assigned, as CommandManager.Add does, before either is called.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System.Threading.Tasks;

namespace BraneRix.UI.Core
{
    public abstract class Command
    {
        public Command()
        {
            InUpdate = false;
        }

        /// <summary>
        /// Call to close / cleanup
        /// </summary>
        public abstract void Close();

        public virtual async Task Invoke()
        {
            await Execute(Manager.Workspace);
        }

        protected abstract Task Execute(IWorkspace workspace);

        /// <summary>
        /// Allows commands to be enabled / visible / text modified / etc.
        /// </summary>
        public void UpdateUI()
        {
            // InUpdate is true only while this method queues the hook; with no IDispatcher service
            // the hook is not called.
            InUpdate = true;
            IDispatcher dispatcher = Manager.Workspace.GetService(typeof(IDispatcher)) as IDispatcher;
            if (dispatcher != null)
                dispatcher.BeginInvoke(new Action<IWorkspace>(UpdateUI), new object[] { Manager.Workspace });

            InUpdate = false;
        }

        protected virtual void UpdateUI(IWorkspace app)
        {
        }

        public virtual void ActiveDocumentChanged(Lorvitor.ApplicationModel.ISheet newDocument, Lorvitor.ApplicationModel.ISheet oldDocument)
        {
            UpdateUI();
        }

        public bool InUpdate { get; private set; }

        public abstract bool Visible { get; set; }

        public abstract bool Enabled { get; set; }

        public abstract bool Checked { get; set; }

        public abstract string Text { get; set; }

        public virtual CommandManager Manager { get; set; }
    }
}
