/*
 * Callback signature taking a docking tab and a property name string.
 */
namespace Lorvitor.Dalbevik.Docking;

public delegate void TabChangedHandler(DockingTab tab, string property);
