/*
 * Callback signature taking the docking tab and its closing event arguments.
 */
namespace Lorvitor.Dalbevik.Docking;

public delegate void DockClosingHandler(DockingTab tab, DockClosingEventArgs args);
