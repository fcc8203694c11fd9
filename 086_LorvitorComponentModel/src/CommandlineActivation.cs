/*
 * Activation timing a command-line handler reports through its Activation property.
 */
namespace Lorvitor.ComponentModel {
    public enum CommandlineActivation
    {
        Immediate,
        Application,
        BeforeApplication
    }
}
