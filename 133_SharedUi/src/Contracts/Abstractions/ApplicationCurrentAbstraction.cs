/*
 * Implements IApplicationCurrent by shutting down the running WinUI application.
 */
using Microsoft.UI.Xaml;
using MiniUi.Core.Contracts.Abstractions;

namespace SharedUi.Contracts.Abstractions;

public class ApplicationCurrentAbstraction : IApplicationCurrent
{
    public void Exit()
    {
        Application.Current.Exit();
    }
}
