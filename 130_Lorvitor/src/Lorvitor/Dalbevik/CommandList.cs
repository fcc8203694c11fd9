/*
 * Holds two untyped lists, one for captions and one for commands.
 */
using System.Collections;

namespace Lorvitor.Dalbevik;

internal struct CommandList
{
    public ArrayList Captions;

    public ArrayList Commands;
}
