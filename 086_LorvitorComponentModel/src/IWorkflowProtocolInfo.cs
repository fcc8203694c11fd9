/*
 * Read-only identity, description and output path of a workflow protocol, plus an IsDirty flag.
 */
using System;

namespace Lorvitor.ComponentModel
{
	public interface IWorkflowProtocolInfo
	{
		Guid ID { get; }
		string Name { get; }
		string Description { get; }
		string OutputPath { get; }
		bool IsDirty { get; }
	}
}
