/*
 * Exposes parsed command-line arguments as a single read-only ArgumentParseResult.
 */
using Lorvitor.ComponentModel;

namespace MiniUi.Core.Models;

public interface ICommandLineArgWrapper
{
    ArgumentParseResult Arguments { get; }
}
