/*
 * Async contract showing a titled two-button dialog and returning a bool answer.
 */
using System.Diagnostics.CodeAnalysis;

namespace MiniUi.Core.Contracts.Services;

public interface IMessageDialogService
{
    Task<bool> ShowMessageDialogAsync(string title, string content, string trueButton, string falseButton);
}
