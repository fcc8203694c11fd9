/*
 * Base for template parsers that route each split line to a handler keyed by its first token.
 * Tokens with no registered handler go to HandleUnknownCommand.
 */
using System.Collections.Generic;
using System.Data.Common;
using BraneRix.ComponentModel;
using Lorvitor.ComponentModel;

internal abstract class CommandRouter {
    public abstract RecordingTemplate ParseTemplate(string filename);
    public abstract string FormatTemplate(RecordingTemplate rt);
    public abstract void HandleUnknownCommand(string[] line, RecordingTemplate rt);

    Dictionary<string, CommandHandler> fieldHandlers = new Dictionary<string, CommandHandler>();

    protected CommandRouter() {
    }

    public void RegisterHandler(string key, CommandHandler method) {
        // Dictionary.Add throws on a repeated key, so each token can be registered only once.
        fieldHandlers.Add(key, method);
    }
    public void Dispatch(string[] line, RecordingTemplate rt) {
        // Empty lines are skipped. Token lookup is case-sensitive under the default comparer.
        if (line.Length == 0) {
            return;
        }

        if (fieldHandlers.ContainsKey(line[0])) {
            fieldHandlers[line[0]].Invoke(line, rt);
        }
        else {
            HandleUnknownCommand(line, rt);
        }            
    }

    public delegate void CommandHandler(string[] line, RecordingTemplate rt);
}
