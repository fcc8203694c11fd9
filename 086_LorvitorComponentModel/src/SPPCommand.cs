/*
 * Pairs one command string with an integer delay, and both can be set after default construction.
 */
namespace Lorvitor.ComponentModel {
  public class SPPCommand {
    public SPPCommand() { }

    public SPPCommand(string command, int delay) {
      Command = command;
      Delay   = delay;
    }

    public string Command { get; set; }

    public int Delay { get; set; }
  }
}
