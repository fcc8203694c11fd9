/*
 * Plugin registry with scan start and complete events, registration, asynchronous unregistration
 * and a scan over the application.
 */
using System;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public interface IAppPlugins : IPlugins
	{
		event EventHandler ScanStarting;
		event EventHandler ScanComplete;
		void Register(IPlugin plugin);
		Task Unregister();
		void Scan(IApplication application);
	}
}
