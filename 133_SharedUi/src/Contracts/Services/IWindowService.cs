/*
 * Contract for tracking a WinUIEx window's position and restoring it later.
 */
using WinUIEx;

namespace SharedUi.Contracts.Services;


public interface IWindowService
{
    void TrackWindowPosition(WindowEx window);

    Task SetWindowToPreviousPosition(WindowEx window);
}
